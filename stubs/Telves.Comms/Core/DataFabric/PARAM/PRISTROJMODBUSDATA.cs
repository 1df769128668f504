// Stand-in for the device-communication library Telves.Comms: PARAM.PRISTROJMODBUSDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PRISTROJMODBUSDATA : DISPLAYDATA
        {
            public int Option { get; set; }
            public Telves.Comms.Core.Enums.PARITY Parity { get; set; }
            public int PocetDotazu { get; set; }
            public Telves.Comms.Core.Enums.STOP_BITS StopBits { get; set; }
            public byte Timeout { get; set; }
            public MAPADOTAZU[] MapaDotazu { get; set; }
        }
    }
}
