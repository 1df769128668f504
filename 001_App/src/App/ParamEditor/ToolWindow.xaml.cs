using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // The connection tab the shell opens from the tools action (and ticks one of its three mode options for, by the
    // stored connection mode): as ResourcesApp's SetupWindow, its twin, does with its three mode radios, the stored
    // mode is checked when it opens and the checked one is stored (0 the port row, 1 the chosen station row, 2 the
    // driver file, as CreateDeviceDriver and ExecuteDeviceOperation read it).
    public sealed partial class ToolWindow : Window
    {
        private MainWindow mainWindow;

        public ToolWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
            FirstModeOption.Content = CommonCore.Properties.Resources.sPort;
            SecondModeOption.Content = CommonCore.Properties.Resources.sZarizeni;
            ThirdModeOption.Content = CommonCore.Properties.Resources.sDTsoubor;
            int mode = mainWindow.SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787214632));
            FirstModeOption.IsChecked = mode == 0;
            SecondModeOption.IsChecked = mode == 1;
            ThirdModeOption.IsChecked = mode == 2;
            // The driver file is used only with the factory key (ExecuteDeviceOperation).
            ThirdModeOption.Visibility = AHoHASP.HASP.HaspInfo.jeTovarniKlic ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnModeChecked(object sender, RoutedEventArgs e)
        {
            mainWindow.SettingsTable.Rows[0][StringLookup.Get(-787214632)] = FirstModeOption.IsChecked == true ? 0 : SecondModeOption.IsChecked == true ? 1 : 2;
            mainWindow.SettingsTable.TableName = StringLookup.Get(-787213854);
            mainWindow.SettingsTable.WriteXml(mainWindow.DataFolder + StringLookup.Get(-787213867), XmlWriteMode.WriteSchema);
        }
    }
}
