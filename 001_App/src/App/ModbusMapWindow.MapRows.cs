/*
 * Builds one table of Modbus register-map entries from MapData and fills each row with derived
 * display values. It then copies the rows into seven per-mode tables, each bound to the grid at
 * the same index. LoadMapRows must run before DistributeRowsByMode, because CreateMapRow calls
 * dataTable.NewRow and the distribution reads dataTable. RefreshModeControls uses the first row of
 * each tab to set that tab's record-count box and access/profile buttons, with handlers detached
 * while it writes. AddMapRow inserts a blank row below the selection and stamps it with the
 * current tab's mode offset, and OnAddressPreviewTextInput rejects input that fails a pattern.
 */
using Compass._Mapy;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App {
    public sealed partial class ModbusMapWindow : Window {
        /// <summary>
        /// Every column that CreateMapRow and AddMapRow write by name must be declared here,
        /// because a DataRow name indexer throws ArgumentException for an unknown column.
        /// </summary>
        private DataTable CreateColumnsTable() {
            DataTable table = new DataTable();
            Controller.AddColumn(table, StringTable.Get(-434694066), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434696266), StringTable.Get(-434694033));
            Controller.AddColumn(table, StringTable.Get(-434671539), StringTable.Get(-434694033));
            Controller.AddColumn(table, StringTable.Get(-434671522), StringTable.Get(-434694033));
            Controller.AddColumn(table, StringTable.Get(-434638740), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434638762), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434638726), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434696286), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434671404), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434638063), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434694992), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434638066), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434638018), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434638027), StringTable.Get(-434638047));
            Controller.AddColumn(table, StringTable.Get(-434637867), StringTable.Get(-434638047));
            Controller.AddColumn(table, StringTable.Get(-434637882), StringTable.Get(-434694024));
            Controller.AddColumn(table, StringTable.Get(-434637846), StringTable.Get(-434694125));
            Controller.AddColumn(table, StringTable.Get(-434637923), StringTable.Get(-434694024));
            // The row filler writes the entry's unsigned constant here, which the tabs' tables hold as uint.
            table.Columns[StringTable.Get(-434671404)].DataType = typeof(uint);
            return table;
        }

        private void LoadMapRows() {
            dataTable = CreateColumnsTable();
            int index = 0;

            // Only the first PocetPrvkuMapy entries of MapaHodnot are loaded, and they keep map
            // order.
            while (index < MapData.PocetPrvkuMapy) {
                dataTable.Rows.Add(CreateMapRow(MapData.MapaHodnot[index]));
                index++;
            }
        }

        internal DataRow CreateMapRow(PRVEKMAPY item) {
            DataRow row = dataTable.NewRow();
            // The constructed object is not stored. Row is handed to its constructor before the
            // writes below, so those writes win for any column both touch.
            new ModbusRowMapper(item, MapData.OwnerTreeNodeStructure, row);
            // Every row gets the same market kind, taken from the map type. Any type not listed
            // falls to ZADNE.
            switch (MapData.Bit_TypMapa) {
                case TypMapa.Enron:
                    row[StringTable.Get(-434637923)] = DisplayMode.MarketKind.ENRON;
                    break;
                case TypMapa.NaturalGas:
                    row[StringTable.Get(-434637923)] = DisplayMode.MarketKind.NATURGAS;
                    break;
                case TypMapa.ItcFrance:
                    row[StringTable.Get(-434637923)] = DisplayMode.MarketKind.ITCFRANCE;
                    break;
                case TypMapa.Spanelsko_GasNatural:
                    row[StringTable.Get(-434637923)] = DisplayMode.MarketKind.SPANELSKO_GASNATURAL;
                    break;
                default:
                    row[StringTable.Get(-434637923)] = DisplayMode.MarketKind.ZADNE;
                    break;
            }

            // UInt16.MaxValue marks an entry with no address, which leaves the address column
            // unset. Otherwise mode 5 adds 1 and every other mode adds 40001, so address 10 shows
            // as 11 in mode 5 and as 40011 elsewhere.
            if (item.ModbusAdresa != UInt16.MaxValue) {
                if (item.Bit_Mod != 5) {
                    row[StringTable.Get(-434694992)] = item.ModbusAdresa + 40001;
                } else {
                    row[StringTable.Get(-434694992)] = item.ModbusAdresa + 1;
                }
            }

            // Element type 2 fills both digit and offset, type 3 puts DigitDouble in the same
            // digit column, and type 4 fills only the bit-order column.
            if (item.Bit_TypPrvku == 2) {
                row[StringTable.Get(-434638027)] = item.Digit;
                row[StringTable.Get(-434637867)] = item.Ofset;
            }

            if (item.Bit_TypPrvku == 3) {
                row[StringTable.Get(-434638027)] = item.DigitDouble;
            }

            if (item.Bit_TypPrvku == 4) {
                row[StringTable.Get(-434638066)] = item.PoradiBitu;
            }

            // The mode group is this value shifted right by 5, so 70 gives group 2 and archive 1,
            // and 200 gives group 6 and archive 4. Groups 1–4 and 6 map onto archives 0–4, and
            // group 5 is skipped.
            Int32 portProtocol = Convert.ToInt32(row[StringTable.Get(-434694066)]);
            Int32 archiveIndex = portProtocol >> 5 > 5 ? (portProtocol >> 5) - 2 : (portProtocol >> 5) - 1;

            // The range test sits left of &&, so for group 0 the archiveIndex of -1 is never used
            // to index InformaceArchiv.
            if ((portProtocol >> 5 >= 1 && portProtocol >> 5 <= 4 || portProtocol >> 5 == 6) && MapData.InformaceArchiv[archiveIndex].PocetZaznamu > 0) {
                row[StringTable.Get(-434637882)] = MapData.InformaceArchiv[archiveIndex].PocetZaznamu;
                // This stores the masked bit, not a boolean: for archive 2 the value is 4 or 0.
                row[StringTable.Get(-434637846)] = MapData.BitControlModbus & (1 << archiveIndex);
            }

            row[StringTable.Get(-434638018)] = item.ModbusDatovyTyp;
            // Access flags are packed as write = 2 plus read = 1, so read-only is 1 and read/write
            // is 3.
            row[StringTable.Get(-434638063)] = (item.Bit_Zapis ? 2 : 0) + (item.Bit_Cteni ? 1 : 0);

            return row;
        }

        private void DistributeRowsByMode() {
            PopulateGrids();
            // The grid is never shown. Its view's Table is dataTable itself, so the loop walks
            // every loaded row.
            DataGrid grid = new DataGrid {
                ItemsSource = new DataView(dataTable)
            };

            foreach (DataRow sourceRow in ((DataView)grid.ItemsSource).Table.Rows) {
                TemplateModbusMapa template = new TemplateModbusMapa(sourceRow);

                switch (template.Mod) {
                    case 0:
                        // ImportRow copies the row, so dataTable keeps its rows. Rows whose Mod
                        // falls outside 0–6 reach no tab.
                        DataTables[0].ImportRow(sourceRow);
                        break;

                    case 1:
                        DataTables[1].ImportRow(sourceRow);
                        break;

                    case 2:
                        DataTables[2].ImportRow(sourceRow);
                        break;

                    case 3:
                        DataTables[3].ImportRow(sourceRow);
                        break;

                    case 4:
                        DataTables[4].ImportRow(sourceRow);
                        break;

                    case 5:
                        DataTables[5].ImportRow(sourceRow);
                        break;

                    case 6:
                        DataTables[6].ImportRow(sourceRow);
                        break;
                }
            }

            // Grid i is bound to DataTables[i], so DataTables needs at least as many entries as
            // the grid array.
            for (int index = 0; index < Grids.Length; index++) {
                Grids[index].ItemsSource = new DataView(DataTables[index]);
            }
        }

        private Int32 GetSelectedTabIndex() {
            return Controller.GetSelectedTabIndex(MainTabControl);
        }

        /// <summary>
        /// The offset is the tab index times 32, the inverse of the &gt;&gt; 5 in CreateMapRow: tab
        /// 3 gives 96, and 96 &gt;&gt; 5 is 3. An unknown tab gives -1.
        /// </summary>
        private Int32 GetTabModeOffset() {
            Int32 result;

            switch (GetSelectedTabIndex()) {
                case 0:
                    result = 0;
                    break;

                case 1:
                    result = 32;
                    break;

                case 2:
                    result = 64;
                    break;

                case 3:
                    result = 96;
                    break;

                case 4:
                    result = 128;
                    break;

                case 5:
                    result = 160;
                    break;

                case 6:
                    result = 192;
                    break;

                default:
                    result = -1;
                    break;
            }

            return result;
        }

        private void RefreshModeControls() {
            // Handlers stay detached while Text and IsChecked are set below, so these programmatic
            // changes don't run the user-change handlers.
            DetachHandlers();
            Int32 index = 0;

            while (index < Grids.Length) {
                // Text boxes may be null for some tabs, but the radio and profile buttons are used
                // for every index without a check.
                if (AddressTextBoxes[index] != null) {
                    if (((DataView)Grids[index].ItemsSource).Table.Rows.Count > 0) {
                        TemplateModbusMapa template = new TemplateModbusMapa(((DataRowView)Grids[index].Items[0]).Row);
                        AddressTextBoxes[index].Text = template.NumberRecords.ToString();
                    } else {
                        AddressTextBoxes[index].Text = StringTable.Get(-434637950);
                    }
                }

                if (((DataView)Grids[index].ItemsSource).Table.Rows.Count > 0) {
                    TemplateModbusMapa template = new TemplateModbusMapa(((DataRowView)Grids[index].Items[0]).Row);
                    // Both buttons follow ProfileOfRecords of the first row only.
                    AccessRadioButtons[index].IsChecked = new Boolean?(((DataView)Grids[index].ItemsSource).Table.Rows.Count > 0 && !template.ProfileOfRecords);
                    ProfileOnButtons[index].IsChecked = new Boolean?(((DataView)Grids[index].ItemsSource).Table.Rows.Count > 0 && template.ProfileOfRecords);
                } else {
                    AccessRadioButtons[index].IsChecked = new Boolean?(true);
                }

                // At least one of the pair is always left checked. If neither is, access is chosen
                // and the profile setting is cleared.
                if (AccessRadioButtons[index].IsChecked == false && ProfileOnButtons[index].IsChecked == false) {
                    AccessRadioButtons[index].IsChecked = new Boolean?(true);
                    SetProfileOfRecords(false);
                }

                index++;
            }

            if (DeviceTypeBox != null) {
                SelectFirstDeviceType();
            }
            AttachHandlers();
        }

        private DataRow AddMapRow(Int32 tabIndex) {
            // The row is inserted first and filled afterwards. With row 2 selected it lands at
            // index 3 and the selection moves to 3. With no selection it is appended and becomes
            // the selected last row.
            DataRow row = DataTables[tabIndex].NewRow();
            Int32 selectedIndex = Grids[tabIndex].SelectedIndex;

            if (Grids[tabIndex].SelectedIndex != -1) {
                DataTables[tabIndex].Rows.InsertAt(row, selectedIndex + 1);
                Grids[tabIndex].SelectedIndex = selectedIndex + 1;
            } else {
                DataTables[tabIndex].Rows.InsertAt(row, DataTables[tabIndex].Rows.Count);
                Grids[tabIndex].SelectedIndex = DataTables[tabIndex].Rows.Count - 1;
            }

            // GetTabModeOffset reads MainTabControl's selected tab, not tabIndex, so callers pass
            // the currently selected tab.
            row[StringTable.Get(-434694066)] = GetTabModeOffset();
            row[StringTable.Get(-434696266)] = DBNull.Value;
            row[StringTable.Get(-434671539)] = DBNull.Value;
            row[StringTable.Get(-434671522)] = DBNull.Value;
            row[StringTable.Get(-434638740)] = DBNull.Value;
            row[StringTable.Get(-434638762)] = DBNull.Value;
            row[StringTable.Get(-434638726)] = DBNull.Value;
            row[StringTable.Get(-434696286)] = DBNull.Value;
            row[StringTable.Get(-434671404)] = DBNull.Value;
            row[StringTable.Get(-434638063)] = DBNull.Value;
            row[StringTable.Get(-434694992)] = DBNull.Value;
            row[StringTable.Get(-434638066)] = DBNull.Value;
            row[StringTable.Get(-434638018)] = DBNull.Value;
            row[StringTable.Get(-434638027)] = DBNull.Value;
            row[StringTable.Get(-434637867)] = DBNull.Value;
            // The record count is read from this tab's text box as a whole number; an emptied box
            // leaves the cell empty (its text would not fit the int column).
            row[StringTable.Get(-434637882)] = Controller.ValidateTextBox(AddressTextBoxes[tabIndex], DisplayMode.FieldIndex.RecordCount).Value ?? DBNull.Value;
            // IsChecked.Value requires a non-null state. The later casts to Boolean rely on this
            // column holding that bool.
            row[StringTable.Get(-434637846)] = ProfileOnButtons[tabIndex].IsChecked.Value;
            row[StringTable.Get(-434637923)] = DeviceTypeBox.SelectedIndex;
            AccessRadioButtons[tabIndex].IsChecked = new Boolean?(!(Boolean)row[StringTable.Get(-434637846)]);
            ProfileOnButtons[tabIndex].IsChecked = new Boolean?((Boolean)row[StringTable.Get(-434637846)]);

            return row;
        }

        /// <summary>
        /// Returns 1 only for true. A false or null (indeterminate) state both give 0.
        /// </summary>
        private Int32 GetRadioValue(RadioButton radioButton) {
            Int32 value = 0;

            Boolean? isChecked = radioButton.IsChecked;
            if (isChecked == true) {
                value = 1;
            } else {
                value = 0;
            }

            return value;
        }

        private void OnAddressPreviewTextInput(Object sender, TextCompositionEventArgs e) {
            TextBox textBox = (TextBox)sender;
            // TextChanged is unhooked while the input is checked. It is rehooked on every path.
            textBox.TextChanged -= new TextChangedEventHandler(OnAddressTextChanged);

            Regex pattern = new Regex(StringTable.Get(-434637894));
            // The test is on the text as it would be after the input. On a mismatch the input is
            // rejected, the caret moves to the end, and a prompt asks for a number.
            String proposedText = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text);
            if (!pattern.IsMatch(proposedText)) {
                e.Handled = true;
                textBox.CaretIndex = textBox.Text.Length;
                Controller.ShowMessage(CommonCore.Properties.Resources.sZadejteCislo);
            }

            textBox.TextChanged += new TextChangedEventHandler(OnAddressTextChanged);
        }
    }
}
