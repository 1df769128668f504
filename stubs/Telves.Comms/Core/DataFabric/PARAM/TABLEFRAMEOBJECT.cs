// Stand-in for the device-communication library Telves.Comms: PARAM.TABLEFRAMEOBJECT, one frame object of PARAM.SMSCTRMAPADATA.TableFrameObject.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TABLEFRAMEOBJECT
        {
            public ushort _id { get; set; }
            public byte _qlf { get; set; }
            public byte struct_code { get; set; }
        }
    }
}
