/*
 * Builds, saves and reloads the editor's DataTables as XML files under DataFolder, and handles the
 * main window's tab, timer and run buttons. Each Create method makes a fresh table, adds its
 * columns (the port-style tables share AddPortColumns), fills default rows, names the table and
 * writes it with its schema. Where a Load method uses the same file key, it clears the live table
 * and reads that file back. Row 0 of SettingsTable supplies the mode that tab selection copies
 * into a tool window's options. The run button is kept in SaveButton so a 10-second timer can
 * click it again until the timer is switched off.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace App.ParamEditor
{
    public sealed partial class MainWindow : Window
    {
        internal void LoadEventTable()
        {
            // Clear drops the rows but keeps the columns, so ReadXml adds the file's rows to an
            // empty table instead of appending to the old ones; the same Clear-then-ReadXml step
            // repeats in each Load method below.
            DevicesTable.Clear();
            // Reads the same file key that CreateAltSerialPortTable writes, and that file carries
            // its schema, so a table that starts with no columns can still be filled.
            DevicesTable.ReadXml(DataFolder + StringLookup.Get(-787186030));
        }

        internal void LoadDefaultPortTable()
        {
            ArchivesTable.Clear();
            // CreateDefaultPortTable writes to this same file key.
            ArchivesTable.ReadXml(DataFolder + StringLookup.Get(-787215056));
        }

        internal void LoadStatusTable()
        {
            SettingsTable.Clear();
            // CreateStatusTable writes this file with one default row; OnTabSelectionChanged later
            // reads Rows[0], so the file is expected to hold at least one row.
            SettingsTable.ReadXml(DataFolder + StringLookup.Get(-787213867));
        }

        internal void LoadHistoryTable()
        {
            EventsTable.Clear();
            EventsTable.ReadXml(DataFolder + StringLookup.Get(-787190966));
        }

        internal void LoadDeviceListTable()
        {
            ArchiveIndexTable.Clear();
            // CreateDeviceListTable writes to this same file key.
            ArchiveIndexTable.ReadXml(DataFolder + StringLookup.Get(-787214371));
        }

        // Adds the columns shared by every port and device table
        private void AddPortColumns(DataTable table)
        {
            string intType = StringLookup.Get(-787191024);
            string stringType = StringLookup.Get(-787191035);

            // The order of these twelve columns matters: FillDeviceRows copies DefaultDevices[i,
            // 0] through [i, 11] into them by position, so a column added, removed or moved here
            // must be matched in the DefaultDevices layout.
            AddColumn(table, StringLookup.Get(-787191002), intType);
            AddColumn(table, StringLookup.Get(-787214741), stringType);
            AddColumn(table, StringLookup.Get(-787214759), intType);
            AddColumn(table, StringLookup.Get(-787214427), intType);
            AddColumn(table, StringLookup.Get(-787214441), intType);
            AddColumn(table, StringLookup.Get(-787214775), stringType);
            AddColumn(table, StringLookup.Get(-787214462), stringType);
            AddColumn(table, StringLookup.Get(-787214405), stringType);
            AddColumn(table, StringLookup.Get(-787214785), stringType);
            AddColumn(table, StringLookup.Get(-787214455), intType);
            AddColumn(table, StringLookup.Get(-787214726), intType);
            AddColumn(table, StringLookup.Get(-787214805), stringType);
        }

        private void CreateDefaultPortTable()
        {
            // A new DataTable replaces the old instance rather than clearing it, so anything still
            // bound to the previous ArchivesTable keeps the old object.
            ArchivesTable = new DataTable();
            AddPortColumns(ArchivesTable);
            // AddDefaultPortRow writes into the ArchivesTable field, so the field must be assigned
            // before this call.
            AddDefaultPortRow();
            // The name is set before WriteXml because DataTable.WriteXml throws when a table has
            // no TableName.
            ArchivesTable.TableName = StringLookup.Get(-787215024);
            // WriteSchema embeds the column definitions so that LoadDefaultPortTable can rebuild
            // the columns when it reads this file.
            ArchivesTable.WriteXml(DataFolder + StringLookup.Get(-787215056), XmlWriteMode.WriteSchema);
        }

        internal void CreateStatusTable()
        {
            string intType = StringLookup.Get(-787191024);
            string stringType = StringLookup.Get(-787191035);

            // Twenty-two columns are added; the third uses a third type key instead of the int or
            // string keys held in the two locals.
            SettingsTable = new DataTable();
            AddColumn(SettingsTable, StringLookup.Get(-787214362), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787216030), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787215916), StringLookup.Get(-787190791));
            AddColumn(SettingsTable, StringLookup.Get(-787218288), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787218245), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787214632), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787203475), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787190060), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787190804), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787213833), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787190645), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787215982), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787216328), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787216337), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787216382), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787206231), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787216139), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787216156), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787216161), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787190953), stringType);
            AddColumn(SettingsTable, StringLookup.Get(-787190819), intType);
            AddColumn(SettingsTable, StringLookup.Get(-787190836), intType);

            // A single default row is built, with one value for every column.
            DataRow row = SettingsTable.NewRow();
            row[StringLookup.Get(-787214362)] = 0;
            row[StringLookup.Get(-787216030)] = 1;
            row[StringLookup.Get(-787215916)] = 0;
            row[StringLookup.Get(-787218288)] = 1;
            row[StringLookup.Get(-787218245)] = 0;
            // This column is the mode that OnTabSelectionChanged reads; its default of 0 makes the
            // first mode option the one checked on a new settings file.
            row[StringLookup.Get(-787214632)] = 0;
            row[StringLookup.Get(-787203475)] = 1;
            row[StringLookup.Get(-787190060)] = 1;
            row[StringLookup.Get(-787190804)] = 0;
            row[StringLookup.Get(-787213833)] = 0;
            // This column is set to 1 only when AppInstanceName equals the third entry of
            // AppConstants.InstanceNames; for any other instance name it is 0.
            if (AppInstanceName == AppConstants.InstanceNames[2])
            {
                row[StringLookup.Get(-787215982)] = 1;
            }
            else
            {
                row[StringLookup.Get(-787215982)] = 0;
            }
            row[StringLookup.Get(-787216328)] = string.Empty;
            row[StringLookup.Get(-787216337)] = string.Empty;
            row[StringLookup.Get(-787216382)] = string.Empty;
            row[StringLookup.Get(-787206231)] = 0;
            row[StringLookup.Get(-787216139)] = string.Empty;
            row[StringLookup.Get(-787216156)] = string.Empty;
            row[StringLookup.Get(-787216161)] = string.Empty;
            // The version column is filled from GetVersion() when the file is created.
            row[StringLookup.Get(-787190645)] = GetVersion();
            row[StringLookup.Get(-787190953)] = string.Empty;
            row[StringLookup.Get(-787190819)] = 0;
            row[StringLookup.Get(-787190836)] = 0;
            SettingsTable.Rows.Add(row);

            SettingsTable.TableName = StringLookup.Get(-787213854);
            // Written to the same file key that LoadStatusTable reads.
            SettingsTable.WriteXml(DataFolder + StringLookup.Get(-787213867), XmlWriteMode.WriteSchema);
        }

        private void CreateSerialPortTable()
        {
            ConfigTable = new DataTable();
            AddPortColumns(ConfigTable);
            // AddSerialPortRow adds to the ConfigTable field, which has to be assigned first.
            AddSerialPortRow();
            // This table name is also used by CreateAltSerialPortTable, so both files hold a table
            // with the same name.
            ConfigTable.TableName = StringLookup.Get(-787214686);
            ConfigTable.WriteXml(DataFolder + StringLookup.Get(-787214987), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Builds DevicesTable with the same columns and default row as CreateSerialPortTable, in
        /// the file LoadEventTable reads it from.
        /// </summary>
        private void CreateAltSerialPortTable()
        {
            DevicesTable = new DataTable();
            AddPortColumns(DevicesTable);
            // The row is built here instead of through a helper, because AddSerialPortRow and
            // AddDefaultPortRow add to ConfigTable and ArchivesTable.
            DataRow row = DevicesTable.NewRow();
            FillDefaultPortRow(row);
            DevicesTable.Rows.Add(row);
            DevicesTable.TableName = StringLookup.Get(-787214686);
            DevicesTable.WriteXml(DataFolder + StringLookup.Get(-787186030), XmlWriteMode.WriteSchema);
        }

        private void CreateDeviceListTable()
        {
            ArchiveIndexTable = new DataTable();
            AddPortColumns(ArchiveIndexTable);
            // FillDeviceRows adds one row for each entry in the first dimension of
            // AppConstants.DefaultDevices, so the file holds as many rows as that array has.
            FillDeviceRows();
            ArchiveIndexTable.TableName = StringLookup.Get(-787190852);
            ArchiveIndexTable.WriteXml(DataFolder + StringLookup.Get(-787214371), XmlWriteMode.WriteSchema);
        }

        internal DataTable BuildNumberTable()
        {
            DataTable table = new DataTable();
            AddColumn(table, StringLookup.Get(-787203140), StringLookup.Get(-787191024));
            AddColumn(table, StringLookup.Get(-787216011), StringLookup.Get(-787191035));
            // Seven rows get ids 1 through 7; every row has the same label, taken from one lookup
            // key.
            for (int i = 0; i < 7; i++)
            {
                DataRow row = table.NewRow();
                row[StringLookup.Get(-787203140)] = i + 1;
                row[StringLookup.Get(-787216011)] = StringLookup.Get(-787211707);
                table.Rows.Add(row);
            }
            return table;
        }

        internal DataTable BuildChoiceTable()
        {
            DataTable table = new DataTable();
            AddColumn(table, StringLookup.Get(-787203140), StringLookup.Get(-787191024));
            AddColumn(table, StringLookup.Get(-787216011), StringLookup.Get(-787191035));

            // The length of this array sets how many rows BuildChoiceTable returns; the seven keys
            // give ids 1 to 7, with key index i labelling id i + 1.
            int[] labelKeys =
            {
                -787190892, -787191171, -787191226, -787191249,
                -787191056, -787191079, -787191134
            };
            for (int i = 0; i < labelKeys.Length; i++)
            {
                DataRow row = table.NewRow();
                row[StringLookup.Get(-787203140)] = i + 1;
                row[StringLookup.Get(-787216011)] = StringLookup.Get(labelKeys[i]);
                table.Rows.Add(row);
            }
            return table;
        }

        // Writes the default port values into a new row
        private void FillDefaultPortRow(DataRow row)
        {
            // AddSerialPortRow, AddDefaultPortRow and CreateAltSerialPortTable all take their
            // first row from here, so changing a value changes all three tables. The number
            // constants are 1, 1024, 5000, 3, 38400, 0 and 0.
            row[StringLookup.Get(-787191002)] = 1;
            row[StringLookup.Get(-787214741)] = StringLookup.Get(-787214741);
            row[StringLookup.Get(-787214759)] = 1024;
            row[StringLookup.Get(-787214427)] = 5000;
            row[StringLookup.Get(-787214441)] = 3;
            row[StringLookup.Get(-787214775)] = StringLookup.Get(-787207396);
            row[StringLookup.Get(-787214462)] = string.Empty;
            row[StringLookup.Get(-787214405)] = StringLookup.Get(-787191157);
            row[StringLookup.Get(-787214785)] = 38400;
            row[StringLookup.Get(-787214455)] = 0;
            row[StringLookup.Get(-787214726)] = 0;
            row[StringLookup.Get(-787214805)] = StringLookup.Get(-787207408);
        }

        internal void AddSerialPortRow()
        {
            DataRow row = ConfigTable.NewRow();
            FillDefaultPortRow(row);
            ConfigTable.Rows.Add(row);
        }

        internal void AddDefaultPortRow()
        {
            DataRow row = ArchivesTable.NewRow();
            FillDefaultPortRow(row);
            ArchivesTable.Rows.Add(row);
        }

        internal void FillDeviceRows()
        {
            // Given a DefaultDevices array of 4 by 12, this loop adds four rows, each made from
            // the twelve values in one row of the array, in column order.
            for (int i = 0; i < AppConstants.DefaultDevices.GetLength(0); i++)
            {
                DataRow row = ArchiveIndexTable.NewRow();
                row[StringLookup.Get(-787191002)] = AppConstants.DefaultDevices[i, 0];
                row[StringLookup.Get(-787214741)] = AppConstants.DefaultDevices[i, 1];
                row[StringLookup.Get(-787214759)] = AppConstants.DefaultDevices[i, 2];
                row[StringLookup.Get(-787214427)] = AppConstants.DefaultDevices[i, 3];
                row[StringLookup.Get(-787214441)] = AppConstants.DefaultDevices[i, 4];
                row[StringLookup.Get(-787214775)] = AppConstants.DefaultDevices[i, 5];
                row[StringLookup.Get(-787214462)] = AppConstants.DefaultDevices[i, 6];
                row[StringLookup.Get(-787214405)] = AppConstants.DefaultDevices[i, 7];
                row[StringLookup.Get(-787214785)] = AppConstants.DefaultDevices[i, 8];
                row[StringLookup.Get(-787214455)] = AppConstants.DefaultDevices[i, 9];
                row[StringLookup.Get(-787214726)] = AppConstants.DefaultDevices[i, 10];
                row[StringLookup.Get(-787214805)] = AppConstants.DefaultDevices[i, 11];
                ArchiveIndexTable.Rows.Add(row);
            }
        }

        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every tab's header is reset to one template first, and only the selected tab then
            // gets the other, so only one header shows the selected template at a time.
            for (int i = 0; i < MainTabs.Items.Count; i++)
            {
                ((TabItem)MainTabs.Items[i]).HeaderTemplate = MainTabs.FindResource(StringLookup.Get(-787191440)) as DataTemplate;
            }

            TabItem selectedTab = MainTabs.SelectedItem as TabItem;
            if (selectedTab != null)
            {
                selectedTab.HeaderTemplate = MainTabs.FindResource(StringLookup.Get(-787191456)) as DataTemplate;
            }

            // When the selection is cleared, for example when the last tab is removed, the steps
            // below are skipped.
            if (MainTabs.SelectedItem == null)
            {
                return;
            }

            TabItem current = (TabItem)MainTabs.SelectedItem;
            if (current.Name == StringLookup.Get(-787190279))
            {
                // Mode 0, 1 or 2 checks the first, second or third option on the tool window
                // stored in the tab's Tag; any other value checks none of them.
                int mode = SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787214632));
                if (mode == 0 && (ToolWindow)current.Tag != null)
                {
                    ((ToolWindow)current.Tag).FirstModeOption.IsChecked = true;
                }
                if (mode == 1 && (ToolWindow)current.Tag != null)
                {
                    ((ToolWindow)current.Tag).SecondModeOption.IsChecked = true;
                }
                if (mode == 2 && (ToolWindow)current.Tag != null)
                {
                    ((ToolWindow)current.Tag).ThirdModeOption.IsChecked = true;
                }
            }

            if (current.Name == StringLookup.Get(-787190669))
            {
                TitleText.Visibility = Visibility.Visible;
            }
            else
            {
                TitleText.Visibility = Visibility.Collapsed;
            }

            // RemovedItems holds the tab being left; leaving one specific tab sets
            // AlarmsPage.isFirstLoad to true, which marks the page to load as new the next time.
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is TabItem)
            {
                if (((TabItem)e.RemovedItems[0]).Name == StringLookup.Get(-787190436))
                {
                    if (AlarmsPage != null)
                    {
                        AlarmsPage.isFirstLoad = true;
                    }
                }
            }
        }

        private void OnTimerToggled(object sender, RoutedEventArgs e)
        {
            if (ShowLabelsCheck.IsChecked == true)
            {
                // Removing the handler before adding it keeps only one OnPollTick subscription, so
                // turning the check on more than once does not make each tick fire twice.
                pollTimer.Tick -= OnPollTick;
                pollTimer.Tick += OnPollTick;
                // The timer fires every 10 seconds.
                pollTimer.Interval = new TimeSpan(0, 0, 10);
                pollTimer.Start();
            }
            else
            {
                pollTimer.Stop();
                // Clearing SaveButton makes any OnPollTick that still runs do nothing, because it
                // only acts when SaveButton is set.
                SaveButton = null;
            }
        }

        private void OnContinuousToggled(object sender, RoutedEventArgs e)
        {
            if (ShowGridCheck.IsChecked == true)
            {
                IsBusy = true;
            }
            else
            {
                IsBusy = false;
            }
        }

        internal void OnRunClicked(object sender, RoutedEventArgs e)
        {
            CheckForUpdatesAsync();
            lastSender = sender;
            HideAllSections();
            // The clicked button is kept so OnPollTick can click it again on each timer tick.
            SaveButton = (Button)sender;
            StartAsyncOperation(sender, AppConstants.ActionCode.Execute, false);
        }

        internal void OnStopClicked(object sender, RoutedEventArgs e)
        {
            CheckForUpdatesAsync();
            HideAllSections();
            // This starts the same Execute operation as OnRunClicked but does not store the
            // button, so the timer does not repeat it.
            StartAsyncOperation(sender, AppConstants.ActionCode.Execute, false);
        }

        internal void OnBreakClicked(object sender, RoutedEventArgs e)
        {
            // The flag is set even when no Driver exists; the break call, the release and the
            // focus only run when Driver is set.
            breakRequested = true;
            if (Driver != null)
            {
                Driver.Break_Operation(null);
                ReleaseActiveRun();
                ParentWindow.Focus();
            }
        }

        internal void ReleaseActiveRun()
        {
            if (AlarmsPage != null)
            {
                // Dispatcher.Invoke runs EnableStatusControls on the UI thread and waits for it to
                // finish, so this method can be called from a worker thread.
                Application.Current.Dispatcher.Invoke(new Action(EnableStatusControls));
                RefreshLayout();
            }
        }

        private void OnPollTick(object sender, EventArgs e)
        {
            if (SaveButton != null)
            {
                // tabCounter counts the repeats, and its value is shown as the check box text;
                // after three ticks it reads 3.
                tabCounter++;
                ShowLabelsCheck.Content = tabCounter.ToString();
                // Raising ClickEvent runs the same Click handlers as a real press, which repeats
                // the operation started by OnRunClicked.
                SaveButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            }
        }

        private void OnCloseTabClicked(object sender, RoutedEventArgs e)
        {
            // The tab to close is found by comparing each tab's Name with the text of the button's
            // CommandParameter.
            string tabName = (sender as Button)?.CommandParameter.ToString();
            foreach (TabItem tab in MainTabs.Items)
            {
                if (!tab.Name.Equals(tabName))
                {
                    continue;
                }
                // When the closed tab's name matches the title of the tool, device or report
                // window, the matching Active field is set to null so that window can be opened
                // again.
                if (GetTabTitle(AppConstants.ActionCode.ToolWindow) == tabName)
                {
                    ActiveToolWindow = null;
                }
                if (GetTabTitle(AppConstants.ActionCode.DeviceWizard) == tabName)
                {
                    ActiveDeviceWindow = null;
                }
                if (GetTabTitle(AppConstants.ActionCode.ReportWindow) == tabName)
                {
                    ActiveReportWindow = null;
                }
                MainTabs.Items.Remove(tab);
                // The loop stops right after Remove, because changing Items while the foreach is
                // still running would break the enumeration.
                break;
            }

            OpenTabCount--;
            // When the count of open tabs reaches zero, the empty-state image is shown in place of
            // the tabs.
            if (OpenTabCount == 0)
            {
                EmptyStateImage.Visibility = Visibility.Visible;
            }
        }
    }
}
