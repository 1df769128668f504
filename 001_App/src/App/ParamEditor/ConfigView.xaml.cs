using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // The settings tab the shell opens; its options are read where they act (its first option asks a date range for
    // the second archive read, the second grants the admin menu's access with the factory key, the third hides the
    // disabled entries of the editor's add menu) and its label shows the editor's running operation. As the
    // calculator's twin MaintenanceWindow labels its date-range box (sDTsoubor, sOdCasu) and shows its licence
    // box only with the factory key (as GridApplication's SettingsWindow3 its licensed panel).
    public sealed partial class ConfigView : Window
    {
        private MainWindow mainWindow;

        public ConfigView(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
            end.Content = CommonCore.Properties.Resources.sDTsoubor + StringLookup.ws(-787202185) + CommonCore.Properties.Resources.sOdCasu.ToLower();
            enu.Content = CommonCore.Properties.Resources.sHaspKey;
            enu.Visibility = AHoHASP.HASP.HaspInfo.jeTovarniKlic ? Visibility.Visible : Visibility.Collapsed;
            miHidePressureDiff.Content = CommonCore.Properties.Resources.sSkryt + StringLookup.ws(-787202185) + CommonCore.Properties.Resources.sNeaktivni.ToLower();
        }
    }
}
