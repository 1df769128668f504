/*
 * Gives typed, static access to named strings kept in the App.Resources.Strings resource set of
 * this assembly. Each property looks up the key spelled like its own name, through one
 * ResourceManager that is built on the first read and reused by every property after that. Each
 * lookup passes the class's resourceCulture, so the text follows whatever culture that field holds
 * at the moment of the read; nothing is cached per property. A key that is absent from a culture
 * falls back through its parent cultures to the neutral resources.
 */
namespace App.Resources {
    public sealed partial class Strings {

        /// <summary>
        /// Null until the first property read creates the manager; after that it is the one
        /// instance every lookup goes through.
        /// </summary>
        private static global::System.Resources.ResourceManager namedResourceManager;

        // The strings that callers name and no hidden key holds: read by name from Strings.resx.
        private static global::System.Resources.ResourceManager NamedResourceManager() {
            // Creation waits for the first read, so a class that never reads a named string never
            // loads the resource set.
            if (object.ReferenceEquals(namedResourceManager, null)) {
                // The base name has to match the name of the embedded Strings resources, and
                // typeof(Strings).Assembly makes the lookup search the assembly that holds this
                // class.
                namedResourceManager = new global::System.Resources.ResourceManager("App.Resources.Strings", typeof(Strings).Assembly);
            }
            return namedResourceManager;
        }

        public static string AlternateTitle {
            get {
                // The key is a literal, so renaming the property does not rename the key. A key
                // found in no culture makes GetString return null. With resourceCulture null, the
                // manager uses the thread's current UI culture.
                return NamedResourceManager().GetString("AlternateTitle", resourceCulture);
            }
        }

        public static string BranchNameLabel {
            get {
                return NamedResourceManager().GetString("BranchNameLabel", resourceCulture);
            }
        }

        public static string ConversionFactorText {
            get {
                return NamedResourceManager().GetString("ConversionFactorText", resourceCulture);
            }
        }

        public static string DateTimeSecondLabel {
            get {
                return NamedResourceManager().GetString("DateTimeSecondLabel", resourceCulture);
            }
        }

        public static string MaxStartDayText {
            get {
                return NamedResourceManager().GetString("MaxStartDayText", resourceCulture);
            }
        }

        public static string ModeTitle2 {
            get {
                return NamedResourceManager().GetString("ModeTitle2", resourceCulture);
            }
        }

        public static string ModeTitle4 {
            get {
                return NamedResourceManager().GetString("ModeTitle4", resourceCulture);
            }
        }

        public static string ProfileColumnText {
            get {
                return NamedResourceManager().GetString("ProfileColumnText", resourceCulture);
            }
        }

        public static string ServiceWindowText {
            get {
                return NamedResourceManager().GetString("ServiceWindowText", resourceCulture);
            }
        }

        public static string VersionText {
            get {
                return NamedResourceManager().GetString("VersionText", resourceCulture);
            }
        }

        /// <summary>
        /// Every property below follows the same pattern. Adding one needs only a matching key in
        /// Strings.resx and the same call with that key.
        /// </summary>
        public static string CalculationRequirements {
            get {
                return NamedResourceManager().GetString("CalculationRequirements", resourceCulture);
            }
        }

        /// <summary>
        /// Each read of one of these column names looks up the text again, so a change to
        /// resourceCulture shows up in the headers that are built after it.
        /// </summary>
        public static string AverageColumnName {
            get {
                return NamedResourceManager().GetString("AverageColumnName", resourceCulture);
            }
        }

        public static string ChangeColumnName {
            get {
                return NamedResourceManager().GetString("ChangeColumnName", resourceCulture);
            }
        }

        public static string CodeColumnName {
            get {
                return NamedResourceManager().GetString("CodeColumnName", resourceCulture);
            }
        }

        public static string CurrentColumnName {
            get {
                return NamedResourceManager().GetString("CurrentColumnName", resourceCulture);
            }
        }

        public static string DifferenceColumnName {
            get {
                return NamedResourceManager().GetString("DifferenceColumnName", resourceCulture);
            }
        }

        public static string IndexColumnName {
            get {
                return NamedResourceManager().GetString("IndexColumnName", resourceCulture);
            }
        }

        public static string MaximumColumnName {
            get {
                return NamedResourceManager().GetString("MaximumColumnName", resourceCulture);
            }
        }

        public static string MinimumColumnName {
            get {
                return NamedResourceManager().GetString("MinimumColumnName", resourceCulture);
            }
        }

        public static string NodeColumnName {
            get {
                return NamedResourceManager().GetString("NodeColumnName", resourceCulture);
            }
        }

        public static string ObjectColumnName {
            get {
                return NamedResourceManager().GetString("ObjectColumnName", resourceCulture);
            }
        }

        public static string StatusColumnName {
            get {
                return NamedResourceManager().GetString("StatusColumnName", resourceCulture);
            }
        }

        public static string TitleColumnName {
            get {
                return NamedResourceManager().GetString("TitleColumnName", resourceCulture);
            }
        }

        public static string ValueColumnName {
            get {
                return NamedResourceManager().GetString("ValueColumnName", resourceCulture);
            }
        }

        /// <summary>
        /// The text returned for these file names depends on the culture, so a different culture
        /// can give a different file name.
        /// </summary>
        public static string DataFileName {
            get {
                return NamedResourceManager().GetString("DataFileName", resourceCulture);
            }
        }

        public static string TextFileName {
            get {
                return NamedResourceManager().GetString("TextFileName", resourceCulture);
            }
        }

        public static string UseInformation {
            get {
                return NamedResourceManager().GetString("UseInformation", resourceCulture);
            }
        }
    }
}
