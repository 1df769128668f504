/*
 * Partial MainWindow helpers that export a DataTable to an XLS sheet, run SQL queries, edit and
 * reorder rows in bound DataGrids, and gate features on the HASP key and license state. QueryTable
 * is the one SQL entry point: LoadIdList, LoadFirstValue and LoadRowsAsText build query text and
 * pass it there, and each call opens its own connection. SetCurrentTree stores CurrentNode and
 * derives export paths through BuildExportName; GetEncodingOrDefault later reads that CurrentNode.
 * CheckLicense loads the lock record into CurrentUserIp before OpenLicenseWindow reads its expiry.
 * The role and OEM checks read the static HaspInfo flags and the first row of SettingsTable.
 */
#pragma warning disable 1591

namespace App.ParamEditor
{
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

        /// <summary>
        /// Builds a single worksheet from the whole DataTable, configures the exporter's number
        /// formats and fonts, attaches the sheet and writes the file to filePath.
        /// </summary>
        internal void ExportToXls(System.Data.DataTable dataTable, string filePath) {


            var sheet = new Spire.DataExport.XLS.WorkSheet();
            sheet.DataTable = dataTable;
            sheet.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
            // Column 0 puts the first DataTable column in the sheet's first column.
            sheet.StartDataCol = (byte)0;
            sheet.AutoFitColWidth = true;

            var exporter = new Spire.DataExport.XLS.CellExport
            {
                AutoFitColWidth = true,
            };

            // Set the CultureName of the DataFormats object  
            exporter.DataFormats.CultureName = MainApplication.GetUiCulture().Name;
            // Currency and Float use the same lookup key, so both columns get the same pattern.
            exporter.DataFormats.Currency = StringLookup.ws(-787202493);
            exporter.DataFormats.DateTime = StringLookup.ws(-787193085);
            exporter.DataFormats.Float = StringLookup.ws(-787202493);
            exporter.DataFormats.Integer = StringLookup.ws(-787192846);
            exporter.DataFormats.Time = StringLookup.ws(-787202478);
            // Every format section uses the same font key except NoteFormat, which uses its own
            // key at size 8.
            exporter.SheetOptions.AggregateFormat.Font.Name = StringLookup.ws(-787208636);
            exporter.SheetOptions.CustomDataFormat.Font.Name = StringLookup.ws(-787208636);
            exporter.SheetOptions.DefaultFont.Name = StringLookup.ws(-787208636);
            exporter.SheetOptions.FooterFormat.Font.Name = StringLookup.ws(-787208636);
            exporter.SheetOptions.HeaderFormat.Font.Name = StringLookup.ws(-787208636);
            exporter.SheetOptions.HyperlinkFormat.Font.Color = Spire.DataExport.XLS.CellColor.Blue;
            exporter.SheetOptions.HyperlinkFormat.Font.Name = StringLookup.ws(-787208636);
            exporter.SheetOptions.HyperlinkFormat.Font.Underline = Spire.DataExport.XLS.XlsFontUnderline.Single;
            exporter.SheetOptions.NoteFormat.Alignment.Horizontal = Spire.DataExport.XLS.HorizontalAlignment.Left;
            exporter.SheetOptions.NoteFormat.Alignment.Vertical = Spire.DataExport.XLS.VerticalAlignment.Top;
            exporter.SheetOptions.NoteFormat.Font.Bold = true;
            exporter.SheetOptions.NoteFormat.Font.Name = StringLookup.ws(-787192862);
            exporter.SheetOptions.NoteFormat.Font.Size = 8;
            exporter.SheetOptions.TitlesFormat.Font.Bold = true;
            exporter.SheetOptions.TitlesFormat.Font.Name = StringLookup.ws(-787208636);
            // With ActionType.None nothing is opened or launched after the file is written.
            exporter.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
            exporter.Sheets.Add(sheet);


            // The sheet has to be in Sheets before this call, or its data is not written.
            exporter.SaveToFile(filePath);
        }
        /// <summary>
        /// Walks only the two levels below the root node and returns Nazev from the first
        /// VELICINADATA tag whose IDVDatabazi equals the id. For example, with id 5, a match at
        /// i=1, j=3 returns that node's name and no later nodes are checked. If nothing matches, a
        /// fallback lookup string is returned.
        /// </summary>
        internal string FindMeasureName(Telves.Comms.Core.DataFabric.PARAM.TreeStructure str, ushort nastaveniVelicinyStatistika) {
            for (int i = 0; i < str.Nodes[0].Nodes.Count; i++) {
                for (int j = 0; j < str.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Nodes.Count; j++) {
                    // Nodes whose tags are of another type are skipped, so the cast below cannot
                    // fail.
                    if (str.Nodes[0].Nodes[i].Nodes[j].Tag is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA) {
                        if (nastaveniVelicinyStatistika == ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)str.Nodes[0].Nodes[i].Nodes[j].Tag).IDVDatabazi) {
                            return ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)str.Nodes[0].Nodes[i].Nodes[j].Tag).Nazev;
                        }
                    }
                }
            }
            return StringLookup.ws(-787202260);
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e) {

        }
        /// <summary>
        /// The dialog is shown modally only when the window reports that it has options; otherwise
        /// the call does nothing.
        /// </summary>
        internal void ShowOptionsDialog() {
            OptionsWindow ownerInterpret = new OptionsWindow(this);
            if (ownerInterpret.HasOptions) {
                ownerInterpret.ShowDialog();
            }
        }
        /// <summary>
        /// Opens the connection settings dialog. On OK, it copies the dialog's Options either into
        /// a new row (prazdnyRadek) or into the currently selected row. The last flag only shows or
        /// hides the profile panel.
        /// </summary>
        internal void EditGridRow(System.Windows.Controls.DataGrid datagrid, bool prazdnyRadek, bool rolePozustalaUzivatelska) {

            bool isOK = true;

            ConnectionSettingsDialog ownerAdminUsers = new ConnectionSettingsDialog(this, datagrid);
            
            if (rolePozustalaUzivatelska) {
                ownerAdminUsers.ProfilePanel.Visibility = System.Windows.Visibility.Visible;
            } else {
                ownerAdminUsers.ProfilePanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            bool? result = ownerAdminUsers.ShowDialog();
            // ShowDialog returns bool?, so a null (closed) result and a false result both skip the
            // write.
            if (result == isOK) {
                System.Data.DataRow defRow = null;
                // A new row stays detached until it is added below. In the other branch a row has
                // to be selected, because a null SelectedItem makes the .Row access throw.
                if (prazdnyRadek) {
                    defRow = ((System.Data.DataView)datagrid.ItemsSource).Table.NewRow();
                } else {
                    defRow = ((System.Data.DataRowView)datagrid.SelectedItem).Row;
                }
                // Each column name comes from a lookup key and must exist in the bound table, or
                // the DataRow indexer throws.
                defRow[StringLookup.ws(-787191002)] = ownerAdminUsers.Options.Encrypt;
                defRow[StringLookup.ws(-787214741)] = ownerAdminUsers.Options.UserName;
                defRow[StringLookup.ws(-787214759)] = ownerAdminUsers.Options.ConnectTimeout;
                defRow[StringLookup.ws(-787214427)] = ownerAdminUsers.Options.CommandTimeout;
                defRow[StringLookup.ws(-787214441)] = ownerAdminUsers.Options.RetryCount;
                defRow[StringLookup.ws(-787214775)] = ownerAdminUsers.Options.Mode;
                defRow[StringLookup.ws(-787214462)] = ownerAdminUsers.Options.Server;
                defRow[StringLookup.ws(-787214405)] = ownerAdminUsers.Options.Database;
                defRow[StringLookup.ws(-787214785)] = ownerAdminUsers.Options.Schema;
                defRow[StringLookup.ws(-787214455)] = ownerAdminUsers.Options.MinPool;
                defRow[StringLookup.ws(-787214726)] = ownerAdminUsers.Options.MaxPool;
                defRow[StringLookup.ws(-787214805)] = ownerAdminUsers.Options.Provider;

                // The row is added only after every field is set, so the grid never shows a
                // half-filled new row.
                if (prazdnyRadek) {
                    ((System.Data.DataView)datagrid.ItemsSource).Table.Rows.Add(defRow);
                }
            }
        }
        /// <summary>
        /// Recursively climbs the visual tree and returns the nearest parent of type T. It returns
        /// null when the root is reached without a match. The child itself is never tested.
        /// </summary>
        internal T FindAncestor<T>(System.Windows.DependencyObject child) where T : System.Windows.DependencyObject {
            System.Windows.DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(child);
            if (parent == null) { return null; }
            T tParent = parent as T;
            if (tParent != null) { return tParent; } else { return this.FindAncestor<T>(parent); }
        }
        internal System.Collections.Generic.List<ulong> LoadIdList(string predikat) {
            // The predicate is placed between two lookup strings to form the full query, so the
            // caller supplies only the filtering part.
            string dotaz = StringLookup.ws(-787192851) + predikat + StringLookup.ws(-787193277);
            System.Data.DataTable dt = this.QueryTable(dotaz);
            // The capacity is preset to the row count because every row yields exactly one id.
            System.Collections.Generic.List<ulong> output = new System.Collections.Generic.List<ulong>(dt.Rows.Count);
            foreach (System.Data.DataRow row in dt.Rows) {
                // A DBNull in the id column makes Convert.ToUInt64 throw InvalidCastException.
                output.Add(System.Convert.ToUInt64(row[StringLookup.ws(-787193281)]));
            }
            return output;
        }
        internal string LoadFirstValue(string predikat) {
            // The predicate is appended straight after the table name, so it must begin with a
            // space and its own WHERE clause.
            string tabulka = "SELECT serial, espds FROM [dbo].[misSerialDLSRB]" + predikat + "";
            System.Data.DataTable dt = this.QueryTable(tabulka);
            // The loop returns on its first pass, so it yields the serial of the first row if
            // there is one, or the fallback text for an empty result.
            foreach (System.Data.DataRow row in dt.Rows) {
                return row["serial"].ToString();
            }
            return "Not distigned";
        }
        /// <summary>
        /// Flattens the result into "Name: value" pairs, each ending in a carriage return, with
        /// rows run together. For example, one row with A=1 and B=2 gives "A: 1\rB: 2\r".
        /// </summary>
        internal string LoadRowsAsText(string predikat) {
            string constaSELECTAllFROMmisVelTableSerial = "SELECT * FROM [dbo].[misVelTableSerial]" + predikat + "";
            System.Data.DataTable dt = this.QueryTable(constaSELECTAllFROMmisVelTableSerial);
            string input = string.Empty;
            foreach (System.Data.DataRow row in dt.Rows) {
                foreach (System.Data.DataColumn column in dt.Columns) {
                    input = input + column.ColumnName + ": " + row[column].ToString() + "\r";
                }
            }
            return input;
        }
        /// <summary>
        /// The parameter holds complete SQL text, not just a predicate. Each call reads the
        /// connection string from KeyManager, opens a new connection and fills a new DataTable. The
        /// using blocks dispose the command, the adapter and the connection even if Fill throws.
        /// </summary>
        internal System.Data.DataTable QueryTable(string predikat) {
            string m_connStringSQL = KeyManager.ClassKeyManager.GetInitString(StringLookup.ws(-787216743));
            using (System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(m_connStringSQL)) {
                cn.Open();
                System.Data.DataTable dt2 = new System.Data.DataTable();

                using (System.Data.SqlClient.SqlDataAdapter da2 = new System.Data.SqlClient.SqlDataAdapter())
                using (System.Data.SqlClient.SqlCommand cmd2 = new System.Data.SqlClient.SqlCommand(predikat, cn)) {
                    da2.SelectCommand = cmd2;
                    // A 120-second timeout replaces the 30-second SqlCommand default for slow
                    // queries.
                    da2.SelectCommand.CommandTimeout = 120;

                    da2.Fill(dt2);
                }
                cn.Close();
                return dt2;
            }
        }
        /// <summary>
        /// Enumerable.All returns true for an empty string and throws ArgumentNullException for
        /// null.
        /// </summary>
        public static bool AllCharsValid(string licenceID) {
            return System.Linq.Enumerable.All<char>(licenceID, DistinctIndexCache.Instance.IsPrintableAscii);
        }
        /// <summary>
        /// Acts only when OemVersion is default_, where IsOemEditable reduces to the factory-key
        /// flag or the settings field being 0. For other versions the button's visibility is left
        /// as it is.
        /// </summary>
        private void UpdateServiceButton() {
            if (OemVersion == Telves.Comms.Core.Enums.OEM_Version.default_) {
                if (IsOemEditable(OemVersion)) {
                    ServiceButton.Visibility = System.Windows.Visibility.Visible;
                } else {
                    ServiceButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Returns true for any non-default version or a factory key. Otherwise it returns true
        /// only when the first SettingsTable row has 0 in the looked-up column. Short-circuiting
        /// means the settings row is read only for default_ without a factory key. For example,
        /// default_ with no factory key and a field value of 1 gives false. A DBNull there makes
        /// Field&lt;int&gt; throw.
        /// </summary>
        internal bool IsOemEditable(Telves.Comms.Core.Enums.OEM_Version AktualniVersion) {
            if (AktualniVersion != Telves.Comms.Core.Enums.OEM_Version.default_ || AHoHASP.HASP.HaspInfo.jeTovarniKlic == true || (AHoHASP.HASP.HaspInfo.jeTovarniKlic == false && AktualniVersion == Telves.Comms.Core.Enums.OEM_Version.default_ && System.Data.DataRowExtensions.Field<int>(SettingsTable.Rows[0], StringLookup.ws(-787215982)) == 0)) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// If launching the first program throws, the second is tried. A failure of the second
        /// launch propagates to the caller.
        /// </summary>
        internal void OpenFileSafely(string caption) {
            try {
                this.StartProcess(StringLookup.ws(-787193649), caption);
            } catch (System.Exception) {
                this.StartProcess(StringLookup.ws(-787193693), caption);
            }
        }
        /// <summary>
        /// The window is shown before pridejKonecRadku is called on it.
        /// </summary>
        internal void ShowReportWindow() {
            ReportWindow window = new ReportWindow(this);
            window.Show();
            window.pridejKonecRadku();
        }
        /// <summary>
        /// Dispatcher.Invoke runs CenterOnScreen synchronously on the UI thread, so the caller
        /// blocks until it finishes.
        /// </summary>
        internal void ShowOnUiThread(System.Windows.Window owner) {
            WindowCentering ga1 = new WindowCentering();
            ga1.Owner = owner;
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(ga1.CenterOnScreen));
        }
        internal string BuildStationHeader(Telves.Comms.Core.DataFabric.PARAM.TreeStructure str) {
            // Produces: station label, separator, station name, separator, serial-number label,
            // separator, serial number text.
            string idZarizeni = CommonCore.Properties.Resources.sIdentifikaceStanice + StringLookup.ws(-787202185) + str.SystemData.NazevStanice + StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sVyrobniC + StringLookup.ws(-787202185) +
                            str.ConstParam.VyrobniCisloPristrojeText;

            return idZarizeni;
        }
        /// <summary>
        /// Runs only with a factory key and a settings field other than 2. If the looked-up file
        /// exists and a stream is given, it stores a download record. A missing file is reported
        /// only with the jeJochecKlic key. Exceptions are caught and shown only with that key;
        /// otherwise they are silently dropped.
        /// </summary>
        public void SaveAttachment(string exportFile, System.IO.MemoryStream stream) {
            try {
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && System.Data.DataRowExtensions.Field<int>(SettingsTable.Rows[0], StringLookup.ws(-787214632)) != 2) {
                    string filePath = StringLookup.ws(-787193711);
                    if (System.IO.File.Exists(filePath)) {
                        // The same lookup prefix is also placed before paths in SetCurrentTree and
                        // LoadConfigurationBytes.
                        string substring = StringLookup.ws(-787217738) + filePath;
                        if (stream != null) {
                            this.ConnectionInfo.SaveDownloadRecord(substring, exportFile, stream, this.ProjectCode);
                        }
                    } else {
                        if (AHoHASP.HASP.HaspInfo.jeJochecKlic) {
                            ShowError(StringLookup.ws(-787194030) + filePath);
                        }
                    }
                }
            } catch (System.Exception ex) {
                if (AHoHASP.HASP.HaspInfo.jeJochecKlic) {
                    this.ShowError(ex.ToString());
                }
            }
        }
        internal System.Text.Encoding GetEncodingOrDefault() {
            // Without a current node, code page 0 is requested, which gives the system default
            // encoding.
            return this.CurrentNode != null ? this.CurrentNode.SystemData.GetEncoding() : System.Text.Encoding.GetEncoding(0);
        }
        internal void StartProcess(string vzor, string parametr) {
            System.Diagnostics.Process unilog = new System.Diagnostics.Process();
            unilog.StartInfo.FileName = vzor;
            // The argument is wrapped between two copies of the same lookup string. Start throws
            // when the program cannot be launched, and OpenFileSafely relies on that.
            unilog.StartInfo.Arguments = StringLookup.ws(-787205620) + parametr + StringLookup.ws(-787205620);
            unilog.Start();
        }
        /// <summary>
        /// Reverse-looks-up a resource name from its displayed text. It scans the entry names in a
        /// resx file, fetches each through ResourceManager (current UI culture), and returns the
        /// first name whose string value equals nazevMediu. If no name matches, the input itself is
        /// returned.
        /// </summary>
        internal string FindResourceKey(string nazevMediu) {
            string outputUT = string.Empty;

            using (System.Resources.ResXResourceReader resourceReader = new System.Resources.ResXResourceReader(StringLookup.ws(-787194039))) {
                // With this flag each entry value is a ResXDataNode, which the cast below relies
                // on to read Name.
                resourceReader.UseResXDataNodes = true;
                foreach (System.Collections.DictionaryEntry d in resourceReader) {
                    string res = ((System.Resources.ResXDataNode)d.Value).Name;

                    object o = CommonCore.Properties.Resources.ResourceManager.GetObject(res);

                    // Non-string resources such as images are skipped.
                    if (o.GetType() == typeof(string)) {
                        string s = CommonCore.Properties.Resources.ResourceManager.GetString(res);
                        if (s == nazevMediu) {
                            outputUT = res;
                            break;
                        }
                    }
                }
            }
            return !string.IsNullOrEmpty(outputUT) ? outputUT : nazevMediu;
        }
        /// <summary>
        /// Returns true at once when IsLocked is set. Otherwise it runs the license check
        /// synchronously on the UI thread and returns the IsLicensed flag, which starts as false
        /// and is set only by that check.
        /// </summary>
        internal bool RequestAccess() {
            AccessCheck check = new AccessCheck();
            check.Owner = this;
            check.IsLicensed = false;
            bool showing = this.IsLocked;
            if (showing) {
                return true;
            }
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(check.CheckLicense));
            return check.IsLicensed;
        }
        internal void ShowReportButton(bool isVisible) {
            // This only ever makes the button visible; a false argument or a missing role leaves
            // it unchanged.
            if (isVisible && HasAdvancedRole()) {
                this.ReportButton.Visibility = System.Windows.Visibility.Visible;
            }
        }
        internal bool HasDeveloperRole() {
            // True for the jeJochecKlic key or a RoleKlic of 1489.
            bool isSentry = AHoHASP.HASP.HaspInfo.jeJochecKlic == true || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1489;
            if (isSentry) {
                return true;
            } else {
                return false;
            }
        }
        internal bool HasAdvancedRole() {
            // A superset of HasDeveloperRole that also accepts RoleKlic 1131, so every
            // developer-role key passes this check too.
            bool output = AHoHASP.HASP.HaspInfo.jeJochecKlic == true || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1489 || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1131;
            if (output) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Stores the tree as CurrentNode and builds the name "serial + separator + station path".
        /// From that name it fills three ParamBindings values: two prefixed full paths under
        /// ExportFolder and one bare file name. A null tree still yields paths, because
        /// BuildExportName then returns the sExport resource.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.TreeStructure SetCurrentTree(Telves.Comms.Core.DataFabric.PARAM.TreeStructure hole) {
            this.CurrentNode = hole;
            string idStanice = this.BuildExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.idStaniceVyrobnit, this.CurrentNode);

            this.ParamBindings.jud = StringLookup.ws(-787217738) + this.ExportFolder + idStanice + StringLookup.ws(-787217754);
            this.ParamBindings.jue = StringLookup.ws(-787217738) + this.ExportFolder + idStanice + StringLookup.ws(-787202592);
            this.ParamBindings.juf = idStanice + StringLookup.ws(-787202592);
            return this.CurrentNode;
        }
        internal byte[] LoadConfigurationBytes(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST klad) {
            // The folder is listed before the capability check, so a missing ExportFolder throws
            // even when no search follows.
            var dirList = System.IO.Directory.GetFiles(this.ExportFolder, "*.log*", System.IO.SearchOption.TopDirectoryOnly);
            System.Data.DataTable dt;
            // The search happens only for ELCOR3-capable devices with a non-zero module
            // configuration CRC; otherwise the result is null.
            if (klad.Umi_ELCOR3 && klad.CRC_KonfiguraceModulu != 0) {
                for (int i = 0; i < dirList.Length; i++) {
                    string file_name = "";
                    file_name = StringLookup.ws(-787217738) + dirList[i];
                    // The case-sensitive test is made against the full path, so directory names
                    // count too.
                    if (file_name.Contains("LockManager") == false) {
                        bool q = this.ConnectionInfo.RecordExists(file_name, StringLookup.ws(-787217748));
                        if (q) {
                            dt = this.ConnectionInfo.QueryTable(file_name, StringLookup.ws(-787217748));
                            for (int j = 0; j < dt.Rows.Count; j++) {
                                // A row matches when column 2 equals the serial text and column 4,
                                // converted to UInt16, equals the CRC. A value outside 0..65535
                                // makes Convert.ToUInt16 throw OverflowException. The first match
                                // across files and rows wins.
                                if (klad.VyrobniCisloPristrojeText == dt.Rows[j].ItemArray[2].ToString() &&
                                    klad.CRC_KonfiguraceModulu == System.Convert.ToUInt16(dt.Rows[j].ItemArray[4])) {
                                    // The payload column is found by name and base64-decoded;
                                    // malformed text throws FormatException.
                                    byte[] output = System.Convert.FromBase64String((string)dt.Rows[j].ItemArray[dt.Columns.IndexOf(StringLookup.ws(-787217748))]);
                                    return output;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the station path, the serial text or "serial + separator + station path",
        /// depending on the type. A null tree or any other type gives the sExport resource text.
        /// </summary>
        internal string BuildExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT parametr, Telves.Comms.Core.DataFabric.PARAM.TreeStructure mtr) {
            if (mtr != null) {

                switch (parametr) {
                    case Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.idStaniceText:
                        return mtr.SystemData.NazevStaniceJakoCesta;
                    case Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.vyrobniCisloText:
                        return mtr.ConstParam.VyrobniCisloPristrojeText;
                    case Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.idStaniceVyrobnit:
                        return mtr.ConstParam.VyrobniCisloPristrojeText + StringLookup.ws(-787202171) + mtr.SystemData.NazevStaniceJakoCesta;
                    default:
                        break;
                }
            }
            return CommonCore.Properties.Resources.sExport;
        }
        /// <summary>
        /// UpdateLayout after ScrollIntoView lets the row container be generated. ContainerFromItem
        /// can still return null for a virtualized row, so BringIntoView runs only when a container
        /// exists.
        /// </summary>
        internal void ScrollToSelected(System.Windows.Controls.DataGrid dtGrid) {
            if (dtGrid.SelectedItem != null) {
                dtGrid.ScrollIntoView(dtGrid.SelectedItem);
                dtGrid.UpdateLayout();
                System.Windows.Controls.DataGridRow row = (System.Windows.Controls.DataGridRow)dtGrid.ItemContainerGenerator.ContainerFromItem(dtGrid.SelectedItem);
                if (row != null) {
                    row.BringIntoView();
                }
            }
        }
        /// <summary>
        /// Moves the selected row one place up (direct true) or down. SelectedIndex is used as an
        /// index into table.Rows, so the grid order has to match the table order. Example: with 5
        /// rows and index 2 moving down, the row is removed, leaving 4, and a copy is inserted at
        /// 3.
        /// </summary>
        internal void MoveSelectedRow(System.Windows.Controls.DataGrid dataGrid, bool direct) {
            if (dataGrid.SelectedItem != null) {
                int ts1 = dataGrid.SelectedIndex;
                System.Data.DataTable table = ((System.Data.DataView)dataGrid.ItemsSource).Table;
                System.Data.DataRow row = table.Rows[ts1];
                System.Data.DataRow copyRow = table.NewRow();
                // The values are copied into a fresh row before the original is removed.
                copyRow.ItemArray = row.ItemArray;
                table.Rows.RemoveAt(ts1);
                if (direct) { /* up */
                    if (ts1 > 0) {
                        ts1 = ts1 - 1;
                    }
                } else { /* down */
                    if (ts1 < dataGrid.Items.Count) {
                        ts1 = ts1 + 1;
                    }
                }
                int final = ts1;
                // An index past the remaining row count appends the copy instead of calling
                // InsertAt.
                if (final > table.Rows.Count) {
                    table.Rows.Add(copyRow);
                } else {
                    table.Rows.InsertAt(copyRow, final);
                }
                // The view is rebound and the new index is selected before scrolling, so the moved
                // row stays selected and visible.
                dataGrid.ItemsSource = table.DefaultView;
                dataGrid.SelectedIndex = final;
                ScrollToSelected(dataGrid);
                dataGrid.Focus();
            }
        }
        /// <summary>
        /// Filters the top-level files of ArchiveFolder with the pattern, sorts them newest-first
        /// by last write time and opens the first one, but only if HasReportFile accepts the array.
        /// </summary>
        internal void OpenLatestFile(string pattern) {
            FileFilter gj = new FileFilter();
            gj.Pattern = pattern;
            System.Collections.Generic.IEnumerable<System.IO.FileInfo> ienum = System.Linq.Enumerable.Where<System.IO.FileInfo>(new System.IO.DirectoryInfo(this.ArchiveFolder).EnumerateFiles(), new System.Func<System.IO.FileInfo, bool>(gj.Matches));
            System.IO.FileInfo[] result = System.Linq.Enumerable.ToArray<System.IO.FileInfo>(System.Linq.Enumerable.OrderByDescending<System.IO.FileInfo, System.DateTime>(ienum, new System.Func<System.IO.FileInfo, System.DateTime>(DistinctIndexCache.Instance.GetLastWriteTime)));
            bool neprazdny = this.HasReportFile(result);
            if (neprazdny) {
                this.OpenFileSafely(result[0].FullName);
            }
        }
        /// <summary>
        /// With Je_VYVOJ_CELY the license window opens at once without loading lock data. Otherwise
        /// the lock record is loaded, and its ExpireTime is compared with local DateTime.Now. An
        /// expired record shows a message with the date; a valid one opens the window. The wait
        /// cursor is reset on every path, including exceptions.
        /// </summary>
        internal void CheckLicense() {
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY) {
                OpenLicenseWindow();
            } else {
                try {
                    System.Windows.Input.Cursor cur = System.Windows.Input.Cursors.Wait;
                    System.Windows.Input.Mouse.OverrideCursor = cur;
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                        // With a factory key, a record loaded earlier is reused; other keys reload
                        // it on every check.
                        if (CurrentUserIp == null) {
                            CurrentUserIp = new LockManager.ClassLock().Load();
                        }
                    } else {
                        CurrentUserIp = new LockManager.ClassLock().Load();
                    }
                    if (System.DateTime.Now > CurrentUserIp.ExpireTime) {
                        System.Windows.Input.Mouse.OverrideCursor = null;
                        this.ShowMessage(Telves.Comms.Core.ResourceString.GetString("sIpError") + StringLookup.ws(-787193893) + CommonCore.Properties.Resources.sVyprselo + StringLookup.ws(-787202185) + this.FormatShortDate(CurrentUserIp.ExpireTime));
                    } else {
                        System.Windows.Input.Mouse.OverrideCursor = null;
                        OpenLicenseWindow();
                    }
                } catch (System.Exception ex) {
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    ShowMessage(CommonCore.Properties.Resources.sSM_AMR + StringLookup.ws(-787217264) + Telves.Comms.Core.ResourceString.GetString("sNepodarilosOvereniLicence") + " ::" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Keeps a single license window in ExpiryWindowInstance; later calls only show an
        /// already-open message.
        /// </summary>
        internal void OpenLicenseWindow() {
            if (ExpiryWindowInstance == null) {
                ExpiryWindowInstance = new StationWindow(this);
                // The title reads CurrentUserIp, which the Je_VYVOJ_CELY path of CheckLicense
                // never loads, so the expiry and use count are added only outside that mode.
                if (!AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY) {
                    ExpiryWindowInstance.Title = ExpiryWindowInstance.Title + StringLookup.ws(-787193928) + CommonCore.Properties.Resources.sCasovaPlatnost + StringLookup.ws(-787202185) + this.FormatShortDate(CurrentUserIp.ExpireTime) + StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sMax + StringLookup.ws(-787202267) + CommonCore.Properties.Resources.sPovoleno.ToLower() + StringLookup.ws(-787202185) + CurrentUserIp.NumberOfUse.ToString();
                }
                ExpiryWindowInstance.Show();
            } else {
                ShowMessage(CommonCore.Properties.Resources.sJizOtevreno + StringLookup.ws(-787202882) + CommonCore.Properties.Resources.sSM_AMR + StringLookup.ws(-787203483));
            }
        }
        /// <summary>
        /// Reads key field "1" for a factory key and otherwise the field named by a lookup key. It
        /// returns true when the content contains the marker substring. That lookup key is the same
        /// one IsOemEditable uses for its settings column.
        /// </summary>
        internal bool CheckKeyContent() {
            string licenceImageNumberValidity = string.Empty;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                licenceImageNumberValidity = this.ReadKeyField("1");
            } else {
                licenceImageNumberValidity = ReadKeyField(StringLookup.ws(-787215982));
            }
            if (licenceImageNumberValidity.Contains(StringLookup.ws(-787193945))) return true;
            return false;
        }
        /// <summary>
        /// Builds an open-ended range that runs from the last update ConnectionInfo reports for the
        /// text and version up to MAX_TIME_VALUE. The version and start time are also written to
        /// the console.
        /// </summary>
        internal Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do CreateTimeRange(string ownerVersion, string licenceImageText) {
            Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do cod0 = new Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do();
            cod0.casOd = new Telves.Comms.Core.DataFabric.DATETIMEFabric(this.ConnectionInfo.GetLastUpdate(licenceImageText, ownerVersion));
            cod0.casDo = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
            System.Console.WriteLine(ownerVersion + cod0.casOd.ToString(string.Empty));
            return cod0;
        }
    }
}
