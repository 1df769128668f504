using System;
using System.Windows;

namespace App.Resources
{
    // The number entry (the PCB signing's board serial, the sensor's serial number and address).
    // The other programs open their ValueEntryWindow at the same places with the same arguments
    // (a kind, no text, 0); that window is built on their own main window
    // (ConfigureDialogWindow, ParseField), so this program has its plainest working form, read
    // off its caller: it shows the kind it is handed and the value, and Result.Value holds the
    // number entered.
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
