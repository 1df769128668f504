// Stand-in for the device-communication library Telves.Comms: the enum PREPOCETPODLENORMY (gas conversion standards). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum PREPOCETPODLENORMY
        {
            gerg2008 = 11,
            AGA8DETAIL = 12,
            AGA8DC92 = 13,
            BO_Uni = 14,
            CZ_EuDig = 15,
            GERG91 = 16,
            GOST_322332007_SMESI = 17,
            ISO162 = 18,
            ISO171 = 19,
            ISO172 = 20,
            MORE_ISO6976 = 21,
            MORE_MPOT_1201_2002 = 22,
            MORE_MVI_3211_2004 = 23,
            SGERG88 = 24,
            AGA8 = 25,
            AGA8_1985 = 26,
            AGANOR = 27,
            APGA = 28,
            BSMANUAL = 29,
            BSMANUAL2 = 30,
            GERG2004 = 31,
            GIIGUH = 32,
            GOST = 33,
            GOST2155388 = 34,
            GOST8_661 = 35,
            IS160 = 36,
            IS17433_ = 37,
            ISO15112_ISO12213 = 38,
            ISO3 = 39,
            ISO5 = 40,
            ISO52593 = 41,
            ISO62051 = 42,
            ISO62071 = 43,
            ISO6796 = 44,
            ISOATR13443_11570_6976_6570 = 45,
            IS_MKS_ = 46,
            IS_MSZ_ = 47,
            MORE_GOST_2201_1991 = 48,
            MORE_NORM_5314_1996 = 49,
            NEL_US = 50,
            STANDARD = 51,
            Z1_Z1M = 52,
            api_831001986 = 53,
            sgerg_881990 = 54,
        }
    }
}
