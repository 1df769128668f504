// Stand-in for the device-communication library Telves.Comms: the enum BitControl_Modem (modem control bits). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum BitControl_Modem
        {
            DISABLE = 1,
            RELAY = 2,
            SMS_DIAL = 3,
            DONE = 4,
            Default = 5,
            KONTROLA = 6,
            Disable = DISABLE,
            Enable = 7,
            HayesRozhrSDovol = 8,
            Modem1 = 9,
            Modem2 = 10,
            SIMGSMRozhrSDovol = 11,
            ZADNY = 0,
            ZADOST = 12,
            CRX_ADSL = 13,
            Enabled = 14,
            HERMES = 15,
            Pouziva = 16,
            RELAY_AUTO = 17,
            RozhrSDovol = 18,
            U_Blox = 19,
        }
    }
}
