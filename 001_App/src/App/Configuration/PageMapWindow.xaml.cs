/*
 * Edits the element list of a QUICKBUTTONMAPADATA as four pages of rows, with one DataTable and
 * one DataGrid per page. The constructor turns qbmd.MapaHodnot into rows of dt. ShowData then
 * splits those rows by TemplateHlavniMapy.Mod into the page tables bound to the grids, and a file
 * import goes through the same ShowData. The add, delete and move buttons change only the table of
 * the selected tab, found through GetNumRow, and button states are refreshed through
 * mainWindow.UpdateGridButtons. Save_Click exports all pages merged into one table, while
 * Save_QbmdData rebuilds the map's elements and page names from the tables and closes the dialog
 * with a true result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Compass._Mapy;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for PageMapWindow.xaml
    /// </summary>
    public sealed partial class PageMapWindow : Window
    {
        /// <summary>
        /// Filled from the constructor argument. SetName reads its elements, Register passes it to
        /// ValueEditorWindow, and Save_QbmdData rewrites MapaHodnot, PocetStranek and NazevStranky.
        /// </summary>
        private QUICKBUTTONMAPADATA qbmd;
        /// <summary>
        /// Owner window whose helpers add columns, import and export tables, read the selected tab
        /// and refresh the grid buttons. Most members here call it.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// The order of steps matters here. The control arrays must be filled before ShowData and
        /// the button refresh index them. The page tables also need their columns from SetSource
        /// before ShowData imports rows into them.
        /// </summary>
        public PageMapWindow(MainWindow mainWindow, ref QUICKBUTTONMAPADATA qbmd)
        {
            // Named controls such as Profile1DataGrid are null until InitializeComponent has run,
            // so it comes before any use of them.
            InitializeComponent();

            this.mainWindow = mainWindow;

            mainWindow.ConfigureDialogWindow(this);

            // Slot i of every per-page array belongs to page i, from 0 to 3, which is the same
            // number GetNumRow returns for the selected tab.
            dataGrids[0] = Profile1DataGrid;
            dataGrids[1] = Profile2DataGrid;
            dataGrids[2] = Profile3DataGrid;
            dataGrids[3] = Profile4DataGrid;

            dataTables[0] = new DataTable();
            dataTables[1] = new DataTable();
            dataTables[2] = new DataTable();
            dataTables[3] = new DataTable();

            textBox[0] = Profile1NameBox;
            textBox[1] = Profile2NameBox;
            textBox[2] = Profile3NameBox;
            textBox[3] = Profile4NameBox;
            
            tabItem[0] = Profile1Tab;
            tabItem[1] = Profile2Tab;
            tabItem[2] = Profile3Tab;
            tabItem[3] = Profile4Tab;
            
            grid[0] = Profile1Grid;
            grid[1] = Profile2Grid;
            grid[2] = Profile3Grid;
            grid[3] = Profile4Grid;

            btnAdd[0] = Profile1AddButton;
            btnAdd[1] = Profile2AddButton;
            btnAdd[2] = Profile3AddButton;
            btnAdd[3] = Profile4AddButton;

            btnRemove[0] = Profile1DeleteButton;
            btnRemove[1] = Profile2DeleteButton;
            btnRemove[2] = Profile3DeleteButton;
            btnRemove[3] = Profile4DeleteButton;

            this.qbmd = qbmd;

            // SetName fills only dt and does not touch the four page tables.
            SetName();
            SetSource();

            // Splits dt over the four page tables. Rows whose Mod is not 0 to 3 stay out of every
            // page.
            ShowData(dt);
            SetVisibilityRow();

            // Sets the add and remove buttons for the tab that is selected when the window opens.
            mainWindow.UpdateGridButtons(dataGrids, GetNumRow(), btnAdd, btnRemove);

            Profile1Column2.Visibility = Visibility.Collapsed;
            Profile2Column2.Visibility = Visibility.Collapsed;
            Profile3Column2.Visibility = Visibility.Collapsed;
            Profile4Column2.Visibility = Visibility.Collapsed;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {             
            // Merging into an empty table copies the schema of the first page table and appends
            // the rows of each page in page order. The export therefore holds every page in one
            // table that ShowData can split again by Mod.
            DataTable merge = new DataTable();
            for (int i = 0; i < dataTables.Length; i++)
            {
                merge.Merge(dataTables[i]);
            }

            // The last argument is a resource text followed by the current time as formatted by
            // FormatDateLong.
            mainWindow.ExportTable(CommonCore.Properties.Resources.sKonfiguracniSoubor, merge, string.Concat(CommonCore.Properties.Resources.sPoslednSohmut, mainWindow.FormatDateLong(DateTime.Now)));            
        }

        private void NacistZMenu_Click(object sender, RoutedEventArgs e)
        {
            // The imported table should carry the columns Save_Click writes, since ShowData reads
            // each of its rows through TemplateHlavniMapy.
            ViewModes.LookupResult dr = mainWindow.ImportDataFile(CommonCore.Properties.Resources.sKonfiguracniSoubor);
            // On success dr.Table replaces all four pages. Otherwise nothing changes.
            if (dr.Success)
            {
                ShowData(dr.Table);
                mainWindow.ShowLogMessage(dr.Message);
            }
        }

        public void OnNoOpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {            
        }

        /// <summary>
        /// Closes without setting DialogResult, so a modal ShowDialog returns false and
        /// Save_QbmdData is not run.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Every page table gets the same ten columns that SetColumn gives dt. Keep the two lists
        /// identical so imported rows keep their values. Columns 1 to 3 hold the group, name and
        /// mark texts ModbusRowMapper writes there, the last the page name (NamePage).
        /// </summary>
        private void SetSource()
        {
            for (int i = 0; i < dataTables.Length; i++)
            {
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sArchivni, CommonCore.Properties.Resources.sLogInt);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit, typeof(string).FullName);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit1, typeof(string).FullName);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit2, typeof(string).FullName);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit3, CommonCore.Properties.Resources.sLogInt);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit4, CommonCore.Properties.Resources.sLogInt);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit5, CommonCore.Properties.Resources.sLogInt);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit6, CommonCore.Properties.Resources.sLogInt);
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sBit7, CommonCore.Properties.Resources.sLogInt); 
                mainWindow.AddTypedColumn(dataTables[i], CommonCore.Properties.Resources.sMod, typeof(string).FullName);   
            }
        }

        /// <summary>
        /// Gives dt the same ten columns as each page table. It must run before SetName creates
        /// rows from dt, because NewRow uses the table's current columns.
        /// </summary>
        private DataTable SetColumn()
        {
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sArchivni, CommonCore.Properties.Resources.sLogInt);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit, typeof(string).FullName);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit1, typeof(string).FullName);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit2, typeof(string).FullName);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit3, CommonCore.Properties.Resources.sLogInt);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit4, CommonCore.Properties.Resources.sLogInt);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit5, CommonCore.Properties.Resources.sLogInt);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit6, CommonCore.Properties.Resources.sLogInt);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sBit7, CommonCore.Properties.Resources.sLogInt);
            mainWindow.AddTypedColumn(dt, CommonCore.Properties.Resources.sMod, typeof(string).FullName);

            return dt;
        }

        /// <summary>
        /// Rebuilds dt from qbmd with one row per map element, each row tagged with the name of its
        /// page.
        /// </summary>
        private void SetName()
        {
            SetColumn(); 
                        
            // PocetPrvkuMapy is the count used here, so it must not exceed the length of
            // MapaHodnot, or the indexer throws.
            for (int i = 0; i < qbmd.PocetPrvkuMapy; ++i)
            {
                QUICKBUTTONPRVEKMAPY o = qbmd.MapaHodnot[i];
                
                // NewRow only creates a detached row with dt's columns. The row joins dt at
                // Rows.Add below.
                DataRow dr = (DataRow)dt.NewRow();

                // The constructor writes the element's values into dr. The mapper object is not
                // used afterwards.
                ModbusRowMapper tm = new ModbusRowMapper(o, qbmd.OwnerTreeNodeStructure, dr);
                // Bit_Stranka picks the page name and must be a valid index into NazevStranky. For
                // example, an element with Bit_Stranka 1 gets the second page name.
                dr[CommonCore.Properties.Resources.sMod] = qbmd.NazevStranky[o.Bit_Stranka];

                dt.Rows.Add(dr);                
            }
        }

        /// <summary>
        /// Holds all rows built from qbmd at open. After ShowData, the page tables rather than dt
        /// are what the grids show and what Save_QbmdData reads.
        /// </summary>
        DataTable dt = new DataTable();
        DataGrid[] dataGrids = new DataGrid[4];
        DataTable[] dataTables = new DataTable[4];
        TextBox[] textBox = new TextBox[4];
        TabItem[] tabItem = new TabItem[4];
        Grid[] grid = new Grid[4];
        Button[] btnAdd = new Button[4];
        Button[] btnRemove = new Button[4];

        /// <summary>
        /// Replaces the contents of all four pages with the rows of mergeTable, sending each row to
        /// the page given by its Mod. It then rebinds the grids and resets the tab captions and
        /// name boxes.
        /// </summary>
        private void ShowData(DataTable mergeTable)
        {
            for (int i = 0; i < dataTables.Length; i++)
            {
                // Clearing first makes a load replace the pages instead of adding to them.
                dataTables[i].Rows.Clear();
            }

            // The temporary grid only wraps mergeTable in a DataView. The loop reads back that
            // view's Table, so the rows come from mergeTable itself, in its own order.
            DataGrid dgTable = new DataGrid();
            dgTable.ItemsSource = (new DataView(mergeTable));

            foreach (DataRow row in ((DataView)dgTable.ItemsSource).Table.Rows)
            {
                TemplateHlavniMapy m = new TemplateHlavniMapy(row);
                                                              
                // Mod 0 to 3 picks the page. Any other value leaves the row out of every page, so
                // Save_QbmdData never sees it.
                switch (m.Mod)
                {
                    case 0:
                        // ImportRow adds a copy of the row, so later edits in the grid change only
                        // the page table and not mergeTable.
                        dataTables[0].ImportRow(row);
                        break;
                    case 1:
                        dataTables[1].ImportRow(row);
                        break;
                    case 2:
                        dataTables[2].ImportRow(row);
                        break;
                    case 3:
                        dataTables[3].ImportRow(row);
                        break;
                }
            }

            // New DataViews are bound so the grids show the refilled tables.
            for (int i = 0; i < dataGrids.Length; i++)
            {
                dataGrids[i].ItemsSource = (new DataView(dataTables[i]));
            }
            
            Profile1Tab.Header = GetCaptionOfTab(dataGrids[0], 0, CommonCore.Properties.Resources.sProfil1);
            Profile2Tab.Header = GetCaptionOfTab(dataGrids[1], 1, CommonCore.Properties.Resources.sProfil2);
            Profile3Tab.Header = GetCaptionOfTab(dataGrids[2], 2, CommonCore.Properties.Resources.sProfil3);
            Profile4Tab.Header = GetCaptionOfTab(dataGrids[3], 3, CommonCore.Properties.Resources.sProfil4);

            // Each name box starts with its tab caption, so the box and the tab show the same
            // name.
            Profile1NameBox.Text = Profile1Tab.Header.ToString();
            Profile2NameBox.Text = Profile2Tab.Header.ToString();
            Profile3NameBox.Text = Profile3Tab.Header.ToString();
            Profile4NameBox.Text = Profile4Tab.Header.ToString();                        
        }

        /// <summary>
        /// Returns the NamePage of the page's first row, or the given default when the page is
        /// empty. For example, an empty second page is captioned with sProfil2.
        /// </summary>
        private string GetCaptionOfTab(DataGrid dg, int index, string name)
        {
            // Items is read through the view just bound in ShowData, so Items[0] is the first row
            // of that page table.
            string s = dg.Items.Count > 0 ? new TemplateHlavniMapy(((DataRowView)dg.Items[0]).Row).NamePage : name;            

            return s;
        }

        /// <summary>
        /// Creates a detached row for page table type with every value empty except sArchivni,
        /// which gets the page's base number from GetMod. Only the caller adds the row to a table.
        /// </summary>
        private DataRow GetNewLine(int type)
        {
            DataRow dr = (DataRow)dataTables[type].NewRow();         
            // GetMod reads the selected tab rather than type. Register passes GetNumRow(), so both
            // refer to the same page.
            dr[CommonCore.Properties.Resources.sArchivni] = GetMod();
            dr[CommonCore.Properties.Resources.sBit] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sBit1] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sBit2] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sBit3] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sBit4] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sBit5] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sBit6] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sBit7] = DBNull.Value;
            dr[CommonCore.Properties.Resources.sMod] = DBNull.Value;

            return dr;
        }

        void SetVisibilityRow()
        {
            // Pages 3 and 4 are shown only when MainDetail.ShowProfiles3And4 is set. Their tables are still
            // loaded, exported and saved.
            if (mainWindow.MainDetail.ShowProfiles3And4)
            {
                Profile3Tab.Visibility = Visibility.Visible;
                Profile4Tab.Visibility = Visibility.Visible;
            }
            else
            {
                Profile3Tab.Visibility = Visibility.Collapsed;
                Profile4Tab.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns the selected tab index, which serves as the page index for every per-page array.
        /// Array lookups with it throw IndexOutOfRangeException when it is outside 0 to 3.
        /// </summary>
        private int GetNumRow()
        {  
            return mainWindow.GetSelectedTabIndex(ProfileTabs);
        }

        /// <summary>
        /// Maps the selected page to a step of 32: page 0 gives 0, page 1 gives 32, page 2 gives 64
        /// and page 3 gives 96.
        /// </summary>
        private int GetMod()
        {
            int currentSelectRow = GetNumRow();

            switch (currentSelectRow)
            {
                case 0:
                    return 0;
                case 1:
                    return 32;
                case 2:
                    return 64;
                case 3:
                    return 96;
            }

            // Any other index is returned unchanged.
            return currentSelectRow;
        }

        /// <summary>
        /// Asks ValueEditorWindow for one new element on the selected page. When the dialog
        /// confirms, the element is added as a row at the end of that page's table.
        /// </summary>
        void Register()
        {
            bool DS = true;
                      
            ValueEditorWindow mk = new ValueEditorWindow(mainWindow, ProfileTabs.SelectedIndex, qbmd);
            // ShowDialog returns bool?, and a null or false result does not equal true. Only a
            // confirmed dialog adds a row.
            if (DS == mk.ShowDialog())
            {
                DataRow dr = GetNewLine(GetNumRow());

                // The mapper fills the new row from mk.Helper, the element the editor built.
                ModbusRowMapper tm = new ModbusRowMapper(mk.Helper, qbmd.OwnerTreeNodeStructure, dr);
                
                // The tab caption goes into the page name column, the same way SetName writes
                // NazevStranky there.
                dr[CommonCore.Properties.Resources.sMod] = GetSelectedProfileName();

                ((DataView)dataGrids[GetNumRow()].ItemsSource).Table.Rows.Add(dr);
                // The row went into the table behind the selected grid, which is the same object
                // as dataTables at that index. Scrolling then brings the new row into view.
                mainWindow.ScrollGridToEnd(dataGrids[GetNumRow()], 1);
            }
        }

        /// <summary>
        /// Returns the caption of the selected tab. ShowData and the name boxes always set captions
        /// to strings, so the cast holds. An index outside 0 to 3 returns an empty string.
        /// </summary>
        internal string GetSelectedProfileName()
        {
            switch (GetNumRow())
            {
                case 0:
                    return (string)Profile1Tab.Header;
                case 1:
                    return (string)Profile2Tab.Header;
                case 2:
                    return (string)Profile3Tab.Header;
                case 3:
                    return (string)Profile4Tab.Header;
            }
            return string.Empty;
        }
            
        private void profil_Grid_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Finds which of the four name boxes raised the event and sets NamePage to its text on a
        /// TemplateHlavniMapy over every row of that page.
        /// </summary>
        private void profilNazev_TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            for (int i = 0; i < textBox.Length; i++)
            {
                if (sender == textBox[i])
                {                   
                    foreach (DataRow dr in dataTables[i].Rows)
                    {
                        TemplateHlavniMapy tm = new TemplateHlavniMapy(dr);
                        tm.NamePage = textBox[i].Text;                                                
                        // The caption is set inside the row loop, so on a page with no rows the
                        // tab caption does not follow the box.
                        tabItem[i].Header = textBox[i].Text;
                    }
                }
            }     
        }

        /// <summary>
        /// One handler serves the add, delete, move up and move down buttons of all four pages. The
        /// sender picks the action and the selected tab picks the page.
        /// </summary>
        private void BtnClickAdd(object sender, RoutedEventArgs e)
        {
            // The page index is read once and used for the add, delete and refresh steps. The move
            // steps call GetNumRow again.
            int tmRows = GetNumRow();
          
            if ((sender == Profile1AddButton || sender == Profile2AddButton || sender == Profile3AddButton || sender == Profile4AddButton) )
            {
                Register();

                // The page grid is enabled once its table has a row.
                if (((DataView)dataGrids[tmRows].ItemsSource).Table.Rows.Count > 0)
                {
                    grid[tmRows].IsEnabled = true;
                }
            }                

            if ((sender == Profile1DeleteButton || sender == Profile2DeleteButton || sender == Profile3DeleteButton || sender == Profile4DeleteButton))
            {
                // Deletes only when the selected item is a DataRowView. Rows.Remove takes the row
                // out of the table at once, so neither the grid nor Save_QbmdData sees it again.
                if (((DataView)dataGrids[tmRows].ItemsSource).Table.Rows.Count > 0 && dataGrids[tmRows].SelectedItem is DataRowView)
                {              
                    ((DataView)dataGrids[tmRows].ItemsSource).Table.Rows.Remove(((DataRowView)dataGrids[tmRows].SelectedItem).Row);

                    // Selects the last remaining item. With no rows left the index becomes -1,
                    // which clears the selection.
                    dataGrids[tmRows].SelectedIndex = dataGrids[tmRows].Items.Count -1 ;
                }

                // An empty page disables its grid until Add gives it a row again.
                if (((DataView)dataGrids[tmRows].ItemsSource).Table.Rows.Count == 0)
                {
                    grid[tmRows].IsEnabled = false;                    
                }              
            }

            // MoveSelectedRow takes true to move up and false to move down.
            if (sender == Profile1MoveUpButton || sender == Profile2MoveUpButton || sender == Profile3MoveUpButton || sender == Profile4MoveUpButton)
            {                
                mainWindow.MoveSelectedRow(dataGrids[GetNumRow()], true);
            }

            if (sender == Profile1MoveDownButton || sender == Profile2MoveDownButton || sender == Profile3MoveDownButton || sender == Profile4MoveDownButton)
            {               
                mainWindow.MoveSelectedRow(dataGrids[GetNumRow()], false);
            }

            // Buttons are refreshed after every action so they match the new row count and
            // selection.
            mainWindow.UpdateGridButtons(dataGrids, tmRows, btnAdd, btnRemove);            
        }

        /// <summary>
        /// Refreshes the buttons for the newly selected tab.
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(dataGrids, GetNumRow(), btnAdd, btnRemove);  }

        /// <summary>
        /// Refreshes the buttons when the grid selection changes.
        /// </summary>
        private void dataCell_Changed(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(dataGrids, GetNumRow(), btnAdd, btnRemove);            
        }

        /// <summary>
        /// Writes the four page tables back into qbmd. MapaHodnot is rebuilt in page order and then
        /// row order, PocetStranek is raised to cover the highest page used, and NazevStranky gets
        /// the page names. The dialog then closes with a true result.
        /// </summary>
        private void Save_QbmdData(object sender, RoutedEventArgs e)
        {              
            // A fresh list drops all earlier elements. Only rows that produce an element below
            // come back.
            qbmd.MapaHodnot = new List<QUICKBUTTONPRVEKMAPY>();

            for (int i = 0; i < dataGrids.Length; i++)
            {
                foreach (DataRow dr in ((DataView)dataGrids[i].ItemsSource).Table.Rows)
                {
                    TemplateHlavniMapy tm = new TemplateHlavniMapy(dr);                    
                    
                    // PocetStranek only grows here, and it grows before the Mod < 4 check. Rows
                    // with Mod 0 and 2 make it at least 3, and a row with Mod 5 would make it 6
                    // even though that row is skipped.
                    if (qbmd.PocetStranek < tm.Mod + 1)
                    {
                        qbmd.PocetStranek = (byte)(tm.Mod + 1);
                    }

                    if (tm.Mod < 4)
                    {
                        QUICKBUTTONPRVEKMAPY qb = new QUICKBUTTONPRVEKMAPY(qbmd);

                        // Velicina decides how the row becomes an element. A type with no case
                        // below adds nothing.
                        switch (tm.Velicina)
                        {
                            case TypDat.Archivovana_Log:
                            case TypDat.Archivovana_Int:
                            case TypDat.Okamzita_Float:
                            case TypDat.Okamzita_Str:
                            case TypDat.Okamzita_Double:
                            case TypDat.Okamzita_Long:
                                // Archived and instant values must match a node two levels below
                                // the first root node, or the row adds nothing. The search does
                                // not stop at a match, so each matching node adds qb again.
                                foreach (TreeNodeStructure tns in qbmd.OwnerTreeStructure.Nodes[0].Nodes)
                                    foreach (TreeNodeStructure tns1 in tns.Nodes)
                                    {
                                        switch (tm.Velicina)
                                        {
                                            case TypDat.Archivovana_Log:
                                            case TypDat.Okamzita_Double:
                                                // Matches by base tag type and by number. The &&
                                                // order runs the OBJEKTCISLODATA cast only for tags
                                                // with MajiArchivniNeboOkamzitouHodnotu set, and a
                                                // tag of another class would throw
                                                // InvalidCastException.
                                                if (tns1.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && PrevedNaZakladniTypZnacky(tns1.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(tm.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)tns1.Tag).Cislo == tm.NumberMeasurand)
                                                {
                                                    if (tm.Velicina == TypDat.Archivovana_Log)
                                                    {
                                                        // The byte cast keeps only the low eight bits, so an
                                                        // id of 300 is stored as 44.
                                                        qb.IdParametruVeliciny = (byte)tm.IdParameter;
                                                    }
                                                    qb.Bit_Velicina = tm.Velicina;
                                                    qb.Bit_Stranka = tm.Mod;
                                                    qb.AdresaDat.Update((OBJEKTCISLODATA)tns1.Tag);
                                                    qb.SetTypZdroje(tns1.Tag.Typ);
                                                    qbmd.MapaHodnot.Add(qb);
                                                }
                                                break;
                                            case TypDat.Archivovana_Int:
                                            case TypDat.Okamzita_Long:
                                                // Matches the database id against VisualAddress. In
                                                // the default unchecked context the ushort cast
                                                // keeps the low 16 bits, so 70000 compares as 4464.
                                                // The stored address comes from the row, not from
                                                // the tag.
                                                if (tns1.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)tns1.Tag).IDVDatabazi == (ushort)tm.VisualAddress)
                                                {
                                                    if (tm.Velicina == TypDat.Archivovana_Int)
                                                    {
                                                        qb.IdParametruVeliciny = (byte)tm.IdParameter;
                                                    }
                                                    qb.Bit_Velicina = tm.Velicina;
                                                    qb.Bit_Stranka = tm.Mod;
                                                    qb.AdresaDat.Adresa = tm.VisualAddress;
                                                    qb.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                                                    qb.SetTypZdroje(tns1.Tag.Typ);
                                                    qbmd.MapaHodnot.Add(qb);
                                                }
                                                break;
                                            case TypDat.Okamzita_Float:
                                                // Uses the same match as the log case, but the
                                                // parameter id is always kept.
                                                if (tns1.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && PrevedNaZakladniTypZnacky(tns1.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(tm.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)tns1.Tag).Cislo == tm.NumberMeasurand)
                                                {
                                                    qb.Bit_Velicina = tm.Velicina;
                                                    qb.Bit_Stranka = tm.Mod;
                                                    qb.AdresaDat.Update((OBJEKTCISLODATA)tns1.Tag);
                                                    qb.IdParametruVeliciny = (byte)tm.IdParameter;
                                                    qb.SetTypZdroje(tns1.Tag.Typ);
                                                    qbmd.MapaHodnot.Add(qb);
                                                }
                                                break;
                                            case TypDat.Okamzita_Str:
                                                // Uses the same match as the integer case, with the
                                                // parameter id kept.
                                                if (tns1.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)tns1.Tag).IDVDatabazi == (ushort)tm.VisualAddress)
                                                {
                                                    qb.Bit_Velicina = tm.Velicina;
                                                    qb.Bit_Stranka = tm.Mod;
                                                    qb.AdresaDat.Adresa = tm.VisualAddress;
                                                    qb.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                                                    qb.IdParametruVeliciny = (byte)tm.IdParameter;
                                                    qb.SetTypZdroje(tns1.Tag.Typ);
                                                    qbmd.MapaHodnot.Add(qb);
                                                }
                                                break;
                                        }
                                    }
                                break;
                            // Bit and external rows need no tree lookup and are always added.
                            case TypDat.Vstup_Bit:
                            case TypDat.Vystup_Bit:
                            case TypDat.External:
                                qb.Bit_Velicina = tm.Velicina;
                                qb.Bit_Stranka = tm.Mod;
                                // External keeps IdParameter as the parameter id. Input and output
                                // bits use it as the data address instead.
                                if (tm.Velicina == TypDat.External)
                                {
                                    qb.IdParametruVeliciny = (byte)tm.IdParameter;
                                }
                                else
                                {
                                    qb.AdresaDat.Adresa = (uint)tm.IdParameter;
                                }
                                qbmd.MapaHodnot.Add(qb);
                                break;
                            case TypDat.Termostat:
                                qb.Bit_Velicina = tm.Velicina;
                                qb.Bit_Stranka = tm.Mod;
                                // A thermostat's address comes from the row's Value.
                                qb.AdresaDat.Adresa = tm.Value;
                                qbmd.MapaHodnot.Add(qb);
                                break;
                            // Button rows store TypeMeasurand as the element type, IdParameter as
                            // the address and the row's Name as the element name.
                            case TypDat.Tlacitko:
                                qb.Bit_Velicina = tm.Velicina;
                                qb.Bit_Stranka = tm.Mod;
                                qb.Bit_TypPrvku = (byte)tm.TypeMeasurand;
                                qb.AdresaDat.Adresa = (uint)tm.IdParameter;
                                qb.Nazev = tm.Name;
                                qbmd.MapaHodnot.Add(qb);
                                break;
                        }
                    }
                }
            }

            // A second pass sets the page names. For a page with several rows the last row read
            // wins, and a page with no rows keeps its old name.
            for (int i = 0; i < dataGrids.Length; i++)
            {
                foreach (DataRow dr in ((DataView)dataGrids[i].ItemsSource).Table.Rows)
                {
                    TemplateHlavniMapy tm = new TemplateHlavniMapy(dr);

                    if (tm.Mod < 4)
                    {
                        // An empty NamePage falls back to the page number as text, so a nameless
                        // page 2 is named "2".
                        if (tm.NamePage.Length > 0)
                        {
                            qbmd.NazevStranky[tm.Mod] = tm.NamePage;
                        }
                        else
                        {
                            qbmd.NazevStranky[tm.Mod] = tm.Mod.ToString();
                        }
                    }
                }
            }
        
            // Setting DialogResult to true makes the caller's ShowDialog return true.
            DialogResult = true;
            Close();
        }
    }
}
