// Stand-in for the device-communication library Telves.Comms: the enum DIAGNOSTIC_MODE_E3 (diagnostic modes of an ELCOR3 device). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum DIAGNOSTIC_MODE_E3
        {
            DEFAULT_MODE = 1,
            DIAGNOSTIC = 2,
            DIAGNOSTIC_MODEM = 3,
            LCT_MODEM = 4,
        }
    }
}
