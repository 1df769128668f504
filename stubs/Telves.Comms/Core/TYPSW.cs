// Stand-in for the device-communication library Telves.Comms: the kinds of software (firmware, programs, databases) whose versions are checked.

namespace Telves.Comms.Core
{
    public enum TYPSW
    {
        F_HW,
        LS,
        LS_NRT,
        PH_ICP,
        SW500,
        SWK,
        SW756DATABASE,
        SW756DATAFABRIC,
        SW756MYIO,
        SW756PARAM,
        SW756ENGINE,
        SW756MASTER,
        SW756CODE,
        SW756SCANNER,
        Menic_UC,
        Ridici_AMS_A,
        Ridici_FK,
        Verze_AMS_A_SW,
        Verze_FK_SW,
        Verze_UC_SW
    }
}
