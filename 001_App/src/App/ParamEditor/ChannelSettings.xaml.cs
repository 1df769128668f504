using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it as a dialog and sends the index of the chosen channel to the device).
    public sealed partial class ChannelSettings : Window
    {
        private MainWindow mainWindow;

        public ChannelSettings(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            // The modules the shell has read, in the order whose index the commands send.
            if (mainWindow.ParameterTable != null)
            {
                foreach (DeviceInfo2 module in mainWindow.ParameterTable.Entries)
                {
                    ChannelCombo.Items.Add(module.Name);
                }
            }
            mainWindow.ConfigureWindowLayout(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
