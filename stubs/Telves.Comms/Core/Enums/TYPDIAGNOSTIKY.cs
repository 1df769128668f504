// Stand-in for the device-communication library Telves.Comms: the enum TYPDIAGNOSTIKY (diagnostic kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPDIAGNOSTIKY
        {
            ARCHIVE = 3,
            BUHT0 = 4,
            CurrentStatus = 5,
            DIAG_DLMS = 6,
            DIAG_PASIVNI = 7,
            Diagnostic = 8,
            FWtajmeru = 9,
            PIDI = 10,
            UNIT = 11,
        }
    }
}
