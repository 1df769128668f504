// Stand-in for a hidden-string accessor (namespace App): the named keys that StringTable.GetValue takes.
namespace App
{
    public static partial class StringTable
    {
        public enum ID
        {
            He4He100 = 1,
            He3He100 = 2,
            txtHutnotaJednotka = 3
        }
    }
}
