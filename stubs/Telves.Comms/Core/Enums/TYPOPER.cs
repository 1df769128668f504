// Stand-in for the device-communication library Telves.Comms: the enum TYPOPER (operation kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPOPER
        {
            VELICINA = 1,
            ATTRIB = 2,
            BOOL = 3,
            CAS = 4,
            KONSTANTA = 5,
            MAKROVELICINA = 6,
            OBJEKT = 7,
            PARAMETR = 8,
            POSUN = 9,
            RAMPA = 10,
            SIGNAL = 11,
            TIMER = 12,
            VLAKNO = 13,
        }
    }
}
