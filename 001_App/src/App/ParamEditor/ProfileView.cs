using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell and the file window open it with the device time and security information). It shows its data as read-only text.
    public sealed class ProfileView : Window
    {
        private MainWindow mainWindow;

        public ProfileView(MainWindow owner, DATETIMEFabric time, INFORMACE_ZABEZPECENY_PRISTROJ security)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = time.GetDateTime().ToString() + "\n" + security.UrovenBezpecosti.ToString() };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
