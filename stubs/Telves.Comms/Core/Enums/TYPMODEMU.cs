// Stand-in for the device-communication library Telves.Comms: the enum TYPMODEMU (modem kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPMODEMU
        {
            GPRS = 7,
            GSM = 8,
            LANIP = 9,
            NB_IOT = 10,
            ETHERNET = 11,
            LTE = 12,
            NEMA = 13,
            RADIO = 14,
            ZADNY = 0,
            ANALOGOVY = 15,
            AWTV095 = 16,
            CDMA_SIEMENS = 17,
            CRX_ADSL = 18,
            EMx73_QC = 19,
            Fingr = 20,
            GENERICKY = 21,
            GPRSFOX = 22,
            GPRS_COMAP3 = 23,
            GPRS_TELITE = 24,
            GPRS_WAVING = 25,
            GSM_GPRS = 26,
            HERMES_Delta = 27,
            HW = 28,
            MG500 = 29,
            MODEM_SHDSL = 30,
            MONITOR = 31,
            NBIOT = NB_IOT,
            NBIoT = NB_IOT,
            NEUROCCI = 32,
            Neni = ZADNY,
            PSTN = 33,
            PSTN_GSM = 34,
            RADIO450 = 35,
            SMS = 36,
            TELEFONNI = 37,
            TGSM = 38,
            U_Blox = 39,
            XX = 40,
        }
    }
}
