/*
 * Shows a call map in a dialog and lets the user edit it across five tabs, one per element type,
 * where tab n holds rows of type n * 32. The constructor copies the map's entries into one flat
 * table, splits it into five per-tab tables and binds each tab's grid to a view of its table. Add
 * and remove buttons change the current tab's table, CSV export and import go through the main
 * window, and OK rebuilds the map's entry list from the five tables. Every array field is indexed
 * by tab, so index i of each belongs to the same tab.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Compass._Mapy;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class MARModemMapaVOLANISW : Window
    {
        private MainWindow head;
        private VOLANIMAPADATA pole;

        /// <summary>
        /// Flat table holding every map entry before the split into tabs; once the tabs are filled,
        /// only export, import and OK touch the per-tab tables.
        /// </summary>
        DataTable dt = new DataTable();
        DataGrid[] dgs = new DataGrid[5];
        DataTable[] dts = new DataTable[5];
        Button[] up = new Button[5];
        Button[] down = new Button[5];

        //Volání
        public MARModemMapaVOLANISW(MainWindow k, ref VOLANIMAPADATA q)
        {
            InitializeComponent();

            head = k;
            head.ConfigureWindow(this);

            // Fill the per-tab arrays before loading, because the loading step and the button
            // refresh index into them by tab.
            dgs[0] = Group1Grid; dgs[1] = Group2Grid; dgs[2] = Group3Grid; dgs[3] = Group4Grid; dgs[4] = Group5Grid;
            dts[0] = new DataTable(); dts[1] = new DataTable(); dts[2] = new DataTable(); dts[3] = new DataTable(); dts[4] = new DataTable();
            up[0] = Group1AddButton; up[1] = Group2AddButton; up[2] = Group3AddButton; up[3] = Group4AddButton; up[4] = Group5AddButton;
            down[0] = Group1RemoveButton; down[1] = Group2RemoveButton; down[2] = Group3RemoveButton; down[3] = Group4RemoveButton; down[4] = Group5RemoveButton;

            pole = q;
            LoadDataToDatatable(pole);

            LoadDataCurrentDataTable();

            // Sets the add and remove buttons for the tab selected when the dialog opens.
            head.UpdateGridButtons(dgs, switchModemIdx(), up, down);
        }

        private void OnOKClick(object sender, RoutedEventArgs e)
        {
            // Replaces the entry list instead of editing it, so rows removed in the grids drop out
            // of the map; entries are added tab by tab, from tab 0 to tab 4.
            pole.MapaHodnot = new List<VOLANIPRVEKMAPY>();
            for (int i = 0; i < dgs.Length; ++i)
            {
                // Reads through each grid's view back to its table, so rows are taken in table
                // order, not in the grid's sort order.
                foreach (DataRow dr in ((DataView)dgs[i].ItemsSource).Table.Rows)
                {
                    TemplateHlavniMapy DataGridRow = new TemplateHlavniMapy(dr);
                    VOLANIPRVEKMAPY MapaRadek = new VOLANIPRVEKMAPY();
                    MapaRadek.TypPrvku = (byte)DataGridRow.IdGroup;
                    MapaRadek.Bit_Kanal = (KOMUNIKACNIKANAL)DataGridRow.Channel;
                    MapaRadek.Bit_Modem = (KANALMODEM)DataGridRow.Modem;
                    MapaRadek.KomunikacniKontakt = DataGridRow.Contact;
                    pole.MapaHodnot.Add(MapaRadek);
                }
            }

            this.DialogResult = true;
            this.Close();
        }

        //Export tabulky
        private void LoadReportButton_Click(object sender, RoutedEventArgs e)
        {
            // Merge into an empty table also copies the columns, so the export gets the same four
            // columns as the tab tables, with tab 0's rows first.
            DataTable mergedTable = new DataTable();

            for (int i = 0; i < dts.Length; ++i)
            {
                mergedTable.Merge(dts[i]);
            }

            head.SaveTableToFile("CSVC_EXPORTUJMAPUVOLANI", mergedTable, "CSVCSV_FILENAME_MAP" + head.FormatTimestamp(DateTime.Now));
        }

        //Načtení tabulky ze souboru
        private void ReloadTable(object sender, RoutedEventArgs e)
        {
            ConfigTables.TableResult result = head.LoadTableFromFile("CSVC_EXPORTUJMAPUVOLANI");
            // On a failed load the tabs keep their current rows.
            if (!result.Success)
            {
                return;
            }

            foreach (DataTable table in dts)
            {
                // Clears every tab before importing, so a load replaces the data instead of adding
                // to it.
                table.Rows.Clear();
            }

            for (int i = 0; i < dts.Length; ++i)
            {
                // Loaded rows are sorted into tabs by element type, the same rule used when the
                // dialog opens.
                foreach (DataRow row in result.Table.Select("TypPrvku IN (" + i * 32 + ")"))
                {
                    dts[i].ImportRow(row);
                }
            }

            for (int i = 0; i < dgs.Length; ++i)
            {
                // Grids get new views so they show the refilled tables.
                dgs[i].ItemsSource = new DataView(dts[i]);
            }

            head.ShowStatusMessage(result.Message);
        }

        private void OnCommandIgnored(object sender, ExecutedRoutedEventArgs e)
        {
        }

        //Exit tlačítko
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        //Vytvoření sloupců a výběrů pro tabulky jednotlivých záložek
        private void InitComboColumns()
        {
            // Each tab table gets the same four columns as the flat table; these must exist before
            // rows are imported, since ImportRow only copies values into columns the target
            // already has.
            foreach (DataTable table in dts)
            {
                head.AddColumn(table, "TypPrvku", "COLUMN_TYPE_NUMBER");
                head.AddColumn(table, "Bit_Kanal", "COLUMN_TYPE_NUMBER");
                head.AddColumn(table, "Bit_Modem", "COLUMN_TYPE_NUMBER");
                head.AddColumn(table, "KomunikacniKontakt", "COLUMN_TYPE_TEXT");
            }

            List<MyClassComboItem> typeItems = new List<MyClassComboItem>();
            // One type option per text in the constant array, each built with its array index as
            // the number passed last.
            for (int i = 0; i < Constants.TxtPoleTypModemuMapaVolani.Length; ++i)
            {
                typeItems.Add(new MyClassComboItem(Constants.TxtPoleTypModemuMapaVolani[i], null, i));
            }

            DataGridComboBoxColumn[] typeColumns = { Group1ComboColumn1, Group2ComboColumn1, Group3ComboColumn1, Group4ComboColumn1, Group5ComboColumn1 };
            foreach (DataGridComboBoxColumn column in typeColumns)
            {
                // All five type columns use the binding of the first tab's type column, so they
                // all bind the same row field.
                column.SelectedValueBinding = Group1Column2.Binding;
                column.DisplayMemberPath = "Name";
                column.SelectedValuePath = "Value";
                column.ItemsSource = typeItems;
            }

            List<MyClassComboItem> modemItems = new List<MyClassComboItem>();
            // Three modem options with numbers 0, 1 and 2; the first uses a constant text, and the
            // other two pair the localized modem label with its number.
            modemItems.Add(new MyClassComboItem(Constants.TxtPoleTypModemu[0], null, 0));
            modemItems.Add(new MyClassComboItem(null, ResourceString.GetString("CSVC_TABLEQ_COLUMN_MARMODEM_MODEM") + " 1", 1));
            modemItems.Add(new MyClassComboItem(null, ResourceString.GetString("CSVC_TABLEQ_COLUMN_MARMODEM_MODEM") + " 2", 2));

            DataGridComboBoxColumn[] modemColumns = { Group1ComboColumn2, Group2ComboColumn2, Group3ComboColumn2, Group4ComboColumn2, Group5ComboColumn2 };
            foreach (DataGridComboBoxColumn column in modemColumns)
            {
                column.SelectedValueBinding = Group1Column3.Binding;
                column.DisplayMemberPath = "Name";
                column.SelectedValuePath = "Value";
                column.ItemsSource = modemItems;
            }
        }

        //Vytvoření sloupců tabulky
        private void TypPrvku()
        {
            // Adds the columns to the flat table; it runs once, on the constructor's load path.
            head.AddColumn(dt, "TypPrvku", "COLUMN_TYPE_NUMBER");
            head.AddColumn(dt, "Bit_Kanal", "COLUMN_TYPE_NUMBER");
            head.AddColumn(dt, "Bit_Modem", "COLUMN_TYPE_NUMBER");
            head.AddColumn(dt, "KomunikacniKontakt", "COLUMN_TYPE_TEXT");
        }

        //Tabulka se sloupci mapy
        private DataTable LoadDataTableFromList()
        {
            TypPrvku();
            return dt;
        }

        //Zkopírování dat z mapy do tabulky
        private void LoadDataToDatatable(VOLANIMAPADATA k)
        {
            dt = LoadDataTableFromList();
            // Copies only the first PocetPrvkuMapy entries, so MapaHodnot must hold at least that
            // many; enum fields are stored as int to match the number columns.
            for (int i = 0; i < k.PocetPrvkuMapy; ++i)
            {
                DataRow Row = dt.NewRow();
                Row["TypPrvku"] = k.MapaHodnot[i].TypPrvku;
                Row["Bit_Kanal"] = (int)k.MapaHodnot[i].Bit_Kanal;
                Row["Bit_Modem"] = (int)k.MapaHodnot[i].Bit_Modem;
                Row["KomunikacniKontakt"] = k.MapaHodnot[i].KomunikacniKontakt;
                dt.Rows.Add(Row);
            }
        }

        //Načtení dat z datatabulky do datatabulek pro jednotlivé boxy
        private void LoadDataCurrentDataTable()
        {
            // Builds the tab tables' columns and the combo options first, because the imports
            // below need the columns to exist.
            InitComboColumns();

            // Row split rule: a row with element type n * 32 goes to tab n, the type a new row of
            // that tab gets, so only types 0 to 128 reach a table, and OK rebuilds the map from
            // these tables alone.
            DataRow[] FilterRows = dt.Select("TypPrvku IN (0)");
            for (int i = 0; i < FilterRows.Length; ++i)
            {
                dts[0].ImportRow(FilterRows[i]);
            }

            FilterRows = dt.Select("TypPrvku IN (32)");
            for (int i = 0; i < FilterRows.Length; ++i)
            {
                dts[1].ImportRow(FilterRows[i]);
            }

            FilterRows = dt.Select("TypPrvku IN (64)");
            for (int i = 0; i < FilterRows.Length; ++i)
            {
                dts[2].ImportRow(FilterRows[i]);
            }

            FilterRows = dt.Select("TypPrvku IN (96)");
            for (int i = 0; i < FilterRows.Length; ++i)
            {
                dts[3].ImportRow(FilterRows[i]);
            }

            FilterRows = dt.Select("TypPrvku IN (128)");
            for (int i = 0; i < FilterRows.Length; ++i)
            {
                dts[4].ImportRow(FilterRows[i]);
            }

            // Each grid is bound after all five tables are filled.
            for (int i = 0; i < dgs.Length; ++i)
            {
                dgs[i].ItemsSource = new DataView(dts[i]);
            }
        }

        //Tvorba nového datového pole
        private DataRow CreateNewDataRecord()
        {
            // The row takes its schema from the current tab's table but is not added here; AddItem
            // adds it.
            DataRow row1 = dts[switchModemIdx()].NewRow();

            // The element type comes from the tab, so a row added on tab 2 gets type 64 and lands
            // in the same tab again when the dialog is reopened.
            row1["TypPrvku"] = consDepTypPrvkuNaRadek();
            row1["Bit_Kanal"] = 0;
            row1["Bit_Modem"] = 0;
            row1["KomunikacniKontakt"] = 0;

            return row1;
        }

        //TabItemu 
        private int switchModemIdx()
        {
            int ModemIdx = head.GetSelectedTabIndex(mapTabs);
            return ModemIdx;
        }

        private int consDepTypPrvkuNaRadek()
        {
            int ModemIdx = switchModemIdx();

            // Maps tab index to element type as index * 32, for example tab 3 gives 96; an index
            // outside 0 to 4 has no case and comes back unchanged.
            switch (ModemIdx)
            {
                case 0:
                    {
                        ModemIdx = 0;
                        break;
                    }

                case 1:
                    {
                        ModemIdx = 32;
                        break;
                    }

                case 2:
                    {
                        ModemIdx = 64;
                        break;
                    }

                case 3:
                    {
                        ModemIdx = 96;
                        break;
                    }

                case 4:
                    {
                        ModemIdx = 128;
                        break;
                    }

            }

            return ModemIdx;
        }

        //Přidání dat
        private void AddItem(object sender, RoutedEventArgs e)
        {
            // Add and remove buttons share this handler, and both act on the tab selected at the
            // time of the click.
            int IDmodem = switchModemIdx();
            if (sender == Group1AddButton || sender == Group2AddButton || sender == Group3AddButton || sender == Group4AddButton || sender == Group5AddButton)
            {
                // Each tab holds at most five rows; a sixth add shows a status message instead.
                if (((DataView)dgs[IDmodem].ItemsSource).Table.Rows.Count < 5)
                {
                    DataRow datarecord = CreateNewDataRecord();
                    ((DataView)dgs[IDmodem].ItemsSource).Table.Rows.Add(datarecord);
                    head.ScrollGridToEdge(dgs[IDmodem], 1);
                }
                else
                {
                    head.ShowStatusMessage(Strings.LocalizedText207());
                }
            }

            //Odebrání prvku
            if (sender == Group1RemoveButton || sender == Group2RemoveButton || sender == Group3RemoveButton || sender == Group4RemoveButton || sender == Group5RemoveButton)
            {
                if (((DataView)dgs[IDmodem].ItemsSource).Table.Rows.Count > 0)
                {
                    ((DataView)dgs[IDmodem].ItemsSource).Table.Rows.Remove(((DataRowView)dgs[IDmodem].SelectedItem).Row);
                    // After a removal the selection moves to the last row of the grid.
                    dgs[IDmodem].SelectedIndex = dgs[IDmodem].Items.Count - 1;
                }
            }

            // Refreshes the buttons after either action, so they follow the new row count.
            head.UpdateGridButtons(dgs, IDmodem, up, down);
        }

        private void GetSelectTab(object sender, SelectionChangedEventArgs e)
        {
            //Přepnutí na zobrazení jednotlivých bodů
            head.UpdateGridButtons(dgs, switchModemIdx(), up, down);
        }

        //Změna výběru v tabulce
        private void GetExit(object sender, SelectionChangedEventArgs e)
        {
            // Refreshes the buttons again whenever the grid's row selection changes.
            head.UpdateGridButtons(dgs, switchModemIdx(), up, down);
        }
    }
}
