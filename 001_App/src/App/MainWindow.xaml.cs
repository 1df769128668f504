/*
 * Builds the main window of the setup tool in one constructor that runs a fixed sequence. It
 * creates the per-user data, archive, export and settings folders, loads the tables, bumps and
 * saves a start counter, picks the UI language and only then builds the XAML controls. After the
 * controls exist, it applies branding chosen from the executable's name, checks licence keys for
 * one product variant, rewrites protocol names in four tables and saves them as XML, and binds
 * those tables to grids. Tooltips, panel visibility and drag-and-drop are then set according to
 * the HASP.HaspInfo key fields. Every settings change follows one pattern: set a column on every
 * row of SettingsTable, then write the whole table with its schema into SettingsFolder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using AHoHASP;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver.Channels;
using CommonCore;
using Microsoft.Win32;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using ComboBox = System.Windows.Controls.ComboBox;
using Label = System.Windows.Controls.Label;
using MessageBox = System.Windows.MessageBox;
using ProgressBar = System.Windows.Controls.ProgressBar;
using ToolTip = System.Windows.Controls.ToolTip;
using System.Windows.Markup;
using KeyManager;
using System.Web;
using System.Windows.Shapes;
using DevExpress.Xpf.Core;
using Polygon = System.Windows.Shapes.Polygon;
using Rectangle = System.Windows.Shapes.Rectangle;
using LockManager;
using CheckBox = System.Windows.Controls.CheckBox;
using Path = System.Windows.Shapes.Path;
using Point = System.Windows.Point;

namespace App
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        #region Declaration

        private readonly CommunicationChannelFactory channelFactory = new CommunicationChannelFactory();
        /// <summary>
        /// InitializeData fills these tables; the constructor rewrites protocol names in the first
        /// three and in ArchiveTable, then saves each of those four as XML into SettingsFolder.
        /// </summary>
        public DataTable ParameterTable = new DataTable();
        public DataTable ProtocolTable = new DataTable();
        public DataTable DeviceTable = new DataTable();
        /// <summary>
        /// Every change the constructor makes sets a column on all rows of SettingsTable before
        /// saving, and values are always read back from the first row.
        /// </summary>
        public DataTable SettingsTable = new DataTable();

        public DataTable CertificateTable = new DataTable();

        public DataTable ArchiveTable = new DataTable();

        public PasswordId Config = default(PasswordId);

        /// <summary>
        /// The folder paths start empty and are filled in the constructor; because they are empty
        /// when the concatenation runs, ArchiveFolder, ExportFolder and SettingsFolder each end up
        /// as DataFolder plus a suffix.
        /// </summary>
        public string AppDataRoot = string.Empty;
        public string DataFolder = string.Empty;
        public string ArchiveFolder = string.Empty;
        public string ExportFolder = string.Empty;
        public string SettingsFolder = string.Empty;
        public string KeyOwner = string.Empty;
        public string KeyVariant = string.Empty;

        private DispatcherTimer refreshTimer = new DispatcherTimer();

        public DisplayMode.StartMode CurrentStartMode =
            DisplayMode.StartMode.nastavenEditBloku;

        public DisplayMode.ConfigMode Level =
            DisplayMode.ConfigMode.neznamaVerze;

        internal string DeviceCode = string.Empty;

        internal string ProductName = string.Empty;

        internal System.Windows.Controls.Image HeaderImage = new System.Windows.Controls.Image();

        internal BitmapImage BackgroundImage = new BitmapImage();
        internal string Title = StringTable.Get(-434671859);
        internal string LastError = string.Empty;
        internal string DroppedPath = string.Empty;
        internal string Footer = string.Empty;
        /// <summary>
        /// These flags start as true, and the constructor never changes them.
        /// </summary>
        internal bool IsSetupComplete = true;
        internal bool FactoryKeyWarned = true;
        internal bool IsAuthorized = true;
        internal string StatusText = string.Empty;

        public FileSettings CurrentFileSettings = default(FileSettings);

        public DisplayMode.AccessLevel Access = default(DisplayMode.AccessLevel);

        internal bool IsInitialLoad = true;
        public DisplayMode.PathSettings Paths;
        private string firstLine = string.Empty;
        private string secondLine = string.Empty;
        private bool isBusy = false;
        private string lastMessage = string.Empty;

        #endregion

        #region Standard Function

        /// <summary>
        /// isRestart only reaches the hardware-change check, which receives its negation: a normal
        /// start passes true and a restart passes false.
        /// </summary>
        public MainWindow(bool isRestart)
        {
            // The constructor reads key fields of HASP.HaspInfo throughout, so a ClassCryptKeys
            // instance is created first whenever HaspInfo is still null; the instance itself is
            // not kept.
            if (HASP.HaspInfo == null) new ClassCryptKeys();

            // Registered before any folder or table work, so exceptions left unhandled by later
            // steps, on any thread, reach HandleUnhandledException.
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;

            WindowState = WindowState.Maximized;
            ApplicationThemeHelper.UseLegacyDefaultTheme = true;

            ResourceDictionary resources = System.Windows.Application.Current.Resources;
            // Storing this style under the DataGridColumnHeader type key in application resources
            // makes it the implicit style for every column header in the application, not just
            // this window.
            Style headerStyle =
                (Style) resources[StringTable.Get(-434691595)];
            resources[typeof(DataGridColumnHeader)] = headerStyle;
            AppDataRoot = EnsureSubdirectory(string.Empty);
            DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Directory.CreateDirectory also creates missing parent folders and does not fail when
            // the folder already exists, so repeating this on every start is harmless.
            Directory.CreateDirectory(DataFolder + StringTable.Get(-434691688) + ResolveProductName() + StringTable.Get(-434691696));
            // DataFolder is rebuilt from the documents folder with a trailing suffix, and the
            // three subfolders below are appended directly to it.
            DataFolder = DataFolder + StringTable.Get(-434691688) + ResolveProductName() + StringTable.Get(-434691688);
            ArchiveFolder = ArchiveFolder + DataFolder + StringTable.Get(-434691700);
            ExportFolder = ExportFolder + DataFolder + StringTable.Get(-434691656);
            SettingsFolder = SettingsFolder + DataFolder + StringTable.Get(-434691657);
            // All three subfolders must exist before anything is written, because the settings XML
            // files and the KeyManager path below point into them.
            Directory.CreateDirectory(ArchiveFolder);
            Directory.CreateDirectory(ExportFolder);
            Directory.CreateDirectory(SettingsFolder);
            // The connection string wraps ArchiveFolder between a fixed prefix and suffix, so its
            // data source lives inside the archive folder.
            Paths.ConnectionString = StringTable.Get(-434692032) + ArchiveFolder + StringTable.Get(-434691490);


            // This first load must leave SettingsTable with at least one row, because Rows[0] is
            // read next and an empty table throws IndexOutOfRangeException; Field<int> also throws
            // if that column holds DBNull.
            InitializeData();

            tabItems = new List<TabItem>();

            // The start counter is read from the first row and raised by one, so a stored 0
            // becomes 1, which marks a first launch below; the new value is written to every row
            // and saved at once.
            StartupStage = SettingsTable.Rows[0].Field<int>(StringTable.Get(-434691513));
            StartupStage++;
            foreach (DataRow row in SettingsTable.Rows)
                row.SetField(StringTable.Get(-434691513), StartupStage);
            // DataTable.WriteXml throws InvalidOperationException when TableName is empty, so the
            // name is set before every save.
            SettingsTable.TableName = StringTable.Get(-434680944);
            // WriteSchema stores the column types with the data, so the int columns read back as
            // int when the file is loaded again.
            SettingsTable.WriteXml(SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);

            isReadOnly = true;
            int languageId =
                SettingsTable.Rows[0].Field<int>(StringTable.Get(-434691486));
            // Only for ProductNames[1] on its first start (counter now 1) is the language forced
            // to id 2 and saved; on later starts the stored id is kept.
            if (AppName == DisplayMode.ProductNames[1] &&
                StartupStage == 1)
            {
                languageId = 2;
                foreach (DataRow row in SettingsTable.Rows)
                    row.SetField(StringTable.Get(-434691486), languageId);
                SettingsTable.TableName = StringTable.Get(-434680944);
                SettingsTable.WriteXml(SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);
            }

            // The language id is set before the culture is applied, and both happen before
            // InitializeComponent, so the controls built from XAML inherit the window's Language
            // in the chosen culture.
            CultureHelper.nastavJazykID(languageId);

            CultureHelper.nastavCulture();
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            InitializeComponent();

            // InitializeData runs a second time, now that the controls exist.
            InitializeData();

            CheckHardwareChange(!isRestart);

            // FriendlyName of the default domain is the executable's file name, so renaming the
            // executable changes which branding applies; if the name matches none of the seven
            // ProductNames entries, ApplyDeviceTheme is never called.
            AppName = AppDomain.CurrentDomain.FriendlyName;
            // Entries 0, 3, 4 and 5 pass the same text and image arguments, and entries 3, 4 and 5
            // differ only in OEM version and connection mode; entries 3 and 5 both pass
            // OEM_Version.TrIoMatt.
            if (AppName == DisplayMode.ProductNames[0])
                ApplyDeviceTheme(StringTable.Get(-434691577), StringTable.Get(-434691577), StringTable.Get(-434691530), 0.1, StringTable.Get(-434691375), StringTable.Get(-434691332), OEM_Version.BELROVAN, DisplayMode.ConnectionMode.HigVgCM, StringTable.Get(-434691356), StringTable.Get(-434691445), StringTable.Get(-434691394));
            else if (AppName == DisplayMode.ProductNames[1])
                ApplyDeviceTheme(StringTable.Get(-434691423), StringTable.Get(-434691423), StringTable.Get(-434691256), 0.3, StringTable.Get(-434691202), StringTable.Get(-434691202), OEM_Version.Active, DisplayMode.ConnectionMode.OrigoMovar, StringTable.Get(-434691229), StringTable.Get(-434691311), StringTable.Get(-434691269));
            else if (AppName == DisplayMode.ProductNames[2])
                ApplyDeviceTheme(StringTable.Get(-434691282), StringTable.Get(-434691282), StringTable.Get(-434691117), 0.3, StringTable.Get(-434691129), StringTable.Get(-434691129), OEM_Version.DRASATIX_I, DisplayMode.ConnectionMode.ActiveClear, StringTable.Get(-434691090), StringTable.Get(-434691282), StringTable.Get(-434691282));
            else if (AppName == DisplayMode.ProductNames[3])
                ApplyDeviceTheme(StringTable.Get(-434691577), StringTable.Get(-434691577), StringTable.Get(-434691530), 0.1, StringTable.Get(-434691375), StringTable.Get(-434691332), OEM_Version.TrIoMatt, DisplayMode.ConnectionMode.DRASATIX, StringTable.Get(-434691189), StringTable.Get(-434691445), StringTable.Get(-434691394));
            else if (AppName == DisplayMode.ProductNames[4])
                ApplyDeviceTheme(StringTable.Get(-434691577), StringTable.Get(-434691577), StringTable.Get(-434691530), 0.1, StringTable.Get(-434691375), StringTable.Get(-434691332), OEM_Version.TrIoFerro, DisplayMode.ConnectionMode.TrIoMatic, StringTable.Get(-434691189), StringTable.Get(-434691445), StringTable.Get(-434691394));
            else if (AppName == DisplayMode.ProductNames[5])
                ApplyDeviceTheme(StringTable.Get(-434691577), StringTable.Get(-434691577), StringTable.Get(-434691530), 0.1, StringTable.Get(-434691375), StringTable.Get(-434691332), OEM_Version.TrIoMatt, DisplayMode.ConnectionMode.TrIoFerro, StringTable.Get(-434691189), StringTable.Get(-434691445), StringTable.Get(-434691394));
            else if (AppName == DisplayMode.ProductNames[6])
                ApplyDeviceTheme(StringTable.Get(-434691145), StringTable.Get(-434691145), StringTable.Get(-434690980), 0.1, StringTable.Get(-434691375), StringTable.Get(-434691332), OEM_Version.DRASATIX_II, DisplayMode.ConnectionMode.OrigoNastavitelnyClear, StringTable.Get(-434691004), StringTable.Get(-434691145), StringTable.Get(-434691145));
            // When OemVersion is TrIoMatt and VariantaSW is below 4 (for example 3), the key must
            // match one of the two licence keys; otherwise an error is shown and application
            // shutdown is requested. At 4 or above, no key match is needed.
            if (OemVersion == OEM_Version.TrIoMatt && (int)HASP.HaspInfo.VariantaSW < 4)
                if (!(MatchesLicenseKey(DisplayMode.PrimaryLicenseKey) ||
                      MatchesLicenseKey(DisplayMode.SecondaryLicenseKey)))
                {
                    ShowError(CommonCore.Properties.Resources.sNemaPravoSetup);
                    System.Windows.Application.Current.Shutdown();
                }
            // Protocol names are replaced in the four tables before they are saved and bound, so
            // both the XML files and the grids carry the replaced names.
            ReplaceProtocolNames(ParameterTable);
            ReplaceProtocolNames(ProtocolTable);
            ReplaceProtocolNames(DeviceTable);
            ReplaceProtocolNames(ArchiveTable);
            // Each table is written with its schema under its own file name in SettingsFolder;
            // SettingsTable and CertificateTable are not saved in this step.
            DeviceTable.WriteXml(SettingsFolder + StringTable.Get(-434687716), XmlWriteMode.WriteSchema);
            ParameterTable.WriteXml(SettingsFolder + StringTable.Get(-434687661), XmlWriteMode.WriteSchema);
            ProtocolTable.WriteXml(SettingsFolder + StringTable.Get(-434690964), XmlWriteMode.WriteSchema);
            ArchiveTable.WriteXml(SettingsFolder + StringTable.Get(-434680397), XmlWriteMode.WriteSchema);

            // The logo tooltips name the data folder; the service button follows the OEM version.
            UpdateToolTips();
            UpdateServiceButton();
            // When CultureHelper.JeNemcina is set, the footer icon is hidden and
            // previewViewbox is narrowed to 150, with previewText at 149 inside it. Thickness
            // is a struct, so the margin is copied, its Left set to 10 and assigned back; changing
            // Margin.Left in place would not compile.
            if (CultureHelper.JeNemcina)
            {
                footerIcon.Visibility = Visibility.Hidden;
                previewViewbox.MaxWidth = 150;
                previewText.Width = 149;
                Thickness margin = previewViewbox.Margin;
                margin.Left = 10.0;
                previewViewbox.Margin = margin;
            }
            // Registers OnCommunicationEvent with PARAM as this window's user-request handler.
            PARAM.RegisterUserReq(this, new PARAM.UserRequest(OnCommunicationEvent), (PARAM.EventReturn)0);

            SetPanelVisibility(this, DisplayMode.PanelKind.formDRZENI, Visibility.Visible);

            // KeyManager receives a path inside ArchiveFolder, which already exists because it was
            // created above.
            KeyManager.ClassKeyManager.SetSafer(ArchiveFolder + StringTable.Get(-434685613));


            // This is a one-time flag: when jeTovarniKlic is false and the stored value is 0, the
            // value is set to 1 on every row and saved, so later starts skip this block.
            if (!HASP.HaspInfo.jeTovarniKlic &&
                SettingsTable.Rows[0].Field<int>(StringTable.Get(-434686115)) == 0)
            {
                foreach (DataRow row in SettingsTable.Rows)
                    row.SetField(StringTable.Get(-434686115), 1);
                SettingsTable.TableName = StringTable.Get(-434680944);
                SettingsTable.WriteXml(SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);
            }
            logoImage.ToolTip = CreateWarningPanel(CommonCore.Properties.Resources.sDomu);

            // All three controls start hidden; only a key with jeTovarniKlic shows ContentPanel
            // and CollapseButton, and ExpandButton stays hidden in both cases.
            ContentPanel.Visibility = Visibility.Hidden;
            CollapseButton.Visibility = Visibility.Hidden;
            ExpandButton.Visibility = Visibility.Hidden;

            if (HASP.HaspInfo.jeTovarniKlic)
            {
                ContentPanel.Visibility = Visibility.Visible;
                CollapseButton.Visibility = Visibility.Visible;
                // These tooltips are built only for that key, and with other keys the constructor
                // gives these buttons none; ButtonObjemKorbaDT and ButtonDelkaKorbaDT share one
                // text.
                saveButton.ToolTip = CreateWarningPanel(StringTable.Get(-434691057));
                printButton.ToolTip = CreateWarningPanel(StringTable.Get(-434690706));
                ButtonCyklusDT.ToolTip = CreateWarningPanel(StringTable.Get(-434690783));
                refreshRibbonButton.ToolTip = CreateWarningPanel(StringTable.Get(-434690648));
                searchButton.ToolTip = CreateWarningPanel(StringTable.Get(-434690236));
                newButton.ToolTip = CreateWarningPanel(StringTable.Get(-434690067));
                undoButton.ToolTip = CreateWarningPanel(StringTable.Get(-434689932));
                redoButton.ToolTip = CreateWarningPanel(StringTable.Get(-434689560));
                ButtonObjemKorbaDT.ToolTip = CreateWarningPanel(StringTable.Get(-434689161));
                ButtonDelkaKorbaDT.ToolTip = CreateWarningPanel(StringTable.Get(-434689161));
                scanButton.ToolTip = CreateWarningPanel(StringTable.Get(-434689231));
                filterButton.ToolTip = CreateWarningPanel(StringTable.Get(-434688912));
                ButtonZrychleniDT.ToolTip = CreateWarningPanel(StringTable.Get(-434688689));

                // ButtonPlnyBunkerDT gets its tooltip only when the PlnyBunker30DT feature is also
                // licensed.
                if (CheckLicenseFeature(DisplayMode.FeatureFlag.PlnyBunker30DT))
                    ButtonPlnyBunkerDT.ToolTip = CreateWarningPanel(StringTable.Get(-434688535));

                // homeTab is only ever made visible here, never hidden.
                if (HASP.HaspInfo.jeQualariaKlic)
                    homeTab.Visibility = Visibility.Visible;
                saveAsButton.Label = CommonCore.Properties.Resources.sSM_AMR;
            }

            UpdateTitle();
            // The tooltip interleaves fixed strings with localized resource texts, so its language
            // follows the culture chosen before InitializeComponent.
            connectionImage.ToolTip = CreateWarningPanel(StringTable.Get(-434688454) +
                               CommonCore.Properties.Resources.sHelp +
                               StringTable.Get(-434688460) +
                               CommonCore.Properties.Resources.sLupa +
                               StringTable.Get(-434688473) +
                               CommonCore.Properties.Resources.sDataSlozka +
                               StringTable.Get(-434688298) +
                               CommonCore.Properties.Resources.sParametryZPristroje +
                               StringTable.Get(-434688319) +
                               CommonCore.Properties.Resources.sOkamH +
                               StringTable.Get(-434688272) +
                               CommonCore.Properties.Resources.sArchivy + StringTable.Get(-434688285)
                               + CommonCore.Properties.Resources.sVseDoDT
                               + StringTable.Get(-434670351));
            CollapseButton.ToolTip = CreateWarningPanel(StringTable.Get(-434688366));
            ExpandButton.ToolTip = CreateWarningPanel(StringTable.Get(-434688326));

            dialogHelpButton.Visibility = Visibility.Hidden;
            // The help button's visibility depends on VariantaSW: a value of 2 keeps it hidden,
            // while 3 or higher shows it.
            if ((int)HASP.HaspInfo.VariantaSW >= 3)
                dialogHelpButton.Visibility = Visibility.Visible;
            // ConfigReader is assigned before the update calls that follow.
            ConfigReader = new SqliteStore();
            UpdateAddButton(false);
            UpdateHelpVisibility();
            ButtonTestovaci.Visibility = Visibility.Hidden;
            CheckForUpdatesAsync();
            // Dropping onto toolPanel is enabled only for a key with jeTovarniKlic; otherwise the
            // constructor leaves AllowDrop untouched.
            if (HASP.HaspInfo.jeTovarniKlic)
                toolPanel.AllowDrop = true;

        }


        #endregion

    }
}
