using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the passwords action with the passwords read from the device). It shows its data as read-only text.
    public sealed class DiagnosticsView : Window
    {
        private MainWindow mainWindow;

        public DiagnosticsView(MainWindow owner, PasswordsFabric passwords)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = mainWindow.BuildPasswordReport(passwords) };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
