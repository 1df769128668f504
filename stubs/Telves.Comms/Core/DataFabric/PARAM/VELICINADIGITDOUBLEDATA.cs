// Stand-in for the device-communication library Telves.Comms: PARAM.VELICINADIGITDOUBLEDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VELICINADIGITDOUBLEDATA : VELICINAJEDNDESETINYDATA
        {
            /// <summary>The digit (pulse constant) as a double, as its callers set and compare it (1d).</summary>
            public new double Digit { get; set; }
        }
    }
}
