// Stand-in for the device-communication library Telves.Comms: the enum REGIONPOUZITI (regions of use of a device). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum REGIONPOUZITI
        {
            ELCOR3_PP = 1,
            CMI = 3,
            CONFIGURACNI_BINARKA_LOCK = 5,
            CONFIGURATION_BIN = 6,
            CONFIGURATION_BIN_read = 7,
            CONFIGURATION_BIN_write = 8,
            Eu = 9,
            Fouling = 10,
            Heat = 11,
            Metrologicka = 12,
            PreSmeszZeTec = 13,
            Tunisko = 14,
            UzivatelA = 15,
            UzivatelB = 16,
            UzivatelC = 17,
            VODOMER = 18,
            XMODEM_parametry = 19,
        }
    }
}
