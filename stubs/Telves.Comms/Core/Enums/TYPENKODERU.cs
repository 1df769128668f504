// Stand-in for the device-communication library Telves.Comms: the enum TYPENKODERU (encoder kinds of an input). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPENKODERU
        {
            ZADNY = 0,
            BEZ_ENCODERU = 1,
            NEENKODER_0 = 2,
            NENI = ZADNY,
            NIC = ZADNY,
            WIEGAND = 3,
            ENKODER = 4,
            ENKODER_1 = 5,
            ENKO_AB = 6,
            RS485 = 7,
            SNEC = 8,
            BEZ_ENCODERU_PLUS_ENCODEROVA_LISTA = 9,
            Enkoder = ENKODER,
            AR_TM_75 = 10,
            BINCODED = 11,
            EM = 12,
            JAZYK_3 = 13,
            JAZYK_4 = 14,
            LOWLEVELCODED = 15,
            NXP = 16,
            IMPULSY_S0 = 17,
            INDEXER = 18,
            Indexer = INDEXER,
            KMP301 = 19,
            KVADRAT = 20,
            Local = 21,
            MODBUS = 22,
            Quadrature2x = 23,
            TH = 24,
            VSTUP_EN__OVERENI = 25,
            VSTUP_EN__SPECIAL = 26,
            Wiegand = WIEGAND,
            _3IMPULZ = 27,
            _4IMPULZ = 28,
            ABSOLUTNI = 29,
            E = 30,
            L = 31,
            M = 32,
        }
    }
}
