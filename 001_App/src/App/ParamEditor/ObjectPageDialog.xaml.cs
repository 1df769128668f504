using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell asks with it for a production number, and the progress handler for the switch-over time; Entry.Value holds the number entered).
    public sealed partial class ObjectPageDialog : Window
    {
        private MainWindow mainWindow;

        internal EntryResult Entry;

        public struct EntryResult
        {
            public uint Value;
        }

        public ObjectPageDialog(MainWindow owner, Enum kind, string value, int mode)
        {
            InitializeComponent();
            mainWindow = owner;
            NameLabel.Content = kind.ToString();
            ValueBox.Text = value ?? string.Empty;
            mainWindow.ConfigureWindowLayout(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Text that is not a number keeps the dialog open.
            if (uint.TryParse(ValueBox.Text, out Entry.Value))
            {
                DialogResult = true;
            }
        }
    }
}
