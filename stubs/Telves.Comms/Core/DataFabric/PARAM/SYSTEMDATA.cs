// Stand-in for the device-communication library Telves.Comms: PARAM.SYSTEMDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SYSTEMDATA : OBJEKTCISLODATA
        {
            public bool Umi_ELCOR3 { get; set; }
        }
    }
}
