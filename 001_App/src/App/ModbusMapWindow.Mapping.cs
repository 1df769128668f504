/*
 * Connects seven parallel control arrays, one slot per mode, to a table each, and moves
 * register-map rows between a file, those tables and the device settings object. Loading reads a
 * table from a file, splits its rows into the per-mode tables by each row's mode number, then
 * rebinds every grid and refreshes the controls. Saving and the OK button both run
 * ValidateMapEntries first. Saving merges the seven tables back into one for export. OK writes
 * MapData and closes the dialog. InitializeControlArrays must run before any other member here,
 * because they all index its arrays.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Compass._Mapy;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    public sealed partial class ModbusMapWindow : Window
    {
        /// <summary>
        /// Index i ties grid, table, both radios, address box, row buttons and panel to mode i, so
        /// the same i addresses one mode everywhere. Every array needs at least seven slots,
        /// because index 6 is written.
        /// </summary>
        internal void InitializeControlArrays()
        {
            Grids[0] = Mod0Grid;
            Grids[1] = Mod1Grid;
            Grids[2] = Mod2Grid;
            Grids[3] = Mod3Grid;
            Grids[4] = Mod4Grid;
            Grids[5] = Mod5Grid;
            Grids[6] = Mod6Grid;

            // Each table starts empty with no columns, so it only gets rows once LoadMapFile
            // imports them.
            for (int i = 0; i < 7; i++)
            {
                DataTables[i] = new System.Data.DataTable();
            }

            AccessRadioButtons[0] = Mod0FirstRadio;
            ProfileOnButtons[0] = Mod0SecondRadio;
            AddressTextBoxes[0] = Mod0Input;
            PrimaryButtons[0] = InsertRowButtonA;
            SecondaryButtons[0] = DeleteRowButtonA;
            GridPanels[0] = Mod0Panel;

            AccessRadioButtons[1] = Mod1FirstRadio;
            ProfileOnButtons[1] = Mod1SecondRadio;
            AddressTextBoxes[1] = Mod1Input;
            PrimaryButtons[1] = InsertRowButtonB;
            SecondaryButtons[1] = DeleteRowButtonB;
            GridPanels[1] = Mod1Panel;

            AccessRadioButtons[2] = Mod2FirstRadio;
            ProfileOnButtons[2] = Mod2SecondRadio;
            AddressTextBoxes[2] = Mod2Input;
            PrimaryButtons[2] = InsertRowButtonC;
            SecondaryButtons[2] = DeleteRowButtonC;
            GridPanels[2] = Mod2Panel;

            AccessRadioButtons[3] = Mod3FirstRadio;
            ProfileOnButtons[3] = Mod3SecondRadio;
            AddressTextBoxes[3] = Mod3Input;
            PrimaryButtons[3] = InsertRowButtonD;
            SecondaryButtons[3] = DeleteRowButtonD;
            GridPanels[3] = Mod3Panel;

            AccessRadioButtons[4] = Mod4FirstRadio;
            ProfileOnButtons[4] = Mod4SecondRadio;
            AddressTextBoxes[4] = Mod4Input;
            PrimaryButtons[4] = InsertRowButtonE;
            SecondaryButtons[4] = DeleteRowButtonE;
            GridPanels[4] = Mod4Panel;

            AccessRadioButtons[5] = Mod5FirstRadio;
            ProfileOnButtons[5] = Mod5SecondRadio;
            AddressTextBoxes[5] = Mod5Input;
            PrimaryButtons[5] = InsertRowButtonF;
            SecondaryButtons[5] = DeleteRowButtonF;
            GridPanels[5] = Mod5Panel;

            AccessRadioButtons[6] = Mod6FirstRadio;
            ProfileOnButtons[6] = Mod6SecondRadio;
            AddressTextBoxes[6] = Mod6Input;
            PrimaryButtons[6] = InsertRowButtonG;
            SecondaryButtons[6] = DeleteRowButtonG;
            GridPanels[6] = Mod6Panel;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // If validation fails the window stays open and MapData is left untouched.
            bool done = ValidateMapEntries();
            if (done)
            {
                ApplyMapData(MapData);
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Joins the values that are neither null nor empty as text, separated by commas, after the
        /// upper-cased label for the column. For example, values {"12", null, "", 5} give "LABEL -
        /// 12,5", and no usable values give "LABEL - ".
        /// </summary>
        internal string FormatMessage(int columnIndex, object[] values)
        {
            string path = GetTypeLabel(columnIndex).ToUpper();

            string value_in = string.Empty;

            foreach (object obj in values)
            {
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    // Only a non-empty result gets a comma, so no leading or doubled commas
                    // appear.
                    if (value_in != string.Empty)
                        value_in += ",";
                    value_in += obj.ToString();
                }
            }

            return path + " - " + value_in;
        }

        /// <summary>
        /// Puts every header on its own line, including a trailing newline after the last one, and
        /// an empty list gives an empty string.
        /// </summary>
        internal string GetHeaderFromList(System.Collections.Generic.List<string> headers)
        {
            string currentHeader = default;
            string headerString = string.Empty;
            foreach (string header in headers)
            {
                currentHeader = header;
                headerString += currentHeader + Environment.NewLine;
            }
            return headerString;
        }

        /// <summary>
        /// Returns the headers that are not in expectedHeaders, in input order, and keeps
        /// duplicates. For example, {A, B, B, C} with expected {A} gives {B, B, C}. Matching is
        /// case-sensitive.
        /// </summary>
        private static System.Collections.Generic.List<string> DistinctExcept(System.Collections.Generic.List<string> headers, System.Collections.Generic.List<string> expectedHeaders)
        {
            string previousHeader = default;
            System.Collections.Generic.List<string> missingHeaders = new System.Collections.Generic.List<string>();
            foreach (string header in headers)
            {
                previousHeader = header;
                if (!expectedHeaders.Contains(previousHeader))
                {
                    missingHeaders.Add(previousHeader);
                }
            }

            return missingHeaders;
        }

        /// <summary>
        /// Rebuilds the map's items from the grid rows, mode by mode, as CreateMapRow filled them
        /// (the Configuration version's WriteMapData): mode, quantity, parameter id, the object
        /// found by type and number in the map's tree, constant, digit, offset, register (the
        /// inverse of CreateMapRow's 40001/1 offset), data type, bit order and the read/write
        /// bits; then the archive records and the map type. Returns the map it wrote.
        /// </summary>
        internal MODBUSMAPADATA ApplyMapData(MODBUSMAPADATA arch_data)
        {
            arch_data.MapaHodnot = new System.Collections.Generic.List<PRVEKMAPY>();
            for (int i = 0; i < Grids.Length; i++)
            {
                foreach (System.Data.DataRow row in ((System.Data.DataView)Grids[i].ItemsSource).Table.Rows)
                {
                    arch_data.MapaHodnot.Add(ModbusRowMapper.ToMapItem(row, arch_data));
                }
            }
            ApplyArchiveRecords(arch_data);
            ApplyMapType(arch_data);
            return arch_data;
        }

        internal void ApplyMapType(MODBUSMAPADATA arch_data)
        {
            // The combo box index is cast straight to the enum, so the item order must match the
            // enum order.
            DisplayMode.MarketKind temp = (DisplayMode.MarketKind)DeviceTypeBox.SelectedIndex;
            // An index with no case here, such as -1 when nothing is selected, leaves Bit_TypMapa
            // unchanged.
            switch (temp)
            {
                case DisplayMode.MarketKind.ZADNE:
                    arch_data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.ZADNE;
                    break;
                case DisplayMode.MarketKind.SPANELSKO_GASNATURAL:
                    arch_data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.SPANELSKO_GASNATURAL;
                    break;
                case DisplayMode.MarketKind.ENRON:
                    arch_data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.ENRON;
                    break;
                case DisplayMode.MarketKind.NATURGAS:
                    arch_data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.NATURGAS;
                    break;
                case DisplayMode.MarketKind.ITCFRANCE:
                    arch_data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.ITCFRANCE;
                    break;
            }
        }

        internal void ApplyArchiveRecords(MODBUSMAPADATA arch_data)
        {
            // InformaceArchivPoradi maps mode i to an archive slot. A value of -1 or one past the
            // end of InformaceArchiv skips that mode.
            for (int i = 0; i < Grids.Length; i++)
            {
                int typArchivu = arch_data.InformaceArchivPoradi[i];
                if (typArchivu != -1 && typArchivu < arch_data.InformaceArchiv.Length)
                {
                    // Before the rows are read, the count is reset and the slot's control bit is
                    // cleared. For slot 2 the mask is ~(1<<2) cast to byte, 0xFB, so an empty
                    // table leaves a count of 0 and the bit off.
                    arch_data.InformaceArchiv[typArchivu].PocetZaznamu = 0;
                    arch_data.BitControlModbus &= (byte)(~(1 << typArchivu));
                    // The grid's ItemsSource must be a DataView, as LoadMapFile sets, or the cast
                    // throws.
                    foreach (System.Data.DataRow item in ((System.Data.DataView)Grids[i].ItemsSource).Table.Rows)
                    {
                        TemplateModbusMapa temp = new TemplateModbusMapa(item);
                        // The cast to ushort keeps only the low 16 bits of NumberRecords.
                        arch_data.InformaceArchiv[typArchivu].PocetZaznamu = (ushort)temp.NumberRecords;
                        if (temp.ProfileOfRecords)
                            arch_data.BitControlModbus |= (byte)(1 << typArchivu);
                        // Only the first row supplies the record count and the profile flag for
                        // the whole mode.
                        break;
                    }
                }
            }
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            if (ValidateMapEntries())
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                // Tables merge in mode order 0 to 6, so the exported rows are grouped by mode.
                for (int i = 0; i < DataTables.Length; i++)
                {
                    dt.Merge(DataTables[i]);
                }
                string fn = string.Empty;
                // With no loaded file name, a new name is built from the map ID and the current
                // time.
                if (currentFileName == string.Empty)
                {
                    fn = MapData.ID.ToString() + " - " + Controller.FormatFileTime(DateTime.Now);
                }
                else
                {
                    fn = currentFileName;
                }
                Controller.ExportTable(StringTable.Get(-434637969), dt, fn);
            }
        }

        internal void OnLoadClick(object sender, RoutedEventArgs e)
        {
            LoadMapFile(true);
        }

        internal bool LoadMapFile(bool showMessage)
        {
            DisplayMode.ImportResult result = Controller.OpenKeyFile(StringTable.Get(-434637969));
            // The file name is stored even when the import fails, so a later save reuses it.
            currentFileName = System.IO.Path.GetFileName(result.FilePath);
            if (result.Success)
            {
                // The old rows are cleared first, so a load replaces every mode instead of
                // appending to it.
                for (int i = 0; i < DataTables.Length; i++)
                {
                    DataTables[i].Rows.Clear();
                }

                // The temporary grid only wraps the result in a view, and the rows are read from
                // result.Table itself.
                System.Windows.Controls.DataGrid dg = new DataGrid();
                dg.ItemsSource = new System.Data.DataView(result.Table);
                foreach (System.Data.DataRow item in ((System.Data.DataView)dg.ItemsSource).Table.Rows)
                {
                    TemplateModbusMapa temp = new TemplateModbusMapa(item);
                    // A row whose Mod is outside 0 to 6 matches no case and is dropped.
                    switch (temp.Mod)
                    {
                        case 0: DataTables[0].ImportRow(item); break;
                        case 1: DataTables[1].ImportRow(item); break;
                        case 2: DataTables[2].ImportRow(item); break;
                        case 3: DataTables[3].ImportRow(item); break;
                        case 4: DataTables[4].ImportRow(item); break;
                        case 5: DataTables[5].ImportRow(item); break;
                        case 6: DataTables[6].ImportRow(item); break;
                    }
                }
                // The cells are translated before the grids are rebound, so the new views show the
                // translated tables.
                TranslateGridCells();
                for (int i = 0; i < Grids.Length; i++)
                {
                    Grids[i].ItemsSource = new System.Data.DataView(DataTables[i]);
                }
                RefreshModeControls();
                UpdateTabEnabledState();
                // The current tab comes from parsing the loaded file's name.
                currentTab = ParseAddress(System.IO.Path.GetFileName(result.FilePath));
                AutoSaveEnabled = true;
                // Passing false suppresses the result message, but the window is still shown.
                if (showMessage)
                    Controller.ShowMessage(result.Message);
                Controller.ShowWindowOnUiThread(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each handler is removed by a new delegate that equals the one AttachHandlers added,
        /// because delegate equality compares target and method. Calling AttachHandlers twice
        /// without this in between makes each handler run twice.
        /// </summary>
        internal void DetachHandlers()
        {
            for (int i = 0; i < AddressTextBoxes.Length; i++)
            {
                AddressTextBoxes[i].TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnAddressTextChanged);
                AccessRadioButtons[i].Checked -= new System.Windows.RoutedEventHandler(OnProfileChecked);
                ProfileOnButtons[i].Checked -= new System.Windows.RoutedEventHandler(OnProfileChecked);
            }
        }

        internal void AttachHandlers()
        {
            for (int i = 0; i < AddressTextBoxes.Length; i++)
            {
                AddressTextBoxes[i].TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnAddressTextChanged);
                // Both radio buttons of a mode share OnProfileChecked, so the handler runs
                // whichever choice is checked.
                AccessRadioButtons[i].Checked += new RoutedEventHandler(OnProfileChecked);
                ProfileOnButtons[i].Checked += new RoutedEventHandler(OnProfileChecked);
            }
        }

        /// <summary>
        /// Handles the routed command so it counts as executed, but does nothing.
        /// </summary>
        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Closes without setting DialogResult, unlike OnOkClick.
            Close();
        }
    }
}
