// Stand-in for the DevExpress Xpf.Core library (DevExpress.Xpf.Core.Themes): the names of the themes the callers name.
namespace DevExpress.Xpf.Core
{
    public static class Themes
    {
        public const string Office2016White = "Office2016White";
    }
}
