// Stand-in for a hidden-string accessor of namespace App (the parameter file's save filter and the version text of the check prompt; the twins take hidden strings at the same places): each member returns a stable token made from its own name (the filter's token followed by '|' and "*.*", so the save dialog takes it); nothing is decoded.
namespace App
{
    public static class Meridian590
    {
        public static string Version
        {
            get { return "SVersion"; }
        }

        public static string GET_FilterParam_fil(bod_fil kind)
        {
            return "SGET_FilterParam_fil" + (int)kind + "|*.*";
        }
    }
}
