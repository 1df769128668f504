// Stand-in for the device-communication library Telves.Comms: the enum ZNACKY (kinds of variable marks). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum ZNACKY
        {
            DVOUMISTY = 1,
            VELMI_KRATKE = 2,
            KONCOVKA = 4,
            Poradi_Kratkych = 5,
            PraveJMeno = 6,
            Zadne = 0,
            OZNACENI = 7,
        }
    }
}
