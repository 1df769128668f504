// Stand-in for a hidden-string accessor (namespace ParameterEditor): each call returns a stable token made from the key alone; nothing is decoded.
namespace ParameterEditor
{
    public static partial class Strings
    {
        public static string Get(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }

        public static string mv(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }
    }
}
