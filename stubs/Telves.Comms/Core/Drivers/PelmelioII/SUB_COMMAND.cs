// Stand-in for the device-communication library Telves.Comms: the enum SUB_COMMAND (the sub-commands of the PelmelioII protocol). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.Drivers
{
    public partial class PelmelioII
    {
        public enum SUB_COMMAND
        {
            None = 0,
            zero = None,
            READ_DATA = 1,
            NONE = None,
            ELGASII_SUB_COMMAND_0 = 2,
            _DEFAULT_SUBCOMMAND = 3,
            ALARM5MIN = 5,
            CONFIG = 6,
            CONTROL = 7,
            DAILY = 9,
            HOURLY = 10,
            STATUS = 11,
            UNIT = 12,
            VALUENOW = 13,
            ALARMEVENT = 14,
            ALARMHISTORY = 15,
            DISPATCH = 17,
            MAINSETTINGS = 18,
            PIPEFLANGE = 19,
            READ_DATA__FCD = 20,
            SUPPORT = 21,
            SYSTEM = 22,
            U_ID = 23,
            ALARM = 24,
            ALARMY_TABULKA = 25,
            APPLICATION_SPECIFIC = 26,
            CIS_60_0_B = 27,
            CIS_60_0_F = 28,
            CIS_60_0_G = 29,
            DENNI = 30,
            DISPECINK_VOLAT = 31,
            ELCOR3_ZAPIS_Z_XML = 33,
            ELGASII_SUB_COMMAND_TIMESTAMP_6C = 34,
            EXTREMY = 35,
            FAKTURACNI = 36,
            FLASH_PROVEDENI_TABULKY_PRUTOKU_CEEL = 37,
            FLASH_PROVEDENI_TABULKY_PRUTOKU_CELE = 38,
            GprsRegistration = 39,
            LOG = 40,
            MESICNI = 41,
            MODBUS = 42,
            NAHRANI_FW = 43,
            NAHRANI_FW_V62_PROTOKOL = 44,
            NAHRANI_KORIGOVANE_TABULKY_PRUTOKU = 45,
            NAKUMULACNI_BINARNI = 46,
            OKAMZITE_HODNOTY_BINARNI = 47,
            STANDARD = 48,
            ZOBRAZOVANE = 49,
        }
    }
}
