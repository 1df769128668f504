// Stand-in for the device-communication library Telves.Comms: the enum DT_Type (kinds of data files). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum DT_Type
        {
            DT_5 = 1,
            ModulInfo = 2,
            SPECIAL_ORGANIZER = 3,
            elgasII = 4,
            AVAILABLE = 5,
            Archive = 6,
            Configuration = 7,
            Cyhla = 8,
            DT_part10 = 9,
            DT_part11 = 10,
            DT_part6 = 11,
            DT_part7 = 12,
            Dr21_jog_par = 13,
            HESLA = 14,
            Hesla = HESLA,
            INIFILE = 15,
            KLICE = 16,
            KOMPLET = 17,
            Komunikacni = 18,
            Passwords = 19,
            Structure_Info = 20,
            TamperKeys = 21,
            reset = 22,
        }
    }
}
