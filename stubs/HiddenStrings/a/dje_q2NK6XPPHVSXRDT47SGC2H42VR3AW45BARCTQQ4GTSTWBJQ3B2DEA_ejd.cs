// Stand-in for a hidden-string accessor of the parameter page (DetailPage's pieces in App/Resources): each member returns a stable token made from its own name; nothing is decoded.
namespace a
{
    public static partial class dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd
    {
        public static string akk() { return "Sakk"; }
        public static string aqc() { return "Saqc"; }
        public static string ate() { return "Sate"; }
        public static string atj() { return "Satj"; }
        public static string avr() { return "Savr"; }
        public static string bfu() { return "Sbfu"; }
        public static string bfz() { return "Sbfz"; }
        public static string bgf() { return "Sbgf"; }
        public static string bgm() { return "Sbgm"; }
        public static string bgp() { return "Sbgp"; }
        public static string bic() { return "Sbic"; }
        public static string bid() { return "Sbid"; }
        public static string bis() { return "Sbis"; }
        public static string bkg() { return "Sbkg"; }
        public static string bkh() { return "Sbkh"; }
        public static string blh() { return "Sblh"; }
        public static string bma() { return "Sbma"; }
        public static string brz() { return "Sbrz"; }
        public static string bsa() { return "Sbsa"; }
        public static string bxo() { return "Sbxo"; }
        public static string dje_q3WG6PQXXQXHK6K88UPXNT237P3_ejd { get { return "Sdje_q3WG6PQXXQXHK6K88UPXNT237P3_ejd"; } }
        public static string dje_q4TD6CTEEU3WSFM2NMSH6MUNT6W_ejd { get { return "Sdje_q4TD6CTEEU3WSFM2NMSH6MUNT6W_ejd"; } }
        public static string dje_q56QMLZXDW5MLQ8QG57T55VTNPW_ejd { get { return "Sdje_q56QMLZXDW5MLQ8QG57T55VTNPW_ejd"; } }
        public static string dje_q7B6GGB62MKA7HRHPZJMBHKXPX2_ejd { get { return "Sdje_q7B6GGB62MKA7HRHPZJMBHKXPX2_ejd"; } }
        public static string dje_qC2JHXF2UH3JABT5PNWASLTYQ7S_ejd { get { return "Sdje_qC2JHXF2UH3JABT5PNWASLTYQ7S_ejd"; } }
        public static string dje_qDTZEFB2NBLS7ZXUQ9CGRXHPXWHL9X6URSLE77YBBSUZZ9BFGWC4Q_ejd { get { return "Sdje_qDTZEFB2NBLS7ZXUQ9CGRXHPXWHL9X6URSLE77YBBSUZZ9BFGWC4Q_ejd"; } }
        public static string dje_qDVCFYUHEB3W3BRSZWCZ8UFUL3S_ejd { get { return "Sdje_qDVCFYUHEB3W3BRSZWCZ8UFUL3S_ejd"; } }
        public static string dje_qFHR4TJFAAL2WZ8VFUS7TBERZGJ2M3CCCWAPGQKU6J5HNBGNQQE2A_ejd { get { return "Sdje_qFHR4TJFAAL2WZ8VFUS7TBERZGJ2M3CCCWAPGQKU6J5HNBGNQQE2A_ejd"; } }
        public static string dje_qJFU45BF92QCBF6SZXYABT5BTBAZXFBVJU3V7REEW4P9GC7453TUQ_ejd { get { return "Sdje_qJFU45BF92QCBF6SZXYABT5BTBAZXFBVJU3V7REEW4P9GC7453TUQ_ejd"; } }
        public static string dje_qL6QAVPS7JXRNPF5QQK6A8C278R8F8CE63GRXX4HZDS7V59NAHBBA_ejd { get { return "Sdje_qL6QAVPS7JXRNPF5QQK6A8C278R8F8CE63GRXX4HZDS7V59NAHBBA_ejd"; } }
        public static string dje_qN7MYY5PYZ7S2XRF7X6S46NGS5X_ejd { get { return "Sdje_qN7MYY5PYZ7S2XRF7X6S46NGS5X_ejd"; } }
        public static string dje_qN95Z9QCE9RQY9UDMUYXUYUNGTZ_ejd { get { return "Sdje_qN95Z9QCE9RQY9UDMUYXUYUNGTZ_ejd"; } }
        public static string dje_qPQGCYPEHAE4TLJ9L3HVU3MZ5SX_ejd { get { return "Sdje_qPQGCYPEHAE4TLJ9L3HVU3MZ5SX_ejd"; } }
        public static string dje_qQ6EYLUP3X44WG6XNRBS9M5E6QA_ejd { get { return "Sdje_qQ6EYLUP3X44WG6XNRBS9M5E6QA_ejd"; } }
        public static string dje_qQD8Z9ERUVSPPD8RWPNW2VZLD8A_ejd { get { return "Sdje_qQD8Z9ERUVSPPD8RWPNW2VZLD8A_ejd"; } }
        public static string dje_qR9RJT45PWB8YFBGZYS7A7ZXN3X_ejd { get { return "Sdje_qR9RJT45PWB8YFBGZYS7A7ZXN3X_ejd"; } }
        public static string dje_qSNMH3CDURMA2TG69GTQJJB9XM3_ejd { get { return "Sdje_qSNMH3CDURMA2TG69GTQJJB9XM3_ejd"; } }
        public static string dje_qSSBXCFW7T88NSA9PRUFV3Y2RL3_ejd { get { return "Sdje_qSSBXCFW7T88NSA9PRUFV3Y2RL3_ejd"; } }
        public static string dje_qVGSR4GSEBMW87HGMVVWABAFKRQ_ejd { get { return "Sdje_qVGSR4GSEBMW87HGMVVWABAFKRQ_ejd"; } }
    }
}
