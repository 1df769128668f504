using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it as a dialog from the user-lock button).
    public sealed class ImportView : Window
    {
        private MainWindow mainWindow;

        public ImportView(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
