// Stand-in for the device-communication library Telves.Comms: TabulkyKompresibility.eTABULKY, the tables of the compressibility calculation; the settings and the two password/key tables go by two names each.

namespace Telves.Comms.Core.DataFabric
{
    public partial class TabulkyKompresibility
    {
        public enum eTABULKY
        {
            TAB0 = 0,
            PARAMETRY = TAB0,
            TAB1 = 1,
            TAB2 = 2,
            TAB3 = 3,
            TAB4 = 4,
            CONSTANTS_BY_USER = TAB4,
            TAB5 = 5,
            CONSTANTS_BY_CLIENT = TAB5,
        }
    }
}
