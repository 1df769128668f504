using System;
using System.Windows;

namespace App.Resources
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its caller
    // (the main window asks with it for a board serial number; Result.Value holds the number
    // entered), as the ParamEditor program's ObjectPageDialog.
    public sealed partial class KeyEntryDialog : Window
    {
        private MainWindow mainWindow;

        internal EntryResult Result;

        public struct EntryResult
        {
            public uint Value;
        }

        public KeyEntryDialog(MainWindow owner, Enum kind, string value, int mode)
        {
            InitializeComponent();
            mainWindow = owner;
            NameLabel.Content = kind.ToString();
            ValueBox.Text = value ?? string.Empty;
            mainWindow.ConfigureWindow(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Text that is not a number keeps the dialog open.
            if (uint.TryParse(ValueBox.Text, out Result.Value))
            {
                DialogResult = true;
            }
        }
    }
}
