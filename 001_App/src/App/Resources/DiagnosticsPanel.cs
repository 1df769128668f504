using System.Windows;

namespace App.Resources
{
    /// <summary>
    /// The service and diagnostics tools that the main window opens as a dialog and the settings
    /// window shows in its second tab (both keep it in MainWindow.diagnosticsTab); written from
    /// its callers, which only open it and take its content.
    /// </summary>
    public sealed class DiagnosticsPanel : Window
    {
        private MainWindow mainWindow;

        public DiagnosticsPanel(MainWindow owner)
        {
            mainWindow = owner;
            Title = owner.Title;
        }
    }
}
