using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Compass._Mapy;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell and the editor open it with a Modbus map; it shows the map only after Initialize succeeds, and the shell disables its save button).
    // As each other program's Modbus map window, it shows the map's entries, one row each, through
    // the row filler and the map-row view they share (ModbusRowMapper, TemplateModbusMapa), adds and
    // deletes rows, and OK rebuilds the entries from the edited rows (ModbusRowMapper.ToMapItem).
    public sealed partial class CalibrationTable : Window
    {
        private MainWindow mainWindow;

        private PARAM.MODBUSMAPADATA map;

        private DataTable entries = new DataTable();

        public CalibrationTable(MainWindow owner, ref PARAM.MODBUSMAPADATA modbusMap)
        {
            InitializeComponent();
            mainWindow = owner;
            map = modbusMap;
            mainWindow.ConfigureWindowLayout(this);
        }

        /// <summary>
        /// Fills the grid with the map's entries; false when there is no map to show. The columns
        /// are the entry's fields of a Modbus map row (DataRowMapa.SloupceModbus without the last
        /// three, the map's archive and type settings); the row filler writes the kind, names and
        /// addressed object, and the register, data type, access, bit and scaling are the ones the
        /// other programs' map windows add to it.
        /// </summary>
        internal bool Initialize(bool editable)
        {
            if (map == null)
            {
                return false;
            }
            foreach (string name in DataRowMapa.SloupceModbus.Take(15))
            {
                entries.Columns.Add(name, name == "Group" || name == "Name" || name == "Mark" ? typeof(string) : name == "Digit" || name == "Offset" ? typeof(double) : name == "Value" ? typeof(uint) : typeof(int));
            }
            for (int i = 0; i < map.PocetPrvkuMapy; i++)
            {
                AddEntry(map.MapaHodnot[i]);
            }
            MapGrid.IsReadOnly = !editable;
            InsertRowButton.IsEnabled = editable;
            DeleteRowButton.IsEnabled = editable;
            MapGrid.ItemsSource = entries.DefaultView;
            return true;
        }

        private void AddEntry(PARAM.PRVEKMAPY item)
        {
            DataRow row = entries.NewRow();
            new ModbusRowMapper(item, map.OwnerTreeNodeStructure, row);
            TemplateModbusMapa entry = new TemplateModbusMapa(row);
            entry.Address = item.ModbusAdresa + (item.Bit_Mod != 5 ? 40001 : 1);
            entry.Type = item.ModbusDatovyTyp;
            entry.RW = (MODBUS_RW)((item.Bit_Zapis ? 2 : 0) + (item.Bit_Cteni ? 1 : 0));
            entry.BitNumber = item.PoradiBitu;
            entry.Digit = item.Digit;
            entry.Offset = item.Ofset;
            entries.Rows.Add(row);
        }

        // As GridApplication's Modbus map window inserts and deletes rows (ModbusMapWindow.InsertRow,
        // DeleteRow): a new entry of the map, filled as the map's own, is edited in its row and read
        // back on OK; the selected row is removed.
        private void OnInsertRowClick(object sender, RoutedEventArgs e)
        {
            AddEntry(new PARAM.PRVEKMAPY(map));
        }

        private void OnDeleteRowClick(object sender, RoutedEventArgs e)
        {
            if (MapGrid.SelectedItem != null)
            {
                entries.Rows.Remove(((DataRowView)MapGrid.SelectedItem).Row);
            }
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            map.MapaHodnot = new List<PARAM.PRVEKMAPY>();
            foreach (DataRow row in entries.Rows)
            {
                map.MapaHodnot.Add(ModbusRowMapper.ToMapItem(row, map));
            }
            DialogResult = true;
        }
    }
}
