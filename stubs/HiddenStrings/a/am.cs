// Stand-in for a hidden-string accessor (namespace a): each call returns a stable token made from the key alone; nothing is decoded.
namespace a
{
    public static partial class am
    {
        public static string la(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }
    }
}
