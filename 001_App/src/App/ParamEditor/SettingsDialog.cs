using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it as a dialog from its settings button). It shows the stored settings
    // (SettingsTable) in a read-only grid.
    public sealed class SettingsDialog : Window
    {
        private MainWindow mainWindow;

        public SettingsDialog(MainWindow owner)
        {
            mainWindow = owner;
            Content = new DataGrid { IsReadOnly = true, ItemsSource = mainWindow.SettingsTable.DefaultView };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
