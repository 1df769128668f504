using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the production info buttons and the file window show it as a dialog with a production record, two flags and the device constants). It shows its data as read-only text.
    public sealed class ConfigurationDialog : Window
    {
        private MainWindow mainWindow;

        public ConfigurationDialog(MainWindow owner, VyrobniInformaceFabric info, bool isPressureStatistics, bool fromFile, SYSTEMDATAKONST constParam)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = string.Join(Environment.NewLine, info.IdentifikacniCislo, info.DeviceID, info.Varianta, info.Modifikace, info.InputBoardSN) };
            mainWindow.ConfigureWindow(this);
        }
    }
}
