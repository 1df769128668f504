/*
 * Members of the main window that its callers use and that no piece of the first commit holds,
 * written from those callers and from the same members of the other MainWindow versions
 * (Configuration, ParamEditor).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace App
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Writes the key table in the lines ReadKeyTable reads (the key number, a space, the key's
        /// hex text). Apply (the key window's Save) encrypts them with the entered password into a
        /// file the user picks; the other operations write the stored key file LoadLicense reads:
        /// the keys and the password in ten bytes after them, encrypted with the program's key.
        /// Written after SaveKeyData of the Configuration version.
        /// </summary>
        internal void WriteKeyFile(DataTable table, DisplayMode.FileOperation operation, bool interactive)
        {
            string text = string.Empty;
            foreach (DataRow row in table.Rows)
            {
                string key = DataRowExtensions.Field<string>(row, StringTable.Get(-434686298));
                if (key == null)
                    continue;
                text = text + DataRowExtensions.Field<int>(row, StringTable.Get(-434670160)).ToString() + " " + key + "\r\n";
            }
            MemoryStream memoryStream = new MemoryStream();
            memoryStream.Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
            string password = string.Empty;
            if (interactive)
            {
                PasswordDialog passwordDialog = new PasswordDialog(this);
                if (!passwordDialog.ShowDialog().GetValueOrDefault())
                    return;
                password = passwordDialog.result.password;
            }
            try
            {
                FileStream fileStream = null;
                if (operation == DisplayMode.FileOperation.Apply)
                {
                    memoryStream = KeyManager.ClassKeyManager.CryptKeys.KryptujStream(memoryStream, password);
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = StringTable.Get(-434685871);
                    saveFileDialog.InitialDirectory = ArchiveFolder;
                    if (saveFileDialog.ShowDialog().GetValueOrDefault())
                        fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                }
                else
                {
                    byte[] buffer = new byte[11];
                    Telves.Comms.Core.DataFabric.EntityFabric.StringToArray(password, buffer, GetTextEncoding());
                    Array.Resize<byte>(ref buffer, buffer.Length - 1);
                    memoryStream.Position = memoryStream.Length;
                    memoryStream.Write(buffer, 0, buffer.Length);
                    memoryStream = KeyManager.ClassKeyManager.CryptKeys.KryptujStream(memoryStream, DisplayMode.EncryptionKey);
                    fileStream = new FileStream(ArchiveFolder + CommonCore.Properties.Resources.sSetupSGryptPodkladem, FileMode.Create, FileAccess.Write);
                }
                if (fileStream != null)
                {
                    memoryStream.WriteTo(fileStream);
                    fileStream.Dispose();
                    if (interactive)
                        ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (Exception ex)
            {
                ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }

        /// <summary>
        /// The key kinds the key store offers for the first device, the last one selected (the
        /// Configuration version's FillEnumCombo, called at the same place).
        /// </summary>
        internal void FillTargetList(ComboBox comboBox, List<ulong> keys)
        {
            string[] names = KeyManager.ClassKeyManager.GetListEnumKey(keys[0]);
            comboBox.Items.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = names[i];
                comboBoxItem.Tag = KeyManager.ClassKeyManager.GetEnumKey(names[i]);
                comboBox.Items.Add(comboBoxItem);
            }
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// The multi-station button (saveAsButton) and its help are offered only for the two
        /// branding variants of the Configuration version's UpdateHelpButtonVisibility (its
        /// Standard and Amr, ProductNames 2 and 5 here).
        /// </summary>
        internal void UpdateHelpVisibility()
        {
            saveAsButton.Visibility = Visibility.Collapsed;
            if (ConnectionState == DisplayMode.ConnectionMode.ActiveClear || ConnectionState == DisplayMode.ConnectionMode.TrIoFerro)
            {
                saveAsButton.Visibility = Visibility.Visible;
                saveAsButton.ToolTip = CreateWarningPanel(CommonCore.Properties.Resources.sAMR_dlouhe);
                HelpButton.ToolTip = CreateWarningPanel(CommonCore.Properties.Resources.sNapovedaSM);
            }
        }

        /// <summary>
        /// Reads the two lines of the version file: the key line and the build date the update
        /// check compares with (its last three characters dropped). Written after LoadConfigFile
        /// of the Configuration version.
        /// </summary>
        internal void UpdateStatus()
        {
            try
            {
                string[] lines = File.ReadAllLines("Version.txt");
                firstLine = lines[0];
                secondLine = lines[1].Remove(lines[1].Length - 3);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The parameter window's gas composition record (ParameterWindow.GasRecordAndFirmware.cs): the table of the given
        /// name in the program's SQLite database, found when it holds a row; Key is the label it
        /// was saved with.
        /// </summary>
        internal DisplayMode.ImportResult GetParam_TestConnection(string tableName)
        {
            DisplayMode.ImportResult result = default(DisplayMode.ImportResult);
            if (ConfigReader.RecordExists(Paths.ConnectionString, tableName))
            {
                result.Table = ConfigReader.QueryTable(Paths.ConnectionString, tableName);
                result.Success = result.Table != null && result.Table.Rows.Count > 0;
                if (result.Success)
                    result.Key = result.Table.Rows[0][RecordLabelColumn].ToString();
            }
            return result;
        }

        /// <summary>
        /// Saves the record as that table, replacing the one saved before, with its label in one
        /// more column.
        /// </summary>
        internal void AddRow2DB(string tableName, DataTable table, string label)
        {
            table.Columns.Add(RecordLabelColumn, typeof(string));
            foreach (DataRow row in table.Rows)
                row[RecordLabelColumn] = label;
            ConfigReader.SaveTable(Paths.ConnectionString, tableName, table, true);
            ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }

        private const string RecordLabelColumn = "Label";

        /// <summary>The loaded record's label goes to the status bar.</summary>
        internal void Connect_CH4(string key)
        {
            StatusLabel.Content = key;
        }

        /// <summary>
        /// The filters this window hands to LINQ and to ListOfVeliciny (its own cache, as the
        /// ParamEditor version's DistinctIndexCache and the lambda of its case 5).
        /// </summary>
        private sealed class PredicateCache
        {
            public static readonly PredicateCache Instance = new PredicateCache();
            public static Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> SpecialItemPredicate;

            internal bool IsPrintableAscii(char c)
            {
                return c >= 32 && c <= 126;
            }

            internal bool IsSpecialItem(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { Telves.Comms.Core.Enums.TYP.PARAM_EXT1 });
            }
        }

        /// <summary>
        /// ConfirmOnUiThread's check on the UI thread: with a factory key, the licence option of an
        /// open settings window (checkOption4, the Configuration version's LicenseCheck of its
        /// LicenseCheckState).
        /// </summary>
        private sealed class CheckedFlagClosure
        {
            public MainWindow owner;
            public bool isChecked;

            internal void UpdateCheckedFlag()
            {
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && owner.eventLogPanel != null && owner.eventLogPanel.checkOption4.IsChecked == true)
                    isChecked = true;
            }
        }

        /// <summary>
        /// The password that goes with a key-source column of the first SettingsTable row: the
        /// column's value 1, 2 or 3 picks the first, second or third password column of that
        /// source (the three string columns CreateRecordTable adds after it), 0 or any other value
        /// gives an empty string. Written after the same method of the ParamEditor version.
        /// </summary>
        internal string ReadKeyField(string typeKlice)
        {
            string ConstEnq = string.Empty;
            string ConstStd = string.Empty;
            string ConstSvc = string.Empty;
            if (typeKlice == StringTable.Get(-434686019))
            {
                ConstEnq = StringTable.Get(-434685925);
                ConstStd = StringTable.Get(-434685944);
                ConstSvc = StringTable.Get(-434685891);
            }
            else
            {
                ConstEnq = StringTable.Get(-434685914);
                ConstStd = StringTable.Get(-434685737);
                ConstSvc = StringTable.Get(-434685704);
            }
            switch (DataRowExtensions.Field<int>(SettingsTable.Rows[0], typeKlice))
            {
                case 1:
                    return DataRowExtensions.Field<string>(SettingsTable.Rows[0], ConstEnq);
                case 2:
                    return DataRowExtensions.Field<string>(SettingsTable.Rows[0], ConstStd);
                case 3:
                    return DataRowExtensions.Field<string>(SettingsTable.Rows[0], ConstSvc);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The driver's request handler of this window (registered with PARAM and handed to every
        /// driver it creates): passwords and the device time are asked for and go back in the
        /// event's DataObject, other errors are put to the user, device messages and progress go
        /// to the status bar and a download's information is kept for the firmware upload. Written
        /// after the same handler of the other versions, through the CommunicationContext steps.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.EventReturn OnCommunicationEvent(object sender, Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs e)
        {
            CommunicationContext context = new CommunicationContext();
            context.Owner = this;
            context.Sender = sender;
            context.Args = e;
            context.Result = Telves.Comms.Core.DataFabric.PARAM.EventReturn.OK;
            context.Device = ResolveElgasDevice(sender);
            if (context.Device != null && context.Device.InformaceZabezpeceniPristroj != null)
                Application.Current.Dispatcher.Invoke(new System.Action(context.UpdateVisibility));
            if (e == null)
                return context.Result;
            switch (e.TypeMessage)
            {
                case Telves.Comms.Core.Enums.TYPEMESSAGE.COMERROROCCUREDDURINGSENDINGDATA:
                case Telves.Comms.Core.Enums.TYPEMESSAGE.SENDINGDATAHASOCCUREDTIMEOUT:
                    switch (e.TypeCommError)
                    {
                        case Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.WRONGPASSWORD:
                            Application.Current.Dispatcher.Invoke(new System.Action(context.ResolvePassword));
                            break;
                        case Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.PASSWORD_ACCESS_DENIED:
                            Application.Current.Dispatcher.Invoke(new System.Action(context.RequestPassword));
                            break;
                        case Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.DATETIME_ERROR:
                            Application.Current.Dispatcher.Invoke(new System.Action(context.ShowDeviceTimeDialog));
                            break;
                        default:
                            context.Result = AskUser(e.StringCommError);
                            break;
                    }
                    break;
                case Telves.Comms.Core.Enums.TYPEMESSAGE.CONNECTHASFINISHED:
                case Telves.Comms.Core.Enums.TYPEMESSAGE.CONNECTWILLSTART:
                    if (e.TypeCommError == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.DEVICE_MESSAGE)
                        Application.Current.Dispatcher.Invoke(new System.Action(context.ShowStatus));
                    else if (e.TypeCommError != Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.NONE && e.StringCommError != string.Empty)
                        ShowMessage(e.StringCommError);
                    break;
                case Telves.Comms.Core.Enums.TYPEMESSAGE.WAIT_FOR_SENDING:
                case Telves.Comms.Core.Enums.TYPEMESSAGE.WAIT_FOR_RESPONDING:
                    if (e.DataObject is Telves.Comms.Core.Communication.ProgressInfo)
                    {
                        progressEvent = e;
                        Application.Current.Dispatcher.Invoke(new System.Action(UpdateProgress));
                    }
                    break;
                case Telves.Comms.Core.Enums.TYPEMESSAGE.DOWNLOADINFORMATION:
                    if (e.DataObject != null)
                        DownloadInfo = (Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU)e.DataObject;
                    break;
            }
            return context.Result;
        }

        /// <summary>
        /// The file channel of mode 2: the file a file driver reads (Value) and the step its
        /// interface starts from (StepHandler). Written from CreateDriver and CreateFileDriver,
        /// which read it, after Preferences of the Configuration version.
        /// </summary>
        internal FileChannelSettings ChannelDefaults;

        internal struct FileChannelSettings
        {
            public string Value;
            public int StepHandler;
        }

        /// <summary>
        /// The file interface's step report: in file mode (mode 2 of the first SettingsTable row)
        /// it moves the progress bar to the step. Written after HandleStepUserRequest of the
        /// Configuration version.
        /// </summary>
        private void OnSettingsRowChanged(object sender, int step)
        {
            if (DataRowExtensions.Field<int>(SettingsTable.Rows[0], StringTable.Get(-434680132)) == 2)
            {
                Application.Current.Dispatcher.Invoke(new System.Action(() => { Progress.Value = step; }));
            }
        }

        /// <summary>
        /// With checkKey, decodes the hardware key again; when its software variant changed and no
        /// change was reported yet, the user is told and the program restarts through the
        /// language window. Written after ApplyKeyChange of the Configuration version.
        /// </summary>
        internal void CheckHardwareChange(bool checkKey)
        {
            if (checkKey)
            {
                AHoHASP.HASP.HASP_Info previousInfo = AHoHASP.HASP.HaspInfo;
                KeyManager.ClassKeyManager.CryptKeys.DekodujHWKlic(default(AHoHASP.HASP.HASP_Info.TYP_KLICE));
                if (!HardwareChangeShown && AHoHASP.HASP.HaspInfo.VariantaSW != previousInfo.VariantaSW)
                {
                    ShowMessage(CommonCore.Properties.Resources.sZmenaOpravneniHW_Klic);
                    Restart();
                }
                HardwareChangeShown = false;
            }
        }

        /// <summary>
        /// Shows the hardware key's owner, variant, number and ID, or that no key was found.
        /// Written after the same method of the Configuration version.
        /// </summary>
        internal void ShowKeyDetails()
        {
            if ((int)AHoHASP.HASP.HaspInfo.VariantaSW != -1)
            {
                ShowMessage(CommonCore.Properties.Resources.sHwKlic + StringTable.Get(-434671496) + System.Environment.NewLine
                    + CommonCore.Properties.Resources.sUzivatel + StringTable.Get(-434671496) + AHoHASP.HASP.HaspInfo.MajitelKlice + System.Environment.NewLine
                    + CommonCore.Properties.Resources.sVarianta + StringTable.Get(-434671496) + AHoHASP.HASP.HaspInfo.VariantaSW.ToString() + System.Environment.NewLine
                    + CommonCore.Properties.Resources.sCislo + StringTable.Get(-434671496) + AHoHASP.HASP.HaspInfo.PoradoveCisloKlice.ToString() + System.Environment.NewLine
                    + CommonCore.Properties.Resources.sID + StringTable.Get(-434671496) + string.Format("0x{0:X8}", AHoHASP.HASP.HaspInfo.IDKlice));
            }
            else
            {
                ShowMessage(CommonCore.Properties.Resources.sNenalezeno + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sHwKlic);
            }
        }

        /// <summary>
        /// Shows or hides one panel: formDRZENI is the main window's secondary button (the only
        /// panel this program switches). Written after the same method of the Configuration
        /// version.
        /// </summary>
        internal void SetPanelVisibility(Window window, DisplayMode.PanelKind panel, Visibility visibility)
        {
            if (panel == DisplayMode.PanelKind.formDRZENI)
            {
                ((MainWindow)window).SecondaryButton.Visibility = visibility;
            }
        }

        /// <summary>Set when the service wait window (ServiceWindowView) has closed.</summary>
        internal bool IsWaitCancelled;

        /// <summary>
        /// Selects the open tab whose Name is tabName (the name AddTab gave it and CloseTab matches
        /// on); nothing changes when no tab has that name.
        /// </summary>
        internal void SelectTab(string tabName)
        {
            for (int i = 0; i < MainTabControl.Items.Count; i++)
            {
                if (tabName == ((TabItem)MainTabControl.Items[i]).Name)
                {
                    MainTabControl.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Drops the path that a file drop or a start argument left for the next open (DroppedPath
        /// with ExportPasswordSet), so the next open asks for a file again.
        /// </summary>
        internal void ClearExportPassword()
        {
            DroppedPath = string.Empty;
            ExportPasswordSet = false;
        }

        /// <summary>
        /// Hands the storage password to the key manager and keeps it in Footer for later requests.
        /// </summary>
        internal void SetPgpPassword(string password)
        {
            KeyManager.ClassKeyManager.PGPSetPassword(password);
            PgpPasswordSet = true;
            Footer = password;
        }

        /// <summary>
        /// Forgets the storage password and the key index, so the next request asks for both.
        /// </summary>
        internal void ClearPgpPassword()
        {
            KeyManager.ClassKeyManager.PGPSetPassword(string.Empty);
            PgpPasswordSet = false;
            Footer = string.Empty;
            PgpKeyIndex = null;
        }

        /// <summary>
        /// Saves one table to an XML file the user picks in the export folder; the table gets
        /// tableName, which OpenKeyFile checks when the file is read back.
        /// </summary>
        internal void ExportTable(string tableName, DataTable source, string fileName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = fileName == string.Empty ? CommonCore.Properties.Resources.sExport : fileName;
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.ValidateNames = true;
            saveFileDialog.InitialDirectory = ExportFolder;
            if (saveFileDialog.ShowDialog() == true)
            {
                source.TableName = tableName;
                source.WriteXml(saveFileDialog.FileName, XmlWriteMode.WriteSchema);
                ShowFileMessage(saveFileDialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
            }
        }

        /// <summary>
        /// Reads a table that ExportTable saved; a file of another table (or one that does not load)
        /// is refused with a message, a cancelled dialog without one.
        /// </summary>
        internal DisplayMode.ImportResult OpenKeyFile(string tableName)
        {
            DataTable table = new DataTable();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = ExportFolder;
            if (openFileDialog.ShowDialog() != true)
                return new DisplayMode.ImportResult { Success = false };
            try { table.ReadXml(openFileDialog.FileName); } catch { table.TableName = string.Empty; }
            if (table.TableName != tableName)
            {
                ShowMessage(CommonCore.Properties.Resources.sNespravnySoubor);
                return new DisplayMode.ImportResult { Success = false, FilePath = openFileDialog.FileName };
            }
            return new DisplayMode.ImportResult { Success = true, Table = table, Message = CommonCore.Properties.Resources.sPrikazProveden, FilePath = openFileDialog.FileName };
        }

        /// <summary>
        /// The shared fields that the CommunicationContext handlers (MainWindow.CommunicationContext.cs) work through:
        /// the window, the device, the event's arguments and sender, and the answer they give back.
        /// </summary>
        private sealed partial class CommunicationContext
        {
            public MainWindow Owner;
            public Telves.Comms.Core.Devices.ElgasIIDevice Device;
            public Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs Args;
            public Telves.Comms.Core.DataFabric.PARAM.EventReturn Result;
            public object Sender;
        }

        /// <summary>
        /// The product name for the executable name the program runs under (DisplayMode.ProductNames
        /// against ProductTitles); ProductName keeps its value when no name matches.
        /// </summary>
        internal string ResolveProductName()
        {
            AppName = System.AppDomain.CurrentDomain.FriendlyName;
            for (int i = 0; i < DisplayMode.ProductNames.Length; i++)
            {
                if (AppName == DisplayMode.ProductNames[i])
                    ProductName = DisplayMode.ProductTitles[i];
            }
            return ProductName;
        }

        /// <summary>Set when a ProcessAsync action failed; cleared at the start of each action.</summary>
        internal bool commandFailed;

        /// <summary>
        /// On the first start (start counter 1) greets the user and opens the settings tab, as the
        /// settings action (mode 16) of ProcessAsync opens it.
        /// </summary>
        internal void ShowWelcomeIfFirstRun()
        {
            if (StartupStage == 1)
            {
                ShowMessage(CommonCore.Properties.Resources.sVitejteText);
                CloseTab(GetTabTitle((DisplayMode.ConfigMode)16));
                eventLogPanel = new SettingsWindow3(this);
                OpenTab((DisplayMode.ConfigMode)16, eventLogPanel);
            }
        }

        /// <summary>
        /// The EEPROM user area of the first reading head (DeviceWindow.ReadUserArea), read once by
        /// LoadSerialFromDevice; null until then.
        /// </summary>
        internal byte[] headUserArea;

        /// <summary>
        /// The window title: the product name, with the key owner and variant when both are known
        /// (as the Configuration version's constructor sets its title).
        /// </summary>
        internal void UpdateTitle()
        {
            FocusTarget.Title = ProductName;
            if (KeyOwner != string.Empty && KeyVariant != string.Empty)
                FocusTarget.Title = FocusTarget.Title + " - " + KeyOwner + " (" + KeyVariant + ")";
        }

        /// <summary>The two logos show the product and the data folder (the Configuration version's UpdateToolTips).</summary>
        internal void UpdateToolTips()
        {
            SecondImage.ToolTip = CreateWarningPanel(ProductName + " - " + DataFolder);
            IconImage.ToolTip = CreateWarningPanel(ProductName + " - " + DataFolder);
        }

        /// <summary>
        /// A date as the parameter window's date boxes show and parse it (DateEntryView reads
        /// CultureHelper.FormatCasu back); the Configuration version's FormatDateShort.
        /// </summary>
        internal string FormatDateTime(System.DateTime date)
        {
            return date.ToString(CommonCore.CultureHelper.FormatCasu);
        }

        /// <summary>
        /// How many reading heads DeviceWindow found on its last scan (also when the scan failed
        /// part way); the Configuration MainWindow keeps the same count under this name.
        /// </summary>
        internal int DeviceCount;

        /// <summary>
        /// The station notes last read from a device database (SqliteStore.ReadDeviceRecord) that
        /// the archive window shows; the Resources version keeps them as ViewSettingsState.
        /// </summary>
        internal AccessKind.RecordEntry ConnectionInfo = new AccessKind.RecordEntry();

        /// <summary>
        /// Whether a database table shown in the archive window is cut to the asked date range
        /// besides the role that always may. Nothing shows which other keys may, so none does.
        /// </summary>
        internal bool IsFilterAllowed()
        {
            return false;
        }

        /// <summary>
        /// An XLS export writes its values in the chosen culture (the Configuration version sets
        /// DataFormats.CultureName to its UI culture at the same place).
        /// </summary>
        internal void ConfigureExport(Spire.DataExport.XLS.CellExport export)
        {
            export.DataFormats.CultureName = CommonCore.CultureHelper.zvolenyCulture.Name;
        }

        /// <summary>
        /// Whether a device command ends with its confirmation; a command sequence (the parameter
        /// window's Elcor3 firmware branch) turns it off while it runs.
        /// </summary>
        internal bool showResultMessage = true;

        /// <summary>
        /// The parameter window's one-channel check (step four then shows the third analog input
        /// only). No device property names it: the radio button picks the input.
        /// </summary>
        internal bool jeVolKanal(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        /// <summary>
        /// Whether an Elcor3 device's pressure and temperature unit lists are cut to their first two
        /// units (Configuration's IsForeignProduct at the same call). No device property names it:
        /// every unit stays listed.
        /// </summary>
        internal bool dje_zLY49GLPTMRRDHCQ_ejd(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        /// <summary>
        /// A column of the module dump dialog's sensor table: the second text is its caption (the
        /// rows hold texts, numbers and the sensor node itself, so the column takes any object).
        /// </summary>
        internal void AddCaptionedColumn(DataTable table, string columnName, string caption)
        {
            table.Columns.Add(columnName, typeof(object)).Caption = caption;
        }

        /// <summary>
        /// Whether the tree is an E2 device's (ParamEditor's IsSensorNode at the same place of its
        /// module window): the module dump then lists the device's own correction counters.
        /// </summary>
        internal bool IsSensorNode(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return tree.SystemData.Typ == Telves.Comms.Core.Enums.TYP.E2;
        }

        /// <summary>
        /// Whether a counter's unit is checked against the reference unit (the parameter window's
        /// red unit note and its temperature list; the calculator's and ParamEditor's editors ask
        /// the same of their host, and no version holds the rule): no unit is flagged or hidden.
        /// </summary>
        internal bool IsUnitCheckEnabled(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }
    }
}
