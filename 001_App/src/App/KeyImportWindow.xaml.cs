/*
 * Lets the user choose where device keys are stored, then generate, import or export key sets and
 * edit or write key tables for a connected device. A change to a source combo or a path is saved
 * to the main window's settings table and its XML file. SaveStorageSettings then points the key
 * manager at the chosen storage, and UpdateControls rebuilds which buttons are visible and
 * enabled. Every key button first passes CheckStorageHealth, which may ask for the storage
 * password and words the prompt from LastSender. The editable keysTable is shared by the grid, the
 * edit dialog, the fill buttons and the device write, and each generate, import or export appends
 * one line to a log file.
 */
namespace App {
    public sealed partial class KeyImportWindow : System.Windows.Window {
        public int[] DeviceIds;

        public string[] DeviceNames;

        /// <summary>
        /// Table written by SaveModeSettings with the ModeCombo choice and the UseSourceCheck
        /// state: mainWindow.SettingsTable, which also holds the source indices and paths.
        /// </summary>
        private System.Data.DataTable settingsTable;

        private MainWindow mainWindow;

        public bool Accepted;

        public DisplayMode.ConfigMode CurrentView;

        /// <summary>
        /// Serials found in storage by LoadDeviceList within its fixed range. The export and key
        /// manager dialogs receive this list, so LoadDeviceList runs right before each of them.
        /// </summary>
        internal System.Collections.Generic.List<ulong> DeviceSerials;

        /// <summary>
        /// Full form of the last non-empty path given to SetPathText from either box. Import
        /// compares against it so that the file serving as the current storage cannot be imported
        /// into itself.
        /// </summary>
        internal string FullKeyPath;

        /// <summary>
        /// Button that started the current key action. It is set before CheckStorageHealth, which
        /// reads it to choose the prompt text when the storage is new.
        /// </summary>
        internal object LastSender;

        /// <summary>
        /// True once a key table has been built or decrypted. ShowDeviceControls shows the grid and
        /// the write, save and reset buttons only while it is set. HandleKeyAction clears it at the
        /// start, so a cancelled or failed open hides the old table.
        /// </summary>
        internal bool KeysLoaded;

        /// <summary>
        /// Key rows shown in KeysGrid. Each row has an int index column and a string value column,
        /// and these are read by the grid edit, the device write and SaveDeviceKeys. Every builder
        /// replaces the whole instance and rebinds the grid with a new DataView.
        /// </summary>
        private System.Data.DataTable keysTable;

        /// <summary>
        /// Replaces the key table with a numbered table from the main window and binds it.
        /// OnSaveTableClick sets KeysLoaded afterwards, and the fill buttons expect rows 1 to 7 to
        /// exist in such a table.
        /// </summary>
        internal void LoadKeyTable() {
            keysTable = mainWindow.BuildNumberedTable();
            KeysGrid.ItemsSource = new System.Data.DataView(keysTable);
        }

        /// <summary>
        /// Same as LoadKeyTable but built from the main window's lookup table. Reload uses it, and
        /// KeysLoaded and the visible buttons are left unchanged.
        /// </summary>
        internal void RefreshKeyTable() {
            System.Data.DataTable table = mainWindow.BuildLookupTable();
            KeysGrid.ItemsSource = new System.Data.DataView(table);
            keysTable = table;
        }

        public void OnCommandNew(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }

        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// Runs as async void from a click handler, so every failure, including those from awaited
        /// device commands, has to end in the catch, which passes it to HandleCommError. The system
        /// constants are read first: their oem value decides whether the write is allowed, and the
        /// same constants later give the serials used to save the keys.
        /// </summary>
        private async void WriteKeysToDeviceAsync(object sender) {
            try {
                if (sender == (object)ExportKeysButton) {
                    Telves.Comms.Core.Drivers.structReadData readData = await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_SYSTEMDATAKONST, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, null);
                    if (mainWindow.IsServiceAllowed(readData.constParam.oem)) {
                        Telves.Comms.Core.DataFabric.CryptKeysFabric fabric = new Telves.Comms.Core.DataFabric.CryptKeysFabric();
                        // Row indexes are 1-based: the row with index 1 goes to fabric slot 0, and
                        // index 7 goes to slot 6.
                        foreach (System.Data.DataRow row in keysTable.Rows) {
                            int index = System.Data.DataRowExtensions.Field<int>(row, StringTable.Get(-434670160));
                            string value = System.Data.DataRowExtensions.Field<string>(row, StringTable.Get(-434686298));
                            fabric[index - 1] = value;
                        }

                        // The device write comes before SaveDeviceKeys, so when the write throws,
                        // storage is not updated and the success message is not shown.
                        await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.WRITE_CRYPTKEYS, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, new object[] { fabric });
                        SaveDeviceKeys(readData.constParam, keysTable);
                        mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    else {
                        mainWindow.ShowMessage(CommonCore.Properties.Resources.sNepodporovano);
                    }
                }
            }
            catch (System.Exception ex) {
                mainWindow.HandleCommError(ex, true);
            }
        }

        /// <summary>
        /// Both buttons hand the current table to WriteKeyFile and differ only in the operation
        /// passed.
        /// </summary>
        private void OnTableFileClick(object sender, System.Windows.RoutedEventArgs e) {
            if (sender == (object)ApplyTableButton) {
                mainWindow.WriteKeyFile(keysTable, DisplayMode.FileOperation.Apply, true);
            }

            if (sender == (object)ResetButton) {
                mainWindow.WriteKeyFile(keysTable, DisplayMode.FileOperation.Reset, true);
            }
        }

        private void OnOpenKeysClick(object sender, System.Windows.RoutedEventArgs e) {
            HandleKeyAction(sender);
        }

        /// <summary>
        /// Fills ModeCombo from the key dictionary. SaveModeSettings later reads the Tag of the
        /// selected item as a KeyManager.EnumKey.
        /// </summary>
        internal void LoadDictionary() {
            mainWindow.FillComboBox(ModeCombo, CommonCore.CommonParam.Dict_Klice());
        }

