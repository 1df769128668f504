// Stand-in for the device-communication library Telves.Comms: ResourceString, the library's own texts. The texts are not in the tree, so each call returns a stable token made from its id (nothing is decoded).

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
        public static string GetString(string key)
        {
            return key;
        }

        /// <summary>The short name of a unit.</summary>
        public static string GetJednotky(Enums.UNIT unit)
        {
            return unit.ToString();
        }
        public static string GetStringR(object p1) { return default; }
        public static Telves.Comms.Core.Enums.UNIT GetIdJednotky(string p1) { return default; }
        public static string mailto { get; set; }
        /// <summary>Resource keys of the library styles.</summary>
        public const string boxHlavni = "boxHlavni";
        public const string TabItem = "TabItem";
    }
}
