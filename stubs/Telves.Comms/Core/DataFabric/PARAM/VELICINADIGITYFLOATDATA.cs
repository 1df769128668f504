// Stand-in for the device-communication library Telves.Comms: PARAM.VELICINADIGITYFLOATDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VELICINADIGITYFLOATDATA : VELICINAJEDNDESETINYDATA
        {
            public new float DigitZobrazeni { get; set; }
        }
    }
}