        /// <summary>
        /// Opens keys either from an encrypted file chosen by the user or from stored keys, each
        /// behind a password. Whatever the outcome, it ends by setting Reload's visibility and
        /// rebuilding the controls.
        /// </summary>
        internal void HandleKeyAction(object sender) {
            // Cleared first, so a cancelled dialog, a refused file or a wrong password leaves the
            // grid hidden after UpdateControls.
            KeysLoaded = false;
            if (sender == (object)OpenFileButton) {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = StringTable.Get(-434685871);
                DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.HPD_CommKeys));
                if (openFileDialog.ShowDialog().GetValueOrDefault()) {
                    DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog);
                    // One specific file name is refused as the wrong file before anything is read.
                    if (System.IO.Path.GetFileName(openFileDialog.FileName) != StringTable.Get(-434685840)) {
                        // The whole file is read in one call sized from its Length into a memory
                        // stream, and the file is closed before the password dialog opens.
                        System.IO.FileStream input = new System.IO.FileStream(openFileDialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                        byte[] array = new byte[input.Length];
                        input.Read(array, 0, (int)input.Length);
                        memoryStream.Write(array, 0, (int)input.Length);
                        input.Close();
                        PasswordDialog passwordDialog = new PasswordDialog(mainWindow);
                        if (passwordDialog.ShowDialog().GetValueOrDefault()) {
                            // A null result from DekryptujStreamKlicu is reported as a wrong key
                            // password, and the table is left as it was.
                            byte[][] array2 = KeyManager.ClassKeyManager.CryptKeys.DekryptujStreamKlicu(memoryStream, passwordDialog.result.password);
                            if (array2 != null) {
                                LoadKeyData(array2);
                            }
                            else {
                                mainWindow.ShowMessage(CommonCore.Properties.Resources.sSpatneHesloKlice);
                            }
                        }
                    }
                    else {
                        mainWindow.ShowError(CommonCore.Properties.Resources.sNespravnySoubor);
                    }
                }
            }

            if (sender == (object)OpenKeyButton) {
                // Stored keys are guarded by the license password. An empty password loads them
                // without a prompt.
                DisplayMode.KeyInfo keyInfo = mainWindow.LoadLicense();
                if (keyInfo.hashBytes == string.Empty) {
                    LoadKeyData(mainWindow.ReadKeyTable());
                }
                else {
                    PasswordDialog passwordDialog2 = new PasswordDialog(mainWindow);
                    if (passwordDialog2.ShowDialog().GetValueOrDefault()) {
                        // The entered text must match the license password exactly, with ordinary
                        // case-sensitive string equality.
                        if (keyInfo.hashBytes == passwordDialog2.result.password) {
                            LoadKeyData(mainWindow.ReadKeyTable());
                        }
                        else {
                            mainWindow.ShowMessage(CommonCore.Properties.Resources.sSpatneHesloKlice);
                        }
                    }
                }
            }

            // Reload is offered only for the MiteNex OEM version, and this check runs after every
            // open attempt.
            if (mainWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.MiteNex) {
                ReloadButton.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                ReloadButton.Visibility = System.Windows.Visibility.Collapsed;
            }

            UpdateControls();
        }

        /// <summary>
        /// Turns decrypted key bytes into the displayed table and rebinds the grid. It does not
        /// call UpdateControls, so HandleKeyAction does that afterwards.
        /// </summary>
        internal void LoadKeyData(byte[][] keys) {
            keysTable = mainWindow.FillKeyTable(keys);
            KeysGrid.ItemsSource = new System.Data.DataView(keysTable);
            KeysLoaded = true;
            mainWindow.ShowMessage(CommonCore.Properties.Resources.sNacteno);
        }

        private void OnExportKeysClick(object sender, System.Windows.RoutedEventArgs e) {
            // The async write is started and not awaited, so this handler returns before the
            // device command finishes.
            WriteKeysToDeviceAsync(sender);
        }

        /// <summary>
        /// Opens KeyValueDialog for the selected row's key index and writes the accepted text into
        /// that row's value column. The row is taken from the selected item's row view, so it
        /// stays the same row whatever order the view shows.
        /// </summary>
        private void OnKeysGridDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (KeysGrid.SelectedItem != null) {
                System.Data.DataRow dataRow = ((System.Data.DataRowView)KeysGrid.SelectedItem).Row;
                // The int index column is narrowed to ushort for the dialog.
                ushort keyIndex = (ushort)System.Data.DataRowExtensions.Field<int>(dataRow, StringTable.Get(-434670160));
                if (KeysGrid.SelectedItem != null) {
                    KeyValueDialog keyValueDialog = new KeyValueDialog(mainWindow, keyIndex);
                    if (keyValueDialog.ShowDialog().GetValueOrDefault()) {
                        System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.Get(-434686298), keyValueDialog.result.Text);
                        // Binding a new DataView makes the grid show the changed value.
                        KeysGrid.ItemsSource = new System.Data.DataView(keysTable);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only while the check box has focus, so IsChecked changes made in code do not resave
        /// the settings or touch the preview panel.
        /// </summary>
        private void OnUseSourceChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (((System.Windows.Controls.CheckBox)sender).IsFocused) {
                if (sender == (object)UseSourceCheck) {
                    SaveModeSettings();
                    if ((object)mainWindow.PreviewPanel != null) {
                        // Checking UseSourceCheck disables the preview panel's connect button and
                        // gives it a warning tooltip. Unchecking re-enables it with a tooltip that
                        // names the protocol for the current OEM version.
                        if (UseSourceCheck.IsChecked.GetValueOrDefault()) {
                            mainWindow.PreviewPanel.ConnectButton.IsEnabled = false;
                            mainWindow.PreviewPanel.ConnectButton.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sNelzePripojit);
                        }
                        else {
                            mainWindow.PreviewPanel.ConnectButton.IsEnabled = true;
                            mainWindow.PreviewPanel.ConnectButton.ToolTip = mainWindow.CreateWarningPanel(System.String.Format(CommonCore.Properties.Resources.sFungujePro, CommonCore.CommonParam.dejNazevPelmelioProtokol(mainWindow.OemVersion)));
                        }
                    }
                }

                UpdateControls();
            }
        }

        /// <summary>
        /// Any key other than Escape opens the drop-down. OnComboSelectionChanged ignores changes
        /// while the list is closed, so this lets keyboard selection through as well.
        /// </summary>
        private void OnComboPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key != System.Windows.Input.Key.Escape) {
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Stores the selected key kind and the UseSourceCheck state in every settings row, then
        /// writes the table with its schema to the config folder.
        /// </summary>
        private void SaveModeSettings() {
            // Skipped when nothing is selected or the item has no Tag. The check box state is
            // still saved in that case.
            if (ModeCombo.SelectedItem != null && ((System.Windows.Controls.ComboBoxItem)ModeCombo.SelectedItem).Tag != null) {
                System.Data.DataRow dataRow = default;
                foreach (System.Data.DataRow dataRow2 in settingsTable.Rows) {
                    dataRow = dataRow2;
                    System.Data.DataRowExtensions.SetField<int?>(dataRow, StringTable.Get(-434686115), (int?)((KeyManager.EnumKey)((System.Windows.Controls.ComboBoxItem)ModeCombo.SelectedItem).Tag));
                }
            }

            foreach (System.Data.DataRow dataRow3 in settingsTable.Rows) {
                System.Data.DataRowExtensions.SetField<bool?>(dataRow3, StringTable.Get(-434685961), UseSourceCheck.IsChecked);
            }

            settingsTable.TableName = StringTable.Get(-434680944);
            settingsTable.WriteXml(mainWindow.SettingsFolder + StringTable.Get(-434680955), System.Data.XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Reacts only while the drop-down is open. This separates user picks from SelectedIndex
        /// values set by XAML or by code, so startup does not rewrite the settings.
        /// </summary>
        private void OnComboSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if (((System.Windows.Controls.ComboBox)sender).IsDropDownOpen) {
                if (sender == (object)ModeCombo) {
                    SaveModeSettings();
                }

                if (sender == (object)PrimarySourceCombo || sender == (object)SecondarySourceCombo) {
                    // Both indices are saved first, so the switches below read the new selection
                    // from SettingsTable row 0.
                    SaveSourceSettings(sender);
                    // For example, picking index 2 in PrimarySourceCombo fills PrimaryPathBox from
                    // the column kept for index 2, while index 0 clears the box.
                    switch (System.Data.DataRowExtensions.Field<int>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434686019))) {
                        case 0:
                            SetPathText(PrimaryPathBox, string.Empty);
                            break;
                        case 1:
                            SetPathText(PrimaryPathBox, System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685925)));
                            break;
                        case 2:
                            SetPathText(PrimaryPathBox, System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685944)));
                            break;
                        case 3:
                            SetPathText(PrimaryPathBox, System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685891)));
                            break;
                    }

                    switch (System.Data.DataRowExtensions.Field<int>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434686045))) {
                        case 0:
                            SetPathText(SecondaryPathBox, string.Empty);
                            break;
                        case 1:
                            SetPathText(SecondaryPathBox, System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685914)));
                            break;
                        case 2:
                            SetPathText(SecondaryPathBox, System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685737)));
                            break;
                        case 3:
                            SetPathText(SecondaryPathBox, System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685704)));
                            break;
                    }

                    // Applies the newly chosen storage to the key manager and then refreshes the
                    // controls.
                    SaveStorageSettings();
                }
            }
        }

        /// <summary>
        /// Sets the text and the tooltip. An empty path clears the tooltip and leaves FullKeyPath
        /// untouched. A non-empty path also updates FullKeyPath through GetFullPath, which throws
        /// on text it cannot parse as a path.
        /// </summary>
        internal void SetPathText(System.Windows.Controls.TextBox textBox, string path) {
            textBox.Text = path;
            if (path == string.Empty) {
                textBox.ToolTip = null;
            }
            else {
                textBox.ToolTip = mainWindow.CreateWarningPanel(textBox.Text);
                FullKeyPath = System.IO.Path.GetFullPath(path);
            }
        }

        /// <summary>
        /// The picked file becomes the path of the pair that matches the button.
        /// SaveSourceSettings(null) then stores path text rather than indices, and
        /// SaveStorageSettings switches the key manager to it.
        /// </summary>
        private void OnBrowseClick(object sender, System.Windows.RoutedEventArgs e) {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = StringTable.Get(-434685715);
            DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.HPD_CommKeys));
            if (openFileDialog.ShowDialog().GetValueOrDefault()) {
                DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog);
                string path = System.IO.Path.GetFullPath(openFileDialog.FileName);
                if (sender == (object)BrowsePrimaryButton) {
                    SetPathText(PrimaryPathBox, path);
                }

                if (sender == (object)BrowseSecondaryButton) {
                    SetPathText(SecondaryPathBox, path);
                }

                SaveSourceSettings(null);
                SaveStorageSettings();
            }
        }

        /// <summary>
        /// Resets every optional control to collapsed or disabled, then lets the helper methods
        /// turn on what the chosen source allows. The helpers run in this order and later ones can
        /// override earlier ones. For example, ShowSourceControls collapses KeysGrid for a file
        /// source, and ShowDeviceControls may show it again when keys are loaded.
        /// </summary>
        private void UpdateControls() {
            PathLabel.Visibility = System.Windows.Visibility.Collapsed;
            SourceLabel.Visibility = System.Windows.Visibility.Collapsed;
            PrimarySourceCombo.Visibility = System.Windows.Visibility.Collapsed;
            PrimaryPathBox.Visibility = System.Windows.Visibility.Collapsed;
            BrowsePrimaryButton.Visibility = System.Windows.Visibility.Collapsed;
            ProductLabel.Visibility = System.Windows.Visibility.Collapsed;
            SecondarySourceCombo.Visibility = System.Windows.Visibility.Collapsed;
            SecondaryPathBox.Visibility = System.Windows.Visibility.Collapsed;
            BrowseSecondaryButton.Visibility = System.Windows.Visibility.Collapsed;
            PrimaryPanel.Visibility = System.Windows.Visibility.Collapsed;
            SecondaryPanel.Visibility = System.Windows.Visibility.Collapsed;
            SaveTableButton.Visibility = System.Windows.Visibility.Collapsed;
            OpenFileButton.Visibility = System.Windows.Visibility.Collapsed;
            OpenKeyButton.Visibility = System.Windows.Visibility.Collapsed;
            ExportKeysButton.Visibility = System.Windows.Visibility.Collapsed;
            ResetButton.Visibility = System.Windows.Visibility.Collapsed;
            ApplyTableButton.Visibility = System.Windows.Visibility.Collapsed;
            KeysGrid.Visibility = System.Windows.Visibility.Collapsed;
            SourcePanel.Visibility = System.Windows.Visibility.Collapsed;
            InfoText.Visibility = System.Windows.Visibility.Collapsed;
            PrimaryPathBox.IsEnabled = true;
            SecondaryPathBox.IsEnabled = true;
            BrowsePrimaryButton.IsEnabled = false;
            BrowseSecondaryButton.IsEnabled = false;
            GenerateButton.IsEnabled = false;
            ExistingKeyButton.IsEnabled = false;
            ExportButton.IsEnabled = false;
            ExistingKeyButton.Visibility = System.Windows.Visibility.Collapsed;
            ReuseKeyCheck.Visibility = System.Windows.Visibility.Collapsed;
            RunButton.Visibility = System.Windows.Visibility.Collapsed;
            RunButton.IsEnabled = false;
            // With a product key the secondary combo and path pair is live, otherwise the primary
            // one, so hasProductKey is always true in this branch.
            if (HasProductKey()) {
                ShowSourceControls(SecondarySourceCombo, SecondaryPathBox, BrowseSecondaryButton, HasProductKey());
                ShowFileState(SecondarySourceCombo, SecondaryPathBox, BrowseSecondaryButton);
                ShowDeviceControls(SecondarySourceCombo);
            }
            else {
                ShowSourceControls(PrimarySourceCombo, PrimaryPathBox, BrowsePrimaryButton, HasProductKey());
                ShowFileState(PrimarySourceCombo, PrimaryPathBox, BrowsePrimaryButton);
                ShowDeviceControls(PrimarySourceCombo);
            }
        }

        /// <summary>
        /// Enables actions by source index. Index 0 keeps only Generate and browse. Index 1 needs
        /// an existing file or the default storage name. Indexes 2 and 3 depend on whether a path
        /// has been entered and on the key flags. The label turns green once the source counts as
        /// usable.
        /// </summary>
        internal void ShowFileState(System.Windows.Controls.ComboBox comboBox, System.Windows.Controls.TextBox textBox, System.Windows.Controls.Button browseButton) {
            GenerateButton.IsEnabled = true;
            browseButton.IsEnabled = true;
            PathLabel.Foreground = System.Windows.Media.Brushes.Red;
            switch (comboBox.SelectedIndex) {
                case 0:
                    break;
                case 1:
                    if (System.IO.File.Exists(textBox.Text)) {
                        PathLabel.Foreground = System.Windows.Media.Brushes.Green;
                        ExistingKeyButton.IsEnabled = true;
                        ExportButton.IsEnabled = true;
                        RunButton.IsEnabled = true;
                    }

                    // This is the same string table entry that ValidatePaths appends to
                    // ArchiveFolder, so the default storage path enables import even before the
                    // file exists. Export and RunButton still need the file itself.
                    if (textBox.Text.Contains(StringTable.Get(-434685815))) {
                        PathLabel.Foreground = System.Windows.Media.Brushes.Green;
                        ExistingKeyButton.IsEnabled = true;
                    }

                    break;
                case 2:
                case 3:
                    textBox.IsEnabled = true;
                    // With no path and jeTovarniKlic set, Generate and import are turned off, and
                    // export is on only with Je_VYVOJ_SW or Je_OBCHODNI. Without that flag,
                    // Generate stays enabled.
                    if (textBox.Text == string.Empty) {
                        if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_OBCHODNI) {
                                ExportButton.IsEnabled = true;
                            }

                            GenerateButton.IsEnabled = false;
                            ExistingKeyButton.IsEnabled = false;
                        }
                        else {
                            ExistingKeyButton.IsEnabled = false;
                            ExportButton.IsEnabled = false;
                        }
                    }
                    else {
                        ExistingKeyButton.IsEnabled = true;
                        ExportButton.IsEnabled = true;
                    }

                    RunButton.IsEnabled = true;
                    if (textBox.Text != string.Empty) {
                        PathLabel.Foreground = System.Windows.Media.Brushes.Green;
                    }

                    break;
            }

            // For any file source, ApplyProductVisibility decides whether RunButton shows and sets
            // ProductLabel's text.
            if (comboBox.SelectedIndex != 0) {
                ApplyProductVisibility();
            }
        }

        /// <summary>
        /// TablePanel starts hidden on every call. When IsServiceAllowed accepts the OEM version,
        /// the device panel appears. The grid, write and save buttons appear only with loaded keys,
        /// and the fill panel only when jeTovarniKlic is also set. Reset and Open stored appear
        /// only for source 0. Otherwise only a file source shows the info text and the key panel.
        /// </summary>
        internal void ShowDeviceControls(System.Windows.Controls.ComboBox comboBox) {
            TablePanel.Visibility = System.Windows.Visibility.Collapsed;
            if (mainWindow.IsServiceAllowed(mainWindow.OemVersion)) {
                SourcePanel.Visibility = System.Windows.Visibility.Visible;
                InfoText.Visibility = System.Windows.Visibility.Visible;
                SecondaryPanel.Visibility = System.Windows.Visibility.Visible;
                if (KeysLoaded) {
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                        TablePanel.Visibility = System.Windows.Visibility.Visible;
                    }

                    KeysGrid.Visibility = System.Windows.Visibility.Visible;
                    ExportKeysButton.Visibility = System.Windows.Visibility.Visible;
                    ApplyTableButton.Visibility = System.Windows.Visibility.Visible;
                    if (comboBox.SelectedIndex == 0) {
                        ResetButton.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                SaveTableButton.Visibility = System.Windows.Visibility.Visible;
                OpenFileButton.Visibility = System.Windows.Visibility.Visible;
                if (comboBox.SelectedIndex == 0) {
                    OpenKeyButton.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else if (comboBox.SelectedIndex != 0) {
                InfoText.Visibility = System.Windows.Visibility.Visible;
                SourcePanel.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the active combo with its label: ProductLabel for a product key, SourceLabel
        /// otherwise. A file source shows the path row and PrimaryPanel and hides the device panel
        /// and grid. Source 0 shows the device panel instead.
        /// </summary>
        internal void ShowSourceControls(System.Windows.Controls.ComboBox comboBox, System.Windows.Controls.TextBox textBox, System.Windows.Controls.Button browseButton, bool hasProductKey) {
            comboBox.Visibility = System.Windows.Visibility.Visible;
            if (hasProductKey) {
                ProductLabel.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                SourceLabel.Visibility = System.Windows.Visibility.Visible;
            }

            if (comboBox.SelectedIndex != 0) {
                PrimaryPanel.Visibility = System.Windows.Visibility.Visible;
                SecondaryPanel.Visibility = System.Windows.Visibility.Collapsed;
                KeysGrid.Visibility = System.Windows.Visibility.Collapsed;
                PathLabel.Visibility = System.Windows.Visibility.Visible;
                textBox.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                PrimaryPanel.Visibility = System.Windows.Visibility.Collapsed;
                SecondaryPanel.Visibility = System.Windows.Visibility.Visible;
            }

            switch (comboBox.SelectedIndex) {
                case 0:
                    break;
                case 1:
                    ReuseKeyCheck.Visibility = System.Windows.Visibility.Visible;
                    // For source 1 the check box swaps browse for import: checked shows the import
                    // button, unchecked shows the browse button.
                    if (ReuseKeyCheck.IsChecked.GetValueOrDefault()) {
                        ExistingKeyButton.Visibility = System.Windows.Visibility.Visible;
                    }
                    else {
                        browseButton.Visibility = System.Windows.Visibility.Visible;
                    }

                    break;
                case 2:
                case 3:
                    ExistingKeyButton.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Writes either the two source indices or the current path texts into every row of the
        /// main window's settings table, then saves the whole table with its schema to the config
        /// folder.
        /// </summary>
        private void SaveSourceSettings(object sender) {
            foreach (System.Data.DataRow dataRow in mainWindow.SettingsTable.Rows) {
                // A combo sender stores only both indices. Any other sender, including null,
                // stores path text instead.
                if (sender == (object)PrimarySourceCombo || sender == (object)SecondarySourceCombo) {
                    System.Data.DataRowExtensions.SetField<int?>(dataRow, StringTable.Get(-434686019), PrimarySourceCombo.SelectedIndex);
                    System.Data.DataRowExtensions.SetField<int?>(dataRow, StringTable.Get(-434686045), SecondarySourceCombo.SelectedIndex);
                    continue;
                }

                // Paths are kept in a separate column per source index, so switching sources keeps
                // each kind's last path. Index 0 has no path column.
                if (PrimarySourceCombo.SelectedIndex == 1) {
                    System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.Get(-434685925), PrimaryPathBox.Text);
                }

                if (PrimarySourceCombo.SelectedIndex == 2) {
                    System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.Get(-434685944), PrimaryPathBox.Text);
                }

                if (PrimarySourceCombo.SelectedIndex == 3) {
                    System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.Get(-434685891), PrimaryPathBox.Text);
                }

                if (SecondarySourceCombo.SelectedIndex == 1) {
                    System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.Get(-434685914), SecondaryPathBox.Text);
                }

                if (SecondarySourceCombo.SelectedIndex == 2) {
                    System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.Get(-434685737), SecondaryPathBox.Text);
                }

                if (SecondarySourceCombo.SelectedIndex == 3) {
                    System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.Get(-434685704), SecondaryPathBox.Text);
                }
            }

            mainWindow.SettingsTable.TableName = StringTable.Get(-434680944);
            mainWindow.SettingsTable.WriteXml(mainWindow.SettingsFolder + StringTable.Get(-434680955), System.Data.XmlWriteMode.WriteSchema);
        }

        private void OnKeyButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            // Set before CheckStorageHealth, which reads it when the storage reports New.
            LastSender = sender;
            if (CheckStorageHealth()) {
                DisplayMode.LogRecord record = default(DisplayMode.LogRecord);
                if (sender == (object)GenerateButton) {
                    record.Action = StringTable.Get(-434685774);
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    string fileName = System.Security.Principal.WindowsIdentity.GetCurrent().Name.Replace('\\', '_');
                    System.DateTime now = System.DateTime.Now;
                    string text = fileName + now.ToString(StringTable.Get(-434685784));
                    string fileNameKeySave = text;
                    string text2 = string.Empty;
                    // When the archive file exists, the first listed certificate not equal to one
                    // excluded name is extracted instead of generating a new one. text2 stays
                    // empty if no certificate qualifies.
                    if (System.IO.File.Exists(mainWindow.ArchiveFolder + StringTable.Get(-434685613))) {
                        string[] array = KeyManager.ClassKeyManager.PGPListOfCert();
                        for (int i = 0; i < array.Length; i++) {
                            if (array[i] != StringTable.Get(-434685574)) {
                                text2 = mainWindow.ArchiveFolder + array[i] + StringTable.Get(-434685583);
                                KeyManager.ClassKeyManager.PGPExtractToFile(text2);
                                break;
                            }
                        }
                    }
                    else {
                        // Otherwise a new certificate is generated under the archive folder, and
                        // two certificates are then deleted from the key manager.
                        string text3 = KeyManager.ClassKeyManager.PGPGenerateCert(string.Empty, mainWindow.Footer, mainWindow.ArchiveFolder + fileNameKeySave);
                        text2 = mainWindow.ArchiveFolder + fileNameKeySave + StringTable.Get(-434685583);
                        KeyManager.ClassKeyManager.PGPDeleteCert(StringTable.Get(-434685597));
                        KeyManager.ClassKeyManager.PGPDeleteCert(System.IO.Path.GetFileNameWithoutExtension(text3) + StringTable.Get(-434685673));
                    }

                    System.Windows.Input.Mouse.OverrideCursor = null;
                    mainWindow.ShowFileMessage(text2, CommonCore.Properties.Resources.sPrikazProveden);
                    // The log file name is the generated name even when an existing certificate
                    // was extracted instead.
                    record.FileName = fileNameKeySave + StringTable.Get(-434685583);
                }

                if (sender == (object)ExistingKeyButton) {
                    record.Action = StringTable.Get(-434685689);
                    Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                    openFileDialog.Filter = StringTable.Get(-434685715);
                    DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.HPD_CommKeys));
                    if (openFileDialog.ShowDialog().GetValueOrDefault()) {
                        DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog);
                        string fullPath = System.IO.Path.GetFullPath(openFileDialog.FileName);
                        // Importing the file that is the current storage path is refused.
                        if (FullKeyPath == fullPath) {
                            mainWindow.ShowError(CommonCore.Properties.Resources.sNepodporovano);
                        }
                        else {
                            string dejCryptKeyFilePass = mainWindow.Footer;
                            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                            // Imports only public keys for serials 1500000000 to 9999999999 into
                            // the storage kind used for source 1, with mainWindow.Footer passed as
                            // the file password. The result is the number imported, and it is
                            // shown on both success and failure.
                            int num = KeyManager.ClassKeyManager.Import(KeyManager.EnumKey.Dam_CommandCatalog_CryptKeys, 1500000000uL, 9999999999uL, KeyManager.EnumImport.OnlyPublic, StringTable.Get(-434685648), fullPath, System.IO.Path.GetFileNameWithoutExtension(openFileDialog.FileName), dejCryptKeyFilePass, null, null);
                            string fileNameKeySave = System.IO.Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                            if (num > 0) {
                                System.Windows.Input.Mouse.OverrideCursor = null;
                                UpdateControls();
                                mainWindow.ShowMessage(CommonCore.Properties.Resources.sImportovano + StringTable.Get(-434671496) + num);
                            }
                            else {
                                System.Windows.Input.Mouse.OverrideCursor = null;
                                mainWindow.ShowError(CommonCore.Properties.Resources.sImportovano + StringTable.Get(-434671496) + num);
                            }

                            // The log names the imported file with the export suffix, whatever the
                            // import count was.
                            record.FileName = fileNameKeySave + StringTable.Get(-434685650);
                        }
                    }
                }

                if (sender == (object)ExportButton) {
                    record.Action = StringTable.Get(-434685659);
                    Microsoft.Win32.OpenFileDialog openFileDialog2 = new Microsoft.Win32.OpenFileDialog();
                    openFileDialog2.Filter = StringTable.Get(-434685487);
                    DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog2, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.HPD_CommKeys));
                    if (openFileDialog2.ShowDialog().GetValueOrDefault()) {
                        DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.HPD_CommKeys, openFileDialog2);
                        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                        string text = System.IO.Path.GetFullPath(openFileDialog2.FileName);
                        string baseName = System.IO.Path.GetFileNameWithoutExtension(openFileDialog2.FileName);
                        // The chosen file is set as the public export key before the devices are
                        // listed.
                        KeyManager.ClassKeyManager.PGPSetExportPublic(text);
                        if (LoadDeviceList()) {
                            DeviceSelectionWindow exportDialog = new DeviceSelectionWindow(mainWindow, DeviceSerials);
                            System.Windows.Input.Mouse.OverrideCursor = null;
                            if (exportDialog.ShowDialog().GetValueOrDefault()) {
                                System.Collections.Generic.List<ulong> list = new System.Collections.Generic.List<ulong>();
                                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                                if (exportDialog.targetComboBox.SelectedItem != null) {
                                    // List or search mode exports the chosen IDs. Otherwise the
                                    // dialog's serial range is exported.
                                    if (exportDialog.listModeToggle.IsChecked.GetValueOrDefault() || exportDialog.searchModeToggle.IsChecked.GetValueOrDefault()) {
                                        bool canExport = true;
                                        // Search mode refuses when the first selected ID begins
                                        // with a two-digit number up to 17. For example,
                                        // 1712345678 gives 17 and is refused, while 1800000000
                                        // gives 18 and passes.
                                        if (exportDialog.searchModeToggle.IsChecked.GetValueOrDefault() && int.Parse(exportDialog.selectedIds[0].ToString().Substring(0, 2)) <= 17) {
                                            System.Windows.Input.Mouse.OverrideCursor = null;
                                            mainWindow.ShowMessage(StringTable.Get(-434685462));
                                            canExport = false;
                                        }

                                        if (canExport) {
                                            list = KeyManager.ClassKeyManager.Export((KeyManager.EnumKey)((System.Windows.Controls.ComboBoxItem)exportDialog.targetComboBox.SelectedItem).Tag, exportDialog.selectedIds, mainWindow.ArchiveFolder + baseName + StringTable.Get(-434685650), exportDialog.Result.Expiry);
                                            System.Windows.Input.Mouse.OverrideCursor = null;
                                            // The message shows the exported count against the
                                            // requested count, for example 3 of 5.
                                            mainWindow.ShowFileMessage(mainWindow.ArchiveFolder + baseName + StringTable.Get(-434685650), CommonCore.Properties.Resources.sVygenerovano + StringTable.Get(-434671496) + list.Count + StringTable.Get(-434683131) + exportDialog.selectedIds.Count);
                                        }
                                    }
                                    else {
                                        list = KeyManager.ClassKeyManager.Export((KeyManager.EnumKey)((System.Windows.Controls.ComboBoxItem)exportDialog.targetComboBox.SelectedItem).Tag, (ulong)exportDialog.Result.RangeStart, (ulong)exportDialog.Result.RangeEnd, mainWindow.ArchiveFolder + baseName + StringTable.Get(-434685650), exportDialog.Result.Expiry);
                                        // Only a range export fills the key type, range and expiry
                                        // fields of the log record. List and search exports leave
                                        // them empty.
                                        record.KeyType = ((System.Windows.Controls.ComboBoxItem)exportDialog.targetComboBox.SelectedItem).Content.ToString();
                                        record.RangeFrom = exportDialog.Result.RangeStart.ToString();
                                        record.RangeTo = exportDialog.Result.RangeEnd.ToString();
                                        record.ValidTo = exportDialog.Result.Expiry.ToString();
                                        System.Windows.Input.Mouse.OverrideCursor = null;
                                        mainWindow.ShowFileMessage(mainWindow.ArchiveFolder + baseName + StringTable.Get(-434685650), CommonCore.Properties.Resources.sVygenerovano + StringTable.Get(-434671496) + list.Count);
                                        if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                                            mainWindow.ShowMessage(StringTable.Get(-434685331));
                                        }

                                        record.FileName = baseName + StringTable.Get(-434685650);
                                    }
                                }
                            }
                        }

                        // This reset covers every way out of the dialog block, including cancel
                        // and the search refusal.
                        System.Windows.Input.Mouse.OverrideCursor = null;
                    }
                }

                // A log line is written for these three buttons whenever the storage check passed,
                // even if a dialog was cancelled. In that case only Action is filled.
                if (sender == (object)GenerateButton || sender == (object)ExistingKeyButton || sender == (object)ExportButton) {
                    WriteLogFile(record);
                }

                // RunButton is not logged. It opens the key manager only when storage lists at
                // least one device.
                if (sender == (object)RunButton && LoadDeviceList()) {
                    KeyManagerDialog keyManagerDialog = new KeyManagerDialog(DeviceSerials, mainWindow);
                    keyManagerDialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Points the key manager at the storage chosen by the live combo, using paths already
        /// saved in settings, and then refreshes the controls.
        /// </summary>
        internal void SaveStorageSettings() {
            // Cleared before switching storage, so a password given for the previous storage is
            // not carried over.
            mainWindow.ClearPgpPassword();
            // ValidatePaths may put the default path in place of a missing source-1 path before
            // SetStorage reads it.
            ValidatePaths();
            if (HasProductKey()) {
                switch (SecondarySourceCombo.SelectedIndex) {
                    case 0:
                        break;
                    case 1:
                        // SetStorage takes the path from settings row 0, not from the text box, so
                        // SaveSourceSettings has to run first.
                        KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434685648), System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685914)));
                        KeyManager.ClassKeyManager.SetSafer(mainWindow.ArchiveFolder + StringTable.Get(-434685613));
                        break;
                    case 2:
                        KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434685254), System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685737)));
                        break;
                    case 3:
                        KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434685264), System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685704)));
                        break;
                }

                // For a product key with a file source, an empty path selects PGPSetPelmelioKey
                // and sets isCompressed, which CheckStorageHealth reads. A non-empty path clears
                // isCompressed.
                if (SecondarySourceCombo.SelectedIndex != 0) {
                    if (SecondaryPathBox.Text == string.Empty) {
                        KeyManager.ClassKeyManager.PGPSetPelmelioKey();
                        mainWindow.isCompressed = true;
                    }
                    else {
                        mainWindow.isCompressed = false;
                    }
                }
            }
            else {
                // Without a product key, isCompressed is not changed and index 0 configures
                // nothing.
                switch (PrimarySourceCombo.SelectedIndex) {
                    case 1:
                        KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434685648), System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685925)));
                        KeyManager.ClassKeyManager.SetSafer(mainWindow.ArchiveFolder + StringTable.Get(-434685613));
                        break;
                    case 2:
                        KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434685254), System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685944)));
                        break;
                    case 3:
                        KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434685264), System.Data.DataRowExtensions.Field<string>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434685891)));
                        break;
                }
            }

            UpdateControls();
        }

        private void OnPathTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            // The focus check keeps text set by SetPathText in code from saving again. Typed text
            // is saved and the controls are refreshed on each keystroke, but storage is not
            // reconfigured here.
            if (((System.Windows.Controls.TextBox)sender).IsFocused) {
                SaveSourceSettings(sender);
                UpdateControls();
            }
        }

        /// <summary>
        /// Gate for every key button. It returns true only when the key manager reports usable
        /// storage, prompting for a password when it reports no password or a new storage.
        /// </summary>
        internal bool CheckStorageHealth() {
            // With isCompressed, OK and HASError are settled here. Any other state falls through
            // to the general check, which queries the health again.
            if (mainWindow.isCompressed) {
                switch (KeyManager.ClassKeyManager.GetHealthStorage()) {
                    case KeyManager.EnumStorageHealth.OK:
                        return true;
                    case KeyManager.EnumStorageHealth.HASError:
                        mainWindow.ShowError(CommonCore.Properties.Resources.sChyba + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sStorage);
                        return false;
                }
            }

            string text = string.Empty;
            switch (KeyManager.ClassKeyManager.GetHealthStorage()) {
                case KeyManager.EnumStorageHealth.OK:
                    return true;
                case KeyManager.EnumStorageHealth.NOPassword:
                    return AskStoragePassword(CommonCore.Properties.Resources.sZadejteHeslo + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sStorage);
                case KeyManager.EnumStorageHealth.New:
                    // For Generate with an existing archive file, a new storage passes without a
                    // prompt.
                    if (LastSender == (object)GenerateButton) {
                        if (System.IO.File.Exists(mainWindow.ArchiveFolder + StringTable.Get(-434685613))) {
                            KeyManager.ClassKeyManager.GetHealthStorage();
                            return true;
                        }

                        text = CommonCore.Properties.Resources.sNove + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sKeys_Import;
                    }

                    if (LastSender == (object)ExistingKeyButton) {
                        text = CommonCore.Properties.Resources.sExistujici + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sKeys_Ask;
                    }

                    if (LastSender == (object)ExportButton) {
                        text = CommonCore.Properties.Resources.sNove + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sKeys_Import;
                    }

                    // The prompt text depends on LastSender and stays empty for RunButton.
                    return AskStoragePassword(text);
                case KeyManager.EnumStorageHealth.HASError:
                    mainWindow.ClearPgpPassword();
                    mainWindow.ShowError(CommonCore.Properties.Resources.sChyba + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sStorage);
                    break;
            }

            // HASError and any state not handled above end with false.
            return false;
        }

        /// <summary>
        /// Stores the entered password and queries the storage health again, where OK or New mean
        /// the password fits. A rejected password is cleared and reported, and a cancelled dialog
        /// returns false without changing anything.
        /// </summary>
        internal bool AskStoragePassword(string prompt) {
            StoragePasswordWindow storagePasswordWindow = new StoragePasswordWindow(mainWindow, true, prompt, false, true);
            if (storagePasswordWindow.ShowDialog().GetValueOrDefault()) {
                mainWindow.SetPgpPassword(storagePasswordWindow.PasswordBox.Password);
                switch (KeyManager.ClassKeyManager.GetHealthStorage()) {
                    case KeyManager.EnumStorageHealth.OK:
                        return true;
                    case KeyManager.EnumStorageHealth.NOPassword:
                    case KeyManager.EnumStorageHealth.HASError:
                        mainWindow.ClearPgpPassword();
                        mainWindow.ShowError(CommonCore.Properties.Resources.sSpatneHeslo + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sStorage);
                        break;
                    case KeyManager.EnumStorageHealth.New:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lists the storage devices with serials 1500000000 to 9999999999 into DeviceSerials. It
        /// returns false and shows an error when none are found.
        /// </summary>
        internal bool LoadDeviceList() {
            DeviceSerials = KeyManager.ClassKeyManager.ListAllDeviceAvailable(1500000000uL, 9999999999uL);
            if (DeviceSerials.Count != 0) {
                return true;
            }

            // The cursor is reset here because the export path sets the wait cursor before
            // calling.
            System.Windows.Input.Mouse.OverrideCursor = null;
            mainWindow.ShowError(CommonCore.Properties.Resources.sZadnaZarizeniVeStorage);
            return false;
        }

        /// <summary>
        /// Copies the written table into storage only when the license has the
        /// CryptKeysFabricSaveLoad feature. Nothing is saved if Load returns no keys.
        /// </summary>
        internal void SaveDeviceKeys(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST systemData, System.Data.DataTable table) {
            if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.CryptKeysFabricSaveLoad)) {
                byte[][] array = null;
                string[] array2 = null;
                // The existing keys for the device serial are loaded first, so rows whose value is
                // null keep the stored key.
                KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.Dam_CommandCatalog_CryptKeys, systemData.VyrobniCisloPristroje, ref array, ref array2);
                mainWindow.CheckPayload(array, array2, systemData.VyrobniCisloDesky);
                if (array != null) {
                    foreach (System.Data.DataRow dataRow2 in table.Rows) {
                        // The row index is used directly as the array position, narrowed to byte.
                        byte index = (byte)System.Data.DataRowExtensions.Field<int>(dataRow2, StringTable.Get(-434670160));
                        string text = System.Data.DataRowExtensions.Field<string>(dataRow2, StringTable.Get(-434686298));
                        if (text != null) {
                            array[index] = ParseHexKey(text);
                        }
                    }

                    // Saved under both the board serial and the device serial from the constants
                    // read before the write.
                    KeyManager.ClassKeyManager.Save(KeyManager.EnumKey.Dam_CommandCatalog_CryptKeys, systemData.VyrobniCisloDesky, systemData.VyrobniCisloPristroje, array, array2);
                }
            }
        }

        /// <summary>
        /// Converts the first 32 characters, two per byte, into a 16-byte array, and ignores any
        /// characters after that. An empty string skips conversion and returns the new array
        /// unchanged. A non-empty string shorter than 32 characters throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal byte[] ParseHexKey(string hex) {
            byte[] array = new byte[16];
            if (hex != string.Empty) {
                for (int i = 0; i < array.Length; i++) {
                    array[i] = Telves.Comms.Core.ElgasConvert.HexToByte(hex[i * 2], hex[i * 2 + 1]);
                }
            }

            return array;
        }

        /// <summary>
        /// Starts a fresh numbered table and marks it loaded, so the grid and its buttons appear
        /// after UpdateControls.
        /// </summary>
        private void OnSaveTableClick(object sender, System.Windows.RoutedEventArgs e) {
            LoadKeyTable();
            KeysLoaded = true;
            UpdateControls();
            mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }

        /// <summary>
        /// Appends one line describing a key action to a log file in the export folder, using one
        /// format string for both the header and the row.
        /// </summary>
        internal void WriteLogFile(DisplayMode.LogRecord record) {
            try {
                string[] array = new string[8]
                {
                StringTable.Get(-434685265),
                StringTable.Get(-434668525),
                StringTable.Get(-434685089),
                StringTable.Get(-434685110),
                StringTable.Get(-434685057),
                StringTable.Get(-434685075),
                StringTable.Get(-434685162),
                StringTable.Get(-434685177)
                };
                // A one-row table carries the fields, and the same eight names serve as its
                // columns and as the header text.
                System.Data.DataTable dataTable = new System.Data.DataTable();
                dataTable.Clear();
                dataTable.Columns.Add(array[0]);
                dataTable.Columns.Add(array[1]);
                dataTable.Columns.Add(array[2]);
                dataTable.Columns.Add(array[3]);
                dataTable.Columns.Add(array[4]);
                dataTable.Columns.Add(array[5]);
                dataTable.Columns.Add(array[6]);
                dataTable.Columns.Add(array[7]);
                System.Data.DataRow dataRow = dataTable.NewRow();
                dataRow[array[0]] = record.Action;
                dataRow[array[1]] = mainWindow.FormatTime(System.DateTime.Now);
                dataRow[array[2]] = record.FileName;
                // The range is written as from and to joined by a separator, and both parts are
                // empty unless the action was a range export.
                dataRow[array[3]] = record.RangeFrom + StringTable.Get(-434671608) + record.RangeTo;
                dataRow[array[4]] = record.KeyType;
                // The owner field falls back to a fixed text when MajitelKlice is empty.
                dataRow[array[5]] = ((AHoHASP.HASP.HaspInfo.MajitelKlice != string.Empty) ? AHoHASP.HASP.HaspInfo.MajitelKlice : StringTable.Get(-434685141));
                dataRow[array[6]] = mainWindow.ProductName;
                dataRow[array[7]] = record.ValidTo;
                dataTable.Rows.Add(dataRow);
                string text = mainWindow.ExportFolder + StringTable.Get(-434684965);
                // The header is written when the file is new. A file last written before a fixed
                // cutoff is overwritten rather than appended and gets a new header.
                bool writeHeader = !System.IO.File.Exists(text);
                bool append = true;
                if (System.IO.File.GetLastWriteTime(text) < new System.DateTime(2020, 6, 1)) {
                    append = false;
                    writeHeader = true;
                }

                // With the single row built here, the output is the header when needed followed by
                // one data line.
                using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(text, append)) {
                    foreach (System.Data.DataRow dataRow2 in dataTable.Rows) {
                        if (writeHeader) {
                            streamWriter.WriteLine(System.String.Format(StringTable.Get(-434684983), array[0], array[1], array[2], array[3], array[4], array[5], array[6], array[7]));
                        }

                        foreach (System.Data.DataRow dataRow3 in dataTable.Rows) {
                            streamWriter.WriteLine(System.String.Format(StringTable.Get(-434684983), dataRow2[0], dataRow2[1], dataRow2[2], dataRow2[3], dataRow2[4], dataRow2[5], dataRow2[6], dataRow2[7]));
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                // Any failure, such as the log file being locked, is shown as an error and does
                // not undo the key action.
                mainWindow.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Picks the live pair the same way UpdateControls does. For source 1 only, it replaces an
        /// empty or missing storage path with the default one in the archive folder.
        /// </summary>
        internal void ValidatePaths() {
            System.Windows.Controls.TextBox textBox;
            System.Windows.Controls.ComboBox comboBox;
            if (HasProductKey()) {
                textBox = SecondaryPathBox;
                comboBox = SecondarySourceCombo;
            }
            else {
                textBox = PrimaryPathBox;
                comboBox = PrimarySourceCombo;
            }

            // For example, source 1 with an empty or missing path becomes ArchiveFolder plus the
            // default storage name, which is saved and shown at once.
            if (comboBox.SelectedIndex == 1 && (textBox.Text == string.Empty || !System.IO.File.Exists(textBox.Text))) {
                SetPathText(textBox, mainWindow.ArchiveFolder + StringTable.Get(-434685815));
                SaveSourceSettings(null);
                UpdateControls();
            }
        }

        private void OnReuseKeyChanged(object sender, System.Windows.RoutedEventArgs e) {
            UpdateControls();
        }

        /// <summary>
        /// Extracts the first certificate whose name does not contain the excluded text into the
        /// archive folder. Nothing happens when the certificate list is empty.
        /// </summary>
        internal void ExportFirstCert() {
            string text = string.Empty;
            string[] array = KeyManager.ClassKeyManager.PGPListOfCert();
            if (array.Length != 0) {
                for (int i = 0; i < array.Length; i++) {
                    if (!array[i].Contains(StringTable.Get(-434685574))) {
                        text = array[i];
                        break;
                    }
                }

                KeyManager.ClassKeyManager.PGPExtractToFile(mainWindow.ArchiveFolder + text);
            }
        }

        private void OnReloadClick(object sender, System.Windows.RoutedEventArgs e) {
            RefreshKeyTable();
        }

        /// <summary>
        /// RunButton is shown by default. A partner key without jeTovarniKlic hides it and relabels
        /// ProductLabel, and with neither flag the label keeps its last content.
        /// </summary>
        internal void ApplyProductVisibility() {
            RunButton.Visibility = System.Windows.Visibility.Visible;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                ProductLabel.Content = CommonCore.Properties.Resources.sTovarni;
            }

            if (AHoHASP.HASP.HaspInfo.jePartnerKlic && !AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                ProductLabel.Content = CommonCore.Properties.Resources.sPartner;
                RunButton.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True for jeTovarniKlic or jePartnerKlic. This decides throughout which combo and path
        /// pair is live.
        /// </summary>
        internal bool HasProductKey() {
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic || AHoHASP.HASP.HaspInfo.jePartnerKlic) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each fill rebuilds the numbered table, so earlier edits are discarded, then sets rows 1
        /// to 7. KeysLoaded and the buttons are left unchanged.
        /// </summary>
        private void OnFillClick(object sender, System.Windows.RoutedEventArgs e) {
            keysTable = mainWindow.BuildNumberedTable();
            if (sender == (object)FillDefaultButton) {
                SetRowValue(keysTable, 1, StringTable.Get(-434685053));
                SetRowValue(keysTable, 2, StringTable.Get(-434684838));
                SetRowValue(keysTable, 3, StringTable.Get(-434684803));
                SetRowValue(keysTable, 4, StringTable.Get(-434684908));
                SetRowValue(keysTable, 5, StringTable.Get(-434684881));
                SetRowValue(keysTable, 6, StringTable.Get(-434684730));
                SetRowValue(keysTable, 7, StringTable.Get(-434684775));
            }

            // Fill A and Fill B each put one value into all seven rows.
            if (sender == (object)FillSourceAButton) {
                SetRowValue(keysTable, 1, StringTable.Get(-434683274));
                SetRowValue(keysTable, 2, StringTable.Get(-434683274));
                SetRowValue(keysTable, 3, StringTable.Get(-434683274));
                SetRowValue(keysTable, 4, StringTable.Get(-434683274));
                SetRowValue(keysTable, 5, StringTable.Get(-434683274));
                SetRowValue(keysTable, 6, StringTable.Get(-434683274));
                SetRowValue(keysTable, 7, StringTable.Get(-434683274));
            }

            if (sender == (object)FillSourceBButton) {
                SetRowValue(keysTable, 1, StringTable.Get(-434684752));
                SetRowValue(keysTable, 2, StringTable.Get(-434684752));
                SetRowValue(keysTable, 3, StringTable.Get(-434684752));
                SetRowValue(keysTable, 4, StringTable.Get(-434684752));
                SetRowValue(keysTable, 5, StringTable.Get(-434684752));
                SetRowValue(keysTable, 6, StringTable.Get(-434684752));
                SetRowValue(keysTable, 7, StringTable.Get(-434684752));
            }

            KeysGrid.ItemsSource = new System.Data.DataView(keysTable);
        }

        /// <summary>
        /// Finds rows with a filter built from the index and sets the value column of the first
        /// match. A missing index throws IndexOutOfRangeException.
        /// </summary>
        internal void SetRowValue(System.Data.DataTable table, int index, string value) {
            System.Data.DataRow[] array = table.Select(System.String.Format(StringTable.Get(-434684597), index));
            array[0][StringTable.Get(-434686298)] = value;
        }

        /// <summary>
        /// Written from its callers (ProcessAsync, ExportWindow), which pass the main window and
        /// show the result: the view is built, the window styled like the other dialogs and the
        /// key-mode list filled (LoadDictionary, which nothing else calls); as in the calculator's
        /// KeyStorageWindow, the key settings are the settings table's, the source combos show the
        /// stored sources and only the controls those sources allow are shown.
        /// </summary>
        public KeyImportWindow(MainWindow owner) {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            settingsTable = mainWindow.SettingsTable;
            PrimarySourceCombo.SelectedIndex = System.Data.DataRowExtensions.Field<int>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434686019));
            SecondarySourceCombo.SelectedIndex = System.Data.DataRowExtensions.Field<int>(mainWindow.SettingsTable.Rows[0], StringTable.Get(-434686045));
            LoadDictionary();
            UpdateControls();
        }
    }
}
