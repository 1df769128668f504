// Stand-in for the device-communication library Telves.Comms: the enum DIAGNOSTIC_STATUS (diagnostic states). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum DIAGNOSTIC_STATUS
        {
            NEDEFINOVAN = 1,
            FILL = 2,
            SMRT = 3,
            ARCHIV = 4,
            CHYBA = 5,
            EMPTY = 6,
            FLOW = 7,
            POHOTOVOST = 8,
            POZOR = 9,
            UZAVERKA = 10,
        }
    }
}
