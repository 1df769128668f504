/*
 * Helpers for the configuration main window that fall into a few groups: SQL and file-backed data
 * access, input validation for addresses and ports, key- and license-dependent UI gating, process
 * launching, and DataGrid row handling. Key checks read static flags on AHoHASP.HASP.HaspInfo and
 * the first row of ArchiveTable2, so that table must be filled before the admin and save paths
 * run. Several methods marshal work onto the application dispatcher with a synchronous Invoke and
 * read the result back from a small state object afterwards. SetTreeStructure stores
 * CurrentStructure and derives the ConnectionInfo paths that later data access relies on.
 */
namespace App.Configuration {
    using System;
    using System.Data;
    using System.Linq;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Runs the query text exactly as given against the connection string that KeyManager
        /// returns and buffers every row into a new DataTable. The command timeout is set to 120
        /// seconds. Fill leaves a connection it did not open itself still open, so the explicit
        /// Close ends it before the using blocks dispose the connection, adapter and command.
        /// </summary>
        internal System.Data.DataTable QueryTable(string query) {
            string connectionString = KeyManager.ClassKeyManager.GetInitString(ResourceStrings.jj(-103284364));
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(connectionString))
            using (System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter())
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(query, connection)) {
                connection.Open();
                System.Data.DataTable table = new System.Data.DataTable();
                adapter.SelectCommand = command;
                adapter.SelectCommand.CommandTimeout = 120;
                adapter.Fill(table);
                connection.Close();
                return table;
            }
        }
        
        /// <summary>
        /// An empty string passes, because All is true over no elements. A null string throws from
        /// LINQ.
        /// </summary>
        public static bool IsAsciiOnly(string text) {
            bool printable = text.All(delegate(char c) { return (c >= 32) && (c <= 126); }); //True if all characters are printable.
            return printable;
        }
        
        public static bool IsIpAddress(string text) {
            bool result;
            if (string.IsNullOrWhiteSpace(text)) {
                result = false;
            }
            else {
                string[] parts = text.Split('.');
                if (parts.Length != 4) {
                    result = false;
                }
                else {
                    result = true;
                    foreach (string part in parts) {
                        byte value;
                        // byte.TryParse with default styles also accepts leading zeros and
                        // surrounding whitespace, so "01" counts as a valid part.
                        if (!byte.TryParse(part, out value)) {
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }
        
        public static bool IsHostAndPort(string text) {
            bool result;
            if (string.IsNullOrWhiteSpace(text)) {
                result = false;
            }
            else {
                string[] parts = text.Split(':');
                if (parts.Length != 2) {
                    result = false;
                }
                else {
                    string host = parts[0];
                    string port = parts[1];
                    if (!IsIpAddress(host)) {
                        result = false;
                    }
                    else {
                        ushort portNumber;
                        if (!ushort.TryParse(port, out portNumber)) {
                            result = false;
                        }
                        else {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Visibility is changed only when OemVersion is 16; for any other version the button is
        /// left in whatever state it already has.
        /// </summary>
        private void UpdateAdminButton() {
            if (this.OemVersion == (Telves.Comms.Core.Enums.OEM_Version)16) {
                bool allowed = this.IsAdminAllowed(this.OemVersion);
                if (allowed) {
                    this.AdminButton.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    this.AdminButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
        
        internal bool IsAdminAllowed(Telves.Comms.Core.Enums.OEM_Version version) {
            bool allowed;
            // Allowed for every version other than 16, or whenever jeTovarniKlic is set. Otherwise
            // the integer field in the first row of ArchiveTable2 must be 0, which means that
            // table needs at least one row when neither of the earlier conditions holds.
            bool condition = version != (Telves.Comms.Core.Enums.OEM_Version)16 || AHoHASP.HASP.HaspInfo.jeTovarniKlic || (AHoHASP.HASP.HaspInfo.jeTovarniKlic == false && version == (Telves.Comms.Core.Enums.OEM_Version)16 && this.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103284147)) == 0);
            if (condition) {
                allowed = true;
            }
            else {
                allowed = false;
            }
            return allowed;
        }
        
        /// <summary>
        /// Launches the resource-named program with the path wrapped in quotes, so a path
        /// containing spaces stays one argument. On any launch failure it falls back to
        /// StartProcess with a second resource-named program, and that call reports its own
        /// failure.
        /// </summary>
        internal void OpenDocument(string path) {
            try {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = ResourceStrings.jj(-103272933);
                process.StartInfo.Arguments = "\"" + path + "\"";
                process.Start();
            }
            catch (Exception ) {
                this.StartProcess(ResourceStrings.jj(-103272849), path);
            }
        }
        
        /// <summary>
        /// The device selection is cleared only after the window has been shown.
        /// </summary>
        internal void ShowServiceWindow() {
            DeviceReaderWindow window = new DeviceReaderWindow(this);
            window.Show();
            window.ClearDeviceSelection();
        }
        
        /// <summary>
        /// Dispatcher.Invoke is synchronous, so this returns only after centering.CenterWindow has
        /// run for the given window on the UI thread.
        /// </summary>
        internal void ShowOnDispatcher(System.Windows.Window window) {
            WindowCentering centering = new WindowCentering();
            centering.Window = window;
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(centering.CenterWindow));
        }
        
        /// <summary>
        /// Joins two resource labels, each followed by the same resource separator, with the
        /// station name and the instrument serial text. Another separator is placed between the two
        /// pairs.
        /// </summary>
        internal string BuildStationLabel(Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure) {
            string label = CommonCore.Properties.Resources.sIdentifikaceStanice + ResourceStrings.jj(-103267667) + structure.SystemData.NazevStanice + ResourceStrings.jj(-103266925) + CommonCore.Properties.Resources.sVyrobniC + ResourceStrings.jj(-103267667) + structure.ConstParam.VyrobniCisloPristrojeText;
            return label;
        }
        
        public void SaveReport(string name, System.IO.MemoryStream data) {
            try {
                // Saving is attempted only with jeTovarniKlic set and the first-row ArchiveTable2
                // field not equal to 2; otherwise the method does nothing.
                bool canSave = AHoHASP.HASP.HaspInfo.jeTovarniKlic && !(this.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103253873)) == 2);
                if (canSave) {
                    // Navigation.DefaultKey is used as a file path that must already exist. It is
                    // turned into a connection string by prefixing a resource string.
                    string path = this.Navigation.DefaultKey;
                    bool exists = System.IO.File.Exists(path);
                    if (exists) {
                        string connection = ResourceStrings.jj(-103282520) + path;
                        // A null stream skips the save silently, even when the file exists.
                        bool hasData = data != null;
                        if (hasData) {
                            this.Navigation.SaveDownloadRecord(connection, name, data, this.KeyOwner);
                        }
                    }
                    else {
                        // A missing file is reported only when jeJochecKlic is set; in every other
                        // case the method returns quietly.
                        bool isDeveloperKey = AHoHASP.HASP.HaspInfo.jeJochecKlic;
                        if (isDeveloperKey) {
                            ShowErrorMessage(ResourceStrings.jj(-103272847) + path);
                        }
                    }
                }
            }
            catch (Exception ex) {
                bool isDeveloperKey = AHoHASP.HASP.HaspInfo.jeJochecKlic;
                if (isDeveloperKey) {
                    ShowErrorMessage(ex.ToString());
                }
            }
        }
        
        internal System.Text.Encoding GetTreeEncoding() {
            // Without a current structure this falls back to code page 0, the platform's default
            // encoding.
            return this.CurrentStructure != null ? this.CurrentStructure.SystemData.GetEncoding() : System.Text.Encoding.GetEncoding(0);
        }
        
        /// <summary>
        /// The arguments are wrapped in quotes so they reach the program as a single argument. Any
        /// launch failure is reported through ShowErrorMessage together with the program name
        /// instead of being thrown.
        /// </summary>
        internal void StartProcess(string fileName, string arguments) {
            try {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = fileName;
                process.StartInfo.Arguments = "\"" + arguments + "\"";
                process.Start();
            }
            catch (Exception ) {
                this.ShowErrorMessage(ResourceStrings.jj(-103272872) + fileName + ResourceStrings.jj(-103266764));
            }
        }
        
        /// <summary>
        /// Reverse lookup that scans the node names of the resource-named .resx file in order. For
        /// each name it fetches the value from the compiled resources and returns the first name
        /// whose string value equals the text. Text with no match comes back unchanged. Every node
        /// name must resolve to a non-null object, because GetType is called on the result.
        /// </summary>
        internal string FindResourceKey(string text) {
            using (System.Resources.ResXResourceReader reader = new System.Resources.ResXResourceReader(ResourceStrings.jj(-103272575)) {
                UseResXDataNodes = true
            }) {
                System.Collections.IDictionaryEnumerator enumerator = reader.GetEnumerator();
                while (enumerator.MoveNext()) {
                    string name = ((System.Resources.ResXDataNode)enumerator.Value).Name;
                    object value = CommonCore.Properties.Resources.ResourceManager.GetObject(name);
                    if (value.GetType() == typeof(string)) {
                        string resourceText = CommonCore.Properties.Resources.ResourceManager.GetString(name);
                        if (resourceText == text) {
                            return name;
                        }
                    }
                }
            }
            return text;
        }
        
        /// <summary>
        /// Read-only mode returns true without any check. Otherwise state.CheckLicense runs
        /// synchronously on the dispatcher and its IsLicensed flag is returned; that flag starts
        /// false, so false is the result unless CheckLicense sets it.
        /// </summary>
        internal bool ConfirmOnUiThread() {
            LicenseCheckState state = new LicenseCheckState();
            state.Owner = this;
            state.IsLicensed = false;
            bool result;
            if (this.IsReadOnly) {
                result = true;
            }
            else {
                System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(state.CheckLicense));
                result = state.IsLicensed;
            }
            return result;
        }
        
        /// <summary>
        /// Only ever makes the button visible; a false argument or a failed license check leaves
        /// its current visibility unchanged.
        /// </summary>
        internal void UpdateExportButton(bool enabled) {
            bool show = enabled && this.IsLicenseFeatureEnabled();
            if (show) {
                this.ExportButton.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Passes when jeJochecKlic is set or RoleKlic equals 1489. IsLicenseFeatureEnabled accepts
        /// these same cases plus 1131, so anything passing here also passes there.
        /// </summary>
        internal bool HasLicenseKey() {
            bool result = (AHoHASP.HASP.HaspInfo.jeJochecKlic || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1489);
            return result;
        }
        
        internal bool IsLicenseFeatureEnabled() {
            bool result = (AHoHASP.HASP.HaspInfo.jeJochecKlic || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1489 || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1131);
            return result;
        }
        
        /// <summary>
        /// Sets CurrentStructure, then builds a name of type 3, which is the serial, a separator
        /// and the station path name. kbw and kbx become connection strings under DataFolder with
        /// two different suffixes, and kby is the bare name with kbx's suffix. DataFolder is joined
        /// by plain concatenation, so it must end with a path separator.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.TreeStructure SetTreeStructure(Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure) {
            this.CurrentStructure = structure;
            string fileName = this.BuildFileName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, this.CurrentStructure);
            this.ConnectionInfo.kbw = ResourceStrings.jj(-103282520) + this.DataFolder + fileName + ResourceStrings.jj(-103282504);
            this.ConnectionInfo.kbx = ResourceStrings.jj(-103282520) + this.DataFolder + fileName + ResourceStrings.jj(-103268294);
            this.ConnectionInfo.kby = fileName + ResourceStrings.jj(-103268294);
            return this.CurrentStructure;
        }
        
        /// <summary>
        /// Searches the resource-pattern files in DataFolder only when Umi_ELCOR3 is set and the
        /// configuration CRC is nonzero. In any other case, or when no row matches, the result is
        /// null.
        /// </summary>
        internal byte[] LoadConfigurationBlob(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST systemData) {
            string[] files = System.IO.Directory.GetFiles(this.DataFolder, ResourceStrings.jj(-103272502));
            bool hasConfiguration = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)systemData).Umi_ELCOR3 && systemData.CRC_KonfiguraceModulu != 0;
            if (hasConfiguration) {
                for (int fileIndex = 0; fileIndex < files.Length; fileIndex++) {
                    string connection = ResourceStrings.jj(-103282520) + files[fileIndex];
                    // Files whose connection string contains the resource substring are skipped
                    // entirely.
                    bool include = !connection.Contains(ResourceStrings.jj(-103272505));
                    if (include) {
                        bool tableExists = this.Navigation.TableExists(connection, ResourceStrings.jj(-103282510));
                        if (tableExists) {
                            System.Data.DataTable table = this.Navigation.ReadTable(connection, ResourceStrings.jj(-103282510));
                            for (int row = 0; row < table.Rows.Count; row++) {
                                // A row matches when column 2 equals the serial text and column 4,
                                // converted to UInt16, equals the CRC. The first match in file and
                                // row order wins.
                                bool matches = systemData.VyrobniCisloPristrojeText == table.Rows[row].ItemArray[2].ToString() && systemData.CRC_KonfiguraceModulu == System.Convert.ToUInt16(table.Rows[row].ItemArray[4]);
                                if (matches) {
                                    // The stored value is Base64 text taken from the column that
                                    // shares the table's name; it is decoded into the returned
                                    // bytes.
                                    return System.Convert.FromBase64String((string)table.Rows[row].ItemArray[table.Columns.IndexOf(ResourceStrings.jj(-103282510))]);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// With a structure, type 1 gives the station path name, type 2 gives the serial, and type
        /// 3 gives both joined by a resource separator. A null structure or any other type falls
        /// back to the sExport resource.
        /// </summary>
        internal string BuildFileName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT nameType, Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure) {
            if (structure != null) {
                switch (nameType) {
                    case (Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)1:
                        return structure.SystemData.NazevStaniceJakoCesta;
                    case (Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)2:
                        return structure.ConstParam.VyrobniCisloPristrojeText;
                    case (Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3:
                        return structure.ConstParam.VyrobniCisloPristrojeText + ResourceStrings.jj(-103267745) + structure.SystemData.NazevStaniceJakoCesta;
                }
            }
            return CommonCore.Properties.Resources.sExport;
        }
        
        internal void ScrollToSelected(System.Windows.Controls.DataGrid grid) {
            bool hasSelection = grid.SelectedItem != null;
            if (hasSelection) {
                // UpdateLayout after ScrollIntoView forces the row container to be generated,
                // because ContainerFromItem can return null for rows the grid has not realized
                // yet.
                grid.ScrollIntoView(grid.SelectedItem);
                grid.UpdateLayout();
                System.Windows.Controls.DataGridRow row = (System.Windows.Controls.DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem);
                bool rowFound = (row != null);
                if (rowFound) {
                    row.BringIntoView();
                }
            }
        }
        
        /// <summary>
        /// Moves the selected row by copying its values into a fresh row, removing the old one and
        /// inserting the copy at the adjacent index. The grid is then rebound, reselected and
        /// scrolled so the moved row stays visible and focused.
        /// </summary>
        internal void MoveSelectedRow(System.Windows.Controls.DataGrid grid, bool moveUp) {
            bool hasSelection = grid.SelectedItem != null;
            if (hasSelection) {
                int index = grid.SelectedIndex;
                System.Data.DataTable table = ((System.Data.DataView)grid.ItemsSource).Table;
                System.Data.DataRow oldRow = table.Rows[index];
                System.Data.DataRow newRow = table.NewRow();
                // The values are copied while oldRow still belongs to the table, because after
                // RemoveAt it no longer supplies them.
                newRow.ItemArray = oldRow.ItemArray;
                table.Rows.RemoveAt(index);
                if (moveUp) {
                    // Moving up from index 0 keeps the index at 0, so the row is reinserted where
                    // it was.
                    if (index > 0) {
                        index = index - 1;
                    }
                }
                else {
                    if (index < grid.Items.Count) {
                        index = index + 1;
                    }
                }
                int newIndex = index;
                // When the new index is past the rows left after removal, the copy is appended
                // instead of inserted.
                if (newIndex > table.Rows.Count) {
                    table.Rows.Add(newRow);
                }
                else {
                    table.Rows.InsertAt(newRow, newIndex);
                }
                grid.ItemsSource = table.DefaultView;
                grid.SelectedIndex = newIndex;
                this.ScrollToSelected(grid);
                grid.Focus();
            }
        }
        
        /// <summary>
        /// Lists the files in ArchiveFolder that match the pattern, newest LastWriteTime first, and
        /// opens the first one whenever HasReportData approves the list.
        /// </summary>
        internal void OpenLatestFile(string pattern) {
            FileNameMatcher matcher = new FileNameMatcher();
            matcher.Pattern = pattern;
            System.IO.FileInfo[] files = new System.IO.DirectoryInfo(this.ArchiveFolder).EnumerateFiles().Where(new System.Func<System.IO.FileInfo, bool>(matcher.MatchesPattern)).OrderByDescending(delegate(System.IO.FileInfo file) {
                        return file.LastWriteTime;
                    }).ToArray();
            bool hasData = this.HasReportData(files);
            if (hasData) {
                this.OpenDocument(files[0].FullName);
            }
        }
        
        /// <summary>
        /// With Je_VYVOJ_CELY set, the license window opens without loading any lock data.
        /// </summary>
        internal void CheckLicense() {
            bool isFullDevelopment = AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY;
            if (isFullDevelopment) {
                this.ShowLicenseWindow();
            }
            else {
                try {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    bool isFactoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                    // With jeTovarniKlic set, the lock data is loaded once and cached in
                    // CurrentUserIp; otherwise it is reloaded on every call.
                    if (isFactoryKey) {
                        if (this.CurrentUserIp == null) {
                            this.CurrentUserIp = new LockManager.ClassLock().Load();
                        }
                    }
                    else {
                        this.CurrentUserIp = new LockManager.ClassLock().Load();
                    }
                    // Each branch clears the wait cursor before it shows a message or a window, so
                    // the cursor is never left in the wait state.
                    bool expired = System.DateTime.Now > this.CurrentUserIp.ExpireTime;
                    if (expired) {
                        System.Windows.Input.Mouse.OverrideCursor = null;
                        this.ShowLogMessage(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.jj(-103272490)) + ResourceStrings.jj(-103272641) + CommonCore.Properties.Resources.sVyprselo + ResourceStrings.jj(-103267667) + this.FormatDateShort(this.CurrentUserIp.ExpireTime));
                    }
                    else {
                        System.Windows.Input.Mouse.OverrideCursor = null;
                        this.ShowLicenseWindow();
                    }
                }
                catch (Exception ex) {
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    this.ShowLogMessage(CommonCore.Properties.Resources.sSM_AMR + ResourceStrings.jj(-103282002) + Telves.Comms.Core.ResourceString.GetString(ResourceStrings.jj(-103272696)) + ResourceStrings.jj(-103268337) + ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Keeps a single window instance; while LicenseWindowInstance is non-null, a resource
        /// message is logged instead of opening a second window.
        /// </summary>
        internal void ShowLicenseWindow() {
            bool notOpen = (this.LicenseWindowInstance == null);
            if (notOpen) {
                this.LicenseWindowInstance = new CommunicationWindow(this);
                // This branch reads CurrentUserIp for the expiry and NumberOfUse, which relies on
                // CheckLicense having loaded it first.
                bool showLimits = !AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY;
                if (showLimits) {
                    CommunicationWindow window = this.LicenseWindowInstance;
                    window.Title = window.Title + ResourceStrings.jj(-103272688) + CommonCore.Properties.Resources.sCasovaPlatnost + ResourceStrings.jj(-103267667) + this.FormatDateShort(this.CurrentUserIp.ExpireTime) + ResourceStrings.jj(-103266925) + CommonCore.Properties.Resources.sMax + ResourceStrings.jj(-103267585) + CommonCore.Properties.Resources.sPovoleno.ToLower() + ResourceStrings.jj(-103267667) + this.CurrentUserIp.NumberOfUse.ToString();
                }
                this.LicenseWindowInstance.Show();
            }
            else {
                this.ShowLogMessage(CommonCore.Properties.Resources.sJizOtevreno + ResourceStrings.jj(-103267996) + CommonCore.Properties.Resources.sSM_AMR + ResourceStrings.jj(-103266764));
            }
        }
        
        /// <summary>
        /// Reads a field whose key depends on jeTovarniKlic and reports whether it contains a
        /// resource substring.
        /// </summary>
        internal bool HasDemoKey() {
            string field = string.Empty;
            bool isFactoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if (isFactoryKey) {
                field = this.ReadFieldByIndex(ResourceStrings.jj(-103284129));
            }
            else {
                field = this.ReadFieldByIndex(ResourceStrings.jj(-103284147));
            }
            bool contains = field.Contains(ResourceStrings.jj(-103272597));
            bool result;
            if (contains) {
                result = true;
            }
            else {
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// The start time is read from the named table through Navigation, and the end is
        /// MAX_TIME_VALUE, which leaves the range open-ended. The table name and start time are
        /// also written to the console.
        /// </summary>
        internal Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do CreateTimeRange(string tableName, string connection) {
            Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do range = default(Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do);
            range.casOd = new Telves.Comms.Core.DataFabric.DATETIMEFabric(this.Navigation.ReadTimestamp(connection, tableName));
            range.casDo = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
            System.Console.WriteLine(tableName + range.casOd.ToString(string.Empty));
            return range;
        }
        
        /// <summary>
        /// Maps single-bit sub-command values to resource names. Any value not listed, such as 512
        /// or a combination like 24 (8 plus 16), yields an empty string.
        /// </summary>
        internal string GetSubCommandName(Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND subCommand) {
            string name;
            int value = (int)subCommand;
            if (value == 8) {
                name = ResourceStrings.jj(-103266523);
            }
            else if (value == 16) {
                name = ResourceStrings.jj(-103266505);
            }
            else if (value == 32) {
                name = ResourceStrings.jj(-103266536);
            }
            else if (value == 4096) {
                name = ResourceStrings.jj(-103266449);
            }
            else if (value == 128) {
                name = ResourceStrings.jj(-103266446);
            }
            else if (value == 64) {
                name = ResourceStrings.jj(-103267137);
            }
            else if (value == 8192) {
                name = ResourceStrings.jj(-103267177);
            }
            else if (value == 2048) {
                name = ResourceStrings.jj(-103267197);
            }
            else if (value == 1024) {
                name = ResourceStrings.jj(-103267109);
            }
            else if (value == 256) {
                name = ResourceStrings.jj(-103266471);
            }
            else if (value == 16384) {
                name = ResourceStrings.jj(-103267085);
            }
            else if (value == 32768) {
                name = ResourceStrings.jj(-103267284);
            }
            else if (value == 65536) {
                name = ResourceStrings.jj(-103267275);
            }
            else {
                name = string.Empty;
            }
            return name;
        }
        
        /// <summary>
        /// Writes the header lines, a blank line, the column names and then one line per row. Every
        /// field, the last one included, is followed by the resource separator, so columns A and B
        /// give "A&lt;sep&gt;B&lt;sep&gt;". Values are written with ToString as they are, and an
        /// existing file at the path is overwritten.
        /// </summary>
        internal void ExportToCsv(System.Collections.Generic.List<string> header, System.Data.DataTable table, string path) {
            System.Text.StringBuilder builder;
            string separator = ResourceStrings.jj(-103254402);
            builder = new System.Text.StringBuilder();
            foreach (string line in header) {
                builder.AppendLine(line);
            }
            builder.Append(System.Environment.NewLine);
            foreach (System.Data.DataColumn column in table.Columns) {
                builder.Append(column.ColumnName + separator);
            }
            builder.Append(System.Environment.NewLine);
            foreach (System.Data.DataRow row in table.Rows) {
                foreach (System.Data.DataColumn column in table.Columns) {
                    builder.Append(row[column].ToString() + separator);
                }
                builder.Append(System.Environment.NewLine);
            }
            System.IO.File.WriteAllText(path, builder.ToString());
        }
        
        /// <summary>
        /// Packs the request into a context and runs ExecuteWithDriver synchronously on the UI
        /// dispatcher. The channel and result start empty, and the result is read back once the
        /// call returns.
        /// </summary>
        internal Telves.Comms.Core.Drivers.structReadData ReadDeviceData(Telves.Comms.Core.Drivers.structReadData request, Telves.Comms.Core.Drivers.ElgasII.COMMAND command, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND subCommand, object arguments) {
            DeviceReadContext context = new DeviceReadContext();
            context.Window = this;
            context.Request = request;
            context.Command = command;
            context.SubCommand = subCommand;
            context.Arguments = arguments;
            context.Channel = null;
            context.Result = default(Telves.Comms.Core.Drivers.structReadData);
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(context.ExecuteWithDriver));
            // The device and constParam are copied from the request over whatever the driver put
            // into the result.
            context.Result.device = context.Request.device;
            context.Result.constParam = context.Request.constParam;
            return context.Result;
        }
    }
}
