// Stand-in for the device-communication library Telves.Comms: the enum VOLANINA (call triggers). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum VOLANINA
        {
            BITOUTVALB0 = 1,
            BITOUTVALB1 = 2,
            MODBUS_MBUS_MODUL_1 = 3,
            MODBUS_MBUS_MODUL_2 = 4,
            VOLANI_TLACITKO = 5,
            VOLANI_ZADNA = 6,
        }
    }
}
