// Stand-in for the device-communication library Telves.Comms: PARAM.KOMPRESDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class KOMPRESDATA : VELICINADESETINYDATA
        {
            public bool Bit_SupeKompres { get; set; }
        }
    }
}
