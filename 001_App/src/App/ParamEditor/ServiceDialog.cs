using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it as a dialog from its export button).
    public sealed class ServiceDialog : Window
    {
        private MainWindow mainWindow;

        public ServiceDialog(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
