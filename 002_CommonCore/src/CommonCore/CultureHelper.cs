/*
 * Keeps one process-wide set of regional settings: a chosen culture, three date/time format
 * strings and five language flags, all held in static fields. nastavJazykID is the entry point. It
 * clears the flags, then asks SetLanguage to build the culture and install the default formats,
 * and for some ids it afterwards sets one flag or overrides the formats. nastavCulture then copies
 * the stored culture onto the calling thread, and dejCulture reads back what that thread currently
 * uses. Nothing is set until nastavJazykID or SetLanguage has run, so the format strings and
 * zvolenyCulture start out null.
 */
using System.Globalization;
using System.Threading;

namespace CommonCore {
    public static class CultureHelper {
        #region promenne
        /// <summary>
        /// Each flag can be read from outside but is changed only through nastavJazykID. That
        /// method clears all five before setting at most one, so two flags are never true at the
        /// same time.
        /// </summary>
        public static bool JeENG_US { get { return jeEN_US; } }
        private static bool jeEN_US = false;
        private static void nastav_ENG_US(bool eN_US) { jeEN_US = eN_US; }

        public static bool JeDanstina { get { return jeDanstina; } }
        private static bool jeDanstina = false;
        private static void nastav_Danstina(bool danstina) { jeDanstina = danstina; }

        public static bool JeNemcina { get { return jeNemcina; } }
        private static bool jeNemcina = false;
        private static void nastav_Nemcina(bool nemcina) { jeNemcina = nemcina; }

        public static bool JeCestina { get { return jeCestina; } }
        private static bool jeCestina = false;
        private static void nastav_Cestina(bool cestina) { jeCestina = cestina; }

        public static bool JeENG_GB { get { return jeEN_GB; } }
        private static bool jeEN_GB = false;
        private static void nastav_ENG_GB(bool eN_GB) { jeEN_GB = eN_GB; }


        /// <summary>
        /// These three format strings stay null until SetLanguage has run once. After that they
        /// always hold one of the DATUM_FORMAT constants.
        /// </summary>
        public static string FormatCasu { get { return formatCasu; } }
        private static string formatCasu;
        private static void nastav_FormatCasu(string format) {
            formatCasu = format;
        }

        public static string FormatCasu_Mili { get { return formatCasu_mili; } }
        private static string formatCasu_mili;
        private static void nastav_FormatCasu_Mili(string format) {
            formatCasu_mili = format;
        }

        public static string FormatCasu_Soubor { get { return formatCasu_soubor; } }
        private static string formatCasu_soubor;
        private static void nastav_FormatCasu_Soubor(string format) {
            formatCasu_soubor = format;
        }

        /// <summary>
        /// Holds the culture built by the last SetLanguage call, and nastavCulture falls back to
        /// it. Assigning zvolenyCulture directly leaves the flags and format strings unchanged.
        /// </summary>
        private static CultureInfo _zvolenyCulture;

        public static CultureInfo zvolenyCulture {
            get { return _zvolenyCulture; }
            set { _zvolenyCulture = value; }
        }

        /// <summary>
        /// The plain formats use a 24-hour clock (HH). The _US formats use a 12-hour clock (hh)
        /// with the AM/PM designator tt, so the culture in use must supply designators, or morning
        /// and evening times print the same.
        /// </summary>
        public const string DATUM_FORMAT = "dd.MM.yyyy HH:mm:ss";
        public const string DATUM_FORMAT_US = "MM/dd/yyyy hh:mm:ss tt";
        public const string DATUM_FORMAT_MILI = "dd.MM.yyyy HH:mm:ss.fff";
        public const string DATUM_FORMAT_MILI_US = "MM/dd/yyyy hh:mm:ss.fff tt";
        /// <summary>
        /// The file-name formats use underscores where the others use '.', ':' or '/'. This matters
        /// because ':' and '/' are not allowed in Windows file names.
        /// </summary>
        public const string DATUM_FORMAT_SOUBOR = "dd_MM_yyyy__HH_mm_ss";
        public const string DATUM_FORMAT_SOUBOR_US = "MM_dd_yyyy__hh_mm_ss_tt";

        // invariantni kultura pro cisla, ktera se nemaji formatovat podle jazyka
        public static readonly CultureInfo INV = CultureInfo.InvariantCulture;
        #endregion

