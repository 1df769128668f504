using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it as a dialog from its write (false) and refresh (true) buttons).
    public sealed class TransferDialog : Window
    {
        private MainWindow mainWindow;

        public TransferDialog(MainWindow owner, bool upload)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
