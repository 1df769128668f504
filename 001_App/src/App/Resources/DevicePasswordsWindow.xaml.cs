/*
 * Shows the stored passwords and notes for a chosen serial number and lets privileged users copy,
 * sync or export them. The constructor fills KeyList with serials and uses HaspInfo flags to
 * choose which buttons appear and whether values are shown in clear. Searching filters that list,
 * and selecting an entry or pressing Enter on a search calls LoadKey. LoadKey fetches password
 * bytes, note strings and a date from KeyManager, renders them into RecordList and keeps the raw
 * arrays and serial in fields. SyncPasswords and the export handler then read those fields, so
 * they act on whichever key was loaded last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core;
using System.Data;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;
using AHoHASP;

namespace App.Resources
{
    public sealed partial class DevicePasswordsWindow : Window
    {
        MainWindow mainWindow;
        /// <summary>
        /// Set once in the constructor; FormatKeyValue and FormatPassword return Label157 instead
        /// of the real value while this is false, and OnCopyClick and OnSearchKeyDown act only when
        /// it is true.
        /// </summary>
        bool showPasswords = false;
        /// <summary>
        /// Raw password arrays from the last LoadKey; index 0 is skipped when syncing. Null until a
        /// key is loaded, which makes SyncPasswords stop with a status message.
        /// </summary>
        byte[][] passwords = null;
        string[] notes = null;
        /// <summary>
        /// Serial of the last loaded key; stays 0 until LoadKey runs, so ExportSelectedButton
        /// exports serial 0 if nothing was loaded.
        /// </summary>
        ulong serialNumber = 0;
        

        public DevicePasswordsWindow(List<ulong> KeyIsN, MainWindow frmMainw)
        {
            InitializeComponent();
            this.mainWindow = frmMainw;
            this.mainWindow.ConfigureWindow(this);
            // Each serial becomes one KeyItem whose Name is its decimal text, which FilterKeys
            // searches and OnKeyListSelectionChanged parses back to a number.
            for (int i = 0; i < KeyIsN.Count; i++)
            {
                KeyItem itm = new KeyItem { Name = KeyIsN[i].ToString() };
                KeyList.Items.Add(itm);
            }
            CountBlock.Text += " počet: " + KeyIsN.Count.ToString();

            // LoadButton starts disabled; OnSearchTextChanged is the only place that enables it,
            // based on the search text.
            LoadButton.IsEnabled = false;

            CopyButton.Visibility = Visibility.Collapsed;
            DetailBlock.Visibility = Visibility.Collapsed;

            // Clear-text display, the fixed-width font and the copy button are enabled together
            // when either Je_VYVOJ_SW is set or RoleKlic equals 1489.
            if (HASP.HaspInfo.Je_VYVOJ_SW || (int)HASP.HaspInfo.RoleKlic == 1489)
            {
                showPasswords = true;
                RecordList.FontFamily = new FontFamily("Lucida Console");
                RecordList.FontSize = 18;
                ValueColumn.Width = 340;
                CopyButton.Visibility = Visibility.Visible;
                CopyButton.ToolTip = mainWindow.CreateMessagePanel("Kopírovat zobrazená hesla do schránky");
            }

            if (HASP.HaspInfo.jeTovarniKlic)
                HeaderLabel.Content += "";

            SaveButton.Content = Strings.Text158 + " služby";
            SaveButton.ToolTip = mainWindow.CreateMessagePanel(Strings.Message162());

            // All four sync and export controls start hidden; the two blocks below reveal
            // SyncButton for jeTovarniKlic and the three export controls for Je_VYVOJ_SW,
            // independently of each other.
            SyncButton.Visibility = Visibility.Collapsed;
            ExportSelectedButton.Visibility = Visibility.Collapsed;
            ImportBox.Visibility = Visibility.Collapsed;
            ExportImportedButton.Visibility = Visibility.Collapsed;


            if (HASP.HaspInfo.jeTovarniKlic)
            {
                SyncButton.Visibility = Visibility.Visible;
                SyncButton.ToolTip = mainWindow.CreateMessagePanel("Export zobrazených privátních klíčů");
            }

            if (HASP.HaspInfo.Je_VYVOJ_SW)
            {
                ExportSelectedButton.Visibility = Visibility.Visible;
                ExportSelectedButton.ToolTip = mainWindow.CreateMessagePanel("Export privátního klíče do souboru .txt");
                ImportBox.Visibility = Visibility.Visible;
                ImportBox.ToolTip = mainWindow.CreateMessagePanel("Export privátního klíče s daným NIS do souboru");
                ExportImportedButton.Visibility = Visibility.Visible;
                ExportImportedButton.ToolTip = mainWindow.CreateMessagePanel("Export privátního klíče s daným NIS do souboru");
            }
        }

        public void OnCommandExecuted(object k, ExecutedRoutedEventArgs q)
        {

        }

        private void OnCloseCommandExecuted(object k, ExecutedRoutedEventArgs q)
        {
            Close();
        }

        private void OnCloseClick(object k, RoutedEventArgs q)
        {
            // Setting DialogResult reports success to a caller that opened the window with
            // ShowDialog.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// An empty search shows every key; otherwise a key stays visible when its Name contains
        /// the text ignoring case, so "123" keeps "4512345678".
        /// </summary>
        private bool FilterKeys(object k)
        {
            return ((string.IsNullOrEmpty(SearchBox.Text))
                ? true
                : (((KeyItem)k).Name.IndexOf(this.SearchBox.Text, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        private void OnSearchTextChanged(object k, TextChangedEventArgs q)
        {
            if (!(this.mainWindow.ValidateInput(this.SearchBox, ConfigTables.ColumnType.SerialNumber).isSuccess) && this.SearchBox.Text.Length == 10)
            {
                LoadButton.IsEnabled = true;
            }
            else LoadButton.IsEnabled = false;

            // The filter is reassigned and the view refreshed on every keystroke so the list
            // tracks the current search text.
            CollectionView cvKlice = (CollectionView)CollectionViewSource.GetDefaultView(this.KeyList.Items);
            cvKlice.Filter = FilterKeys;
            CollectionViewSource.GetDefaultView(this.KeyList.Items).Refresh();
        }

        private void OnKeyListSelectionChanged(object k, SelectionChangedEventArgs q)
        {
            if (KeyList.SelectedItem != null)
            {
                // Name holds the decimal serial, so it converts back to the uint that LoadKey
                // expects; a null selection, as after filtering removes the item, loads nothing.
                LoadKey(Convert.ToUInt32(((KeyItem)KeyList.SelectedItem).Name));
            }
        }


        private void LoadKey(UInt32 k)
        {
            // Rows from the previous key are cleared first, so RecordList only ever shows one key.
            RecordList.Items.Clear();

            byte[][] Heslo = null;
            string[] Poznamka = null;
            DateTime dt = default(DateTime);

            string dtLastCalibration = String.Empty;

            // A wait cursor covers the KeyManager load and is reset at the end of this method.
            Mouse.OverrideCursor = Cursors.Wait;

            // Load fills the password bytes, note strings and date through ref; either array may
            // come back null.
            KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.ELGAS_C, k, ref Heslo, ref Poznamka, ref dt);

            // Kept for SyncPasswords and OnExportClick, which use the most recently loaded key.
            this.passwords = Heslo;
            this.notes = Poznamka;
            this.serialNumber = k;

            dtLastCalibration = mainWindow.FormatDate(dt);


            // A date that formats the same as DateTime.MaxValue is replaced by LoadText24 text
            // instead of being shown.
            if (dtLastCalibration == mainWindow.FormatDate(DateTime.MaxValue)) dtLastCalibration = AppResources.LoadText24();

            if (Heslo != null)
            {
                // Entry 0 is listed only when jeTovarniKlic is set; entries from 1 up are always
                // listed. Rows are labelled with their index, so Heslo[3] appears as
                // "LocalizedText158 3".
                for (int i = 0; i < Heslo.Length; i++)
                {
                    if (HASP.HaspInfo.jeTovarniKlic && i == 0)
                    {
                        KeyItem item = new KeyItem
                        {
                            Klic = Strings.LocalizedText158 + " " + i.ToString(),
                            Mark = GetKeyTypeName(i, true),
                            Heslo = FormatKeyValue(Heslo[i]),
                            dtKalibrace = dtLastCalibration
                        };
                        RecordList.Items.Add(item);
                    }

                    if (i > 0)
                    {
                        KeyItem item = new KeyItem
                        {
                            Klic = Strings.LocalizedText158 + " " + i.ToString(),
                            Mark = GetKeyTypeName(i, true),
                            Heslo = FormatKeyValue(Heslo[i]),
                            dtKalibrace = dtLastCalibration
                        };
                        RecordList.Items.Add(item);
                    }
                }
            }


            // Notes follow the same rule for entry 0, but later entries are labelled 800 + i, so
            // Poznamka[1] shows as 801. This matches the IDs SyncPasswords sends.
            if (Poznamka != null)
            {
                for (int i = 0; i < Poznamka.Length; i++)
                {
                    if (HASP.HaspInfo.jeTovarniKlic && i == 0)
                    {
                        KeyItem item = new KeyItem
                        {

                            Klic = Strings.LocalizedText77 + " " + i.ToString(),

                            Mark = GetKeyTypeName(i, false),
                            Heslo = FormatPassword(Poznamka[i]),
                            dtKalibrace = dtLastCalibration
                        };
                        RecordList.Items.Add(item);
                    }

                    if (i > 0)
                    {
                        KeyItem item = new KeyItem
                        {
                            Klic = Strings.LocalizedText77 + " " + (800 + i).ToString(),

                            Mark = GetKeyTypeName(i, false),
                            Heslo = FormatPassword(Poznamka[i]),
                            dtKalibrace = dtLastCalibration
                        };
                        RecordList.Items.Add(item);
                    }
                }
            }

            bool dataNotLoaded = false;

            // A single placeholder row is added only when both arrays are null and the date text
            // is not empty; dataNotLoaded then switches the detail text to the error message.
            if (Heslo is null && Poznamka is null && dtLastCalibration != string.Empty)
            {
                KeyItem item = new KeyItem
                {
                    Klic = "NEPODARILO SE NAČÍST",
                    Mark = "NEPODARILO SE NAČÍST",
                    Heslo = "NEPODARILO SE NAČÍST",
                    dtKalibrace = AppResources.GetText03()
                };
                RecordList.Items.Add(item);

                dataNotLoaded = true;
            }

            if (HASP.HaspInfo.jeTovarniKlic)
            {
                DetailBlock.Visibility = Visibility.Visible;
                if (dataNotLoaded)
                {
                    DetailBlock.Inlines.Clear();
                    DetailBlock.Inlines.Add(new Run("Chyba zabezpečovací jednotky!") { Foreground = Brushes.Black });
                }
                else if (HASP.HaspInfo.jeTovarniKlic)
                {
                    // DeviceInfo must return at least three comma-separated fields: field 0 is
                    // read as the device ID and field 2 as the paired risk ID. The loaded serial
                    // is compared with both to decide which pairing sentence to build.
                    string[] deviceAndRisk = KeyManager.ClassKeyManager.DeviceInfo(KeyManager.EnumKey.ELGAS_C, k).Split(',');
                    string idRisk = deviceAndRisk[2];

                    DetailBlock.Inlines.Clear();
                    DetailBlock.Inlines.Add(new Run("Ochrana: ") { Foreground = Brushes.Black });
                    if (k.ToString() == idRisk) //is Risk
                    {
                        DetailBlock.Inlines.Add(new Run("Risk ") { Foreground = Brushes.Black });
                        DetailBlock.Inlines.Add(new Run(idRisk) { Foreground = Brushes.Green });
                        DetailBlock.Inlines.Add(new Run(" Device ") { Foreground = Brushes.Black });
                        DetailBlock.Inlines.Add(new Run(deviceAndRisk[0]) { Foreground = Brushes.Green }); //display device ID connected to risk
                    }
                    if (k.ToString() == deviceAndRisk[0]) //is Device
                    {
                        DetailBlock.Inlines.Add(new Run("Device ") { Foreground = Brushes.Black });
                        DetailBlock.Inlines.Add(new Run(deviceAndRisk[0]) { Foreground = Brushes.Green });
                        DetailBlock.Inlines.Add(new Run(" spárován s Risk ") { Foreground = Brushes.Black });
                        DetailBlock.Inlines.Add(new Run(idRisk) { Foreground = Brushes.Green }); //diplays connected risk ID
                    }
                }
            }

            Mouse.OverrideCursor = null;
        }

        private void OnLoadClick(object k, RoutedEventArgs q)
        {
            if (k == LoadButton)
            {
                // The serial comes from the validated payload of SearchBox rather than its raw
                // text.
                LoadKey(Convert.ToUInt32(mainWindow.ValidateInput(SearchBox, ConfigTables.ColumnType.SerialNumber).payload));
            }
        }

        private void OnSearchKeyDown(object k, KeyEventArgs q)
        {
            if (LoadButton.IsEnabled && Keyboard.IsKeyDown(Key.Enter))
            {
                // After loading the typed serial, the matching KeyList entry is selected when
                // values are shown. That selection raises OnKeyListSelectionChanged, which calls
                // LoadKey again for the same serial.
                this.OnLoadClick(LoadButton, null);
                if (this.showPasswords)
                {
                    for (int i = 0; i < KeyList.Items.Count; i++)
                    {
                        if (Convert.ToUInt32(((KeyItem)KeyList.Items[i]).Name) == Convert.ToUInt32(SearchBox.Text))
                        {
                            KeyList.SelectedItem = KeyList.Items[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each byte becomes two hex digits, and the result is upper-cased; for example {0x0A,
        /// 0xFF} gives "0aff" and then "0AFF". An empty array gives an empty string.
        /// </summary>
        public static string ToHexString(byte[] k)
        {
            StringBuilder sb = new StringBuilder(k.Length * 2);
            foreach (byte b in k)
            {
                sb.AppendFormat("{0:x2}", b);
            }
            return sb.ToString().ToUpper();
        }

        internal string FormatKeyValue(byte[] k)
        {
            string ret = ToHexString(k);

            // When the hex text equals Message162 text, FetchLabel091 is returned no matter what
            // showPasswords is set to.
            if (ret == Strings.Message162()) return Strings.FetchLabel091();
            return showPasswords ? ret : Strings.Label157;
        }

        internal string FormatPassword(string k)
        {
            // Empty notes and the exact text "Neplatný formát hesla" are both shown as
            // FetchLabel091, also regardless of showPasswords.
            if (k == string.Empty || k == "Neplatný formát hesla") return Strings.FetchLabel091();

            return showPasswords ? k : Strings.Label157;
        }

        internal string GetKeyTypeName(int k, bool BasicReflexPassword)
        {
            // Password indices 0 to 7 have fixed labels, with 0 and 2 sharing LoadText02; any
            // other index gives an empty string.
            if (BasicReflexPassword)
            {
                switch (k)
                {
                    case 0:
                        return AppResources.LoadText02();
                    case 1:
                        return AppResources.LoadText04();
                    case 2:
                        return AppResources.LoadText02();
                    case 3:
                        return AppResources.LoadText01();
                    case 4:
                        return AppResources.LoadText03();
                    case 5:
                        return AppResources.LoadText05();
                    case 6:
                        return AppResources.LoadText06();
                    case 7:
                        return AppResources.LoadText07();
                    default:
                        return string.Empty;
                }
            }

            // Note indices fall into bands of ten: 1 to 10, 11 to 20, 21 to 30, 31 to 40 and over
            // 40. For example, 15 returns LocalizedText72. Negative indices return an empty
            // string.
            if (k == 0) return AppResources.LoadText06();
            if (k > 0 && k < 11) return Strings.LocalizedText69();
            if (k > 10 && k < 21) return Strings.LocalizedText72();
            if (k > 20 && k < 31) return Strings.LocalizedText74();
            if (k > 30 && k < 41) return Strings.LocalizedText75();
            if (k > 40) return Strings.LocalizedText76();

            return string.Empty;
        }

        private void OnCopyClick(object k, RoutedEventArgs q)
        {
            if (this.showPasswords)
            {
                string copyToClipboard = string.Empty;

                if (RecordList.Items.Count > 0)
                {
                    // Each RecordList row becomes Name#Mark#dtKalibrace followed by CRLF; the
                    // Heslo value is not included.
                    for (int i = 0; i < RecordList.Items.Count; i++)
                    {
                        copyToClipboard += string.Format("{0}#{1}#{2}", ((KeyItem)RecordList.Items[i]).Name, ((KeyItem)RecordList.Items[i]).Mark, ((KeyItem)RecordList.Items[i]).dtKalibrace) + "\r\n";
                    }
                    try
                    {
                        // Clipboard.SetText can throw when another process holds the clipboard, so
                        // a failure is shown as an error instead of being raised.
                        Clipboard.SetText(copyToClipboard);
                    }
                    catch
                    {
                        mainWindow.ShowError(CommonCore.Properties.Resources.sChybaCompyBoard);
                    }
                }
                else
                {
                    mainWindow.ShowStatusMessage("nejsou data pro kopirování");
                }
            }
        }

        private void OnSaveClick(object k, RoutedEventArgs q)
        {
            String str = string.Empty;
            // The file name is built by prefixing ActiveVersion, and WriteAllText replaces any
            // existing file with one serial per line.
            string fileName = mainWindow.ActiveVersion + "sw.txt";
            for (int i = 0; i < KeyList.Items.Count; i++)
            {
                str = str + ((KeyItem)KeyList.Items[i]).Name + "\r\n";
            }
            System.IO.File.WriteAllText(fileName, str);
            mainWindow.NotifyFileSaved(fileName, AppResources.LocalizedString1752771303());
        }

        private void OnSyncClick(object k, RoutedEventArgs q)
        {
            this.SyncPasswords(k);
        }

        /// <summary>
        /// async void, so every failure, including communication errors from either command, has to
        /// be caught here and passed to HandleCommunicationError.
        /// </summary>
        private async void SyncPasswords(object k)
        {
            try
            {
                // The method does nothing unless SyncButton raised it, and it needs a key loaded
                // by LoadKey first.
                if (k != this.SyncButton)
                {
                    return;
                }
                else if (this.notes == null || this.passwords == null)
                {
                    this.mainWindow.ShowStatusMessage("Nepovedlo se načíjet hesla a známky z daného zařízení.");
                    return;
                }
                else
                {
                    PasswordsFabric passwordsFabric = new PasswordsFabric();

                    // Note i goes to PasswordsFabric slot i - 1 with ID 800 + i; for example, note
                    // 1 goes to slot 0 as ID 801. Note 0 is never sent, and the fabric must have
                    // at least notes.Length - 1 slots.
                    for (int i = 1; i < notes.Length; i++)
                    {
                        ushort IndexMark = Convert.ToUInt16(801 + i - 1);

                        passwordsFabric.Password[i - 1].Password = notes[i];
                        passwordsFabric.Password[i - 1].ID = IndexMark;
                    }


                    // The notes are sent first; the passwords are written only after this await
                    // returns without throwing.
                    structReadData readResult = await mainWindow.ExecuteOperationAsync(COMMAND.ELGAS_C_MAGIC, 0, new object[] { passwordsFabric });

                    //taky uložit poslední nastavení

                    byte[][] LastKalibrationStay = passwords.Skip(1).ToArray();
                    // Passwords after index 0 are packed into 17-byte slots, so the 119 bytes hold
                    // seven slots. Slot i starts at 17 * i, with a one-byte number i + 1 followed
                    // by that key's bytes.
                    byte[] arrayPasswords = new byte[119];

                    int ptr = 0;
                    for (int i = 0; i < LastKalibrationStay.Length; i++)
                    {
                        // Only the first byte of the four-byte int is copied, which carries the
                        // slot number.
                        System.Buffer.BlockCopy(BitConverter.GetBytes(i + 1), 0, arrayPasswords, ptr, 1);
                        System.Buffer.BlockCopy(LastKalibrationStay[i], 0, arrayPasswords, ptr + 1, LastKalibrationStay[i].Length);
                        ptr += 17;
                    }

                    readResult = await mainWindow.ExecuteOperationAsync(COMMAND.ELGAS_C_WRITE_PASSWORDS, 0, new object[] { arrayPasswords });

                    mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommunicationError(ex, true);
            }
        }

        private void OnExportClick(object k, RoutedEventArgs q)
        {
            List<ulong> zart = new List<ulong>();

            // ExportSelectedButton exports the last loaded serial, while ExportImportedButton
            // exports the IDs parsed from ImportBox. Any other sender leaves the list empty and
            // only shows the status message.
            if (k == ExportSelectedButton)
            {
                zart.Add(serialNumber);
            }

            if (k == ExportImportedButton)
            {
                zart = mainWindow.ParseIdList(ImportBox.Text);
            }

            if (zart.Count > 0)
            {
                string path = mainWindow.ActiveVersion + "privateKeys.txt";
                // Export returns the serials it actually wrote, so the message compares that count
                // with the request; for example, 3 written of 5 requested shows "3/5".
                List<ulong> zartExp = KeyManager.ClassKeyManager.Export(KeyManager.EnumKey.PRIVATE, zart, path, null);


                mainWindow.NotifyFileSaved(path, "Export prošel uspěšně. " + zartExp.Count.ToString() + "/" + zart.Count.ToString());
            }
            else mainWindow.ShowStatusMessage("nebyly nalezeny žádné klíče k exportu.");
        }
    }
}
