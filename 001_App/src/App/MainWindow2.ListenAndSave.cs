/*
 * Runs the window's connection listening, archive saving and view switching, and carries
 * worker-thread requests over to the UI thread. Most helpers here fill one of the small capture
 * objects, run its method through Dispatcher.Invoke and return what it captured, so controls are
 * only touched on the UI thread and the caller waits until that is done. StartListening binds a
 * channel and accepts sockets while the listening box stays checked, queuing each one under a lock
 * on socketQueue before ProcessAcceptedSockets hands it to ConnectSocket. SaveArchive reports its
 * progress on the station's footer tile while it turns the read data into a table and merges it
 * into the archive folder. CompareTables records which rows changed between two downloads, and
 * ColorizeRow, attached by DownloadContext.Refresh, paints those rows.
 */
using System;
using System.Data;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CommonCore;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver.Channels;
using Telves.Comms.Driver.Communication;
using CommonResources = CommonCore.Properties.Resources;

namespace App {

    public sealed partial class MainWindow2 : Window {

        /// <summary>
        /// True only when the first device of the given type carries module info of type PARAM_EXT1
        /// whose iVerzeSW equals 1.11. A missing device or a missing or different module info gives
        /// false.
        /// </summary>
        internal bool IsModuleVersion111(structReadData readData, TYP type) {
            PARAM.OBJEKTDATA device = FindDeviceData(readData.souborDT.treeStructure, type);
            if (device != null && ((PARAM.ZARIZENIDATA)device).ModulInfo != null) {
                if (((PARAM.ZARIZENIDATA)device).ModulInfo is PARAM.PARAM_EXT1 && ((PARAM.PARAM_EXT1)((PARAM.ZARIZENIDATA)device).ModulInfo).iVerzeSW == 1.11) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// item.DeviceDriver must be an ElgasIIDriver, because any other driver makes the cast
        /// throw InvalidCastException. Turning the type name off also clears nameDT, so no earlier
        /// name is left behind.
        /// </summary>
        internal void ApplyElgasTypeName(Telves.Comms.Driver.DriverConnection item, bool useTypeName) {
            if (useTypeName) {
                ((ElgasIIDriver)item.DeviceDriver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.USER;
            } else {
                ((ElgasIIDriver)item.DeviceDriver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.NONE;
                ((ElgasIIDriver)item.DeviceDriver).requestFactory.elgasIIDevice.souborDT.nameDT = null;
            }
        }

        /// <summary>
        /// Dispatcher.Invoke blocks until Append has written the text box and the log file. With an
        /// empty label the entry uses the plain separator form.
        /// </summary>
        internal void AppendLog(string message, string label) {
            ConsoleLogger logger = new ConsoleLogger();
            logger.OwnerWindow = this;
            logger.Label = label;
            logger.Message = message;
            Application.Current.Dispatcher.Invoke(new Action(logger.Append));
        }

        /// <summary>
        /// The entry goes to the lastMessage file, and it is written only if searchText is not
        /// already in that file.
        /// </summary>
        internal void AppendStatus(string message, string searchText) {
            LogEntryWriter logger = new LogEntryWriter();
            logger.OwnerWindow = this;
            logger.SearchText = searchText;
            logger.Message = message;
            Application.Current.Dispatcher.Invoke(new Action(logger.WriteLogEntry));
        }

        internal void SaveArchive(uint archiveId, string deviceName, SUB_COMMAND subCommand, structReadData readData) {
            PARAM.ArchiveStructure archive;
            DataTable setupTable;
            // Because of the trailing "|| readData.error != null", any error aborts, whether or
            // not it is a NACK. The tile then shows the interrupted text with step 0, and nothing
            // is saved.
            if (readData.error != null && readData.error is NackException && ((NackException)readData.error).Code == TYPEERRORCOMMUNICATION.NACK || readData.error != null) {
                UpdateProgress(archiveId, CommonResources.sPreruseno + StringTable.Get(-434660875), 0u);
                return;
            }
            // Step 80 is shown before the archive is built, and completion later resets the tile
            // to step 0.
            UpdateProgress(archiveId, CommonResources.sAktualizaceDB + StringTable.Get(-434660896), 80u);
            archive = null;
            // The extended OEM build uses the overload with an explicit date range. That range
            // runs from DateTime.MinValue to DateTime.MaxValue, so no rows are cut off by date.
            if (host.OemVersion == OEM_Version.Extended) {
                archive = PARAM.CreateArchiveStructureFromDT(readData.souborDT, CommonParam.preved_SUB_COMMAND_Na_ARCHIVTYPE(subCommand), new DateTime(DateTime.MinValue.Ticks), new DateTime(DateTime.MaxValue.Ticks), false, false);
            } else {
                archive = PARAM.CreateArchiveStructureFromDT(readData.souborDT, CommonParam.preved_SUB_COMMAND_Na_ARCHIVTYPE(subCommand), false);
            }
            // An archive without rows skips the merge but still marks the tile as finished.
            if (archive.Rows.Count > 0) {
                DataTable table = PARAM.SetDataTableFromArchiveStructure(archive);
                setupTable = new DataTable();
                // Only the setup archive fills the second table. The other sub-commands pass an
                // empty DataTable to MergeTables.
                if (subCommand == SUB_COMMAND.SETUP_ARCHIVE) {
                    setupTable = PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(archive);
                }
                Settings.MergeTables(host.GetSubCommandName(subCommand), table, setupTable, StringTable.Get(-434692032) + deviceName, StringTable.Get(-434692032) + deviceName, host.ArchiveFolder, deviceName);
            }
            UpdateProgress(archiveId, CommonResources.sDokonceno, 0u);
        }

        private void OnExportTableClick(object sender, RoutedEventArgs e) {
            DataTable table = new DataTable();
            // MainDataGrid.ItemsSource must be a DataView, otherwise the cast throws.
            table = ((DataView)MainDataGrid.ItemsSource).Table;
            // The file name ends with the current time formatted by FormatFileTime, so repeated
            // exports get distinct names.
            host.ExportTable(StringTable.Get(-434687858), table, StringTable.Get(-434687820) + host.FormatFileTime(DateTime.Now));
        }

        private void OnLoadArchiveClick(object sender, RoutedEventArgs e) {
            DisplayMode.ImportResult result = host.OpenKeyFile(StringTable.Get(-434687858));
            // On failure nothing changes and no message is shown. On success the grid,
            // ProtocolTable and the saved XML all switch to the loaded table.
            if (result.Success) {
                MainDataGrid.ItemsSource = new DataView(result.Table);
                MainDataGrid.SelectedIndex = 0;
                host.ProtocolTable = result.Table;
                SaveTableToXml();
                host.ShowMessage(result.Message);
            }
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e) {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) {
            Close();
        }

        private void OnPreviewKeyDownNoOp(object sender, KeyEventArgs e) {
        }

        /// <summary>
        /// deviceTable becomes the grid's own table rather than a copy taken at this point. The
        /// name is set before writing because DataTable.WriteXml refuses a table without a
        /// TableName.
        /// </summary>
        private void SaveTableToXml() {
            deviceTable = ((DataView)MainDataGrid.ItemsSource).Table;
            deviceTable.TableName = StringTable.Get(-434687858);
            // WriteSchema stores the column definitions together with the rows, so the file can be
            // read back with its column types.
            deviceTable.WriteXml(host.SettingsFolder + StringTable.Get(-434690964), XmlWriteMode.WriteSchema);
        }

        private void OnComboBoxKeyDown(object sender, KeyEventArgs e) {
            // Escape leaves the drop-down as it is, and every other key opens it.
            if (e.Key != Key.Escape) {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        private void StopAllDrivers(object sender, RoutedEventArgs e) {
            // Items without a driver are skipped. Each remaining driver is told to break its
            // current operation at once, with no exception passed.
            for (int i = 0; i < pendingItems.Count; i++) {
                if (pendingItems[i].DeviceDriver != null) {
                    pendingItems[i].DeviceDriver.Break_Operation_Immediately((Exception)null);
                }
            }
        }

        internal void SetListening(bool isListening) {
            CheckBoxBinder binder = new CheckBoxBinder();
            binder.Owner = this;
            binder.CheckedState = isListening;
            Application.Current.Dispatcher.Invoke(new Action(binder.ApplyChecked));
        }

        private void StartListening() {
            // TCP is the default. When AutoRefreshCheckBox is checked, UDP parameters are used
            // instead, with an IP string that ends in the same usage count that later serves as
            // the port.
            CommunicationChannelParamsBase channelParams = new TcpChannelParams();
            if (IsCheckBoxChecked(AutoRefreshCheckBox)) {
                UdpChannelParams udpParams = new UdpChannelParams();
                udpParams.IP = StringTable.Get(-434660961) + GetUsageCount().ToString();
                channelParams = udpParams;
            }
            CommunicationChannelFactory factory = new CommunicationChannelFactory();
            tcpChannel = (TcpCommunicationChannel)factory.Create(channelParams, null);
            IPHostEntry hostEntry = Dns.Resolve(IPAddress.Any.ToString());
            // Without a resolved address the listening state is switched off and no endpoint is
            // bound.
            if (hostEntry.AddressList.Length < 1) {
                SetListening(false);
                return;
            }
            IPAddress address = hostEntry.AddressList[0];
            IPEndPoint endPoint = new IPEndPoint(address, GetUsageCount());
            tcpChannel.Bind(endPoint);
            AppendLog(CommonResources.sPoslouchaniStart + StringTable.Get(-434671496) + endPoint.ToString() + StringTable.Get(-434660978) + hostEntry.AddressList[0].ToString() + StringTable.Get(-434660935), string.Empty);
            // The listen backlog comes from GetPageSize and is logged so the queue limit can be
            // seen.
            int backlog = GetPageSize();
            tcpChannel.Listen(backlog);
            AppendLog(CommonResources.sMaxFronta + StringTable.Get(-434671496) + backlog.ToString(), string.Empty);
            // The checkbox is read again through the dispatcher before each Accept. Clearing it
            // therefore ends the loop only after the next accepted socket or a null from Accept.
            while (IsCheckBoxChecked(EnableCheckBox)) {
                ISocket socket = tcpChannel.Accept();
                if (socket == null) {
                    AppendLog(CommonResources.sPoslouchaniKonec + StringTable.Get(-434669380), string.Empty);
                    break;
                }
                // The lock pairs with the one in ProcessAcceptedSockets. The queue is drained on
                // this same thread before the next Accept.
                lock (socketQueue) {
                    socketQueue.Enqueue(socket);
                }
                ProcessAcceptedSockets();
            }
        }

        private void ProcessAcceptedSockets() {
            // Sockets are handed to ConnectSocket one at a time, in the order they were accepted.
            while (socketQueue.Count > 0) {
                ISocket socket;
                lock (socketQueue) {
                    socket = socketQueue.Dequeue();
                }
                ConnectSocket(socket);
            }
        }

        private bool IsCheckBoxChecked(CheckBox checkBox) {
            // IsChecked starts as false, so false is returned unless CaptureChecked sets it.
            // Invoke returns only after the capture has run on the UI thread.
            CheckBoxStateInvoker invoker = new CheckBoxStateInvoker();
            invoker.CheckBox = checkBox;
            invoker.IsChecked = false;
            Application.Current.Dispatcher.Invoke(new Action(invoker.CaptureChecked));
            return invoker.IsChecked;
        }

        private void OnStartStopClick(object sender, RoutedEventArgs e) {
            // Only EnableCheckBox counts. Its state after the click decides the branch: checked
            // starts processing, unchecked stops it.
            if (sender == EnableCheckBox) {
                if (QueryStatusFlag()) {
                    StartProcessing();
                } else {
                    StopProcessing();
                }
            }
        }

        internal void StartProcessing() {
            Application.Current.Dispatcher.Invoke(new Action(ShowWaitingStatus));
            AppendLog(CommonResources.sCekani + StringTable.Get(-434671531) + CommonResources.sStart.ToUpper(), string.Empty);
            // RefreshStatus runs as a task, so the caller returns at once instead of waiting for
            // it.
            Task.Factory.StartNew(new Action(RefreshStatus));
        }

        internal void StopProcessing() {
            // tcpChannel is null when listening never started, and then only the status and the
            // log change.
            if (tcpChannel != null) {
                tcpChannel.CommunicationInterface.Close();
            }
            Application.Current.Dispatcher.Invoke(new Action(ShowStartStatus));
            AppendLog(CommonResources.sCekani + StringTable.Get(-434671531) + CommonResources.sStop.ToUpper(), string.Empty);
        }

        internal StationElement GetDeviceByArchiveId(uint archiveId) {
            ChildLookup lookup = new ChildLookup();
            lookup.Owner = this;
            lookup.Index = archiveId;
            // Element stays null unless FindStation sets it, and callers such as UpdateProgress
            // rely on that null.
            lookup.Element = null;
            Application.Current.Dispatcher.Invoke(new Action(lookup.FindStation));
            return lookup.Element;
        }

        internal void OnModeChecked(object sender, RoutedEventArgs e) {
            // The four toggles act as one group. All are cleared and the sender is checked again,
            // so exactly one mode stays on; sender must be a ToggleButton.
            ExpandToggle.IsChecked = false;
            SortToggle.IsChecked = false;
            FilterToggle.IsChecked = false;
            ScheduleToggle.IsChecked = false;
            ((ToggleButton)sender).IsChecked = true;
            // Every panel is hidden first and the footer tiles are removed, so only the panels of
            // the chosen mode are shown afterwards.
            OptionsBorder.Visibility = Visibility.Collapsed;
            SettingsPanel.Visibility = Visibility.Collapsed;
            ActionPanel.Visibility = Visibility.Collapsed;
            BodyGrid.Visibility = Visibility.Collapsed;
            RightGrid.Visibility = Visibility.Collapsed;
            DateRangePanel.Visibility = Visibility.Collapsed;
            FooterGrid.Visibility = Visibility.Collapsed;
            SearchTextBox.Visibility = Visibility.Collapsed;
            ButtonPanel.Visibility = Visibility.Collapsed;
            ShowErrorsCheckBox.Visibility = Visibility.Collapsed;
            LeftGrid.Visibility = Visibility.Collapsed;
            FooterPanel.Children.Clear();
            if (ExpandToggle.IsChecked.GetValueOrDefault()) {
                LoadStations(true);
                BodyGrid.Visibility = Visibility.Visible;
            }
            if (SortToggle.IsChecked.GetValueOrDefault()) {
                SetupListView(HistoryListView);
                LeftGrid.Visibility = Visibility.Visible;
            }
            if (FilterToggle.IsChecked.GetValueOrDefault()) {
                ActionPanel.Visibility = Visibility.Visible;
                SettingsPanel.Visibility = Visibility.Visible;
                // Index 2 of CommandBox shows the date range. For example, choosing FilterToggle
                // with that command shows ActionPanel, SettingsPanel, DateRangePanel, FooterGrid,
                // SearchTextBox and RightGrid.
                if (CommandBox.SelectedIndex == 2) {
                    DateRangePanel.Visibility = Visibility.Visible;
                }
                FooterGrid.Visibility = Visibility.Visible;
                SearchTextBox.Visibility = Visibility.Visible;
                RightGrid.Visibility = Visibility.Visible;
            }
            if (ScheduleToggle.IsChecked.GetValueOrDefault()) {
                ShowErrorsCheckBox.Visibility = Visibility.Visible;
                ActionPanel.Visibility = Visibility.Visible;
                OptionsBorder.Visibility = Visibility.Visible;
                if (CommandBox.SelectedIndex == 2) {
                    DateRangePanel.Visibility = Visibility.Visible;
                }
                FooterGrid.Visibility = Visibility.Visible;
                SearchTextBox.Visibility = Visibility.Visible;
                RightGrid.Visibility = Visibility.Visible;
            }
            // Both updates run after the mode panels are set, so they can adjust what the mode
            // made visible.
            UpdatePeriodicVisibility();
            UpdateVisibility();
        }

        /// <summary>
        /// The first device object of the given type in the tree, or null (TypeFilter picks it).
        /// </summary>
        internal PARAM.OBJEKTDATA FindDeviceData(PARAM.TreeStructure structure, TYP type) {
            TypeFilter filter = new TypeFilter();
            filter.Type = type;
            // The foreach casts each match to ZARIZENIDATA, and a matching object of another class
            // throws InvalidCastException. Only the first match is returned.
            foreach (PARAM.ZARIZENIDATA device in structure.ListOfAll(filter.Matches)) {
                return device;
            }
            return null;
        }

        /// <summary>
        /// Shows the action and step on the footer tile of the station archiveId, on the UI thread;
        /// nothing happens when no tile has that number.
        /// </summary>
        internal void UpdateProgress(uint archiveId, string action, uint step) {
            StationCommandBuilder builder = new StationCommandBuilder();
            builder.Action = action;
            builder.Sequence = archiveId;
            builder.Step = step;
            // The tile is looked up in its own dispatcher call, and Build then runs in a second
            // one, as with the step 80 that SaveArchive sends.
            builder.State = GetDeviceByArchiveId(builder.Sequence);
            if (builder.State != null) {
                Application.Current.Dispatcher.Invoke(new Action(builder.Build));
            }
        }

        /// <summary>Whether the listening box (EnableCheckBox) is checked, read on the UI thread.</summary>
        internal bool QueryStatusFlag() {
            CheckboxState state = new CheckboxState();
            state.OwnerWindow = this;
            // A new CheckboxState per call matters because Capture only ever sets true. A reused
            // instance would keep an earlier true.
            state.Checked = false;
            Application.Current.Dispatcher.Invoke(new Action(state.Capture));
            return state.Checked;
        }

        /// <summary>Counts one more calling station on the status label (UI thread).</summary>
        internal void RefreshView() {
            Application.Current.Dispatcher.Invoke(new Action(IncrementCallCount));
        }

        /// <summary>Counts one calling station less on the status label (UI thread).</summary>
        internal void ResetView() {
            Application.Current.Dispatcher.Invoke(new Action(DecrementCallCount));
        }

        /// <summary>
        /// Whether the configuration file the switch download sends (configFilePath) exists; a
        /// missing file is logged.
        /// </summary>
        internal bool CheckConfigFile() {
            if (!System.IO.File.Exists(configFilePath)) {
                AppendLog(CommonResources.sSouborNeexistuje + StringTable.Get(-434671496) + configFilePath, string.Empty);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the station's data may be stored: a station that already has a file in the data
        /// folder may, a new one only while the files stay under the licence's number of uses
        /// (a refusal is logged); a missing folder allows every station.
        /// </summary>
        internal bool CanStoreFile(string serial) {
            FileNameFilter filter = new FileNameFilter();
            filter.searchText = serial;
            if (System.IO.Directory.Exists(Settings.DataDirectory)) {
                string[] files = System.IO.Directory.GetFiles(Settings.DataDirectory, StringLookup.Get(-434699195));
                if (System.Linq.Enumerable.Any(files, filter.ContainsText)) {
                    return true;
                }
                // For example, with NumberOfUse 3 and three files already present, none of them
                // containing the serial, the station is refused. The log line then carries
                // archiveFolder as the message and the serial as the label.
                if (files.Length >= host.UserLock.NumberOfUse) {
                    AppendLog(archiveFolder, filter.searchText);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps in changedRows the positions of the rows of newTable that differ from the row at
        /// the same position of oldTable (or that oldTable lacks); ColorizeRow marks them.
        /// </summary>
        private void CompareTables(DataTable oldTable, DataTable newTable) {
            // Clearing first keeps marks from the previous comparison off the rows. For example,
            // an old table of 3 rows and a new one of 5 always marks positions 3 and 4, and a null
            // old table marks every row.
            changedRows.Clear();
            for (int i = 0; i < newTable.Rows.Count; i++) {
                if (oldTable == null || i >= oldTable.Rows.Count || !RowsEqual(oldTable.Rows[i], newTable.Rows[i])) {
                    changedRows.Add(i);
                }
            }
        }

        private bool RowsEqual(DataRow first, DataRow second) {
            // Columns are taken from first's table and looked up by name in second, so a column
            // that second lacks makes the indexer throw ArgumentException.
            foreach (DataColumn column in first.Table.Columns) {
                // object.Equals needs both the same type and the same value, so 1 stored as int
                // differs from 1 stored as long. Two DBNull values count as equal.
                if (!object.Equals(first[column.ColumnName], second[column.ColumnName])) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Paints the rows CompareTables found changed; the others get the plain brush.</summary>
        private void ColorizeRow(object sender, DataGridRowEventArgs e) {
            // Both colours are set on every load, so a row never keeps the colour of an earlier
            // load.
            if (changedRows.Contains(e.Row.GetIndex())) {
                e.Row.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGreen);
            } else {
                e.Row.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }
    }
}
