/*
 * Backs a WPF setup window with three modes: a single form, a list of saved records, and a file.
 * The mode is stored as 0, 1 or 2 in the first row of mainWindow.ConfigTable. Form fields are
 * copied from and back into mainWindow.AlarmsTable, and the record list is bound to
 * mainWindow.DevicesTable. Changes are written straight to XML files in mainWindow.DataFolder2
 * together with their schema. The connect action tries each default entry on each serial port the
 * system reports until an identification request answers, then copies that entry into the form or
 * the record list, depending on the mode. Most state lives on the shared MainWindow, so this
 * window reads and changes its tables, flags and views rather than keeping its own copies.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Resources
{
    public sealed partial class SetupWindow : Window
    {
        /// <summary>
        /// Column and table names are fetched once from ResourceLookup when the type is
        /// initialized. They serve as keys into the main window's DataTables and as grid binding
        /// paths, so each lookup value must equal the column name used in those tables.
        /// </summary>
        private static readonly string RecordIndexColumn = ResourceLookup.GetString(1752821531);
        private static readonly string ModeColumn = ResourceLookup.GetString(1752819745);
        private static readonly string DevicesTableName = ResourceLookup.GetString(1752819935);
        private static readonly string ProtocolColumn = ResourceLookup.GetString(1752821680);
        private static readonly string PortColumn = ResourceLookup.GetString(1752821702);
        private static readonly string TypeColumn = ResourceLookup.GetString(1752819778);
        private static readonly string UnitColumn = ResourceLookup.GetString(1752819798);
        private static readonly string NameColumn = ResourceLookup.GetString(1752821759);
        private static readonly string DescriptionColumn = ResourceLookup.GetString(1752821654);
        private static readonly string MinColumn = ResourceLookup.GetString(1752821744);
        private static readonly string MaxColumn = ResourceLookup.GetString(1752821639);
        private static readonly string ScaleColumn = ResourceLookup.GetString(1752821664);
        private static readonly string OffsetColumn = ResourceLookup.GetString(1752821716);
        private static readonly string PrecisionColumn = ResourceLookup.GetString(1752821738);

        /// <summary>
        /// Points at the DataTable behind RecordsGrid after each SaveRecordsTable; the initial
        /// empty table is replaced on the first save.
        /// </summary>
        private DataTable recordsTable = new DataTable();
        MainWindow mainWindow;
        IDeviceDriver deviceDriver;
        /// <summary>
        /// Set to ButtonId.Setup in the constructor; this class does not read it again.
        /// </summary>
        public ConfigTables.ButtonId pendingMode;
        /// <summary>
        /// Stays false until LoadFormFromTable has filled every field. While it is false,
        /// WriteFormToTable returns without writing, so the text and selection changes raised
        /// during loading do not overwrite AlarmsTable with half-loaded values.
        /// </summary>
        bool isFormLoaded;
        /// <summary>
        /// The record index and port selection are captured before a read or connect action, and
        /// restored in its finally block when no device was found.
        /// </summary>
        int savedRecordIndex;
        /// <summary>
        /// Also refreshed whenever the port combo is reselected from AlarmsTable, so it follows the
        /// port stored in the form.
        /// </summary>
        int savedPortIndex;
        /// <summary>
        /// Set true by the port scan on the first entry that answers, and reset only when a scan
        /// starts. It stops the outer port loop and also decides whether RunButtonActionAsync
        /// restores the saved indices.
        /// </summary>
        bool deviceFound;
        /// <summary>
        /// Cleared at the start of every button action and set only after an identification request
        /// succeeds; it decides whether FileInfoText is shown.
        /// </summary>
        internal bool isConnected;

        /// <summary>
        /// The order of steps matters. Combo lists are filled before LoadFormFromTable so that its
        /// selections find items, and LoadFormFromTable sets isFormLoaded before WriteFormToTable,
        /// which would otherwise return without writing. The grid views wrap the main window's
        /// tables, so edits in the grids change those tables directly.
        /// </summary>
        public SetupWindow(MainWindow parentWindow)
        {
            InitializeComponent();
            mainWindow = parentWindow;
            mainWindow.ConfigureWindow(this);
            RecordsGrid.ItemsSource = new DataView(mainWindow.DevicesTable);
            // The stored record index is read from the first ConfigTable row; that table needs at
            // least one row, otherwise Rows[0] throws.
            RecordsGrid.SelectedIndex = mainWindow.ConfigTable.Rows[0].Field<int>(RecordIndexColumn);
            // Stored modes 0, 1 and 2 check the first, second and third radio; any other value
            // leaves all three unchecked.
            if (mainWindow.ConfigTable.Rows[0].Field<int>(ModeColumn) == 0)
            {
                FirstOptionRadio.IsChecked = true;
            }
            if (mainWindow.ConfigTable.Rows[0].Field<int>(ModeColumn) == 1)
            {
                SecondOptionRadio.IsChecked = true;
            }
            if (mainWindow.ConfigTable.Rows[0].Field<int>(ModeColumn) == 2)
            {
                ThirdOptionRadio.IsChecked = true;
            }
            ValuesGrid.ItemsSource = new DataView(mainWindow.DefaultEntries);
            ValuesGrid.SelectedIndex = 0;
            // Both grids show the connection columns under the names AddConnectionColumns creates.
            string enabledColumn = ResourceLookup.GetString(1752795538);
            BindColumns(RecordsGrid, enabledColumn, NameColumn, DescriptionColumn, ProtocolColumn, PortColumn, UnitColumn, TypeColumn, MinColumn, MaxColumn, ScaleColumn, OffsetColumn, PrecisionColumn);
            BindColumns(ValuesGrid, NameColumn, PortColumn, DescriptionColumn, UnitColumn, TypeColumn, MinColumn, MaxColumn, ScaleColumn, OffsetColumn, PrecisionColumn, ProtocolColumn, enabledColumn);
            pendingMode = ConfigTables.ButtonId.Setup;
            // The third mode's radio is hidden, but it can still be checked above when the stored
            // mode is 2.
            ThirdOptionRadio.Visibility = Visibility.Collapsed;
            FillComboLists();
            LoadFormFromTable();
            WriteFormToTable();
            mainWindow.StartOpacityAnimation(ConnectButton, true, false, 1.5);
            ConnectButton.ToolTip = mainWindow.CreateMessagePanel(String.Format(Strings.LocalizedText13(), mainWindow.DefaultKey));
            NameTextBox.ToolTip = mainWindow.CreateMessagePanel(ResourceLookup.GetString(1752819760) + AppResources.LocalizedString1752772365());
            // Each time the window opens, this drops any node and device chosen earlier in the
            // main window, hides its warning icon and calls its ResetScanSettings.
            ResetSelectionState();

            // Unless this flag is set, the code, version and serial columns stay hidden.
            if (!AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
            {
                CodeColumn.Visibility = Visibility.Collapsed;
                VersionColumn.Visibility = Visibility.Collapsed;
                SerialColumn.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Binds grid columns by position: the i-th name goes to the i-th column, so the names
        /// passed must follow the column order declared in the window markup. Each of those columns
        /// must be a DataGridBoundColumn or the cast throws. Passing more names than the grid has
        /// columns throws ArgumentOutOfRangeException.
        /// </summary>
        private static void BindColumns(DataGrid grid, params string[] columnNames)
        {
            for (int i = 0; i < columnNames.Length; i++)
            {
                ((DataGridBoundColumn)grid.Columns[i]).Binding = new System.Windows.Data.Binding(columnNames[i]);
            }
        }

        internal void ResetSelectionState()
        {
            mainWindow.selectedNode = null;
            mainWindow.elgasDevice = null;
            mainWindow.warningIcon.Visibility = Visibility.Collapsed;
            mainWindow.ResetScanSettings();
        }

        /// <summary>
        /// Returns the full path of the most recently written file in the main window's
        /// BackupFolder, or an empty string when the folder holds no files. For example, with files
        /// written at 09:00 and 10:30, the 10:30 one is returned. GetFiles throws if the folder
        /// does not exist.
        /// </summary>
        internal string GetLatestFilePath()
        {
            DirectoryInfo directory = new DirectoryInfo(mainWindow.BackupFolder);
            string latestPath;
            if (directory.GetFiles().Length != 0)
            {
                FileInfo latestFile = directory.GetFiles().OrderByDescending(file => file.LastWriteTime).First();
                latestPath = latestFile.FullName;
            }
            else
            {
                latestPath = string.Empty;
            }
            return latestPath;
        }

        /// <summary>
        /// The load-last-file button opens the typed path when it names an existing file, and
        /// otherwise falls back to the newest backup. Every other button disables the main grid
        /// first; RunButtonActionAsync re-enables it in its finally block.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender == LoadLastFileButton)
            {
                if (FilePathTextBox.Text != string.Empty && File.Exists(FilePathTextBox.Text))
                {
                    OpenSetupFile(FilePathTextBox.Text);
                }
                else
                {
                    // Passes an empty string when the backup folder is empty, and OpenSetupFile
                    // still opens a PacketLogWindow with it.
                    OpenSetupFile(GetLatestFilePath());
                }
            }
            else
            {
                mainWindow.mainGrid.IsEnabled = false;
                RunButtonActionAsync(sender);
            }
        }

        /// <summary>
        /// Handles the read, connect and open-file buttons, chosen by comparing sender. It is async
        /// void, so callers cannot await it; exceptions are caught here and handed to
        /// HandleCommunicationError. The record index and port selection are saved first so that
        /// the finally block can put them back when no device was found.
        /// </summary>
        internal async void RunButtonActionAsync(object sender)
        {
            isConnected = false;
            savedRecordIndex = mainWindow.ConfigTable.Rows[0].Field<int>(RecordIndexColumn);
            savedPortIndex = DeviceCombo.SelectedIndex;
            try
            {
                // Reading runs only in the first two modes. On success it enables the active
                // view's Next button, marks the window connected and calls ApplyLicenseCheck. A
                // returned error leaves isConnected false without raising anything.
                if (sender == ReadDeviceButton && (FirstOptionRadio.IsChecked == true || SecondOptionRadio.IsChecked == true))
                {
                    structReadData readResult = await mainWindow.ExecuteOperationAsync(COMMAND.IDENTIFICATION, SUB_COMMAND.DEVICE_INFO, null);
                    if (readResult.error == null)
                    {
                        if (mainWindow.ActiveView != null)
                        {
                            mainWindow.ActiveView.NextButton.IsEnabled = true;
                        }
                        isConnected = true;
                        mainWindow.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText071() + mainWindow.GetDeviceInfoText(readResult.dataObject));
                        ApplyLicenseCheck();
                    }
                }

                if (sender == ConnectButton)
                {
                    // For this device version a loading indicator is shown first. If showing it
                    // throws, the ready state is restored before the exception reaches the outer
                    // catch.
                    if (PARAM.Je_OEM_Pakistan(mainWindow.DeviceVersion))
                    {
                        try
                        {
                            mainWindow.ShowLoadingProgress();
                        }
                        catch
                        {
                            mainWindow.ShowReadyState();
                            throw;
                        }
                    }
                    // Holds the channel from the latest attempt so that each pass and the finally
                    // block can disconnect it; it is null before the first attempt.
                    ICommunicationChannel channel = null;
                    // The port list is refreshed before scanning, and the connect button is
                    // re-evaluated, which disables it when no ports are listed.
                    mainWindow.FillPortList(DeviceCombo);
                    UpdateDeviceAvailability();
                    mainWindow.StartOpacityAnimation(ConnectButton, false, false, 0d);
                    Application.Current.Dispatcher.Invoke(new Action(() => mainWindow.ShowBusyState()));

                    // The scan walks every system serial port and, on each one, every row of
                    // DefaultEntries. Example: ports A and B with three entries give up to six
                    // attempts, in the order A/0, A/1, A/2, B/0 and so on. The first attempt whose
                    // identification returns no error sets deviceFound, and the remaining attempts
                    // are skipped.
                    string[] portNames = SerialPort.GetPortNames();
                    if (portNames.Length != 0)
                    {
                        deviceFound = false;
                        mainWindow.ShowReportWindow();
                        for (int portIndex = 0; portIndex < portNames.Length; portIndex++)
                        {
                            if (!deviceFound)
                            {
                                for (int entryIndex = 0; entryIndex < mainWindow.DefaultEntries.Rows.Count; entryIndex++)
                                {
                                    // In debug mode the saved port and record index are restored
                                    // and saved at once, and the entry loop is left without trying
                                    // any device. The outer loop still runs for each remaining
                                    // port and leaves the same way.
                                    if (mainWindow.isDebugMode)
                                    {
                                        DeviceCombo.SelectedIndex = savedPortIndex;
                                        mainWindow.ConfigTable.Rows[0].SetField<int>(RecordIndexColumn, savedRecordIndex);
                                        SaveRecordsTable();
                                        break;
                                    }
                                    try
                                    {
                                        // Drops the previous attempt's channel before the entry
                                        // rows are changed for the next one.
                                        mainWindow.DisconnectChannel(channel);
                                        // When this file exists in DataFolder2, DefaultEntries is
                                        // reloaded before each attempt. Only after that are this
                                        // attempt's index and port written into it.
                                        if (File.Exists(mainWindow.DataFolder2 + ResourceLookup.GetString(1752821564)))
                                        {
                                            mainWindow.LoadDefaultEntries();
                                        }
                                        // The record index and the entry's port are set before
                                        // CreateDeviceDriver runs, so that state is in place when
                                        // the driver and channel are created.
                                        mainWindow.ConfigTable.Rows[0].SetField<int>(RecordIndexColumn, entryIndex);
                                        mainWindow.DefaultEntries.Rows[entryIndex].SetField<string>(PortColumn, portNames[portIndex]);
                                        // For this device version only, a fixed offset is written
                                        // into the entry before the attempt.
                                        if (PARAM.Je_OEM_Pakistan(mainWindow.DeviceVersion))
                                        {
                                            mainWindow.DefaultEntries.Rows[entryIndex].SetField<int>(OffsetColumn, 1000);
                                        }
                                        // Read-only stays set throughout the attempt and is
                                        // cleared in the method's finally block.
                                        mainWindow.isReadOnly = true;
                                        deviceDriver = mainWindow.CreateDeviceDriver(out channel, null);
                                        // A synchronous identification request. Any exception here
                                        // is swallowed by the empty catch below, so the scan moves
                                        // on to the next entry.
                                        structReadData deviceData = deviceDriver.ExecuteOperation(COMMAND.IDENTIFICATION, SUB_COMMAND.DEVICE_INFO, null);
                                        if (deviceData.error == null)
                                        {
                                            // On success the entry's offset and precision columns
                                            // are overwritten with fixed values before the entry
                                            // is copied to the form or the record list.
                                            mainWindow.DefaultEntries.Rows[entryIndex].SetField<int>(OffsetColumn, 5555);
                                            mainWindow.DefaultEntries.Rows[entryIndex].SetField<int>(PrecisionColumn, 3);
                                            // isNewRecord, rowCounter and matchIndex are used only
                                            // by the second mode's duplicate search.
                                            bool isNewRecord = true;
                                            int rowCounter = -1;
                                            int matchIndex = 0;

                                            // First mode: the answering entry is copied into the
                                            // form fields, and each combo is pointed at the item
                                            // whose text equals the entry's value. A combo with no
                                            // match keeps its previous selection.
                                            if (FirstOptionRadio.IsChecked == true)
                                            {
                                                NameTextBox.Text = mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(NameColumn);
                                                MinValueTextBox.Text = mainWindow.DefaultEntries.Rows[entryIndex].Field<int>(MinColumn).ToString();
                                                MaxValueTextBox.Text = mainWindow.DefaultEntries.Rows[entryIndex].Field<int>(MaxColumn).ToString();
                                                DescriptionTextBox.Text = mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(DescriptionColumn);
                                                ScaleTextBox.Text = mainWindow.DefaultEntries.Rows[entryIndex].Field<int>(ScaleColumn).ToString();
                                                OffsetTextBox.Text = mainWindow.DefaultEntries.Rows[entryIndex].Field<int>(OffsetColumn).ToString();
                                                PrecisionTextBox.Text = mainWindow.DefaultEntries.Rows[entryIndex].Field<int>(PrecisionColumn).ToString();

                                                for (int index = 0; index < ProtocolCombo.Items.Count; index++)
                                                {
                                                    if (ProtocolCombo.Items[index].ToString() == mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(ProtocolColumn))
                                                    {
                                                        ProtocolCombo.SelectedIndex = index;
                                                        break;
                                                    }
                                                }
                                                for (int index = 0; index < DeviceCombo.Items.Count; index++)
                                                {
                                                    if (DeviceCombo.Items[index].ToString() == mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(PortColumn))
                                                    {
                                                        DeviceCombo.SelectedIndex = index;
                                                        break;
                                                    }
                                                }
                                                for (int index = 0; index < TypeCombo.Items.Count; index++)
                                                {
                                                    if (TypeCombo.Items[index].ToString() == mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(TypeColumn))
                                                    {
                                                        TypeCombo.SelectedIndex = index;
                                                        break;
                                                    }
                                                }
                                                // Units are matched without regard to case, unlike
                                                // the other combos.
                                                for (int index = 0; index < UnitCombo.Items.Count; index++)
                                                {
                                                    if (UnitCombo.Items[index].ToString().ToUpper() == mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(UnitColumn).ToUpper())
                                                    {
                                                        UnitCombo.SelectedIndex = index;
                                                        break;
                                                    }
                                                }
                                                // Pushes the copied form into AlarmsTable and its
                                                // XML file.
                                                WriteFormToTable();
                                            }

                                            // Second mode: the entry is compared column by column
                                            // with each record. When several records match, the
                                            // last one wins because the loop does not stop;
                                            // matches at rows 1 and 3 select row 3. With no match,
                                            // the entry is appended, and both the grid selection
                                            // and the stored index point at the new last row.
                                            if (SecondOptionRadio.IsChecked == true)
                                            {
                                                foreach (DataRow row in ((DataView)RecordsGrid.ItemsSource).Table.Rows)
                                                {
                                                    object[] defaultValues = mainWindow.DefaultEntries.Rows[entryIndex].ItemArray;
                                                    object[] rowValues = row.ItemArray;
                                                    rowCounter++;
                                                    if (defaultValues.SequenceEqual(rowValues))
                                                    {
                                                        isNewRecord = false;
                                                        matchIndex = rowCounter;
                                                    }
                                                }
                                                if (isNewRecord)
                                                {
                                                    ((DataView)RecordsGrid.ItemsSource).Table.ImportRow(mainWindow.DefaultEntries.Rows[entryIndex]);
                                                    RecordsGrid.SelectedIndex = RecordsGrid.Items.Count - 1;
                                                    mainWindow.ConfigTable.Rows[0].SetField<int>(RecordIndexColumn, RecordsGrid.Items.Count - 1);
                                                }
                                                else
                                                {
                                                    RecordsGrid.SelectedIndex = matchIndex;
                                                }
                                                // Persists the record list together with the current
                                                // selection and mode.
                                                SaveRecordsTable();
                                            }

                                            // Builds a summary of the entry's unit, type and port
                                            // for the status line.
                                            string deviceText = String.Format(
                                                AppResources.LocalizedString1752769730 + ResourceLookup.GetString(1752819813) +
                                                AppResources.LocalizedString1752770388 + ResourceLookup.GetString(1752819834) +
                                                AppResources.LocalizedString1752772365() + ResourceLookup.GetString(1752819727),
                                                mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(UnitColumn),
                                                mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(TypeColumn),
                                                mainWindow.DefaultEntries.Rows[entryIndex].Field<string>(PortColumn));
                                            mainWindow.CloseReportWindow();
                                            mainWindow.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText071() + ResourceLookup.GetString(1752817403) + deviceText + mainWindow.GetDeviceInfoText(deviceData.dataObject));
                                            // Sets both flags and leaves the entry loop; the outer
                                            // loop then skips the remaining ports because
                                            // deviceFound is true.
                                            isConnected = true;
                                            deviceFound = true;
                                            break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        // Runs after every attempt, whether it succeeded or not,
                                        // so no port stays open between attempts.
                                        mainWindow.DisconnectChannel(channel);
                                    }
                                }
                            }
                        }
                        // Reached with deviceFound false when every port and entry failed, or when
                        // debug mode skipped them.
                        if (!deviceFound)
                        {
                            mainWindow.CloseReportWindow();
                            mainWindow.ShowError(AppResources.LoadText25());
                        }
                    }
                    else
                    {
                        // No serial ports were reported at all.
                        mainWindow.ShowError(Strings.LocalizedText172() + ResourceLookup.GetString(1752816773) + AppResources.GetText15() + ResourceLookup.GetString(1752816798));
                    }
                    // The ready state and ApplyLicenseCheck follow every connect action that gets
                    // this far, whether or not a device was found.
                    mainWindow.ShowReadyState();
                    ApplyLicenseCheck();
                }

                if (sender == OpenFileButton)
                {
                    // Lets the user pick a file, starting in BackupFolder; cancelling the dialog
                    // does nothing.
                    Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
                    openFileDlg.InitialDirectory = mainWindow.BackupFolder;
                    openFileDlg.Filter = ResourceLookup.GetString(1752819715);
                    if (openFileDlg.ShowDialog() == true)
                    {
                        OpenSetupFile(Path.GetFullPath(openFileDlg.FileName));
                    }
                }

                // The file info text is shown only after a successful read or connect while the
                // main window is in the simple layout.
                if (isConnected && mainWindow.CurrentView == ConfigTables.LayoutMode.Simple)
                {
                    FileInfoText.Visibility = Visibility.Visible;
                }
                else
                {
                    FileInfoText.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception Ex)
            {
                // Any failure disables the active view's Next button so the user cannot move on.
                if (mainWindow.ActiveView != null)
                {
                    mainWindow.ActiveView.NextButton.IsEnabled = false;
                }
                mainWindow.HandleCommunicationError(Ex, true);
            }
            finally
            {
                // Restores the saved record index and port selection when deviceFound is false.
                // Because that flag is reset only when a scan starts, a read or open-file action
                // is judged by the last scan's result. The read-only and debug flags are always
                // cleared, and the main grid is re-enabled.
                if (!deviceFound)
                {
                    mainWindow.ConfigTable.Rows[0].SetField<int>(RecordIndexColumn, savedRecordIndex);
                    RecordsGrid.SelectedIndex = savedRecordIndex;
                    DeviceCombo.SelectedIndex = savedPortIndex;
                }
                mainWindow.isReadOnly = false;
                mainWindow.isDebugMode = false;
                mainWindow.mainGrid.IsEnabled = true;
            }
        }

        /// <summary>
        /// Shows a wait cursor and records the path in the form and on the main window's selected
        /// record. It then closes any open PacketLogWindow and opens a new one for that path, so
        /// mainWindow.securityTab holds at most one such window.
        /// </summary>
        internal void OpenSetupFile(string filePath)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SetFilePath(filePath);
            if (mainWindow.securityTab != null)
            {
                mainWindow.securityTab.Close();
            }
            mainWindow.securityTab = new PacketLogWindow(mainWindow, FilePathTextBox.Text);
            mainWindow.securityTab.Show();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Exports the table behind the record grid through the main window, using a file name
        /// built from a fixed prefix and the current time.
        /// </summary>
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            DataTable exportTable = ((DataView)RecordsGrid.ItemsSource).Table;
            mainWindow.SaveTableToFile(DevicesTableName, exportTable, ResourceLookup.GetString(1752819937) + mainWindow.FormatTimestamp(DateTime.Now));
        }

        public void OnSaveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
        }

        public void OnRowLoaded(object sender, DataGridRowEventArgs e)
        {
        }

        /// <summary>
        /// Saves records and settings on each selection change unless the main window's IsRunning
        /// flag is set. The flag is cleared afterwards either way, so it suppresses only one save.
        /// </summary>
        public void OnRecordSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!mainWindow.IsRunning)
            {
                SaveRecordsTable();
            }
            mainWindow.IsRunning = false;
        }

        /// <summary>
        /// Writes the grid's underlying table, including its schema, to the records XML file in
        /// DataFolder2, then stores the selection and mode through SaveSettings. The table is named
        /// first because WriteXml throws on a DataTable without a name.
        /// </summary>
        private void SaveRecordsTable()
        {
            recordsTable = ((DataView)RecordsGrid.ItemsSource).Table;
            recordsTable.TableName = DevicesTableName;
            recordsTable.WriteXml(mainWindow.DataFolder2 + ResourceLookup.GetString(1752819844), XmlWriteMode.WriteSchema);
            SaveSettings();
        }

        /// <summary>
        /// Copies the form into every row of mainWindow.AlarmsTable and writes the table to its XML
        /// file. It does nothing before LoadFormFromTable has finished or when the main window is
        /// missing. The protocol, type and unit combos need a selection, since their SelectedValue
        /// is converted without a null check; the port is written only when one is selected.
        /// </summary>
        internal void WriteFormToTable()
        {
            if (mainWindow != null && isFormLoaded)
            {
                foreach (DataRow row in mainWindow.AlarmsTable.Rows)
                {
                    row.SetField<string>(ProtocolColumn, ProtocolCombo.SelectedValue.ToString());
                    if (DeviceCombo.SelectedValue != null)
                    {
                        row.SetField<string>(PortColumn, DeviceCombo.SelectedValue.ToString());
                    }
                    row.SetField<string>(TypeColumn, TypeCombo.SelectedValue.ToString());
                    row.SetField<string>(UnitColumn, UnitCombo.SelectedValue.ToString());
                    row.SetField<string>(NameColumn, NameTextBox.Text);
                    row.SetField<string>(DescriptionColumn, DescriptionTextBox.Text);
                    if (!mainWindow.ValidateInput(MinValueTextBox, ConfigTables.ColumnType.Integer).isSuccess)
                    {
                        row.SetField<int?>(MinColumn, (int)mainWindow.ValidateInput(MinValueTextBox, ConfigTables.ColumnType.Integer).payload);
                    }
                    if (!mainWindow.ValidateInput(MaxValueTextBox, ConfigTables.ColumnType.Integer).isSuccess)
                    {
                        row.SetField<int?>(MaxColumn, (int)mainWindow.ValidateInput(MaxValueTextBox, ConfigTables.ColumnType.Integer).payload);
                    }
                    if (!mainWindow.ValidateInput(ScaleTextBox, ConfigTables.ColumnType.Integer).isSuccess)
                    {
                        row.SetField<int?>(ScaleColumn, (int)mainWindow.ValidateInput(ScaleTextBox, ConfigTables.ColumnType.Integer).payload);
                    }
                    if (!mainWindow.ValidateInput(OffsetTextBox, ConfigTables.ColumnType.Integer).isSuccess)
                    {
                        row.SetField<int?>(OffsetColumn, (int)mainWindow.ValidateInput(OffsetTextBox, ConfigTables.ColumnType.Integer).payload);
                    }
                    if (!mainWindow.ValidateInput(PrecisionTextBox, ConfigTables.ColumnType.Integer).isSuccess)
                    {
                        row.SetField<int?>(PrecisionColumn, (int)mainWindow.ValidateInput(PrecisionTextBox, ConfigTables.ColumnType.Integer).payload);
                    }
                    mainWindow.AlarmsTable.TableName = ResourceLookup.GetString(1752819881);
                    mainWindow.AlarmsTable.WriteXml(mainWindow.DataFolder2 + ResourceLookup.GetString(1752820041), XmlWriteMode.WriteSchema);
                }
            }
        }

        /// <summary>
        /// Stores the record selection and the mode in every ConfigTable row, then writes the table
        /// with its schema to DataFolder2. A grid with no selection (index -1) is stored as 0. The
        /// mode becomes 0, 1 or 2 according to the checked radio; with none checked, the stored
        /// mode stays as it was.
        /// </summary>
        private void SaveSettings()
        {
            foreach (DataRow row in mainWindow.ConfigTable.Rows)
            {
                if (RecordsGrid.SelectedIndex == -1)
                {
                    row.SetField<int?>(RecordIndexColumn, 0);
                    continue;
                }
                row.SetField<int?>(RecordIndexColumn, RecordsGrid.SelectedIndex);
            }
            foreach (DataRow row in mainWindow.ConfigTable.Rows)
            {
                if (FirstOptionRadio.IsChecked == true)
                {
                    row.SetField<int?>(ModeColumn, 0);
                }
                if (SecondOptionRadio.IsChecked == true)
                {
                    row.SetField<int?>(ModeColumn, 1);
                }
                if (ThirdOptionRadio.IsChecked == true)
                {
                    row.SetField<int?>(ModeColumn, 2);
                }
            }
            mainWindow.ConfigTable.TableName = ResourceLookup.GetString(1752821023);
            mainWindow.ConfigTable.WriteXml(mainWindow.DataFolder2 + ResourceLookup.GetString(1752821028), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Previous stops at the first row and Next at the last, so neither moves past the ends of
        /// the list.
        /// </summary>
        private void OnNavigationClick(object sender, RoutedEventArgs e)
        {
            if (sender == FirstRecordButton)
            {
                RecordsGrid.SelectedIndex = 0;
            }
            if (sender == PreviousRecordButton && RecordsGrid.SelectedIndex > 0)
            {
                RecordsGrid.SelectedIndex -= 1;
            }
            if (sender == NextRecordButton && RecordsGrid.SelectedIndex != RecordsGrid.Items.Count - 1)
            {
                RecordsGrid.SelectedIndex += 1;
            }
            if (sender == LastRecordButton)
            {
                RecordsGrid.SelectedIndex = RecordsGrid.Items.Count - 1;
            }
            // Delete always keeps at least one record. Selection-change handling is detached while
            // the row is removed and the grid is rebound to a new view, so the intermediate
            // selection changes do not save; SaveRecordsTable runs once afterwards. Deleting index
            // 3 selects row 2, and deleting index 0 selects the new first row.
            if (sender == DeleteRecordButton)
            {
                if (RecordsGrid.Items.Count > 1)
                {
                    int deletedIndex = RecordsGrid.SelectedIndex;
                    RecordsGrid.SelectionChanged -= OnRecordSelectionChanged;
                    mainWindow.DevicesTable.Rows.Remove(((DataRowView)RecordsGrid.SelectedItem).Row);
                    RecordsGrid.ItemsSource = new DataView(mainWindow.DevicesTable);
                    if (deletedIndex == 0)
                    {
                        RecordsGrid.SelectedIndex = deletedIndex;
                    }
                    else
                    {
                        RecordsGrid.SelectedIndex = deletedIndex - 1;
                    }
                    SaveRecordsTable();
                    RecordsGrid.SelectionChanged += OnRecordSelectionChanged;
                }
                else
                {
                    mainWindow.ShowError(Strings.FetchLabel102());
                }
            }
            // Save lets the main window apply the grid edit, then selects the last row and
            // persists the list.
            if (sender == SaveRecordButton)
            {
                mainWindow.EditRow(RecordsGrid, true, false);
                RecordsGrid.SelectedIndex = RecordsGrid.Items.Count - 1;
                SaveRecordsTable();
            }
        }

        /// <summary>
        /// Hides every mode-specific part, shows the parts for the checked mode, then saves the
        /// settings. In the first two modes the secondary grid appears only for the basic role
        /// outside the simple layout. The second mode reloads the device records and reselects the
        /// stored index; the third fills the path with the newest backup file.
        /// </summary>
        private void OnModeChecked(object sender, RoutedEventArgs e)
        {
            FirstOptionPanel.Visibility = Visibility.Collapsed;
            ActionPanel.Visibility = Visibility.Collapsed;
            FileGroup.Visibility = Visibility.Collapsed;
            MainGrid.Visibility = Visibility.Collapsed;
            ScanPortsButton.Visibility = Visibility.Collapsed;
            ExportButton.Visibility = Visibility.Collapsed;
            NavigationPanel.Visibility = Visibility.Collapsed;
            FirstOptionGroup.Visibility = Visibility.Collapsed;
            SecondaryGrid.Visibility = Visibility.Collapsed;

            if (FirstOptionRadio.IsChecked == true)
            {
                FirstOptionPanel.Visibility = Visibility.Visible;
                FirstOptionGroup.Visibility = Visibility.Visible;
                ActionPanel.Visibility = Visibility.Visible;
                if (mainWindow.HasBasicRole() && mainWindow.CurrentView != ConfigTables.LayoutMode.Simple)
                {
                    SecondaryGrid.Visibility = Visibility.Visible;
                }
            }
            if (SecondOptionRadio.IsChecked == true)
            {
                mainWindow.LoadDeviceRecords();
                RecordsGrid.SelectedIndex = mainWindow.ConfigTable.Rows[0].Field<int>(RecordIndexColumn);
                FirstOptionPanel.Visibility = Visibility.Visible;
                ActionPanel.Visibility = Visibility.Visible;
                MainGrid.Visibility = Visibility.Visible;
                ScanPortsButton.Visibility = Visibility.Visible;
                ExportButton.Visibility = Visibility.Visible;
                NavigationPanel.Visibility = Visibility.Visible;
                if (mainWindow.HasBasicRole() && mainWindow.CurrentView != ConfigTables.LayoutMode.Simple)
                {
                    SecondaryGrid.Visibility = Visibility.Visible;
                }
            }
            if (ThirdOptionRadio.IsChecked == true)
            {
                FileGroup.Visibility = Visibility.Visible;
                FilePathTextBox.Text = GetLatestFilePath();
            }
            SaveSettings();
        }

        /// <summary>
        /// Protocol index 0 shows the first protocol panel and the name panel and enables
        /// connecting. Index 1 shows the other panel, hides the name panel and disables connecting.
        /// Other indices leave the panels as they are. A unit change passes the new index and the
        /// min and max boxes to SetModeLabels. Every combo change then writes the form back.
        /// </summary>
        private void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == ProtocolCombo)
            {
                if (ProtocolCombo.SelectedIndex == 0)
                {
                    ProtocolBPanel.Visibility = Visibility.Collapsed;
                    ProtocolAPanel.Visibility = Visibility.Visible;
                    NamePanel.Visibility = Visibility.Visible;
                    ConnectButton.IsEnabled = true;
                }
                if (ProtocolCombo.SelectedIndex == 1)
                {
                    ProtocolAPanel.Visibility = Visibility.Collapsed;
                    ProtocolBPanel.Visibility = Visibility.Visible;
                    NamePanel.Visibility = Visibility.Collapsed;
                    ConnectButton.IsEnabled = false;
                }
            }
            if (sender == UnitCombo)
            {
                if (UnitCombo != null)
                {
                    mainWindow.SetModeLabels(UnitCombo.SelectedIndex, MinValueTextBox, MaxValueTextBox);
                }
            }
            WriteFormToTable();
        }

        /// <summary>
        /// Each text edit is written back immediately, once loading has finished.
        /// </summary>
        private void OnFieldTextChanged(object sender, TextChangedEventArgs e)
        {
            WriteFormToTable();
        }

        /// <summary>
        /// Fills the unit, type, protocol and port combos from the main window's lists, then
        /// updates the connect button for the port count. It must run before LoadFormFromTable,
        /// which selects items in these combos.
        /// </summary>
        private void FillComboLists()
        {
            mainWindow.FillModeList(UnitCombo);
            mainWindow.FillSpeedList(TypeCombo);
            mainWindow.FillVersionList(ProtocolCombo);
            mainWindow.FillPortList(DeviceCombo);
            UpdateDeviceAvailability();
        }

        /// <summary>
        /// Loads the form from the first AlarmsTable row; the numeric columns are read as non-null
        /// int, so a null value there throws. The port selection is remembered in savedPortIndex.
        /// isFormLoaded is set last so that the change events raised while filling the fields do
        /// not write back.
        /// </summary>
        private void LoadFormFromTable()
        {
            NameTextBox.Text = mainWindow.AlarmsTable.Rows[0].Field<string>(NameColumn);
            MinValueTextBox.Text = mainWindow.AlarmsTable.Rows[0].Field<int>(MinColumn).ToString();
            MaxValueTextBox.Text = mainWindow.AlarmsTable.Rows[0].Field<int>(MaxColumn).ToString();
            DescriptionTextBox.Text = mainWindow.AlarmsTable.Rows[0].Field<string>(DescriptionColumn);
            ScaleTextBox.Text = mainWindow.AlarmsTable.Rows[0].Field<int>(ScaleColumn).ToString();
            OffsetTextBox.Text = mainWindow.AlarmsTable.Rows[0].Field<int>(OffsetColumn).ToString();
            PrecisionTextBox.Text = mainWindow.AlarmsTable.Rows[0].Field<int>(PrecisionColumn).ToString();
            mainWindow.SelectComboItemByColumnTwo(ProtocolCombo, mainWindow.AlarmsTable, 0);
            mainWindow.SelectComboItemByColumnOne(DeviceCombo, mainWindow.AlarmsTable, 0);
            savedPortIndex = DeviceCombo.SelectedIndex;
            mainWindow.SelectComboItemByColumnThree(TypeCombo, mainWindow.AlarmsTable, 0);
            mainWindow.SelectComboItemIgnoreCase(UnitCombo, mainWindow.AlarmsTable, 0);
            isFormLoaded = true;
        }

        /// <summary>
        /// Any key other than Escape opens the combo's drop-down.
        /// </summary>
        private void OnComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Each press on the port combo reloads the system port list, reselects the port stored in
        /// AlarmsTable, and refreshes savedPortIndex and the connect button. Ports plugged in after
        /// the window opened therefore appear.
        /// </summary>
        private void OnDeviceComboPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == DeviceCombo)
            {
                mainWindow.FillPortList(DeviceCombo);
                mainWindow.SelectComboItemByColumnOne(DeviceCombo, mainWindow.AlarmsTable, 0);
                savedPortIndex = DeviceCombo.SelectedIndex;
                UpdateDeviceAvailability();
            }
        }

        /// <summary>
        /// Edits only when the double click landed inside a row; clicks on headers or empty space
        /// are marked handled.
        /// </summary>
        private void OnRecordsGridDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridRow row = mainWindow.FindAncestor<DataGridRow>(e.OriginalSource as DependencyObject);
            if (row != null)
            {
                mainWindow.EditRow(RecordsGrid, false, false);
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Replaces the record list with a table loaded through the main window's
        /// LoadTableFromFile. The grid view and mainWindow.DevicesTable are swapped together, so
        /// later saves and deletes act on the loaded table. On failure nothing changes.
        /// </summary>
        private void OnScanPortsClick(object sender, RoutedEventArgs e)
        {
            ConfigTables.TableResult result = mainWindow.LoadTableFromFile(DevicesTableName);
            if (result.Success)
            {
                RecordsGrid.ItemsSource = new DataView(result.Table);
                RecordsGrid.SelectedIndex = 0;
                mainWindow.DevicesTable = result.Table;
                mainWindow.ShowStatusMessage(result.Message);
            }
        }

        /// <summary>
        /// Typing a path updates the tooltip and the selected record's name.
        /// </summary>
        private void OnFilePathTextChanged(object sender, TextChangedEventArgs e)
        {
            SetFilePath(FilePathTextBox.Text);
        }

        /// <summary>
        /// Setting Text here raises OnFilePathTextChanged, which calls back with the same text. WPF
        /// raises no change when the value is equal, so the round trip stops there.
        /// </summary>
        internal void SetFilePath(string filePath)
        {
            FilePathTextBox.Text = filePath;
            FilePathTextBox.ToolTip = mainWindow.CreateMessagePanel(filePath);
            mainWindow.SelectedRecord.name = filePath;
        }

        /// <summary>
        /// Enables connecting and hides the no-devices label, unless the port combo is empty.
        /// </summary>
        internal void UpdateDeviceAvailability()
        {
            NoDevicesLabel.Visibility = Visibility.Collapsed;
            ConnectButton.IsEnabled = true;
            if (DeviceCombo.Items.Count == 0)
            {
                NoDevicesLabel.Visibility = Visibility.Visible;
                ConnectButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// When the main window's UsePointDecimal setting is on, asks the user a question and, on
        /// Yes, runs the main window's License button action with ShortcutButton4. It is called
        /// after each successful read and at the end of every connect action.
        /// </summary>
        internal void ApplyLicenseCheck()
        {
            if (mainWindow.UsePointDecimal &&
                mainWindow.PromptUser(Strings.Text062 + ResourceLookup.GetString(1752816712) + global::App.Resources.Resources.LocalizedText1562 + ResourceLookup.GetString(1752817403) + AppResources.LocalizedString1752772332()) == PARAM.EventReturn.Yes)
            {
                mainWindow.RunAsync(mainWindow.ShortcutButton4, ConfigTables.ButtonId.License, false);
            }
        }
    }
}
