using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the passwords view opens it with the passwords read by command 42 and the device constants). It shows its data as read-only text.
    public sealed class FirmwareView : Window
    {
        private MainWindow mainWindow;

        public FirmwareView(MainWindow owner, PasswordsFabric passwords, SYSTEMDATAKONST constParam)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = string.Join(Environment.NewLine, passwords.SerializeArray()) };
            mainWindow.ConfigureWindow(this);
        }
    }
}
