/*
 * Lists the card serials handed in by the owner window, filters them by typed text, and reads one
 * card's keys and passwords through ClassKeyManager when a serial is picked or a valid one is
 * entered. ShowKeys is the central step: it stores the loaded key set, password set and serial in
 * fields that the write and single-card export handlers reuse later, so those handlers act on
 * whichever card was shown last. The owner's license check and the HaspInfo flags decide which
 * buttons appear and whether raw values are shown. All owner-side work (validation, messages,
 * clipboard, commands, archive paths) goes through the MainWindow passed to the constructor.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static AHoHASP.HASP;
using KeyManager;
using System.Security.AccessControl;

namespace App
{
    public sealed partial class KeyManagerDialog : Window
    {
        /// <summary>
        /// Owner window, set once in the constructor and used by nearly every handler for
        /// validation, license checks, messages and file paths.
        /// </summary>
        private MainWindow       mainWindow;
        /// <summary>
        /// Key and password sets and the serial of the last card ShowKeys read. They stay null (and
        /// the serial stays 0) until a card has been shown. WriteKeysAsync and
        /// OnExportSelectedClick read them, so they always refer to the most recently displayed
        /// card.
        /// </summary>
        private CryptKeysFabric                             cryptKeys;
        private PasswordsFabric                             passwords;
        private ulong                                       cardSerial;

        public KeyManagerDialog(System.Collections.Generic.List<ulong> serials, MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Each serial becomes an DisplayItem whose Name is its decimal text. FilterItem and the
            // selection handlers later match on and parse back this text.
            for (int i = 0; i < serials.Count; i++)
            {
                ulong ulSnCard = serials[i];
                DisplayItem item = new DisplayItem { Name = ulSnCard.ToString() };
                KeyList.Items.Add(item);
            }
            CountText.Text += StringTable.Get(-434671531) + serials.Count.ToString();

            // Load stays disabled until OnSearchTextChanged sees a valid 10-character entry.
            LoadButton.IsEnabled = false;
            PrintButton.Visibility = Visibility.Hidden;
            StatusText.Visibility = Visibility.Hidden;

            // Only with this license feature does the grid get the larger font, a wider value
            // column and the Copy button. FormatKey and FormatPassword make the same check before
            // they show raw values.
            if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Security | DisplayMode.FeatureFlag.Administrace))
            {
                DetailList.FontFamily = new FontFamily(StringTable.Get(-434676132));
                DetailList.FontSize = 18;
                ValueColumn.Width = 340;

                PrintButton.Visibility = Visibility.Visible;
                PrintButton.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434676145));
            }
            if (HaspInfo.jeTovarniKlic == true)
            {
                TitleLabel.Content += StringTable.Get(-434676058);
            }
            ExportButton.Content = CommonCore.Properties.Resources.sExport + StringTable.Get(-434675903);
            // Write and the export-by-serial controls start hidden. They are revealed only by the
            // HaspInfo flags checked below, each flag independently.
            ResetButton.Visibility = Visibility.Hidden;
            ExportSelectedButton.Visibility = Visibility.Hidden;
            FilterBox.Visibility = Visibility.Hidden;
            ExportFilteredButton.Visibility = Visibility.Hidden;
            if (HaspInfo.jeTovarniKlic == true)
            {
                ResetButton.Visibility = Visibility.Visible;
                ResetButton.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434675854));
            }
            if (HaspInfo.Je_VYVOJ_SW == true)
            {
                ExportSelectedButton.Visibility = Visibility.Visible;
                ExportSelectedButton.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434675825));
                FilterBox.Visibility = Visibility.Visible;
                FilterBox.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434683700));
                ExportFilteredButton.Visibility = Visibility.Visible;
                ExportFilteredButton.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434683700));

            }
            ExportButton.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sExportListVC);
        }

        public void HandleNoOp(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void    OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
        #region Filtr_udalosti
        /// <summary>
        /// An empty search box passes every item. Otherwise an item passes when its Name contains
        /// the search text, ignoring case. For example, "12" matches "4012345678". The cast assumes
        /// every list entry is an DisplayItem, as the constructor adds.
        /// </summary>
        private bool   FilterItem(object item)
        {
            return string.IsNullOrEmpty(SearchBox.Text) || (item as DisplayItem).Name.IndexOf(SearchBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
        }
        /// <summary>
        /// FilterBox is wired to this handler too, but the handler reads only SearchBox, so typing
        /// in either box re-applies the SearchBox state.
        /// </summary>
        private void    OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // Load is enabled only when the owner's validation reports no error and the text is
            // exactly 10 characters long. A shorter valid prefix still filters the list but cannot
            // be loaded.
            if (!mainWindow.ValidateTextBox(SearchBox, DisplayMode.FieldIndex.SN_2_297_Hex).HasError && SearchBox.Text.Length == 10)
            {
                LoadButton.IsEnabled = true;
            }
            else
            {
                LoadButton.IsEnabled = false;

            }
            CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(KeyList.Items);
            view.Filter = FilterItem;
            CollectionViewSource.GetDefaultView(KeyList.Items).Refresh();

        }
        #endregion

        #region SD_KEY_Informace_about_KeyState
        /// <summary>
        /// Reads one card and rebuilds the detail grid, main entries first, then keys, then
        /// passwords. It also replaces the stored key set, password set and serial, so it must run
        /// before Write or Export can act on a card.
        /// </summary>
        private void     ShowKeys(uint serial)
        {
            DetailList.Items.Clear();
            string validity = String.Empty;
            byte[][] cryptKeyData = null;
            string[] passwordData = null;
            DateTime expiry = new DateTime();
            validity = String.Empty;
            // Ověřit že se karta čte.
            Mouse.OverrideCursor = Cursors.Wait;
            // Load fills the two arrays and the expiry date through its ref arguments. A null
            // array means that part was not returned and its rows are skipped below.
            ClassKeyManager.Load(EnumKey.SD_CARD, serial, ref cryptKeyData, ref passwordData, ref expiry);
            mainWindow.CheckPayload(cryptKeyData, passwordData, serial);

            // The sets are built and stored even when the arrays came back null, so after any
            // completed load the null check in WriteKeysAsync passes.
            cryptKeys = new CryptKeysFabric(cryptKeyData);
            passwords = new PasswordsFabric(passwordData);
            cardSerial = serial;
            validity = mainWindow.FormatTime(expiry);
            // An expiry equal to DateTime.MaxValue is shown as the sBezOmezeni text instead of a
            // date. The check compares formatted strings, not the dates themselves.
            if (validity == mainWindow.FormatTime(DateTime.MaxValue))
                validity = CommonCore.Properties.Resources.sBezOmezeni;

            // Všechny platné klíčee a Hesla následující
            if (cryptKeyData != null)
            {
                // Kontrola tovarniho klice na SD
                if ( mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Administrace | DisplayMode.FeatureFlag.Security))
                {
                    KeyRow row = new KeyRow();
                    row.Name = CommonCore.Properties.Resources.sKlic + StringTable.Get(-434683441);
                    row.Kind = GetSlotName(0, true);
                    row.Value = FormatKey(cryptKeys.CryptKeysMain);
                    row.Validity = validity;
                    DetailList.Items.Add(row);
                }
                // Key rows are numbered from 1, and their slot name uses index i + 1. For example,
                // i = 0 gives row number 1 and slot s1_Tovavarni, while i = 7 gives slot index 8,
                // for which GetSlotName returns an empty string.
                for (int i = 0; i < cryptKeys.Length; i++)
                {
                    KeyRow row = new KeyRow();
                    row.Name = CommonCore.Properties.Resources.sKlic + StringTable.Get(-434671531) + (i + 1).ToString();
                    row.Kind = GetSlotName(i + 1, true);
                    row.Value = FormatKey(cryptKeys[i]);

                    row.Validity = validity;
                    DetailList.Items.Add(row);
                }
            }
            if (passwordData != null)
            {
                if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Administrace | DisplayMode.FeatureFlag.Security))
                {
                    KeyRow row = new KeyRow();
                    row.Name = CommonCore.Properties.Resources.sHeslo + StringTable.Get(-434683441);
                    row.Kind = GetSlotName(0, false);
                    row.Value = FormatPassword(passwords.PasswordMain);
                    row.Validity = validity;
                    DetailList.Items.Add(row);
                }
                // Password rows are labelled from 801 upward, but their slot index starts at 1.
                // For example, i = 0 gives label 801 and slot index 1 (sHeslaAdmin), and i = 10
                // gives label 811 and slot index 11 (sHeslaServis).
                for (int i = 0; i < passwords.Length; i++)
                {
                    KeyRow row = new KeyRow();
                    row.Name = CommonCore.Properties.Resources.sHeslo + StringTable.Get(-434671531) + (801 + i).ToString();
                    row.Kind = GetSlotName(i + 1, false);
                    row.Value = FormatPassword(passwords[i]);
                    row.Validity = validity;
                    DetailList.Items.Add(row);
                }
            }
            // A placeholder row is added only when neither keys nor passwords came back and the
            // formatted validity is non-empty. isEmpty then selects the short status message
            // below.
            bool isEmpty = false;
            // pokud byla prazdna karta, pak vypsat jen napis
            if (cryptKeyData == null && passwordData == null && validity != string.Empty)
            {
                var emptyRow = new KeyRow();
                emptyRow.Name = StringTable.Get(-434671830);
                emptyRow.Kind = StringTable.Get(-434671830);
                emptyRow.Value = StringTable.Get(-434671830);
                emptyRow.Validity = CommonCore.Properties.Resources.sVyprselo;
                DetailList.Items.Add(emptyRow);
                isEmpty = true;
            }
            if (HaspInfo.jeTovarniKlic == true)
            {
                StatusText.Visibility = Visibility.Visible;
                if (isEmpty)
                {
                    StatusText.Inlines.Clear();
                    StatusText.Inlines.Add(new Run(StringTable.Get(-434683452)) { Foreground = Brushes.Black });

                }
                else if (HaspInfo.jeTovarniKlic == true)
                {
                    // DeviceInfo is split on commas, and the first and third fields are taken as
                    // the two serials to compare against. The reply must therefore hold at least
                    // three fields. The loaded serial is compared as decimal text, and whichever
                    // field matches decides the order in which both serials are shown in green. If
                    // neither matches, only the heading run remains.
                    string[] info = ClassKeyManager.DeviceInfo(EnumKey.SD_CARD, serial).Split(',');
                    string firstSerial = info[0];
                    string secondSerial = info[2];
                    StatusText.Inlines.Clear();
                    StatusText.Inlines.Add(new Run(StringTable.Get(-434683421)) { Foreground = Brushes.Black });
                    if (serial.ToString() == secondSerial)
                    {
                        StatusText.Inlines.Add( new Run(StringTable.Get(-434683504)) { Foreground = Brushes.Black });
                        StatusText.Inlines.Add(new Run(secondSerial) { Foreground = Brushes.Green });
                        StatusText.Inlines.Add( new Run(StringTable.Get(-434683457)) { Foreground = Brushes.Black });
                        StatusText.Inlines.Add(new Run( firstSerial ) { Foreground = Brushes.Green });

                    }
                    if (serial.ToString() == firstSerial)
                    {
                        StatusText.Inlines.Add(new Run(StringTable.Get(-434683474)) { Foreground = Brushes.Black });
                        StatusText.Inlines.Add( new Run( firstSerial ) { Foreground = Brushes.Green });
                        StatusText.Inlines.Add(new Run(StringTable.Get(-434683304)) { Foreground = Brushes.Black });
                        StatusText.Inlines.Add(new Run(secondSerial) { Foreground = Brushes.Green });
                    }
                }
            }
            // Restores the normal cursor that was replaced by the wait cursor before the card
            // read.
            Mouse.OverrideCursor = null;

        }
        private void     OnLoadClick(object sender, RoutedEventArgs e)
        {
            // The sender check lets OnSearchKeyDown trigger a load by passing LoadButton itself as
            // the sender.
            if (sender == LoadButton)
            {    
                ShowKeys(Convert.ToUInt32(mainWindow.ValidateTextBox(SearchBox, DisplayMode.FieldIndex.SN_2_297_Hex).Value));
            }

        }
        /// <summary>
        /// Acts only when Load is enabled, meaning the search text passed validation, and Return is
        /// pressed. It loads the card first. Then, with the license feature, it selects the
        /// matching list entry, which raises OnKeyListSelectionChanged and shows that card again.
        /// </summary>
        private void     OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (LoadButton.IsEnabled)
                if (Keyboard.IsKeyDown(Key.Return))
                {
                    OnLoadClick(LoadButton, null);
                    if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Administrace | DisplayMode.FeatureFlag.Security))
                    {
                        for (int i = 0; i < KeyList.Items.Count; i++)
                        {
                            if (Convert.ToUInt32((KeyList.Items[i] as DisplayItem).Name) == Convert.ToUInt32(SearchBox.Text))
                            {
                                KeyList.SelectedItem = KeyList.Items[i];
                            }
                        }
                    }
                }
        }
        /// <summary>
        /// Builds one formatted entry per byte in a buffer sized for two characters per byte, then
        /// uppercases the whole result.
        /// </summary>
        public static string    ToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
                sb.AppendFormat(StringTable.Get(-434683323), b);
            return sb.ToString().ToUpper();
        }
        /// <summary>
        /// A value equal to the StringTable sentinel becomes sNedostupne. Any other value is shown
        /// raw only with the license feature and as the sOK text otherwise, so without the feature
        /// the grid never holds real keys.
        /// </summary>
        internal string  FormatKey(string key)
        {
            if (key == StringTable.Get(-434683274))
            {
                return CommonCore.Properties.Resources.sNedostupne;
            }
            else
            {
                if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Administrace | DisplayMode.FeatureFlag.Security))
                {
                    return key;
                }
                else
                {
                    return CommonCore.Properties.Resources.sOK;
                }
            }
        }
        /// <summary>
        /// Works like FormatKey, except that an empty password is also treated as unavailable.
        /// </summary>
        internal string  FormatPassword(string password)
        {
            if (password == string.Empty || password == StringTable.Get(-434683383))
            {
                return CommonCore.Properties.Resources.sNedostupne;
            }
            else
            {
                if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Administrace | DisplayMode.FeatureFlag.Security))
                {
                    return password;
                }
                else
                {
                    return CommonCore.Properties.Resources.sOK;
                }
            }
        }
      /// <summary>
      /// For keys, indices 0 through 7 map to fixed names, and anything else falls through to an
      /// empty string. For passwords, index 0 is the main entry and the rest form groups of ten:
      /// 1–10, 11–20, 21–30, 31–40 and 41 upward. For example, index 25 gives sHeslaUziv1. A
      /// negative password index returns an empty string.
      /// </summary>
      internal string  GetSlotName(int index, bool isKey)
        {
            if (isKey)
            {
                switch (index)
                {
                    case 0: return StringTable.Get(-434683334);
                    case 1: return CommonCore.Properties.Resources.s1_Tovavarni;
                    case 2: return CommonCore.Properties.Resources.s1_Docasny;
                    case 3: return CommonCore.Properties.Resources.s1_Admin;
                    case 4: return CommonCore.Properties.Resources.s1_Servis;
                    case 5: return CommonCore.Properties.Resources.s1_Uziv1;
                    case 6: return CommonCore.Properties.Resources.s1_Uziv2;
                    case 7: return CommonCore.Properties.Resources.s1_Uziv3;
                }
            }
            else
            {
                if (index == 0)
                    return StringTable.Get(-434683350);
                else if (index > 0 && index < 11)
                    return CommonCore.Properties.Resources.sHeslaAdmin;
                else if (index > 10 && index < 21)
                    return CommonCore.Properties.Resources.sHeslaServis;
                else if (index > 20 && index < 31)
                    return CommonCore.Properties.Resources.sHeslaUziv1;
                else if (index > 30 && index < 41)
                    return CommonCore.Properties.Resources.sHeslaUziv2;
                else if (index > 40)
                    return CommonCore.Properties.Resources.sHeslaUziv3;
            }

            return string.Empty;

        }
        private void OnKeyListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem can be null when the selection is cleared, and loading is skipped then.
            if (KeyList.SelectedItem != null)
                ShowKeys(Convert.ToUInt32((KeyList.SelectedItem as DisplayItem).Name));
        }
        private void OnPrintClick(object sender, RoutedEventArgs e)
        {
            // Repeats the license check so the copy cannot run without the feature. With it, the
            // Value column already holds raw values.
            if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Administrace | DisplayMode.FeatureFlag.Security))
            {
                string text = string.Empty;
                if (DetailList.Items.Count > 0)
                {
                    // Each grid row is formatted from its Name, Kind and Value and followed by the
                    // StringTable separator.
                    for (int i = 0; i < DetailList.Items.Count; i++)
                        text += string.Format(StringTable.Get(-434683355), (DetailList.Items[i] as KeyRow).Name, (DetailList.Items[i] as KeyRow).Kind, (DetailList.Items[i] as KeyRow).Value) + StringTable.Get(-434670351);

                    // A clipboard failure is caught and only written to the console, so the dialog
                    // keeps running.
                    try { mainWindow.CopyToClipboard(text); }
                    catch { Console.WriteLine(StringTable.Get(-434683199)); }
                }
                else
                {
                    mainWindow.ShowMessage(StringTable.Get(-434683248));
                }
            }
        }
        /// <summary>
        /// Writes every entry currently in KeyList.Items, one per line, to a fixed file name in the
        /// owner's archive folder. File.WriteAllText replaces any existing file with that name.
        /// </summary>
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            string          list = string.Empty;
            for (int i = 0; i < KeyList.Items.Count; i++)
                list += (KeyList.Items[i] as DisplayItem).Name + StringTable.Get(-434670351);

            string  path = mainWindow.ArchiveFolder + StringTable.Get(-434683229);
            System.IO.File.WriteAllText(path, list);
            mainWindow.ShowFileMessage(path, CommonCore.Properties.Resources.sPrikazProveden);
        }

        private void OnResetClick(object sender, RoutedEventArgs e)
        {
            WriteKeysAsync(sender);
        }
        /// <summary>
        /// This handler is async void, so every failure must be caught here. Any exception goes to
        /// the owner's communication error handler. Passwords are written before keys, each awaited
        /// in turn, so if the password write throws, the key write never runs. Both sets must
        /// already be loaded by ShowKeys.
        /// </summary>
        private async void WriteKeysAsync(object sender)
        {
            try
            {
                if (sender == ResetButton)
                {
                    if (passwords != null && cryptKeys != null)
                    {
                        await mainWindow.ExecuteCommandAsync(COMMAND.SD_CARD_WRITE_PASSWORDS, SUB_COMMAND.Normal, new object[] { passwords });
                        await mainWindow.ExecuteCommandAsync(COMMAND.SD_CARD_WRITE_CRYPT_KEYS, SUB_COMMAND.Normal, new object[] { cryptKeys });
                        mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    else
                        mainWindow.ShowMessage(StringTable.Get(-434676345));
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }
        /// <summary>
        /// Shared by both export buttons and told apart by sender. ExportSelectedButton exports
        /// only the last shown card, which is 0 if none has been shown yet. ExportFilteredButton
        /// exports the serials that the owner parses from FilterBox.
        /// </summary>
        private void     OnExportSelectedClick(object sender, RoutedEventArgs e)
        {
            List<ulong> serials = new List<ulong>();
            if (sender == ExportSelectedButton)
            {
                serials.Add(cardSerial);
            }
            if (sender == ExportFilteredButton)
            {
                serials = mainWindow.ParseIdList(FilterBox.Text);
            }
            if (serials.Count > 0)
            {
                string path = mainWindow.ArchiveFolder + StringTable.Get(-434683063);
                // The message reports the exported count against the requested count. For example,
                // 5 parsed serials with 3 exported shows 3 and 5 in that order.
                var exported = ClassKeyManager.Export(EnumKey.USB_DISK, serials, path);
                mainWindow.ShowFileMessage(path, StringTable.Get(-434683022) + exported.Count.ToString() + StringTable.Get(-434683131) + serials.Count.ToString());
            }
            else
            {
                mainWindow.ShowMessage(StringTable.Get(-434683075));
            }
        }
        #endregion
    }

}
