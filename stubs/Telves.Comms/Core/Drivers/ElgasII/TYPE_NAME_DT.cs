// Stand-in for the device-communication library Telves.Comms: the enum TYPE_NAME_DT (the names of the data-file sections of the ElgasII protocol). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.Drivers
{
    public partial class ElgasII
    {
        public enum TYPE_NAME_DT
        {
            ID_GRAPHIA = 4,
            OKAMZITE_HODNOTY = 5,
            PAR = 6,
            SER_NUM = 7,
            DT_HW_ORION_CM3 = 8,
            FULL = 9,
            M5 = 10,
            MENICI_TABULKA = 11,
            NORMAL_DT = 12,
            POSIX_TIME = 13,
            SCADA = 14,
            SETUP_BLOCK_3 = 15,
            STSCADA = 16,
            access_destination = 17,
            bin1 = 18,
            dtTypeDataDT = 19,
            konstantni = 20,
            Archive = 21,
            BINARNI = 22,
            CITAC = 23,
            DATE_TIME = 24,
            DT_PG = 25,
            ElgasIIDriver = 26,
            Firmware = 27,
            Logger = 28,
            M4MS30ARE = 29,
            NONE = 0,
            NameDir = 30,
            NoSN = 31,
            ORGANIZATION = 32,
            SETTINGS_EDIT_APP = 33,
            STATISTIC = 34,
            SYSTEMDATAKONST = 35,
            TYPE_ELGAS_II = 36,
            TreeStructure = 37,
            USER = 38,
            Vse = 39,
            VypisDT = 40,
            device_data = 41,
            module_data = 42,
            standardni = 43,
            telves_protocol = 44,
            jPowerLab = 45,
            idStaniceVyrobnit = 46,
            ZAHLAVI_AGS = 47,
            idStaniceText = 48,
            vyrobniCisloText = 49,
        }
    }
}
