/*
 * Provides an editor dialog that splits the owner's SMS/map parameter record into six editable
 * grids, one per tab, and writes the edited rows back into that record on save. LoadParams
 * flattens the record into paramTable, FillProfileTables copies those rows into one DataTable per
 * tab through the MAPSMSPROFIL0–5 filters, and each grid is bound to a DataView over its table.
 * The grids, tables, add buttons and remove buttons are parallel arrays indexed by the selected
 * tab, so every handler works on the tab that GetSelectedTab reports. Save rebuilds the Profil SMS
 * slots and the TableFrameObject entries from all grid rows, and Export/Load round-trip the merged
 * tables through a file. Column setup, file access, status messages and button state are all
 * delegated to the owning MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Data;
using Telves.Comms.Win;
using Action = System.Action;
using Compass._Mapy;
namespace App.Resources
{
    public sealed partial class ProfileEditorWindow : Window
    {
        /// <summary>
        /// Owning window; it supplies table columns, file load/save, status messages, tab index
        /// lookup and add/remove button state for this dialog.
        /// </summary>
        MainWindow mainWindow;

        /// <summary>
        /// Flat table built from mapData, one row per profile SMS slot or table-frame object; it is
        /// only read again by FillProfileTables.
        /// </summary>
        System.Data.DataTable paramTable = new System.Data.DataTable();
        /// <summary>
        /// The four six-element arrays are aligned by tab index: grid i shows profileTables[i] and
        /// uses addButtons[i] and removeButtons[i].
        /// </summary>
        System.Windows.Controls.DataGrid[] profileGrids = new System.Windows.Controls.DataGrid[6];
        System.Data.DataTable[] profileTables = new System.Data.DataTable[6];
        System.Windows.Controls.Button[] addButtons = new System.Windows.Controls.Button[6];
        System.Windows.Controls.Button[] removeButtons = new System.Windows.Controls.Button[6];
        /// <summary>
        /// Parameter record being edited; LoadParams reads it and SaveButton_Click overwrites its
        /// counts, SMS slots and table-frame objects.
        /// </summary>
        Telves.Comms.Core.DataFabric.PARAM.SMSCTRMAPADATA mapData;
        /// <summary>
        /// Counts presses on an object combo since the last grid or type selection change; while it
        /// is 0 the next press rebuilds that combo's item list.
        /// </summary>
        int comboClickCount;

        /// <summary>
        /// The order matters: the arrays must be filled before LoadParams and FillProfileTables use
        /// them, and the grids must have their ItemsSource before UpdateGridButtons is called.
        /// </summary>
        public ProfileEditorWindow(MainWindow owner, ref Telves.Comms.Core.DataFabric.PARAM.SMSCTRMAPADATA data)
        {
            this.InitializeComponent();

            this.mainWindow = owner;
            this.mainWindow.ConfigureWindow(this);

            // Zjišťování aktuální zkratky pro data Grid
            profileGrids[0] = ProfileGrid1;
            profileGrids[1] = ProfileGrid2;
            profileGrids[2] = ProfileGrid3;
            profileGrids[3] = ProfileGrid4;
            profileGrids[4] = ProfileGrid5;
            profileGrids[5] = ProfileGrid6;

            // Nastaveni pomocného datablu k 6 možnostem výběru profilu
            profileTables[0] = new System.Data.DataTable();
            profileTables[1] = new System.Data.DataTable();
            profileTables[2] = new System.Data.DataTable();
            profileTables[3] = new System.Data.DataTable();
            profileTables[4] = new System.Data.DataTable();
            profileTables[5] = new System.Data.DataTable();

            // Nastavení pole buttonů
            addButtons[0] = AddButton1;
            addButtons[1] = AddButton2;
            addButtons[2] = AddButton3;
            addButtons[3] = AddButton4;
            addButtons[4] = AddButton5;
            addButtons[5] = AddButton6;

            removeButtons[0] = RemoveButton1;
            removeButtons[1] = RemoveButton2;
            removeButtons[2] = RemoveButton3;
            removeButtons[3] = RemoveButton4;
            removeButtons[4] = RemoveButton5;
            removeButtons[5] = RemoveButton6;

            mapData = data;

            // Načtení parametrů
            this.LoadParams(this.mapData);

            // Must run after LoadParams, because it selects its rows from the paramTable that
            // LoadParams builds.
            FillProfileTables();

            InitComboBoxes();

            this.mainWindow.UpdateGridButtons(this.profileGrids, GetSelectedTab(), this.addButtons, this.removeButtons);

        }

        /// <summary>
        /// Stacks the rows of all six tables into one table and passes it to the owner to save,
        /// with a label that ends in the current timestamp.
        /// </summary>
        private void ExportButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Data.DataTable tb = new System.Data.DataTable();

            // Slozeni jednotlivých Gridů do jednoho pro export SQL
            for (int i = 0; i < profileTables.Length; i++)
            {
                // The six tables share the same five columns, so Merge appends their rows without
                // adding new columns.
                tb.Merge(this.profileTables[i]);
            }

            this.mainWindow.SaveTableToFile(Constants.IMPORTSQLName, tb, Constants.TxtPoleExportnoMape + this.mainWindow.FormatTimestamp(DateTime.Now));
        }

        private void LoadButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads a table from file and splits its rows among the six tabs with the same filters
            // FillProfileTables uses; if the load fails, the current rows are left untouched.
            ConfigTables.TableResult dr = this.mainWindow.LoadTableFromFile(Constants.IMPORTSQLName);

            if (dr.Success)
            {
                // Clearing rows keeps each table's columns, so ImportRow below still has a schema
                // to copy into.
                for (int i = 0; i < profileTables.Length; i++)
                {
                    profileTables[i].Rows.Clear();
                }

                DataRow[] dri0 = dr.Table.Select(Constants.MAPSMSPROFIL0);
                for (int i = 0; i < dri0.Length; i++)
                {
                    profileTables[0].ImportRow(dri0[i]);
                }

                DataRow[] dri1 = dr.Table.Select(Constants.MAPSMSPROFIL1);
                for (int i = 0; i < dri1.Length; i++)
                {
                    profileTables[1].ImportRow(dri1[i]);
                }

                DataRow[] dri2 = dr.Table.Select(Constants.MAPSMSPROFIL2);
                for (int i = 0; i < dri2.Length; i++)
                {
                    profileTables[2].ImportRow(dri2[i]);
                }

                DataRow[] dri3 = dr.Table.Select(Constants.MAPSMSPROFIL3);
                for (int i = 0; i < dri3.Length; i++)
                {
                    profileTables[3].ImportRow(dri3[i]);
                }

                DataRow[] dri4 = dr.Table.Select(Constants.MAPSMSPROFIL4);
                for (int i = 0; i < dri4.Length; i++)
                {
                    profileTables[4].ImportRow(dri4[i]);
                }

                DataRow[] dri5 = dr.Table.Select(Constants.MAPSMSPROFIL5);
                for (int i = 0; i < dri5.Length; i++)
                {
                    profileTables[5].ImportRow(dri5[i]);
                }

                for (int i = 0; i < profileGrids.Length; i++)
                {
                    // The grids get new DataViews over the refilled tables, so they pick up the
                    // imported rows.
                    this.profileGrids[i].ItemsSource = new DataView(profileTables[i]);
                }

                this.mainWindow.ShowStatusMessage(dr.Message);
            }
        }
        public void NoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        // Nastavení formátu DataTablů jednotlivých profilů
        private void PrepareProfileTables()
        {
            // Gives every tab table the same five columns as CreateParamTable, so ImportRow can
            // copy selected parameter rows into them by column name.
            for (int i = 0; i < profileTables.Length; i++)
            {
                this.mainWindow.AddColumn(this.profileTables[i], Constants.COLRODE, typeof(System.UInt32).ToString());
                this.mainWindow.AddColumn(this.profileTables[i], Constants.COLTYPE, typeof(System.UInt32).ToString());
                this.mainWindow.AddColumn(this.profileTables[i], Constants.COLOBJID, typeof(System.UInt32).ToString());
                this.mainWindow.AddColumn(this.profileTables[i], Constants.COLFRQ, typeof(System.UInt32).ToString());
                this.mainWindow.AddColumn(this.profileTables[i], Constants.COLATT, typeof(System.UInt32).ToString());
            }

        }

        // Příprava základního DataTablu pro načtení parametrů
        private System.Data.DataTable CreateParamTable()
        {
            // Adds the columns to the existing paramTable field and returns that same instance, so
            // it is meant to run only once; LoadParams is its only caller.
            this.mainWindow.AddColumn(this.paramTable, Constants.COLRODE, typeof(System.UInt32).ToString());
            this.mainWindow.AddColumn(this.paramTable, Constants.COLTYPE, typeof(System.UInt32).ToString());
            this.mainWindow.AddColumn(this.paramTable, Constants.COLOBJID, typeof(System.UInt32).ToString());
            this.mainWindow.AddColumn(this.paramTable, Constants.COLFRQ, typeof(System.UInt32).ToString());
            this.mainWindow.AddColumn(this.paramTable, Constants.COLATT, typeof(System.UInt32).ToString());

            return this.paramTable;
        }

        // Načtení parametrů do příslušných profilů
        private void LoadParams(object data)
        {
            // Builds paramTable from mapData. Profile i (for i below PocetProfilu) yields six rows
            // with COLRODE = i, one per Sms slot; for example, PocetProfilu = 3 gives 18 rows with
            // COLRODE 0, 1 and 2.
            this.paramTable = this.CreateParamTable();

            // Načtení parametrů do profilů
            for (int i = 0; i < this.mapData.PocetProfilu; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    System.Data.DataRow dr = this.paramTable.NewRow();

                    dr[Constants.COLRODE] = i;
                    // COLATT is not set for SMS rows; it is only filled for the table-frame rows
                    // below.
                    dr[Constants.COLTYPE] = this.mapData.Profil[i].Sms[j].TypSMS;
                    dr[Constants.COLOBJID] = this.mapData.Profil[i].Sms[j].ObjektID;
                    dr[Constants.COLFRQ] = this.mapData.Profil[i].Sms[j].Frekvence;
                    this.paramTable.Rows.Add(dr);
                }
            }

            // Načtení typů tabelarniho rámce
            for (int i = 0; i < this.mapData.PocetObjektu; i++)
            {
                System.Data.DataRow dr = this.paramTable.NewRow();

                // Table-frame objects all get COLRODE 5, the index of the sixth tab, and store
                // _qlf in COLATT instead of a frequency.
                dr[Constants.COLRODE] = 5;
                dr[Constants.COLTYPE] = this.mapData.TableFrameObject[i].struct_code;
                dr[Constants.COLOBJID] = this.mapData.TableFrameObject[i]._id;
                dr[Constants.COLATT] = this.mapData.TableFrameObject[i]._qlf;
                this.paramTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Columns are prepared before any ImportRow, because importing into a table without
        /// matching columns would not carry the values across.
        /// </summary>
        private void FillProfileTables()
        {
            this.PrepareProfileTables();

            // Each MAPSMSPROFILn filter expression selects the rows that belong to tab n.
            System.Data.DataRow[] dr1 = this.paramTable.Select(Constants.MAPSMSPROFIL0);

            for (int i = 0; i < dr1.Length; i++)
            {
                this.profileTables[0].ImportRow(dr1[i]);
            }

            System.Data.DataRow[] dr2 = this.paramTable.Select(Constants.MAPSMSPROFIL1);

            for (int i = 0; i < dr2.Length; i++)
            {
                this.profileTables[1].ImportRow(dr2[i]);
            }

            System.Data.DataRow[] dr3 = this.paramTable.Select(Constants.MAPSMSPROFIL2);

            for (int i = 0; i < dr3.Length; i++)
            {
                this.profileTables[2].ImportRow(dr3[i]);
            }

            System.Data.DataRow[] dr4 = this.paramTable.Select(Constants.MAPSMSPROFIL3);

            for (int i = 0; i < dr4.Length; i++)
            {
                this.profileTables[3].ImportRow(dr4[i]);
            }

            System.Data.DataRow[] dr5 = this.paramTable.Select(Constants.MAPSMSPROFIL4);

            for (int i = 0; i < dr5.Length; i++)
            {
                this.profileTables[4].ImportRow(dr5[i]);
            }

            System.Data.DataRow[] dr6 = this.paramTable.Select(Constants.MAPSMSPROFIL5);

            for (int i = 0; i < dr6.Length; i++)
            {
                this.profileTables[5].ImportRow(dr6[i]);
            }


            // Binds each grid to a DataView over its own table, which later code casts back from
            // ItemsSource to reach the table.
            for (int j = 0; j < profileGrids.Length; j++)
            {
                this.profileGrids[j].ItemsSource = new System.Data.DataView(this.profileTables[j]);
            }

        }

        // Vytvoření nového řádku pro zvolený tab

        private System.Data.DataRow CreateNewRow()
        {
            // Creates a detached row for the selected tab with COLRODE set to the tab index and
            // every other column set to 0; the caller must add it to the table.
            System.Data.DataRow dr = this.profileTables[GetSelectedTab()].NewRow();

            dr[Constants.COLRODE] = GetSelectedTab();
            dr[Constants.COLTYPE] = 0;
            dr[Constants.COLOBJID] = 0;
            dr[Constants.COLFRQ] = 0;
            dr[Constants.COLATT] = 0;

            return dr;
        }

        // Index zvoleného tabu
        private int GetSelectedTab()
        {
            // Delegates to the owner, which reads the selected tab of ProfileTabs; every per-tab
            // array lookup in this class depends on this index.
            int i = this.mainWindow.GetSelectedTabIndex(ProfileTabs);
            return i;
        }

        // Inicializace nabídek ve Comboboxech
        private void InitComboBoxes()
        {

            // Each pass builds fresh lists and assigns them to the same combos, so the lists from
            // the pass with j = 5 are what the combos keep.
            for (int j = 0; j <= 5; j++)
            {
                System.Collections.Generic.List<MyClassComboItem> tc = new System.Collections.Generic.List<MyClassComboItem>();
                System.Collections.Generic.List<MyClassComboItem> tc2 = new System.Collections.Generic.List<MyClassComboItem>();
                System.Collections.Generic.List<MyClassComboItem> tc3 = new System.Collections.Generic.List<MyClassComboItem>();

                // Frequency items come in four groups, each made of a header entry followed by
                // numbered entries: 0x00 then 0x01–0x1F, 0x28 then 0x29–0x37, 0x51 then 0x52–0x58,
                // and 0x5A then 0x5B–0x69, plus 0xFF at the end, 73 items in all.
                tc.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[0], null, 0x00));
                for (int i = 0x01; i <= 0x1F; i++)
                {
                    tc.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[1]), i), i));
                }

                tc.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[2], null, 0x28));
                for (int i = 0x01; i <= 0x0F; i++)
                {
                    // For example, i = 3 here gives the value 0x28 + 3 = 0x2B (43), shown with
                    // TxtPoleFrekvence[3] formatted with 3.
                    tc.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[3]), i), 0x28 + i));
                }

                tc.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[4], null, 0x51));
                for (int i = 0x01; i <= 0x07; i++)
                {
                    tc.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[5]), i), 0x51 + i));
                }

                tc.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[6], null, 0x5A));
                for (int i = 0x01; i <= 0x0F; i++)
                {
                    tc.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[7]), i), 0x5A + i));
                }

                // 0xFF is also the value SaveButton_Click writes into unused SMS frequency slots.
                tc.Add(new MyClassComboItem(Constants.TxtPoleOfe, null, 0xFF));

                // Each combo column writes the chosen item's value into the grid column named by
                // SelectedValueBinding, and shows the member named by HEJPle.
                this.FrequencyCombo1.SelectedValueBinding = this.FrequencyColumn1.Binding;
                this.FrequencyCombo1.DisplayMemberPath = Constants.HEJPle;
                this.FrequencyCombo1.SelectedValuePath = Constants.VEJPle;
                this.FrequencyCombo1.ItemsSource = tc;

                this.FrequencyCombo2.SelectedValueBinding = this.FrequencyColumn2.Binding;
                this.FrequencyCombo2.DisplayMemberPath = Constants.HEJPle;
                this.FrequencyCombo2.SelectedValuePath = Constants.VEJPle;
                this.FrequencyCombo2.ItemsSource = tc;

                this.FrequencyCombo3.SelectedValueBinding = this.FrequencyColumn3.Binding;
                this.FrequencyCombo3.DisplayMemberPath = Constants.HEJPle;
                this.FrequencyCombo3.SelectedValuePath = Constants.VEJPle;
                this.FrequencyCombo3.ItemsSource = tc;

                this.FrequencyCombo4.SelectedValueBinding = this.FrequencyColumn4.Binding;
                this.FrequencyCombo4.DisplayMemberPath = Constants.HEJPle;
                this.FrequencyCombo4.SelectedValuePath = Constants.VEJPle;
                this.FrequencyCombo4.ItemsSource = tc;

                this.FrequencyCombo5.SelectedValueBinding = this.FrequencyColumn5.Binding;
                this.FrequencyCombo5.DisplayMemberPath = Constants.HEJPle;
                this.FrequencyCombo5.SelectedValuePath = Constants.VEJPle;
                this.FrequencyCombo5.ItemsSource = tc;

                // Type items are assigned only on passes where j is below 5; the last pass leaves
                // the type combos with the list from j = 4.
                if (j != 5)
                {
                    for (int i = 0; i < KONST.TXTPoleCTRTyp.Length; i++)
                    {
                        tc2.Add(KONST.TXTPoleCTRTyp[i]);
                    }

                    this.TypeCombo1.SelectedValueBinding = this.TypeColumn1.Binding;
                    this.TypeCombo1.DisplayMemberPath = Constants.HEJPle;
                    this.TypeCombo1.SelectedValuePath = Constants.VEJPle;
                    this.TypeCombo1.ItemsSource = tc2;

                    this.TypeCombo2.SelectedValueBinding = this.TypeColumn2.Binding;
                    this.TypeCombo2.DisplayMemberPath = Constants.HEJPle;
                    this.TypeCombo2.SelectedValuePath = Constants.VEJPle;
                    this.TypeCombo2.ItemsSource = tc2;

                    this.TypeCombo3.SelectedValueBinding = this.TypeColumn3.Binding;
                    this.TypeCombo3.DisplayMemberPath = Constants.HEJPle;
                    this.TypeCombo3.SelectedValuePath = Constants.VEJPle;
                    this.TypeCombo3.ItemsSource = tc2;

                    this.TypeCombo4.SelectedValueBinding = this.TypeColumn4.Binding;
                    this.TypeCombo4.DisplayMemberPath = Constants.HEJPle;
                    this.TypeCombo4.SelectedValuePath = Constants.VEJPle;
                    this.TypeCombo4.ItemsSource = tc2;

                    this.TypeCombo5.SelectedValueBinding = this.TypeColumn5.Binding;
                    this.TypeCombo5.DisplayMemberPath = Constants.HEJPle;
                    this.TypeCombo5.SelectedValuePath = Constants.VEJPle;
                    this.TypeCombo5.ItemsSource = tc2;

                }

                tc2 = new System.Collections.Generic.List<MyClassComboItem>();
                // Object codes 1 to 79 for the sixth tab; SaveButton_Click accepts table-frame
                // rows only with a type in this same range.
                for (int i = 0; i < 79; i++)
                {
                    tc2.Add(new MyClassComboItem(null, string.Format(Constants.APOBJCODE, Constants.TXTNumber, i + 0x01), i + 0x01));
                }
                this.ObjectCombo6.SelectedValueBinding = this.ObjectColumn6.Binding;
                this.ObjectCombo6.DisplayMemberPath = Constants.HEJPle;
                this.ObjectCombo6.SelectedValuePath = Constants.VEJPle;
                this.ObjectCombo6.ItemsSource = tc2;

                // Item 0 means no object. From CTR_List index 1 on, an entry is skipped when its
                // _id has 0xF0 in the low byte's upper nibble or its TypHodnot has bit 0x04 set,
                // unless its _id is one of the seven listed values, which are always kept.
                tc3.Add(new MyClassComboItem(Constants.TxtNoObj, null, 0x00));
                for (int i = 0x01; i < CTR_List.Length; i++)
                {
                    if (((CTR_List[i]._id & 0xF0) == 0xF0 || (CTR_List[i].TypHodnot & 0x04) > 0x00) && CTR_List[i]._id != 41969 && CTR_List[i]._id != 28926 && CTR_List[i]._id != 510 && CTR_List[i]._id != 511 && CTR_List[i]._id != 51962 && CTR_List[i]._id != 1271 && CTR_List[i]._id != 767)
                    { continue; }
                    // The label is built from parts of _id: for _id 0x1234 it gets 0x34 (52), 0x1
                    // from bits 12–15 and 0x2 from bits 8–11, followed by the entry's _Label; the
                    // item value is the whole _id.
                    tc3.Add(new MyClassComboItem(null, string.Format(Constants.TxtBuilder5, CTR_List[i]._id & 0xFF, CTR_List[i]._id >> 12, (CTR_List[i]._id >> 8) & 15, CTR_List[i]._Label), (int)CTR_List[i]._id));
                }

                this.ObjectCombo1.SelectedValueBinding = this.ObjectColumn1.Binding;
                this.ObjectCombo1.DisplayMemberPath = Constants.HEJPle;
                this.ObjectCombo1.SelectedValuePath = Constants.VEJPle;
                this.ObjectCombo1.ItemsSource = tc3;

                this.ObjectCombo2.SelectedValueBinding = this.ObjectColumn2.Binding;
                this.ObjectCombo2.DisplayMemberPath = Constants.HEJPle;
                this.ObjectCombo2.SelectedValuePath = Constants.VEJPle;
                this.ObjectCombo2.ItemsSource = tc3;

                this.ObjectCombo3.SelectedValueBinding = this.ObjectColumn3.Binding;
                this.ObjectCombo3.DisplayMemberPath = Constants.HEJPle;
                this.ObjectCombo3.SelectedValuePath = Constants.VEJPle;
                this.ObjectCombo3.ItemsSource = tc3;

                this.ObjectCombo4.SelectedValueBinding = this.ObjectColumn4.Binding;
                this.ObjectCombo4.DisplayMemberPath = Constants.HEJPle;
                this.ObjectCombo4.SelectedValuePath = Constants.VEJPle;
                this.ObjectCombo4.ItemsSource = tc3;

                this.ObjectCombo5.SelectedValueBinding = this.ObjectColumn5.Binding;
                this.ObjectCombo5.DisplayMemberPath = Constants.HEJPle;
                this.ObjectCombo5.SelectedValuePath = Constants.VEJPle;
                this.ObjectCombo5.ItemsSource = tc3;

                // The attribute column of the sixth tab uses the same object list as the object
                // columns of the first five tabs.
                this.AttributeCombo6.SelectedValueBinding = this.AttributeColumn6.Binding;
                this.AttributeCombo6.DisplayMemberPath = Constants.HEJPle;
                this.AttributeCombo6.SelectedValuePath = Constants.VEJPle;
                this.AttributeCombo6.ItemsSource = tc3;


            }

        }

        // Obsluha tlačítky Vlož, Odstraň
        private void AddRemoveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each add and remove button shares this handler, which always acts on the selected
            // tab rather than on the tab the clicked button belongs to.
            int i = GetSelectedTab();

            if (sender == AddButton1 || sender == AddButton2 || sender == AddButton3 || sender == AddButton4 || sender == AddButton5 || sender == AddButton6)
            {
                // Tabs 0–4 are capped at six rows, matching the six Sms slots that
                // SaveButton_Click fills per profile; the seventh add only shows a status message.
                if (i < 5)
                {
                    if (((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows.Count < 6)
                    {
                        System.Data.DataRow dr = this.CreateNewRow();
                        ((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows.Add(dr);
                    }
                    else
                    {
                        this.mainWindow.ShowStatusMessage(Strings.LocalizedText208());
                    }
                }
                else
                {
                    // The sixth tab holds table-frame objects and has no row cap here.
                    System.Data.DataRow dr = this.CreateNewRow();
                    ((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows.Add(dr);
                }

                // The owner is asked to scroll the grid even when no row was added.
                this.mainWindow.ScrollGridToEdge(this.profileGrids[i], 1);

            }

            if (sender == RemoveButton1 || sender == RemoveButton2 || sender == RemoveButton3 || sender == RemoveButton4 || sender == RemoveButton5 || sender == RemoveButton6)
            {
                // A row is removed only when the grid has a selected DataRowView; afterwards the
                // selection moves to the last remaining item.
                System.Data.DataRowView selectedRow = this.profileGrids[i].SelectedItem as System.Data.DataRowView;
                if (((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows.Count > 0 && selectedRow != null)
                {
                    ((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows.Remove(selectedRow.Row);
                    this.profileGrids[i].SelectedIndex = this.profileGrids[i].Items.Count - 1;
                }
            }

            // Button state is refreshed after every add or remove, for example so it can reflect a
            // full or empty grid.
            this.mainWindow.UpdateGridButtons(this.profileGrids, i, this.addButtons, this.removeButtons);
        }

        // Uložení profilů zpět do parametrů
        private void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Counts start from 0 and are rebuilt from the grid rows. PocetProfilu becomes the
            // highest profile index below 5 plus one: rows only in profiles 0 and 2 give 3.
            this.mapData.PocetProfilu = 0;
            this.mapData.PocetObjektu = 0;

            // Zjištění počtu profilů a objektů
            for (int i = 0; i < profileGrids.Length; i++)
            {
                foreach (System.Data.DataRow dr in ((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows)
                {
                    TemplateSMS_CTR tsc = new TemplateSMS_CTR(dr);

                    if (tsc.Profile < 5 && this.mapData.PocetProfilu < tsc.Profile + 1)
                    {
                        this.mapData.PocetProfilu = (byte)(tsc.Profile + 1);
                    }

                    // PocetObjektu counts only sixth-tab rows whose type is 1–79; rows with type 0
                    // are kept in the grid but neither counted nor written.
                    if (tsc.Profile == 5 && tsc.Type_SMS_CTR >= 1 && tsc.Type_SMS_CTR <= 79)
                    {
                        this.mapData.PocetObjektu++;
                    }
                }
            }

            // Zápis SMS do profilů
            for (int p = 0; p < this.mapData.Profil.Count; p++)
            {
                // Every entry of Profil gets a fresh array of six slots, not just the first
                // PocetProfilu entries; all six slots start with frequency 255.
                this.mapData.Profil[p].Sms = new SMSCTRMAPADATA.SMSCTR[6];

                for (int j = 0; j < this.mapData.Profil[p].Sms.Length; j++)
                {
                    this.mapData.Profil[p].Sms[j].Frekvence = 255;
                }

                // n fills slots in grid row order and stops at six, so any rows past the sixth for
                // a profile are dropped.
                int n = 0;
                for (int i = 0; i < profileGrids.Length; i++)
                {
                    foreach (System.Data.DataRow dr in ((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows)
                    {
                        TemplateSMS_CTR tsc = new TemplateSMS_CTR(dr);

                        if (tsc.Profile == p && n < 6)
                        {
                            this.mapData.Profil[p].Sms[n].TypSMS = tsc.Type_SMS_CTR;
                            this.mapData.Profil[p].Sms[n].ObjektID = (ushort)tsc.Object;
                            this.mapData.Profil[p].Sms[n].Frekvence = (byte)tsc.Frequency;
                            n++;
                        }
                    }
                }
            }

            // Zápis objektů tabelarniho rámce seřazených podle kódu
            int o = 0;
            // Table-frame objects are written in ascending type code, keeping grid order within a
            // code: rows with codes 7, 3, 3 are stored as 3, 3, 7. TableFrameObject entries at
            // index o and above are left unchanged.
            for (int code = 1; code <= 79; code++)
            {
                for (int i = 0; i < profileGrids.Length; i++)
                {
                    foreach (System.Data.DataRow dr in ((System.Data.DataView)this.profileGrids[i].ItemsSource).Table.Rows)
                    {
                        TemplateSMS_CTR tsc = new TemplateSMS_CTR(dr);

                        if (tsc.Profile == 5 && code == tsc.Type_SMS_CTR)
                        {
                            this.mapData.TableFrameObject[o].struct_code = tsc.Type_SMS_CTR;
                            this.mapData.TableFrameObject[o]._id = (ushort)tsc.Object;
                            this.mapData.TableFrameObject[o]._qlf = (byte)tsc.Attribute;
                            o++;
                        }
                    }
                }
            }

            // Closes with DialogResult true so the caller can tell a save apart from a close or
            // cancel.
            this.DialogResult = true;
            this.Close();
        }

        // Změna tabu
        private void ProfileTabs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The add and remove buttons are refreshed for the newly selected tab.
            this.mainWindow.UpdateGridButtons(this.profileGrids, GetSelectedTab(), this.addButtons, this.removeButtons);
        }

        // Změna výběru v gridu
        private void ProfileGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.mainWindow.UpdateGridButtons(this.profileGrids, GetSelectedTab(), this.addButtons, this.removeButtons);

            // Resetting the counter makes the next press on an object combo rebuild its list for
            // the newly selected row.
            this.comboClickCount = 0;

        }

        // Výběr z combo boxu
        private void TypeCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Finds the edited row by the selected item's position in the grid, which assumes the
            // grid's item order matches the table's row order.
            DataRow dr = this.profileTables[GetSelectedTab()].Rows[profileGrids[GetSelectedTab()].Items.IndexOf(profileGrids[GetSelectedTab()].SelectedItem)];
            var tsc = new TemplateSMS_CTR(dr);

            // Unless the type combo's selected index is 2, 3 or 4, Object on the TemplateSMS_CTR
            // wrapper for that row is set to 0.
            if (((System.Windows.Controls.ComboBox)sender).SelectedIndex != 2 && ((System.Windows.Controls.ComboBox)sender).SelectedIndex != 3 && ((System.Windows.Controls.ComboBox)sender).SelectedIndex != 4)
            {
                tsc.Object = 0x00;
            }

            // A DropDownClosed handler is attached so that closing the dropdown commits the grid
            // edit.
            this.comboClickCount = 0;

            ((System.Windows.Controls.ComboBox)sender).DropDownClosed += new System.EventHandler(this.Combo_DropDownClosed);
        }

        // Potvrzení editace v gridu
        private void Combo_DropDownClosed(object sender, System.EventArgs e)
        {
            // Commits the pending cell edit of the selected tab's grid, so the value chosen in the
            // combo is stored in the row.
            this.profileGrids[GetSelectedTab()].CommitEdit();
        }

        // Naplnění nabídky objektů podle typu SMS
        private void ObjectCombo_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The list is rebuilt only on the first press since the last reset, using the type in
            // the selected row. The handler is detached while ItemsSource is replaced and attached
            // again afterwards.
            if (this.comboClickCount == 0)
            {
                ((ComboBox)sender).PreviewMouseLeftButtonDown -= ObjectCombo_PreviewMouseLeftButtonDown;
                var l = new List<MyClassComboItem>();
                    l.Add(new MyClassComboItem(Constants.TxtNoObj, null, 0x00));

                DataRow dr = this.profileTables[GetSelectedTab()].Rows[profileGrids[GetSelectedTab()].Items.IndexOf(profileGrids[GetSelectedTab()].SelectedItem)];

                TemplateSMS_CTR tsc = new TemplateSMS_CTR(dr);

                for (int i = 1; i < CTR_List.Length; i++)
                {
                    if (((CTR_List[i]._id & 0xF0) == 0xF0 || (CTR_List[i].TypHodnot & 0x04) > 0x00) && CTR_List[i]._id != 41969 && CTR_List[i]._id != 28926 && CTR_List[i]._id != 510 && CTR_List[i]._id != 511 && CTR_List[i]._id != 51962 && CTR_List[i]._id != 1271 && CTR_List[i]._id != 767)
                    { continue; }

                    // Besides the base filter, type 83 needs a TypHodnot bit in 0xE00, and types
                    // 81 and 82 need a bit in 0x1F00; on the sixth tab every entry is kept. For
                    // example, type 81 keeps TypHodnot 0x0100 but drops 0x2000, and other types on
                    // tabs 0–4 get only the no-object item.
                    if (tsc.Type_SMS_CTR == 83 && (CTR_List[i].TypHodnot & 0xE00) > 0 || (tsc.Type_SMS_CTR == 82 || tsc.Type_SMS_CTR == 81) && (CTR_List[i].TypHodnot & 0x1F00) > 0 || (GetSelectedTab() == 5))
                    {
                        l.Add(new MyClassComboItem(null, string.Format(Constants.TxtBuilder5, CTR_List[i]._id & 0xFF, CTR_List[i]._id >> 12, (CTR_List[i]._id >> 8) & 15, CTR_List[i]._Label), (int)CTR_List[i]._id));
                    }
                }

                ((ComboBox)sender).ItemsSource = l;
                ((ComboBox)sender).PreviewMouseLeftButtonDown += ObjectCombo_PreviewMouseLeftButtonDown;
            }

            // If nothing is selected, item 0, the no-object entry, becomes the selection.
            if (((ComboBox)sender).SelectedIndex == -1) ((ComboBox)sender).SelectedIndex = 0;

            // Later presses skip the rebuild until a grid or type selection change sets the
            // counter back to 0.
            comboClickCount++;
        }
    }
}
