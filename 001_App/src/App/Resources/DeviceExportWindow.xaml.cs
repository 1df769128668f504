/*
 * Lets the user load the device records stored under a serial number, view them in a grid and
 * detail lines, and export them. It can show stored key material as a text preview, or write the
 * keys or device settings for a list of IDs to CSV files. A single shared connector is parsed
 * again for each view, and the grid, the detail lines and the exports all read the last or the
 * selected entry of connector.Devices. The table and record lists drive loading through
 * OnListSelectionChanged, and each list detaches that handler while it is refilled. Key export
 * runs on a thread-pool task and reaches the UI through the application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Resources {

    public sealed partial class DeviceExportWindow : Window {

        /// <summary>
        /// The owner window supplies every shared helper used here: input validation, ID-list
        /// parsing, column creation, status and error messages, file-saved notices and the
        /// ActiveVersion folder prefix for output paths.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// This one connector is shared by the grid, preview, details, list and save paths. Its
        /// TableName and Devices change with every ParseContent or list selection, so each reader
        /// uses whatever the most recent parse left in it.
        /// </summary>
        private Telves.Comms.Core.DataFabric.SQLAHOConnector connector;
        /// <summary>
        /// Collects key/value text for the log button. ShowDeviceDetails resets and rebuilds it,
        /// and the keyExportButton branch of ExportKeysCore appends to it through the dispatcher.
        /// </summary>
        private string logText = string.Empty;

        public DeviceExportWindow(MainWindow owner) {
            InitializeComponent();
            mainWindow = owner;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // List mode is the default. The key mode radio stays disabled unless one of the three
            // HASP flags below is set.
            listModeRadio.IsChecked = true;
            keyModeRadio.IsEnabled = false;
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_OBCHODNI || AHoHASP.HASP.HaspInfo.Je_TESTOVACI) {
                keyModeRadio.IsEnabled = true;
                keyModeRadio.ToolTip = mainWindow.CreateMessagePanel(ResourceLookup.jl(1752731426));
            }
            // The action buttons stay disabled until ShowDeviceDetails completes without an
            // exception.
            actionPanel.IsEnabled = false;
            loadButton.IsEnabled = false;
            // Created with 0 and an empty string. The serial to read is passed later to each
            // ParseContent call.
            connector = new Telves.Comms.Core.DataFabric.SQLAHOConnector(0ul, string.Empty);
            tableSourceRadio.IsChecked = true;
            // For this one role value the serial box is prefilled and a load runs at once. The
            // call goes straight to the handler, so it does not wait on loadButton.IsEnabled.
            if ((int)AHoHASP.HASP.HaspInfo.RoleKlic == 1131) {
                serialTextBox.Text = ResourceLookup.jl(1752729969);
                OnLoadButtonClick(loadButton, null);
            }
        }

        /// <summary>
        /// Empty handler. The command binding runs it, and it does nothing.
        /// </summary>
        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) {
            Close();
        }

        internal void OnLoadButtonClick(object sender, RoutedEventArgs e) {
            // Clears any table left by a list selection. The search-all branch of
            // RefreshDeviceData then finds the table from the serial through HledejVTabulkach.
            connector.TableName = string.Empty;
            RefreshDeviceData(true);
        }

        private void OnSerialKeyDown(object sender, KeyEventArgs e) {
            // Checks Keyboard.IsKeyDown rather than e.Key, so a load runs only while Return is
            // held down and only when the load button is enabled.
            if (loadButton.IsEnabled && Keyboard.IsKeyDown(Key.Return)) {
                OnLoadButtonClick(loadButton, null);
            }
        }

        private void OnKeyTextKeyDown(object sender, KeyEventArgs e) {
            // Return in the key box runs the same path as the key load button. It does not check
            // whether that button is enabled.
            if (e.Key == Key.Return) {
                OnKeyButtonClick(keyLoadButton, null);
            }
        }

        /// <summary>
        /// searchAllTables is true for a typed serial (HledejVTabulkach picks the table) and false
        /// for a record picked in the list (connector.TableName, already set by the selection, is
        /// used). After the grid is rebuilt, the mode radio picks which of the preview, key or
        /// detail paths also runs.
        /// </summary>
        internal void RefreshDeviceData(bool searchAllTables) {
            uint serial = GetSerialNumber();
            // The false flag is the lighter parse used for the grid. The preview branch below
            // parses again with true before it reads constParam.
            connector.ParseContent(serial, false);
            if (connector.Devices.Count > 0) {
                if (searchAllTables) {
                    // Selects the matching table and record in the lists. Because changing the
                    // table selection reloads the record list, the record search runs on the
                    // reloaded list.
                    SelectTableAndRecord(connector.HledejVTabulkach(serial), serial.ToString());
                } else {
                    SelectTableAndRecord(connector.TableName, serial.ToString());
                }

                DataTable table = new DataTable();
                // Columns come only from the settings of the last device. A key that appears only
                // on earlier devices has no column and is dropped from the grid.
                foreach (KeyValuePair<string, object> setting in (Dictionary<string, object>)connector.Devices[connector.Devices.Count - 1].nastaveni) {
                    mainWindow.AddColumn(table, setting.Key, ResourceLookup.jl(1752795571));
                }
                for (int device = 0; device < connector.Devices.Count; device++) {
                    DataRow row = table.NewRow();
                    // Each cell is filled by matching the column name against every setting of
                    // that device. A null value becomes an empty string, and a column the device
                    // lacks stays DBNull.
                    for (int column = 0; column < table.Columns.Count; column++) {
                        foreach (KeyValuePair<string, object> setting in (Dictionary<string, object>)connector.Devices[device].nastaveni) {
                            if (setting.Key == table.Columns[column].ColumnName) {
                                row[table.Columns[column].ColumnName] = setting.Value != null ? setting.Value.ToString() : string.Empty;
                            }
                        }
                    }
                    table.Rows.Add(row);
                }
                devicesGrid.ItemsSource = new DataView(table);
                // Keeps the user's row if one is still selected, and otherwise falls back to the
                // last row.
                devicesGrid.SelectedIndex = GetSelectedDeviceIndex();

                if (previewModeRadio.IsChecked == true) {
                    connector.ParseContent(serial, true);
                    // Devices whose oem equals 16 get no key preview, only the fixed message in
                    // the else branch.
                    if (connector.Devices[connector.Devices.Count - 1].constParam.oem != (Telves.Comms.Core.Enums.OEM_Version)16) {
                        Mouse.OverrideCursor = Cursors.Wait;
                        if (KeyManager.ClassKeyManager.PGPSetElgasKey()) {
                            previewHeaderLabel.Content = string.Empty;
                            previewTextBox.Clear();
                            byte[][] keys = null;
                            string[] fields = null;
                            KeyManager.ClassKeyManager.SetStorage(ResourceLookup.jl(1752817888), string.Empty);
                            // The Load call fills keys and fields through ref parameters. Either
                            // one may come back null, and both are checked below.
                            KeyManager.ClassKeyManager.Load((KeyManager.EnumKey)0, serial, ref keys, ref fields);
                            RefreshStatusOnDispatcher();
                            if (fields != null) {
                                // Fields 51 and 52 are shown together, and only when the array has
                                // at least 53 entries and both are non-empty.
                                if (fields.Length > 52 && fields[51] != string.Empty && fields[52] != string.Empty) {
                                    previewTextBox.Text = previewTextBox.Text + ResourceLookup.jl(1752729858) + fields[51] + ResourceLookup.jl(1752815692);
                                    previewTextBox.Text = previewTextBox.Text + ResourceLookup.jl(1752729909) + fields[52] + ResourceLookup.jl(1752817403);
                                }
                                if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW) {
                                    previewHeaderLabel.Content = ResourceLookup.jl(1752730104) + fields[0];
                                }
                                previewTextBox.Text += ResourceLookup.jl(1752812912);
                                // Index 0 is skipped because it goes only into the header label.
                                // For i from 1, the switch on i-1 inserts a heading before fields
                                // 1, 11, 21, 31 and 41. For example, i = 11 gives case 10.
                                for (int i = 1; i < fields.Length; i++) {
                                    switch (i - 1) {
                                        case 0:
                                            previewTextBox.Text += ResourceLookup.jl(1752812831);
                                            break;
                                        case 10:
                                            previewTextBox.Text += ResourceLookup.jl(1752812840);
                                            break;
                                        case 20:
                                            previewTextBox.Text += ResourceLookup.jl(1752812858);
                                            break;
                                        case 30:
                                            previewTextBox.Text += ResourceLookup.jl(1752812996);
                                            break;
                                        case 40:
                                            previewTextBox.Text += ResourceLookup.jl(1752813014);
                                            break;
                                    }
                                    // Only fields 1 to 50 are printed here, since 51 and 52 were
                                    // handled above. An array of 60 fields still prints just 50
                                    // lines.
                                    if (i < 51) {
                                        previewTextBox.Text = previewTextBox.Text + string.Format(ResourceLookup.jl(1752813024), fields[i]) + ResourceLookup.jl(1752813045);
                                    }
                                }
                                previewTextBox.Text += ResourceLookup.jl(1752817403);
                            }
                            if (keys != null) {
                                if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW) {
                                    previewHeaderLabel.Content = previewHeaderLabel.Content?.ToString() + ResourceLookup.jl(1752729995);
                                    // keys[0] is written only into the header label, byte by byte
                                    // in the same format and upper-cased. The text box lists
                                    // keys[1] onward, each prefixed with its index.
                                    for (int b = 0; b < keys[0].Length; b++) {
                                        previewHeaderLabel.Content = previewHeaderLabel.Content?.ToString() + string.Format(ResourceLookup.jl(1752813024), keys[0][b]).ToUpper();
                                    }
                                }
                                previewTextBox.Text += ResourceLookup.jl(1752812945);
                                for (int k = 1; k < keys.Length; k++) {
                                    previewTextBox.Text = previewTextBox.Text + k.ToString() + ResourceLookup.jl(1752817651);
                                    for (int b = 0; b < keys[k].Length; b++) {
                                        previewTextBox.Text += string.Format(ResourceLookup.jl(1752813024), keys[k][b]).ToUpper();
                                    }
                                    previewTextBox.Text += ResourceLookup.jl(1752815692);
                                }
                            }
                            // The fallback message appears only when both Load outputs are null.
                            // Non-null but empty arrays still produce the headings.
                            if (fields == null && keys == null) {
                                previewTextBox.Text = ResourceLookup.jl(1752730044);
                            }
                        }
                        Mouse.OverrideCursor = null;
                    } else {
                        previewTextBox.Text = ResourceLookup.jl(1752730195);
                    }
                }

                if (keyModeRadio.IsChecked == true) {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // The dictionary indexer throws if the last device has no setting with this
                    // key. The value's text becomes the ID list for the key panel.
                    keyTextBox.Text = ((Dictionary<string, object>)connector.Devices[connector.Devices.Count - 1].nastaveni)[ResourceLookup.jl(1752730262)].ToString();
                    if (keyTextBox.Text != string.Empty) {
                        List<ulong> ids = mainWindow.GetIdList(keyTextBox.Text);
                        // The count label is updated only when the list parses to at least one ID,
                        // so an empty parse leaves the previous count showing.
                        if (ids.Count > 0) {
                            keyCountLabel.Content = ResourceLookup.jl(1752730276) + ids.Count.ToString() + ResourceLookup.jl(1752730292);
                        }
                    }
                    Mouse.OverrideCursor = null;
                }

                if (listModeRadio.IsChecked == true) {
                    ShowDeviceDetails(GetSelectedDeviceIndex());
                }
            } else {
                // Nothing is changed in the grid or panels when the parse yields no devices. Only
                // a status message is shown.
                mainWindow.ShowStatusMessage(ResourceLookup.jl(1752730435));
            }
        }

        private void OnSerialTextChanged(object sender, TextChangedEventArgs e) {
            // Any edit to the serial disables the action buttons until a new load reaches
            // ShowDeviceDetails.
            actionPanel.IsEnabled = false;
            if (!mainWindow.ValidateInput(serialTextBox, ConfigTables.ColumnType.UInt32).isSuccess && serialTextBox.Text.Length == 10) {
                loadButton.IsEnabled = true;
            } else {
                loadButton.IsEnabled = false;
            }
        }

        private void OnModeChecked(object sender, RoutedEventArgs e) {
            // The handler is detached so that clearing the box here, and refilling it from the
            // list in list mode, does not run the validation and change the button states.
            serialTextBox.TextChanged -= OnSerialTextChanged;
            serialTextBox.Text = string.Empty;
            loadButton.Content = ResourceLookup.jl(1752730404);
            previewScroller.Visibility = Visibility.Collapsed;
            // Every panel is collapsed first and only the ones for the checked mode are shown
            // again. The device info panel is visible in every mode.
            deviceInfoPanel.Visibility = Visibility.Collapsed;
            keyPanel.Visibility = Visibility.Collapsed;
            actionPanel.Visibility = Visibility.Collapsed;
            detailGrid.Visibility = Visibility.Collapsed;
            listPanel.Visibility = Visibility.Collapsed;
            deviceInfoPanel.Visibility = Visibility.Visible;
            if (sender == listModeRadio) {
                actionPanel.Visibility = Visibility.Visible;
                detailGrid.Visibility = Visibility.Visible;
                listPanel.Visibility = Visibility.Visible;
                if (recordListView.SelectedItem != null) {
                    // On return to list mode, the serial box is restored from the record still
                    // selected in the list.
                    serialTextBox.Text = ((KeyItem)recordListView.SelectedItem).Name;
                }
            }
            if (sender == previewModeRadio) {
                previewScroller.Visibility = Visibility.Visible;
            }
            if (sender == keyModeRadio) {
                keyPanel.Visibility = Visibility.Visible;
                // Key mode also changes the load button caption. Each mode change first resets it
                // to the default caption above.
                loadButton.Content = ResourceLookup.jl(1752730425);
            }
            serialTextBox.TextChanged += OnSerialTextChanged;
        }

        /// <summary>
        /// Both buttons go to the same method. ExportKeysCore picks its branch by comparing sender.
        /// The task is awaited, so a failure clears the wait cursor and is shown.
        /// </summary>
        private async void OnKeyButtonClick(object sender, RoutedEventArgs e) {
            try {
                if (sender == keyLoadButton) {
                    await ExportKeysAsync(keyTextBox.Text, sender);
                }
                if (sender == keyExportButton) {
                    await ExportKeysAsync(keyTextBox.Text, sender);
                }
            } catch (Exception ex) {
                Mouse.OverrideCursor = null;
                mainWindow.ShowError(ex.Message);
            }
        }

        internal async Task<bool> ExportKeysAsync(string idList, object sender) {
            // Awaits the background work so that exceptions reach the catch in OnKeyButtonClick.
            return await StartExport(idList, sender);
        }

        private Task<bool> StartExport(string idList, object sender) {
            // ExportKeysCore runs on a thread-pool thread. That is why every cursor change and
            // logText update inside it goes through Dispatcher.Invoke.
            return Task.Run(() => ExportKeysCore(idList, sender));
        }

        /// <summary>
        /// sender picks the branch: keyLoadButton exports key records through KeyManager and then
        /// reshapes that CSV, and keyExportButton writes one settings row per ID to a new CSV. An
        /// empty ID list only shows a status message. Every path resets the wait cursor and
        /// refreshes the key import state, and the method always returns true.
        /// </summary>
        internal bool ExportKeysCore(string idList, object sender) {
            Application.Current.Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = Cursors.Wait));
            List<ulong> exported = new List<ulong>();
            List<ulong> ids = mainWindow.GetIdList(idList);
            if (ids.Count > 0) {
                // The first ID is used both to build this connector and to read its oem. The
                // settings branch then reuses the same connector for each ID in turn.
                Telves.Comms.Core.DataFabric.SQLAHOConnector keyConnector = new Telves.Comms.Core.DataFabric.SQLAHOConnector(ids[0], string.Empty);
                keyConnector.ParseContent(ids[0], true);
                if (sender == keyLoadButton) {
                    if (keyConnector.Devices[keyConnector.Devices.Count - 1].constParam.oem != (Telves.Comms.Core.Enums.OEM_Version)16) {
                        KeyManager.ClassKeyManager.PGPSetElgasKey();
                        KeyManager.ClassKeyManager.SetStorage(ResourceLookup.jl(1752817888), string.Empty);
                        // Slashes in the raw ID text become underscores so that the text can be
                        // used inside the output file name.
                        idList = idList.Replace('/', '_');
                        string fileName = ResourceLookup.jl(1752730596) + idList + ResourceLookup.jl(1752730619) + mainWindow.FormatTimestamp(DateTime.Now) + ResourceLookup.jl(1752809583);
                        try {
                            // If the first storage exports nothing, the second storage is tried
                            // once with the same IDs and path. Any exception is swallowed, and
                            // exported then keeps the last list it was given.
                            exported = KeyManager.ClassKeyManager.Export((KeyManager.EnumKey)1, ids, mainWindow.ActiveVersion + fileName, null);
                            if (exported.Count == 0) {
                                KeyManager.ClassKeyManager.SetStorage(ResourceLookup.jl(1752730508), string.Empty);
                                exported = KeyManager.ClassKeyManager.Export((KeyManager.EnumKey)1, ids, mainWindow.ActiveVersion + fileName, null);
                            }
                        } catch {
                        }
                        Application.Current.Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = null));
                        if (exported.Count == 0) {
                            mainWindow.ShowStatusMessage(ResourceLookup.jl(1752730498));
                        }
                        if (exported.Count > 0) {
                            // Runs only after a non-empty export, because RewriteCsvColumns
                            // expects the file that Export just wrote.
                            RewriteCsvColumns(mainWindow.ActiveVersion + fileName, ',');
                            mainWindow.NotifyFileSaved(mainWindow.ActiveVersion + fileName, ResourceLookup.jl(1752728647) + exported.Count.ToString() + ResourceLookup.jl(1752728698));
                        }
                    } else {
                        Application.Current.Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = null));
                        mainWindow.ShowStatusMessage(ResourceLookup.jl(1752728980));
                    }
                }
                if (sender == keyExportButton) {
                    List<List<string>> rows = new List<List<string>>();
                    List<string> header = new List<string> {
                        ResourceLookup.jl(1752729305),
                        ResourceLookup.jl(1752729323),
                        ResourceLookup.jl(1752729341),
                        ResourceLookup.jl(1752730262),
                        ResourceLookup.jl(1752729229),
                        ResourceLookup.jl(1752729247),
                        ResourceLookup.jl(1752729260),
                        ResourceLookup.jl(1752729249),
                        ResourceLookup.jl(1752815090),
                        ResourceLookup.jl(1752729269),
                        ResourceLookup.jl(1752729419),
                        ResourceLookup.jl(1752814769),
                        ResourceLookup.jl(1752729436),
                        ResourceLookup.jl(1752729429),
                        ResourceLookup.jl(1752816650)
                    };
                    rows.Add(header);
                    // Holds one setting key per position, matched by index to the header above.
                    // Both arrays have 15 entries, and each row is pre-sized to the same length.
                    int[] columnKeys = {
                        1752815771, 1752729348, 1752729369, 1752730262, 1752794026,
                        1752729385, 1752729405, 1752729249, 1752815090, 1752729393,
                        1752729541, 1752729561, 1752729582, 1752729570, 1752729590
                    };
                    for (int i = 0; i < ids.Count; i++) {
                        List<string> row = new List<string>(Enumerable.Repeat(string.Empty, columnKeys.Length));
                        // Each ID replaces the connector's devices. Only the last device parsed
                        // for that ID supplies its row.
                        keyConnector.ParseContent(ids[i], true);
                        foreach (KeyValuePair<string, object> setting in (Dictionary<string, object>)keyConnector.Devices[keyConnector.Devices.Count - 1].nastaveni) {
                            if (setting.Value != null && setting.Value.ToString() != string.Empty && setting.Key != ResourceLookup.jl(1752729444) && setting.Key != ResourceLookup.jl(1752729467)) {
                                // Settings with a non-empty value, other than the two excluded
                                // keys, are also appended to logText on the UI thread, so the log
                                // button can show them afterwards.
                                Application.Current.Dispatcher.Invoke(new Action(() => logText = logText + setting.Key + ResourceLookup.jl(1752816712) + setting.Value?.ToString() + ResourceLookup.jl(1752815692)));
                            }
                            if (setting.Value != null) {
                                // Each key in columnKeys fills its own cell in header order; a
                                // key that is missing or has a null value leaves its cell empty.
                                for (int k = 0; k < columnKeys.Length; k++) {
                                    if (setting.Key == ResourceLookup.jl(columnKeys[k])) {
                                        row[k] = setting.Value.ToString();
                                    }
                                }
                            }
                        }
                        rows.Add(row);
                    }
                    string path = mainWindow.ActiveVersion + ResourceLookup.jl(1752729478) + mainWindow.FormatTimestamp(DateTime.Now) + ResourceLookup.jl(1752809583);
                    // Each row is joined with the separator string from ResourceLookup. Values are
                    // written as they are, with no quoting.
                    File.WriteAllLines(path, rows.Select(row => string.Join(ResourceLookup.jl(1752822661), row)));
                    Application.Current.Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = null));
                    mainWindow.NotifyFileSaved(path, ResourceLookup.jl(1752729491));
                }
            } else {
                Application.Current.Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = null));
                mainWindow.ShowStatusMessage(ResourceLookup.jl(1752729529));
            }
            // Runs on every path, including the empty-list path, after the cursor has been reset.
            RefreshStatusOnDispatcher();
            return true;
        }

        internal void RefreshStatusOnDispatcher() {
            // Invoke blocks the export thread until RefreshKeyImport has run on the UI thread.
            // When called from the UI thread, as in the preview path, it runs synchronously.
            Application.Current.Dispatcher.Invoke(new Action(RefreshKeyImport));
        }

        /// <summary>
        /// A new KeyImportWindow is created only to run ApplySelectedSource. It is never shown and is
        /// closed at once.
        /// </summary>
        private void RefreshKeyImport() {
            KeyImportWindow importWindow = new KeyImportWindow(mainWindow);
            importWindow.ApplySelectedSource();
            importWindow.Close();
        }

        private void OnActionButtonClick(object sender, RoutedEventArgs e) {
            if (sender == viewStreamButton) {
                frmCopyDevice viewer = new frmCopyDevice(mainWindow);
                // Uses the stream of the selected device, or of the last one if nothing is
                // selected. The viewer is shown only if LoadContent accepts the data.
                viewer.FileData = connector.Devices[GetSelectedDeviceIndex()].contentDT.streamDtFile;
                viewer.closeOnSave = true;
                if (viewer.LoadContent(viewer.FileData)) {
                    viewer.ShowDialog();
                }
            }
            if (sender == saveStreamButton) {
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
                dialog.InitialDirectory = mainWindow.ActiveVersion;
                // Parses the current serial again with true before reading treeStructure, which is
                // used to build the suggested file name.
                connector.ParseContent(GetSerialNumber(), true);
                string fileName = mainWindow.BuildStationName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, connector.Devices[GetSelectedDeviceIndex()].contentDT.treeStructure) + ResourceLookup.jl(1752727619);
                dialog.FileName = fileName;
                dialog.ValidateNames = true;
                dialog.Filter = ResourceLookup.jl(1752727650);
                if (dialog.ShowDialog() == true) {
                    // Bytes are written only when the user confirms the dialog, the built name is
                    // non-empty and the selected device has a stream.
                    if (fileName != null && fileName.Length > 0 && connector.Devices[GetSelectedDeviceIndex()].contentDT.streamDtFile != null) {
                        File.WriteAllBytes(dialog.FileName, connector.Devices[GetSelectedDeviceIndex()].contentDT.streamDtFile.ToArray());
                        mainWindow.NotifyFileSaved(dialog.FileName, AppResources.LocalizedString1752771303());
                    }
                }
            }
            if (sender == showLogButton) {
                // logText holds whatever ShowDeviceDetails or the settings export last left there.
                // When it is empty, a fixed message is shown instead.
                if (logText != string.Empty) {
                    mainWindow.ShowStatusMessage(logText);
                } else {
                    mainWindow.ShowStatusMessage(ResourceLookup.jl(1752727563));
                }
            }
        }

        /// <summary>
        /// Requires a selected table, because the table's Tag is cast and passed to GetListVyrC.
        /// </summary>
        internal void LoadRecordList() {
            Mouse.OverrideCursor = Cursors.Wait;
            // Detached while clearing and refilling so that individual item changes do not each
            // trigger a device refresh.
            recordListView.SelectionChanged -= OnListSelectionChanged;
            recordListView.Items.Clear();
            List<long> records = connector.GetListVyrC(((KeyItem)tableListView.SelectedItem).Tag.ToString());
            for (int i = 0; i < records.Count; i++) {
                KeyItem item = new KeyItem();
                item.Name = records[i].ToString();
                recordListView.Items.Add(item);
            }
            recordCountText.Text = ResourceLookup.jl(1752727592) + recordListView.Items.Count.ToString();
            // Reattached before the last record is selected, so that this selection does run
            // OnListSelectionChanged and loads the newest record. With no records, SelectedIndex
            // becomes -1 and nothing loads.
            recordListView.SelectionChanged += OnListSelectionChanged;
            recordListView.SelectedIndex = records.Count - 1;
            recordListView.ScrollIntoView(recordListView.SelectedItem);
            Mouse.OverrideCursor = null;
        }

        private void OnListSelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The connector's table follows the table list on every selection change, including
            // record changes, so RefreshDeviceData(false) reads from the table shown.
            if (tableListView.SelectedItem != null) {
                connector.TableName = ((KeyItem)tableListView.SelectedItem).Tag.ToString();
            }
            if (sender == tableListView) {
                LoadRecordList();
            }
            if (sender == recordListView) {
                Mouse.OverrideCursor = Cursors.Wait;
                // The serial box shows the picked record's name, and GetSerialNumber reads it back
                // inside RefreshDeviceData.
                serialTextBox.Text = ((KeyItem)recordListView.SelectedItem).Name;
                RefreshDeviceData(false);
                Mouse.OverrideCursor = null;
            }
        }

        internal void LoadTableList(bool filtered) {
            // Detached during the rebuild so that adding items and selecting the last table do not
            // start extra loads.
            tableListView.SelectionChanged -= OnListSelectionChanged;
            tableListView.Items.Clear();
            List<Tuple<string, string>> tables = connector.GetListTable();
            for (int i = 0; i < tables.Count; i++) {
                if (filtered) {
                    // The filtered list skips indices 0 to 17 and index 21. For example, 25 tables
                    // leave indices 18, 19, 20, 22, 23 and 24, which is six items.
                    if (i > 17 && i != 21) {
                        KeyItem item = new KeyItem();
                        item.Name = tables[i].Item1;
                        item.Tag = tables[i].Item2;
                        tableListView.Items.Add(item);
                    }
                } else {
                    KeyItem item = new KeyItem();
                    item.Name = tables[i].Item1;
                    item.Tag = tables[i].Item2;
                    tableListView.Items.Add(item);
                }
            }
            tableListView.SelectedIndex = tableListView.Items.Count - 1;
            tableListView.ScrollIntoView(tableListView.SelectedItem);
            tableCountText.Text = ResourceLookup.jl(1752727603) + tableListView.Items.Count.ToString();
            // Records are loaded explicitly for the last table while the handler is still
            // detached, then the handler is reattached for later user selections.
            LoadRecordList();
            tableListView.SelectionChanged += OnListSelectionChanged;
        }

        private void OnTableSourceChecked(object sender, RoutedEventArgs e) {
            if (sender == tableSourceRadio) {
                LoadTableList(false);
            }
            if (sender == tableSourceAllRadio) {
                LoadTableList(true);
            }
        }

        /// <summary>
        /// Writes the label and separator in black and the value in green. The second pair is added
        /// only when both of its parts are non-empty, and every caller in this window passes them
        /// empty.
        /// </summary>
        internal void SetDetailText(TextBlock target, string label, string value, string secondLabel, string secondValue) {
            target.Inlines.Clear();
            target.Inlines.Add(new Run(label + ResourceLookup.jl(1752816712)) { Foreground = Brushes.Black });
            target.Inlines.Add(new Run(value) { Foreground = Brushes.Green });
            if (secondLabel != string.Empty && secondValue != string.Empty) {
                target.Inlines.Add(new Run(ResourceLookup.jl(1752816851) + secondLabel + ResourceLookup.jl(1752816712)) { Foreground = Brushes.Black });
                target.Inlines.Add(new Run(secondValue) { Foreground = Brushes.Green });
            }
            target.Margin = new Thickness(5d, 0d, 0d, 0d);
        }

        private void OnDevicesGridSelectionChanged(object sender, SelectionChangedEventArgs e) {
            ShowDeviceDetails(GetSelectedDeviceIndex());
        }

        /// <summary>
        /// Rebuilds logText and the fifteen detail lines from one device's settings. An
        /// out-of-range index, such as -1 when the grid is empty, throws, which shows the error and
        /// leaves the action panel as it was.
        /// </summary>
        internal void ShowDeviceDetails(int index) {
            try {
                logText = string.Empty;
                frmCopyDevice viewer = new frmCopyDevice(mainWindow);
                viewer.Close();
                viewer.FileData = connector.Devices[index].contentDT.streamDtFile;
                // All lines are hidden first, so a key missing from this device leaves its line
                // hidden rather than showing the previous device's value.
                DetailLine1Text.Visibility = Visibility.Collapsed;
                DetailLine2Text.Visibility = Visibility.Collapsed;
                DetailLine3Text.Visibility = Visibility.Collapsed;
                DetailLine4Text.Visibility = Visibility.Collapsed;
                DetailLine5Text.Visibility = Visibility.Collapsed;
                DetailLine6Text.Visibility = Visibility.Collapsed;
                DetailLine7Text.Visibility = Visibility.Collapsed;
                DetailLine8Text.Visibility = Visibility.Collapsed;
                DetailLine9Text.Visibility = Visibility.Collapsed;
                DetailLine10Text.Visibility = Visibility.Collapsed;
                DetailLine11Text.Visibility = Visibility.Collapsed;
                DetailLine12Text.Visibility = Visibility.Collapsed;
                DetailLine13Text.Visibility = Visibility.Collapsed;
                DetailLine14Text.Visibility = Visibility.Collapsed;
                DetailLine15Text.Visibility = Visibility.Collapsed;
                foreach (KeyValuePair<string, object> setting in (Dictionary<string, object>)connector.Devices[index].nastaveni) {
                    if (setting.Value != null && setting.Value.ToString() != string.Empty && setting.Key != ResourceLookup.jl(1752729444) && setting.Key != ResourceLookup.jl(1752729467)) {
                        logText = logText + setting.Key + ResourceLookup.jl(1752816712) + setting.Value?.ToString() + ResourceLookup.jl(1752815692);
                    }
                    // Null values are skipped for display. They are also never logged, because the
                    // log check above requires a non-null value.
                    if (setting.Value == null) {
                        continue;
                    }
                    string value = setting.Value.ToString();
                    if (setting.Key == ResourceLookup.jl(1752815771)) {
                        SetDetailText(DetailLine1Text, ResourceLookup.jl(1752729305), value, string.Empty, string.Empty);
                        DetailLine1Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729348)) {
                        SetDetailText(DetailLine2Text, ResourceLookup.jl(1752814734), value, string.Empty, string.Empty);
                        DetailLine2Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729369)) {
                        SetDetailText(DetailLine3Text, ResourceLookup.jl(1752727806), value, string.Empty, string.Empty);
                        DetailLine3Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752730262)) {
                        SetDetailText(DetailLine4Text, ResourceLookup.jl(1752727694), value, string.Empty, string.Empty);
                        DetailLine4Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752794026)) {
                        SetDetailText(DetailLine5Text, ResourceLookup.jl(1752727708), value, string.Empty, string.Empty);
                        DetailLine5Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729385)) {
                        SetDetailText(DetailLine6Text, ResourceLookup.jl(1752729247), value, string.Empty, string.Empty);
                        DetailLine6Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729405)) {
                        SetDetailText(DetailLine7Text, ResourceLookup.jl(1752729260), value, string.Empty, string.Empty);
                        DetailLine7Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729249)) {
                        SetDetailText(DetailLine8Text, ResourceLookup.jl(1752729249), value, string.Empty, string.Empty);
                        DetailLine8Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752815090)) {
                        SetDetailText(DetailLine9Text, ResourceLookup.jl(1752815090), value, string.Empty, string.Empty);
                        DetailLine9Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729393)) {
                        // This line does not show the raw value. A value equal to the first
                        // comparison string shows one text, and any other value shows the
                        // alternative.
                        SetDetailText(DetailLine10Text, ResourceLookup.jl(1752729269), value == ResourceLookup.jl(1752807475) ? ResourceLookup.jl(1752810198) : ResourceLookup.jl(1752810045), string.Empty, string.Empty);
                        DetailLine10Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729541)) {
                        SetDetailText(DetailLine11Text, ResourceLookup.jl(1752729419), value, string.Empty, string.Empty);
                        DetailLine11Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729561)) {
                        SetDetailText(DetailLine12Text, ResourceLookup.jl(1752814769), value, string.Empty, string.Empty);
                        DetailLine12Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729582)) {
                        SetDetailText(DetailLine13Text, ResourceLookup.jl(1752729436), value, string.Empty, string.Empty);
                        DetailLine13Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729570)) {
                        SetDetailText(DetailLine14Text, ResourceLookup.jl(1752727713), value, string.Empty, string.Empty);
                        DetailLine14Text.Visibility = Visibility.Visible;
                    }
                    if (setting.Key == ResourceLookup.jl(1752729590)) {
                        SetDetailText(DetailLine15Text, ResourceLookup.jl(1752816650), value, string.Empty, string.Empty);
                        DetailLine15Text.Visibility = Visibility.Visible;
                    }
                }
                // Reached only when the whole loop runs without throwing.
                actionPanel.IsEnabled = true;
            } catch {
                mainWindow.ShowError(ResourceLookup.jl(1752727880));
            }
        }

        /// <summary>
        /// Returns the selected row, otherwise the last row, otherwise -1. For example, three rows
        /// and no selection give 2.
        /// </summary>
        internal int GetSelectedDeviceIndex() {
            if (devicesGrid.SelectedIndex != -1) {
                return devicesGrid.SelectedIndex;
            }
            if (devicesGrid.Items.Count > 0) {
                return devicesGrid.Items.Count - 1;
            }
            return -1;
        }

        internal void SelectTableAndRecord(string tableName, string recordName) {
            foreach (KeyItem item in tableListView.Items) {
                // Only the first table whose Tag matches is selected. If none matches, the
                // selection is left unchanged.
                if (item.Tag.ToString() == tableName) {
                    tableListView.SelectedItem = item;
                    tableListView.ScrollIntoView(tableListView.SelectedItem);
                    break;
                }
            }
            foreach (KeyItem item in recordListView.Items) {
                if (item.Name == recordName) {
                    recordListView.SelectedItem = item;
                    recordListView.ScrollIntoView(recordListView.SelectedItem);
                    break;
                }
            }
        }

        internal void ClearDeviceSelection() {
            // Resetting to -1 first means the second assignment is always a change when rows
            // exist, so selection handlers run even if the last row was already selected.
            devicesGrid.SelectedIndex = -1;
            devicesGrid.SelectedIndex = devicesGrid.Items.Count - 1;
        }

        internal uint GetSerialNumber() {
            // The payload from the owner's UInt32 validation is cast directly to uint. The result
            // is used both for parsing and as the record name to select.
            return (uint)mainWindow.ValidateInput(serialTextBox, ConfigTables.ColumnType.UInt32).payload;
        }

        /// <summary>
        /// Replaces the header with 58 names: one fixed name, seven numbered ones and 801 to 850.
        /// It rewrites every line of the file, including its first line, in place.
        /// </summary>
        internal void RewriteCsvColumns(string path, char separator) {
            List<List<string>> rows = new List<List<string>>();
            List<string> lines = new List<string>(File.ReadAllLines(path));
            List<string> header = new List<string>();
            header.Add(ResourceLookup.jl(1752727831));
            for (int i = 1; i < 8; i++) {
                header.Add(ResourceLookup.jl(1752727843) + i.ToString());
            }
            // The upper bound is exclusive, so this adds the 50 headers "801" through "850".
            for (int i = 801; i < 851; i++) {
                header.Add(i.ToString());
            }
            rows.Add(header);
            for (int i = 0; i < lines.Count; i++) {
                List<string> columns = new List<string>(lines[i].Split(separator));
                // Indices are removed from highest to lowest, so each removal leaves the lower
                // positions still to be removed unshifted. A 15-field line loses fields 0, 1, 3,
                // 4, 5 and 13 and keeps 9. A line with fewer than 14 fields makes RemoveAt throw.
                columns.RemoveAt(13);
                columns.RemoveAt(5);
                columns.RemoveAt(4);
                columns.RemoveAt(3);
                columns.RemoveAt(1);
                columns.RemoveAt(0);
                rows.Add(columns);
            }
            // The file is split on the given separator character but rejoined with the string from
            // ResourceLookup.
            File.WriteAllLines(path, rows.Select(row => string.Join(ResourceLookup.jl(1752815719), row)));
        }
    }
}
