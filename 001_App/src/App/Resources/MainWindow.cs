/*
 * Sets up the main application window: the constructor builds per-user data folders under the
 * Personal folder, loads the configuration tables, increments a counter stored in ConfigTable and
 * saves it, then picks a culture from a stored setting before InitializeComponent creates the
 * named controls. After the XAML is loaded it reloads configuration, checks the license and
 * applies a device view chosen by the AppDomain friendly name. For one device version it shuts the
 * application down unless the HASP key's PoradoveCisloKlice appears in one of two code lists. It
 * then saves four tables as XML in DataFolder2, registers a user-request handler, loads key
 * material and shows or hides buttons according to HASP.HaspInfo flags. Every control access comes
 * after InitializeComponent, and the culture is applied before it.
 */
using AHoHASP;
using DevExpress.Xpf.Core;
using KeyManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Win.Channels;

namespace App.Resources
{
    public sealed partial class MainWindow : Window
    {
        private readonly CommunicationChannelFactory channelFactory = new CommunicationChannelFactory();

        /// <summary>
        /// These tables start empty and are filled elsewhere; the constructor needs ConfigTable to
        /// have at least one row after LoadConfiguration, because it reads row 0 directly.
        /// </summary>
        public DataTable DevicesTable = new DataTable();

        public DataTable ExtraSettings = new DataTable();

        public DataTable AlarmsTable = new DataTable();

        public DataTable ConfigTable = new DataTable();

        public DataTable ArchiveTable = new DataTable();

        public DataTable DefaultEntries = new DataTable();

        public DataTable ChannelTable = new DataTable();

        public CodeEntry ScanSettingsInstance = default(CodeEntry);

        public string ApplicationDataFolder = string.Empty;

        /// <summary>
        /// DataFolder first holds the Personal folder and is then rebuilt with an
        /// environment-specific subfolder; ActiveVersion, BackupFolder and DataFolder2 are each
        /// derived from that rebuilt value.
        /// </summary>
        public string DataFolder = string.Empty;

        public string ActiveVersion = string.Empty;

        public string BackupFolder = string.Empty;

        public string DataFolder2 = string.Empty;

        public string LicenseOwner = string.Empty;

        public string LicenseVariant = string.Empty;

        private DispatcherTimer refreshTimer = new DispatcherTimer();

        public ConfigTables.ConnectionState LinkState = (ConfigTables.ConnectionState)(-1);

        /// <summary>
        /// The same string-table entry is passed to ApplyDeviceView for the device labels at
        /// indexes 0, 3, 4, 5 and 6.
        /// </summary>
        internal string DefaultKey = StringTable.Get(1752812108);

        internal string ErrorLog = string.Empty;

        public ConfigTables.ButtonId DisplayMode = (ConfigTables.ButtonId)10;

        internal string DeviceId = string.Empty;

        internal string BaseTitle = string.Empty;

        internal Image DeviceImage = new Image();

        internal BitmapImage DeviceBitmap = new BitmapImage();

        internal string ErrorMessage = string.Empty;

        internal string Password = string.Empty;

        internal bool IsReady = true;

        internal string Notes = string.Empty;

        internal string ReportTitle = string.Empty;

        public DeviceSettings SelectedRecord = default(DeviceSettings);

        public AccessKind.RecordEntry ViewSettingsState = new AccessKind.RecordEntry();

        internal bool IsAutoRefresh = true;

        public ConfigTables.ConfigDescriptor ConfigFile = default(ConfigTables.ConfigDescriptor);

        private string lastPath = string.Empty;

        private string lastMode = string.Empty;

        private bool exportReady = false;

        private string lastError = string.Empty;

