using System;
using System.Globalization;

namespace CommonCore
{
    static public class CultureHelper
    {
        /// <summary>
        /// Formát data a času (dd.MM.yyyy HH:mm:ss)
        /// </summary>
        public const String DATUM_FORMAT = "dd.MM.yyyy HH:mm:ss";

        public const String DATUM_FORMAT_US = "MM/dd/yyyy hh:mm:ss tt";

        /// <summary>
        /// Formát data a času s až tisícinami milisekund (dd.MM.yyyy HH:mm:ss.fff)
        /// </summary>
        public const String DATUM_FORMAT_MILI = "dd.MM.yyyy HH:mm:ss.fff";

        public const String DATUM_FORMAT_MILI_US = "MM/dd/yyyy hh:mm:ss.fff tt";

        /// <summary>
        /// Formát data a času vhodný pro název souboru, oddělovač častí (dd_MM_yyyy__HH_mm_ss)
        /// </summary>
        public const String DATUM_FORMAT_SOUBOR = "dd_MM_yyyy__HH_mm_ss";
        public const String DATUM_FORMAT_SOUBOR_US = "MM_dd_yyyy__hh_mm_ss_tt";

        /// <summary>
        /// Ověří, zdali je zvolený jazyk angličtina.
        /// </summary>
        static public bool JeENG_US
        {
            get; private set;
        }

        /// <summary>
        /// Ověří, zdali je zvolený jazyk dánština.
        /// </summary>
        static public bool JeDanstina
        {
            get; private set;
        }

        /// <summary>
        /// Ověří, zdali je zvolený jazyk němčina.
        /// </summary>
        static public bool JeNemcina
        {
            get; private set;
        }

        /// <summary>
        /// Ověří, zdali je zvolený jazyk čeština.
        /// </summary>
        static public bool JeCestina
        {
            get; private set;
        }

        /// <summary>
        /// Ověří, zdali je jazyk anglický britský.
        /// </summary>
        static public bool JeENG_GB
        {
            get; private set;
        }


        static public string FormatCasu
        {
            get; private set;
        }
        static public string FormatCasu_Mili
        {
            get; private set;
        }
        public static string FormatCasu_Soubor
        {
            get; private set;
        }

        /// <summary>
        /// Aktuálně nastavená kultura
        /// </summary>
        public static CultureInfo zvolenyCulture
        {
            get;
            set;
        }

        public static void nastavjazyk(string jazyk, string oddelovac)
        {
            zvolenyCulture = new CultureInfo(jazyk);
            zvolenyCulture.NumberFormat.NumberDecimalSeparator = oddelovac;
            
            FormatCasu = DATUM_FORMAT;
            FormatCasu_Mili = DATUM_FORMAT_MILI;
            FormatCasu_Soubor = DATUM_FORMAT_SOUBOR;
        }


        /// <summary>
        /// Aktuální jazyk dle Id z databáze pro překladatelé
        /// </summary>
        public static void nastavJazykID(int idJazyk)
        {
            JeENG_US = false;
            JeDanstina = false;
            JeNemcina = false;
            JeCestina = false;
            JeENG_GB = false;

            switch (idJazyk)
            {
                case CISLA.JAZYK_CZ://CZ
                    nastavjazyk("cs-CZ", ",");
                    JeCestina = true;
                    break;
                case CISLA.JAZYK_ENG://EN
                    nastavjazyk("en-GB", ".");
                    JeENG_GB = true;
                    break;
                case CISLA.JAZYK_DE://DE
                    nastavjazyk("de", ",");
                    JeNemcina = true;
                    break;
                case CISLA.JAZYK_ES://ES
                    nastavjazyk("es", ",");
                    break;
                case CISLA.JAZYK_KO://KO
                    nastavjazyk("ko", ",");
                    break;
                case CISLA.JAZYK_NL://NL
                    nastavjazyk("nl-NL", ",");
                    break;
                case CISLA.JAZYK_RO://RO
                    nastavjazyk("ro", ",");
                    break;
                case CISLA.JAZYK_TR://TR
                    nastavjazyk("tr-TR", ",");
                    break;
                case CISLA.JAZYK_RU://RU
                    nastavjazyk("ru", ",");
                    break;
                case CISLA.JAZYK_IT://IT
                    nastavjazyk("it", ",");
                    break;
                case CISLA.JAZYK_FR://FR
                    nastavjazyk("fr", ",");
                    break;
                case CISLA.JAZYK_CH_CN://CH_CN
                    nastavjazyk("zh-Hans", ",");
                    break;
                case CISLA.JAZYK_CH_TW://CH_TW
                    nastavjazyk("zh-Hant", ",");
                    break;
                case CISLA.JAZYK_PO://PO
                    nastavjazyk("pt-PT", ",");
                    break;
                case CISLA.JAZYK_ENG_US://ENG_US
                    nastavjazyk("en-US", ".");
                    JeENG_US = true;
                    FormatCasu = DATUM_FORMAT_US;
                    FormatCasu_Mili = DATUM_FORMAT_MILI_US;
                    FormatCasu_Soubor = DATUM_FORMAT_SOUBOR_US;
                    break;
                case CISLA.JAZYK_BG://BG
                    nastavjazyk("bg-BG", ",");
                    break;
                case CISLA.JAZYK_DA://DA
                    nastavjazyk("da-DK", ",");
                    JeDanstina = true;
                    break;
                case CISLA.JAZYK_SE://SE
                    nastavjazyk("sv-SE", ",");
                    break;
                case CISLA.JAZYK_SR://SR
                    nastavjazyk("sr-Cyrl-RS", ",");
                    break;
                case CISLA.JAZYK_SL://SL
                case CISLA.JAZYK_SR_EN:
                case CISLA.JAZYK_SX:
                    break;
                default:
                    nastavjazyk("en-GB", ".");
                    JeENG_GB = true;
                    break;
            }
        }
    }
}
