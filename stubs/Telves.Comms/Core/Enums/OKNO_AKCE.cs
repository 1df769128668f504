// Stand-in for the device-communication library Telves.Comms: the enum OKNO_AKCE (time window actions). Values are the names the program uses; the schedule windows' action combos cast their items 0 and 1 to OKNO_AKCE, so the permanent action (the calculator's OKNO_ZADAT_TRVALE, ResourcesApp's DATUM_CAS, GridApplication's Run_TaHO: rows with no duration) is 0 and the change (OKNO_ZADAT_ZMENA, ZAPNI, Set_RC) 1.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum OKNO_AKCE
        {
            OKNO_ZADAT_TRVALE = 0,
            DATUM_CAS = OKNO_ZADAT_TRVALE,
            Run_TaHO = OKNO_ZADAT_TRVALE,
            ZAPNI = OKNO_ZADAT_ZMENA,
            OKNO_ZADAT_ZMENA = 1,
            Set_RC = OKNO_ZADAT_ZMENA,
            Spinace = 7,
        }
    }
}
