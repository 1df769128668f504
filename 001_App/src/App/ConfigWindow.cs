using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    /// <summary>
    /// The connection view that the connection button and the wizard confirmation open: the
    /// calculator's SettingsWindow (ResourcesApp's SetupWindow) at the same place, in its smallest
    /// working form. Its three options are the connection mode of the settings column that
    /// CreateElgasIIDriver picks its table by (the shell checks them again when the tab is
    /// selected, the port window enables the button); its connect button tests the connection with the identification read.
    /// </summary>
    public sealed class ConfigWindow : Window
    {
        private MainWindow mainWindow;

        internal RadioButton radioOption0 = new RadioButton { Content = "Device" };

        internal RadioButton radioOption1 = new RadioButton { Content = "Records" };

        internal RadioButton radioOption2 = new RadioButton { Content = "File" };

        internal Button ConnectButton = new Button { Content = "Connect" };

        public ConfigWindow(MainWindow owner)
        {
            mainWindow = owner;
            StackPanel panel = new StackPanel();
            panel.Children.Add(radioOption0);
            panel.Children.Add(radioOption1);
            panel.Children.Add(radioOption2);
            panel.Children.Add(ConnectButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
            // The stored mode checks its option before the handlers are joined; the third option,
            // the file, stays hidden, as it does in the twin.
            int mode = mainWindow.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434680132));
            radioOption0.IsChecked = mode == 0;
            radioOption1.IsChecked = mode == 1;
            radioOption2.IsChecked = mode == 2;
            radioOption2.Visibility = Visibility.Collapsed;
            radioOption0.Checked += OnModeChecked;
            radioOption1.Checked += OnModeChecked;
            radioOption2.Checked += OnModeChecked;
            ConnectButton.Click += OnConnectClick;
        }

        /// <summary>
        /// Stores the checked option's mode (0, 1 or 2) in every settings row and saves the table
        /// as the settings window saves it.
        /// </summary>
        private void OnModeChecked(object sender, RoutedEventArgs e)
        {
            int mode = sender == radioOption0 ? 0 : sender == radioOption1 ? 1 : 2;
            foreach (DataRow row in mainWindow.SettingsTable.Rows)
                row.SetField(StringTable.Get(-434680132), mode);
            mainWindow.SettingsTable.TableName = StringTable.Get(-434680944);
            mainWindow.SettingsTable.WriteXml(mainWindow.SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Reads the identification over the connection of the stored mode and reports it as the
        /// main window's connection test does; a refused read is thrown here and shown as an error.
        /// </summary>
        private async void OnConnectClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var readData = await mainWindow.ExecuteCommandAsync(COMMAND.x09, SUB_COMMAND.x080000, null);
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sTestPripojeniOK + mainWindow.GetFactoryInfo(readData.dataObject));
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }
    }
}
