// Stand-in for the device-communication library Telves.Comms: the enum Rozdil (kinds of difference counters). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum Rozdil
        {
            Rozdil_1_f_f = 3,
            Rozdil_2_differens = 4,
            Distribuce = 5,
            ROZDIL_A = 6,
            ROZDIL_B = 7,
            ROZDIL_C = 8,
            Zmena2 = 9,
            normalni = 10,
            AbsCitac1minusCitac2 = 11,
            COMMON = 12,
            Citac1minusCitac2 = 13,
            Citac2minusCitac1 = 14,
            HU = 15,
            IM = 16,
            Prutok = 17,
            TE = 18,
            Teplota = 19,
            Tlak = 20,
            VAR1 = 21,
            VAR2 = 22,
            abs = 23,
            x1mx2 = 24,
            x2mx1 = 25,
        }
    }
}
