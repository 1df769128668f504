/*
 * Lists the serial numbers handed to the window, narrows them as the user types in SearchBox, and
 * shows the keys and passwords stored for one chosen serial number in DetailList. Picking a list
 * entry, pressing OpenButton, or pressing Return while OpenButton is enabled all lead to
 * OnClickListKeys(uint). That method loads data through ClassKeyManager.Load, wraps it in
 * CryptKeysFabric and PasswordsFabric, and records currentSerialNumber. Those three fields are the
 * state that later actions use: ReadDataButton sends both fabrics through
 * mainWindow.ExecuteCommandAsync, and ExportSelectedButton exports currentSerialNumber. Which
 * controls and how much detail appear depends on the Developer feature and on HaspInfo flags
 * checked in the constructor.
 */
using CommonCore;
using KeyManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static AHoHASP.HASP;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for DeviceKeysWindow.xaml
    /// </summary>
    public sealed partial class DeviceKeysWindow
    {
        /// <summary>
        /// Owner window, set once in the constructor, that supplies field parsing, date formatting,
        /// feature checks, messages, commands and DataFolder to every handler here.
        /// </summary>
        MainWindow mainWindow;
        /// <summary>
        /// Null until the first serial number is loaded and replaced on each load, so
        /// OnClickReadKeysForID sends nothing until both fabrics exist.
        /// </summary>
        CryptKeysFabric cryptKeysFabric;
        PasswordsFabric passwordsFabric;
        /// <summary>
        /// Keeps the default 0 until a load; ExportSelectedButton exports whatever value this holds
        /// at the time.
        /// </summary>
        ulong currentSerialNumber;

        /// <summary>
        /// Each serial number in k becomes a ListItemModel whose Name is its decimal text. The list
        /// order follows k, and duplicates are added as separate entries.
        /// </summary>
        public DeviceKeysWindow(System.Collections.Generic.List<ulong> k, MainWindow q)
        {
            InitializeComponent();
            mainWindow = q;
            mainWindow.ConfigureDialogWindow(this);
            for (int i = 0; i < k.Count; i++)
            {
                ListItemModel itemL = new ListItemModel();
                ulong seriovecVycisla = k[i];
                itemL.Name = seriovecVycisla.ToString();
                _ = KeyList.Items.Add(itemL);
            }
            // Appends the count to the label's existing text, so for 25 serial numbers it gains
            // two spaces followed by "25".
            CountText.Text += @"  " + k.Count.ToString();
            // Stays disabled until OnClickSelectionChanged sees a valid 10-character serial number
            // in SearchBox.
            OpenButton.IsEnabled = false;
            ReportButton.Visibility = Visibility.Hidden;
            StatusText.Visibility = Visibility.Hidden;
            // Developer mode switches to a monospaced, larger font and a wider column, because
            // FormatKeyStatus and FormatPasswordStatus then show raw values instead of a status
            // word.
            if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.Developer))
            {
                DetailList.FontFamily = new FontFamily(@"Lucida Console");
                DetailList.FontSize = 18;
                DetailColumn.Width = 340;
                ReportButton.Visibility = Visibility.Visible;
                ReportButton.ToolTip = mainWindow.CreateErrorBanner(@"ExportujVsechnyKlice");
            }
            if (HaspInfo.jeTovarniKlic) { HeaderLabel.Content += @" (Továrna)"; }
            ExportButton.Content = CommonCore.Properties.Resources.sExport + " XML";
            // All optional controls are hidden first and then shown again only by the HaspInfo
            // flags below, so a flag that is false leaves its controls hidden.
            ReadDataButton.Visibility = Visibility.Hidden;
            ExportSelectedButton.Visibility = Visibility.Hidden;
            ExportInputBox.Visibility = Visibility.Hidden;
            ExportBatchButton.Visibility = Visibility.Hidden;
            if (HaspInfo.jeTovarniKlic) { ReadDataButton.Visibility = Visibility.Visible; ReadDataButton.ToolTip = mainWindow.CreateErrorBanner(@"JeTovarniKlic"); }
            // Je_VYVOJ_SW reveals both export paths: the button for the currently loaded serial
            // number and the input box with its batch button.
            if (HaspInfo.Je_VYVOJ_SW)
            {
                ExportSelectedButton.Visibility = Visibility.Visible;
                ExportSelectedButton.ToolTip = mainWindow.CreateErrorBanner(@"ExportujTenSam");
                ExportInputBox.Visibility = Visibility.Visible;
                ExportInputBox.ToolTip = mainWindow.CreateErrorBanner(@"RadaExportVC");
                ExportBatchButton.Visibility = Visibility.Visible;
                ExportBatchButton.ToolTip = mainWindow.CreateErrorBanner(@"RadaExportVC");
            }
            ExportButton.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sExportListVC);
        }
        public void OnEmptyExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Setting DialogResult also closes a window opened with ShowDialog; WPF allows
        /// DialogResult only on such a window.
        /// </summary>
        private void OnClickSelected(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// An empty search lets every item through; otherwise the item's Name must contain the
        /// text, ignoring case, e.g. "123" matches "0001234567". Every item is cast to
        /// ListItemModel.
        /// </summary>
        private bool FilterKeys(object k)//filtering
        {
            return string.IsNullOrEmpty(SearchBox.Text) ? true : (k as ListItemModel).Name.IndexOf(SearchBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
        }
        /// <summary>
        /// Runs on every edit of SearchBox, so the button state and the filtered list always follow
        /// the current text.
        /// </summary>
        private void OnClickSelectionChanged(object sender, TextChangedEventArgs e)
        {
            // OpenButton is enabled only when ParseField reports no error and the text is exactly
            // 10 characters, so partial numbers still filter but cannot be opened.
            if (!mainWindow.ParseField(SearchBox, ViewModes.FieldKind.SerialNumber).HasError && SearchBox.Text.Length == 10)
            {
                OpenButton.IsEnabled = true;
            }
            else
            {
                OpenButton.IsEnabled = false;
            }
            // Reassigning the filter and refreshing the default view re-runs FilterKeys for every
            // item.
            CollectionView cv = (CollectionView)CollectionViewSource.GetDefaultView(KeyList.Items);
            cv.Filter = new Predicate<object>(FilterKeys);
            CollectionViewSource.GetDefaultView(KeyList.Items).Refresh();
        }

        /// <summary>
        /// Clears the details, loads keys, passwords and expiration for one serial number, and
        /// rebuilds DetailList. It also replaces the fabrics and currentSerialNumber that the read
        /// and export handlers use later.
        /// </summary>
        private void OnClickListKeys(uint seriovecVycisla)
        {
            DetailList.Items.Clear();
            string datumVyprseni = string.Empty;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            byte[][] cryptKeys = null;
            string[] passwords = null;
            DateTime expirace = new DateTime();
            // Load fills the three values through ref; a null array below means that kind of data
            // was not loaded and its rows are skipped.
            ClassKeyManager.Load((EnumKey)0, seriovecVycisla, ref cryptKeys, ref passwords, ref expirace);
            mainWindow.ValidatePayload(cryptKeys, passwords, seriovecVycisla);
            cryptKeysFabric = new CryptKeysFabric(cryptKeys);
            passwordsFabric = new PasswordsFabric(passwords);
            currentSerialNumber = seriovecVycisla;
            datumVyprseni = mainWindow.FormatDateShort(expirace);
            // The check compares formatted text, so any expiration that formats the same as
            // DateTime.MaxValue is shown as sBezOmezeni.
            if (datumVyprseni == mainWindow.FormatDateShort(DateTime.MaxValue))
            {
                datumVyprseni = CommonCore.Properties.Resources.sBezOmezeni;
            }
            if (cryptKeys != null)
            {
                // The developer-only row shows CryptKeysMain with level 0, which GetUserLevelName
                // renders as "--".
                if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.Developer))
                {
                    KeyListItem itemLJeKlicAES = new KeyListItem();
                    itemLJeKlicAES.KeyName = CommonCore.Properties.Resources.sKlic + @" AES: ";
                    itemLJeKlicAES.AccessLevel = GetUserLevelName(0, true);
                    itemLJeKlicAES.KeyValue = FormatKeyStatus(cryptKeysFabric.CryptKeysMain);
                    itemLJeKlicAES.Expiration = datumVyprseni;
                    DetailList.Items.Add(itemLJeKlicAES);
                }
                // Keys are numbered from 1, and key i+1 gets level i+1: key 1 gives s1_Tovavarni
                // and key 7 gives s1_Uziv3. Any key past the seventh gets an empty level name.
                for (int i = 0; i < cryptKeysFabric.Length; i++)
                {
                    KeyListItem itemLKlic = new KeyListItem();
                    itemLKlic.KeyName = CommonCore.Properties.Resources.sKlic + " " + (i + 1);
                    itemLKlic.AccessLevel = GetUserLevelName(i + 1, true);
                    itemLKlic.KeyValue = FormatKeyStatus(cryptKeysFabric[i]);
                    itemLKlic.Expiration = datumVyprseni;
                    DetailList.Items.Add(itemLKlic);
                }
            }
            if (passwords != null)
            {
                if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.Developer))
                {
                    KeyListItem itemLJeHesloSTR = new KeyListItem();
                    itemLJeHesloSTR.KeyName = CommonCore.Properties.Resources.sHeslo  + @" STR: ";
                    // Level 800 falls in the "greater than 40" branch of GetUserLevelName, so this
                    // row is labelled sHeslaUziv3.
                    itemLJeHesloSTR.AccessLevel = GetUserLevelName(800, false);
                    itemLJeHesloSTR.KeyValue = FormatPasswordStatus(passwordsFabric.PasswordMain);
                    itemLJeHesloSTR.Expiration = datumVyprseni;
                    DetailList.Items.Add(itemLJeHesloSTR);
                }
                // Password rows are named from 801 upward, and their level comes from i+1 in
                // blocks of ten. Index 0 ("801") through 9 give sHeslaAdmin, and index 10 ("811")
                // gives sHeslaServis.
                for (int i = 0; i < passwordsFabric.Length; i++)
                {
                    KeyListItem itemL = new KeyListItem();
                    itemL.KeyName = CommonCore.Properties.Resources.sHeslo + " " + (801 + i);
                    itemL.AccessLevel = GetUserLevelName(i + 1, false);
                    itemL.KeyValue = FormatPasswordStatus(passwordsFabric[i]);
                    itemL.Expiration = datumVyprseni;
                    DetailList.Items.Add(itemL);
                }
            }
            bool showAreBeta = false;
            // datumVyprseni always comes from FormatDateShort or sBezOmezeni, so this placeholder
            // row appears when both arrays are null unless FormatDateShort returned an empty
            // string.
            if ((cryptKeys == null) && (passwords == null)  && (datumVyprseni != string.Empty))
            {
                KeyListItem itemLAreBeta = new KeyListItem();
                itemLAreBeta.KeyName = "xxx";
                itemLAreBeta.AccessLevel = "xxx";
                itemLAreBeta.KeyValue = "xxx";
                itemLAreBeta.Expiration = CommonCore.Properties.Resources.sVyprselo;
                DetailList.Items.Add(itemLAreBeta);
                showAreBeta = true;
            }
            if (HaspInfo.jeTovarniKlic)
            {
                StatusText.Visibility = Visibility.Visible;
                if (showAreBeta)
                {
                    StatusText.Inlines.Clear();
                    StatusText.Inlines.Add(new Run(@"Keys are new and don't have password or master keys! Data are loss. It's BETA version") { Foreground = Brushes.Black });
                }
                else if (HaspInfo.jeTovarniKlic)
                {
                    // DeviceInfo must return at least three comma-separated fields; fields 0 and 2
                    // are the two forms of the serial number compared below.
                    string[] sArray = ClassKeyManager.DeviceInfo((EnumKey)0, seriovecVycisla).Split(',');
                    string serCelo = sArray[0];
                    string serStr = sArray[2];
                    StatusText.Inlines.Clear();
                    StatusText.Inlines.Add(new Run(@"Načteno pro hard.zařízení sériové číslo: ") { Foreground = Brushes.Black });
                    // When the loaded serial number equals field 2, field 2 is shown first and
                    // field 0 second. The block at the next condition does the reverse when it
                    // equals field 0, and both run if the two fields are equal.
                    if ((HaspInfo.jeTovarniKlic) && (seriovecVycisla.ToString() == serStr))
                    {
                        StatusText.Inlines.Add(new Run("(") { Foreground = Brushes.Black });
                        StatusText.Inlines.Add(new Run(serStr) { Foreground = Brushes.Green });
                        StatusText.Inlines.Add(new Run(", zkrácené: ") { Foreground = Brushes.Black });          
                        StatusText.Inlines.Add(new Run(serCelo) { Foreground = Brushes.Green });      
                    }
                    if (seriovecVycisla.ToString() == serCelo)
                    {
                        StatusText.Inlines.Add(new Run(", zkrácené: ") { Foreground = Brushes.Black });
                        StatusText.Inlines.Add(new Run(serCelo) { Foreground = Brushes.Green });
                        StatusText.Inlines.Add(new Run(") (") { Foreground = Brushes.Black });
                        StatusText.Inlines.Add(new Run(serStr) { Foreground = Brushes.Green });          
                    }
                }
            }
            System.Windows.Input.Mouse.OverrideCursor = null;   
        }
        /// <summary>
        /// Acts only when the sender is OpenButton; the parsed SearchBox value is converted to uint
        /// before loading.
        /// </summary>
        private void OnClickListKeys(object sender, RoutedEventArgs e)
        {
            if (sender == OpenButton)
            {
                OnClickListKeys(Convert.ToUInt32(mainWindow.ParseField(SearchBox, ViewModes.FieldKind.SerialNumber).Value));
            }
        }

        private void OnKeyDownHandler(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keyboard.IsKeyDown reads the live keyboard state rather than e.Key, and loading
            // happens only when OpenButton is enabled, i.e. after the 10-character check.
            if (OpenButton.IsEnabled && Keyboard.IsKeyDown(Key.Return))
            {
                OnClickListKeys(OpenButton, null);
                if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.Developer))
                {
                    // Numeric comparison matches entries regardless of leading zeros, and the last
                    // match becomes selected. Selecting fires OnSelectionChanged, which loads the
                    // same serial number again.
                    for (int i = 0; i < KeyList.Items.Count; i++)
                    {
                        if (Convert.ToUInt32(((ListItemModel)(KeyList.Items[i])).Name) == Convert.ToUInt32(SearchBox.Text))
                        {
                            KeyList.SelectedItem = KeyList.Items[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Emits two uppercase hex digits per byte, e.g. {0x0A, 0xFF} gives "0AFF". An empty array
        /// gives an empty string.
        /// </summary>
        public static string ToHexString(byte[] k)
        {
            StringBuilder hex = new StringBuilder(k.Length * 2);
            foreach (byte bla in k)
            {
                _ = hex.AppendFormat(@"{0:X2}", bla);
            }

            string outp = hex.ToString().ToUpper();
            return outp;
        }
        /// <summary>
        /// swNeni maps to sNedostupne in every mode. Any other value is shown raw only in Developer
        /// mode and otherwise reduced to sOK, so key contents stay hidden from other users.
        /// </summary>
        internal string FormatKeyStatus(string k)
        {
            string vystup;
            if (k == CommonCore.Properties.Resources.swNeni)
            {
                vystup = CommonCore.Properties.Resources.sNedostupne;
            }
            else if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.Developer))
            {
                vystup = k;
            }
            else
            {
                vystup = CommonCore.Properties.Resources.sOK;
            }
            return vystup;
        }
        internal string FormatPasswordStatus(string k)
        {
            string vystup;
            // Passwords are also treated as unavailable when empty, which key values are not.
            if ((k == string.Empty) || (k == CommonCore.Properties.Resources.swNeni)) { vystup = CommonCore.Properties.Resources.sNedostupne; }
            else if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.Developer)) { vystup = k; }
            else { vystup = CommonCore.Properties.Resources.sOK; }
            return vystup;
        }

        /// <summary>
        /// For keys, levels 0 to 7 map to fixed names and anything else, including negatives, falls
        /// through to an empty string. For passwords, 0 gives "--" and positive values are grouped
        /// in tens, e.g. 25 gives sHeslaUziv1 and anything above 40 gives sHeslaUziv3.
        /// </summary>
        internal string GetUserLevelName(int maskaKlice, bool jeKlic)
        {
            if (jeKlic)
            {
                switch (maskaKlice)
                {
                    case 0:
                        return "--";
                    case 1:
                        return CommonCore.Properties.Resources.s1_Tovavarni;
                    case 2:
                        return CommonCore.Properties.Resources.s1_Docasny;
                    case 3:
                        return CommonCore.Properties.Resources.s1_Admin;
                    case 4:
                        return CommonCore.Properties.Resources.s1_Servis;
                    case 5:
                        return CommonCore.Properties.Resources.s1_Uziv1;
                    case 6:
                        return CommonCore.Properties.Resources.s1_Uziv2;
                    case 7:
                        return CommonCore.Properties.Resources.s1_Uziv3;
                }
            }
            else// je heslo
            {
                if (maskaKlice == 0)
                {
                    return "--";
                }
                if ((maskaKlice > 0) && (maskaKlice < 11))
                {
                    return CommonCore.Properties.Resources.sHeslaAdmin;
                }
                if ((maskaKlice > 10) && (maskaKlice < 21))
                {
                    return CommonCore.Properties.Resources.sHeslaServis;
                }
                if ((maskaKlice > 20) && (maskaKlice < 31))
                {
                    return CommonCore.Properties.Resources.sHeslaUziv1;
                }
                if ((maskaKlice > 30) && (maskaKlice < 41))
                {
                    return CommonCore.Properties.Resources.sHeslaUziv2;
                }
                if (maskaKlice > 40)
                {
                    return CommonCore.Properties.Resources.sHeslaUziv3;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Clearing the selection (null) loads nothing; otherwise the selected Name is parsed as
        /// uint and loaded.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (KeyList.SelectedItem != null)
            {
                OnClickListKeys(Convert.ToUInt32(((ListItemModel)KeyList.SelectedItem).Name));
            }
        }
        /// <summary>
        /// Developer-only: each DetailList row becomes one line of name, level and value, and the
        /// whole text goes to the clipboard. A clipboard failure is caught and only written to the
        /// console; an empty list shows a log message instead.
        /// </summary>
        private void OnClickAttribBinFile(object sender, RoutedEventArgs e)
        {
            if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.Developer))
            {
                string output = string.Empty;
                if (DetailList.Items.Count > 0)
                {
                    for (int i = 0; i < DetailList.Items.Count; i++)
                    {
                        output += string.Format(@"{0}   {1}        {2}", ((KeyListItem)(DetailList.Items[i])).KeyName, ((KeyListItem)(DetailList.Items[i])).AccessLevel, ((KeyListItem)(DetailList.Items[i])).KeyValue) + Environment.NewLine;
                    }
                    try
                    {
                        mainWindow.CopyToClipboard(output);
                    }
                    catch
                    {
                        Console.WriteLine("Takova důležitá okna jako důležité hlášky nemají mít titulek XPFWindow ani tlačítko Zavření");
                    }
                }
                else
                {
                    mainWindow.ShowLogMessage(@"Implicitni okno");
                }
            }
        }
        /// <summary>
        /// Writes each KeyList entry's Name on its own line to a fixed file in DataFolder.
        /// File.WriteAllText replaces any earlier content, so each export overwrites the previous
        /// one.
        /// </summary>
        private void OnClickExportListKeys(object sender, RoutedEventArgs e)
        {
            string output = string.Empty;
            string fileName = mainWindow.DataFolder + @"\worksheet.xslx";
            for (int i = 0; i < KeyList.Items.Count; i++)
            {
                output += ((ListItemModel)KeyList.Items[i]).Name + Environment.NewLine;
            }
            File.WriteAllText(fileName, output);
            mainWindow.NotifyExportResult(fileName, CommonCore.Properties.Resources.sPrikazProveden);
        }
        private void OnClickReadKeys(object sender, RoutedEventArgs e)
        {
            OnClickReadKeysForID(sender);
        }
        /// <summary>
        /// An async void handler, so the try/catch is the only place its failures surface; they go
        /// to HandleNackError. Command 14 with the passwords is awaited before command 43 with the
        /// crypt keys, so the two are sent in that order.
        /// </summary>
        private async void OnClickReadKeysForID(object k)
        {
            try
            {
                if (k == ReadDataButton)
                {
                    // Both fabrics are set together by OnClickListKeys, so this is false only
                    // before the first load.
                    if ((passwordsFabric != null) && (cryptKeysFabric != null))
                    {
                        _ = await mainWindow.ExecuteCommandAsync((COMMAND)14, default(SUB_COMMAND), new object[] { passwordsFabric });
                        _ = await mainWindow.ExecuteCommandAsync((COMMAND)43, default(SUB_COMMAND), new object[] { cryptKeysFabric });
                        mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    else
                    {
                        mainWindow.ShowLogMessage(@"Žádné klíče načteny");
                    }
                }
            }
            catch (Exception ex) { mainWindow.HandleNackError(ex, true); }
        }
        /// <summary>
        /// Builds the serial number list from the loaded serial number or from the parsed
        /// ExportInputBox text, depending on the sender. An empty list, including from any other
        /// sender, shows sChybnyVstup.
        /// </summary>
        private void OnClickExportThatList(object sender, RoutedEventArgs e)
        {
            System.Collections.Generic.List<ulong> seznamExportovanychKlicu = new System.Collections.Generic.List<ulong>();
            if (sender == ExportSelectedButton)
            {
                seznamExportovanychKlicu.Add(currentSerialNumber);
            }
            if (sender == ExportBatchButton)
            {
                seznamExportovanychKlicu = mainWindow.ParseIdList(ExportInputBox.Text);
            }
            if (seznamExportovanychKlicu.Count > 0)
            {
                string pathToFileSource = mainWindow.DataFolder + @"\exportedKeys.csv";
                // Export returns the serial numbers it wrote; comparing its count with the
                // requested count gives a message such as "ZapsanoKlicu: 3 z 5".
                System.Collections.Generic.List<ulong> written = ClassKeyManager.Export((EnumKey)1, seznamExportovanychKlicu, pathToFileSource, default(DateTime?));
                mainWindow.NotifyExportResult(pathToFileSource, @"ZapsanoKlicu: " + written.Count + @" z " + seznamExportovanychKlicu.Count);
            }
            else
            {
                mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sChybnyVstup);
            }
        }
    }
}
