using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell and the editor open it with a Modbus map; it shows the map only after Initialize succeeds, and the shell disables its save button).
    public sealed partial class CalibrationTable : Window
    {
        private MainWindow mainWindow;

        private PARAM.MODBUSMAPADATA map;

        public CalibrationTable(MainWindow owner, ref PARAM.MODBUSMAPADATA modbusMap)
        {
            InitializeComponent();
            mainWindow = owner;
            map = modbusMap;
            mainWindow.ConfigureWindowLayout(this);
        }

        /// <summary>
        /// Fills the grid with the map's public values; false when there is no map to show.
        /// </summary>
        internal bool Initialize(bool editable)
        {
            if (map == null)
            {
                return false;
            }
            MapGrid.IsReadOnly = !editable;
            MapGrid.ItemsSource = new object[] { map };
            return true;
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
