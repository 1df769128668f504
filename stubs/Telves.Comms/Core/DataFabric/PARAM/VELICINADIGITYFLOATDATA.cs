// Stand-in for the device-communication library Telves.Comms: PARAM.VELICINADIGITYFLOATDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VELICINADIGITYFLOATDATA : VELICINAJEDNDESETINYDATA
        {
            // Callers read and set this quantity's display digit as a float.
            public new float DigitZobrazeni { get; set; }
        }
    }
}
