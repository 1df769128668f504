// Stand-in for a hidden-string accessor (namespace App.Configuration): each call returns a stable token made from the key alone; nothing is decoded.
namespace App.Configuration
{
    public static partial class ResourceStrings
    {
        public static string Get(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string GetString(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string jj(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }
    }
}
