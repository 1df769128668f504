// Stand-in for the device-communication library Telves.Comms: ATRIBUTY, the texts of the device's monitoring attributes (the main window names its monitoring tabs after them); each text is the attribute's own name.

namespace Telves.Comms.Core
{
    public static class ATRIBUTY
    {
        public const string PRICITAVANI = "PRICITAVANI";
        public const string ODECITANI = "ODECITANI";
        public const string CEKANI_NA_ZAPINANI = "CEKANI_NA_ZAPINANI";
        public const string AKTIVITA = "AKTIVITA";
        public const string OPETOVNY_ZVYSOK = "OPETOVNY_ZVYSOK";
        public const string ZTRATA_KOMUNIKACE = "ZTRATA_KOMUNIKACE";
        public const string CHYBA_VE_VNITRNI_PAMETI = "CHYBA_VE_VNITRNI_PAMETI";
        public const string RELE_OFF = "RELE_OFF";
        public const string RELE_ON = "RELE_ON";
        public const string POPLACH_DC = "POPLACH_DC";
        public const string KONTROLA_HM = "KONTROLA_HM";
        public const string POPLACH_AC = "POPLACH_AC";
        public const string VYPNUTI_VLIVEM_TEPLOTY = "VYPNUTI_VLIVEM_TEPLOTY";
        public const string POPLACH_ODPORU = "POPLACH_ODPORU";
        public const string AC_ODECTENO = "AC_ODECTENO";
        public const string NOVE_NAMERENE_HODNOTY = "NOVE_NAMERENE_HODNOTY";
    }
}
