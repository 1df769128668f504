// Stand-in for the device-communication library Telves.Comms: PARAM.TABLEFRAMEOBJECT, one frame object of PARAM.SMSCTRMAPADATA.TableFrameObject, a value the editors fill in place in its slot.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public struct TABLEFRAMEOBJECT
        {
            public ushort _id { get; set; }
            public byte _qlf { get; set; }
            public byte struct_code { get; set; }
        }
    }
}
