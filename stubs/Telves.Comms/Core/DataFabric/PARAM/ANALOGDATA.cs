// Stand-in for the device-communication library Telves.Comms: PARAM.ANALOGDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ANALOGDATA : OBJEKTCISLODATA
        {
            public bool Bit_VystupPovolen2 { get; set; }
        }
    }
}