        /// <summary>
        /// A CultureInfo built from a name can be written to, which is why its decimal separator
        /// can be replaced here. An unknown name throws in the constructor, before any static field
        /// changes. It installs the _US time formats for en-US and the plain formats for every other
        /// culture, so a caller that wants other formats must set them after this call.
        /// </summary>
        public static void SetLanguage(string jazyk, string oddelovac) {
            zvolenyCulture = new CultureInfo(jazyk);
            zvolenyCulture.NumberFormat.NumberDecimalSeparator = oddelovac;
            bool jeUs = zvolenyCulture.Name == "en-US";
            nastav_FormatCasu(jeUs ? DATUM_FORMAT_US : DATUM_FORMAT);
            nastav_FormatCasu_Mili(jeUs ? DATUM_FORMAT_MILI_US : DATUM_FORMAT_MILI);
            nastav_FormatCasu_Soubor(jeUs ? DATUM_FORMAT_SOUBOR_US : DATUM_FORMAT_SOUBOR);
        }

        /// <summary>
        /// Resetting all five flags first means ids that set no flag leave every flag false, with
        /// no trace of the previous call.
        /// </summary>
        public static void nastavJazykID(int idJazyk) {
            nastav_ENG_US(false);
            nastav_Danstina(false);
            nastav_Nemcina(false);
            nastav_Cestina(false);
            nastav_ENG_GB(false);

            // Most cases pass the separator of the thread's current culture, not the chosen
            // culture's own. For example, after id 1 and nastavCulture, the thread uses ".", so a
            // later call with id 3 builds cs-CZ with "." as its decimal separator.
            switch (idJazyk) {
                case 0:
                    SetLanguage("en-BS", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    nastav_Cestina(true);
                    break;

                case 1:
                    SetLanguage("en-US", ".");
                    nastav_ENG_GB(true);
                    break;

                case 2:
                    SetLanguage("en-GB", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    nastav_Nemcina(true);
                    break;

                case 3:
                    SetLanguage("cs-CZ", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 4:
                    SetLanguage("es-ES", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 5:
                    SetLanguage("sr-Cyrl-CS", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 6:
                    SetLanguage("es-ES", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 7:
                    SetLanguage("pl-PL", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 8:
                    SetLanguage("fr-FR", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 9:
                    SetLanguage("ru-RU", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 10:
                    SetLanguage("de-AT", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;
                case 13:
                    SetLanguage("it-IT", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;
                case 14:
                    SetLanguage("pt-PT", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;
                case 15:
                    SetLanguage("de-DE", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                // These overrides must come after SetLanguage, because it writes its own default
                // formats and would replace them.
                case 16:
                    SetLanguage("en-SG", ".");
                    nastav_ENG_US(true);
                    nastav_FormatCasu(DATUM_FORMAT);
                    nastav_FormatCasu_Mili(DATUM_FORMAT_MILI);
                    nastav_FormatCasu_Soubor(DATUM_FORMAT_SOUBOR);
                    break;

                case 17:
                    SetLanguage("bg-BG", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 18:
                    SetLanguage("sk-SK", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    nastav_Danstina(true);
                    break;

                case 19:
                    SetLanguage("tr-TR", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                case 20:
                    SetLanguage("bg-BG", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    break;

                // These ids call nothing. The flags stay cleared, but zvolenyCulture and the
                // format strings keep what the previous call left, or stay null if this is the
                // first call.
                case 11://obsolete
                case 12://obsolete
                case 21://obsolete
                    break;

                // Any id not listed, including negative ones, falls back to en-US with "." as the
                // separator.
                default:
                    SetLanguage("en-US", ".");
                    nastav_ENG_GB(true);
                    break;
            }



        }

        /// <summary>
        /// An argument passed in takes precedence over zvolenyCulture. If both are null, the thread
        /// is left unchanged instead of failing. Only the calling thread changes, and other threads
        /// keep their own cultures. It has to run after nastavJazykID to apply that method's
        /// choice.
        /// </summary>
        public static void nastavCulture(CultureInfo kultura = null) {
            CultureInfo newCulture = kultura ?? zvolenyCulture;
            if (newCulture != null) {
                Thread.CurrentThread.CurrentCulture = newCulture;
                Thread.CurrentThread.CurrentUICulture = newCulture;
            }
        }

        /// <summary>
        /// This matches zvolenyCulture only after nastavCulture has run on this same thread without
        /// an argument.
        /// </summary>
        public static CultureInfo dejCulture() {
            return System.Threading.Thread.CurrentThread.CurrentCulture;
        }
    }
}
