using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it from the help key).
    public sealed class HelpWindow : Window
    {
        private MainWindow mainWindow;

        public HelpWindow(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
