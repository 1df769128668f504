/*
 * Builds and prepares the main editor window. The constructor creates per-user folders under the
 * Documents folder, loads the project tables, raises and saves a run counter, and sets the UI
 * culture before the XAML is built. The name of the running executable then picks the branding
 * images, the OEM version and the connection mode. A key check may request shutdown. Protocol
 * names are rewritten in four tables, which are then saved as XML with schema. Key flags decide
 * which buttons and tooltips appear, and the window title is composed before an update check is
 * started.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using AHoHASP;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class MainWindow : Window
    {
        private readonly Telves.Comms.Win.Channels.CommunicationChannelFactory channelFactory = new Telves.Comms.Win.Channels.CommunicationChannelFactory();
        /// <summary>
        /// These DataTables are public and start empty. ConfigTable, DevicesTable, ArchivesTable
        /// and ArchiveIndexTable each pass through ReplaceProtocolNames and are then written to
        /// DataFolder near the end of the constructor.
        /// </summary>
        public DataTable ConfigTable = new DataTable();
        public DataTable DevicesTable = new DataTable();
        public DataTable ArchivesTable = new DataTable();
        /// <summary>
        /// The constructor reads SettingsTable only from Rows[0] without a check, so the table must
        /// hold at least one row once LoadProjectData has run. Every change is written to all rows,
        /// so all rows keep the same values.
        /// </summary>
        public DataTable SettingsTable = new DataTable();
        public DataTable EventsTable = new DataTable();
        public DataTable ArchiveIndexTable = new DataTable();
        /// <summary>
        /// The constructor replaces this instance with the table returned by BuildNumberTable.
        /// </summary>
        public DataTable SessionTable = new DataTable();
        public LabelItem ScreenInfo = new LabelItem();
        /// <summary>
        /// The folder paths stay empty until the constructor fills them. UserDataFolder ends with a
        /// backslash so that subfolder names can be appended directly.
        /// </summary>
        public string DefaultPath = string.Empty;
        public string UserDataFolder = string.Empty;
        public string ExportFolder = string.Empty;
        public string ArchiveFolder = string.Empty;
        public string DataFolder = string.Empty;
        public string ProjectCode = string.Empty;
        public string ProjectName = string.Empty;
        private System.Windows.Threading.DispatcherTimer pollTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// The constructor changes neither ConnectionState (Unknown) nor ActiveView (None).
        /// </summary>
        public AppConstants.ConfigStep ConnectionState = AppConstants.ConfigStep.Unknown;
        public AppConstants.ActionCode ActiveView = AppConstants.ActionCode.None;
        internal string ModelName = string.Empty;
        internal string ProductTitle = string.Empty;
        internal System.Windows.Controls.Image StatusImage = new System.Windows.Controls.Image();
        internal System.Windows.Media.Imaging.BitmapImage StatusBitmap = new System.Windows.Media.Imaging.BitmapImage();
        internal string DisplayName = "BREF Infiltrace-2020";
        internal string LastError = string.Empty;
        internal string SelectedDevice = string.Empty;
        internal string ActiveProfile = string.Empty;
        internal bool IsReadOnly = true;
        internal bool IsWideLayout = true;
        internal bool IsAutoSave = true;
        internal string LastExportPath = string.Empty;
        internal string LastImportPath = string.Empty;
        public DriverSettings DriverConfig = new DriverSettings();
        public AppConstants.PageSetup PageLayout = new AppConstants.PageSetup();
        internal bool IsPageVisible = true;
        public AppConstants.ParamBindingsData ParamBindings = new AppConstants.ParamBindingsData();
        private string pendingUser = string.Empty;
        private string pendingCode = string.Empty;
        private bool isBusy = false;
        private string statusMessage = string.Empty;

        /// <summary>
        /// Inicializační konstruktor SM
        /// </summary>
        public MainWindow(bool restrictedMode)
        {
            // An instance is created only when no key info exists yet, and it is not kept. Later
            // lines read members of HASP.HaspInfo with no null check.
            if (HASP.HaspInfo == null)
            {
                new AHoHASP.ClassCryptKeys();
            }

            // The handler is registered before any other setup. An exception left unhandled on any
            // thread during or after construction is then shown to the user, and the process ends
            // with exit code -1.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                Exception e = (Exception)args.ExceptionObject;
                ShowExceptionMessage(e);
                Environment.Exit(-1);
                return;
            };

            this.WindowState = WindowState.Maximized;

            DevExpress.Xpf.Core.ApplicationThemeHelper.UseLegacyDefaultTheme = true;

            ResourceDictionary resources = Application.Current.Resources;
            // The style stored under the ColumnHeaders key is stored again under the
            // DataGridColumnHeader type. This makes it the implicit style for every data grid
            // column header in the application.
            Style myStyle = (Style)resources["ColumnHeaders"];
            resources[typeof(DataGridColumnHeader)] = myStyle;
            DefaultPath = GetDataDirectory(string.Empty);

            // Example with Documents at D:\Docs and product name P: UserDataFolder becomes
            // D:\Docs\P\, and the three folders below become D:\Docs\P\Dataset, D:\Docs\P\Temp and
            // D:\Docs\P\XML.
            UserDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Directory.CreateDirectory(UserDataFolder + "\\" + ResolveProductName() + "\\");

            UserDataFolder = UserDataFolder + "\\" + ResolveProductName() + "\\";

            // Each folder field is still empty at this point, so each concatenation gives
            // UserDataFolder plus the subfolder name. CreateDirectory does nothing for a folder
            // that already exists.
            ExportFolder = ExportFolder + UserDataFolder + "Dataset";
            ArchiveFolder = ArchiveFolder + UserDataFolder + "Temp";
            DataFolder = DataFolder + UserDataFolder + "XML";

            Directory.CreateDirectory(ExportFolder);
            Directory.CreateDirectory(ArchiveFolder);
            Directory.CreateDirectory(DataFolder);

            // The binding value is a fixed prefix followed by the local export folder path and a
            // trailing backslash.
            ParamBindings.jug = @"https://telves.cz/DS" + ExportFolder + "\\";

            LoadProjectData();

            openTabs = new List<TabItem>();

            // The run count is read from row 0, raised by one and copied into every row, then
            // saved at once. Each construction of the window therefore raises the stored count by
            // one, for example from 4 to 5.
            RunCount = SettingsTable.Rows[0].Field<Int32>(StringLookup.Get(-787218245));
            RunCount++;
            foreach (DataRow r in SettingsTable.Rows) r.SetField<Int32>(StringLookup.Get(-787218245), RunCount);

            // Uložíme nová data
            SettingsTable.TableName = StringLookup.Get(-787213854);
            // WriteXml needs a non-empty table name, so the name is set before every save of this
            // table. WriteSchema stores the column types with the data.
            SettingsTable.WriteXml(DataFolder + StringLookup.Get(-787213867), XmlWriteMode.WriteSchema);

            IsInitialised = true;

            Int32 VarLg = SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787218288));
            // The second listed executable on its first run (RunCount is 1 after the increment, so
            // the stored value was 0) gets language id 2, which is saved in place of the stored
            // id. On later runs the stored id is used.
            if ((AppInstanceName == AppConstants.ExecutableNames[1]) && (RunCount == 1))
            {
                VarLg = 2;

                foreach (DataRow r in SettingsTable.Rows) r.SetField<Int32?>(StringLookup.Get(-787218288), VarLg);

                // Uložíme nová data
                SettingsTable.TableName = StringLookup.Get(-787213854);
                SettingsTable.WriteXml(DataFolder + StringLookup.Get(-787213867), XmlWriteMode.WriteSchema);
            }

            // The chosen language id sets the culture helper. Its culture is then copied to the
            // thread culture, the UI culture, the application and the three time formats, and
            // finally to the window's Language. All of this happens before InitializeComponent, so
            // the controls are created with that language.
            CommonCore.CultureHelper.nastavJazykID(VarLg);
            Thread.CurrentThread.CurrentCulture = CommonCore.CultureHelper.zvolenyCulture;
            Thread.CurrentThread.CurrentUICulture = CommonCore.CultureHelper.zvolenyCulture;
            MainApplication.SetUiCulture(CommonCore.CultureHelper.zvolenyCulture);
            MainApplication.SetConfigValueA(CommonCore.CultureHelper.FormatCasu);
            MainApplication.SetConfigValueB(CommonCore.CultureHelper.FormatCasu_Mili);
            MainApplication.SetConfigValueC(CommonCore.CultureHelper.FormatCasu_Soubor);
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            InitializeComponent();

            LoadProjectData();

            // restrictedMode is inverted before it is passed to the key variant check.
            CheckKeyVariant(!restrictedMode);

            // The friendly name of the AppDomain is normally the executable file name. Each check
            // below compares it with one entry of ExecutableNames. A match calls ApplyDeviceHeader
            // with images, a scale value, an OEM version and a connection mode. If nothing
            // matches, no header is applied.
            AppInstanceName = AppDomain.CurrentDomain.FriendlyName;

            if (AppInstanceName == AppConstants.ExecutableNames[0])
            {
                ApplyDeviceHeader(@"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_Metacentrum_ImageCustom6_Modern_Co.png", 0.1, @"BR18_Co.png", @"Telves_BDeta_ImageCustom17_Co.png", OEM_Version.Telves_SemtamBezCO, AppConstants.ConnectionMode.TLAC_Kryty, @"Telves_SemtamBezCO_SMKryty_d.png", @"Telves_SemtamSCO_SMKryty_d.png", @"SciMan_BezCO_Modern.ico");
            }
            if (AppInstanceName == AppConstants.ExecutableNames[1])
            {
                ApplyDeviceHeader(@"Telves_Ek_SM_Modern_ean.png", @"Telves_Ek_SM_Modern_ean.png", @"Telves_Ek_GV_Modern_ean.png", 0.3, @"Telves_Ek_ea_Modern_ean.png", @"Telves_Ek_ea_Modern_ean.png", OEM_Version.Telves_GV, AppConstants.ConnectionMode.TLAC_Obecny, @"Telves_Ek_SM_Ico_ean.png", @"SciMan_Ean_R.ico", @"BX.ico");
            }
            if (AppInstanceName == AppConstants.ExecutableNames[2])
            {
                ApplyDeviceHeader(@"Telves_TV1986_SM_Story.png", @"Telves_TV1986_SM_Story.png", @"Telves_TV1986_Story.png", 0.3, @"Telves_TV1986_Story.png", @"Telves_TV1986_Story.png", OEM_Version.Telves_TV, AppConstants.ConnectionMode.TLAC_Krty_TV, @"Telves_TV1986_SM_Story_Ico.png", @"Telves_TV1986_SM_Story.png", @"Telves_TV1986_SM_Story.png");
            }
            if (AppInstanceName == AppConstants.ExecutableNames[3])
            {
                ApplyDeviceHeader(@"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_Metacentrum_ImageCustom6_Modern_Co.png", 0.1, @"BR18_Co.png", @"Telves_BDeta_ImageCustom17_Co.png", OEM_Version.Telves_MS, AppConstants.ConnectionMode.TLAC_MS, @"Telves_Metacentrum_ImageCustom6_Modern_Ico.png", @"Telves_SemtamSCO_SMKryty_d.png", @"SciMan_BezCO_Modern.ico");
            }
            if (AppInstanceName == AppConstants.ExecutableNames[4])
            {
                ApplyDeviceHeader(@"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_Metacentrum_ImageCustom6_Modern_Co.png", 0.1, @"BR18_Co.png", @"Telves_BDeta_ImageCustom17_Co.png", OEM_Version.Telves_CONSULT, AppConstants.ConnectionMode.TLAC_Krty_6, @"Telves_Metacentrum_ImageCustom6_Modern_Ico.png", @"Telves_SemtamSCO_SMKryty_d.png", @"SciMan_BezCO_Modern.ico");
            }
            if (AppInstanceName == AppConstants.ExecutableNames[5])
            {
                ApplyDeviceHeader(@"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_BDeta_ImageCustom7_Modern.png", @"Telves_Metacentrum_ImageCustom6_Modern_Co.png", 0.1, @"BR18_Co.png", @"Telves_BDeta_ImageCustom17_Co.png", OEM_Version.Telves_MS, AppConstants.ConnectionMode.TLAC_Klidova, @"Telves_Metacentrum_ImageCustom6_Modern_Ico.png", @"Telves_SemtamSCO_SMKryty_d.png", @"SciMan_BezCO_Modern.ico");
            }
            if (AppInstanceName == AppConstants.ExecutableNames[6])
            {
                ApplyDeviceHeader(@"Telves_CertProtech_BK_Modern.png", @"Telves_CertProtech_BK_Modern.png", @"CertProtech_Ico_BK.png", 0.1, @"BR18_Co.png", @"Telves_BDeta_ImageCustom17_Co.png", OEM_Version.Telves_CertProtech, AppConstants.ConnectionMode.BK_Krty, @"CertProtech_Ico_BK.png", @"Telves_CertProtech_BK_Modern.png", @"Telves_CertProtech_BK_Modern.png");
            }

            // This check runs only for the MS OEM version with a software variant below 4. If the
            // serial check fails, an error is shown, StartupAborted is set and shutdown is
            // requested. Application.Shutdown does not leave the constructor, so the lines below
            // still run.
            if ((OemVersion == OEM_Version.Telves_MS) && (Int32)HASP.HaspInfo.VariantaSW < 4)
            {
                Boolean boolHw1 = true;

                boolHw1 = MatchesKeySerial(AppConstants.jsc);
                boolHw1 = MatchesKeySerial(AppConstants.jsd);

                if (!boolHw1)
                {
                    ShowError(CommonCore.Properties.Resources.sNemaPravoSetup);
                    StartupAborted = true;
                    Application.Current.Shutdown();
                }
            }

            // Protocol names are rewritten before saving, so the XML files in DataFolder hold the
            // rewritten names.
            ReplaceProtocolNames(this.ConfigTable);
            ReplaceProtocolNames(this.DevicesTable);
            ReplaceProtocolNames(this.ArchivesTable);
            ReplaceProtocolNames(this.ArchiveIndexTable);

            // Uložíme nová data
            ArchivesTable.WriteXml(DataFolder + StringLookup.Get(-787215056), XmlWriteMode.WriteSchema);
            ConfigTable.WriteXml(DataFolder + StringLookup.Get(-787214987), XmlWriteMode.WriteSchema);
            DevicesTable.WriteXml(DataFolder + StringLookup.Get(-787186030), XmlWriteMode.WriteSchema);
            ArchiveIndexTable.WriteXml(DataFolder + StringLookup.Get(-787214371), XmlWriteMode.WriteSchema);

            UpdateToolTips();

            UpdateServiceButton();

            if (CommonCore.CultureHelper.JeNemcina)
            {
                BadgeImage.Visibility = Visibility.Collapsed;
                LogoViewbox.MaxWidth = 150;
                CaptionText.Width = 149;
                Thickness logoMargin = LogoViewbox.Margin;
                logoMargin.Left = 10;
                LogoViewbox.Margin = logoMargin;
            }

            // Registers HandleUserRequest as this window's user-request callback with id 0, then
            // makes the main panel visible.
            PARAM.RegisterUserReq(this, new PARAM.UserRequest(HandleUserRequest), 0);
            SetWindowVisibility(this, AppConstants.PanelKind.Main, Visibility.Visible);

            KeyManager.ClassKeyManager.SetSafer(ExportFolder + @"\Softwarey.xlsx");

            // SessionTable is rebuilt first. The encrypted file is then loaded, and only after
            // that is ConfigStream parsed into key blocks and stored, so LoadEncryptedFile runs
            // before ConfigStream is read.
            SessionTable = BuildNumberTable();
            LoadEncryptedFile();
            StoreKeyBlocks(ParseKeyBlocks(ConfigStream));

            // For a key that is not a factory key, the settings flag is changed only when row 0
            // still holds 0. It is then set to 1 in every row and saved. A flag already set to 1
            // causes no save.
            if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                if (SettingsTable.Rows[0].Field<Int32>(StringLookup.Get(-787216030)) == 0)
                {
                    foreach (DataRow r in SettingsTable.Rows) r.SetField<Int32?>(StringLookup.Get(-787216030), 1);

                    // Uložíme nová data
                    SettingsTable.TableName = StringLookup.Get(-787213854);
                    SettingsTable.WriteXml(DataFolder + StringLookup.Get(-787213867), XmlWriteMode.WriteSchema);
                }
            }

            HomeImage.ToolTip = BuildErrorPanel(CommonCore.Properties.Resources.sDomu);

            // Three controls start collapsed. ContentPanel and ApplyButton become visible again
            // only for a factory key that is also a full development key or a sales key.
            // ButtonHome stays collapsed in this constructor.
            ContentPanel.Visibility = Visibility.Collapsed; ApplyButton.Visibility = Visibility.Collapsed;
            ButtonHome.Visibility = Visibility.Collapsed;

            if ((AHoHASP.HASP.HaspInfo.jeTovarniKlic) && ((AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY) || (AHoHASP.HASP.HaspInfo.Je_OBCHODNI)))
            {
                ContentPanel.Visibility = Visibility.Visible; ApplyButton.Visibility = Visibility.Visible;

                ButtonImport.ToolTip = BuildErrorPanel(@"Ekvitermní regulace");
                ButtonRefresh.ToolTip = BuildErrorPanel(@"Výkon čerpadel a elektrický příkon");

                ButtonConnect.ToolTip = BuildErrorPanel(@"Parabolická regulace");
                ButtonDataFolder.ToolTip = BuildErrorPanel(@"Udržování teploty . PID/P");

                ButtonSettings.ToolTip = BuildErrorPanel(@"Tlakové kaskády/QT");
                ButtonExport.ToolTip = BuildErrorPanel(@"Elektrické lázně/QT");

                ButtonPrint.ToolTip = BuildErrorPanel(@"Výměník tepla/QT");

                ButtonBackup.ToolTip = BuildErrorPanel(@"Teplárenský uzel/QT");
                ButtonRestore.ToolTip = BuildErrorPanel(@"Teplárenský uzel/QT");

                ButtonCalibrate.ToolTip = BuildErrorPanel(@"Teplovodní systém/QT");

                ButtonFind.ToolTip = BuildErrorPanel(@"Chlazení deskového výměníku/WP");

                AboutButton.ToolTip = BuildErrorPanel(@"QT pro výpočetní vyhodnocení potřeby tepla (IQT) systémových teplot pro plánování teplárenského směšování");
                AboutButton.ToolTip = BuildErrorPanel(@"QT pro výpočetní vyhodnocení potřeby tepla (IQT) systémových teplot pro plánování teplárenského směšování");

                // The archive button's tooltip is set only when the feature flag is licensed.
                // MainTab becomes visible only when the further key type below is also present.
                if (IsFeatureLicensed(AppConstants.FeatureFlag.ZahradniRybnik))
                {
                    ButtonArchive.ToolTip = BuildErrorPanel(@"Teplárenství nebo I5, I4, Kotel 2P 1xF-1xPID. Zámek: Parabolická/PID regulace topní vody, také s proporcí TüV/Tvv (nabíjení solárem, výkon/průtok při chladnutí solárem)");
                }

                if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
                {
                    MainTab.Visibility = Visibility.Visible;
                }

                ButtonSmAmr.Label = CommonCore.Properties.Resources.sSM_AMR;
            }

            // The title is the product title, two spaces and the platform text. Project code and
            // name are appended only when both are non-empty. Example: title T, platform text X,
            // code 12 and name Line give "T  X  12  Line km".
            ParentWindow.Title = ProductTitle + "  " + BuildPlatformTitle();

            if ((ProjectCode != string.Empty) && (ProjectName != string.Empty))
            {
                ParentWindow.Title = ParentWindow.Title + "  " + ProjectCode + "  " + ProjectName + " km";
            }

            AlertImage.ToolTip = BuildErrorPanel(@"Úvod" + "\n" + CommonCore.Properties.Resources.sHelp + "\n" + CommonCore.Properties.Resources.sLupa + "\n" + CommonCore.Properties.Resources.sDataSlozka + "\n" + CommonCore.Properties.Resources.sParametryZPristroje + "\n" + CommonCore.Properties.Resources.sOkamH + "\n" + CommonCore.Properties.Resources.sArchivy + "\n" + CommonCore.Properties.Resources.sVseDoDT + " (Ctrl + F1)");

            ApplyButton.ToolTip = BuildErrorPanel(@"Stáž obsluhy");
            ButtonHome.ToolTip = BuildErrorPanel(@"Stáž technika");

            ButtonAdvanced.Visibility = Visibility.Collapsed;

            // The advanced button is shown for software variant 3 and above and stays collapsed
            // for lower variants.
            if ((Int32)HASP.HaspInfo.VariantaSW >= 3)
            {
                ButtonAdvanced.Visibility = Visibility.Visible;
            }

            ConnectionInfo = new SqliteStore();

            ShowReportButton(false);

            RefreshHelpVisibility();

            // The license button always ends collapsed. The update check is called last, and the
            // constructor does not use its result.
            ButtonLicense.Visibility = Visibility.Collapsed;

            CheckForUpdatesAsync();
        }
    }
}
