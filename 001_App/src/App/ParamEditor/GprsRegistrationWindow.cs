using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab with the GPRS registration read from the device; App.Configuration holds a window of this name bound to that program's MainWindow). It shows its data as read-only text.
    public sealed class GprsRegistrationWindow : Window
    {
        private MainWindow mainWindow;

        public GprsRegistrationWindow(MainWindow owner, REGISTRACEGPRSDATA registration)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = mainWindow.BuildRegistrationReport(registration) };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
