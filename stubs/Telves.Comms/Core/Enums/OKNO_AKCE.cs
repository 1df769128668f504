// Stand-in for the device-communication library Telves.Comms: the enum OKNO_AKCE (time window actions). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum OKNO_AKCE
        {
            OKNO_ZADAT_TRVALE = 1,
            DATUM_CAS = 2,
            Run_TaHO = 3,
            ZAPNI = 4,
            OKNO_ZADAT_ZMENA = 5,
            Set_RC = 6,
            Spinace = 7,
        }
    }
}
