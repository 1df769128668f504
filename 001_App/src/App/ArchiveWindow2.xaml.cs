/*
 * Lets a technician pick a saved device data file, checks that it starts with an expected header,
 * and enables a button for each stored record that SqliteStore reports as present in it. LoadFile
 * sets FilePath and the button states, and every later click reads its tables from FilePath
 * through the same Service instance. Export clicks open a fresh ArchiveWindow, bind each chosen
 * table into its matching grid and set the window title from the owner's selectedTree. View clicks
 * decode the stored parameter structure and values from Base64 and either show them in a
 * ModulesWindow or open a ParameterWindow tab on the owner. The structureData and valueData
 * fields are rewritten on each of these clicks.
 */
using System;

namespace App
{
    public sealed partial class ArchiveWindow2 : System.Windows.Window
    {
        /// <summary>
        /// Owner window passed to both constructors; it receives messages, paths, the selected
        /// tree, the current test and the parameter tab.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// Decoded test bytes, set in OnViewClick just before they are wrapped in a ModuleDirectory for
        /// the owner's CurrentTest.
        /// </summary>
        private System.Byte[] testData;

        /// <summary>
        /// Decoded parameter structure bytes, overwritten by both LoadSelectedTree and OnViewClick
        /// from the first row of the parameter table.
        /// </summary>
        private System.Byte[] structureData;

        /// <summary>
        /// Decoded parameter value bytes, always decoded in pair with structureData so that both
        /// come from the same row.
        /// </summary>
        private System.Byte[] valueData;

        /// <summary>
        /// Data access used for every RecordExists and QueryTable call. It must exist before
        /// LoadFile runs, because enabling the buttons queries it.
        /// </summary>
        public SqliteStore Service;

        /// <summary>
        /// Read when the parameter view is opened: if true, this window closes once the tab is
        /// open.
        /// </summary>
        internal System.Boolean closeAfterOpen;

        /// <summary>
        /// Empty until LoadFile succeeds. ResetFile does not clear it, so a failed load leaves the
        /// previous value in place while all buttons are disabled.
        /// </summary>
        public System.String FilePath = System.String.Empty;

        /// <summary>
        /// Opens with no file: every button starts disabled and the licence-only panel is shown or
        /// hidden before the user browses.
        /// </summary>
        public ArchiveWindow2(MainWindow owner)
        {
            this.InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.mainWindow = owner;
            this.DisableButtons();
            this.ApplyLicenseVisibility();
            // Clears the owner's export password each time this window is created.
            this.mainWindow.ClearExportPassword();
            this.Service = new SqliteStore();
        }

        /// <summary>
        /// Opens with a file already chosen. Service is created before LoadFile because LoadFile
        /// enables buttons through Service.RecordExists.
        /// </summary>
        public ArchiveWindow2(MainWindow owner, System.String fileName)
        {
            this.InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.mainWindow = owner;
            this.Service = new SqliteStore();
            // Buttons are disabled first, so a failed load leaves them all off and a successful
            // one turns on only the records that exist.
            this.DisableButtons();
            this.ApplyLicenseVisibility();
            this.LoadFile(fileName);
            this.mainWindow.ClearExportPassword();
        }

        /// <summary>
        /// Collapsing first and then showing only when jeTovarniKlic is true makes the result
        /// depend only on the flag's current value, so calling this again is harmless. The panel
        /// holds the tenth to thirteenth export buttons; their IsEnabled state is still set
        /// elsewhere whether the panel is visible or not.
        /// </summary>
        internal void ApplyLicenseVisibility()
        {
            this.ExportPanel.Visibility = System.Windows.Visibility.Collapsed;
            Boolean isFactoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if ( isFactoryKey )
                this.ExportPanel.Visibility = System.Windows.Visibility.Visible;
        }

        public void OnCommandExecuted(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
        }

        /// <summary>
        /// Bound to ApplicationCommands.Close in the markup, so the standard close gesture closes
        /// this window.
        /// </summary>
        public void OnCloseExecuted(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            this.Close();
        }

