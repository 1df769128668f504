// Stand-in for the DevExpress Xpf.Core library (DevExpress.Xpf.Core.ApplicationThemeHelper): the application-wide theme setting.
namespace DevExpress.Xpf.Core
{
    public static class ApplicationThemeHelper
    {
        public static bool UseLegacyDefaultTheme { get; set; }
    }
}
