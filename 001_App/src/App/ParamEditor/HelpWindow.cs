using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it from the help key). It shows the program's help text, the one the
    // shell's help tooltip gives.
    public sealed class HelpWindow : Window
    {
        private MainWindow mainWindow;

        public HelpWindow(MainWindow owner)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, TextWrapping = TextWrapping.Wrap, Text = CommonCore.Properties.Resources.sNapovedaSM };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
