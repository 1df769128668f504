using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the module action, the encryption-keys page). It shows
    // the key table the shell reads from its encrypted file (SessionTable) in a read-only grid.
    public sealed class ModuleWindow : Window
    {
        private MainWindow mainWindow;

        public ModuleWindow(MainWindow owner)
        {
            mainWindow = owner;
            Content = new DataGrid { IsReadOnly = true, ItemsSource = mainWindow.SessionTable.DefaultView };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