        /// <summary>
        /// flag is negated before it reaches CheckLicense.
        /// </summary>
        public MainWindow(bool flag)
        {
            if (HASP.HaspInfo == null)
            {
                ClassCryptKeys classCryptKeys = new ClassCryptKeys();
            }

            // Registered on the current AppDomain, so an exception left unhandled on any thread
            // shows only its Message (no stack trace) and then ends the process with exit code -1.
            AppDomain.CurrentDomain.UnhandledException += delegate (object sender, UnhandledExceptionEventArgs e)
            {
                Exception ex = (Exception)e.ExceptionObject;
                ShowError(ex.Message);
                Environment.Exit(-1);
            };

            base.WindowState = WindowState.Maximized;

            ApplicationThemeHelper.UseLegacyDefaultTheme = true;

            // Fetches a Style from application resources by key and stores it under the
            // DataGridColumnHeader type key, which makes it the implicit style for every column
            // header in the application.
            IDictionary resources = System.Windows.Application.Current.Resources;
            Style value = (Style)resources[StringTable.Get(1752800760)];
            resources[typeof(DataGridColumnHeader)] = value;
            ApplicationDataFolder = GetAppSubfolder(string.Empty);
            DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The directory created here ends with a different string-table entry than the
            // DataFolder value built on the next line, which has the same separator entry on both
            // sides of the environment name; DetectEnvironmentName is called once for each.
            Directory.CreateDirectory(DataFolder + StringTable.Get(1752800651) + DetectEnvironmentName() + StringTable.Get(1752800643));
            DataFolder = DataFolder + StringTable.Get(1752800651) + DetectEnvironmentName() + StringTable.Get(1752800651);
            // These three fields start as string.Empty, so each ends up as DataFolder followed by
            // its own suffix.
            ActiveVersion = ActiveVersion + DataFolder + StringTable.Get(1752800663);
            BackupFolder = BackupFolder + DataFolder + StringTable.Get(1752800683);
            DataFolder2 = DataFolder2 + DataFolder + StringTable.Get(1752800702);
            // Directory.CreateDirectory also creates missing parents and does nothing when the
            // folder exists, so repeating these calls on every start is harmless.
            Directory.CreateDirectory(ActiveVersion);
            Directory.CreateDirectory(BackupFolder);
            Directory.CreateDirectory(DataFolder2);
            // The connection string wraps the ActiveVersion path between two string-table entries
            // and is set before LoadConfiguration runs.
            ConfigFile.ConnectionString = StringTable.Get(1752800267) + ActiveVersion + StringTable.Get(1752800837);
            LoadConfiguration();
            tabItems = new List<TabItem>();
            // The counter is read from row 0 only, incremented, and written back to every row, so
            // all rows agree afterwards; for example, if row 0 holds 4 and row 1 holds 3, both end
            // with 5.
            Version = ConfigTable.Rows[0].Field<int>(StringTable.Get(1752800878));
            int field = Version + 1;
            Version = field;
            foreach (DataRow row in ConfigTable.Rows)
            {
                row.SetField<int>(StringTable.Get(1752800878), Version);
            }

            // DataTable.WriteXml throws when TableName is empty, so the name is set before each
            // save; WriteSchema embeds the schema so column types survive a later read.
            ConfigTable.TableName = StringTable.Get(1752821023);
            ConfigTable.WriteXml(DataFolder2 + StringTable.Get(1752821028), XmlWriteMode.WriteSchema);
            IsDataWritten = true;
            // This value from row 0 chooses the culture in the switch below.
            int field2 = ConfigTable.Rows[0].Field<int>(StringTable.Get(1752800881));
            // Version equals 1 only if the stored counter was 0 before the increment. In that
            // case, when the domain name matches the second label, the selector is forced to 2,
            // stored in every row and saved again.
            if (AppDomainName == ConfigTables.PrimaryLabels[1] && Version == 1)
            {
                field2 = 2;
                foreach (DataRow row in ConfigTable.Rows)
                {
                    row.SetField<int?>(StringTable.Get(1752800881), field2);
                }

                ConfigTable.TableName = StringTable.Get(1752821023);
                ConfigTable.WriteXml(DataFolder2 + StringTable.Get(1752821028), XmlWriteMode.WriteSchema);
            }

            // Each case passes its own pair of string-table entries to ApplyCultureSettings. Cases
            // 11, 12 and 21 make no call and leave the thread culture unchanged, and any unlisted
            // value, for example 25, uses the same pair as case 1.
            switch (field2)
            {
                case 0:
                    ApplyCultureSettings(StringTable.Get(1752800814), StringTable.Get(1752815719));
                    break;
                case 1:
                    ApplyCultureSettings(StringTable.Get(1752800802), StringTable.Get(1752815641));
                    break;
                case 2:
                    ApplyCultureSettings(StringTable.Get(1752800822), StringTable.Get(1752815719));
                    break;
                case 3:
                    ApplyCultureSettings(StringTable.Get(1752800975), StringTable.Get(1752815719));
                    break;
                case 4:
                    ApplyCultureSettings(StringTable.Get(1752800960), StringTable.Get(1752815719));
                    break;
                case 5:
                    ApplyCultureSettings(StringTable.Get(1752800985), StringTable.Get(1752815719));
                    break;
                case 6:
                    ApplyCultureSettings(StringTable.Get(1752801005), StringTable.Get(1752815719));
                    break;
                case 7:
                    ApplyCultureSettings(StringTable.Get(1752800998), StringTable.Get(1752815719));
                    break;
                case 8:
                    ApplyCultureSettings(StringTable.Get(1752801018), StringTable.Get(1752815719));
                    break;
                case 9:
                    ApplyCultureSettings(StringTable.Get(1752801011), StringTable.Get(1752815719));
                    break;
                case 10:
                    ApplyCultureSettings(StringTable.Get(1752800900), StringTable.Get(1752815719));
                    break;
                case 11:
                    break;
                case 12:
                    break;
                case 13:
                    ApplyCultureSettings(StringTable.Get(1752800925), StringTable.Get(1752815719));
                    break;
                case 14:
                    ApplyCultureSettings(StringTable.Get(1752800915), StringTable.Get(1752815719));
                    break;
                case 15:
                    ApplyCultureSettings(StringTable.Get(1752800929), StringTable.Get(1752815719));
                    break;
                case 16:
                    ApplyCultureSettings(StringTable.Get(1752800949), StringTable.Get(1752815641));
                    break;
                case 17:
                    // Case 17 uses the case-1 pair only when DeviceVersion is 16; otherwise it
                    // uses its own entry.
                    if (DeviceVersion == (OEM_Version)16)
                    {
                        ApplyCultureSettings(StringTable.Get(1752800802), StringTable.Get(1752815641));
                    }
                    else
                    {
                        ApplyCultureSettings(StringTable.Get(1752801097), StringTable.Get(1752815719));
                    }

                    break;
                case 18:
                    ApplyCultureSettings(StringTable.Get(1752801117), StringTable.Get(1752815719));
                    break;
                case 19:
                    ApplyCultureSettings(StringTable.Get(1752801105), StringTable.Get(1752815719));
                    break;
                case 20:
                    ApplyCultureSettings(StringTable.Get(1752801125), StringTable.Get(1752815719));
                    break;
                case 21:
                    break;
                default:
                    ApplyCultureSettings(StringTable.Get(1752800802), StringTable.Get(1752815641));
                    break;
            }

            // Captured after ApplyCultureSettings, so Culture reflects whatever that call set, or
            // the unchanged thread culture for cases 11, 12 and 21.
            Culture = Thread.CurrentThread.CurrentCulture;

            // WPF formats bound values using an element's Language rather than the thread culture,
            // so the window's Language is aligned with it here and is inherited by the child
            // elements.
            base.Language = XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            // LoadConfiguration runs a second time, now after InitializeComponent has created the
            // controls.
            LoadConfiguration();
            CheckLicense(!flag);
            // For the default AppDomain the friendly name is normally the executable's file name,
            // so the name of the program file selects which ApplyDeviceView call runs below.
            AppDomainName = AppDomain.CurrentDomain.FriendlyName;

            // These are independent ifs compared against fixed labels; when none matches, no
            // device view is applied. The calls for labels 0, 3, 4 and 5 pass the same strings and
            // differ only in OEM_Version (0, 7, 6, 7) and DeviceKind (0, 3, 4, 5), the second
            // argument for label 0 being the only other difference.
            if (AppDomainName == ConfigTables.PrimaryLabels[0])
            {
                ApplyDeviceView(StringTable.Get(1752801142), StringTable.Get(1752801142), StringTable.Get(1752801029), 0.1, StringTable.Get(1752801060), StringTable.Get(1752801231), (OEM_Version)0, (ConfigTables.DeviceKind)0, StringTable.Get(1752801239), StringTable.Get(1752801250), StringTable.Get(1752812108), StringTable.Get(1752801165));
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[1])
            {
                ApplyDeviceView(StringTable.Get(1752801172), StringTable.Get(1752801172), StringTable.Get(1752801187), 0.3, StringTable.Get(1752799309), StringTable.Get(1752799309), (OEM_Version)4, (ConfigTables.DeviceKind)1, StringTable.Get(1752799322), StringTable.Get(1752799332), StringTable.Get(1752799346), StringTable.Get(1752799239));
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[2])
            {
                ApplyDeviceView(StringTable.Get(1752799250), StringTable.Get(1752799250), StringTable.Get(1752799295), 0.3, StringTable.Get(1752799435), StringTable.Get(1752799435), (OEM_Version)16, (ConfigTables.DeviceKind)2, StringTable.Get(1752799442), StringTable.Get(1752799250), StringTable.Get(1752799479), StringTable.Get(1752799250));
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[3])
            {
                ApplyDeviceView(StringTable.Get(1752801142), StringTable.Get(1752801142), StringTable.Get(1752801029), 0.1, StringTable.Get(1752801060), StringTable.Get(1752801231), (OEM_Version)7, (ConfigTables.DeviceKind)3, StringTable.Get(1752799367), StringTable.Get(1752801250), StringTable.Get(1752812108), StringTable.Get(1752801165));
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[4])
            {
                ApplyDeviceView(StringTable.Get(1752801142), StringTable.Get(1752801142), StringTable.Get(1752801029), 0.1, StringTable.Get(1752801060), StringTable.Get(1752801231), (OEM_Version)6, (ConfigTables.DeviceKind)4, StringTable.Get(1752799367), StringTable.Get(1752801250), StringTable.Get(1752812108), StringTable.Get(1752801165));
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[5])
            {
                ApplyDeviceView(StringTable.Get(1752801142), StringTable.Get(1752801142), StringTable.Get(1752801029), 0.1, StringTable.Get(1752801060), StringTable.Get(1752801231), (OEM_Version)7, (ConfigTables.DeviceKind)5, StringTable.Get(1752799367), StringTable.Get(1752801250), StringTable.Get(1752812108), StringTable.Get(1752801165));
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[6])
            {
                ApplyDeviceView(StringTable.Get(1752799403), StringTable.Get(1752799403), StringTable.Get(1752799564), 0.1, StringTable.Get(1752801060), StringTable.Get(1752801231), (OEM_Version)17, (ConfigTables.DeviceKind)6, StringTable.Get(1752799572), StringTable.Get(1752799403), StringTable.Get(1752812108), StringTable.Get(1752799403));
            }

            // This check runs only for device version 7 with VariantaSW below 4; the key passes if
            // its PoradoveCisloKlice appears in either list, and both loops scan every entry
            // without stopping early.
            if (DeviceVersion == (OEM_Version)7 && (int)HASP.HaspInfo.VariantaSW < 4)
            {
                bool isKnownKey = false;
                for (int i = 0; i < ConfigTables.PrimaryCodes.Length; i++)
                {
                    if (HASP.HaspInfo.PoradoveCisloKlice == ConfigTables.PrimaryCodes[i])
                    {
                        isKnownKey = true;
                    }
                }

                for (int i = 0; i < ConfigTables.SecondaryCodes.Length; i++)
                {
                    if (HASP.HaspInfo.PoradoveCisloKlice == ConfigTables.SecondaryCodes[i])
                    {
                        isKnownKey = true;
                    }
                }

                if (!isKnownKey)
                {
                    ShowError(Strings.FetchLabel106());
                    // Application.Shutdown returns to this constructor, so the steps below still
                    // run before the application exits.
                    System.Windows.Application.Current.Shutdown();
                }
            }

            // Values are replaced before the tables are saved, so the XML files in DataFolder2
            // hold the replaced data.
            ReplaceRowValues(DevicesTable);
            ReplaceRowValues(ExtraSettings);
            ReplaceRowValues(AlarmsTable);
            ReplaceRowValues(DefaultEntries);
            AlarmsTable.WriteXml(DataFolder2 + StringTable.Get(1752820041), XmlWriteMode.WriteSchema);
            DevicesTable.WriteXml(DataFolder2 + StringTable.Get(1752819844), XmlWriteMode.WriteSchema);
            ExtraSettings.WriteXml(DataFolder2 + StringTable.Get(1752799612), XmlWriteMode.WriteSchema);
            DefaultEntries.WriteXml(DataFolder2 + StringTable.Get(1752821564), XmlWriteMode.WriteSchema);
            UpdateToolTips();
            UpdateHardwareButton();

            // This compares against the same string-table entry that case 2 passes to
            // ApplyCultureSettings, so the logo changes follow that selector. Thickness is a
            // struct, so the margin is copied, changed and assigned back; changing
            // LogoViewbox.Margin.Left directly would not compile.
            if (Culture.Name == StringTable.Get(1752800822))
            {
                LogoImage2.Visibility = Visibility.Collapsed;
                LogoViewbox.MaxWidth = 150.0;
                LogoText.Width = 149.0;
                Thickness margin = LogoViewbox.Margin;
                margin.Left = 10.0;
                LogoViewbox.Margin = margin;
            }

            // Routes user requests to ProcessUserRequest with this window as the owner.
            PARAM.RegisterUserReq(this, new PARAM.UserRequest(ProcessUserRequest), (PARAM.EventReturn)0);
            SetPanelVisibility(this, (ConfigTables.PanelKind)0, Visibility.Visible);
            // The path passed to SetSafer lies inside ActiveVersion, whose directory was created
            // earlier in this constructor.
            ClassKeyManager.SetSafer(ActiveVersion + StringTable.Get(1752819353));
            ChannelTable = BuildCounterTable();
            // LoadEncryptedConfig is called before ConfigStream is read and parsed into the key
            // table.
            LoadEncryptedConfig();
            StoreKeysInTable(ParseKeyFile(ConfigStream));

            // Applies only when jeTovarniKlic is false and row 0 holds 0 in this column; the
            // column is then set to 1 in every row and the table is saved.
            if (!HASP.HaspInfo.jeTovarniKlic && ConfigTable.Rows[0].Field<int>(StringTable.Get(1752818847)) == 0)
            {
                foreach (DataRow row in ConfigTable.Rows)
                {
                    row.SetField<int?>(StringTable.Get(1752818847), 1);
                }

                ConfigTable.TableName = StringTable.Get(1752821023);
                ConfigTable.WriteXml(DataFolder2 + StringTable.Get(1752821028), XmlWriteMode.WriteSchema);
            }

            InfoIcon.ToolTip = CreateMessagePanel(Strings.Message121());
            // These three start collapsed. The flag check below can reveal ContentPanel and
            // DeveloperButton, but nothing in this constructor shows CollapseButton again.
            ContentPanel.Visibility = Visibility.Collapsed;
            DeveloperButton.Visibility = Visibility.Collapsed;
            CollapseButton.Visibility = Visibility.Collapsed;

            // Either flag enables the extra panel, the tooltips and the command list.
            // RefreshButton and SyncButton get the same text, and LicensedTab also needs
            // jeJochecKlic.
            if (HASP.HaspInfo.Je_VYVOJ_CELY || HASP.HaspInfo.Je_OBCHODNI)
            {
                ContentPanel.Visibility = Visibility.Visible;
                DeveloperButton.Visibility = Visibility.Visible;
                ExportButton.ToolTip = CreateMessagePanel(StringTable.Get(1752799491));
                ViewButton.ToolTip = CreateMessagePanel(StringTable.Get(1752799706));
                PrintButton.ToolTip = CreateMessagePanel(StringTable.Get(1752799809));
                HelpButton.ToolTip = CreateMessagePanel(StringTable.Get(1752800117));
                ConnectButton.ToolTip = CreateMessagePanel(StringTable.Get(1752800158));
                StatusButton2.ToolTip = CreateMessagePanel(StringTable.Get(1752798213));
                ResetButton.ToolTip = CreateMessagePanel(StringTable.Get(1752798593));
                RefreshButton.ToolTip = CreateMessagePanel(StringTable.Get(1752798980));
                SyncButton.ToolTip = CreateMessagePanel(StringTable.Get(1752798980));
                FilterButton.ToolTip = CreateMessagePanel(StringTable.Get(1752799178));
                InfoButton.ToolTip = CreateMessagePanel(StringTable.Get(1752797193));
                if (HASP.HaspInfo.jeJochecKlic)
                {
                    LicensedTab.Visibility = Visibility.Visible;
                }

                LabelButton.Label = AppResources.LocalizedString1752769033;
                // Adds one item per COMMAND value, with the enum name as text and the value in
                // Tag; Enum.GetValues returns the values sorted by magnitude.
                foreach (COMMAND command in Enum.GetValues(typeof(COMMAND)))
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = command.ToString();
                    item.Tag = command;
                    CommandSelector.Items.Add(item);
                }

                // Selects the first item whose tag is COMMAND value 9; if no such value exists,
                // nothing is selected.
                foreach (ComboBoxItem item in CommandSelector.Items)
                {
                    if ((COMMAND)item.Tag == (COMMAND)9)
                    {
                        CommandSelector.SelectedItem = item;
                        break;
                    }
                }
            }

