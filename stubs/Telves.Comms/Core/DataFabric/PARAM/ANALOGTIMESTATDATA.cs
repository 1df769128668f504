// Stand-in for the device-communication library Telves.Comms: PARAM.ANALOGTIMESTATDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ANALOGTIMESTATDATA : VELICINADATA
        {
            public Telves.Comms.Core.Enums.HodDenSpotreba HodDenSpotreba { get; set; }
        }
    }
}
