// Stand-in for a hidden-string accessor (namespace App): each call returns a stable token made from the key alone; nothing is decoded.
namespace App
{
    public static partial class StringTable
    {
        public static string Get(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string GetString(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string Tad(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string dje_zR4969SHZ_ejd(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string jl(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string ws(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string GetValue(ID id)
        {
            return "S" + ((int)id).ToString().Replace('-', '_');
        }
    }
}