            ActiveWindow.Title = BaseTitle + StringTable.Get(1752817651) + BuildVersionString();
            // Owner and variant are appended only when both are non-empty.
            if (LicenseOwner != string.Empty && LicenseVariant != string.Empty)
            {
                ActiveWindow.Title = ActiveWindow.Title + StringTable.Get(1752817651) + LicenseOwner + StringTable.Get(1752816773) + LicenseVariant + StringTable.Get(1752797564);
            }

            // The tooltip text alternates fixed string-table entries with localized strings.
            ConnectionIcon.ToolTip = CreateMessagePanel(StringTable.Get(1752797557) + Strings.LocalizedText20() + StringTable.Get(1752797451) + Strings.LocalizedText196 + StringTable.Get(1752797466) + Strings.Text079 + StringTable.Get(1752797481) + Strings.Label188 + StringTable.Get(1752797496) + Strings.Label158 + StringTable.Get(1752797647) + AppResources.Text46 + StringTable.Get(1752797662) + global::App.Resources.Resources.LocalizedText1562 + StringTable.Get(1752815692));
            DeveloperButton.ToolTip = CreateMessagePanel(StringTable.Get(1752797677));
            CollapseButton.ToolTip = CreateMessagePanel(StringTable.Get(1752797685));
            ServiceButton.Visibility = Visibility.Collapsed;
            // ServiceButton is shown only when VariantaSW is 3 or higher.
            if ((int)HASP.HaspInfo.VariantaSW >= 3)
            {
                ServiceButton.Visibility = Visibility.Visible;
            }

            DetailView2 = new SqliteStore();
            SetLicenseButtonVisibility(false);
            UpdateVisibility();
            // Set after UpdateVisibility, so ExtraButton stays collapsed whatever that call did to
            // it.
            ExtraButton.Visibility = Visibility.Collapsed;
            // ExportAsync is invoked last, after every table, folder and control above is set up.
            ExportAsync();
        }
    }
}
