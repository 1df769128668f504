/*
 * Lets the user edit a map-data object's entries and telephone numbers in two grids, one per tab.
 * The constructor turns `MapaHodnot` entries and `TelefonniCislo` numbers into rows of one source
 * table. It then splits those rows by `Mod` into two page tables, each shown through a `DataView`
 * in its grid. The add, remove, reload and merge handlers change or save those tables. `OnOkClick`
 * rebuilds both lists on `mapData` from the grid rows, resolving measurand references through the
 * owner tree, and closes the window with a true dialog result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Compass._Mapy;
using RowBinder = ModbusRowMapper;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;


namespace App.Resources
{
    /// <summary>
    /// Interakční logika pro MappingWindow.xaml
    /// </summary>
    public sealed partial class MappingWindow : Window
    {
        /// <summary>
        /// Supplies shared helpers used throughout: window setup, column creation, tab index, grid
        /// button state, scrolling, file load and save.
        /// </summary>
        MainWindow mainWindow;
        SMSTXTMAPADATA mapData;
        /// <summary>
        /// Holds every row built from `mapData` before `SplitRowsByPage` copies them into the two
        /// page tables.
        /// </summary>
        DataTable sourceTable = new DataTable();
        /// <summary>
        /// The four arrays are parallel: index 0 belongs to the first tab and index 1 to the
        /// second, matching `GetCurrentTabIndex`.
        /// </summary>
        DataGrid[] grids = new DataGrid[2];
        DataTable[] tables = new DataTable[2];
        Button[] addButtons = new Button[2];
        Button[] removeButtons = new Button[2];

        public MappingWindow(MainWindow owner, ref SMSTXTMAPADATA data)
        {
            InitializeComponent();
            // The arrays must be filled and `mapData` assigned before `FillSourceTable` reads
            // `mapData`, and before `SplitRowsByPage` writes `ItemsSource` on both grids.
            this.mainWindow = owner; this.mainWindow.ConfigureWindow((Window)(this)); this.grids[0] = FirstGrid; this.grids[1] = SecondGrid; this.tables[0] = new DataTable(); this.tables[1] = new DataTable(); this.addButtons[0] = FirstAddButton; this.addButtons[1] = SecondAddButton; this.removeButtons[0] = FirstRemoveButton; this.removeButtons[1] = SecondRemoveButton; this.mapData = data; this.FillSourceTable(); this.SplitRowsByPage(); 

            // Runs after both grids have sources, so the button state reflects the rows just
            // loaded for the selected tab.
            this.mainWindow.UpdateGridButtons(this.grids, this.GetCurrentTabIndex(), this.addButtons, this.removeButtons);


        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            QUICKBUTTONPRVEKMAPY item; TemplateHlavniMapy template; bool isValuePage; TypDat dataType;
            // Both lists are replaced, not cleared in place, so any entry not rebuilt from a grid
            // row below is dropped from `mapData`.
            this.mapData.MapaHodnot = new List<QUICKBUTTONPRVEKMAPY>();
            this.mapData.TelefonniCislo = new List<byte[]>();

            // Reads each grid back through its `ItemsSource` cast to `DataView`; that holds
            // because `SplitRowsByPage` and `OnReloadClick` always assign a `DataView`.
            for (var i = 0; i < this.grids.Length; i++)
            {

                foreach (DataRow row in ((DataView)(this.grids[i].ItemsSource)).Table.Rows)
                {
                    // Only rows whose `Mod` is 0 become map entries here; `Mod` 1 rows are handled
                    // by the telephone pass below. A fresh item is created for every row that
                    // passes this check.
                    template = new TemplateHlavniMapy(row); isValuePage = template.Mod == 0; if (!isValuePage) { continue; } item = new QUICKBUTTONPRVEKMAPY((OBJEKTDATA)(this.mapData)); dataType = template.Velicina;
                    switch (dataType)
                    {
                        // A row whose `Velicina` is not listed in this switch adds nothing.
                        default: continue;
                        case TypDat.JeAnalogOrDiskretKonstanta:
                        case TypDat.JeInterniVelicina:
                        case TypDat.JeKonstantaFloat:
                        case TypDat.JeInterniVelicinaFloat:
                        case TypDat.JeKonstanta:
                        case TypDat.JeExterniVelicina:
                            // Searches every child of every child of the first root node, so only
                            // that depth of the owner tree is matched.
                            foreach (TreeNodeStructure group in ((OBJEKTDATA)(this.mapData)).OwnerTreeStructure.Nodes[0].Nodes)
                            {
                                foreach (TreeNodeStructure node in group.Nodes)
                                {
                                    // If no node matches, the row adds no entry. If several nodes
                                    // match, the same item object is updated and added once per
                                    // match.
                                    switch (template.Velicina)
                                    {
                                        case TypDat.JeAnalogOrDiskretKonstanta:
                                        // Matches on archive-or-instant flag, base tag type and
                                        // number together, then copies the address from the
                                        // matched node.
                                        case TypDat.JeKonstanta: if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && PrevedNaZakladniTypZnacky(node.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(template.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)(node.Tag)).Cislo == template.NumberMeasurand) { item.Bit_Velicina = template.Velicina; item.Bit_Stranka = template.Mod; item.AdresaDat.Update((OBJEKTCISLODATA)(node.Tag)); item.SetTypZdroje(node.Tag.Typ); this.mapData.MapaHodnot.Add(item); } break;
                                        case TypDat.JeInterniVelicina:
                                        // `VisualAddress` is compared after a cast to `ushort`, so
                                        // only its low 16 bits count: 65537 compares equal to an
                                        // `IDVDatabazi` of 1.
                                        case TypDat.JeExterniVelicina: if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)(node.Tag)).IDVDatabazi == (ushort)template.VisualAddress) { item.Bit_Velicina = template.Velicina; item.Bit_Stranka = template.Mod; item.AdresaDat.Adresa = template.VisualAddress; item.AdresaDat.IdVDatabaziDoOBJEKTDATA(); item.SetTypZdroje(node.Tag.Typ); this.mapData.MapaHodnot.Add(item); } break;
                                        // Same match as the integer constant case, but also stores
                                        // `IdParameter` cast to `byte`, so values outside 0–255
                                        // are not kept unchanged.
                                        case TypDat.JeKonstantaFloat: if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && PrevedNaZakladniTypZnacky(node.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(template.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)(node.Tag)).Cislo == template.NumberMeasurand) { item.Bit_Velicina = template.Velicina; item.Bit_Stranka = template.Mod; item.AdresaDat.Update((OBJEKTCISLODATA)(node.Tag)); item.IdParametruVeliciny = (byte)((template.IdParameter)); item.SetTypZdroje(node.Tag.Typ); this.mapData.MapaHodnot.Add(item); } break;
                                        // Same as the internal-quantity case plus the `byte`-cast
                                        // `IdParameter`.
                                        case TypDat.JeInterniVelicinaFloat: if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)(node.Tag)).IDVDatabazi == (ushort)template.VisualAddress) { item.Bit_Velicina = template.Velicina; item.Bit_Stranka = template.Mod; item.AdresaDat.Adresa = template.VisualAddress; item.AdresaDat.IdVDatabaziDoOBJEKTDATA(); item.IdParametruVeliciny = (byte)((template.IdParameter)); item.SetTypZdroje(node.Tag.Typ); this.mapData.MapaHodnot.Add(item); } break;
                                    }
                                }
                            }
                            // Ends the row after the tree search, whether or not anything matched.
                            continue;
                        case TypDat.JeKindDat:
                        case TypDat.JeKindCisla:
                        case TypDat.JeMask16:
                            // These types need no tree lookup; `IdParameter` is stored directly as
                            // the address.
                            item.Bit_Velicina = template.Velicina; item.Bit_Stranka = template.Mod; item.AdresaDat.Adresa = (uint)template.IdParameter; this.mapData.MapaHodnot.Add(item); continue;
                        case TypDat.JeAkce:
                            // For this type the address comes from the row's `Value` instead of
                            // `IdParameter`.
                            item.Bit_Velicina = template.Velicina; item.Bit_Stranka = template.Mod; item.AdresaDat.Adresa = template.Value; this.mapData.MapaHodnot.Add(item); continue;
                        case TypDat.JeCasovaZmena:
                            // Besides the address, this type keeps `TypeMeasurand` as a byte in
                            // `Bit_TypPrvku` and keeps the row's name.
                            item.Bit_Velicina = template.Velicina; item.Bit_Stranka = template.Mod; item.Bit_TypPrvku = (byte)(template.TypeMeasurand); item.AdresaDat.Adresa = (uint)template.IdParameter; item.Nazev = template.Name; this.mapData.MapaHodnot.Add(item); continue;
                    }
                }
            }
            // Second pass over both grids: a row with `Mod` 1 and a non-empty `TelephoneNumber`
            // becomes a fixed 17-byte array; an empty number is skipped.
            for (var i = 0; i < grids.Length; i++)
            {
                foreach (DataRow row in ((DataView)(this.grids[i].ItemsSource)).Table.Rows)
                { TemplateHlavniMapy hm = new TemplateHlavniMapy(row);
                    if (hm.Mod == 1 && hm.TelephoneNumber.Length > 0)
                    { byte[] adrs = new byte[17]; EntityFabric.StringToArray(hm.TelephoneNumber, adrs, (Encoding)null); this.mapData.TelefonniCislo.Add(adrs); } }
            }
            // The caller sees a true dialog result only on this path; closing any other way leaves
            // it unset.
            this.DialogResult = true; this.Close();
        }

        /// <summary>
        /// Empty command handler; executing the bound command does nothing here.
        /// </summary>
        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes without touching `mapData`, so edits made in the grids are discarded.
        /// </summary>
        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Gives both page tables the same ten columns, in the same order, as `CreateSourceTable`.
        /// `ImportRow` copies values by column name, so these must match the source schema.
        /// </summary>
        private void AddColumnsToTables()
        {
            for (var i = 0; i < this.tables.Length; i++)
            {
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752795538), ResourceLookup.jl(1752795552));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752806736), ResourceLookup.jl(1752795571));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752816705), ResourceLookup.jl(1752795571));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752816724), ResourceLookup.jl(1752795571));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752806756), ResourceLookup.jl(1752795552));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752816751), ResourceLookup.jl(1752795552));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752806768), ResourceLookup.jl(1752795552));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752806684), ResourceLookup.jl(1752795552));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752806698), ResourceLookup.jl(1752795552));
                this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752746416), ResourceLookup.jl(1752795571));
            }
        }

        /// <summary>
        /// Adds the columns to the `sourceTable` field itself and returns that same instance rather
        /// than a new table.
        /// </summary>
        private DataTable CreateSourceTable()
        {
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752795538), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752806736), ResourceLookup.jl(1752795571));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752816705), ResourceLookup.jl(1752795571));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752816724), ResourceLookup.jl(1752795571));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752806756), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752816751), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752806768), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752806684), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752806698), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.sourceTable, ResourceLookup.jl(1752746416), ResourceLookup.jl(1752795571));
            DataTable table = this.sourceTable; return table;
        }

        /// <summary>
        /// Builds one row per map entry and one per telephone number. `PocetPrvkuMapy` and
        /// `PocetTlfCisel` must not exceed the list counts, or the indexing throws.
        /// </summary>
        private void FillSourceTable()
        {
            sourceTable = this.CreateSourceTable();
            for (var i = 0; i < this.mapData.PocetPrvkuMapy; i++)
            {
                var hd = this.mapData.MapaHodnot[i];
                var xn = this.sourceTable.NewRow();
                // `RowBinder` fills row `xn` in its constructor; the binder object itself is not
                // kept.
                new RowBinder((OBJEKTDATA)hd, ((OBJEKTDATA)(this.mapData)).OwnerTreeNodeStructure, xn);
                this.sourceTable.Rows.Add(xn);
            }
            for (var i = 0; i < this.mapData.PocetTlfCisel; i++)
            {
                DataRow xn = this.sourceTable.NewRow();
                // Telephone rows get 32 in their first column and the decoded number in the last,
                // using the main window's encoding.
                xn[ResourceLookup.jl(1752795538)] = 32;
                xn[ResourceLookup.jl(1752746416)] = EntityFabric.GetString(this.mapData.TelefonniCislo[i], this.mainWindow.GetEncoding());
                this.sourceTable.Rows.Add(xn);
            }
        }
        /// <summary>
        /// Rows whose `Mod` is 0 go to the first table and those with 1 to the second; any other
        /// value is dropped. The temporary `DataGrid` only wraps the source table in a view and is
        /// never shown.
        /// </summary>
        private void SplitRowsByPage()
        {
            this.AddColumnsToTables();
            DataGrid dg = new DataGrid();
            dg.ItemsSource = new DataView(sourceTable);
            foreach (DataRow row in ((DataView)(dg.ItemsSource)).Table.Rows)
            {
                byte le = new TemplateHlavniMapy(row).Mod;
                switch (le)
                {
                    case 0:
                        this.tables[0].ImportRow(row);
                        break;
                    case 1:
                        this.tables[1].ImportRow(row);
                        break;
                }
            }
            for (int i = 0; i < this.grids.Length; i++)
            {
                // Each grid gets a new view over its page table, which the other handlers later
                // cast back to `DataView`.
                this.grids[i].ItemsSource = new DataView(this.tables[i]);
            }
        }
        
        private DataRow CreateNewRow()
        {
            // Creates a row with the current tab's schema but does not add it. The first column is
            // set from `GetPageForCurrentTab` and the last column to a fixed default text.
            DataRow row = this.tables[this.GetCurrentTabIndex()].NewRow(); row[ResourceLookup.jl(1752795538)] = this.GetPageForCurrentTab(); row[ResourceLookup.jl(1752746416)] = ResourceLookup.jl(1752746590); DataRow result = row; return result; }
        private int GetCurrentTabIndex()
        {
            int tabIndex = this.mainWindow.GetSelectedTabIndex(this.MainTabControl);

            return tabIndex;
        }

        /// <summary>
        /// Maps tab 0 to 0 and tab 1 to 32; any other index is returned unchanged, so tab 3 gives
        /// 3.
        /// </summary>
        private int GetPageForCurrentTab()
        {
            int tabIndex = this.GetCurrentTabIndex();
            int page;

            switch (tabIndex)
            {
                case 0:
                    page = 0;
                    break;
                case 1:
                    page = 32;
                    break;
                default:
                    page = tabIndex;
                    break;
            }

            return page;
        }

        /// <summary>
        /// On confirmation, builds the row from the dialog's `kcs` through `RowBinder`. It then
        /// replaces the last column with the binder's caption and appends the row to the current
        /// tab's table.
        /// </summary>
        private void AddRowWithEditor()
        {
            var confirmed = true as bool?;
            // Passes `SelectedIndex` read directly from the tab control, not through
            // `GetCurrentTabIndex`.
            var dialog = new RowEditorDialog(this.mainWindow, this.MainTabControl.SelectedIndex, this.mapData);
            if (dialog.ShowDialog() == confirmed)
            {
                var row = this.CreateNewRow(); var binder = new RowBinder(dialog.kcs, ((OBJEKTDATA)(this.mapData)).OwnerTreeNodeStructure, row);
                row[ResourceLookup.jl(1752746416)] = binder.PrimaryValues.Caption;
                ((DataView)(this.grids[this.GetCurrentTabIndex()].ItemsSource)).Table.Rows.Add(row);
            }
        }

        private void OnAddRemoveClick(object sender, RoutedEventArgs e)
        {
            int tabIndex = this.GetCurrentTabIndex();
            // One handler serves all four buttons and tells add from remove by comparing `sender`.
            var isAdd = sender == this.FirstAddButton || sender == this.SecondAddButton;
            if (isAdd)
            {
                // The first tab adds through the editor dialog; the second appends a default row
                // with no dialog.
                if (tabIndex == 0)
                {
                    this.AddRowWithEditor();
                }
                else
                {
                    DataRow row = this.CreateNewRow();
                    ((DataView)(this.grids[tabIndex].ItemsSource)).Table.Rows.Add(row);
                }
                // Scrolls the grid after the add, even when the editor was cancelled.
                this.mainWindow.ScrollGridToEdge((this.grids[tabIndex]), 1);
            }
            var isRemove = sender == this.FirstRemoveButton || sender == this.SecondRemoveButton;
            if (isRemove)
            {
                // With rows present, `SelectedItem` must be a `DataRowView`; otherwise the cast or
                // removal fails.
                var hasRows = ((DataView)(this.grids[tabIndex].ItemsSource)).Table.Rows.Count > 0;
                if (hasRows)
                {
                    ((DataView)(this.grids[tabIndex].ItemsSource)).Table.Rows.Remove(((DataRowView)this.grids[tabIndex].SelectedItem).Row);
                    // After removal, selects the last remaining item; with none left this sets
                    // index -1.
                    this.grids[tabIndex].SelectedIndex = this.grids[tabIndex].Items.Count - 1;
                }
            }
            // Refreshes button state after either action, as the row count may have changed.
            this.mainWindow.UpdateGridButtons(this.grids, tabIndex, this.addButtons, this.removeButtons);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the add and remove buttons in step with the grid selection.
            this.mainWindow.UpdateGridButtons(this.grids, this.GetCurrentTabIndex(), this.addButtons, this.removeButtons);
        }

        private void OnReloadClick(object sender, RoutedEventArgs e)
        {
            // On failure nothing is cleared and no message is shown, so the current rows stay.
            ConfigTables.TableResult result = this.mainWindow.LoadTableFromFile(ResourceLookup.jl(1752746375));
            if (result.Success)
            {
                for (int i = 0; i < this.tables.Length; i++)
                {
                    // Both tables are emptied before the split, so the loaded file fully replaces
                    // their rows rather than adding to them.
                    this.tables[i].Rows.Clear();
                }
                DataGrid dg = new DataGrid();
                dg.ItemsSource = new DataView(result.Table);
                // Same `Mod`-based split as `SplitRowsByPage`; rows with other values are dropped.
                foreach (DataRow row in ((DataView)(dg.ItemsSource)).Table.Rows)
                {
                    byte le = new TemplateHlavniMapy(row).Mod;
                    switch (le)
                    {
                        case 0:
                            this.tables[0].ImportRow(row);
                            break;
                        case 1:
                            this.tables[1].ImportRow(row);
                            break;
                    }
                }
                for (int i = 0; i < this.grids.Length; i++)
                {
                    // New views are assigned so the grids show the reloaded tables.
                    this.grids[i].ItemsSource = new DataView(this.tables[i]);
                }
                this.mainWindow.ShowStatusMessage(result.Message);
            }
        }

        private void OnMergeClick(object sender, RoutedEventArgs e)
        {
            // Merging into an empty table adopts the page tables' columns, so the saved table has
            // both pages' rows in one schema.
            DataTable merged = new DataTable();
            for (int i = 0; i < this.tables.Length; i++)
            {
                merged.Merge(this.tables[i]);
            }
            // Saves under a fixed prefix followed by the current time as formatted by the main
            // window.
            this.mainWindow.SaveTableToFile(ResourceLookup.jl(1752746375), merged, ResourceLookup.jl(1752746415) + this.mainWindow.FormatTimestamp(DateTime.Now));
        }
    }
}
