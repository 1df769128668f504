// Stand-in for the device-communication library Telves.Comms: PARAM.VELICINADIGITDOUBLEDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VELICINADIGITDOUBLEDATA : VELICINAJEDNDESETINYDATA
        {
            public new double Digit { get; set; }
        }
    }
}