        /// <summary>
        /// Lets the user choose a file. A chosen name that contains a given StringTable text is not
        /// loaded but goes through ResetFile, which shows the invalid-file message and disables
        /// everything.
        /// </summary>
        private void OnBrowseClick(System.Object sender, System.Windows.RoutedEventArgs args)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = StringTable.Get(-434635899);
            // The starting folder comes from the archive directory kind plus the owner's unit
            // label. After a confirmed choice the folder is remembered, so the next browse starts
            // there.
            DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.Archive, dialog, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.Archive));
            // A cancelled or closed dialog gives null, which GetValueOrDefault turns into false,
            // so nothing changes.
            Boolean accepted = dialog.ShowDialog().GetValueOrDefault();
            if ( accepted )
            {
                DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.Archive, dialog);
                Boolean rejected = dialog.FileName.Contains(StringTable.Get(-434699152));
                if ( rejected )
                    this.ResetFile();
                else
                    this.LoadFile(dialog.FileName);
            }
        }

        /// <summary>
        /// Returns true only when the file exists, is at least as long as the header, and its first
        /// bytes equal the header byte for byte. For example, with a 4-byte header a 3-byte file
        /// returns false without being opened.
        /// </summary>
        public System.Boolean HasValidHeader(System.String path)
        {
            // The expected header is the StringTable text encoded as ASCII, so its length in bytes
            // equals its length in characters.
            System.Byte[] header = System.Text.Encoding.ASCII.GetBytes(StringTable.Get(-434635863));
            System.Boolean tooShort = !System.IO.File.Exists(path) || new System.IO.FileInfo(path).Length < header.Length;
            if ( tooShort )
                return false;
            
            System.Int32 index;
            System.IO.FileStream stream;
            System.Byte[] buffer;
            try
            {
                stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                
                using ( stream )
                {
                    buffer = new System.Byte[header.Length];
                    stream.Read(buffer, 0, header.Length);
                    index = 0;
                    // Compares exactly header.Length bytes; the first mismatch returns false at
                    // once, and the rest of the file is never read.
                    while ( index < header.Length )
                    {
                        Boolean differs = buffer[index] != header[index];
                        if ( differs )
                            return false;
                        
                        index++;
                    }
                    
                    return true;
                }
            }
            catch ( System.IO.IOException )
            {
                // Only IOException is turned into false here. Other exceptions reach the caller,
                // where LoadFile's catch-all handles them.
                return false;
            }
        }

        /// <summary>
        /// Accepts either a plain file name or one that already carries the StringTable prefix. Any
        /// failure, from the header check or from enabling the buttons, ends in ResetFile.
        /// </summary>
        internal void LoadFile(System.String fileName)
        {
            try
            {
                // A plain name gets the prefix added and its header checked. A name that already
                // has the prefix is used as it is, with no header check and no change to the
                // owner's DatabasePath.
                System.Boolean hasPrefix = fileName.Contains(StringTable.Get(-434692032));
                if ( !hasPrefix )
                {
                    System.String fullPath = System.IO.Path.GetFullPath(fileName);
                    // FilePath joins the prefix to the name as given, while DatabasePath below
                    // joins it to the full path. For a relative name the two therefore differ.
                    this.FilePath = StringTable.Get(-434692032) + fileName;
                    this.mainWindow.Paths.DatabasePath = StringTable.Get(-434692032) + fullPath;
                    Boolean invalid = !this.HasValidHeader(fullPath);
                    if ( invalid )
                        throw new System.Exception(CommonCore.Properties.Resources.sNespravnySoubor);
                }
                else
                    this.FilePath = fileName;
                
                this.PathLabel.Content = this.FilePath;
                // The tooltip is a panel built by the owner from the same path string that the
                // label shows.
                this.PathLabel.ToolTip = this.mainWindow.CreateWarningPanel(this.FilePath);
                // Runs only after FilePath is set, because every RecordExists call reads it.
                this.EnableAvailableButtons();
            }
            catch
            {
                // ResetFile already shows the invalid-file message. With jeTovarniKlic set,
                // ThrowError then reports a second StringTable message as well.
                this.ResetFile();
                Boolean isFactoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                if ( isFactoryKey )
                    this.mainWindow.ThrowError(StringTable.Get(-434635693));
                
            }
        }

        /// <summary>
        /// Returns the window to its no-file state and tells the user. The owner's export password
        /// is cleared, but FilePath and the decoded byte fields are left as they are.
        /// </summary>
        internal void ResetFile()
        {
            this.PathLabel.Content = System.String.Empty;
            this.PathLabel.ToolTip = null;
            this.DisableButtons();
            this.mainWindow.ShowMessage(CommonCore.Properties.Resources.sNespravnySoubor);
            this.mainWindow.ClearExportPassword();
        }

        /// <summary>
        /// Turns off every export and view button, including ExportAll and the ones inside the
        /// licence panel.
        /// </summary>
        private void DisableButtons()
        {
            this.ExportPrimaryButton.IsEnabled = false;
            this.ExportSecondaryButton.IsEnabled = false;
            this.ExportThirdButton.IsEnabled = false;
            this.ExportFourthButton.IsEnabled = false;
            this.ExportSixthButton.IsEnabled = false;
            this.ExportTenthButton.IsEnabled = false;
            this.ExportEleventhButton.IsEnabled = false;
            this.ExportFifthButton.IsEnabled = false;
            this.ExportSeventhButton.IsEnabled = false;
            this.ExportEighthButton.IsEnabled = false;
            this.ExportTwelfthButton.IsEnabled = false;
            this.ExportNinthButton.IsEnabled = false;
            this.ExportThirteenthButton.IsEnabled = false;
            this.ExportAllButton.IsEnabled = false;
            this.ViewTreeButton.IsEnabled = false;
            this.OpenParametersButton.IsEnabled = false;
        }

        /// <summary>
        /// Each button follows RecordExists for its own StringTable key on the current FilePath.
        /// The keys must stay paired with the ones OnExportClick and OnViewClick query for the same
        /// button.
        /// </summary>
        private void EnableAvailableButtons()
        {
            this.ExportPrimaryButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669707));
            this.ExportSecondaryButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669797));
            this.ExportThirdButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669810));
            this.ExportFourthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669773));
            this.ExportSixthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669788));
            this.ExportTenthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669623));
            this.ExportEleventhButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669572));
            this.ExportFifthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669597));
            this.ExportSeventhButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669673));
            this.ExportEighthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669637));
            this.ExportTwelfthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669657));
            this.ExportNinthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669489));
            this.ExportThirteenthButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434669454));
            this.ViewTreeButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434691986));
            this.OpenParametersButton.IsEnabled = this.Service.RecordExists(this.FilePath, StringTable.Get(-434670080));
            // ExportAll is enabled when at least one of the thirteen single export buttons is
            // enabled. The tree and parameter buttons do not count, so a file holding only
            // parameters leaves ExportAll off.
            Boolean anyEnabled = this.ExportPrimaryButton.IsEnabled || this.ExportSecondaryButton.IsEnabled || this.ExportThirdButton.IsEnabled || this.ExportFourthButton.IsEnabled || this.ExportSixthButton.IsEnabled || this.ExportTenthButton.IsEnabled || this.ExportEleventhButton.IsEnabled || this.ExportFifthButton.IsEnabled || this.ExportSeventhButton.IsEnabled || this.ExportEighthButton.IsEnabled || this.ExportTwelfthButton.IsEnabled || this.ExportNinthButton.IsEnabled || this.ExportThirteenthButton.IsEnabled;
            if ( anyEnabled )
                this.ExportAllButton.IsEnabled = true;
            else
                this.ExportAllButton.IsEnabled = false;
        }

        /// <summary>
        /// Shared by all export buttons; the sender decides which tables are loaded. Each click
        /// opens a new ArchiveWindow, even when no branch below matches.
        /// </summary>
        private void OnExportClick(System.Object sender, System.Windows.RoutedEventArgs args)
        {
            ArchiveWindow window = new ArchiveWindow(this.mainWindow, false);
            System.Data.DataTable table = new System.Data.DataTable();
            window.Show();
            // Must run before the title is built at the end, because the title reads the owner's
            // selectedTree, which this call sets or clears.
            this.LoadSelectedTree();
            Boolean isPrimary = sender == (System.Object)this.ExportPrimaryButton;
            if ( isPrimary )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669707));
                // The Tables slot, the grid Tag and the grid bound must match for each archive.
                // The enum value passed to BindArchiveGrids matches the number in the grid's name,
                // for example ArchiveType3Grid gets 3.
                window.Tables[0] = table;
                window.ArchiveType1Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)1, table);
            }
            
            Boolean isSecondary = sender == (System.Object)this.ExportSecondaryButton;
            if ( isSecondary )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669797));
                window.Tables[1] = table;
                window.ArchiveType3Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)3, table);
            }
            
            Boolean isThird = sender == (System.Object)this.ExportThirdButton;
            if ( isThird )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669810));
                window.Tables[2] = table;
                window.AlarmsGrid.Tag = (System.Object)table;
                // AlarmsGrid takes enum value 4 and Tables slot 2.
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)4, table);
            }
            
            Boolean isFourth = sender == (System.Object)this.ExportFourthButton;
            if ( isFourth )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669773));
                window.Tables[3] = table;
                window.ArchiveType9Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)9, table);
            }
            
            Boolean isSixth = sender == (System.Object)this.ExportSixthButton;
            if ( isSixth )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669788));
                window.Tables[4] = table;
                window.ArchiveType0Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)0, table);
            }
            
            Boolean isTenth = sender == (System.Object)this.ExportTenthButton;
            if ( isTenth )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669623));
                window.Tables[5] = table;
                window.ArchiveType6Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)6, table);
            }
            
            Boolean isEleventh = sender == (System.Object)this.ExportEleventhButton;
            if ( isEleventh )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669572));
                window.Tables[6] = table;
                window.ArchiveType7Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)7, table);
            }
            
            Boolean isFifth = sender == (System.Object)this.ExportFifthButton;
            if ( isFifth )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669597));
                window.Tables[7] = table;
                window.ArchiveType2Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)2, table);
            }
            
            Boolean isSeventh = sender == (System.Object)this.ExportSeventhButton;
            if ( isSeventh )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669673));
                window.Tables[8] = table;
                window.ArchiveType8Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)8, table);
            }             
            
            Boolean isEighth = sender == (System.Object)this.ExportEighthButton;
            if ( isEighth )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669637));
                window.Tables[9] = table;
                window.ArchiveType10Grid.Tag = (System.Object)table;
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)10, table);
            }             
            
            Boolean isTwelfth = sender == (System.Object)this.ExportTwelfthButton;
            if ( isTwelfth )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669657));
                window.Tables[10] = table;
                window.ArchiveGrid.Tag = (System.Object)table;
                // ArchiveGrid takes enum value 11 and Tables slot 10.
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)11, table);
            }             
            
            Boolean isNinth = sender == (System.Object)this.ExportNinthButton;
            if ( isNinth )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669489));
                window.Tables[11] = table;
                window.ConfigGrid.Tag = (System.Object)table;
                // Unlike the other branches, the third argument here is a separate table queried
                // by its own key, not the same table again.
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)5, this.Service.QueryTable(this.FilePath, StringTable.Get(-434669955)));
            }
            
            Boolean isThirteenth = sender == (System.Object)this.ExportThirteenthButton;
            if ( isThirteenth )
            {
                // This branch only binds: no Tables slot or grid Tag is set for it.
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669454));
                window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)13, table);
            }
            
            Boolean isAll = sender == (System.Object)this.ExportAllButton;
            // Loads the nine archives whose buttons sit outside ExportPanel, each using the same
            // slot, grid and enum value as its single-button branch. A null table is skipped, so
            // missing records leave their slots untouched.
            if ( isAll )
            {
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669707));
                if ( table != null )
                {
                    window.Tables[0] = table;
                    window.ArchiveType1Grid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)1, table);
                }
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669797));
                if ( table != null )
                {
                    window.Tables[1] = table;
                    window.ArchiveType3Grid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)3, table);
                }
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669810));
                if ( table != null )
                {
                    window.Tables[2] = table;
                    window.AlarmsGrid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)4, table);
                }
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669773));
                if ( table != null )
                {
                    window.Tables[3] = table;
                    window.ArchiveType9Grid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)9, table);
                }
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669788));
                if ( table != null )
                {
                    window.Tables[4] = table;
                    window.ArchiveType0Grid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)0, table);
                }
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669597));
                if ( table != null )
                {
                    window.Tables[7] = table;
                    window.ArchiveType2Grid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)2, table);
                }
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669673));
                if ( table != null )
                {
                    window.Tables[8] = table;
                    window.ArchiveType8Grid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)8, table);
                }
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669637));
                if ( table != null )
                {
                    window.Tables[9] = table;
                    window.ArchiveType10Grid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)10, table);
                } 
                
                table = this.Service.QueryTable(this.FilePath, StringTable.Get(-434669489));
                if ( table != null )
                {
                    window.Tables[11] = table;
                    window.ConfigGrid.Tag = (System.Object)table;
                    window.BindArchiveGrids(table, (Telves.Comms.Core.Enums.ARCHIVETYPE)5, this.Service.QueryTable(this.FilePath, StringTable.Get(-434669955)));
                }
            }
            
            // Runs after all binding, so the licence state applies to whichever grids were filled.
            window.ApplyLicenseState();
            // The title is sArchiv, then StringTable texts around the station identity. The
            // identity is built from the selectedTree that LoadSelectedTree set for this file.
            window.Title = CommonCore.Properties.Resources.sArchiv + StringTable.Get(-434671589) + this.mainWindow.BuildStationIdentity(this.mainWindow.selectedTree) + StringTable.Get(-434671600);
        }

        /// <summary>
        /// Sets the owner's selectedTree from the parameter table of the current file, or to null
        /// when the query gives no table.
        /// </summary>
        private void LoadSelectedTree()
        {
            System.Data.DataTable parameters = this.Service.QueryTable(this.FilePath, StringTable.Get(-434670080));
            Boolean found = parameters != null;
            if ( found )
            {
                // Reads both values from the first row, finding each column by its StringTable
                // name, and decodes them from Base64. The tree is then built from the two arrays
                // with the flag false.
                this.structureData = System.Convert.FromBase64String((System.String)parameters.Rows[0].ItemArray[parameters.Columns.IndexOf(StringTable.Get(-434635564))]);
                this.valueData = System.Convert.FromBase64String((System.String)parameters.Rows[0].ItemArray[parameters.Columns.IndexOf(StringTable.Get(-434635521))]);
                this.mainWindow.selectedTree = Telves.Comms.Core.DataFabric.PARAM.CreateTreeStructureFromArray(this.structureData, this.valueData, false);
            }             
            else
                this.mainWindow.selectedTree = null;             
        }

        /// <summary>
        /// Shared by the tree and parameter buttons. The parameter table is decoded on every click
        /// before the sender is checked, so both buttons rely on it having a first row.
        /// </summary>
        private void OnViewClick(System.Object sender, System.Windows.RoutedEventArgs args)
        {
            System.Data.DataTable parameters = this.Service.QueryTable(this.FilePath, StringTable.Get(-434670080));
            System.Data.DataTable tests = this.Service.QueryTable(this.FilePath, StringTable.Get(-434691986));
            if ( parameters == null )
                return;
            
            this.structureData = System.Convert.FromBase64String((System.String)parameters.Rows[0].ItemArray[parameters.Columns.IndexOf(StringTable.Get(-434635564))]);
            this.valueData = System.Convert.FromBase64String((System.String)parameters.Rows[0].ItemArray[parameters.Columns.IndexOf(StringTable.Get(-434635521))]);
            // Test data is read only when the test table exists, has a first row, and the fourth
            // item of that row is neither null nor a database null. Otherwise CurrentTest stays as
            // it was and no tree window opens.
            Boolean hasTest = tests != null && tests.Rows.Count > 0 && tests.Rows[0].ItemArray[3] != null && tests.Rows[0].ItemArray[3] != System.DBNull.Value;
            if ( hasTest )
            {
                // The test column is found by the same StringTable name as the table key, then
                // decoded from Base64 and set as the owner's current test.
                this.testData = System.Convert.FromBase64String((System.String)tests.Rows[0].ItemArray[tests.Columns.IndexOf(StringTable.Get(-434691986))]);
                this.mainWindow.CurrentTest = new ModuleDirectory(this.testData);
                Boolean isViewTree = sender == (System.Object)this.ViewTreeButton;
                if ( isViewTree )
                {
                    // Builds a new tree from the just-decoded arrays instead of reusing the
                    // owner's selectedTree, so the window reflects this file even when no export
                    // has run.
                    ModulesWindow treeWindow = new ModulesWindow(this.mainWindow, Telves.Comms.Core.DataFabric.PARAM.CreateTreeStructureFromArray(this.structureData, this.valueData, false));
                    treeWindow.Show();
                }
            }
            
            // Not tied to hasTest: the parameter tab opens whether or not test data was found.
            Boolean isOpenParameters = sender == (System.Object)this.OpenParametersButton;
            if ( isOpenParameters )
            {
                try
                {
                    // Both the CLASSIC and ATM tabs are closed before the new view opens under
                    // ATM, so only one parameter tab from this file remains.
                    this.mainWindow.CloseTab(this.mainWindow.GetTabTitle(DisplayMode.ConfigMode.CLASSIC));
                    this.mainWindow.CloseTab(this.mainWindow.GetTabTitle(DisplayMode.ConfigMode.ATM));
                    // The new ParameterWindow is stored as the owner's DetailView and receives the
                    // same arrays decoded above.
                    this.mainWindow.DetailView = new ParameterWindow(this.mainWindow, this.structureData, this.valueData);
                    this.mainWindow.OpenTab(DisplayMode.ConfigMode.ATM, this.mainWindow.DetailView);
                    // When set, this window closes once the tab is open, and the owner's
                    // ExpiryWindow is minimized if one exists.
                    if ( this.closeAfterOpen )
                    {
                        this.Close();
                        Boolean hasExpiryWindow = this.mainWindow.ExpiryWindow != null;
                        if ( hasExpiryWindow )
                            this.mainWindow.ExpiryWindow.WindowState = System.Windows.WindowState.Minimized;                        
                    }
                }
                catch ( System.Exception ex )
                {
                    // Any failure while swapping tabs is shown as the full exception text rather
                    // than passed on.
                    this.mainWindow.ShowMessage(ex.ToString());
                }
            }
        }
    }
}
