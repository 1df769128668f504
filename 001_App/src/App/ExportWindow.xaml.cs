/*
 * Looks up metering devices in database tables, either by a 10-character serial number or by a
 * code containing '/', and shows their stored settings, keys and firmware records in one of three
 * modes chosen by the radio buttons. A search runs from LoadDevices through FindTableId and
 * SelectInLists to FillDeviceList and FillDeviceGrid, which ends in ShowRecordDetails. All of
 * these share the connector's TableName and Devices, and the text of CodeTextBox, which
 * GetSelectedId parses to find the id to load. Key and data-logger exports run on the thread pool
 * through ExportKeysAsync and reach the UI only through the dispatcher. Selection and text
 * handlers are detached while lists and text are filled from code, so those changes do not start a
 * reload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.Windows.Media.Animation;
using System.IO;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;


namespace App
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public sealed partial class ExportWindow : Window
    {
        /// <summary>
        /// Holds the record's settings as one text block. ShowRecordDetails resets and rebuilds it
        /// for each record, the data-logger CSV export appends every exported device to it, and the
        /// ShowLog button displays it.
        /// </summary>
        private string logText = string.Empty;
        /// <summary>
        /// The owning window. It supplies validation, messages, identifier lookup, the archive
        /// folder and the report builders used throughout this class.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Shared by every lookup: TableName selects the table that LoadContent reads, and Devices
        /// holds the records loaded last, which the grid, the details panel and the action buttons
        /// all index into.
        /// </summary>
        private SQLAHOConnector connector;
        /// <summary>
        /// Filled only on the '/' search path. FillDeviceList reads it only while the code text
        /// still contains '/', so it is never read before LoadDevices has assigned it.
        /// </summary>
        private List<ulong> foundIds;

        public ExportWindow (MainWindow owner)
        {
            InitializeComponent();

            // Must be set before the tooltips below are built and before the DEVELOP branch calls
            // LoadDevices, since both go through mainWindow.
            mainWindow = owner;

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Checking this fires ModeRadio_Checked at once, so the list layout is already in
            // place when the window first opens.
            ListRadio.IsChecked = true;

            DeviceRadio.IsEnabled = false;

            // DeviceRadio starts disabled and is enabled, with a warning tooltip, only when one of
            // the three HaspInfo flags is set.
            bool da = AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_OBCHODNI || AHoHASP.HASP.HaspInfo.Je_TESTOVACI;
            if (da)
            {
                DeviceRadio.IsEnabled = true;
                DeviceRadio.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434739386));
            }

            // Actions stay disabled until a record has been loaded; ShowRecordDetails and
            // LoadDevices are what enable them.
            ActionPanel.IsEnabled = false;

            // Starts disabled because the code box is empty; CodeTextBox_TextChanged enables it
            // once the text contains '/' or holds a valid 10-character serial number.
            LoadButton.IsEnabled = false;

            // Created before AllRadio is checked because that check fires FilterRadio_Checked,
            // which lists the tables through this connector.
            connector = new SQLAHOConnector(0);

            // Firing FilterRadio_Checked here fills ProductList with every table, selects the last
            // one and fills DeviceList for it.
            AllRadio.IsChecked = true;

            if ((int)AHoHASP.HASP.HaspInfo.RoleKlic == 1131)     // DEVELOP
            {
                CodeTextBox.Text = StringTable.Get(-434739023);

                // Setting Text above already ran CodeTextBox_TextChanged, but the load is called
                // directly and does not depend on LoadButton being enabled.
                LoadDevices(LoadButton, null);
            }

            InfoPanel01.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434648930));
            InfoPanel02.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434648930));
            InfoPanel03.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434648930));

            // Its value is read only when ConvertCsvFile calls NormalizeRows; checking or clearing
            // it has no immediate effect.
            IncludeHeadersCheckBox.IsChecked = true;
        }

        #region COMMANDS
        /// <summary>
        /// Bound to ApplicationCommands.New so the command is handled and does nothing in this
        /// window.
        /// </summary>
        public void NoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Close Dialog Window
            Close();
        }
        #endregion


        #region FUNKCE
        /// <summary>
        /// A '/' in the code box is the only sign that the text is a code searched through
        /// LoadIdentifiers rather than a numeric serial number.
        /// </summary>
        internal bool CodeContainsSlash()
        {
            if (CodeTextBox.Text.Contains('/')) return true;
            else return false;
        }

        /// <summary>
        /// Entry point of a search, used by LoadButton, the Enter key, the DEVELOP start-up and a
        /// serial read from the device. Text with '/' is resolved to a list of ids, and the last id
        /// that exists in some table is shown; any other text is loaded straight as one serial
        /// number.
        /// </summary>
        internal void LoadDevices(object sender, RoutedEventArgs e)
        {
            // INIT
            connector.TableName = string.Empty;

            if (CodeContainsSlash())
            {
                foundIds = new System.Collections.Generic.List<ulong>();
                Mouse.OverrideCursor = Cursors.Wait;
                // The wait cursor covers the identifier lookup, which may be slow; foundIds is
                // replaced by its result.
                foundIds = mainWindow.LoadIdentifiers(CodeTextBox.Text);
                Mouse.OverrideCursor = null;

                if (foundIds.Count > 0)
                {
                    string  p = CodeTextBox.Text;
                    mainWindow.ShowMessage(StringTable.Get(-434739034) + foundIds.Count.ToString());

                    // Walks the ids from the end and returns the first one found in a table,
                    // leaving connector.TableName set to that table.
                    ulong vvv = FindTableId(foundIds);
                    // Looks the table up again for the chosen id; when no id matched, vvv is 0 and
                    // the resulting name is whatever the lookup returns for 0.
                    connector.TableName = connector.HledejVTabulkach(vvv);

                    // Selecting the table in ProductList fires List_SelectionChanged, which clears
                    // the code box and refills DeviceList, so the steps below restore the code
                    // text.
                    SelectInLists(connector.TableName, vvv.ToString());
                    
                    // FillDeviceList must see the '/' code so that it filters the table's devices
                    // down to the ids in foundIds.
                    CodeTextBox.Text = p;

                    FillDeviceList();
                    // FillDeviceGrid reads the id to load from the code box, so it briefly holds
                    // the numeric id before the original code is put back.
                    CodeTextBox.Text = vvv.ToString();
                    FillDeviceGrid(true);
                    CodeTextBox.Text = p;

                    // Every text change above disabled the action panel through
                    // CodeTextBox_TextChanged, so it is enabled again only after the code is
                    // restored.
                    ActionPanel.IsEnabled = true;
                }
                else
                {
                    mainWindow.ShowMessage(StringTable.Get(-434738841));
                }
            }
            else FillDeviceGrid(true);
        }

        /// <summary>
        /// Tries the ids from last to first and stops at the first one for which HledejVTabulkach
        /// returns a non-empty table name. Example: for ids [5, 9, 12], where 12 is in no table and
        /// 9 is, it returns 9 and TableName holds 9's table; when no id matches, it returns 0 and
        /// TableName stays empty.
        /// </summary>
        public ulong FindTableId(List<ulong> ids)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            connector.TableName = String.Empty;
            ulong vvv = 0;

            for (int i = ids.Count - 1; i >= 0; i--)
            {
                ulong v = ids[i];

                connector.TableName = connector.HledejVTabulkach(v);

                if (connector.TableName != String.Empty)
                {
                    vvv = v;
                    break;
                }
            }

            if (connector.TableName != string.Empty)
            {
                // The result goes only to the console, as a trace of the chosen id and table.
                Console.WriteLine(String.Format(StringTable.Get(-434738931), vvv));
                Console.WriteLine(StringTable.Get(-434738726) + connector.TableName);
            }
            else Console.WriteLine(StringTable.Get(-434738740));

            Mouse.OverrideCursor = null;

            return vvv;
        }
        #endregion

        #region PODPUREVENTY
        /// <summary>
        /// Loads every record stored for the id in the code box into connector.Devices, builds the
        /// grid from them, then adds the part for the current mode: key reports, the data-logger
        /// count or the record details. With lookupTable true the table is found again from the id;
        /// with false the table already in connector.TableName is used, as when a device is picked
        /// from the list.
        /// </summary>
        internal void FillDeviceGrid(Boolean lookupTable)
        {
            // NACTENI OBSAHU DO CLASS
            UInt32 vvv = GetSelectedId();
            // Runs without the extra flag that the key and export paths pass; the scroll mode
            // below reloads with it set before reading key and OEM data.
            connector.LoadContent(vvv, connector.TableName);

            if (connector.Devices.Count > 0)
            {
                // Keeps both lists in step with the loaded id, so a search that moved to another
                // table also highlights that table and device.
                if (lookupTable)
                {
                    SelectInLists(connector.HledejVTabulkach(vvv), vvv.ToString());
                }
                else SelectInLists(connector.TableName, vvv.ToString());

                DataTable dt = new DataTable();
                // The columns come from the settings keys of the last record, so a key present
                // only in earlier records gets no column and is not shown.
                foreach (KeyValuePair<string, object> elem in connector.Devices[connector.Devices.Count-1].nastaveni)
                {
                    mainWindow.AddColumn(dt, elem.Key, StringTable.Get(-434694033));
                }

                // One grid row per record, in load order; each cell is filled only where a record
                // has a key whose name equals the column name, with a null value shown as empty
                // text.
                for (int i = 0; i < connector.Devices.Count; i++)
                {
                    DataRow drrr = dt.NewRow();
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        foreach (KeyValuePair<string, object> k in connector.Devices[i].nastaveni)
                        {
                            if (k.Key == dt.Columns[j].ColumnName)
                                drrr[dt.Columns[j].ColumnName] = (k.Value != null) ? k.Value.ToString() : string.Empty;
                        }
                    }
                    dt.Rows.Add(drrr);
                }

                RecordsGrid.ItemsSource = new DataView(dt);
                // Selects the chosen row, or the last row when none is chosen, so the newest
                // record is highlighted after a load.
                RecordsGrid.SelectedIndex = GetSelectedRecordIndex();

                if (ScrollRadio.IsChecked == true)
                {
                    connector.LoadContent(vvv, connector.TableName, true);
                    // Keys are read only for devices whose OEM version is not PGP2; for PGP2 the
                    // text box shows a fixed message instead.
                    if (connector.Devices[connector.Devices.Count - 1].constParam.oem != OEM_Version.PGP2)
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        // Key lookup continues only when PGPSetElgasKey returns true; otherwise
                        // the text box keeps its earlier contents.
                        Boolean b = KeyManager.ClassKeyManager.PGPSetElgasKey();
                        if (b)
                        {
                            KeyInfoTextBox.Clear();

                            byte[][] key = null;
                            string[] pass = null;
                            KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434738593));
                            // Fills key and pass by reference; both stay null when nothing is
                            // stored for the id, which selects the message branch below.
                            KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.Automatic, vvv, ref key, ref pass);

                            var cryptkeyfb = new CryptKeysFabric(key);
                            var passfb = new PasswordsFabric(pass);
                            // Saves the key storage settings on the UI thread; here the caller is
                            // already on that thread.
                            UpdateExportState();
                            if (pass == null && key == null)
                            {
                                KeyInfoTextBox.Text = StringTable.Get(-434738615);
                            }
                            else
                            {
                                // Appends the password report first and the crypt key report after
                                // it, into a text box that was cleared above.
                                KeyInfoTextBox.Text += mainWindow.BuildPasswordReport(passfb);
                                KeyInfoTextBox.Text += mainWindow.BuildCryptKeyReport(cryptkeyfb);
                            }
                        }
                        Mouse.OverrideCursor = null;
                    }

                    else KeyInfoTextBox.Text = StringTable.Get(-434738664);
                }

                if (DeviceRadio.IsChecked == true)   
                {
                    // Datalogger
                    Mouse.OverrideCursor = Cursors.Wait;
                    // Copies one setting of the newest record into DeviceCodeTextBox, making it
                    // the code that the export buttons use.
                    DeviceCodeTextBox.Text = connector.Devices[connector.Devices.Count-1].nastaveni[StringTable.Get(-434738521)].ToString();
                    if (DeviceCodeTextBox.Text != string.Empty)
                    {
                        List<ulong> id = new List<ulong>();
                        id = mainWindow.LoadIdentifiers(DeviceCodeTextBox.Text);
                        // The label shows the count only when the code resolves to at least one
                        // id; otherwise it keeps its previous text.
                        if (id.Count > 0)
                            DataLoggerLabel.Content = StringTable.Get(-434738351) + id.Count.ToString() + StringTable.Get(-434738367);
                    }
                    Mouse.OverrideCursor = null;
                }
            
                if (ListRadio.IsChecked == true)
                {
                    // Fills the details panel for the selected row, or for the last row when none
                    // is selected.
                    ShowRecordDetails(GetSelectedRecordIndex());
                }
            }
            else
            {
                mainWindow.ShowMessage(StringTable.Get(-434738328));
            }
        }

        private void CodeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Checks the live keyboard state rather than e.Key, and does nothing while LoadButton
            // is disabled, so Enter cannot load text that has not passed validation.
            if (LoadButton.IsEnabled && Keyboard.IsKeyDown(Key.Return))
                LoadDevices(LoadButton, null);
        }
        #endregion

        #region Controls

        #region 1.STEP

        /// <summary>
        /// Runs for edits in both CodeTextBox and DeviceCodeTextBox, yet always judges CodeTextBox.
        /// Any edit disables the action panel, because the loaded record no longer matches the
        /// text.
        /// </summary>
        private void CodeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ActionPanel.IsEnabled = false;
            if (CodeContainsSlash())
            {
                // A code with '/' is not a serial number, so any error colour or tooltip left by
                // validation is cleared by hand.
                CodeTextBox.Background = Brushes.White;
                CodeTextBox.ToolTip = null;
                LoadButton.IsEnabled = true;
            }
            else if (!mainWindow.ValidateTextBox(CodeTextBox, DisplayMode.FieldIndex.SerialNumber).HasError && CodeTextBox.Text.Length == 10)
            {
                LoadButton.IsEnabled = true;
            }
            else
            {
                LoadButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Switches the layout for the checked mode: all optional panels are hidden first, then
        /// only those of that mode are shown again.
        /// </summary>
        private void ModeRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Detached so that clearing the text does not re-run validation; it is attached again
            // at the end of the method.
            CodeTextBox.TextChanged -= CodeTextBox_TextChanged;
            CodeTextBox.Text = string.Empty;
            LoadButton.Content = StringTable.Get(-434738223);

            ScrollContainer.Visibility = Visibility.Collapsed;
            DetailPanel.Visibility = Visibility.Collapsed;
            DevicePanel.Visibility = Visibility.Collapsed;
            ActionPanel.Visibility = Visibility.Collapsed;

            ListGrid.Visibility = Visibility.Collapsed;
            ListPanel.Visibility = Visibility.Collapsed;
            DeviceCodePanel.Visibility = Visibility.Collapsed;

            DetailPanel.Visibility = Visibility.Visible;
            if (sender == ListRadio)
            {
                ActionPanel.Visibility = Visibility.Visible;
                ListGrid.Visibility = Visibility.Visible;
                ListPanel.Visibility = Visibility.Visible;
                // Back in list mode, the selected device is written into the code box again so
                // that the actions and a reload use it.
                if (DeviceList.SelectedItem != null)
                    CodeTextBox.Text = ((DisplayItem)DeviceList.SelectedItem).Name;
            }
            if (sender == ScrollRadio)
            {
                ScrollContainer.Visibility = Visibility.Visible;
            }
            if (sender == DeviceRadio)
            {
                DevicePanel.Visibility = Visibility.Visible;
                LoadButton.Content = StringTable.Get(-434738238);
                DeviceCodePanel.Visibility = Visibility.Visible;
                // The second options row is shown only while ShowDetailsCheckBox is checked, the
                // same rule OptionCheckBox_Changed applies.
                DetailsPanel.Visibility = Visibility.Collapsed;
                if (ShowDetailsCheckBox.IsChecked.GetValueOrDefault())
                    DetailsPanel.Visibility = Visibility.Visible;
            }

            CodeTextBox.TextChanged += CodeTextBox_TextChanged;
        }

        private void DeviceCodeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ExportButton_Click(ExportKeysButton, null);
        }

        /// <summary>
        /// Both export buttons call the same method, and ExportKeys chooses the key export or the
        /// data-logger CSV export by comparing the sender.
        /// </summary>
        private async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender == ExportKeysButton)
                {
                    await ExportKeysAsync(DeviceCodeTextBox.Text, sender);
                }

                if (sender == ExportCsvButton)        // DATALOGGER
                {
                    await ExportKeysAsync(DeviceCodeTextBox.Text, sender);
                }
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                mainWindow.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Awaits the background export and passes on its result, which is always true.
        /// </summary>
        internal async Task<Boolean> ExportKeysAsync(string deviceCode, object sender)
        {
            return await ExportKeysInBackground(deviceCode, sender);
        }

        /// <summary>
        /// Runs ExportKeys on a thread-pool thread, which is why every cursor change inside it goes
        /// through the application dispatcher.
        /// </summary>
        private Task<Boolean> ExportKeysInBackground(string deviceCode, object sender)
        {
            return Task.Run(() =>
            {
                return ExportKeys(deviceCode, sender);
            });
        }

        /// <summary>
        /// Resolves deviceCode to ids, asks the user to confirm the count, then loads the first id
        /// to find the table and OEM version. ExportKeysButton writes the keys of all ids to a CSV
        /// file and reshapes it with ConvertCsvFile. ExportCsvButton writes chosen settings of
        /// every id to a CSV file. Both files go to the archive folder.
        /// </summary>
        internal Boolean ExportKeys(string deviceCode, object sender)
        {
            List<ulong> hladane = new System.Collections.Generic.List<ulong>();
            List<ulong> id_exp = new List<ulong>();
            hladane = mainWindow.LoadIdentifiers(deviceCode);
            var retVal = mainWindow.AskUser(StringTable.Get(-434739034) + hladane.Count.ToString() + StringTable.Get(-434738287));

            if (retVal == EventReturn.OK)
            {
                Application.Current.Dispatcher.Invoke(() => Mouse.OverrideCursor = Cursors.Wait);

                // With no ids the cursor is reset and a message is shown instead of any export.
                if (hladane.Count > 0)
                {
                    // The table and OEM version come from the first id only, and the data-logger
                    // loop below looks up the table of each id again.
                    SQLAHOConnector w = new SQLAHOConnector(hladane[0]);
                    w.TableName = w.HledejVTabulkach(hladane[0]);
                    w.LoadContent(hladane[0], w.TableName, true);
                    if (sender == ExportKeysButton)
                    {
                        if (w.Devices.Count > 0)
                        {
                            // Keys are exported only for devices whose OEM version is not PGP2,
                            // the same rule FillDeviceGrid uses when showing keys.
                            if (w.Devices[w.Devices.Count - 1].constParam.oem != OEM_Version.PGP2)
                            {
                                KeyManager.ClassKeyManager.PGPSetElgasKey();
                                KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434685254));

                                // A '/' in the code is replaced by '_' because it goes into a file
                                // name, where '/' would act as a path separator.
                                deviceCode = deviceCode.Replace('/', '_');
                                string filename = StringTable.Get(-434738098) + deviceCode + StringTable.Get(-434698466) + mainWindow.FormatFileTime(DateTime.Now) + StringTable.Get(-434667992);
                                try
                                {
                                    // Returns the ids whose keys were written; an empty result
                                    // means none of them was found in this storage.
                                    id_exp = KeyManager.ClassKeyManager.Export(KeyManager.EnumKey.Automatic, hladane, mainWindow.ArchiveFolder + filename, null);

                                    if (id_exp.Count == 0)
                                    {
                                        // When the first storage gives nothing, the export is
                                        // repeated with the storage that FillDeviceGrid reads keys
                                        // from, into the same file name.
                                        KeyManager.ClassKeyManager.SetStorage(StringTable.Get(-434738593));
                                        id_exp = KeyManager.ClassKeyManager.Export(KeyManager.EnumKey.Automatic, hladane, mainWindow.ArchiveFolder + filename, null);
                                    }
                                }
                                catch { }
                                Application.Current.Dispatcher.Invoke(() => Mouse.OverrideCursor = null);

                                // Each exception from the export is swallowed, so a failure shows
                                // up here the same way as zero exported ids.
                                if (id_exp.Count == 0)
                                {                                       
                                    mainWindow.ShowMessage(StringTable.Get(-434738055));
                                }
                                if (id_exp.Count > 0)
                                {
                                    // The export writes comma-separated fields, and ConvertCsvFile
                                    // drops some columns and rewrites the file in place.
                                    ConvertCsvFile(mainWindow.ArchiveFolder + filename, ',');
                                    mainWindow.ShowFileMessage(mainWindow.ArchiveFolder + filename, StringTable.Get(-434738118) + id_exp.Count.ToString() + StringTable.Get(-434737967));
                                }
                            }
                            else 
                            {
                                Application.Current.Dispatcher.Invoke(() => Mouse.OverrideCursor = null);
                                mainWindow.ShowMessage(StringTable.Get(-434737545));
                            }
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(() => Mouse.OverrideCursor = null);
                            mainWindow.ShowMessage(StringTable.Get(-434737488));
                        }
                    }

                    if (sender == ExportCsvButton)        // DATALOGGER
                    {
                        // Rows of cells for the data-logger file: a 15-name header first, then one
                        // row per id.
                        List<List<string>> csvpsv = new List<List<string>>();

                        List<string> hlavicka = new List<string>();
                        hlavicka.Add(StringTable.Get(-434737251));
                        hlavicka.Add(StringTable.Get(-434668530));
                        hlavicka.Add(StringTable.Get(-434737277));
                        hlavicka.Add(StringTable.Get(-434738521));
                        hlavicka.Add(StringTable.Get(-434737229));
                        hlavicka.Add(StringTable.Get(-434737247));
                        hlavicka.Add(StringTable.Get(-434745262));
                        hlavicka.Add(StringTable.Get(-434745265));
                        hlavicka.Add(StringTable.Get(-434675547));
                        hlavicka.Add(StringTable.Get(-434745221));
                        hlavicka.Add(StringTable.Get(-434745227));
                        hlavicka.Add(StringTable.Get(-434675683));
                        hlavicka.Add(StringTable.Get(-434745246));
                        hlavicka.Add(StringTable.Get(-434745317));
                        hlavicka.Add(StringTable.Get(-434671475));
                        csvpsv.Add(hlavicka);

                        for (var i = 0; i < hladane.Count; i++)
                        {
                            var polozka = new List<string>(Enumerable.Repeat(string.Empty, 15));
                            // Reloads the same connector for each id; only the newest record of
                            // that id, the last entry in Devices, is exported.
                            w.TableName = w.HledejVTabulkach(hladane[i]);
                            w.LoadContent(hladane[i], w.TableName, true);
                            foreach (var sloupec in w.Devices[w.Devices.Count - 1].nastaveni)
                            {
                                // Every non-empty setting except two excluded keys is appended to
                                // logText, so after the export ShowLog lists all exported devices.
                                if (sloupec.Value != null && sloupec.Value.ToString() != string.Empty 
                                                                && sloupec.Key != StringTable.Get(-434745334) && sloupec.Key != StringTable.Get(-434745339))
                                    Application.Current.Dispatcher.Invoke(() => { logText = logText + sloupec.Key + StringTable.Get(-434671496) + sloupec.Value?.ToString() + StringTable.Get(-434670351); });

                                // Each of the 15 listed keys fills its own cell in header order;
                                // a key that is missing or has a null value leaves its cell
                                // empty.
                                if (sloupec.Value != null)
                                {
                                    if (sloupec.Key == StringTable.Get(-434670160))
                                        polozka[0] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745302))
                                        polozka[1] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745305))
                                        polozka[2] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434738521))
                                        polozka[3] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434700105))
                                        polozka[4] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745129))
                                        polozka[5] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745149))
                                        polozka[6] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745265))
                                        polozka[7] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434675547))
                                        polozka[8] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745089))
                                        polozka[9] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745109))
                                        polozka[10] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745113))
                                        polozka[11] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745200))
                                        polozka[12] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745204))
                                        polozka[13] = sloupec.Value.ToString();
                                    if (sloupec.Key == StringTable.Get(-434745160))
                                        polozka[14] = sloupec.Value.ToString();
                                }
                            }
                            csvpsv.Add(polozka);
                        }

                        string fn = mainWindow.ArchiveFolder + StringTable.Get(-434745176) + mainWindow.FormatFileTime(DateTime.Now) + StringTable.Get(-434667992);
                        // Each row is joined with a separator from the string table and written as
                        // one line, replacing any file with the same name.
                        File.WriteAllLines(fn, csvpsv.Select(r => string.Join(StringTable.Get(-434667984), r)));

                        Application.Current.Dispatcher.Invoke(() => Mouse.OverrideCursor = null);
                        mainWindow.ShowFileMessage(fn, StringTable.Get(-434744995));
                    }
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() => Mouse.OverrideCursor = null);
                    mainWindow.ShowMessage(StringTable.Get(-434745017));
                }
                // Runs after every confirmed export, including one with no ids, and saves the key
                // storage settings on the UI thread.
                UpdateExportState();
            }
            return true;
        }

        /// <summary>
        /// May be called from the background export, so the storage save is marshalled onto the UI
        /// thread, where the window object it creates belongs.
        /// </summary>
        internal void UpdateExportState()
        {
            Application.Current.Dispatcher.Invoke(() => { SaveKeyStorage(); });
        }

        /// <summary>
        /// Acts on the grid's selected record, or on the last one when none is selected: shows its
        /// data read-only, saves its stored stream as a firmware file, or shows the settings text
        /// built for it.
        /// </summary>
        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ViewDataButton)
            {
                ArchiveWindow3 form = new ArchiveWindow3(mainWindow);
                // The viewer is given the record's stream and is opened only when it can load that
                // stream.
                form.contentStream = connector.Devices[GetSelectedRecordIndex()].contentDT.streamDtFile;
                form.stayOpen = false;
                if (form.LoadContent(form.contentStream))
                    form.ShowDialog();
            }

            if (sender == SaveDataButton)        // FW
            {
                // Reloads the selected id with the extra flag set before contentDT is read, as the
                // key and export paths do.
                connector.LoadContent(CodeContainsSlash() ? UInt32.Parse(((DisplayItem)DeviceList.SelectedItem).Name) : GetSelectedId(), connector.TableName, true);

                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                // The suggested file name is built from the record's tree structure, and the
                // dialog starts in the folder remembered for this kind of file.
                string filename = mainWindow.GetExportName(TYPE_NAME_DT.Firmware, connector.Devices[GetSelectedRecordIndex()].contentDT.treeStructure) + StringTable.Get(-434744979);
                sfd.FileName = filename;
                sfd.ValidateNames = true;
                sfd.Filter = StringTable.Get(-434745076);
                DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.UpdList, sfd, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.UpdList));
                if (sfd.ShowDialog() == true)
                {
                    // The chosen folder is remembered only when the user confirms the dialog.
                    DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.UpdList, sfd);
                    // The file is written only when the record has a stream; otherwise nothing is
                    // written and no message is shown.
                    if (filename != null && filename.Length > 0 && connector.Devices[GetSelectedRecordIndex()].contentDT.streamDtFile != null)
                    {
                        File.WriteAllBytes(sfd.FileName, connector.Devices[GetSelectedRecordIndex()].contentDT.streamDtFile.ToArray());
                        mainWindow.ShowFileMessage(sfd.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
            }

            if (sender == ShowLogButton)        // Logy
            {
                if (logText != string.Empty)
                {
                    mainWindow.ShowMessage(logText);
                }
                else mainWindow.ShowMessage(StringTable.Get(-434745035));
            }
        }

        #endregion

        #region 2.STEP
        /// <summary>
        /// Rebuilds DeviceList for the table selected in ProductList and selects the last device in
        /// it. With a '/' code, only ids that are both in foundIds and in that table are listed.
        /// Example: foundIds [3, 7, 9] and table ids [7, 9, 11] give [7, 9], and 9 is selected.
        /// </summary>
        internal void FillDeviceList()	   
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // Detached so that clearing and refilling the list does not fire a load for each
            // change.
            DeviceList.SelectionChanged -= List_SelectionChanged;
            DeviceList.Items.Clear();

            List<long> fLis = new List<long>();

            if (CodeContainsSlash())
            { 
                // The ids are converted to long so the intersection can compare them with the
                // table's long ids.
                fLis = foundIds.Select(i => (long)i).ToList();
                List<long> list = new List<long>();
                list = connector.GetListVyrC(((DisplayItem)ProductList.SelectedItem).Tag.ToString());
                fLis = fLis.Intersect(list).ToList();
            }
            else fLis = connector.GetListVyrC(((DisplayItem)ProductList.SelectedItem).Tag.ToString());

            for (Int32 i = 0; i < fLis.Count; i++)
            {
                DisplayItem list = new DisplayItem();
                list.Name = fLis[i].ToString();
                DeviceList.Items.Add(list);
            }
            DeviceCountText.Text = StringTable.Get(-434744874) + DeviceList.Items.Count.ToString();

            // Attached again before the selection is set, so selecting the last device does fire
            // List_SelectionChanged and loads its records.
            DeviceList.SelectionChanged += List_SelectionChanged;

            // For an empty list this sets -1, which selects nothing and loads nothing.
            DeviceList.SelectedIndex = fLis.Count - 1;
            DeviceList.ScrollIntoView(DeviceList.SelectedItem);

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Shared by both lists. Any change clears the code box and takes the table from the
        /// selected product, then a product change refills the devices and a device change loads
        /// that device's records.
        /// </summary>
        private void List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ProductList.SelectedItem != null)
            {
                CodeTextBox.Text = string.Empty;
                // This runs before the branches below, so FillDeviceGrid(false) uses the table of
                // the product now selected.
                connector.TableName = ((DisplayItem)ProductList.SelectedItem).Tag.ToString();
            }

            if (sender == ProductList)
                {
                    FillDeviceList();
                }
            if (sender == DeviceList)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // The device name becomes the code box text because GetSelectedId reads the id
                    // to load from there.
                    CodeTextBox.Text = ((DisplayItem)DeviceList.SelectedItem).Name;
                    FillDeviceGrid(false);
                    Mouse.OverrideCursor = null;
                }
        }

        /// <summary>
        /// Fills ProductList from the connector's table list, keeping either all tables or, when
        /// filtered, only entries at index 18 and above except index 21. The last entry is selected
        /// and its devices are listed.
        /// </summary>
        internal void LoadProductList(Boolean filtered)
        {
            ProductList.SelectionChanged -= List_SelectionChanged;
            ProductList.Items.Clear();
            for (Int32 i = 0; i < connector.GetListTable().Count; i++)
            {
                if (filtered)
                {
                    // Example: for a list of 25 tables, filtering keeps indexes 18, 19, 20, 22, 23
                    // and 24, which is 6 entries.
                    if (i > 17 && i != 21)
                    {
                        DisplayItem list = new DisplayItem();
                        list.Name = connector.GetListTable()[i].Item1;
                        list.Tag = connector.GetListTable()[i].Item2;
                        ProductList.Items.Add(list);
                    }
                }
                else
                {
                    DisplayItem list = new DisplayItem();
                    list.Name = connector.GetListTable()[i].Item1;
                    list.Tag = connector.GetListTable()[i].Item2;
                    ProductList.Items.Add(list);
                }
            }

            // The selection is set while the handler is detached, so FillDeviceList is called
            // directly below instead of through the selection event.
            ProductList.SelectedIndex = ProductList.Items.Count - 1;
            ProductList.ScrollIntoView(ProductList.SelectedItem);
            ProductCountText.Text = StringTable.Get(-434744835) + ProductList.Items.Count.ToString();
            FillDeviceList();

            ProductList.SelectionChanged += List_SelectionChanged;
        }

        /// <summary>
        /// Checking either radio rebuilds the product list; the constructor's check of AllRadio is
        /// what fills it the first time.
        /// </summary>
        private void FilterRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == AllRadio)
            {
                LoadProductList(false);
            }
            if (sender == FilteredRadio)
            {
                LoadProductList(true);
            }
        }

        /// <summary>
        /// Writes a label in black followed by a value in green; a second label and value are added
        /// only when both are non-empty, and the line is indented by 5.
        /// </summary>
        internal void WriteDetailLine(System.Windows.Controls.TextBlock target, string label, string value, string secondLabel, string secondValue)
        {
            target.Inlines.Clear();
            target.Inlines.Add(new Run(label + StringTable.Get(-434671496)) { Foreground = Brushes.Black});
            target.Inlines.Add(new Run(value) { Foreground = Brushes.Green});
            if (secondLabel != string.Empty && secondValue != string.Empty)
            {
                target.Inlines.Add(new Run(StringTable.Get(-434671608) + secondLabel + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                target.Inlines.Add(new Run(secondValue) { Foreground = Brushes.Green});
            }
            target.Margin = new System.Windows.Thickness(5, 0, 0, 0);
        }

        /// <summary>
        /// Each new row selection redraws the details panel for that record.
        /// </summary>
        private void RecordsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowRecordDetails(GetSelectedRecordIndex());
        }

        /// <summary>
        /// Hides all 15 detail lines, then shows and fills each line whose key occurs in the record
        /// with a non-null value, so lines left from an earlier record never stay visible. It also
        /// rebuilds logText, and any exception, such as index -1 on an empty grid, ends in an error
        /// message.
        /// </summary>
        internal void ShowRecordDetails(int index)
        {
            try
            {
                logText = string.Empty;

                ArchiveWindow3 archiveWindow = new ArchiveWindow3(mainWindow);
                archiveWindow.Close();
                archiveWindow.contentStream = connector.Devices[index].contentDT.streamDtFile;

                DetailText01.Visibility = Visibility.Collapsed;
                DetailText02.Visibility = Visibility.Collapsed;
                DetailText03.Visibility = Visibility.Collapsed;
                DetailText04.Visibility = Visibility.Collapsed;
                DetailText05.Visibility = Visibility.Collapsed;
                DetailText06.Visibility = Visibility.Collapsed;
                DetailText07.Visibility = Visibility.Collapsed;
                DetailText08.Visibility = Visibility.Collapsed;
                DetailText09.Visibility = Visibility.Collapsed;
                DetailText10.Visibility = Visibility.Collapsed;
                DetailText11.Visibility = Visibility.Collapsed;
                DetailText12.Visibility = Visibility.Collapsed;
                DetailText13.Visibility = Visibility.Collapsed;
                DetailText14.Visibility = Visibility.Collapsed;
                DetailText15.Visibility = Visibility.Collapsed;

                foreach (KeyValuePair<string, object> elem in connector.Devices[index].nastaveni)
                {
                    // Only non-empty values go into logText, and the same two keys are left out as
                    // in the data-logger export.
                    if (elem.Value != null && elem.Value.ToString() != string.Empty && elem.Key != StringTable.Get(-434745334) && elem.Key != StringTable.Get(-434745339))
                    {
                        logText = logText + elem.Key + StringTable.Get(-434671496) + elem.Value?.ToString() + StringTable.Get(-434670351);
                    }

                    if (elem.Value != null)
                    {
                        if (elem.Key == StringTable.Get(-434670160))
                        {
                            WriteDetailLine(DetailText01, StringTable.Get(-434737251), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText01.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745302))
                        {
                            WriteDetailLine(DetailText02, StringTable.Get(-434675626), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText02.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745305))
                        {
                            WriteDetailLine(DetailText03, StringTable.Get(-434744960), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText03.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434738521))
                        {
                            WriteDetailLine(DetailText04, StringTable.Get(-434744912), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText04.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434700105))
                        {
                            WriteDetailLine(DetailText05, StringTable.Get(-434744926), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText05.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745129))
                        {
                            WriteDetailLine(DetailText06, StringTable.Get(-434737247), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText06.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745149))
                        {
                            WriteDetailLine(DetailText07, StringTable.Get(-434745262), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText07.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745265))
                        {
                            WriteDetailLine(DetailText08, StringTable.Get(-434745265), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText08.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434675547))
                        {
                            WriteDetailLine(DetailText09, StringTable.Get(-434675547), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText09.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745089))
                        {
                            // This line shows one of two fixed texts, picked by whether the stored
                            // value equals a given string, instead of the raw value.
                            WriteDetailLine(DetailText10, StringTable.Get(-434745221), elem.Value.ToString() == StringTable.Get(-434698795) ? StringTable.Get(-434677519) : StringTable.Get(-434677544), string.Empty, string.Empty);
                            DetailText10.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745109))
                        {
                            WriteDetailLine(DetailText11, StringTable.Get(-434745227), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText11.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745113))
                        {
                            WriteDetailLine(DetailText12, StringTable.Get(-434675683), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText12.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745200))
                        {
                            WriteDetailLine(DetailText13, StringTable.Get(-434745246), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText13.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745204))
                        {
                            WriteDetailLine(DetailText14, StringTable.Get(-434744753), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText14.Visibility = Visibility.Visible;
                        }
                        if (elem.Key == StringTable.Get(-434745160))
                        {
                            WriteDetailLine(DetailText15, StringTable.Get(-434671475), elem.Value.ToString(), string.Empty, string.Empty);
                            DetailText15.Visibility = Visibility.Visible;
                        }
                    }
                }
                // Reached only when every step above succeeded, so the actions are enabled only
                // for a record whose details were shown.
                ActionPanel.IsEnabled = true;
            }
            catch { mainWindow.ShowError(StringTable.Get(-434744714)); }
        }

        /// <summary>
        /// Returns the selected row, or the last row when none is selected, or -1 for an empty
        /// grid. Example: 4 rows and no selection give 3.
        /// </summary>
        internal Int32 GetSelectedRecordIndex()
        {
            return (RecordsGrid.SelectedIndex != -1) ? RecordsGrid.SelectedIndex : (RecordsGrid.Items.Count > 0) ? RecordsGrid.Items.Count - 1 : -1;
        }

        /// <summary>
        /// Selects the first product whose Tag equals the table name and the first device whose
        /// Name equals the id, each only when one is found. Selecting a product fires
        /// List_SelectionChanged and rebuilds DeviceList before the device search runs.
        /// </summary>
        internal void SelectInLists(string tableName, string deviceName)
        {
            foreach (DisplayItem elem in ProductList.Items)
            {
                if (elem.Tag.ToString() == tableName)
                {
                    ProductList.SelectedItem = elem;
                    ProductList.ScrollIntoView(ProductList.SelectedItem);
                    break;
                }
            }

            foreach (DisplayItem elem in DeviceList.Items)
            {
                if (elem.Name == deviceName)
                {
                    DeviceList.SelectedItem = elem;
                    DeviceList.ScrollIntoView(DeviceList.SelectedItem);
                    break;
                }
            }
        }

        /// <summary>
        /// Setting -1 first makes sure that moving to the last row raises SelectionChanged even
        /// when the last row was already selected.
        /// </summary>
        internal void SelectLastRecord()
        {
            RecordsGrid.SelectedIndex = -1;
            RecordsGrid.SelectedIndex = RecordsGrid.Items.Count - 1;
        }
        #endregion

        /// <summary>
        /// Reads the id from the code box through field validation and casts its Value to UInt32;
        /// callers rely on the text being a valid serial number at that point.
        /// </summary>
        internal UInt32 GetSelectedId() => (UInt32)mainWindow.ValidateTextBox(CodeTextBox, DisplayMode.FieldIndex.SerialNumber).Value;
        #endregion
        /// <summary>
        /// Rewrites an exported key file in place: a fixed header of 58 columns (one name, 7
        /// numbered names and the numbers 801 to 850) followed by each input line minus six of its
        /// fields. Every input line needs at least 14 fields, or RemoveAt(13) throws.
        /// </summary>
        internal void ConvertCsvFile(string path, char separator)
        {
            List<List<string>> nCount = new List<List<string>>();

            // Open the file to read from.
            List<string> readText = File.ReadAllLines(path).ToList();

            List<string> headers = new List<string>();      
            headers.Add(StringTable.Get(-434744615));
            for (int i = 1; i < 8; i++) headers.Add(StringTable.Get(-434744627) + i);
            for (int i = 801; i < 851; i++) headers.Add(i.ToString());
            nCount.Add(headers);
            
            for (int i = 0; i < readText.Count; i++)
            {
                // Fields are removed from the highest index down, so each earlier index still
                // points at its original field. Example: a line of 15 fields keeps the original
                // fields 2, 6 to 12 and 14, which is 9 fields.
                List<string> x = new List<string>(readText[i].Split(separator));
                x.RemoveAt(13);
                x.RemoveAt(5);
                x.RemoveAt(4);
                x.RemoveAt(3);
                x.RemoveAt(1);
                x.RemoveAt(0);
                nCount.Add(x);
            }
            // The checkboxes belong to the UI thread, and this method runs inside the background
            // export, so they are read through the dispatcher.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (ShowDetailsCheckBox.IsChecked.GetValueOrDefault())
                    nCount = NormalizeRows(nCount, IncludeHeadersCheckBox.IsChecked.GetValueOrDefault());
            });

            // The rows are written back with a separator from the string table, which may differ
            // from the comma used to split them.
            File.WriteAllLines(path, nCount.Select(r => string.Join(StringTable.Get(-434670251), r)));
        }

        /// <summary>
        /// Copies the rows: header names that match one of three names are renamed, and in each
        /// data row a first cell of at least 5 characters that parses as Int64 gets a prefix chosen
        /// by its characters 2 to 4. A null or empty input gives an empty list, and the input lists
        /// are not changed.
        /// </summary>
        public static List<List<string>> NormalizeRows(List<List<string>> rows, Boolean showOff)
        {
            #region Zalozeni promennych
            List<List<string>> nCount = new List<List<string>>();
            #endregion
            #region Nastaveni formatu
            if (rows == null || rows.Count == 0)
            {
                return nCount;
            }
            else
            {
                #region Přidání hlavicky do ReCount
                if (rows.Count > 0)
                {
                    // Row 0 is treated as the header, and only its exact matches are renamed.
                    List<string> header = new List<string>(rows[0]);
                    for (int column = 0; column < header.Count; column++)
                    {
                        if (header[column] == StringTable.Get(-434744581))
                            header[column] = StringTable.Get(-434744586);
                        else if (header[column] == StringTable.Get(-434744595))
                            header[column] = StringTable.Get(-434744680);
                        else if (header[column] == StringTable.Get(-434744681))
                            header[column] = StringTable.Get(-434744702);
                    }

                    nCount.Add(header);
                }
                #endregion Přidání hlavicky do ReCount
                #region Úprava ON STATUS & OFF STATUS
                for (int row = 1; row < rows.Count; row++)
                {
                    List<string> on_off = new List<string>(rows[row]);
                    if (on_off.Count > 0)
                    {
                        string s = on_off[0];
                        Int64 exportCasu;
                        if (s.Length >= 5 && Int64.TryParse(s, out exportCasu))
                        {
                            // Example: for the first cell 1234567 the characters compared are 345;
                            // when they match neither string, the cell stays as it is.
                            string typeStatus = s.Substring(2, 3);
                            if (typeStatus == StringTable.Get(-434744647))        // ON STATUS
                            {
                                on_off[0] = StringTable.Get(-434744649) + s;
                            }
                            else if (typeStatus == StringTable.Get(-434744672))
                            {
                                // Cells of the second type get one of two prefixes, chosen by
                                // showOff, which comes from IncludeHeadersCheckBox.
                                if (showOff)
                                    on_off[0] = StringTable.Get(-434744482) + s;    // OFF STATUS
                                else on_off[0] = StringTable.Get(-434744501) + s;   // PRG STATUS
                            }
                        }
                    }
                    nCount.Add(on_off);
                }
                #endregion Úprava ON STATUS & OFF STATUS
            }
            #endregion Nastaveni formatu
            return nCount;
        }

        /// <summary>
        /// Reads the serial number from the connected device, puts it in the code box and starts a
        /// normal search; a communication failure goes to mainWindow.HandleCommError and nothing is
        /// loaded.
        /// </summary>
        private async void ReadSerialNumber(object sender)
        {
            try
            {
                if (sender == ReadSerialButton)
                {
                    // Setting the text runs validation, but LoadDevices is called directly and
                    // does not wait for LoadButton to be enabled.
                    CodeTextBox.Text = (await mainWindow.ExecuteCommandAsync(COMMAND.Max, SUB_COMMAND.Do_not_use_3, null)).constParam.VyrobniCisloPristroje.ToString();
                    LoadDevices(LoadButton, null);
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }

        private void ReadSerialButton_Click(object sender, RoutedEventArgs e)
        {
            ReadSerialNumber(sender);
        }
        
        /// <summary>
        /// Returns the trimmed text after the separator, starting two characters past where the
        /// separator begins, or an empty string when the separator is missing or nothing follows.
        /// Example: a separator found at index 5 in 12-character text gives Substring(7).Trim().
        /// </summary>
        public string ExtractValue(string text)
        {
            var index = text.IndexOf(StringTable.Get(-434671496));
            if (index != -1 && index + 2 < text.Length)
            {
                return text.Substring(index + 2).Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        private void CopyImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == CopyImage01)
                mainWindow.CopyToClipboard(ExtractValue(DetailText04.Text));
            if (sender == CopyImage02)
                mainWindow.CopyToClipboard(ExtractValue(DetailText05.Text));
            if (sender == CopyImage03)
                mainWindow.CopyToClipboard(ExtractValue(DetailText14.Text));
        }

        /// <summary>
        /// Only ShowDetailsCheckBox changes the layout here; IncludeHeadersCheckBox shares the
        /// handler but is read only during a key export.
        /// </summary>
        private void OptionCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if (sender == ShowDetailsCheckBox)
            {
                if (ShowDetailsCheckBox.IsChecked.GetValueOrDefault())
                    DetailsPanel.Visibility = Visibility.Visible;
                else DetailsPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Saves the key storage settings through a newly created key import window, which is never
        /// shown.
        /// </summary>
        private void SaveKeyStorage()
        {
            KeyImportWindow keyImportWindow = new KeyImportWindow(mainWindow);
            keyImportWindow.SaveStorageSettings();
        }
    }
}
