using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the log action).
    public sealed class LogView : Window
    {
        private MainWindow mainWindow;

        public LogView(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
