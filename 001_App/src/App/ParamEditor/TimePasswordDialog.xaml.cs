using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the progress handler asks with it for the device time and a password before a timed write; Entry.Value is handed on as the write's data).
    public sealed partial class TimePasswordDialog : Window
    {
        private MainWindow mainWindow;

        internal EntryResult Entry;

        public struct EntryResult
        {
            public Password_ID Value;
        }

        public TimePasswordDialog(MainWindow owner, bool withTime, string time)
        {
            InitializeComponent();
            mainWindow = owner;
            TimeBox.Text = time;
            TimeBox.Visibility = withTime ? Visibility.Visible : Visibility.Collapsed;
            mainWindow.ConfigureWindowLayout(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Entry.Value = new Password_ID(PasswordBox.Password, 0);
            DialogResult = true;
        }
    }
}
