/*
 * Reads, creates and rebuilds the main window's stored DataTables, each kept as an XML file with
 * an inline schema under DataFolder2, and handles several tab, timer and button events.
 * LoadConfiguration is the entry point. It first checks the stored product version against two
 * reference versions with CompareVersionParts. Then, for each table, it loads the file if it
 * exists, or else builds a default table and writes it. Any exception in that sequence falls back
 * to ResetAllTables, which recreates the five files. The connection tables share
 * AddConnectionColumns with FillDefaultRow or AddDefaultRows, so their columns and defaults line
 * up. The handlers read ConfigTable's first row and share TriggerButton between the trigger button
 * and the repeat timer.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace App.Resources {
    public sealed partial class MainWindow : Window {

        /// <summary>
        /// Sets IsRunning and nothing here sets it back. The channel grid's two handlers are
        /// detached while the tables are cleared and refilled. They are attached again after the
        /// try/catch, whether the load succeeded or fell back to a reset.
        /// </summary>
        internal void LoadConfiguration() {
            IsRunning = true;
            if (ChannelWindowInstance != null) {
                ChannelWindowInstance.RecordsGrid.UnloadingRow -= ChannelWindowInstance.OnRowLoaded;
                ChannelWindowInstance.RecordsGrid.SelectionChanged -= ChannelWindowInstance.OnRecordSelectionChanged;
            }
            try {
                // The config file is read first because its first row holds the stored ProductVer,
                // which decides whether the other tables are reset or patched.
                if (File.Exists(DataFolder2 + StringTable.jl(1752821028))) {
                    LoadDeviceRecords();

                    // Row 0 must exist. An empty table throws here, and so does a DBNull
                    // ProductVer (Field<string> returns null and Split fails on it). Either case
                    // lands in the catch and resets every table.
                    string text = ConfigTable.Rows[0].Field<string>("ProductVer");
                    GetVersion();
                    string ffTheLatest = StringTable.jl(1752795609);
                    string sftTheLatest = StringTable.jl(1752795624);

                    // The column check lets an older file without this column load. A DBNull value
                    // reads as null, which is not equal to "", so it is assigned as well.
                    if (ConfigTable.Columns.Contains(StringTable.jl(1752795647)) && ConfigTable.Rows[0].Field<string>(StringTable.jl(1752795647)) != "")
                        ActiveVersion = ConfigTable.Rows[0].Field<string>(StringTable.jl(1752795647));

                    // Versions are split on the dots and compared part by part as integers, so
                    // "2.1.10" is above "2.1.4". A version with a non-numeric part makes int.Parse
                    // throw, which lands in the catch below and resets every table.
                    if (CompareVersionParts(text, ffTheLatest) < 0) {
                        // For example, a stored "1.2" against a reference "1.3" compares as -1, so
                        // all five tables are rebuilt from defaults. The variable text still holds
                        // the old version afterwards, so the next check can also run after a
                        // reset.
                        ResetAllTables();
                    }
                    // Below the second reference version, the tables are kept but every config row
                    // is set to Active 1 and stamped with the current version. The file is
                    // rewritten so this runs only once.
                    if (CompareVersionParts(text, sftTheLatest) < 0) {
                        foreach (DataRow dataRow in ConfigTable.Rows) {
                            dataRow.SetField("Active", 1);
                            dataRow.SetField("ProductVer", GetVersion());
                        }
                        ConfigTable.TableName = StringTable.jl(1752821023);
                        // Written with WriteSchema so that LoadDeviceRecords, a DataTable.ReadXml,
                        // can rebuild the column types. The reload makes the in-memory rows match
                        // what was stored.
                        ConfigTable.WriteXml(DataFolder2 + StringTable.jl(1752821028), XmlWriteMode.WriteSchema);
                        LoadDeviceRecords();
                    }
                } else {
                    // With no config file there is nothing to compare. A single default row
                    // carrying the current version is created and written.
                    CreateDeviceRecords();
                }

                if (File.Exists(DataFolder2 + StringTable.jl(1752819844))) {
                    LoadSerialSettings();
                } else {
                    CreateSerialSettings();
                }

                if (File.Exists(DataFolder2 + StringTable.jl(1752799612))) {
                    LoadExtraSettings();
                } else {
                    // CreateExtraSettings builds its rows in DevicesTable and only writes the
                    // file, so ExtraSettings is filled by reading that file back.
                    CreateExtraSettings();
                    LoadExtraSettings();
                }

                if (File.Exists(DataFolder2 + StringTable.jl(1752820041))) {
                    LoadBackupSettings();
                } else {
                    CreateBackupSettings();
                }

                if (File.Exists(DataFolder2 + StringTable.jl(1752821564))) {
                    LoadDefaultEntries();
                } else {
                    CreateDefaultEntries();
                }

            } catch { ResetAllTables(); }
            // Reached after a normal load or after the catch's reset. If ResetAllTables itself
            // throws, the exception leaves the method before this point.
            if (ChannelWindowInstance != null) {
                ChannelWindowInstance.RecordsGrid.UnloadingRow += ChannelWindowInstance.OnRowLoaded;
                ChannelWindowInstance.RecordsGrid.SelectionChanged += ChannelWindowInstance.OnRecordSelectionChanged;
            }
        }

        /// <summary>
        /// Compares two versions part by part; missing parts count as zero
        /// </summary>
        private static int CompareVersionParts(string a, string b) {
            // Each part must parse as an int. An empty string, a non-numeric part or a part above
            // int.MaxValue throws, and so does a null argument.
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            // The loop runs over the longer version, so "2.1" and "2.1.0" compare as 0, while
            // "2.10" against "2.9" stops at the second part with 10 > 9 and returns 1.
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++) {
                int x = i < pa.Length ? int.Parse(pa[i]) : 0;
                int y = i < pb.Length ? int.Parse(pb[i]) : 0;
                if (x != y)
                    return x < y ? -1 : 1;
            }
            // Only -1, 0 or 1 are returned, and callers only test for a negative result.
            return 0;
        }

        /// <summary>
        /// The tables are rebuilt and their files overwritten. The config table is then read back
        /// from its own file so the in-memory copy matches the stored schema; ExtraSettings, which
        /// CreateExtraSettings writes but does not fill, is read from that file, as the load after
        /// a start with the files present reads it.
        /// </summary>
        void ResetAllTables() {
            // Each Create call replaces its table object and overwrites its file. ArchiveTable and
            // its file are not touched here.
            CreateDeviceRecords();
            CreateSerialSettings();
            CreateExtraSettings();
            CreateBackupSettings();
            CreateDefaultEntries();
            LoadDeviceRecords();
            LoadExtraSettings();
        }

        internal void LoadSerialSettings() {
            // Clear drops the rows but keeps the columns, so the file's rows replace the old ones
            // instead of being appended to them.
            DevicesTable.Clear();
            DevicesTable.ReadXml(DataFolder2 + StringTable.jl(1752819844));
        }
        internal void LoadExtraSettings() {
            ExtraSettings.Clear();
            ExtraSettings.ReadXml(DataFolder2 + StringTable.jl(1752799612));
        }
        internal void LoadBackupSettings() {
            AlarmsTable.Clear();
            AlarmsTable.ReadXml(DataFolder2 + StringTable.jl(1752820041));
        }
        internal void LoadDeviceRecords() {
            ConfigTable.Clear();
            ConfigTable.ReadXml(DataFolder2 + StringTable.jl(1752821028));
        }
        /// <summary>
        /// Not part of the start-up sequence in LoadConfiguration or ResetAllTables. It reads its
        /// own file into ArchiveTable the same way the other loaders do.
        /// </summary>
        internal void LoadHistoryTable() {
            ArchiveTable.Clear();
            ArchiveTable.ReadXml(DataFolder2 + StringTable.jl(1752795524));
        }
        internal void LoadDefaultEntries() {
            DefaultEntries.Clear();
            DefaultEntries.ReadXml(DataFolder2 + StringTable.jl(1752821564));
        }

        /// <summary>
        /// The columns of every connection table (backup, serial, extra, defaults), in the order
        /// AddDefaultRows fills them from ConfigTables.ParameterTable: the enabled flag, the name,
        /// packet size, timeout, repetitions, line type, TCP address, port, baud rate, address,
        /// device port and protocol code (as the ParamEditor program's AddPortColumns).
        /// </summary>
        private void AddConnectionColumns(DataTable table) {
            // Twelve columns are added, in the same order and with the same names that
            // FillDefaultRow and AddDefaultRows write by name. A column renamed here must be
            // renamed there too.
            AddColumn(table, StringTable.jl(1752795538), StringTable.jl(1752795552));
            AddColumn(table, StringTable.jl(1752821654), StringTable.jl(1752795571));
            AddColumn(table, StringTable.jl(1752821664), StringTable.jl(1752795552));
            AddColumn(table, StringTable.jl(1752821716), StringTable.jl(1752795552));
            AddColumn(table, StringTable.jl(1752821738), StringTable.jl(1752795552));
            AddColumn(table, StringTable.jl(1752821680), StringTable.jl(1752795571));
            AddColumn(table, StringTable.jl(1752821759), StringTable.jl(1752795571));
            AddColumn(table, StringTable.jl(1752821702), StringTable.jl(1752795571));
            AddColumn(table, StringTable.jl(1752819778), StringTable.jl(1752795571));
            AddColumn(table, StringTable.jl(1752821744), StringTable.jl(1752795552));
            AddColumn(table, StringTable.jl(1752821639), StringTable.jl(1752795552));
            AddColumn(table, StringTable.jl(1752819798), StringTable.jl(1752795571));
        }

        void CreateBackupSettings() {
            // A new DataTable replaces AlarmsTable, so references to the previous object no longer
            // see the table that is written.
            AlarmsTable = new DataTable();
            AddConnectionColumns(AlarmsTable);
            // Exactly one default row is added through AddBackupRow, which needs the columns added
            // just above.
            AddBackupRow();
            AlarmsTable.TableName = StringTable.jl(1752819881);
            AlarmsTable.WriteXml(DataFolder2 + StringTable.jl(1752820041), XmlWriteMode.WriteSchema);
        }
        internal void CreateDeviceRecords() {
            // Twenty-five columns are added. Rows are filled by column name, so the assignment
            // order below does not have to follow the column order.
            ConfigTable = new DataTable();
            AddColumn(ConfigTable, StringTable.jl(1752821531), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752818847), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752818981), StringTable.jl(1752795743));
            AddColumn(ConfigTable, StringTable.jl(1752800881), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752800878), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752819745), StringTable.jl(1752795552));
            AddColumn(ConfigTable, "Active", StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752796956), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752795748), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752821002), StringTable.jl(1752795552));
            AddColumn(ConfigTable, "ProductVer", StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752819183), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752819265), StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752819282), StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752819327), StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752813181), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752819204), StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752819221), StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752819234), StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752795647), StringTable.jl(1752795571));
            AddColumn(ConfigTable, StringTable.jl(1752815954), StringTable.jl(1752795552));
            AddColumn(ConfigTable, "Je_PRODUKCE_CYAN", StringTable.jl(1752795552));
            AddColumn(ConfigTable, "Je_BACKUP_VIP", StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752795771), StringTable.jl(1752795552));
            AddColumn(ConfigTable, StringTable.jl(1752795652), StringTable.jl(1752795552));
            DataRow dataRow = ConfigTable.NewRow();
            dataRow[StringTable.jl(1752821531)] = 0;
            dataRow[StringTable.jl(1752818847)] = 1;
            dataRow[StringTable.jl(1752818981)] = false;
            dataRow[StringTable.jl(1752800881)] = 1;
            dataRow[StringTable.jl(1752800878)] = 0;
            dataRow[StringTable.jl(1752819745)] = 0;
            dataRow["Active"] = 1;
            dataRow[StringTable.jl(1752796956)] = 1;
            dataRow[StringTable.jl(1752795748)] = 0;
            dataRow[StringTable.jl(1752821002)] = 0;
            // This is 1 only when AppDomainName equals the third entry of
            // ConfigTables.PrimaryLabels, and 0 otherwise.
            dataRow[StringTable.jl(1752819183)] = AppDomainName != ConfigTables.PrimaryLabels[2] ? 0 : 1;
            dataRow[StringTable.jl(1752819265)] = "";
            dataRow[StringTable.jl(1752819282)] = "";
            dataRow[StringTable.jl(1752819327)] = "";
            dataRow[StringTable.jl(1752813181)] = 0;
            dataRow[StringTable.jl(1752819204)] = "";
            dataRow[StringTable.jl(1752819221)] = "";
            dataRow[StringTable.jl(1752819234)] = "";
            // Stamps the new file with the current version, so the next LoadConfiguration compares
            // against this value.
            dataRow["ProductVer"] = GetVersion();
            dataRow[StringTable.jl(1752795647)] = "";
            dataRow[StringTable.jl(1752815954)] = 0;
            dataRow["Je_PRODUKCE_CYAN"] = 0;
            dataRow["Je_BACKUP_VIP"] = 0;
            dataRow[StringTable.jl(1752795771)] = 0;
            dataRow[StringTable.jl(1752795652)] = 0;
            // This single row is row 0, which LoadConfiguration and OnTabSelectionChanged read.
            ConfigTable.Rows.Add(dataRow);
            ConfigTable.TableName = StringTable.jl(1752821023);
            ConfigTable.WriteXml(DataFolder2 + StringTable.jl(1752821028), XmlWriteMode.WriteSchema);
        }
        private void CreateSerialSettings() {
            DevicesTable = new DataTable();
            AddConnectionColumns(DevicesTable);
            AddSerialRow();
            DevicesTable.TableName = StringTable.jl(1752819935);
            DevicesTable.WriteXml(DataFolder2 + StringTable.jl(1752819844), XmlWriteMode.WriteSchema);
        }
        private void CreateExtraSettings() {
            // The table is built in DevicesTable, replacing whatever LoadSerialSettings or
            // CreateSerialSettings put there. Only the file differs from CreateSerialSettings.
            DevicesTable = new DataTable();
            AddConnectionColumns(DevicesTable);
            AddSerialRow();
            DevicesTable.TableName = StringTable.jl(1752819935);
            DevicesTable.WriteXml(DataFolder2 + StringTable.jl(1752799612), XmlWriteMode.WriteSchema);
        }
        private void CreateDefaultEntries() {
            DefaultEntries = new DataTable();
            AddConnectionColumns(DefaultEntries);
            // Unlike the backup and serial tables, this one gets one row per row of
            // ConfigTables.ParameterTable rather than a single FillDefaultRow row.
            AddDefaultRows();
            DefaultEntries.TableName = StringTable.jl(1752795668);
            DefaultEntries.WriteXml(DataFolder2 + StringTable.jl(1752821564), XmlWriteMode.WriteSchema);
        }
        /// <summary>
        /// Builds an in-memory table that is neither saved nor cached. Its column names come from
        /// ResourceLookup and its column types from StringTable.
        /// </summary>
        internal DataTable BuildCounterTable() {
            DataTable dataTable = new DataTable();
            AddColumn(dataTable, ResourceLookup.GetString(1752815771), StringTable.jl(1752795552));
            AddColumn(dataTable, ResourceLookup.GetString(1752818820), StringTable.jl(1752795571));
            // Seven rows numbered 1 to 7 (i + 1), each with the same text "Buttons".
            for (int i = 0; i < 7; i++) {
                DataRow dataRow = dataTable.NewRow();
                dataRow[ResourceLookup.GetString(1752815771)] = i + 1;
                dataRow[ResourceLookup.GetString(1752818820)] = "Buttons";
                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }
        /// <summary>
        /// Uses the same two columns as BuildCounterTable, with seven fixed rows numbered 1 to 7,
        /// each with its own name.
        /// </summary>
        internal DataTable BuildLabelTable() {
            DataTable dataTable = new DataTable();
            AddColumn(dataTable, ResourceLookup.GetString(1752815771), StringTable.jl(1752795552));
            AddColumn(dataTable, ResourceLookup.GetString(1752818820), StringTable.jl(1752795571));
            DataRow dataRow = dataTable.NewRow();
            dataRow[ResourceLookup.GetString(1752815771)] = 1;
            dataRow[ResourceLookup.GetString(1752818820)] = "EkranKart";
            dataTable.Rows.Add(dataRow);
            DataRow dataRow2 = dataTable.NewRow();
            dataRow2[ResourceLookup.GetString(1752815771)] = 2;
            dataRow2[ResourceLookup.GetString(1752818820)] = "EkranKartAyar";
            dataTable.Rows.Add(dataRow2);
            DataRow dataRow3 = dataTable.NewRow();
            dataRow3[ResourceLookup.GetString(1752815771)] = 3;
            dataRow3[ResourceLookup.GetString(1752818820)] = "EkranKartNorm";
            dataTable.Rows.Add(dataRow3);
            DataRow dataRow4 = dataTable.NewRow();
            dataRow4[ResourceLookup.GetString(1752815771)] = 4;
            dataRow4[ResourceLookup.GetString(1752818820)] = "FFAyarlama";
            dataTable.Rows.Add(dataRow4);
            DataRow dataRow5 = dataTable.NewRow();
            dataRow5[ResourceLookup.GetString(1752815771)] = 5;
            dataRow5[ResourceLookup.GetString(1752818820)] = "FinalTestKarti";
            dataTable.Rows.Add(dataRow5);
            DataRow dataRow6 = dataTable.NewRow();
            dataRow6[ResourceLookup.GetString(1752815771)] = 6;
            dataRow6[ResourceLookup.GetString(1752818820)] = "SFAyarlama";
            dataTable.Rows.Add(dataRow6);
            DataRow dataRow7 = dataTable.NewRow();
            dataRow7[ResourceLookup.GetString(1752815771)] = 7;
            dataRow7[ResourceLookup.GetString(1752818820)] = "Sf_Norm";
            dataTable.Rows.Add(dataRow7);
            return dataTable;
        }

        // The defaults of a new connection row, the same in the serial and the backup table.
        private void FillDefaultRow(DataRow dataRow) {
            dataRow[StringTable.jl(1752795538)] = 1;
            dataRow[StringTable.jl(1752821654)] = "Name";
            // The numeric defaults are 1024, 5000 and 3, stored as ints.
            dataRow[StringTable.jl(1752821664)] = 1024;
            dataRow[StringTable.jl(1752821716)] = 5000;
            dataRow[StringTable.jl(1752821738)] = 3;
            dataRow[StringTable.jl(1752821680)] = "EkranKart";
            dataRow[StringTable.jl(1752821759)] = "";
            dataRow[StringTable.jl(1752821702)] = "COM";
            // Stored as the string "38400" because the column for this value is created with the
            // same type argument as the text columns.
            dataRow[StringTable.jl(1752819778)] = "38400";
            dataRow[StringTable.jl(1752821744)] = 0;
            dataRow[StringTable.jl(1752821639)] = 0;
            dataRow[StringTable.jl(1752819798)] = StringTable.jl(1752812108);
        }
        /// <summary>
        /// DevicesTable must already have these columns.
        /// </summary>
        internal void AddSerialRow() {
            // NewRow takes the table's schema, so a column that FillDefaultRow names but the table
            // lacks makes the indexer throw.
            DataRow dataRow = DevicesTable.NewRow();
            FillDefaultRow(dataRow);
            DevicesTable.Rows.Add(dataRow);
        }
        internal void AddBackupRow() {
            DataRow dataRow = AlarmsTable.NewRow();
            FillDefaultRow(dataRow);
            AlarmsTable.Rows.Add(dataRow);
        }
        internal void AddDefaultRows() {
            // GetLength(0) gives the number of parameter rows. An empty array leaves
            // DefaultEntries with columns only.
            for (int i = 0; i < ConfigTables.ParameterTable.GetLength(0); i++) {
                DataRow dataRow = DefaultEntries.NewRow();
                // These casts unbox, so each array element must be exactly an int or a string. Any
                // other type throws InvalidCastException, which inside LoadConfiguration sends
                // control to the catch.
                dataRow[StringTable.jl(1752795538)] = (int)ConfigTables.ParameterTable[i, 0];
                dataRow[StringTable.jl(1752821654)] = (string)ConfigTables.ParameterTable[i, 1];
                dataRow[StringTable.jl(1752821664)] = (int)ConfigTables.ParameterTable[i, 2];
                dataRow[StringTable.jl(1752821716)] = (int)ConfigTables.ParameterTable[i, 3];
                dataRow[StringTable.jl(1752821738)] = (int)ConfigTables.ParameterTable[i, 4];
                dataRow[StringTable.jl(1752821680)] = (string)ConfigTables.ParameterTable[i, 5];
                dataRow[StringTable.jl(1752821759)] = (string)ConfigTables.ParameterTable[i, 6];
                dataRow[StringTable.jl(1752821702)] = (string)ConfigTables.ParameterTable[i, 7];
                // Read as an int but stored as text, matching the string default "38400" in
                // FillDefaultRow.
                dataRow[StringTable.jl(1752819778)] = ((int)ConfigTables.ParameterTable[i, 8]).ToString();
                dataRow[StringTable.jl(1752821744)] = (int)ConfigTables.ParameterTable[i, 9];
                dataRow[StringTable.jl(1752821639)] = (int)ConfigTables.ParameterTable[i, 10];
                dataRow[StringTable.jl(1752819798)] = (string)ConfigTables.ParameterTable[i, 11];
                DefaultEntries.Rows.Add(dataRow);
            }
        }

        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Every tab header is first set to the normal template, then the selected one gets the
            // active template, so exactly one tab looks active after each change.
            int i = 0;
            while (i < MainTabs.Items.Count) {
                ((TabItem)MainTabs.Items[i]).HeaderTemplate = MainTabs.FindResource("NormalTabItem") as DataTemplate;
                i++;
            }
            var tabItem = MainTabs.SelectedItem as TabItem;
            if (tabItem != null) {
                tabItem.HeaderTemplate = MainTabs.FindResource("ActiveTabItem") as DataTemplate;
            }
            if (MainTabs.SelectedItem != null) {
                // On this tab, the stored value in config row 0 selects one of three radio buttons
                // on the SetupWindow held in the tab's Tag. For example, 1 checks
                // SecondOptionRadio. Values other than 0, 1 or 2 check none.
                if (((TabItem)MainTabs.SelectedItem).Name == "FinalTestYazma") {
                    // The cast runs before the null test, so a Tag of another type throws. A null
                    // Tag skips the radio update.
                    if (ConfigTable.Rows[0].Field<int>(StringTable.jl(1752819745)) == 0 && (SetupWindow)((TabItem)MainTabs.SelectedItem).Tag != null) {
                        ((SetupWindow)((TabItem)MainTabs.SelectedItem).Tag).FirstOptionRadio.IsChecked = true;
                    }
                    if (ConfigTable.Rows[0].Field<int>(StringTable.jl(1752819745)) == 1 && (SetupWindow)((TabItem)MainTabs.SelectedItem).Tag != null) {
                        ((SetupWindow)((TabItem)MainTabs.SelectedItem).Tag).SecondOptionRadio.IsChecked = true;
                    }
                    if (ConfigTable.Rows[0].Field<int>(StringTable.jl(1752819745)) == 2 && (SetupWindow)((TabItem)MainTabs.SelectedItem).Tag != null) {
                        ((SetupWindow)((TabItem)MainTabs.SelectedItem).Tag).ThirdOptionRadio.IsChecked = true;
                    }
                }
                // The status text is shown only on this tab and collapsed on every other tab.
                if (((TabItem)MainTabs.SelectedItem).Name == "FinalTestOkuma") {
                    StatusText.Visibility = Visibility.Visible;
                } else {
                    StatusText.Visibility = Visibility.Collapsed;
                }
                // Only the first removed item is examined. When it is the Setup tab being left,
                // the connection window is marked to load again.
                if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is TabItem) {
                    if (((TabItem)e.RemovedItems[0]).Name == "Setup") {
                        if (ConnectionWindowInstance != null) {
                            ConnectionWindowInstance.IsLoadPending = true;
                        }
                    }
                }
            }
        }

        private void OnTimerToggled(object sender, RoutedEventArgs e) {
            // While checked, each tick, every 10 seconds, counts up selectedTabIndex, shows the
            // count as the checkbox text and raises Click on TriggerButton. Ticks do nothing while
            // TriggerButton is null.
            if (TimerCheckBox.IsChecked == true) {
                refreshTimer.Tick += delegate (object timerSender, EventArgs timerArgs) {
                    if (TriggerButton != null) {
                        selectedTabIndex++;
                        TimerCheckBox.Content = selectedTabIndex.ToString();
                        TriggerButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                };
                refreshTimer.Interval = new TimeSpan(0, 0, 10);
                refreshTimer.Start();
            } else {
                // Unchecking stops the timer and clears TriggerButton, so after checking again
                // nothing is clicked until OnTriggerClick sets it.
                refreshTimer.Stop();
                TriggerButton = null;
            }
        }

        private void OnExtendedToggled(object sender, RoutedEventArgs e) {
            // IsChecked is a nullable bool, so an indeterminate (null) state sets ExtendedMode to
            // false.
            if (ExtendedCheckBox.IsChecked == true) {
                ExtendedMode = true;
            } else {
                ExtendedMode = false;
            }
        }

        /// <summary>
        /// Same run as OnRefreshClick, but the sender is also recorded in LastSender and
        /// TriggerButton, which the timer clicks again. A sender that is not a Button throws at the
        /// cast.
        /// </summary>
        internal void OnTriggerClick(object sender, RoutedEventArgs e) {
            ExportAsync();
            LastSender = sender;
            HideMenuPanels();
            TriggerButton = (Button)sender;
            RunAsync(sender, ConfigTables.ButtonId.UpgFinalTestBoard, false);
        }

        /// <summary>
        /// Runs the same operation once without recording a button, so the repeat timer does not
        /// pick it up.
        /// </summary>
        internal void OnRefreshClick(object sender, RoutedEventArgs e) {
            ExportAsync();
            HideMenuPanels();
            RunAsync(sender, ConfigTables.ButtonId.UpgFinalTestBoard, false);
        }

        internal void OnBreakClick(object sender, RoutedEventArgs e) {
            // The break flag is set even without a Driver. Reloading and refocusing happen only
            // when a Driver exists.
            breakPending = true;
            if (Driver != null) {
                Driver.Break_Operation(null);
                ReloadAll();
                ActiveWindow.Focus();
            }
        }
    }
}
