// Stand-in for the device-communication library Telves.Comms: the enum PacketGroup (the packet groups of the ElgasII protocol). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.Drivers
{
    public partial class ElgasII
    {
        public enum PacketGroup
        {
            SCADA = 1,
            FTPAPP2_FINAL = 2,
            FTPAPP_MANUFACTUREDATA = 3,
            FTPAPP_VELKAMORAVAINFO = 4,
            GPRS_REGISTRATION = 5,
            GroupPasswords = 6,
            GroupPressuresStatisticsCS = 7,
            GroupProductionData = 8,
            GroupRegistrationGprs = 9,
            GroupScada = 10,
            GroupSystemData = 11,
            GroupTechnological = 12,
            HESLA = 13,
            HISTORIEVYROBY = 14,
            KLICE = 15,
            PASSWORDS_INI = 16,
            PIN = 17,
            RADIO_INTERCONNECT = 18,
            REGISTRACEGPRS = 19,
            REGISTRACE_GPRS = REGISTRACEGPRS,
            VSTUPY5 = 20,
            VYROBNIINFORMACE = 21,
            VYROBNI_INFORMACE = VYROBNIINFORMACE,
            ZABEZPECENYPRISTROJ = 22,
            Dt_RegistraceGPRS = 23,
            GAS_COUNTERS = 24,
            GPRS = 25,
            GPRS_MOD = 26,
            GPRS_MODUL_REGISTRR = 27,
            GPRS_MOD_PROTOKOL_GPRS = 28,
            GroupConfigString = 29,
            GroupData = 30,
            GroupIdData = 31,
            GroupSkriptInfo = 32,
            HW_SYS = 33,
            INIFILE = 34,
            MASTER = 35,
            OKAMZITEHODNOTY = 36,
            PARAMETRY = 37,
            PASSWORDS = 38,
            PG66 = 39,
            STROM = 40,
            TRANSDUCERS = 41,
            WriteValuesGroup = 42,
            GprsRegistration = GPRS_REGISTRATION,
            IR_COMMUNICATION = 43,
        }
    }
}
