/*
 * Text pieces of the main window's plain-text reports (MainWindow.Reports) and the name that prefixes
 * the application's own style keys ("<name>_mainTabItem", "<name>_ikonaSekce" in App.xaml).
 * Written from their callers: a report line is "label: value", the mail draft cuts each line two
 * characters after the separator, and the horizontal separator ends one entry of a report.
 */
using System.Reflection;

namespace App
{
    internal static class Localization
    {
        internal const string Separator = ": ";
        internal const string SeparatorHorizontal = "\r\n";

        /// <summary>The entry assembly's name, the prefix of the style keys in App.xaml.</summary>
        internal static string GetApplicationName()
        {
            return Assembly.GetEntryAssembly().GetName().Name;
        }
    }
}
