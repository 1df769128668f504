// Stand-in for a hidden-string accessor (namespace LockManager): each call returns a stable token made from the key alone; nothing is decoded.
namespace LockManager
{
    public static partial class LookupHelper
    {
        public static string aj(int n)
        {
            return "S" + n.ToString().Replace('-', '_');
        }
    }
}
