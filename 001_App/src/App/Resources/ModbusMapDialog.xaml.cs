/*
 * Edits a Modbus map in a dialog. CreateRow and the row binder turn the map's items into rows of
 * one source table, and FillTables splits those rows by mode into seven tables, one per tab. Each
 * table is shown in its DataGrid, and each tab has its own record-count box and profile radios,
 * while one device-type combo serves all tabs. All edits are made on the rows: OK validates them
 * and rebuilds MapData's items, archive record counts, profile bits and map type from the grids.
 * Rows can also be saved and loaded through the main window, imported per tab from XML files,
 * previewed, and exported through ExportToExcel. Every seven-element array is indexed by tab, so
 * index i means tab i, its grid, its table and its controls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Compass._Mapy;
using RowBinder = ModbusRowMapper;

namespace App.Resources
{
    /// <summary>
    /// Interakční logika pro ModbusMapDialog.xaml
    /// </summary>
    public sealed partial class ModbusMapDialog : Window
    {
        /// <summary>
        /// The map being edited. BuildMapData writes into it on OK, and after a file load the
        /// count, profile and device handlers write into it as soon as those controls change.
        /// </summary>
        public MODBUSMAPADATA MapData;
        private MainWindow mainWindow;
        /// <summary>
        /// Holds every map item as a row, in map order, before FillTables copies each row into its
        /// tab's table. Its schema comes from CreateTable.
        /// </summary>
        private DataTable sourceTable = new DataTable();
        /// <summary>
        /// Grids[i] shows Tables[i] through a DataView, and the rest of the code reads rows back
        /// through that view's Table. InitializeArrays fills both arrays, and it must run before
        /// anything indexes them.
        /// </summary>
        public DataGrid[] Grids = new DataGrid[7];
        public DataTable[] Tables = new DataTable[7];
        /// <summary>
        /// These control arrays follow the same tab order as Grids. RefreshTabControls, the
        /// handlers and InsertRow index them with the tab index.
        /// </summary>
        private RadioButton[] nonProfileRadioButtons = new RadioButton[7];
        private RadioButton[] profileRadioButtons = new RadioButton[7];
        private TextBox[] recordCountBoxes = new TextBox[7];
        private Button[] insertButtons = new Button[7];
        private Button[] deleteButtons = new Button[7];
        private StackPanel[] recordPanels = new StackPanel[7];
        /// <summary>
        /// Set by LoadFromFile. Once it is set, FindObject returns null, the preview builds items
        /// from cell values alone, and export adds no object names. Count, profile and device
        /// changes also go into MapData at once instead of waiting for OK.
        /// </summary>
        public bool IsLoadedFromFile;
        /// <summary>
        /// Set by ParseMapId from the loaded file's name.
        /// </summary>
        private ushort loadedMapId;
        /// <summary>
        /// Empty until a load. SaveButton_Click then reuses this name instead of building one from
        /// the map ID and the current time.
        /// </summary>
        private string loadedFileName = string.Empty;

        /// <summary>
        /// The steps run in a fixed order. InitializeArrays binds the arrays, FillSourceTable turns
        /// MapData's items into rows, and FillTables gives the tables their columns, splits the
        /// rows and sets each grid's DataView. Only after that can UpdatePanels, RefreshTabControls
        /// and UpdateGridButtons read the grids.
        /// </summary>
        public ModbusMapDialog(MainWindow owner, ref MODBUSMAPADATA mapData)
        {
            InitializeComponent();
            mainWindow = owner;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            MapData = mapData;
            InitializeArrays();
            FillSourceTable();
            SetTitle(MapData.ID.ToString());

            clearButton.Visibility = Visibility.Collapsed;
            importButton.Visibility = Visibility.Collapsed;

            // The import and clear buttons are shown only when either of these two HaspInfo flags
            // is set.
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_TESTOVACI)
            {
                importButton.Visibility = Visibility.Visible;
                clearButton.Visibility = Visibility.Visible;
            }

            exportButton.Content = Strings.Text158 + ResourceLookup.GetString(1752807211);
            FillTables();
            UpdatePanels();
            RefreshTabControls();
            mainWindow.UpdateGridButtons(Grids, GetSelectedTab(), insertButtons, deleteButtons);

            // Tab seven (index 6) is hidden only when there is a current tree and its SystemData
            // lacks Umi_ELCOR3. With no tree it stays visible.
            tab7.Visibility = Visibility.Visible;
            if (this.mainWindow.CurrentTreeStructure != null && !this.mainWindow.CurrentTreeStructure.SystemData.Umi_ELCOR3)
            {
                tab7.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// ParseMapId calls this again with the ID it reads from a loaded file's name, so the title
        /// follows the file rather than MapData.
        /// </summary>
        internal void SetTitle(string mapId)
        {
            this.Title = Strings.Label025 + ResourceLookup.GetString(1752816773) + Strings.Text043 + ResourceLookup.GetString(1752816712) + mapId + ResourceLookup.GetString(1752816798);
        }

        /* Iniciace global proměnných */
        internal void InitializeArrays()
        {
            /* global DataGrid */
            Grids[0] = grid1;
            Grids[1] = grid2;
            Grids[2] = grid3;
            Grids[3] = grid4;
            Grids[4] = grid5;
            Grids[5] = grid6;
            Grids[6] = grid7;

            /* global DataTable */
            Tables[0] = new DataTable();
            Tables[1] = new DataTable();
            Tables[2] = new DataTable();
            Tables[3] = new DataTable();
            Tables[4] = new DataTable();
            Tables[5] = new DataTable();
            Tables[6] = new DataTable();

            /* global RadioButton */
            nonProfileRadioButtons[0] = nonProfileRadio1;
            nonProfileRadioButtons[1] = nonProfileRadio2;
            nonProfileRadioButtons[2] = nonProfileRadio3;
            nonProfileRadioButtons[3] = nonProfileRadio4;
            nonProfileRadioButtons[4] = nonProfileRadio5;
            nonProfileRadioButtons[5] = nonProfileRadio6;
            nonProfileRadioButtons[6] = nonProfileRadio7;

            /* global RadioButton */
            profileRadioButtons[0] = profileRadio1;
            profileRadioButtons[1] = profileRadio2;
            profileRadioButtons[2] = profileRadio3;
            profileRadioButtons[3] = profileRadio4;
            profileRadioButtons[4] = profileRadio5;
            profileRadioButtons[5] = profileRadio6;
            profileRadioButtons[6] = profileRadio7;

            /* global TextBox */
            recordCountBoxes[0] = recordCountBox1;
            recordCountBoxes[1] = recordCountBox2;
            recordCountBoxes[2] = recordCountBox3;
            recordCountBoxes[3] = recordCountBox4;
            recordCountBoxes[4] = recordCountBox5;
            recordCountBoxes[5] = recordCountBox6;
            recordCountBoxes[6] = recordCountBox7;

            /* global Button */
            insertButtons[0] = insertButton1;
            insertButtons[1] = insertButton2;
            insertButtons[2] = insertButton3;
            insertButtons[3] = insertButton4;
            insertButtons[4] = insertButton5;
            insertButtons[5] = insertButton6;
            insertButtons[6] = insertButton7;

            /* global Button */
            deleteButtons[0] = deleteButton1;
            deleteButtons[1] = deleteButton2;
            deleteButtons[2] = deleteButton3;
            deleteButtons[3] = deleteButton4;
            deleteButtons[4] = deleteButton5;
            deleteButtons[5] = deleteButton6;
            deleteButtons[6] = deleteButton7;

            /* global StackPanel */
            recordPanels[0] = recordPanel1;
            recordPanels[1] = recordPanel2;
            recordPanels[2] = recordPanel3;
            recordPanels[3] = recordPanel4;
            recordPanels[4] = recordPanel5;
            recordPanels[5] = recordPanel6;
            recordPanels[6] = recordPanel7;
        }

        /// <summary>
        /// When any row fails ValidateRows, the errors are shown and the dialog stays open. Nothing
        /// is written into MapData until the check passes.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateRows())
            {
                BuildMapData(MapData);
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// The result is the upper-cased title of the mode, a fixed separator, and then the
        /// non-empty texts of the items joined by another separator. For example, items { "A",
        /// null, "", "B" } give the title, then "A", the joiner and "B". An empty or all-null array
        /// leaves only the title and the separator.
        /// </summary>
        internal string DescribeMap(int mode, object[] items)
        {
            string par = GetModeTitle(mode).ToUpper();
            string wrk = string.Empty;

            foreach (var item in items)
            {
                if (item != null && !string.IsNullOrEmpty(item.ToString()))
                {
                    if (wrk != string.Empty) wrk += ResourceLookup.GetString(1752822661);
                    wrk += item.ToString();
                }
            }

            return par + ResourceLookup.GetString(1752807230) + wrk;
        }

        /// <summary>
        /// Each line is followed by Environment.NewLine, including the last one. An empty list
        /// gives an empty string.
        /// </summary>
        internal string JoinLines(List<string> lines)
        {
            string wrk = default;
            string par = string.Empty;

            foreach (var item in lines)
            {
                wrk = item;
                par += wrk + System.Environment.NewLine;
            }

            return par;
        }

        /// <summary>
        /// Keeps the order of items and drops every entry found in excluded. Duplicates that are
        /// not excluded are all kept. Each item is checked with a linear Contains.
        /// </summary>
        private static List<string> ExcludeItems(List<string> items, List<string> excluded)
        {
            string wrk = default;
            List<string> par = new List<string>();

            foreach (var item in items)
            {
                wrk = item;
                if (excluded.Contains(wrk)) continue;
                par.Add(wrk);
            }

            return par;
        }

        /// <summary>
        /// Maps the device combo's index, read as a GasType, onto the map's Bit_TypMapa. This is
        /// the inverse of the switch in CreateRow. Any index outside the five cases, such as -1
        /// with nothing selected, leaves the map's type unchanged.
        /// </summary>
        internal void ApplyMapType(MODBUSMAPADATA map)
        {
            ConfigTables.GasType q;
            switch (q = (ConfigTables.GasType)deviceComboBox.SelectedIndex)
            {
                case ConfigTables.GasType.ZADNE: map.Bit_TypMapa = TypMapa.Zadny; break;
                case ConfigTables.GasType.SPANELSKO_GASNATURAL: map.Bit_TypMapa = TypMapa.Spanelsko; break;
                case ConfigTables.GasType.ENRON: map.Bit_TypMapa = TypMapa.Enron; break;
                case ConfigTables.GasType.NATURGAS: map.Bit_TypMapa = TypMapa.Naturgas; break;
                case ConfigTables.GasType.ITCFRANCE: map.Bit_TypMapa = TypMapa.ItcFrance; break;
            }
        }

        // Rebuilds the map's items from the grid rows, tab by tab, as CreateRow and the row binder
        // filled them (the Configuration program's WriteMapData at the twin place): group and mode,
        // parameter id, the addressed object found by type and number in the map's tree,
        // constant, digit and offset, register (the inverse of CreateRow's 40001/1 offset), data
        // type, bit order and read/write bits; then the archive records and the map type.
        internal MODBUSMAPADATA BuildMapData(MODBUSMAPADATA map)
        {
            // The old item list is replaced, not merged. Grids are walked in tab order, and each
            // table's rows in the order of its Rows collection, so that order becomes the order of
            // the map's items.
            map.MapaHodnot = new List<PRVEKMAPY>();
            for (int i = 0; i < Grids.Length; i++)
            {
                foreach (DataRow row in ((DataView)Grids[i].ItemsSource).Table.Rows)
                {
                    map.MapaHodnot.Add(ModbusRowMapper.ToMapItem(row, map));
                }
            }
            // Both calls change the same map object that is then returned, so callers can pass
            // either MapData or a clone.
            ApplyArchiveInfo(map);
            ApplyMapType(map);
            return map;
        }

        /// <summary>
        /// For each tab that has an archive slot, the first row of that tab sets the slot's record
        /// count and its profile bit in BitControlModbus. A tab with no rows leaves the count at 0
        /// and the bit cleared.
        /// </summary>
        internal void ApplyArchiveInfo(MODBUSMAPADATA map)
        {
            int poz;
            for (int i = 0; i < Grids.Length; i++)
            {
                // InformaceArchivPoradi[i] is the archive slot for tab i. A value of -1, or a slot
                // past the end of InformaceArchiv, means the tab has no archive data to write.
                poz = map.InformaceArchivPoradi[i];
                if (poz != -1 && poz < map.InformaceArchiv.Length)
                {
                    map.InformaceArchiv[poz].PocetZaznamu = 0;
                    // Clears only bit poz. For poz = 2, 255 - 4 = 251, which is 11111011, so the
                    // other bits of BitControlModbus stay as they were.
                    map.BitControlModbus &= (byte)(255 - (1 << poz)); // nastavím výchozí podmínky
                    // The loop breaks after one row, because the count and profile are stored in
                    // every row of a tab but the archive keeps a single value.
                    foreach (DataRow var in ((DataView)Grids[i].ItemsSource).Table.Rows)
                    {
                        TemplateModbusMapa wrk = new TemplateModbusMapa(var);
                        map.InformaceArchiv[poz].PocetZaznamu = (ushort)wrk.NumberRecords;
                        if (wrk.ProfileOfRecords) map.BitControlModbus |= (byte)(1 << poz);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Saving needs the same valid rows as OK. The seven tables are merged into one table with
        /// the shared schema before the main window writes it out.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateRows())
            {
                DataTable par = new DataTable();
                for (int i = 0; i < Tables.Length; i++) par.Merge(Tables[i]);
                string wrk = string.Empty;
                // Without a loaded file, the name is built from the map ID, a separator and a
                // timestamp. After a load, the loaded file's name is reused.
                if (loadedFileName == string.Empty)
                    wrk = MapData.ID.ToString() + ResourceLookup.GetString(1752805377) + mainWindow.FormatTimestamp(DateTime.Now);
                else
                    wrk = loadedFileName;
                mainWindow.SaveTableToFile(ResourceLookup.GetString(1752805417), par, wrk);
            }
        }

        /// <summary>
        /// The result of the load is not used here, and the status message is shown.
        /// </summary>
        internal void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            bool wrk = LoadFromFile(true);
        }

        /// <summary>
        /// Returns false and changes no table when the main window's load does not succeed. On
        /// success, the file's rows replace all seven tables and the dialog switches to file mode.
        /// </summary>
        internal bool LoadFromFile(bool showMessage)
        {
            ConfigTables.TableResult wrk = mainWindow.LoadTableFromFile(ResourceLookup.GetString(1752805417)); loadedFileName = Path.GetFileName(wrk.FileName);
            if (wrk.Success)
            {
                // All tables are emptied first, so the loaded rows replace the current ones
                // instead of being appended.
                for (int i = 0; i < Tables.Length; i++) Tables[i].Rows.Clear();
                // The temporary DataGrid only wraps the loaded table, and the loop reads that
                // table's rows.
                DataGrid wrk1 = new DataGrid(); wrk1.ItemsSource = new DataView(wrk.Table);
                foreach (DataRow var in ((DataView)wrk1.ItemsSource).Table.Rows)
                {
                    TemplateModbusMapa wrk2 = new TemplateModbusMapa(var);
                    // The row's Mod value picks the target table. Values outside 0 to 6 are
                    // dropped. ImportRow copies the values of columns with matching names, which
                    // is why InitializeColumns must have given the tables the same columns as the
                    // file.
                    switch (wrk2.Mod)
                    {
                        case 0: Tables[0].ImportRow(var); break;
                        case 1: Tables[1].ImportRow(var); break;
                        case 2: Tables[2].ImportRow(var); break;
                        case 3: Tables[3].ImportRow(var); break;
                        case 4: Tables[4].ImportRow(var); break;
                        case 5: Tables[5].ImportRow(var); break;
                        case 6: Tables[6].ImportRow(var); break;
                        default: break;
                    }
                }

                // Terms are translated in the tables before the grids are rebound, so the new
                // views show the translated text.
                TranslateTemplateTerms();
                for (int i = 0; i < Grids.Length; i++)
                    Grids[i].ItemsSource = new DataView(Tables[i]);

                // Refreshing the tab controls after rebinding lets the count boxes, radios and
                // device combo show the loaded first rows.
                RefreshTabControls();
                UpdatePanels();

                // ParseMapId also resets the window title to the ID read from the file name.
                loadedMapId = ParseMapId(Path.GetFileName(wrk.FileName));
                IsLoadedFromFile = true;
                if (showMessage) mainWindow.ShowStatusMessage(wrk.Message);
                mainWindow.ShowOnUiThread(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// RefreshTabControls calls DetachHandlers before it sets Text and IsChecked itself. This
        /// keeps those programmatic changes from running the handlers that write counts and profile
        /// flags into the rows.
        /// </summary>
        internal void DetachHandlers()
        {
            for (int i = 0; i < recordCountBoxes.Length; i++)
            {
                recordCountBoxes[i].TextChanged -= RecordCountBox_TextChanged;
                nonProfileRadioButtons[i].Checked -= RecordTypeRadio_Checked;
                profileRadioButtons[i].Checked -= RecordTypeRadio_Checked;
            }
        }

        /// <summary>
        /// Subscribes the same three handlers per tab. Each call adds another subscription, so
        /// calls must stay paired with DetachHandlers.
        /// </summary>
        internal void AttachHandlers()
        {
            for (int i = 0; i < recordCountBoxes.Length; i++)
            {
                recordCountBoxes[i].TextChanged += RecordCountBox_TextChanged;
                nonProfileRadioButtons[i].Checked += RecordTypeRadio_Checked;
                profileRadioButtons[i].Checked += RecordTypeRadio_Checked;
            }
        }

        public void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
        public void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Gives every tab table the same columns, in the same order and with the same types, as
        /// CreateTable. Positional reads elsewhere depend on this order: ItemArray[10] for the
        /// address, and cells 0, 9, 12, 16 and 17 in export.
        /// </summary>
        private void InitializeColumns()
        {
            for (int i = 0; i < Tables.Length; i++)
            {
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752795538), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752806736), ResourceLookup.GetString(1752795571));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752816705), ResourceLookup.GetString(1752795571));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752816724), ResourceLookup.GetString(1752795571));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752806698), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752806768), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752806684), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752806756), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752816751), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805431), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805576), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805598), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805614), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805601), ResourceLookup.GetString(1752805621));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805505), ResourceLookup.GetString(1752805621));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805526), ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805538), ResourceLookup.GetString(1752795743));
                mainWindow.AddColumn(Tables[i], ResourceLookup.GetString(1752805705), ResourceLookup.GetString(1752795552));
            }

            // Each grid column shows the table column named by the key of its place: the table's
            // order, with the data type and access text columns third and fourth, whose bindings the
            // combo columns below take (record count, profile and device type are shown above).
            int[] shownColumns = { 1752795538, 1752806736, 1752805614, 1752805431, 1752816705, 1752816724, 1752806756, 1752816751, 1752805431, 1752805576, 1752805598, 1752805614, 1752805601, 1752805505 };
            // Only columns that are DataGridBoundColumn get a new binding. Columns of other kinds,
            // such as the combo columns, keep what they have and are wired below.
            for (int i = 0; i < Grids.Length; i++)
                for (int j = 0; j < shownColumns.Length; j++)
                    if (Grids[i].Columns[j] is DataGridBoundColumn column) column.Binding = new System.Windows.Data.Binding(ResourceLookup.GetString(shownColumns[j]));

            // The data-type choices are the entries of TxtPoleModbusTyp, each paired with its
            // index. The combos store that index in the cell, which is the same number CreateRow
            // writes from ModbusDatovyTyp.
            List<MyClassComboItem> wrk = new List<MyClassComboItem>();
            for (int i = 0; i < Constants.TxtPoleModbusTyp.Length; i++)
                wrk.Add(new MyClassComboItem(null, Constants.TxtPoleModbusTyp[i], i));
            // Each combo column reuses the binding of its tab's text column, so both columns edit
            // the same table cell.
            dataTypeComboColumn1.SelectedValueBinding = dataTypeColumn1.Binding;
            dataTypeComboColumn1.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            dataTypeComboColumn1.SelectedValuePath = ResourceLookup.GetString(1752806960);
            dataTypeComboColumn1.ItemsSource = wrk;
            dataTypeComboColumn2.SelectedValueBinding = dataTypeColumn2.Binding;
            dataTypeComboColumn2.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            dataTypeComboColumn2.SelectedValuePath = ResourceLookup.GetString(1752806960);
            dataTypeComboColumn2.ItemsSource = wrk;
            dataTypeComboColumn3.SelectedValueBinding = dataTypeColumn3.Binding;
            dataTypeComboColumn3.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            dataTypeComboColumn3.SelectedValuePath = ResourceLookup.GetString(1752806960);
            dataTypeComboColumn3.ItemsSource = wrk;
            dataTypeComboColumn4.SelectedValueBinding = dataTypeColumn4.Binding;
            dataTypeComboColumn4.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            dataTypeComboColumn4.SelectedValuePath = ResourceLookup.GetString(1752806960);
            dataTypeComboColumn4.ItemsSource = wrk;
            dataTypeComboColumn5.SelectedValueBinding = dataTypeColumn5.Binding;
            dataTypeComboColumn5.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            dataTypeComboColumn5.SelectedValuePath = ResourceLookup.GetString(1752806960);
            dataTypeComboColumn5.ItemsSource = wrk;
            dataTypeComboColumn6.SelectedValueBinding = dataTypeColumn6.Binding;
            dataTypeComboColumn6.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            dataTypeComboColumn6.SelectedValuePath = ResourceLookup.GetString(1752806960);
            dataTypeComboColumn6.ItemsSource = wrk;
            dataTypeComboColumn7.SelectedValueBinding = dataTypeColumn7.Binding;
            dataTypeComboColumn7.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            dataTypeComboColumn7.SelectedValuePath = ResourceLookup.GetString(1752806960);
            dataTypeComboColumn7.ItemsSource = wrk;
            // The access choices come from TxtPoleModbusRW, with each index as the value. These
            // are the same 0 to 3 numbers that CreateRow builds from the write and read bits.
            List<MyClassComboItem> vrk = new List<MyClassComboItem>();
            for (int i = 0; i < Constants.TxtPoleModbusRW.Length; i++)
                vrk.Add(new MyClassComboItem(Constants.TxtPoleModbusRW[i], null, i));
            accessComboColumn1.SelectedValueBinding = accessColumn1.Binding;
            accessComboColumn1.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            accessComboColumn1.SelectedValuePath = ResourceLookup.GetString(1752806960);
            accessComboColumn1.ItemsSource = vrk;
            accessComboColumn2.SelectedValueBinding = accessColumn2.Binding;
            accessComboColumn2.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            accessComboColumn2.SelectedValuePath = ResourceLookup.GetString(1752806960);
            accessComboColumn2.ItemsSource = vrk;
            accessComboColumn3.SelectedValueBinding = accessColumn3.Binding;
            accessComboColumn3.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            accessComboColumn3.SelectedValuePath = ResourceLookup.GetString(1752806960);
            accessComboColumn3.ItemsSource = vrk;
            accessComboColumn4.SelectedValueBinding = accessColumn4.Binding;
            accessComboColumn4.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            accessComboColumn4.SelectedValuePath = ResourceLookup.GetString(1752806960);
            accessComboColumn4.ItemsSource = vrk;
            accessComboColumn5.SelectedValueBinding = accessColumn5.Binding;
            accessComboColumn5.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            accessComboColumn5.SelectedValuePath = ResourceLookup.GetString(1752806960);
            accessComboColumn5.ItemsSource = vrk;
            accessComboColumn6.SelectedValueBinding = accessColumn6.Binding;
            accessComboColumn6.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            accessComboColumn6.SelectedValuePath = ResourceLookup.GetString(1752806960);
            accessComboColumn6.ItemsSource = vrk;
            accessComboColumn7.SelectedValueBinding = accessColumn7.Binding;
            accessComboColumn7.DisplayMemberPath = ResourceLookup.GetString(1752806948);
            accessComboColumn7.SelectedValuePath = ResourceLookup.GetString(1752806960);
            accessComboColumn7.ItemsSource = vrk;

            // The item index of the device combo is what column 17 stores and what ApplyMapType
            // casts to GasType, so item order must follow that enum.
            for (int i = 0; i < Constants.TxtPoleModbusVarianta.Length; i++)
                deviceComboBox.Items.Add(ResourceString.GetString(Constants.TxtPoleModbusVarianta[i]));
        }

        /// <summary>
        /// Builds an empty table with the same schema as InitializeColumns gives each tab table. It
        /// is used for sourceTable, and in ImportFile as the reference for column types.
        /// </summary>
        private DataTable CreateTable()
        {
            DataTable wrk = new DataTable();
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752795538), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752806736), ResourceLookup.GetString(1752795571));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752816705), ResourceLookup.GetString(1752795571));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752816724), ResourceLookup.GetString(1752795571));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752806698), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752806768), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752806684), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752806756), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752816751), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805431), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805576), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805598), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805614), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805601), ResourceLookup.GetString(1752805621));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805505), ResourceLookup.GetString(1752805621));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805526), ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805538), ResourceLookup.GetString(1752795743));
            mainWindow.AddColumn(wrk, ResourceLookup.GetString(1752805705), ResourceLookup.GetString(1752795552));
            return wrk;
        }

        /// <summary>
        /// Adds the first PocetPrvkuMapy items of MapaHodnot, in order, as rows of a fresh source
        /// table.
        /// </summary>
        private void FillSourceTable()
        {
            sourceTable = CreateTable();

            for (int i = 0; i < MapData.PocetPrvkuMapy; i++)
                sourceTable.Rows.Add(CreateRow(MapData.MapaHodnot[i]));
        }

        /// <summary>
        /// The row is created from sourceTable, so it has that schema but is not added here;
        /// FillSourceTable adds it.
        /// </summary>
        internal DataRow CreateRow(PRVEKMAPY element)
        {
            DataRow q = sourceTable.NewRow();
            // Constructing the binder fills the row from the element. The instance itself is not
            // kept.
            new RowBinder(element, MapData.OwnerTreeNodeStructure, q);

            // Stores the map type as a GasType index in column 17. This is the inverse of
            // ApplyMapType.
            switch (MapData.Bit_TypMapa)
            {
                case TypMapa.Enron: q[ResourceLookup.GetString(1752805705)] = (int)ConfigTables.GasType.ENRON; break;
                case TypMapa.Naturgas: q[ResourceLookup.GetString(1752805705)] = (int)ConfigTables.GasType.NATURGAS; break;
                case TypMapa.ItcFrance: q[ResourceLookup.GetString(1752805705)] = (int)ConfigTables.GasType.ITCFRANCE; break;
                case TypMapa.Spanelsko: q[ResourceLookup.GetString(1752805705)] = (int)ConfigTables.GasType.SPANELSKO_GASNATURAL; break;
                default: q[ResourceLookup.GetString(1752805705)] = (int)ConfigTables.GasType.ZADNE; break;
            }

            // 65535 means the element has no address, and the cell is left as the binder set it.
            // Otherwise address 0 is shown as 40001, or as 1 for SPOLECNE_INFORMACE_ZAPIS, and
            // address 9 as 40010 or 10.
            if (element.ModbusAdresa != 65535)
            {
                if (element.Bit_Mod != (byte)PRVEKMAPY_MOD.SPOLECNE_INFORMACE_ZAPIS) q[ResourceLookup.GetString(1752805576)] = element.ModbusAdresa + 40001;
                else q[ResourceLookup.GetString(1752805576)] = element.ModbusAdresa + 1;
            }

            // Element type 2 shows Digit and Ofset in columns 13 and 14. Type 3 shows DigitDouble
            // in column 13, and type 4 shows PoradiBitu in column 11.
            if (element.Bit_TypPrvku == 2)
            {
                q[ResourceLookup.GetString(1752805601)] = element.Digit;
                q[ResourceLookup.GetString(1752805505)] = element.Ofset;
            }

            if (element.Bit_TypPrvku == 3) q[ResourceLookup.GetString(1752805601)] = element.DigitDouble;
            if (element.Bit_TypPrvku == 4) q[ResourceLookup.GetString(1752805598)] = element.PoradiBitu;

            // The mode cell holds the group times 32, so i >> 5 is the group. Groups 1 to 4 map to
            // archive slots 0 to 3, and group 6 maps to slot 4. For example, mode 192 gives 6 and
            // then j = 4, and mode 64 gives 2 and then j = 1.
            int i = Convert.ToInt32(q[ResourceLookup.GetString(1752795538)]);
            int j = (i >> 5) > 5 ? (i >> 5) - 2 : (i >> 5) - 1;
            // Groups 0 and 5 are excluded before InformaceArchiv[j] is read. This matters for
            // group 0, whose j of -1 would be out of range. A zero record count leaves both cells
            // as the binder set them.
            if ((((i >> 5) >= 1 && (i >> 5) <= 4) || ((i >> 5) == 6)) && MapData.InformaceArchiv[j].PocetZaznamu > 0)
            {
                q[ResourceLookup.GetString(1752805526)] = MapData.InformaceArchiv[j].PocetZaznamu;
                // Stores the masked integer, not a bool. For j = 2 with that bit set the cell gets
                // 4, and otherwise 0.
                q[ResourceLookup.GetString(1752805538)] = (MapData.BitControlModbus & (1 << j));
            }

            q[ResourceLookup.GetString(1752805614)] = (int)element.ModbusDatovyTyp;

            // Write counts 2 and read counts 1. Read-only gives 1, write-only gives 2, both give
            // 3, and neither gives 0, which is the same scale ImportFile uses.
            q[ResourceLookup.GetString(1752805431)] = (element.Bit_Zapis ? 2 : 0) + (element.Bit_Cteni ? 1 : 0);

            return q;
        }

        /// <summary>
        /// Columns must exist before ImportRow, because ImportRow copies only the values of columns
        /// the target table has. Each source row goes to the table picked by its Mod value, and
        /// then every grid is bound to a fresh view of its table.
        /// </summary>
        private void FillTables()
        {
            InitializeColumns();

            foreach (DataRow var in ((DataView)new DataGrid { ItemsSource = new DataView(sourceTable) }.ItemsSource).Table.Rows)
            {
                TemplateModbusMapa wrk = new TemplateModbusMapa(var);
                switch (wrk.Mod)
                {
                    case 0: Tables[0].ImportRow(var); break;
                    case 1: Tables[1].ImportRow(var); break;
                    case 2: Tables[2].ImportRow(var); break;
                    case 3: Tables[3].ImportRow(var); break;
                    case 4: Tables[4].ImportRow(var); break;
                    case 5: Tables[5].ImportRow(var); break;
                    case 6: Tables[6].ImportRow(var); break;
                    default: break;
                }
            }

            for (int i = 0; i < Grids.Length; i++)
                Grids[i].ItemsSource = new DataView(Tables[i]);
        }

        /// <summary>
        /// Delegates to the main window. The value is used as the index into every per-tab array.
        /// </summary>
        private int GetSelectedTab()
        {
            int wrk = mainWindow.GetSelectedTabIndex(tabControl);
            return wrk;
        }

        /// <summary>
        /// Turns the selected tab into the mode value stored in new rows: tab index times 32. Tab 3
        /// gives 96, and CreateRow's 96 &gt;&gt; 5 gives 3 back. With no valid tab the result is
        /// -1.
        /// </summary>
        private int GetSelectedMode()
        {
            int ptr;
            switch (GetSelectedTab())
            {
                case 0: ptr = 0; break;
                case 1: ptr = 32; break;
                case 2: ptr = 64; break;
                case 3: ptr = 96; break;
                case 4: ptr = 128; break;
                case 5: ptr = 160; break;
                case 6: ptr = 192; break;
                default: ptr = -1; break;
            }
            return ptr;
        }

        /// <summary>
        /// Brings each tab's count box and radios in line with that tab's first row, and the device
        /// combo in line with the rows. The handlers stay detached until the end, so these
        /// assignments do not write back into the rows.
        /// </summary>
        private void RefreshTabControls()
        {
            DetachHandlers();
            for (int i = 0; i < recordCountBoxes.Length; i++)
            {
                if (recordCountBoxes[i] != null)
                {
                    // The values come from the grid's first item, Items[0]. An empty tab shows the
                    // default text in its count box.
                    if (((DataView)Grids[i].ItemsSource).Table.Rows.Count > 0)
                    {
                        TemplateModbusMapa var = new TemplateModbusMapa(((DataRowView)Grids[i].Items[0]).Row);
                        recordCountBoxes[i].Text = var.NumberRecords.ToString();
                    }
                    else recordCountBoxes[i].Text = ResourceLookup.GetString(1752805722);
                }

                if (((DataView)Grids[i].ItemsSource).Table.Rows.Count > 0)
                {
                    TemplateModbusMapa var = new TemplateModbusMapa(((DataRowView)Grids[i].Items[0]).Row);
                    nonProfileRadioButtons[i].IsChecked = ((DataView)Grids[i].ItemsSource).Table.Rows.Count > 0 && !var.ProfileOfRecords;
                    profileRadioButtons[i].IsChecked = ((DataView)Grids[i].ItemsSource).Table.Rows.Count > 0 && var.ProfileOfRecords;
                }
                else nonProfileRadioButtons[i].IsChecked = true;

                // If neither radio ends up checked, non-profile is forced on. The profile flag is
                // then cleared on the rows of the currently selected tab.
                if (nonProfileRadioButtons[i].IsChecked == false && profileRadioButtons[i].IsChecked == false)
                {
                    nonProfileRadioButtons[i].IsChecked = true; SetProfileOfRecords(false);
                }
            }
            if (deviceComboBox != null) SelectDeviceType();
            AttachHandlers();
        }

        /// <summary>
        /// Adds an empty row to Tables[tab] and selects it. It sets the mode from the selected tab
        /// and the tab-level values from the current controls, leaving the other cells DBNull.
        /// </summary>
        private DataRow InsertNewRow(int tab)
        {
            DataRow q = Tables[tab].NewRow();
            int i = Grids[tab].SelectedIndex;
            // The new row goes right after the selected row. For example, with row 2 selected it
            // becomes row 3. With no selection it is appended, and the selection moves to the new
            // row either way.
            if (Grids[tab].SelectedIndex != -1)
            {
                Tables[tab].Rows.InsertAt(q, i + 1);
                Grids[tab].SelectedIndex = i + 1;
            }
            else
            {
                Tables[tab].Rows.InsertAt(q, Tables[tab].Rows.Count);
                Grids[tab].SelectedIndex = Tables[tab].Rows.Count - 1;
            }
            q[ResourceLookup.GetString(1752795538)] = GetSelectedMode();
            q[ResourceLookup.GetString(1752806736)] = DBNull.Value;
            q[ResourceLookup.GetString(1752816705)] = DBNull.Value;
            q[ResourceLookup.GetString(1752816724)] = DBNull.Value;
            q[ResourceLookup.GetString(1752806698)] = DBNull.Value;
            q[ResourceLookup.GetString(1752806768)] = DBNull.Value;
            q[ResourceLookup.GetString(1752806684)] = DBNull.Value;
            q[ResourceLookup.GetString(1752806756)] = DBNull.Value;
            q[ResourceLookup.GetString(1752816751)] = DBNull.Value;
            q[ResourceLookup.GetString(1752805431)] = DBNull.Value;
            q[ResourceLookup.GetString(1752805576)] = DBNull.Value;
            q[ResourceLookup.GetString(1752805598)] = DBNull.Value;
            q[ResourceLookup.GetString(1752805614)] = DBNull.Value;
            q[ResourceLookup.GetString(1752805601)] = DBNull.Value;
            q[ResourceLookup.GetString(1752805505)] = DBNull.Value;
            // The record count, profile flag and device index are copied from the tab's count box,
            // profile radio and device combo, so every row of a tab carries the same values.
            q[ResourceLookup.GetString(1752805526)] = recordCountBoxes[tab].Text;
            q[ResourceLookup.GetString(1752805538)] = profileRadioButtons[tab].IsChecked.Value;
            q[ResourceLookup.GetString(1752805705)] = deviceComboBox.SelectedIndex;
            // Sets the radios back from the stored cell, so they match what the row now holds.
            nonProfileRadioButtons[tab].IsChecked = !Convert.ToBoolean(q[ResourceLookup.GetString(1752805538)]);
            profileRadioButtons[tab].IsChecked = Convert.ToBoolean(q[ResourceLookup.GetString(1752805538)]);
            return q;
        }

        /// <summary>
        /// Returns 1 only when IsChecked is true. Both false and null give 0.
        /// </summary>
        private int IsCheckedValue(RadioButton button)
        {
            int wrk = 0;
            wrk = button.IsChecked.HasValue && button.IsChecked.Value ? 1 : 0;
            return wrk;
        }

        /// <summary>
        /// A new Regex is built from the resource pattern on each input event. Only the newly typed
        /// text is tested, not the text the box would hold afterwards.
        /// </summary>
        private void RecordCountBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox wrk = (TextBox)sender;
            wrk.TextChanged -= RecordCountBox_TextChanged;
            Regex wrk1 = new Regex(ResourceLookup.GetString(1752805714));
            // Typed text that fails the pattern is not inserted. TextChanged is detached
            // meanwhile, so no count reaches the rows.
            if (!wrk1.IsMatch(e.Text))
            {
                e.Handled = true;
                mainWindow.ShowError(AppResources.GetText10());
            }
            wrk.TextChanged += RecordCountBox_TextChanged;
        }

        /// <summary>
        /// Changes of the count box are pushed into the selected tab's rows. Once a file is loaded
        /// they are also written into MapData's archive data at once, instead of only when OK
        /// rebuilds the map.
        /// </summary>
        private void RecordCountBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateRecordCounts();
            if (IsLoadedFromFile) ApplyArchiveInfo(MapData);
        }

        /// <summary>
        /// Wraps each row of the selected tab in a TemplateModbusMapa to set its record count from
        /// the validated box text. tabControl.SelectedIndex is used directly as the table index, so
        /// tab order must match Tables order. Nothing happens when no tab is selected.
        /// </summary>
        internal void UpdateRecordCounts()
        {
            if (tabControl.SelectedIndex != -1)
            {
                foreach (DataRow wrk1 in Tables[tabControl.SelectedIndex].Rows)
                {
                    TemplateModbusMapa wrk2 = new TemplateModbusMapa(wrk1);
                    if (mainWindow.ValidateInput(recordCountBoxes[tabControl.SelectedIndex], ConfigTables.ColumnType.OCELO).isSuccess) continue;
                    wrk2.NumberRecords = (int)mainWindow.ValidateInput(recordCountBoxes[tabControl.SelectedIndex], ConfigTables.ColumnType.OCELO).payload;
                }
            }
        }

        /// <summary>
        /// Gives every row of all seven tables the device combo's current index. Keeping all rows
        /// equal is what lets SelectDeviceType read the value from any one first row.
        /// </summary>
        internal void UpdateDeviceTypes()
        {
            for (int i = 0; i < Tables.Length; i++)
            {
                foreach (DataRow var in Tables[i].Rows)
                {
                    TemplateModbusMapa wrk2 = new TemplateModbusMapa(var);
                    wrk2.DeviceType = deviceComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// A radio of any tab is matched against both arrays. The non-profile radios clear the
        /// profile flag and the profile radios set it, always on the selected tab's rows. Only
        /// Checked is handled, so the radio that gets checked in the pair decides the value.
        /// </summary>
        private void RecordTypeRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (tabControl.SelectedIndex != -1)
            {
                for (int i = 0; i < nonProfileRadioButtons.Length; i++)
                    if (sender == nonProfileRadioButtons[i]) SetProfileOfRecords(false);
                for (int i = 0; i < profileRadioButtons.Length; i++)
                    if (sender == profileRadioButtons[i]) SetProfileOfRecords(true);

                if (IsLoadedFromFile) ApplyArchiveInfo(MapData);
            }
        }

        /// <summary>
        /// Sets ProfileOfRecords on every row of the selected tab. Nothing happens when no tab is
        /// selected.
        /// </summary>
        internal void SetProfileOfRecords(bool profile)
        {
            if (tabControl.SelectedIndex != -1)
            {
                foreach (DataRow wrk1 in Tables[tabControl.SelectedIndex].Rows)
                {
                    TemplateModbusMapa wrk2 = new TemplateModbusMapa(wrk1);
                    wrk2.ProfileOfRecords = profile;
                }
            }
        }

        /// <summary>
        /// The digits start 2 characters after the first of four start markers found, and end at
        /// the first of two end markers, or at the end of the name. For example, a marker at index
        /// 4 and an end marker at 10 give Substring(6, 4). A start marker at index 0 counts as not
        /// found, so parsing starts at 0.
        /// </summary>
        private ushort ParseMapId(string fileName)
        {
            double wrk = 0;
            int wrk1 = fileName.IndexOf(ResourceLookup.GetString(1752815771));
            if (wrk1 == -1) wrk1 = fileName.IndexOf(ResourceLookup.GetString(1752805729));
            if (wrk1 == -1) wrk1 = fileName.IndexOf(ResourceLookup.GetString(1752805754));
            if (wrk1 == -1) wrk1 = fileName.IndexOf(ResourceLookup.GetString(1752805747));
            if (wrk1 > 0) wrk1 = wrk1 + 2;
            else wrk1 = 0;
            int wrk2 = fileName.IndexOf(ResourceLookup.GetString(1752816977));
            if (wrk2 == -1) wrk2 = fileName.IndexOf(ResourceLookup.GetString(1752815641));
            if (wrk2 == -1) wrk2 = fileName.Length;
            if (wrk2 > 0 && wrk1 < wrk2)
            {
                // Text that is not a number, or is too large for int, throws inside the try, and
                // the ID stays 0.
                try { wrk = int.Parse(fileName.Substring(wrk1, wrk2 - wrk1)); }
                catch { }
            }
            // Values outside 0 to 65535, such as 70000, become 0 before the title is set and the
            // value is cast to ushort.
            if (wrk > ushort.MaxValue || wrk < ushort.MinValue) wrk = 0;
            SetTitle(wrk.ToString());
            return (ushort)wrk;
        }

        /// <summary>
        /// Any key except Escape opens the drop-down, so keyboard changes also happen with it open
        /// and go through the confirmation in the selection handler.
        /// </summary>
        private void DeviceComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape) ((ComboBox)sender).IsDropDownOpen = true;
        }

        /// <summary>
        /// Only a change made with the drop-down open asks the user. Yes writes the new index into
        /// every row. No puts the combo back to the index stored in the rows. Programmatic
        /// selections by SelectDeviceType happen with the drop-down closed, so they are not
        /// prompted.
        /// </summary>
        private void DeviceComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ComboBox)sender).IsDropDownOpen)
            {
                if (mainWindow.PromptUser(AppResources.LocalizedString1752770883() + ResourceLookup.GetString(1752817651) + AppResources.LocalizedString1752772332()) == EventReturn.Yes) UpdateDeviceTypes();
                else SelectDeviceType();
            }
            // After a file load, the map type is also written into MapData at once.
            if (IsLoadedFromFile) ApplyMapType(MapData);
        }

        /// <summary>
        /// The panels are enabled first, then the tab controls are refreshed from the rows, and
        /// then the grid buttons are updated for the new tab.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdatePanels();
            RefreshTabControls();
            mainWindow.UpdateGridButtons(Grids, GetSelectedTab(), insertButtons, deleteButtons);
        }

        /// <summary>
        /// With HaspInfo.jeTovarniKlic set, a newly selected row gets a details text built from the
        /// object FindObject finds: its name, its mark, its database ID when it is a VELICINADATA,
        /// and its branch. When no object is found, a fixed text is shown instead. The AddedItems
        /// check lets only DataRowView selections through.
        /// </summary>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(Grids, GetSelectedTab(), insertButtons, deleteButtons);

            String strInfoTovarniDlic = String.Empty;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic
              && ((DataGrid)sender).SelectedItem != null && e.AddedItems.Count > 0 && e.AddedItems[0] is DataRowView)
            {
                OBJEKTCISLODATA wrkVdj = FindObject(((DataRowView)((DataGrid)sender).SelectedItem).Row);

                if (wrkVdj != null)
                {
                    strInfoTovarniDlic += Strings.Label078 + ResourceLookup.GetString(1752816712) + wrkVdj.Nazev + ResourceLookup.GetString(1752815692);
                    strInfoTovarniDlic += Strings.Label177 + ResourceLookup.GetString(1752816712) + wrkVdj.Oznaceni + ResourceLookup.GetString(1752815692);

                    if (wrkVdj is VELICINADATA par)
                        strInfoTovarniDlic += AppResources.Text212 + ResourceLookup.GetString(1752816712) + par.IDVDatabazi.ToString() + ResourceLookup.GetString(1752815692);

                    // The branch name is taken from the object's parent's tree node structure.
                    strInfoTovarniDlic += Strings.BranchNameLabel + ResourceLookup.GetString(1752816712) + wrkVdj.Parent.OwnerTreeNodeStructure.Name + ResourceLookup.GetString(1752815692);
                    mainWindow.AddRowDetailsTemplate((DataGrid)sender, Strings.LocalizedText121 + ResourceLookup.GetString(1752794405) + strInfoTovarniDlic);
                }
                else
                {
                    mainWindow.AddRowDetailsTemplate((DataGrid)sender, ResourceLookup.GetString(1752805636));
                }
            }
        }

        /// <summary>
        /// All seven tables are cleared before the file dialog opens. Several files can be chosen,
        /// and each file is routed to a tab by a key text in its path.
        /// </summary>
        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < Tables.Length; i++) ClearTable(i);

            mainWindow.ShowStatusMessage(ResourceLookup.GetString(1752805656));
            OpenFileDialog par = new OpenFileDialog();
            par.Filter = ResourceLookup.GetString(1752794573);
            par.InitialDirectory = mainWindow.ActiveVersion;
            par.Multiselect = true;
            if (par.ShowDialog() == true)
            {
                try
                {
                    string[] wrk = par.FileNames;
                    // One slot per tab. A later file whose path has the same key replaces an
                    // earlier one, and a path that contains several keys fills several slots.
                    string[] wrk1 = new string[7];

                    for (int i = 0; i < wrk.Length; i++)
                    {
                        if (wrk[i].Contains(ResourceLookup.GetString(1752806027))) wrk1[0] = wrk[i];
                        if (wrk[i].Contains(ResourceLookup.GetString(1752806046))) wrk1[1] = wrk[i];
                        if (wrk[i].Contains(ResourceLookup.GetString(1752806032))) wrk1[2] = wrk[i];
                        if (wrk[i].Contains(ResourceLookup.GetString(1752806058))) wrk1[3] = wrk[i];
                        if (wrk[i].Contains(ResourceLookup.GetString(1752806076))) wrk1[4] = wrk[i];
                        if (wrk[i].Contains(ResourceLookup.GetString(1752806070))) wrk1[5] = wrk[i];
                        if (wrk[i].Contains(ResourceLookup.GetString(1752806218))) wrk1[6] = wrk[i];
                    }

                    if (wrk1.Length > 0)
                    {
                        // Each tab is imported from at most one file. Any exception from reading
                        // or converting is caught below and shown with its full text.
                        for (int i = 0; i < wrk1.Length; i++)
                            if (wrk1[i] != null) ImportFile(wrk1[i], i);

                        mainWindow.ShowStatusMessage(ResourceLookup.GetString(1752806237));
                    }

                }
                catch (Exception exc)
                {
                    mainWindow.ShowError(ResourceLookup.GetString(1752806358) + exc.ToString());
                }

            }
        }

        /// <summary>
        /// The XML is read into a DataSet. Only a set of exactly six tables whose sixth table has
        /// the mode column is accepted; anything else shows an error naming the path. Each row of
        /// that sixth table becomes a new row of the tab, and the values are converted to the types
        /// of CreateTable's schema.
        /// </summary>
        internal void ImportFile(string path, int tab)
        {
            XmlDocument wrk1 = new XmlDocument();
            // With no resolver, external resources such as DTDs or external entities referenced by
            // the XML are not fetched during Load.
            wrk1.XmlResolver = null;
            wrk1.Load(path);
            XmlNodeReader wrk4 = new XmlNodeReader(wrk1);
            DataSet wrk = new DataSet();
            wrk.ReadXml(wrk4);
            if (wrk.Tables.Count == 6)
            {
                DataTable wrk2 = wrk.Tables[5], wrk3 = default;
                bool wrk6 = false;
                foreach (DataColumn wrk5 in wrk2.Columns)
                    if (wrk5.ColumnName == ResourceLookup.GetString(1752795538)) wrk6 = true;

                if (wrk6)
                {
                    ((DataView)Grids[tab].ItemsSource).Table.Clear(); wrk3 = CreateTable();
                    // InsertNewRow supplies the mode and the tab-level values. The cells below
                    // then overwrite the columns that the file also has.
                    foreach (DataRow var in wrk2.Rows)
                    {
                        DataRow wrk7 = InsertNewRow(tab);
                        // Columns are paired by name: each schema column is looked up among the
                        // file's columns, and columns that only the file has are ignored.
                        for (int i = 0; i < wrk3.Columns.Count; i++)
                        {
                            foreach (DataColumn var1 in wrk2.Columns)
                            {
                                if (wrk3.Columns[i].ColumnName == var1.ColumnName)
                                {
                                    // The DataType.Name of the schema column picks one of three
                                    // conversions: plain text, integer, or double. An empty text
                                    // cell is skipped, so the cell keeps the value InsertNewRow
                                    // gave it.
                                    string wrk8 = wrk3.Columns[i].DataType.Name;
                                    if (wrk8 == ResourceLookup.GetString(1752806293))
                                    {
                                        wrk7[var1.ColumnName] = var[var1.ColumnName].ToString();
                                    }
                                    else if (wrk8 == ResourceLookup.GetString(1752806314))
                                    {
                                        if (var[var1.ColumnName].ToString() != string.Empty)
                                        {
                                            // The access and data-type columns hold texts in the
                                            // file. Access maps four fixed texts to 0 to 3. Data
                                            // type maps to the index of the matching
                                            // TxtPoleModbusTyp entry and stays unchanged when no
                                            // entry matches.
                                            if (var1.ColumnName == ResourceLookup.GetString(1752805431) || var1.ColumnName == ResourceLookup.GetString(1752805614))
                                            {
                                                if (var1.ColumnName == ResourceLookup.GetString(1752805431))
                                                {
                                                    if (var[var1.ColumnName].ToString() == ResourceLookup.GetString(1752812117)) wrk7[var1.ColumnName] = 0;
                                                    if (var[var1.ColumnName].ToString() == ResourceLookup.GetString(1752816781)) wrk7[var1.ColumnName] = 1;
                                                    if (var[var1.ColumnName].ToString() == ResourceLookup.GetString(1752806323)) wrk7[var1.ColumnName] = 2;
                                                    if (var[var1.ColumnName].ToString() == ResourceLookup.GetString(1752805431)) wrk7[var1.ColumnName] = 3;
                                                }

                                                if (var1.ColumnName == ResourceLookup.GetString(1752805614))
                                                    for (int j = 0; j < Constants.TxtPoleModbusTyp.Length; j++)
                                                        if (Constants.TxtPoleModbusTyp[j] == var[var1.ColumnName].ToString()) { wrk7[var1.ColumnName] = j; break; }
                                            }
                                            else wrk7[var1.ColumnName] = Convert.ToInt32(var[var1.ColumnName]);
                                        }
                                    }
                                    else if (wrk8 == ResourceLookup.GetString(1752806334))
                                    {
                                        if (var[var1.ColumnName].ToString() != string.Empty)
                                            wrk7[var1.ColumnName] = Convert.ToDouble(var[var1.ColumnName]);
                                    }
                                }
                            }
                        }
                    }
                }
                else mainWindow.ShowError(ResourceLookup.GetString(1752804427) + path);
            }
            else mainWindow.ShowError(ResourceLookup.GetString(1752804568) + path);
        }

        /// <summary>
        /// Does nothing when the grid shows no items. Otherwise the table is emptied and the grid
        /// is bound to a fresh view of it.
        /// </summary>
        internal void ClearTable(int tab)
        {
            if (Grids[tab].Items.Count != 0)
            {
                Tables[tab].Rows.Clear();
                Grids[tab].ItemsSource = new DataView(Tables[tab]);
            }
        }

        /// <summary>
        /// Tells whether the object belongs in the given archive slot. Slots 0 and 5 accept
        /// everything. The other slots need the right type properties and then return the object's
        /// own flag for that archive. Any other slot, or a type that fails a test, gives false.
        /// </summary>
        internal bool IsInArchive(int archive, OBJEKTDATA item)
        {
            // The item's type is first reduced to its base type, and every test below uses that
            // base type. The object is taken as a VELICINADATA only when it is one.
            TYP wrk = PrevedNaZakladniTypZnacky(item.Typ, true, true); VELICINADATA wrk1 = null;
            if (item is VELICINADATA) wrk1 = (VELICINADATA)item;
            switch (archive)
            {
                case 0: return true;

                // FLOWMETERREV and FLOWMETERROSKUP reach this archive only when their Rozdil is
                // normalni.
                case 1:
                    if (Constants.DejVlastnostiTypu(wrk).VelicinaProDatovyArchiv && (wrk != TYP.FLOWMETERREV || (wrk == TYP.FLOWMETERREV && ((CITACROZDILDATA)wrk1).Rozdil == Rozdil.normalni)) && (wrk != TYP.FLOWMETERROSKUP || (wrk == TYP.FLOWMETERROSKUP && ((CITACROZDILDATA)wrk1).Rozdil == Rozdil.normalni)))
                        return wrk1.Bit_ArchivDatovy;

                    break;
                case 2:
                    // The binary archive accepts types that have a binary momentary value, and
                    // also POMOCNABINARNI.
                    if (Constants.DejVlastnostiTypu(wrk).MajiBinarniOkamzitouHodnotu || wrk == TYP.POMOCNABINARNI)
                        return wrk1.Bit_ArchivBinarni;

                    break;
                case 3:
                    // For the daily archive, the two difference-counter types need Rozdil Zmena2.
                    // The three GASLISS types are kept out when their HodDenSpotreba is DejGCV.
                    if (Constants.DejVlastnostiTypu(wrk).VelicinaProDenniArchiv && (wrk != TYP.FLOWMETERREV || (wrk == TYP.FLOWMETERREV && ((CITACROZDILDATA)wrk1).Rozdil == Rozdil.Zmena2)) && (wrk != TYP.FLOWMETERROSKUP || (wrk == TYP.FLOWMETERROSKUP && ((CITACROZDILDATA)wrk1).Rozdil == Rozdil.Zmena2)) && (!(wrk == TYP.GASLISS || wrk == TYP.GASLISS2 || wrk == TYP.GASLISSFS) || ((CITACSTATDATA)wrk1).HodDenSpotreba != HodDenSpotreba.DejGCV))
                        return wrk1.Bit_ArchivDenni;

                    break;
                case 4:
                    // For the monthly archive, the two difference-counter types need Rozdil
                    // Distribuce.
                    if (Constants.DejVlastnostiTypu(wrk).VelicinaProMesicniArchiv && (wrk != TYP.FLOWMETERREV || (wrk == TYP.FLOWMETERREV && ((CITACROZDILDATA)wrk1).Rozdil == Rozdil.Distribuce)) && (wrk != TYP.FLOWMETERROSKUP || (wrk == TYP.FLOWMETERROSKUP && ((CITACROZDILDATA)wrk1).Rozdil == Rozdil.Distribuce)))
                        return wrk1.Bit_ArchivMesicni;

                    break;
                case 5: return true;

                case 6:
                    // Slot 6 always accepts CITAC004. For the four converter types it returns
                    // Bit_VelicinaMetrolog, and any other type falls through to false.
                    if (wrk == TYP.CITAC004)
                        return true;

                    if (wrk == TYP.POWERCONV || wrk == TYP.CORRCONV || wrk == TYP.TERMOSTAT || wrk == TYP.FLOWCONV)
                        return wrk1.Bit_VelicinaMetrolog;

                    break;
            }

            return false;
        }

        /// <summary>
        /// Takes the device type from the first item of the first grid that has rows. When all
        /// grids are empty, index 0 is selected and written into the rows, of which there are none
        /// at that point.
        /// </summary>
        internal void SelectDeviceType()
        {
            bool wrk = false;
            for (int i = 0; i < Grids.Length; i++)
            {
                if (((DataView)Grids[i].ItemsSource).Table.Rows.Count > 0)
                {
                    TemplateModbusMapa par = new TemplateModbusMapa(((DataRowView)Grids[i].Items[0]).Row);
                    deviceComboBox.SelectedIndex = par.DeviceType;
                    wrk = true;
                    break;
                }
            }
            if (!wrk)
            {
                deviceComboBox.SelectedIndex = 0;
                UpdateDeviceTypes();
            }
        }

        /// <summary>
        /// Finds the object linked to a row by comparing the row's displayed address with each map
        /// element's address plus its display offset. When rows come from a file, or no element
        /// matches, it returns null.
        /// </summary>
        internal OBJEKTCISLODATA FindObject(DataRow row)
        {
            if (!IsLoadedFromFile)
            {
                foreach (PRVEKMAPY wrk1 in MapData.MapaHodnot)
                {
                    // ItemArray[10] is the displayed address and is compared with ModbusAdresa +
                    // 40001, or + 1 for SPOLECNE_INFORMACE_ZAPIS. The first element with a linked object wins.
                    if (row.ItemArray[10] != DBNull.Value && Convert.ToUInt64(row.ItemArray[10]) == Convert.ToUInt64(wrk1.ModbusAdresa + (wrk1.Bit_Mod != (byte)PRVEKMAPY_MOD.SPOLECNE_INFORMACE_ZAPIS ? 40001 : 1)) && wrk1.AdresaDat.TypCisloObjekt != null)
                    {
                        return wrk1.AdresaDat.TypCisloObjekt;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the preview as a modal dialog over this window.
        /// </summary>
        internal void ShowPreview(MODBUSMAPADATA map)
        {
            ModbusMapPreviewDialog wrk = new ModbusMapPreviewDialog(map, this);
            wrk.ShowDialog();
        }

        /// <summary>
        /// A tab's count and profile panel is enabled only when its grid shows rows, because those
        /// values are stored in the rows.
        /// </summary>
        internal void UpdatePanels()
        {
            for (int i = 0; i < Grids.Length; i++)
            {
                if (Grids[i].Items.Count > 0)
                    recordPanels[i].IsEnabled = true;
                else
                    recordPanels[i].IsEnabled = false;
            }
        }

        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            mainWindow.ScrollGridToEdge((DataGrid)sender, 1);
        }

        /// <summary>
        /// Collects the template terms of the four ModbusConstants arrays and three further terms,
        /// all in the given culture. The order is fixed, so index k names the same term in lists
        /// built for different cultures, and TranslateTemplateTerms relies on that. An unknown
        /// culture name makes the CultureInfo constructor throw.
        /// </summary>
        internal List<string> GetTemplateTerms(string cultureName)
        {
            List<string> wrk = new List<string>();
            CultureInfo wrk1 = new CultureInfo(cultureName);

            for (int i = 0; i < Constants.TxtPoleModbusGroup.Length; i++)
                wrk.Add(ResourceString.GetString(Constants.TxtPoleModbusGroup[i], wrk1));
            for (int i = 0; i < Constants.TxtPoleModbusIdParamVeliciny.Length; i++)
                wrk.Add(ResourceString.GetString(Constants.TxtPoleModbusIdParamVeliciny[i], wrk1));
            for (int i = 0; i < Constants.TxtPoleModbusSysVeliciny.Length; i++)
                wrk.Add(ResourceString.GetString(Constants.TxtPoleModbusSysVeliciny[i], wrk1));
            for (int i = 0; i < Constants.TxtPoleModbusIdParamSystem.Length; i++)
                wrk.Add(ResourceString.GetString(Constants.TxtPoleModbusIdParamSystem[i], wrk1));

            // další jiné výrazy v šabloně modbus mapa
            wrk.Add(ResourceString.GetString(ResourceLookup.GetString(1752804642), wrk1));
            wrk.Add(ResourceString.GetString(ResourceLookup.GetString(1752804657), wrk1));
            wrk.Add(ResourceString.GetString(ResourceLookup.GetString(1752804828), wrk1));

            return wrk;
        }

        /// <summary>
        /// Runs only with HaspInfo.jeTovarniKlic set. Cells 1 and 3 of each row that hold a term in
        /// one of the two cultures are replaced by the same term, at the same list index, in the
        /// other culture when that other culture is the UI culture. When the UI culture is neither
        /// of the two, nothing changes.
        /// </summary>
        internal void TranslateTemplateTerms()
        {
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                CultureInfo wrk1 = mainWindow.Culture;
                List<string> wrk2 = GetTemplateTerms(ResourceLookup.GetString(1752800814));
                List<string> wrk3 = GetTemplateTerms(ResourceLookup.GetString(1752800802));

                for (int i = 0; i < Tables.Length; i++)
                {
                    for (int j = 0; j < Tables[i].Rows.Count; j++)
                    {
                        // This pass turns first-culture terms into second-culture terms, and it
                        // acts only when the UI culture is the second one.
                        for (int k = 0; k < wrk2.Count; k++)
                        {
                            if (Tables[i].Rows[j].ItemArray[1].ToString() == wrk2[k])
                            {
                                if (wrk1.Name == ResourceLookup.GetString(1752800802))
                                    Tables[i].Rows[j][1] = wrk3[k];
                            }
                            if (Tables[i].Rows[j].ItemArray[3].ToString() == wrk2[k])
                            {
                                if (wrk1.Name == ResourceLookup.GetString(1752800802))
                                    Tables[i].Rows[j][3] = wrk3[k];
                            }
                        }
                        // The reverse pass acts only when the UI culture is the first one, so it
                        // cannot undo what the previous pass just wrote.
                        for (int k = 0; k < wrk3.Count; k++) // a pak vice versa
                        {
                            if (Tables[i].Rows[j].ItemArray[1].ToString() == wrk3[k])
                            {
                                if (wrk1.Name == ResourceLookup.GetString(1752800814))
                                    Tables[i].Rows[j][1] = wrk2[k];
                            }
                            if (Tables[i].Rows[j].ItemArray[3].ToString() == wrk3[k])
                            {
                                if (wrk1.Name == ResourceLookup.GetString(1752800814))
                                    Tables[i].Rows[j][3] = wrk2[k];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All four kinds of grid button on every tab share this handler. HandleGridButton tells
        /// them apart by comparing the sender.
        /// </summary>
        private void GridButton_Click(object sender, RoutedEventArgs e)
        {
            HandleGridButton(sender);
        }

        /// <summary>
        /// The Insert and Delete keys act only with HaspInfo.jeTovarniKlic set. The event is not
        /// marked handled.
        /// </summary>
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                if (e.Key == System.Windows.Input.Key.Insert) InsertRow();
                if (e.Key == System.Windows.Input.Key.Delete) DeleteSelectedRow();
            }
        }

        /// <summary>
        /// Insert and delete find their tab through GetSelectedTab, and the move buttons act on the
        /// selected tab's grid. The button's own tab is not used.
        /// </summary>
        internal void HandleGridButton(object sender)
        {
            if (IsInsertButton(sender)) InsertRow();
            if (IsDeleteButton(sender)) DeleteSelectedRow();
            if (IsMoveUpButton(sender)) mainWindow.MoveSelectedRow(Grids[GetSelectedTab()], true);
            if (IsMoveDownButton(sender)) mainWindow.MoveSelectedRow(Grids[GetSelectedTab()], false);
        }

        /// <summary>
        /// Opens the row editor for the selected tab in insert mode. Only when it closes with true
        /// is a row inserted at the selection and filled from the edited element. The grid buttons
        /// are updated either way.
        /// </summary>
        internal void InsertRow()
        {
            bool par = true;
            int ptr = GetSelectedTab();
            RowEditorDialog wrk = new RowEditorDialog(mainWindow, ptr, MapData);
            wrk.InsertMode = true;
            if (wrk.ShowDialog() == par)
            {
                DataRow wrk1 = InsertNewRow(ptr);
                new RowBinder(wrk.Element, MapData.OwnerTreeNodeStructure, wrk1);
                // The tab index, read as a PRVEKMAPY_MOD, decides whether to set record count and
                // profile. They are not set for the two SPOLECNE_INFORMACE modes. On tab 0 the
                // count is 0 and the profile is false.
                if (!Enums.In((PRVEKMAPY_MOD)ptr, new PRVEKMAPY_MOD[] { PRVEKMAPY_MOD.SPOLECNE_INFORMACE, PRVEKMAPY_MOD.SPOLECNE_INFORMACE_ZAPIS }))
                {
                    if (!mainWindow.ValidateInput(recordCountBoxes[ptr], ConfigTables.ColumnType.OCELO).isSuccess)
                        wrk1[ResourceLookup.GetString(1752805526)] = ptr > 0 ? (int)mainWindow.ValidateInput(recordCountBoxes[ptr], ConfigTables.ColumnType.OCELO).payload : 0;
                    wrk1[ResourceLookup.GetString(1752805538)] = ptr > 0 && !Convert.ToBoolean(IsCheckedValue(nonProfileRadioButtons[ptr]));
                }
                // These values are assigned after the binder has filled the row, so the device
                // combo's index is the value the row keeps.
                wrk1[ResourceLookup.GetString(1752805705)] = deviceComboBox.SelectedIndex;
                mainWindow.ScrollToSelectedRow(Grids[ptr]);
            }
            mainWindow.UpdateGridButtons(Grids, ptr, insertButtons, deleteButtons);
        }

        /// <summary>
        /// Removes the selected row of the selected tab and then returns focus to that grid. The
        /// grid buttons are updated even when nothing was removed.
        /// </summary>
        internal void DeleteSelectedRow()
        {
            int wrk = GetSelectedTab();
            if (Grids[wrk].Items.Count != 0)
            {
                object par = Grids[wrk].SelectedItem;
                if (par != null)
                {
                    int ptr = 0;
                    if (Grids[wrk].Items.Count > 0)
                    {
                        ptr = Grids[wrk].SelectedIndex;
                        // The selected item's own row is removed, whatever the grid's order. The
                        // rebound view has no selection, which is then put on the previous
                        // row, or the first.
                        Tables[wrk].Rows.Remove(((DataRowView)par).Row);
                        Grids[wrk].ItemsSource = new DataView(Tables[wrk]);
                        if (ptr == 0) Grids[wrk].SelectedIndex = ptr;
                        else Grids[wrk].SelectedIndex = ptr - 1;
                    }
                }
            }

            mainWindow.UpdateGridButtons(Grids, wrk, insertButtons, deleteButtons);
            Grids[wrk].Focus();
        }

        /// <summary>
        /// These four one-line checks tell which kind of button the sender is by comparing it with
        /// the seven buttons of that kind.
        /// </summary>
        internal bool IsInsertButton(object sender) { return sender == insertButton1 || sender == insertButton2 || sender == insertButton3 || sender == insertButton4 || sender == insertButton5 || sender == insertButton6 || sender == insertButton7 ? true : false; }
        internal bool IsDeleteButton(object sender) { return sender == deleteButton1 || sender == deleteButton2 || sender == deleteButton3 || sender == deleteButton4 || sender == deleteButton5 || sender == deleteButton6 || sender == deleteButton7 ? true : false; }
        internal bool IsMoveUpButton(object sender) { return sender == moveUpButton1 || sender == moveUpButton2 || sender == moveUpButton3 || sender == moveUpButton4 || sender == moveUpButton5 || sender == moveUpButton6 || sender == moveUpButton7 ? true : false; }
        internal bool IsMoveDownButton(object sender) { return sender == moveDownButton1 || sender == moveDownButton2 || sender == moveDownButton3 || sender == moveDownButton4 || sender == moveDownButton5 || sender == moveDownButton6 || sender == moveDownButton7 ? true : false; }

        /// <summary>
        /// Every row of every tab is checked, and all problems are gathered into one error message.
        /// Empty tables pass. A false result stops OK, Save and Preview.
        /// </summary>
        internal bool ValidateRows()
        {
            string wrk = string.Empty;
            for (int i = 0; i < Grids.Length; i++)
            {
                foreach (DataRow var in ((DataView)Grids[i].ItemsSource).Table.Rows)
                {
                    TemplateModbusMapa wrk1 = new TemplateModbusMapa(var);
                    string wrk2 = string.Empty;
                    // Three checks per row: access RW is UNKNOW, the address is 0, or the data
                    // type is 255. Each problem that is found adds a line naming the row's group,
                    // mark and name.
                    bool wrk3 = wrk1.RW == MODBUS_RW.UNKNOW;
                    if (wrk3) wrk2 = wrk2 + wrk1.Group + ResourceLookup.GetString(1752817651) + wrk1.Mark + ResourceLookup.GetString(1752817651) + wrk1.Name + ResourceLookup.GetString(1752816851) + AppResources.LocalizedString1752770224 + ResourceLookup.GetString(1752805636) + Strings.FetchLabel116() + ResourceLookup.GetString(1752815692);
                    if (wrk1.Address == 0) wrk2 = wrk2 + wrk1.Group + ResourceLookup.GetString(1752817651) + wrk1.Mark + ResourceLookup.GetString(1752817651) + wrk1.Name + ResourceLookup.GetString(1752816851) + Strings.Text172 + ResourceLookup.GetString(1752805636) + Strings.FetchLabel116() + ResourceLookup.GetString(1752815692);
                    if ((int)wrk1.Type == 255) wrk2 = wrk2 + wrk1.Group + ResourceLookup.GetString(1752817651) + wrk1.Mark + ResourceLookup.GetString(1752817651) + wrk1.Name + ResourceLookup.GetString(1752816851) + Strings.Label027 + ResourceLookup.GetString(1752805636) + Strings.FetchLabel116() + ResourceLookup.GetString(1752815692);
                    // A row with problems gets an extra line break, so rows are separated in the
                    // message.
                    if (wrk2 != string.Empty) wrk2 += ResourceLookup.GetString(1752815692);
                    wrk += wrk2;
                }
            }

            if (wrk != string.Empty)
            {
                mainWindow.ShowError(wrk);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Vrací název skupiny prvků mapy podle indexu záložky
        /// </summary>
        /// <param name="mode">Index skupiny</param>
        /// <returns>Název skupiny</returns>
        internal string GetModeTitle(int mode)
        {
            string wrk;
            switch (mode)
            {
                case 0: wrk = Strings.Label160; break;
                case 1: wrk = AppResources.Text023; break;
                case 2: wrk = Strings.ModeTitle2; break;
                case 3: wrk = AppResources.Text03; break;
                case 4: wrk = Strings.ModeTitle4; break;
                case 5: wrk = AppResources.Text58; break;
                case 6: wrk = AppResources.Text136; break;
                default: wrk = Strings.Label107; break;
            }
            return wrk;
        }

        /// <summary>
        /// Builds the preview from a clone of MapData, so the preview's changes go to the clone and
        /// not to MapData itself. Rows must pass ValidateRows first.
        /// </summary>
        private void PreviewButton_Click(object sender, RoutedEventArgs e)
        {
            MODBUSMAPADATA wrk = (MODBUSMAPADATA)((OBJEKTCISLODATA)this.MapData).Clone();
            if (ValidateRows())
            {
                if (IsLoadedFromFile)
                {
                    // Rows loaded from a file carry no object links. Each preview item therefore
                    // gets only the mode, the address, the data type and the bit number taken from
                    // the cells.
                    wrk.MapaHodnot = new List<PRVEKMAPY>();
                    for (int i = 0; i < Grids.Length; i++)
                    {
                        foreach (DataRow var in ((DataView)Grids[i].ItemsSource).Table.Rows)
                        {
                            TemplateModbusMapa template = new TemplateModbusMapa(var);
                            PRVEKMAPY wrk1 = new PRVEKMAPY(wrk);
                            wrk1.Bit_Mod = template.Mod;
                            // This reverses the display offset. 40011 gives 10 for most modes, and
                            // 11 gives 10 for SPOLECNE_INFORMACE_ZAPIS.
                            wrk1.ModbusAdresa = (ushort)((int)template.Address - (template.Mod != (byte)PRVEKMAPY_MOD.SPOLECNE_INFORMACE_ZAPIS ? 40001 : 1));
                            wrk1.ModbusDatovyTyp = template.Type;
                            wrk1.PoradiBitu = (byte)template.BitNumber;
                            wrk.MapaHodnot.Add(wrk1);
                        }
                    }
                    // The archive data and map type are applied to the clone before the preview is
                    // shown.
                    ApplyArchiveInfo(wrk); ApplyMapType(wrk); ShowPreview(wrk);
                }
                else
                {
                    MODBUSMAPADATA wrk1 = BuildMapData(wrk);
                    ShowPreview(wrk1);
                }
            }
        }

        /// <summary>
        /// Exports copies of all tables as one text-only table. Index cells become their texts and
        /// mode cells become group titles. Object names are added when the map was not loaded from
        /// file, four columns are dropped, and the result is handed to ExportToExcel. Any error is
        /// shown with its full text.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataTable[] wrk = new DataTable[7];
                DataTable wrk1 = new DataTable();
                for (int i = 0; i < Tables.Length; i++)
                    wrk[i] = Tables[i].Copy();
                // Each copy gets one empty row at its end, so the merged table has a blank row
                // after each group.
                for (int i = 0; i < wrk.Length; i++)
                    wrk[i].Rows.Add(wrk[i].NewRow());
                for (int i = 0; i < wrk.Length; i++)
                    wrk1.Merge(wrk[i]);
                // The column types can change here because the clone has no rows yet. Once every
                // column is string, ImportRow stores every value as text.
                DataTable wrk2 = wrk1.Clone();
                for (int i = 0; i < wrk2.Columns.Count; i++)
                    if (wrk2.Columns[i].DataType != typeof(string))
                        wrk2.Columns[i].DataType = typeof(string);
                foreach (DataRow var in wrk1.Rows)
                    wrk2.ImportRow(var);
                // Column 9 indexes TxtPoleModbusRW, column 12 TxtPoleModbusTyp and column 17
                // TxtPoleModbusVarianta. The two columns passed through ResourceString get
                // localized texts. A cell that is not converted is emptied.
                foreach (DataRow var in wrk2.Rows)
                {
                    if (var[9] != DBNull.Value && var[12].ToString() != ResourceLookup.GetString(1752804617))
                        var.SetField<string>(ResourceLookup.GetString(1752805431), ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusRW[int.Parse(var[9].ToString())]));
                    else var.SetField<string>(ResourceLookup.GetString(1752805431), string.Empty);
                    if (var[12] != DBNull.Value && var[12].ToString() != ResourceLookup.GetString(1752804617))
                        var.SetField<string>(ResourceLookup.GetString(1752805614), Telves.Comms.Core.Constants.TxtPoleModbusTyp[int.Parse(var[12].ToString())]);
                    else var.SetField<string>(ResourceLookup.GetString(1752805614), string.Empty);
                    if (var[17] != DBNull.Value && var[12].ToString() != ResourceLookup.GetString(1752804617))
                        var.SetField<string>(ResourceLookup.GetString(1752805705), ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusVarianta[int.Parse(var[17].ToString())]));
                    else var.SetField<string>(ResourceLookup.GetString(1752805705), string.Empty);
                    // The blank separator rows have a DBNull mode, so they skip the mode and
                    // profile texts.
                    if (var[0] != DBNull.Value)
                    {
                        int wrk3 = int.Parse(var[0].ToString()) >> 5;
                        switch (wrk3)
                        {
                            // Groups 0 and 5 have no archive data, so their record count and
                            // profile cells are emptied. Group 0 is case 0 and group 5 is case 5.
                            case 0: var.SetField<string>(ResourceLookup.GetString(1752795538), Strings.Label160); var.SetField<string>(ResourceLookup.GetString(1752805526), string.Empty); var.SetField<string>(ResourceLookup.GetString(1752805538), string.Empty); break;
                            case 1: var.SetField<string>(ResourceLookup.GetString(1752795538), AppResources.Text023); break;
                            case 2: var.SetField<string>(ResourceLookup.GetString(1752795538), Strings.ModeTitle2); break;
                            case 3: var.SetField<string>(ResourceLookup.GetString(1752795538), AppResources.Text03); break;
                            case 4: var.SetField<string>(ResourceLookup.GetString(1752795538), Strings.ModeTitle4); break;
                            case 5: var.SetField<string>(ResourceLookup.GetString(1752795538), AppResources.Text58); var.SetField<string>(ResourceLookup.GetString(1752805526), string.Empty); var.SetField<string>(ResourceLookup.GetString(1752805538), string.Empty); break;
                            case 6: var.SetField<string>(ResourceLookup.GetString(1752795538), AppResources.Text136); break;
                        }
                        // A non-empty profile cell becomes one of two texts, depending on its
                        // boolean value.
                        if (var[16] != DBNull.Value && var[16].ToString() != string.Empty) var.SetField<string>(ResourceLookup.GetString(1752805538), Convert.ToBoolean(var[16]) ? AppResources.LocalizedString1752770718 : Strings.ProfileColumnText);
                        else var.SetField<string>(ResourceLookup.GetString(1752805538), string.Empty);
                    }
                    // Column 3 gets the object's name appended. The name is looked up by the
                    // database ID in column 7 when that cell is set, and otherwise through
                    // FindObject.
                    if (!IsLoadedFromFile)
                    {
                        String stote3 = var.ItemArray[3].ToString();
                        if (var.ItemArray[7] != DBNull.Value)
                            var.SetField<string>(ResourceLookup.GetString(1752816724), stote3 + ResourceLookup.GetString(1752816773) + mainWindow.FindNameByDbId(MapData.OwnerTreeStructure, ushort.Parse(var.ItemArray[7].ToString())) + ResourceLookup.GetString(1752816798));
                        else
                        {
                            OBJEKTCISLODATA wrk4 = FindObject(var);
                            if (wrk4 != null) var.SetField<string>(ResourceLookup.GetString(1752816724), stote3 + ResourceLookup.GetString(1752816773) + wrk4.Nazev + ResourceLookup.GetString(1752816798));
                        }
                    }
                }
                // Four columns (those added 5th, 6th, 7th and last by CreateTable) are left out of
                // the exported table.
                wrk2.Columns.Remove(ResourceLookup.GetString(1752806698)); wrk2.Columns.Remove(ResourceLookup.GetString(1752806768)); wrk2.Columns.Remove(ResourceLookup.GetString(1752806684)); wrk2.Columns.Remove(ResourceLookup.GetString(1752805705));
                string wrk5 = Strings.Text158;
                if (mainWindow.CurrentTreeStructure != null) wrk5 = mainWindow.BuildStationName(TYPE_NAME_DT.CITAC, mainWindow.CurrentTreeStructure);
                // The file goes to the active version's path. Its name is the station name when
                // there is a current tree, or a default text, followed by a fixed suffix.
                string wrk6 = mainWindow.ActiveVersion + wrk5 + ResourceLookup.GetString(1752804611);
                mainWindow.ExportToExcel(wrk2, wrk6);
                mainWindow.NotifyFileSaved(wrk6, AppResources.LocalizedString1752771303());
            }
            catch (Exception exc)
            {
                mainWindow.ShowError(Strings.Label025 + ResourceLookup.GetString(1752816712) + Strings.Message032() + ResourceLookup.GetString(1752817651) + Strings.Text158 + ResourceLookup.GetString(1752804653) + exc.ToString());
            }
        }

        /// <summary>
        /// Clears only the selected tab's table.
        /// </summary>
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            ClearTable(GetSelectedTab());
        }
    }
}
