/*
 * Edits a map of value entries and a list of phone numbers held in a shared map object, using two
 * grids on two tabs. On opening, every stored entry and phone number becomes a row of one source
 * table, and the rows are split by their mode: mode 0 rows go to the first table and grid, mode 1
 * rows to the second. Rows can be added, removed, reloaded from an imported file or exported. OK
 * rebuilds both lists of the map object from the grid rows and closes with a true dialog result;
 * closing any other way leaves the lists as they were.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Compass;
using Compass._Mapy;

namespace App.Configuration
{
    /// <summary>
    /// Interakční logika pro SmsMappingWindow.xaml
    /// </summary>
    public sealed partial class SmsMappingWindow : Window
    {
        /// <summary>
        /// Holds every row read from the map object before the split. CreateSourceTable adds
        /// columns to this same instance and returns it.
        /// </summary>
        System.Data.DataTable sourceTable = new System.Data.DataTable();
        SMSTXTMAPADATA mapData;

        /// <summary>
        /// Paired by index: after SplitTables or a reload, grids[i] shows a view over tables[i].
        /// </summary>
        DataGrid[] grids = new DataGrid[2];
        DataTable[] tables = new DataTable[2];

        Button[] addButtons = new Button[2];
        Button[] removeButtons = new Button[2];

        MainWindow mainWindow;

        /// <summary>
        /// The arrays must be filled before LoadSourceTable and SplitTables run, because
        /// SplitTables sets each grid's ItemsSource. The button states are updated only after that.
        /// </summary>
        public SmsMappingWindow(MainWindow owner, ref SMSTXTMAPADATA data)
        {
            InitializeComponent();

            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);

            grids[0] = firstGrid;
            grids[1] = secondGrid;
            tables[0] = new DataTable();
            tables[1] = new DataTable();

            addButtons[0] = firstAddButton;
            addButtons[1] = secondAddButton;
            removeButtons[0] = firstRemoveButton;
            removeButtons[1] = secondRemoveButton;

            mapData = data;

            LoadSourceTable();
            SplitTables();

            mainWindow.UpdateGridButtons(grids, SelectedTab(), addButtons, removeButtons);
        }
        void OnOkClick(object sender, RoutedEventArgs e)
        {
            QUICKBUTTONPRVEKMAPY item = null;
            TemplateHlavniMapy template;
            bool isDataRow = false;
            bool hasPhone;
            byte[] phone;
            // Both lists are replaced, not appended to, so the result holds only what the grids
            // show now. Mapped entries are added first, then the phone numbers in a second pass.
            mapData.MapaHodnot = new List<QUICKBUTTONPRVEKMAPY>();
            mapData.TelefonniCislo = new List<byte[]>();
            for (int gridIndex = 0; gridIndex < grids.Length; gridIndex++)
            {
                // Rows are read from the table behind each grid's current view, so rows added or
                // removed in either grid count. A mode 0 row counts in either grid.
                foreach (DataRow row in ((DataView)grids[gridIndex].ItemsSource).Table.Rows)
                {
                    template = new TemplateHlavniMapy(row);
                    isDataRow = template.Mod == 0;
                    if (!isDataRow)
                        continue;

                    // One item is built per data row. A row whose type has no case below adds
                    // nothing.
                    item = new QUICKBUTTONPRVEKMAPY(mapData);

                    switch (template.Velicina)
                    {
                        case TypDat.Prvek:
                        case TypDat.Vektor:
                        case TypDat.EosVystup:
                        case TypDat.EosVystups:
                        case TypDat.Pozice:
                        case TypDat.Kompas:
                            // Only the nodes two levels under the first root node are searched.
                            // Each matching node adds this row's item, and when no node matches,
                            // the row adds nothing to the map.
                            foreach (TreeNodeStructure group in mapData.OwnerTreeStructure.Nodes[0].Nodes)
                            {
                                foreach (TreeNodeStructure node in group.Nodes)
                                {
                                    switch(template.Velicina)
                                    {
                                        case TypDat.Prvek:
                                        case TypDat.Pozice:
                                            // An element matches when it has an archive or current
                                            // value, its base tag type equals that of the row's
                                            // measurand type, and its number equals the row's
                                            // measurand number. The address is then copied from
                                            // the node's tag.
                                            bool elementMatches = node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && EntityFabric.PrevedNaZakladniTypZnacky(node.Tag.Typ, true, true) == EntityFabric.PrevedNaZakladniTypZnacky(template.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)node.Tag).Cislo == template.NumberMeasurand;
                                            if (elementMatches)
                                            {
                                                item.Bit_Velicina = template.Velicina;
                                                item.Bit_Stranka = template.Mod;
                                                item.AdresaDat.Update((OBJEKTCISLODATA)node.Tag);
                                                item.SetTypZdroje(node.Tag.Typ);
                                                mapData.MapaHodnot.Add(item);
                                            }
                                            break;
                                        case TypDat.Vektor:
                                        case TypDat.EosVystups:
                                            // The VisualAddress is cast to ushort before the
                                            // comparison, so only its low 16 bits count; a value
                                            // of 65541 would match a database ID of 5.
                                            bool vectorMatches = node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)node.Tag).IDVDatabazi == (ushort)template.VisualAddress;
                                            if (vectorMatches)
                                            {
                                                item.Bit_Velicina = template.Velicina;
                                                item.Bit_Stranka = template.Mod;
                                                item.AdresaDat.Adresa = template.VisualAddress;
                                                item.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                                                item.SetTypZdroje(node.Tag.Typ);
                                                mapData.MapaHodnot.Add(item);
                                            }
                                            break;
                                        case TypDat.EosVystup:
                                            // Matched by the same rule as Prvek and Pozice, but
                                            // the row's parameter ID is also stored, cast to a
                                            // byte.
                                            bool outputMatches = node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && EntityFabric.PrevedNaZakladniTypZnacky(node.Tag.Typ, true, true) == EntityFabric.PrevedNaZakladniTypZnacky(template.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)node.Tag).Cislo == template.NumberMeasurand;
                                            if (outputMatches)
                                            {
                                                item.Bit_Velicina = template.Velicina;
                                                item.Bit_Stranka = template.Mod;
                                                item.AdresaDat.Update((OBJEKTCISLODATA)node.Tag);
                                                item.IdParametruVeliciny = (byte)template.IdParameter;
                                                item.SetTypZdroje(node.Tag.Typ);
                                                mapData.MapaHodnot.Add(item);
                                            }
                                            break;
                                        case TypDat.Kompas:
                                            // Matched by the same rule as Vektor, but the row's
                                            // parameter ID is also stored, cast to a byte.
                                            bool compassMatches = node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)node.Tag).IDVDatabazi == (ushort)template.VisualAddress;
                                            if (compassMatches)
                                            {
                                                item.Bit_Velicina = template.Velicina;
                                                item.Bit_Stranka = template.Mod;
                                                item.AdresaDat.Adresa = template.VisualAddress;
                                                item.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                                                item.IdParametruVeliciny = (byte)template.IdParameter;
                                                item.SetTypZdroje(node.Tag.Typ);
                                                mapData.MapaHodnot.Add(item);
                                            }
                                            break;
                                    }
                                }
                            }
                            break;
                        // These types need no tree lookup: the row's parameter ID is used directly
                        // as the address.
                        case TypDat.Text:
                        case TypDat.Habc:
                        case TypDat.EosZvuk:
                            item.Bit_Velicina = template.Velicina;
                            item.Bit_Stranka = template.Mod;
                            item.AdresaDat.Adresa = (uint)template.IdParameter;
                            mapData.MapaHodnot.Add(item);
                            break;
                        // The address here comes from the row's Value rather than from its
                        // parameter ID.
                        case TypDat.EosVstup:
                            item.Bit_Velicina = template.Velicina;
                            item.Bit_Stranka = template.Mod;
                            item.AdresaDat.Adresa = template.Value;
                            mapData.MapaHodnot.Add(item);
                            break;
                        // Besides the address, the measurand type is stored as a byte and the
                        // row's name is copied into the item.
                        case TypDat.Parametr:
                            item.Bit_Velicina = template.Velicina;
                            item.Bit_Stranka = template.Mod;
                            item.Bit_TypPrvku = (byte)template.TypeMeasurand;
                            item.AdresaDat.Adresa = (uint)template.IdParameter;
                            item.Nazev = template.Name;
                            mapData.MapaHodnot.Add(item);
                            break;
                    }
                }
            }
            for (int gridIndex = 0; gridIndex < grids.Length; gridIndex++)
                    foreach (DataRow row in ((DataView)grids[gridIndex].ItemsSource).Table.Rows)
                    {
                        template = new TemplateHlavniMapy(row);
                        // Only mode 1 rows with a non-empty phone number are kept; other mode 1
                        // rows are dropped.
                        hasPhone = template.Mod == 1 && template.TelephoneNumber.Length > 0;
                        if (hasPhone)
                        {
                            // Each number is written into its own 17-byte buffer by
                            // EntityFabric.StringToArray.
                            phone = new byte[17];
                            EntityFabric.StringToArray(template.TelephoneNumber, phone, null);
                            mapData.TelefonniCislo.Add(phone);
                        }
                    }
            // Setting DialogResult to true lets the caller tell an OK close from any other close.
            DialogResult = true;
            Close();
        } // OnOkClick

        /// <summary>
        /// The same file name is used here as in OnExportClick.
        /// </summary>
        void OnReloadClick(object sender, RoutedEventArgs e)
        {
            int gridIndex;
            ViewModes.LookupResult result = mainWindow.ImportDataFile(TextLookup.jj(-103250843));
            // The tables are replaced only when result.Success is set. Otherwise the current entries
            // stay as they are.
            if (result.Success)
            {
                // The old rows are cleared, but each table keeps its columns, so ImportRow below
                // can copy values into them.
                for (int tableIndex = 0; tableIndex < tables.Length; tableIndex++)
                    tables[tableIndex].Rows.Clear();
                // This grid is never shown. It is only used to get a view over result.Table.
                DataGrid loadGrid = new DataGrid();

                loadGrid.ItemsSource = new DataView(result.Table);

                // Rows are read from result.Table through the view. Rows whose mode is neither 0 nor
                // 1 go into neither table.
                foreach (DataRow row in ((DataView)loadGrid.ItemsSource).Table.Rows)
                {
                    TemplateHlavniMapy template = new TemplateHlavniMapy(row);
                    byte mode = template.Mod;
                    if (mode == 0)
                        tables[0].ImportRow(row);
                    if (mode == 1)
                        tables[1].ImportRow(row);
                }
                // New views are set so that the grids show the refilled tables.
                for (gridIndex = 0; gridIndex < grids.Length; gridIndex++)
                    grids[gridIndex].ItemsSource = new DataView(tables[gridIndex]);

                mainWindow.ShowLogMessage(result.Message);
            }
        } // OnReloadClick

        /// <summary>
        /// No DialogResult is set here, so ShowDialog returns false to the caller and the map
        /// object is not changed.
        /// </summary>
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The body is empty, so running the bound command does nothing in this window.
        /// </summary>
        private void OnIgnoredCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            // Merging both tables into an empty one gives the first table's columns and its rows,
            // followed by the rows of the second table, in one export.
            DataTable merged = new DataTable();
            for (int tableIndex = 0; tableIndex < tables.Length; tableIndex++)
                merged.Merge(tables[tableIndex]);
            mainWindow.ExportTable(TextLookup.jj(-103250843), merged, TextLookup.jj(-103250867) + mainWindow.FormatDateLong(DateTime.Now));
        }

        /// <summary>
        /// The columns and their order match CreateSourceTable exactly, so ImportRow keeps every
        /// value when rows are split or reloaded.
        /// </summary>
        private void AddColumnsToTables()
        {
            for (int tableIndex = 0; tableIndex < tables.Length; tableIndex++)
            {
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103275940), TextLookup.jj(-103275606));

                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103271269), TextLookup.jj(-103275585));
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103267787), TextLookup.jj(-103275585));
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103267344), TextLookup.jj(-103275585));
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103271273), TextLookup.jj(-103275606));
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103267594), TextLookup.jj(-103275606));
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103271173), TextLookup.jj(-103275606));
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103271217), TextLookup.jj(-103275606));
                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103271211), TextLookup.jj(-103275606));

                mainWindow.AddTypedColumn(tables[tableIndex], TextLookup.jj(-103250860), TextLookup.jj(-103275585));
            }
        }

        /// <summary>
        /// Uses the same column list as AddColumnsToTables. The columns are added to the
        /// sourceTable field, which is also returned.
        /// </summary>
        private DataTable CreateSourceTable()
        {
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103275940), TextLookup.jj(-103275606));

            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103271269), TextLookup.jj(-103275585));
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103267787), TextLookup.jj(-103275585));
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103267344), TextLookup.jj(-103275585));
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103271273), TextLookup.jj(-103275606));
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103267594), TextLookup.jj(-103275606));
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103271173), TextLookup.jj(-103275606));
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103271217), TextLookup.jj(-103275606));
            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103271211), TextLookup.jj(-103275606));

            mainWindow.AddTypedColumn(sourceTable, TextLookup.jj(-103250860), TextLookup.jj(-103275585));
            return sourceTable;
        }

        void LoadSourceTable()
        {
            sourceTable = CreateSourceTable();
            // PocetPrvkuMapy and PocetTlfCisel must not exceed the lengths of MapaHodnot and
            // TelefonniCislo, or the List indexer throws.
            for (int index = 0; index < mapData.PocetPrvkuMapy; index++)
            {
                QUICKBUTTONPRVEKMAPY item = mapData.MapaHodnot[index];
                DataRow row = sourceTable.NewRow();
                // The mapper is created only for its effect on row, which it fills from the item
                // and the tree. The mapper object itself is not kept.
                new ModbusRowMapper(item, mapData.OwnerTreeNodeStructure, row);
                sourceTable.Rows.Add(row);
            }
            for (int index = 0; index < mapData.PocetTlfCisel; index++)
            {
                DataRow row = sourceTable.NewRow();
                // A phone row gets the type value 32 and the number decoded with the tree's
                // encoding. Its other columns stay at their defaults.
                row[TextLookup.jj(-103275940)] = 32;
                row[TextLookup.jj(-103250860)] = EntityFabric.GetString(mapData.TelefonniCislo[index], mainWindow.GetTreeEncoding());
                sourceTable.Rows.Add(row);
            }
        } // LoadSourceTable

        void SplitTables()
        {
            // The columns must exist before ImportRow, because ImportRow copies only values for
            // columns the target table has.
            AddColumnsToTables();
            DataGrid splitGrid = new DataGrid();
            splitGrid.ItemsSource = new DataView(sourceTable);
            foreach (DataRow row in ((DataView)splitGrid.ItemsSource).Table.Rows)
            {
                TemplateHlavniMapy template = new TemplateHlavniMapy(row);
                byte mode = template.Mod;
                if (mode == 0)
                    tables[0].ImportRow(row);
                if (mode == 1)
                    tables[1].ImportRow(row);
            }
            for (int index = 0; index < grids.Length; index++)
                grids[index].ItemsSource = new DataView(tables[index]);
        }

        /// <summary>
        /// The row is created from the selected tab's table and gets that tab's default type and a
        /// default text. It is not added to any table here.
        /// </summary>
        private DataRow CreateNewRow()
        {
            DataRow newRow = tables[SelectedTab()].NewRow();
            newRow[TextLookup.jj(-103275940)] = DefaultTypeForTab();
            newRow[TextLookup.jj(-103250860)] = TextLookup.jj(-103250502);
            return newRow;
        }

        private int SelectedTab()
        {
            return mainWindow.GetSelectedTabIndex(tabControl);
        }

        /// <summary>
        /// The first tab gives 0, the second gives 32, and any other index is returned as it is;
        /// for example, tab 3 gives 3.
        /// </summary>
        private int DefaultTypeForTab()
        {
            int tab = SelectedTab();
            if (tab == 0)
                return 0;
            if (tab == 1)
                return 32;
            return tab;
        }

        private void AddRowViaEditor()
        {
            // The editor gets tabControl.SelectedIndex directly instead of going through
            // SelectedTab.
            ValueEditorWindow editor = new ValueEditorWindow(mainWindow, tabControl.SelectedIndex, mapData);
            // A row is added only when the editor closes with a true result. Cancelling adds
            // nothing.
            if (editor.ShowDialog() == true)
            {
                DataRow newRow = CreateNewRow();
                ModbusRowMapper mapper = new ModbusRowMapper(editor.Helper, mapData.OwnerTreeNodeStructure, newRow);
                // The mapper's display text replaces the default text that CreateNewRow set.
                newRow[TextLookup.jj(-103250860)] = mapper.PrimaryValues.DisplayText;
                ((DataView)grids[SelectedTab()].ItemsSource).Table.Rows.Add(newRow);
            }
        }

        void OnGridButtonClick(object sender, RoutedEventArgs e)
        {
            int tab = SelectedTab();
            // On the first tab, new rows come from the editor dialog. On other tabs, a default row
            // is added straight away for editing in the grid.
            if (sender == firstAddButton || sender == secondAddButton) // Add
            {
                if (tab == 0)
                    AddRowViaEditor();
                else
                {
                    DataRow newRow = CreateNewRow();
                    ((DataView)grids[tab].ItemsSource).Table.Rows.Add(newRow);
                }
                // This scroll runs even when the editor was cancelled and nothing was added.
                mainWindow.ScrollGridToEnd(grids[tab], 1);
            }
            // Remove acts only when the table has rows and a row is selected. It deletes the
            // selected row.
            if (sender == firstRemoveButton || sender == secondRemoveButton) // Remove
                if (((DataView)grids[tab].ItemsSource).Table.Rows.Count > 0 && grids[tab].SelectedItem is DataRowView)
                {
                    ((DataView)grids[tab].ItemsSource).Table.Rows.Remove(((DataRowView)grids[tab].SelectedItem).Row);
                    // The last row is selected after a removal; when the table is now empty, the
                    // index becomes -1 and nothing is selected.
                    grids[tab].SelectedIndex = grids[tab].Items.Count - 1;
                }
            // The button states are refreshed after every click, whether or not anything changed.
            mainWindow.UpdateGridButtons(grids, tab, addButtons, removeButtons);
        }

        /// <summary>
        /// Keeps the add and remove buttons in step with the selection in the grid of the current
        /// tab.
        /// </summary>
        void OnGridSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(grids, SelectedTab(), addButtons, removeButtons);
        }
    }
}
