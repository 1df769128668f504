// Stand-in for the device-communication library Telves.Comms: ResourceString, the library's own texts. The texts are not in the tree, so each call returns a stable token made from its id (nothing is decoded).

using System;

namespace Telves.Comms.Core
{
    public static class ResourceString
    {
        /// <summary>The text of a text id.</summary>
        public static string GetString(int id)
        {
            return "T" + id;
        }

        /// <summary>The text of a resource key.</summary>
        public static string GetString(string name)
        {
            return name;
        }

        /// <summary>The text of a text id in a language (the token does not depend on it).</summary>
        public static string GetString(int id, System.Globalization.CultureInfo culture)
        {
            return GetString(id);
        }

        public static string GetString(string key, System.Globalization.CultureInfo culture)
        {
            return GetString(key);
        }

        /// <summary>The short name of a unit.</summary>
        public static string GetJednotky(int unit)
        {
            return GetJednotky((Enums.UNIT)unit);
        }

        /// <summary>The short name of a unit; a number that names no unit has none (empty), where the unit walks of the analog dialogs stop.</summary>
        public static string GetJednotky(Enums.UNIT unit)
        {
            return Enum.IsDefined(typeof(Enums.UNIT), unit) ? unit.ToString() : string.Empty;
        }
        /// <summary>The text of a resource id of the library (a stable token made from it).</summary>
        public static string GetStringR(object id)
        {
            return "R" + Convert.ToString(id);
        }
        /// <summary>The unit whose short name (GetJednotky) is the text, or NONE.</summary>
        public static Enums.UNIT GetIdJednotky(string jednotka)
        {
            foreach (Enums.UNIT u in Enum.GetValues(typeof(Enums.UNIT))) if (GetJednotky(u) == jednotka) return u;
            return default(Enums.UNIT);
        }
        public static string mailto { get; set; }
        /// <summary>Resource keys of the library styles.</summary>
        public const string boxHlavni = "boxHlavni";
        public const string TabItem = "TabItem";
    }
}
