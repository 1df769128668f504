// Stand-in for a hidden-string accessor (namespace App.Configuration): each call returns a stable token made from the key alone; a key that the code hands to a file dialog's Filter gives the token, '|' and "*.*", so the dialog takes it; nothing is decoded.
namespace App.Configuration
{
    public static partial class ResourceStrings
    {
        public static string Get(int n)
        {
            return Token(n);
        }

        public static string GetString(int n)
        {
            return Token(n);
        }

        public static string jj(int n)
        {
            return Token(n);
        }

        // The keys that CalculatorApp's and ResourcesApp's file dialogs take as their Filter.
        private static readonly int[] filterKeys = { -103283444, -103274593, -103259879, -103253855, -103233605, -103227755 };

        private static string Token(int n)
        {
            string token = "S" + n.ToString().Replace('-', '_');
            return System.Array.IndexOf(filterKeys, n) < 0 ? token : token + "|*.*";
        }
    }
}
