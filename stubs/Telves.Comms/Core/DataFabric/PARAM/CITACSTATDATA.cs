// Stand-in for the device-communication library Telves.Comms: PARAM.CITACSTATDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class CITACSTATDATA : VELICINADATA
        {
            public Telves.Comms.Core.Enums.HodDenSpotreba HodDenSpotreba { get; set; }
            public Telves.Comms.Core.Enums.Spotreba Spotreba { get; set; }
        }
    }
}
