/*
 * Manages a device's crypto keys and the key storage they are kept in, as one WPF dialog. Key rows
 * are read into a DataTable shown in KeyGrid: from the main window's table builders, from a
 * password-decrypted .prs file, or from stored key blocks. From there the user can edit them,
 * write them to the connected device and save them through ClassKeyManager. Two source combos
 * (indexes 0 to 3) and their path boxes choose the storage. Their values go into the main window's
 * ArchiveTable2, are written to XML and are then applied to ClassKeyManager by
 * SaveStorageSettings. RefreshLayout hides almost every control and shows them again from the
 * active source row, the HaspInfo flags, dataLoaded and the admin check, so handlers that change
 * any of these call it last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using Microsoft.Win32;
using System.Security.Principal;
using CommonCore;
using KeyManager;
using static AHoHASP.HASP;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core;
using Properties = CommonCore.Properties;

namespace App.Configuration
{
    public sealed partial class KeyStorageWindow : Window
    {
        public int[] ItemIndexes;
        public string[] ItemNames;
        /// <summary>
        /// Holds the same DataTable object as mainWindow.ArchiveTable2 (see the constructor).
        /// SaveKeySettings and StoreSourceSettings therefore change the same rows and write them to
        /// the same XML file.
        /// </summary>
        private DataTable settingsTable;
        private MainWindow mainWindow;
        public bool isReady;
        public ViewModes.ButtonAction StorageKind;
        /// <summary>
        /// Filled by HasAvailableDevices just before a device window opens. It keeps the list from
        /// the last such call until the next one.
        /// </summary>
        internal List<ulong> DeviceIds;
        /// <summary>
        /// Full path of the last non-empty path SetPathText put into a path box. The Import action
        /// refuses a chosen file whose full path equals it.
        /// </summary>
        internal string lastFilePath;
        /// <summary>
        /// Set at the start of OnKeyActionClick so that CheckStorageReady, which has no sender
        /// parameter, can choose the prompt text for the button that was pressed.
        /// </summary>
        internal object ActiveSender;
        /// <summary>
        /// True once a key table is shown in KeyGrid. UpdatePanels shows the grid and its
        /// Send/Disable buttons only while it is set. ImportOrLoadKeys clears it first, so a
        /// cancelled or failed load leaves the grid hidden.
        /// </summary>
        internal bool dataLoaded;
        /// <summary>
        /// The table behind KeyGrid. Each loader replaces it with a new table and does not merge
        /// rows. SendKeysToDevice, the Enable/Disable buttons and the grid edit all read this
        /// field.
        /// </summary>
        private DataTable keyTable;

        public KeyStorageWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            // The key table's grid shows the two columns BuildNumberTable and BuildKeyTable build.
            FirstTextColumn.Binding = new System.Windows.Data.Binding(ResourceStrings.jj(-103266588));
            SecondTextColumn.Binding = new System.Windows.Data.Binding(ResourceStrings.jj(-103284064));
            // The key settings are kept in ArchiveTable2, the settings table, and saved with it.
            settingsTable = mainWindow.ArchiveTable2;
            // The crypto-keys page (OpenPageAsync's Events page) opens with its key types listed
            // and only the rows the chosen source allows shown.
            FillKeyTypeCombo();
            // Runs while dataLoaded is still false, so the grid and the send buttons stay hidden
            // until some key data has been loaded.
            RefreshLayout();
        }

        /// <summary>
        /// Rebuilds the number table and binds a new DataView to it. dataLoaded is not set here;
        /// OnRefreshClick sets it and refreshes the layout.
        /// </summary>
        internal void LoadKeyData()
        {
            keyTable = mainWindow.BuildNumberTable();
            KeyGrid.ItemsSource = new DataView(keyTable);
        }
        /// <summary>
        /// Like LoadKeyData but built by BuildItemTable. It neither sets dataLoaded nor calls
        /// RefreshLayout, so the grid's visibility stays as it was.
        /// </summary>
        internal void ReloadKeyData()
        {
            DataTable query = mainWindow.BuildItemTable();
            KeyGrid.ItemsSource = new DataView(query);
            keyTable = query;
        }
        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e) { }
        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) { Close(); }
        /// <summary> Zápis klíčů do přístroje </summary> 
        private async void SendKeysToDevice(object sender)
        {
            // The method is async void, so nothing can await it. Any exception from the device
            // commands or the key loop is handled here by HandleNackError and is not passed to the
            // caller.
            try
            {
                // Only SendKeysButton starts the write; a call with any other sender does nothing.
                if (sender == SendKeysButton)
                {
                    // The parameters are read first because their constParam supplies both the OEM
                    // value for the admin check and the serial numbers that SaveDeviceKeys uses
                    // later.
                    structReadData data = await mainWindow.ExecuteCommandAsync(COMMAND.RD, SUB_COMMAND.Params, null);
                    if (mainWindow.IsAdminAllowed(data.constParam.oem))
                    {
                        CryptKeysFabric keys = new CryptKeysFabric();
                        foreach (DataRow row in keyTable.Rows)
                        {
                            int code = row.Field<int>(ResourceStrings.jj(-103266588));
                            string hex = row.Field<string>(ResourceStrings.jj(-103284064));
                            // The code column is 1-based and the CryptKeysFabric slots are
                            // 0-based. A row with code 1 fills slot 0 and code 7 fills slot 6.
                            keys[code - 1] = hex;
                        }
                        // If this write throws, the catch below is reached before SaveDeviceKeys
                        // and the success message, so nothing is saved locally for a write that
                        // failed.
                        await mainWindow.ExecuteCommandAsync(COMMAND.WR_KEYS, SUB_COMMAND.Params, new object[] { keys });
                        SaveDeviceKeys(data.constParam, keyTable);
                        mainWindow.ShowLogMessage(Properties.Resources.sPrikazProveden);
                    }
                    else mainWindow.ShowLogMessage(Properties.Resources.sNepodporovano);
                }
            }
            catch (Exception ex) { mainWindow.HandleNackError(ex, true); }
        }
        private void OnSaveKeysClick(object sender, RoutedEventArgs e)
        {
            // Each button selects its own ConfigOperation, and both act on the whole keyTable
            // currently shown. The two ifs do not exclude each other, but one sender can match
            // only one button.
            if (sender == DisableAllButton) mainWindow.SaveKeyData(keyTable, ViewModes.ConfigOperation.DisableAll, true);
            if (sender == EnableAllButton) mainWindow.SaveKeyData(keyTable, ViewModes.ConfigOperation.EnableAll, true);
        }
        /// <summary> importovat soubor </summary> 
        private void OnLoadClick(object sender, RoutedEventArgs e)
        {
            ImportOrLoadKeys(sender);
        }

        internal void FillKeyTypeCombo()
        {
            // The items put in here carry the Tag that SaveKeySettings casts to int and stores as
            // the key type.
            mainWindow.FillComboBox(KeyTypeBox, CommonParam.Dict_Klice());
        }
        internal void ImportOrLoadKeys(object sender)
        {
            // Cleared before either branch runs. Only ShowLoadedKeys sets it again, so the
            // RefreshLayout at the end hides the grid when nothing was loaded.
            dataLoaded = false;

            if (sender == LoadFileButton)
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Filter = "Security Profile | *.prs";
                fileDialog.InitialDirectory = mainWindow.DataFolder;
                if (fileDialog.ShowDialog() == true)
                {
                    // Only the file name is compared, so a file named Kyes.prs in any folder is
                    // refused with sNespravnySoubor and never read.
                    if (Path.GetFileName(fileDialog.FileName) != "Kyes.prs")
                    {
                        // The whole file is copied into a MemoryStream and closed before the
                        // password dialog opens. The decrypt call then works on the in-memory
                        // copy, and the file is no longer open while the user types.
                        FileStream stream = new FileStream(fileDialog.FileName, FileMode.Open, FileAccess.Read);
                        MemoryStream getDekrypto = new MemoryStream();
                        Byte[] read = new Byte[stream.Length];
                        stream.Read(read, 0, (int)stream.Length);
                        getDekrypto.Write(read, 0, (int)stream.Length);
                        stream.Close();

                        VersionLogin passwordDialog = new VersionLogin(mainWindow); passwordDialog.ShowDialog();
                        if (passwordDialog.DialogResult == true)
                        {
                            // A null result is treated as a wrong password. A non-null result is
                            // an array of key blocks that ShowLoadedKeys turns into the grid
                            // table.
                            byte[][] keyManager = ClassKeyManager.CryptKeys.DekryptujStreamKlicu(getDekrypto, passwordDialog.result.Password);
                            if (keyManager != null) ShowLoadedKeys(keyManager);
                            else mainWindow.ShowLogMessage(Properties.Resources.sSpatneHesloKlice);
                        }
                    }
                    else mainWindow.ShowErrorMessage(Properties.Resources.sNespravnySoubor);
                }
            }

            if (sender == LoadStoredButton)
            {
                // An empty Footer in the stored configuration means the stored key blocks are
                // loaded without asking for a password.
                ViewModes.ConfigData el = mainWindow.LoadConfigFile2();
                if (el.Footer == System.String.Empty)
                {
                    ShowLoadedKeys(mainWindow.ReadKeyBlocks());
                }
                else
                {
                    VersionLogin passwordDialog = new VersionLogin(mainWindow); passwordDialog.ShowDialog();
                    if (passwordDialog.DialogResult == true)
                    {
                        // The entered password is checked by plain string equality with the stored
                        // Footer. On a mismatch sNespravnySoubor is not shown; sSpatneHesloKlice
                        // is logged instead.
                        if (el.Footer == passwordDialog.result.Password) ShowLoadedKeys(mainWindow.ReadKeyBlocks());
                        else mainWindow.ShowLogMessage(Properties.Resources.sSpatneHesloKlice);
                    }
                }
            }

            // ReloadButton is shown only for the OEM_Version.Elgas check. The layout is refreshed
            // whether or not anything was loaded, so dataLoaded decides if the grid appears.
            if (mainWindow.OemVersion == OEM_Version.Elgas) ReloadButton.Visibility = Visibility.Visible; else ReloadButton.Visibility = Visibility.Collapsed; RefreshLayout();
        }
        /// <summary>
        /// Replaces keyTable with the table built from the blocks and marks the data as loaded. It
        /// does not refresh the layout itself; ImportOrLoadKeys does that at its end.
        /// </summary>
        internal void ShowLoadedKeys(byte[][] blocks)
        {
            keyTable = mainWindow.BuildKeyTable(blocks);
            KeyGrid.ItemsSource = new DataView(keyTable);
            dataLoaded = true;
            mainWindow.ShowLogMessage(Properties.Resources.sNacteno);
        }
        private void OnSendKeysClick(object sender, RoutedEventArgs e) { SendKeysToDevice(sender); }
        private void OnApplyToAllChanged(object sender, RoutedEventArgs e)
        {
            // Only a focused checkbox, meaning one the user clicked, is handled. A change of
            // IsChecked made from code while the box has no focus saves nothing and leaves the
            // connect button as it is.
            if (((CheckBox)sender).IsFocused)
            {
                if (sender == ApplyToAllCheck)
                {
                    // The setting is written to the XML first, so the file already holds the new
                    // state when the connect button is switched.
                    SaveKeySettings();
                    // ModePanel can be null. In that case only the setting is saved and the layout
                    // refreshed.
                    if (mainWindow.ModePanel != null)
                    {
                        // Checked disables connecting, with the sNelzePripojit banner as tooltip.
                        // Unchecked enables it again, with sFungujePro formatted with the protocol
                        // name for the current OemVersion.
                        if (ApplyToAllCheck.IsChecked == true)
                        {
                            mainWindow.ModePanel.connectButton.IsEnabled = false;
                            mainWindow.ModePanel.connectButton.ToolTip = mainWindow.CreateErrorBanner(Properties.Resources.sNelzePripojit);
                        }
                        else
                        {
                            mainWindow.ModePanel.connectButton.IsEnabled = true;
                            mainWindow.ModePanel.connectButton.ToolTip = mainWindow.CreateErrorBanner(System.String.Format(Properties.Resources.sFungujePro, CommonParam.dejNazevPelmelioProtokol(mainWindow.OemVersion)));
                        }
                    }
                }
                RefreshLayout();
            }
        }
        private void OnComboKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the dropdown. This matters because
            // OnComboSelectionChanged acts only while the dropdown is open, so a keyboard
            // selection is saved only when made with the list open.
            if (e.Key != Key.Escape) ((ComboBox)sender).IsDropDownOpen = true;
        }
        /// <summary>
        /// Writes the chosen key type and the apply-to-all flag into every settings row, then
        /// rewrites the whole table as XML with its schema.
        /// </summary>
        private void SaveKeySettings()
        {
            // With no selection, or a selected item without a Tag, the key-type column is left as
            // it was, but the checkbox column below is still written. The Tag must hold a boxed
            // int for the cast to succeed.
            if (KeyTypeBox.SelectedItem != null && ((ComboBoxItem)KeyTypeBox.SelectedItem).Tag != null)
            {
                foreach (DataRow row in settingsTable.Rows) row.SetField<int?>(ResourceStrings.jj(-103284035), (int)((ComboBoxItem)KeyTypeBox.SelectedItem).Tag);
            }
            foreach (DataRow row in settingsTable.Rows) row.SetField<bool?>(ResourceStrings.jj(-103284221), ApplyToAllCheck.IsChecked);
            // The TableName is set before WriteXml because DataTable.WriteXml needs a table name
            // to serialize. The same name and file are used in StoreSourceSettings, which writes
            // the same table.
            settingsTable.TableName = ResourceStrings.jj(-103254619); settingsTable.WriteXml(mainWindow.ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
        }
        private void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selections made while the dropdown is open, by mouse or keyboard, are saved.
            // Changes made from code while it is closed do nothing here.
            if (((ComboBox)sender).IsDropDownOpen)
            {
                if (sender == KeyTypeBox) SaveKeySettings();

                if (sender == PrimarySourceBox || sender == SecondarySourceBox)
                {
                    // With a source combo as sender, only the two index columns are written. The
                    // switches then read the indexes back from row 0 and show the stored path for
                    // that source kind. For example, primary index 2 gives the FileEnc case and
                    // shows the path stored for index 2. ArchiveTable2 must have at least one row,
                    // or Rows[0] throws.
                    StoreSourceSettings(sender);
                    switch ((EnumSourcePasswordsKeys)mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103284147)))
                    {
                        case EnumSourcePasswordsKeys.None: SetPathText(PrimaryPathBox, ""); break;
                        case EnumSourcePasswordsKeys.File: SetPathText(PrimaryPathBox, mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283817))); break;
                        case EnumSourcePasswordsKeys.FileEnc: SetPathText(PrimaryPathBox, mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283738))); break;
                        case EnumSourcePasswordsKeys.Generate: SetPathText(PrimaryPathBox, mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283763))); break;
                    }
                    switch ((EnumSourcePasswordsKeys)mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103284129)))
                    {
                        case EnumSourcePasswordsKeys.None: SetPathText(SecondaryPathBox, ""); break;
                        case EnumSourcePasswordsKeys.File: SetPathText(SecondaryPathBox, mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283760))); break;
                        case EnumSourcePasswordsKeys.FileEnc: SetPathText(SecondaryPathBox, mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283933))); break;
                        case EnumSourcePasswordsKeys.Generate: SetPathText(SecondaryPathBox, mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283914))); break;
                    }
                    // Applies the new source choice to ClassKeyManager and refreshes the layout.
                    SaveStorageSettings();
                }
            }
        }
        /// <summary>
        /// An empty path clears the tooltip and leaves lastFilePath unchanged. Any other path
        /// becomes the tooltip banner and, resolved by Path.GetFullPath against the current
        /// directory, the new lastFilePath. A path with invalid characters makes GetFullPath throw.
        /// </summary>
        internal void SetPathText(TextBox box, string path)
        {
            box.Text = path;
            if (path == System.String.Empty) box.ToolTip = null; else { box.ToolTip = mainWindow.CreateErrorBanner(box.Text); lastFilePath = Path.GetFullPath(path); }
        }
        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = mainWindow.DataFolder;
            fileDialog.Filter = "Keys Storage | Kyes.xml | XML files (*.xml)|*.xml | All files|*.*";
            if (fileDialog.ShowDialog() == true)
            {
                // The chosen file goes only into the row whose Browse button was pressed.
                string nazev = Path.GetFullPath(fileDialog.FileName);
                if (sender == BrowsePrimaryButton) SetPathText(PrimaryPathBox, nazev);
                if (sender == BrowseSecondaryButton) SetPathText(SecondaryPathBox, nazev);
                // A null sender puts StoreSourceSettings into path mode, which writes the path
                // columns for each combo's current index. SaveStorageSettings then applies them to
                // ClassKeyManager.
                StoreSourceSettings(null); SaveStorageSettings();
            }
        }
        private void RefreshLayout()
        {
            // Every control this method controls is first hidden or reset. The helpers below show
            // or enable only what the current state allows, so nothing from an earlier layout is
            // left visible.
            StatusLabel.Visibility = Visibility.Collapsed; PrimaryLabel.Visibility = Visibility.Collapsed; PrimarySourceBox.Visibility = Visibility.Collapsed; PrimaryPathBox.Visibility = Visibility.Collapsed; BrowsePrimaryButton.Visibility = Visibility.Collapsed;
            SecondaryLabel.Visibility = Visibility.Collapsed; SecondarySourceBox.Visibility = Visibility.Collapsed; SecondaryPathBox.Visibility = Visibility.Collapsed; BrowseSecondaryButton.Visibility = Visibility.Collapsed;
            PrimaryPanel.Visibility = Visibility.Collapsed; SecondaryPanel.Visibility = Visibility.Collapsed;
            RefreshButton.Visibility = Visibility.Collapsed; LoadFileButton.Visibility = Visibility.Collapsed; LoadStoredButton.Visibility = Visibility.Collapsed; SendKeysButton.Visibility = Visibility.Collapsed; EnableAllButton.Visibility = Visibility.Collapsed; DisableAllButton.Visibility = Visibility.Collapsed; KeyGrid.Visibility = Visibility.Collapsed; KeyActionsPanel.Visibility = Visibility.Collapsed; InfoText.Visibility = Visibility.Collapsed;
            PrimaryPathBox.IsEnabled = true; SecondaryPathBox.IsEnabled = true; BrowsePrimaryButton.IsEnabled = false; BrowseSecondaryButton.IsEnabled = false;
            CreateButton.IsEnabled = false; ImportButton.IsEnabled = false; ExportPublicButton.IsEnabled = false; ImportButton.Visibility = Visibility.Collapsed;
            ConfirmCheck.Visibility = Visibility.Collapsed; ListButton.Visibility = Visibility.Collapsed; ListButton.IsEnabled = false;
            // A factory or partner key works through the secondary row; otherwise the primary row
            // is used. The order matters: UpdateSourceRow collapses SecondaryPanel and KeyGrid for
            // a non-zero source, and UpdatePanels, which runs last, can make them visible again.
            if (IsManagedKey())
            {
                // IsManagedKey() is true here, so UpdateSourceRow shows SecondaryLabel. In the
                // else branch it is false and PrimaryLabel is shown.
                UpdateSourceRow(SecondarySourceBox, SecondaryPathBox, BrowseSecondaryButton, IsManagedKey()); ApplyPrimarySource(SecondarySourceBox, SecondaryPathBox, BrowseSecondaryButton); UpdatePanels(SecondarySourceBox);
            }
            else
            {
                UpdateSourceRow(PrimarySourceBox, PrimaryPathBox, BrowsePrimaryButton, IsManagedKey()); ApplyPrimarySource(PrimarySourceBox, PrimaryPathBox, BrowsePrimaryButton); UpdatePanels(PrimarySourceBox);
            }
        }
        /// <summary>
        /// Starts with Create and Browse enabled and the status red, then enables more per source
        /// index. Index 0 leaves this starting state, index 1 is a plain file, and indexes 2 and 3
        /// depend on whether the path box is empty.
        /// </summary>
        internal void ApplyPrimarySource(ComboBox source, TextBox pathBox, Button browseButton)
        {
            CreateButton.IsEnabled = true; browseButton.IsEnabled = true;
            StatusLabel.Foreground = Brushes.Red;
            switch (source.SelectedIndex)
            {
                case 0: break;
                case 1:
                    // A file that exists turns the status green and enables Import, Export public
                    // and List.
                    if (File.Exists(pathBox.Text))
                    {
                        StatusLabel.Foreground = Brushes.Green; ImportButton.IsEnabled = true; ExportPublicButton.IsEnabled = true; ListButton.IsEnabled = true;
                    }
                    // The fallback path that ValidateStoragePath writes counts as usable for
                    // Import even if the file does not exist yet, but it does not enable export or
                    // listing.
                    if (pathBox.Text.Contains("_TEMP//Kyes.xml"))
                    {
                        StatusLabel.Foreground = Brushes.Green; ImportButton.IsEnabled = true;
                    }
                    break;
                case 2:
                case 3:
                    pathBox.IsEnabled = true;
                    if (pathBox.Text == String.Empty)
                    {
                        // With an empty path and a factory key, Create and Import are disabled,
                        // and Export public is enabled only when Je_VYVOJ_SW or Je_OBCHODNI is
                        // set. Without a factory key, Import and Export public are disabled and
                        // Create stays enabled.
                        if (HaspInfo.jeTovarniKlic) { if (HaspInfo.Je_VYVOJ_SW || HaspInfo.Je_OBCHODNI) ExportPublicButton.IsEnabled = true; CreateButton.IsEnabled = false; ImportButton.IsEnabled = false; } else { ImportButton.IsEnabled = false; ExportPublicButton.IsEnabled = false; }
                    }
                    else { ImportButton.IsEnabled = true; ExportPublicButton.IsEnabled = true; }
                    ListButton.IsEnabled = true;
                    if (pathBox.Text != String.Empty) StatusLabel.Foreground = Brushes.Green;
                    break;
            }
            // The label is updated only for a non-zero source, which is also the case in which it
            // can show ListButton.
            if (source.SelectedIndex != 0) UpdateKeyTypeLabel();
        }
        /// <summary>
        /// Panels follow the admin check for the current OemVersion. With admin rights, the grid,
        /// Send and Disable appear only after data is loaded, and ManagePanel only with a factory
        /// key. Enable-all and Load-stored appear only for source index 0. Without admin rights
        /// only the info text and action panel appear, and only for a non-zero source.
        /// </summary>
        internal void UpdatePanels(ComboBox source)
        {
            ManagePanel.Visibility = Visibility.Collapsed;
            if (mainWindow.IsAdminAllowed(mainWindow.OemVersion))
            {
                KeyActionsPanel.Visibility = Visibility.Visible; InfoText.Visibility = Visibility.Visible; SecondaryPanel.Visibility = Visibility.Visible;
                if (dataLoaded)
                {
                    if (HaspInfo.jeTovarniKlic) ManagePanel.Visibility = Visibility.Visible;
                    KeyGrid.Visibility = Visibility.Visible; SendKeysButton.Visibility = Visibility.Visible; DisableAllButton.Visibility = Visibility.Visible;
                    if (source.SelectedIndex == 0) EnableAllButton.Visibility = Visibility.Visible;
                }
                RefreshButton.Visibility = Visibility.Visible; LoadFileButton.Visibility = Visibility.Visible;
                if (source.SelectedIndex == 0) LoadStoredButton.Visibility = Visibility.Visible;
            }
            else
            {
                if (source.SelectedIndex != 0) { InfoText.Visibility = Visibility.Visible; KeyActionsPanel.Visibility = Visibility.Visible; }
            }
        }
        /// <summary>
        /// Shows the combo and the label for its row (secondary or primary). A non-zero source
        /// shows the path, the status and PrimaryPanel and hides SecondaryPanel and the grid.
        /// Source 0 does the opposite.
        /// </summary>
        internal void UpdateSourceRow(ComboBox source, TextBox pathBox, Button browseButton, bool secondary)
        {
            source.Visibility = Visibility.Visible;
            if (secondary) SecondaryLabel.Visibility = Visibility.Visible;
            else PrimaryLabel.Visibility = Visibility.Visible;
            if (source.SelectedIndex != 0)
            {
                PrimaryPanel.Visibility = Visibility.Visible; SecondaryPanel.Visibility = Visibility.Collapsed; KeyGrid.Visibility = Visibility.Collapsed;
                StatusLabel.Visibility = Visibility.Visible; pathBox.Visibility = Visibility.Visible;
            }
            else
            {
                PrimaryPanel.Visibility = Visibility.Collapsed; SecondaryPanel.Visibility = Visibility.Visible;
            }
            switch (source.SelectedIndex)
            {
                case 0: break;
                case 1:
                    ConfirmCheck.Visibility = Visibility.Visible;
                    // For a file source, ConfirmCheck swaps Browse for Import. Checked shows
                    // Import, unchecked shows Browse, so only one of the two is visible.
                    if (ConfirmCheck.IsChecked == true) ImportButton.Visibility = Visibility.Visible;
                    else browseButton.Visibility = Visibility.Visible;
                    break;
                case 2:
                case 3:
                    ImportButton.Visibility = Visibility.Visible;
                    break;
            }
        }
        /// <summary>
        /// Works in two modes set by the sender. With a source combo it writes only the two index
        /// columns. With any other sender (null or a path box) it writes each row's path into the
        /// column for each combo's current index. For example, primary 3 and secondary 1 store the
        /// primary text in the Generate column and the secondary text in the File column. Index 0
        /// stores no path.
        /// </summary>
        private void StoreSourceSettings(object sender)
        {
            DataRow query = default;
            foreach (DataRow row in mainWindow.ArchiveTable2.Rows)
            {
                query = row;
                bool sourceChanged = false;
                if (sender == PrimarySourceBox || sender == SecondarySourceBox) sourceChanged = true;
                if (sourceChanged)
                {
                    query.SetField<int?>(ResourceStrings.jj(-103284147), PrimarySourceBox.SelectedIndex);
                    query.SetField<int?>(ResourceStrings.jj(-103284129), SecondarySourceBox.SelectedIndex);
                    // Skips the path writes for this row, so a change of source never overwrites a
                    // stored path with the text of the box.
                    continue;
                }
                if (PrimarySourceBox.SelectedIndex == 1) query.SetField<string>(ResourceStrings.jj(-103283817), PrimaryPathBox.Text);
                if (PrimarySourceBox.SelectedIndex == 2) query.SetField<string>(ResourceStrings.jj(-103283738), PrimaryPathBox.Text);
                if (PrimarySourceBox.SelectedIndex == 3) query.SetField<string>(ResourceStrings.jj(-103283763), PrimaryPathBox.Text);
                if (SecondarySourceBox.SelectedIndex == 1) query.SetField<string>(ResourceStrings.jj(-103283760), SecondaryPathBox.Text);
                if (SecondarySourceBox.SelectedIndex == 2) query.SetField<string>(ResourceStrings.jj(-103283933), SecondaryPathBox.Text);
                if (SecondarySourceBox.SelectedIndex == 3) query.SetField<string>(ResourceStrings.jj(-103283914), SecondaryPathBox.Text);
            }
            // Every settings row has been updated, so the whole table is rewritten to the same XML
            // file that SaveKeySettings uses.
            mainWindow.ArchiveTable2.TableName = ResourceStrings.jj(-103254619); mainWindow.ArchiveTable2.WriteXml(mainWindow.ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
        }
        /// <summary> Generování klíčů </summary> 
        private void OnKeyActionClick(object sender, RoutedEventArgs e)
        {
            // Stored before CheckStorageReady runs, because that method reads it to choose between
            // its password prompts.
            ActiveSender = sender;
            ViewModes.KeyRecord record = new ViewModes.KeyRecord();
            // No key action runs unless the storage reports Ok or a password prompt is accepted.
            if (CheckStorageReady())
            {
                if (sender == CreateButton)
                {
                    record.Kind = "Uživatel";
                    Mouse.OverrideCursor = Cursors.Wait;
                    string EName = WindowsIdentity.GetCurrent().Name.Replace('\\', '_') + System.DateTime.Now.ToString("_dd_MM_yyyy-HH_mm_ss");
                    string cert = String.Empty;
                    // An existing key store (the file the main window hands KeyManager) means a certificate already exists, so the first one
                    // not named "-Core" is extracted instead of generating a new one.
                    if (File.Exists(mainWindow.DataFolder + ResourceStrings.jj(-103284561)))
                    {
                        // The first certificate whose name is not exactly "-Core" is extracted to
                        // DataFolder + name + -Public.cat, and the loop stops there.
                        foreach (string item in ClassKeyManager.PGPListOfCert())
                        {
                            if (item != "-Core")
                            {
                                cert = mainWindow.DataFolder + item + "-Public.cat"; ClassKeyManager.PGPExtractToFile(cert); break;
                            }
                        }
                    }
                    else
                    {
                        // A new certificate is created under DataFolder + EName, protected with
                        // FooterText. The PGP_CORE certificate and the one named from the
                        // generated file's base name plus -Private are then deleted. The public
                        // file's path is built from the same EName.
                        string generated = ClassKeyManager.PGPGenerateCert(String.Empty, mainWindow.FooterText, mainWindow.DataFolder + EName);
                        cert = mainWindow.DataFolder + EName + "-Public.cat"; ClassKeyManager.PGPDeleteCert("PGP_CORE"); ClassKeyManager.PGPDeleteCert(Path.GetFileNameWithoutExtension(generated) + "-Private");
                    }
                    Mouse.OverrideCursor = null; mainWindow.NotifyExportResult(cert, Properties.Resources.sPrikazProveden);
                    record.FileName = EName + "-Public.cat";
                }

                if (sender == ImportButton)
                {
                    record.Kind = "Téma návrhu";
                    Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                    fileDialog.InitialDirectory = mainWindow.DataFolder;
                    fileDialog.Filter = "Keys Storage | Kyes.xml | XML files (*.xml)|*.xml | All files|*.*";
                    if (fileDialog.ShowDialog() == true)
                    {
                        string souhrn = Path.GetFullPath(fileDialog.FileName);
                        // Refuses a file whose full path equals lastFilePath, the last path put
                        // into a path box, and shows sNepodporovano.
                        if (lastFilePath == souhrn) mainWindow.ShowErrorMessage(Properties.Resources.sNepodporovano);
                        else
                        {
                            string heslo = mainWindow.FooterText;
                            Mouse.OverrideCursor = Cursors.Wait;
                            // Imports into the KeyELGA storage with Replace, for serial numbers
                            // 1500000000 to 9999999999, using FooterText as the password. The
                            // returned count decides between the success log and the error
                            // message. A count of 0 or below is shown as an error with the same
                            // text.
                            int pocet = ClassKeyManager.Import(EnumKey.Elga, 1500000000, 9999999999, EnumImport.Replace, "KeyELGA", souhrn, Path.GetFileNameWithoutExtension(fileDialog.FileName), heslo, null, null);
                            string cert = Path.GetFileNameWithoutExtension(fileDialog.FileName);
                            if (pocet > 0) { Mouse.OverrideCursor = null; RefreshLayout(); mainWindow.ShowLogMessage(Properties.Resources.sImportovano + " " + pocet.ToString()); }
                            else { Mouse.OverrideCursor = null; mainWindow.ShowErrorMessage(Properties.Resources.sImportovano + " " + pocet.ToString()); }
                            record.FileName = cert + "-Elga.cat";
                        }
                    }
                }

                if (sender == ExportPublicButton)
                {
                    record.Kind = "Veřejný klíč";
                    Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                    fileDialog.InitialDirectory = mainWindow.DataFolder;
                    fileDialog.Filter = "OpenPGP | *.asc";
                    if (fileDialog.ShowDialog() == true)
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        string pathPublic = Path.GetFullPath(fileDialog.FileName);
                        string SerialNumber = Path.GetFileNameWithoutExtension(fileDialog.FileName);
                        // The chosen .asc file becomes the public key for the Export calls below.
                        // Its base name, SerialNumber, also names the output file DataFolder +
                        // SerialNumber + -Elga.cat.
                        ClassKeyManager.PGPSetExportPublic(pathPublic);

                        // This also refreshes DeviceIds, which the search window gets. With no
                        // devices an error is shown and nothing is exported.
                        if (HasAvailableDevices())
                        {
                            DeviceSearchWindow deviceSearch = new DeviceSearchWindow(mainWindow, DeviceIds);
                            Mouse.OverrideCursor = null;
                            if (deviceSearch.ShowDialog() == true)
                            {
                                List<ulong> query = new List<ulong>();

                                Mouse.OverrideCursor = Cursors.Wait;
                                if (deviceSearch.productCombo.SelectedItem != null)
                                {
                                    // Either toggle means a group export of the selected ids.
                                    // Otherwise the start and end serials from the dialog define a
                                    // range.
                                    bool generateIDGroup = deviceSearch.rangeToggle.IsChecked == true || deviceSearch.importToggle.IsChecked == true;
                                    if (generateIDGroup)
                                    {
                                        bool exportGroup = true;
                                        if (deviceSearch.importToggle.IsChecked == true)
                                        {
                                            // The first two digits of the first selected id
                                            // decide. 1700000123 gives 17 and is refused for group
                                            // export, while 1800000123 gives 18 and goes on.
                                            if (int.Parse(deviceSearch.selectedIds[0].ToString().Substring(0, 2)) <= 17)
                                            {
                                                Mouse.OverrideCursor = null;
                                                mainWindow.ShowLogMessage("Zařízení nelze exportovat skupinově");
                                                exportGroup = false;
                                            }
                                        }

                                        if (exportGroup)
                                        {
                                            // The notice shows how many keys were made against how
                                            // many ids were selected, for example 3 / 4. In this
                                            // branch the record gets no serial, name or comment
                                            // fields.
                                            query = ClassKeyManager.Export((KeyManager.EnumKey)((ComboBoxItem)deviceSearch.productCombo.SelectedItem).Tag, deviceSearch.selectedIds, mainWindow.DataFolder + SerialNumber + "-Elga.cat", deviceSearch.result.expiry);
                                            Mouse.OverrideCursor = null;
                                            mainWindow.NotifyExportResult(
                                                mainWindow.DataFolder + SerialNumber + "-Elga.cat",
                                                Properties.Resources.sVygenerovano + " " + query.Count +
                                                " / " + deviceSearch.selectedIds.Count
                                                );
                                        }
                                    }
                                    else
                                    {
                                        // The range export is the only path that fills the
                                        // record's product name, serial range and expiry comment,
                                        // which later appear in the log line.
                                        query = ClassKeyManager.Export((KeyManager.EnumKey)((ComboBoxItem)deviceSearch.productCombo.SelectedItem).Tag, (ulong)deviceSearch.result.startSerial, (ulong)deviceSearch.result.endSerial, mainWindow.DataFolder + SerialNumber + "-Elga.cat", deviceSearch.result.expiry);

                                        record.FriendlyName = ((ComboBoxItem)deviceSearch.productCombo.SelectedItem).Content.ToString();
                                        record.FirstSerial = deviceSearch.result.startSerial.ToString();
                                        record.LastSerial = deviceSearch.result.endSerial.ToString();
                                        record.Comment = deviceSearch.result.expiry.ToString();

                                        Mouse.OverrideCursor = null;
                                        mainWindow.NotifyExportResult(mainWindow.DataFolder + SerialNumber + "-Elga.cat", Properties.Resources.sVygenerovano + " " + query.Count);

                                        if (HaspInfo.jeTovarniKlic) mainWindow.ShowLogMessage("Importujte vygenerovaný klíč do klíčů ELGA");

                                        record.FileName = SerialNumber + "-Elga.cat";
                                    }
                                }
                            }
                        }
                        // Clears the wait cursor on every way out of the export branch, including
                        // a cancelled device dialog.
                        Mouse.OverrideCursor = null;
                    }
                }
                // The log line is written for these three buttons whenever storage was ready,
                // including after a cancelled file dialog. In that case the record has only Kind
                // set.
                if (sender == CreateButton || sender == ImportButton || sender == ExportPublicButton) ExportKeyRecord(record);

                if (sender == ListButton)
                {
                    // Refreshes DeviceIds and opens the list only when the storage has devices;
                    // otherwise HasAvailableDevices has already shown the error.
                    if (HasAvailableDevices())
                    {
                        DeviceKeysWindow deviceList = new DeviceKeysWindow(DeviceIds, mainWindow); deviceList.ShowDialog();
                    }
                }
            }
        }
        internal void SaveStorageSettings()
        {
            // The stored PGP password is cleared first, so a password entered for the previous
            // storage is not used with the new one.
            mainWindow.ClearPgpPassword();

            // May replace an empty or missing file path with the fallback file before the stored
            // paths are read below.
            ValidateStoragePath();

            if (IsManagedKey())
            {
                // The storage paths are read from row 0 of ArchiveTable2, not from the text boxes,
                // so a path reaches ClassKeyManager only after StoreSourceSettings has written it.
                // Index 0 sets no storage.
                switch (SecondarySourceBox.SelectedIndex)
                {
                    case 0: break;
                    case 1:
                        ClassKeyManager.SetStorage("KeyELGA", mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283760)));
                        ClassKeyManager.SetSafer(mainWindow.DataFolder + ResourceStrings.jj(-103284561));
                        break;
                    case 2: ClassKeyManager.SetStorage("KeyELGA_ENC", mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283933))); break;
                    case 3: ClassKeyManager.SetStorage("KeyELGA_GENERATE", mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283914))); break;
                }

                if (SecondarySourceBox.SelectedIndex != 0)
                {
                    // For a non-zero secondary source, an empty path switches to the built-in key
                    // and sets DefaultKeyActive. A path clears the flag. The primary branch below
                    // does not change the flag.
                    if (SecondaryPathBox.Text == String.Empty) { ClassKeyManager.PGPSetElgasKey(); mainWindow.DefaultKeyActive = true; } else { mainWindow.DefaultKeyActive = false; };
                }
            }
            else
            {
                switch (PrimarySourceBox.SelectedIndex)
                {
                    case 1:
                        ClassKeyManager.SetStorage("KeyELGA", mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283817)));
                        ClassKeyManager.SetSafer(mainWindow.DataFolder + ResourceStrings.jj(-103284561));
                        break;
                    case 2: ClassKeyManager.SetStorage("KeyELGA_ENC", mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283738))); break;
                    case 3: ClassKeyManager.SetStorage("KeyELGA_GENERATE", mainWindow.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103283763))); break;
                }
            }
            RefreshLayout();
        }
        private void OnPathTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing in a focused box is handled. The path is stored in path mode and the
            // layout refreshed, but ClassKeyManager gets the new path only at the next
            // SaveStorageSettings.
            if (((TextBox)sender).IsFocused)
            {
                StoreSourceSettings(sender);
                RefreshLayout();
            }
        }
        /// <summary>
        /// With the default key active, Ok passes and CannotOpen fails at once. Any other state
        /// falls through to the general check, which asks for the storage health again.
        /// </summary>
        internal bool CheckStorageReady()
        {
            if (mainWindow.DefaultKeyActive)
            {
                switch (ClassKeyManager.GetHealthStorage())
                {
                    case EnumStorageHealth.Ok: return true;
                    case EnumStorageHealth.CannotOpen:
                        mainWindow.ShowErrorMessage(Properties.Resources.sChyba + " " + Properties.Resources.sStorage);
                        return false;
                }
            }
            string message = String.Empty;
            switch (ClassKeyManager.GetHealthStorage())
            {
                case EnumStorageHealth.Ok: return true;
                case EnumStorageHealth.EncPassword: return PromptPassword(Properties.Resources.sZadejteHeslo + " " + Properties.Resources.sStorage);
                // For CannotDec, Create with the key file already in the data folder passes
                // without a password. Otherwise the prompt text depends on the active button. For
                // any other button, such as List, the text stays empty.
                case EnumStorageHealth.CannotDec:
                    // Create with an existing key store in the data folder proceeds without a
                    // password; other buttons get a prompt text matching their action.
                    if (ActiveSender == CreateButton)
                    {
                        if (File.Exists(mainWindow.DataFolder + ResourceStrings.jj(-103284561)))
                        {
                            ClassKeyManager.GetHealthStorage();
                            return true;
                        }
                        else
                        {
                            message = Properties.Resources.sNove + " " + Properties.Resources.sKeys_Import;
                        }
                    }
                    if (ActiveSender == ImportButton) message = Properties.Resources.sExistujici + " " + Properties.Resources.sKeys_Ask;
                    if (ActiveSender == ExportPublicButton) message = Properties.Resources.sNove + " " + Properties.Resources.sKeys_Import;
                    return PromptPassword(message);
                case EnumStorageHealth.CannotOpen:
                    // CannotOpen clears the stored password and shows the error. Every state not
                    // handled reaches the return false below.
                    mainWindow.ClearPgpPassword();
                    mainWindow.ShowErrorMessage(Properties.Resources.sChyba + " " + Properties.Resources.sStorage); break;
                default: break;
            }
            return false;
        }
        /// <summary>
        /// Returns false if the dialog is cancelled. Otherwise it sets the password and checks the
        /// storage again. Ok and CannotDec are accepted. EncPassword and CannotOpen clear the
        /// password and report a wrong password. Any other state returns false and keeps the
        /// password.
        /// </summary>
        internal bool PromptPassword(string message)
        {
            LoginDialog v = new LoginDialog(mainWindow, true, message, false, true); v.ShowDialog();
            if (v.DialogResult == true)
            {
                mainWindow.SetPgpPassword(v.txPassword.Password);
                switch (ClassKeyManager.GetHealthStorage())
                {
                    case EnumStorageHealth.Ok:
                        return true;
                    case EnumStorageHealth.EncPassword:
                    case EnumStorageHealth.CannotOpen:
                        mainWindow.ClearPgpPassword();
                        mainWindow.ShowErrorMessage(Properties.Resources.sSpatneHeslo + " " + Properties.Resources.sStorage);
                        break;
                    case EnumStorageHealth.CannotDec:
                        return true;
                }
            }
            return false;
        }
        internal bool HasAvailableDevices()
        {
            // Uses the same serial range as the Import call. An empty list clears the wait cursor
            // before the error, so the message is not shown under a busy cursor.
            DeviceIds = ClassKeyManager.ListAllDeviceAvailable(1500000000, 9999999999);
            if (DeviceIds.Count != 0)
            {
                return true;
            }
            else
            {
                Mouse.OverrideCursor = null;
                mainWindow.ShowErrorMessage(Properties.Resources.sZadnaZarizeniVeStorage);
                return false;
            }
        }
        internal void SaveDeviceKeys(SYSTEMDATAKONST CONSTS, DataTable table)
        {
            // Runs only when the JeProdejce feature is enabled. Without it, keys written to the
            // device are not stored locally.
            if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.JeProdejce))
            {
                byte[][] Key07 = null;
                string[] OldKeys = null;
                // Existing keys are loaded by the device serial (VyrobniCisloPristroje), then
                // checked against the board serial by ValidatePayload. A null Key07 after this
                // means nothing is saved.
                ClassKeyManager.Load(EnumKey.Elga, CONSTS.VyrobniCisloPristroje, ref Key07, ref OldKeys); mainWindow.ValidatePayload(Key07, OldKeys, CONSTS.VyrobniCisloDesky);
                if (Key07 != null)
                {
                    foreach (DataRow numKey in table.Rows)
                    {
                        // Kod is used as the index as it stands, so code 3 writes Key07[3]. Key07
                        // must be longer than the highest code in the table.
                        byte Kod = (byte)numKey.Field<int>(ResourceStrings.jj(-103266588));
                        string HEX = numKey.Field<string>(ResourceStrings.jj(-103284064));
                        // A null hex cell leaves that slot unchanged. An empty string writes 16
                        // zero bytes through HexToBytes.
                        if (HEX != null) Key07[Kod] = HexToBytes(HEX);
                    }
                    ClassKeyManager.Save(KeyManager.EnumKey.Elga, CONSTS.VyrobniCisloDesky, CONSTS.VyrobniCisloPristroje, ref Key07, ref OldKeys);
                }
            }
        }
        /// <summary>
        /// Always returns 16 bytes. Empty input gives all zeros. Any other input must have at least
        /// 32 characters, read in pairs: characters 0 and 1 give byte 0, and 30 and 31 give byte
        /// 15. Extra characters are ignored, and fewer than 32 throw IndexOutOfRangeException.
        /// </summary>
        internal byte[] HexToBytes(string hexText)
        {
            byte[] hex = new byte[16];
            if (hexText != string.Empty)
            {
                for (int i = 0; i < hex.Length; i++)
                {
                    hex[i] = ElgasConvert.HexToByte(hexText[i * 2], hexText[i * 2 + 1]);
                }
            }
            return hex;
        }
        internal void ExportKeyRecord(ViewModes.KeyRecord record)
        {
            try
            {
                // Column names of the log line, in output order. The values follow the code, not
                // the names: Rights gets the short export date and DateExport gets BaseTitle.
                string[] hex = { "Authorisation", "Rights", "SerialReader", "SerialCertificate", "FriendlyName", "Owner", "DateExport", "Comment" };
                DataTable DT = new DataTable();
                DT.Clear();
                DT.Columns.Add(hex[0]);
                DT.Columns.Add(hex[1]);
                DT.Columns.Add(hex[2]);
                DT.Columns.Add(hex[3]);
                DT.Columns.Add(hex[4]);
                DT.Columns.Add(hex[5]);
                DT.Columns.Add(hex[6]);
                DT.Columns.Add(hex[7]);

                DataRow newRow = DT.NewRow();
                newRow[hex[0]] = record.Kind; newRow[hex[1]] = mainWindow.FormatDateShort(System.DateTime.Now); newRow[hex[2]] = record.FileName;
                newRow[hex[3]] = record.FirstSerial + "-" + record.LastSerial; newRow[hex[4]] = record.FriendlyName;
                // If no key owner is set, a fixed placeholder text is written in its place.
                newRow[hex[5]] = AHoHASP.HASP.HaspInfo.MajitelKlice == System.String.Empty ? "Neuvedeno (AHoHSP.HASP.HaspInfo.MajitelKlice)" : AHoHASP.HASP.HaspInfo.MajitelKlice;
                newRow[hex[6]] = mainWindow.BaseTitle; newRow[hex[7]] = record.Comment;
                DT.Rows.Add(newRow);

                string filename = mainWindow.ArchiveFolder + "TempOLD/KeysLog.txt";
                // A new log file gets the header line. A log last written before a fixed cutoff is
                // overwritten and gets a new header. A missing file also takes that branch,
                // because GetLastWriteTime returns a minimum placeholder time for a missing file.
                bool writeHeader = !File.Exists(filename);
                bool append = true;
                if (File.GetLastWriteTime(filename) < new System.DateTime(2020, 6, 1)) { append = false; writeHeader = true; }
                // A missing folder or a locked file makes this throw. The catch shows the message,
                // and no line is written.
                using (StreamWriter file = new StreamWriter(filename, append))
                {
                    foreach (DataRow C2 in DT.Rows)
                    {
                        if (writeHeader) file.WriteLine(System.String.Format("{0};{1};{2};{3};{4};{5};{6};{7}", hex[0], hex[1], hex[2], hex[3], hex[4], hex[5], hex[6], hex[7]));
                        // DT holds exactly one row, so both loops run once and each call writes
                        // one data line, plus the header when it is needed.
                        foreach (DataRow C1 in DT.Rows) { file.WriteLine(System.String.Format("{0};{1};{2};{3};{4};{5};{6};{7}", C2[0], C2[1], C2[2], C2[3], C2[4], C2[5], C2[6], C2[7])); }
                    }
                }

            }
            catch (Exception err)
            {
                mainWindow.ShowErrorMessage(err.Message);
            }
        }
        internal void ValidateStoragePath()
        {
            TextBox pathBox; ComboBox sourceBox;
            // Checks the row that RefreshLayout uses: secondary for a factory or partner key,
            // otherwise primary.
            if (IsManagedKey()) { pathBox = SecondaryPathBox; sourceBox = SecondarySourceBox; } else { pathBox = PrimaryPathBox; sourceBox = PrimarySourceBox; }
            if (sourceBox.SelectedIndex == 1)
            {
                // Applies only to a file source. An empty or missing path is replaced by
                // DataFolder + _TEMP//Kyes.xml, which is stored and shown. ApplyPrimarySource
                // treats that path as usable.
                if (pathBox.Text == System.String.Empty || !File.Exists(pathBox.Text))
                {
                    SetPathText(pathBox, mainWindow.DataFolder + "_TEMP//Kyes.xml");
                    StoreSourceSettings(null); RefreshLayout();
                }
            }
        }
        /// <summary>
        /// ConfirmCheck decides whether UpdateSourceRow shows Import or Browse, so the layout is
        /// rebuilt on every change.
        /// </summary>
        private void OnConfirmChanged(object sender, RoutedEventArgs e) { RefreshLayout(); }
        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            LoadKeyData();
            // dataLoaded is set before the refresh so that UpdatePanels shows the grid and its
            // buttons for the new table.
            dataLoaded = true; RefreshLayout();
            mainWindow.ShowLogMessage(Properties.Resources.sPrikazProveden);
        }
        internal void ExtractCertificate()
        {
            string nazev = String.Empty;
            string[] Cert = ClassKeyManager.PGPListOfCert();

            if (Cert.Length != 0)
            {
                // Takes the first certificate whose name does not contain "-Core". An empty list
                // makes the method do nothing.
                for (int i = 0; i < Cert.Length; i++) if (!Cert[i].Contains("-Core")) { nazev = Cert[i]; break; }
                ClassKeyManager.PGPExtractToFile(mainWindow.DataFolder + nazev);
            }
        }

        private void OnReloadClick(object sender, RoutedEventArgs e) { ReloadKeyData(); }
        internal void UpdateKeyTypeLabel()
        {
            ListButton.Visibility = Visibility.Visible;
            // A factory key labels the row sTovarni and keeps List visible. A partner key without
            // a factory key labels it sPartner and hides List. With neither flag set, the label
            // keeps its earlier content.
            if (HaspInfo.jeTovarniKlic) SecondaryLabel.Content = Properties.Resources.sTovarni;
            if (HaspInfo.jePartnerKlic && !HaspInfo.jeTovarniKlic) { SecondaryLabel.Content = Properties.Resources.sPartner; ListButton.Visibility = Visibility.Collapsed; }
        }
        internal bool IsManagedKey()
        {
            // True for a factory or a partner key. RefreshLayout, SaveStorageSettings and
            // ValidateStoragePath all use this to choose the secondary row.
            if (HaspInfo.jeTovarniKlic || HaspInfo.jePartnerKlic) return true; else return false;
        }
        private void OnFillClick(object sender, RoutedEventArgs e)
        {
            // The table is rebuilt from BuildNumberTable before names are filled in, so edits made
            // earlier in the grid are dropped. dataLoaded is left unchanged.
            keyTable = mainWindow.BuildNumberTable();
            if (sender == FillNamesButton)
            {
                SetRowName(keyTable, 1, "DWX3_PreferTrafoResistance_Kohm");
                SetRowName(keyTable, 2, "DWX3_ReportUpperTemperature_K");
                SetRowName(keyTable, 3, "Meter_MaxTemperatureGatherTime_minutes");
                SetRowName(keyTable, 4, "Meter_MaxWheelIncrement_minutes");
                SetRowName(keyTable, 5, "Meter_MaxTemperatureDifference_degC");
                SetRowName(keyTable, 6, "RadioUDP_Escape2");
                SetRowName(keyTable, 7, "MechanicalMeter_CorrectionCoeficient");
            }
            if (sender == ClearNamesButton)
            {
                SetRowName(keyTable, 1, "-");
                SetRowName(keyTable, 2, "-");
                SetRowName(keyTable, 3, "-");
                SetRowName(keyTable, 4, "-");
                SetRowName(keyTable, 5, "-");
                SetRowName(keyTable, 6, "-");
                SetRowName(keyTable, 7, "-");
            }
            if (sender == FillLabelsButton)
            {
                SetRowName(keyTable, 1, "Meter_StartMeasuringTemperature_degC");
                SetRowName(keyTable, 2, "Meter_EndMeasuringTemperature_degC");
                SetRowName(keyTable, 3, "Meter_HighTemperatureReleaseAlarm_degC");
                SetRowName(keyTable, 4, "Meter_MinimumSpeed_Mps");
                SetRowName(keyTable, 5, "Meter_MaximumSpeed_Mps");
                SetRowName(keyTable, 6, "Meter_MaximumFlow_Cubicmeterphour");
                SetRowName(keyTable, 7, "Meter_MinimumFixPosition_Cubicmeterphour");
            }
            KeyGrid.ItemsSource = new DataView(keyTable);
        }
        /// <summary>
        /// Finds the row by a Select filter on the code column, such as "&lt;code column&gt; = 3",
        /// and writes the name into the second column of the first match. If no row has that code,
        /// row[0] throws, so the table must hold codes 1 to 7 for OnFillClick.
        /// </summary>
        internal void SetRowName(DataTable table, int Kod, string name) { DataRow[] row = table.Select(System.String.Format("{0} = {1}", ResourceStrings.jj(-103266588), Kod)); row[0][ResourceStrings.jj(-103284064)] = name; }

        private void OnGridDoubleClick(object sender, MouseButtonEventArgs e)
        {
            bool Switch = true;
            if (KeyGrid.SelectedItem != null)
            {
                // The row is taken from the selected row view, so a sorted view still edits the
                // row that was clicked.
                DataRow Br = ((DataRowView)KeyGrid.SelectedItem).Row;
                // The int code is cast to ushort for KeyEntryWindow. Codes 1 to 7 keep their
                // value.
                ushort nvm = (ushort)Br.Field<int>(ResourceStrings.jj(-103266588));

                if (KeyGrid.SelectedItem != null)
                {
                    KeyEntryWindow window = new KeyEntryWindow(mainWindow, nvm);
                    // ShowDialog returns bool?. Only true writes the entered key; cancel or close
                    // leaves the row unchanged.
                    if (window.ShowDialog() == Switch)
                    {
                        Br.SetField<string>(ResourceStrings.jj(-103284064), window.Result.Key);
                        // A new DataView is bound so the grid shows the changed cell of keyTable.
                        KeyGrid.ItemsSource = new DataView(keyTable);
                    }
                }
            }
        }
    }
}
