// Stand-in for a hidden-string accessor (namespace App): each call returns a stable token made from the key alone; a key that the code hands to a file dialog's Filter gives the token, '|' and "*.*", so the dialog takes it; nothing is decoded.
namespace App
{
    public static partial class StringTable
    {
        public static string Get(int n)
        {
            return Token(n);
        }

        public static string GetString(int n)
        {
            return Token(n);
        }

        public static string Tad(int n)
        {
            return Token(n);
        }

        public static string dje_zR4969SHZ_ejd(int n)
        {
            return Token(n);
        }

        public static string jl(int n)
        {
            return Token(n);
        }

        public static string ws(int n)
        {
            return Token(n);
        }

        public static string GetValue(ID id)
        {
            return "S" + ((int)id).ToString().Replace('-', '_');
        }

        // The keys that the App windows' file dialogs take as their Filter.
        private static readonly int[] filterKeys = { -434635899, -434641322, -434641504, -434672621, -434677593, -434684444, -434685487, -434685715, -434685871, -434692412, -434745076 };

        private static string Token(int n)
        {
            string token = "S" + n.ToString().Replace('-', '_');
            return System.Array.IndexOf(filterKeys, n) < 0 ? token : token + "|*.*";
        }
    }
}
