/*
 * Builds the main window. It installs a process-wide crash handler and sets up a folder tree for
 * each variant under the user's Personal folder. It loads the data tables, raises a start counter
 * kept in ArchiveTable2, picks the UI culture from a stored language id, and only then builds the
 * XAML controls. A device profile is chosen from the AppDomain friendly name, several tables are
 * rewritten as XML with schema into ConfigFolder, and the toolbar, ribbon tooltips, side panel and
 * drag-drop are switched on or off from flags on AHoHASP.HASP.HaspInfo. ArchiveTable2 must hold at
 * least one row, because several steps read Rows[0].
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CommonCore;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver.Channels;

namespace App.Configuration {

    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Built together with the window, so every MainWindow owns its own factory.
        /// </summary>
        private readonly CommunicationChannelFactory channelFactory = new CommunicationChannelFactory();
        /// <summary>
        /// These six tables are shared state for the whole partial class. Below, they are filled by
        /// LoadDataFiles and saved back to files in ConfigFolder.
        /// </summary>
        public DataTable ArchiveTable = new DataTable();
        public DataTable ParameterTable = new DataTable();
        public DataTable ConnectionTable = new DataTable();
        public DataTable ArchiveTable2 = new DataTable();
        public DataTable ImportedTable = new DataTable();
        public DataTable CalibrationTable = new DataTable();
        public PasswordInfo Session = default(PasswordInfo);
        /// <summary>
        /// Each folder string starts empty. The constructor fills them in order, and each path is
        /// built by appending a suffix to UserFolder.
        /// </summary>
        public System.String BaseFolder = string.Empty;
        public System.String UserFolder = string.Empty;
        public System.String DataFolder = string.Empty;
        public System.String ArchiveFolder = string.Empty;
        public System.String ConfigFolder = string.Empty;
        public System.String KeyOwner = string.Empty;
        public System.String KeyVariant = string.Empty;
        private System.Windows.Threading.DispatcherTimer RepeatTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Starts as the cast value -1, not one of the other settings this file uses.
        /// </summary>
        public ViewModes.DisplayMode DisplayModeSetting = (ViewModes.DisplayMode)(-1);
        /// <summary>
        /// Starts as the cast value 10.
        /// </summary>
        public ViewModes.ButtonAction LayoutSetting = (ViewModes.ButtonAction)10;
        internal System.String Caption = string.Empty;
        internal System.String BaseTitle = string.Empty;
        internal System.Windows.Controls.Image PreviewImage = new System.Windows.Controls.Image();
        internal System.Windows.Media.Imaging.BitmapImage PreviewBitmap = new System.Windows.Media.Imaging.BitmapImage();
        internal System.String ProductName = ResourceStrings.jj(-103262122);
        internal System.String LastErrorStack = string.Empty;
        internal System.String HelpText = string.Empty;
        internal System.String FooterText = string.Empty;
        internal System.Boolean ShowStartup = true;
        internal System.Boolean ShowHints = true;
        internal System.Boolean ShowLegend = true;
        internal System.String LastError = string.Empty;
        internal System.String LastWarning = string.Empty;
        public NamedCount Preferences = default(NamedCount);
        public ViewModes.ToolbarState ToolbarStateValue = default(ViewModes.ToolbarState);
        internal bool AllowEdit = true;
        public ViewModes.ConnectionSettings ConnectionInfo = default(ViewModes.ConnectionSettings);
        private System.String pendingKey = string.Empty;
        private System.String pendingPath = string.Empty;
        private Boolean isBusy = false;
        private System.String pendingMessage = string.Empty;

        /// <summary>
        /// suppressKeyChange is passed on inverted: true means ApplyKeyChange receives false.
        /// </summary>
        public MainWindow(bool suppressKeyChange) {
            // When HaspInfo is still null, an AHoHASP.ClassCryptKeys instance is created. Its
            // constructor is called only for what it does; the reference is not kept.
            if (AHoHASP.HASP.HaspInfo == null) {
                new AHoHASP.ClassCryptKeys();
            }
            // Applies to unhandled exceptions on any thread of the domain. The error is shown
            // first, then the process ends with exit code -1, so no later code in the app gets to
            // run.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => {
                Exception exception = (Exception)e.ExceptionObject;
                ShowErrorMessage(exception);
                Environment.Exit(-1);
            };
            WindowState = WindowState.Maximized;
            DevExpress.Xpf.Core.ApplicationThemeHelper.UseLegacyDefaultTheme = true;
            // Storing the style under typeof(DataGridColumnHeader) makes it the implicit style, so
            // every column header in the app that has no explicit style uses it.
            ResourceDictionary appResources = Application.Current.Resources;
            Style headerStyle = (Style)appResources[ResourceStrings.jj(-103282369)];
            appResources[typeof(DataGridColumnHeader)] = headerStyle;

            // Called with an empty subfolder name.
            BaseFolder = EnsureAppSubfolder(string.Empty);
            UserFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Directory.CreateDirectory(UserFolder + ResourceStrings.jj(-103282432) + GetVariantName() + ResourceStrings.jj(-103282408));
            // From here on, UserFolder is the variant's own folder, and the Data, Archive and
            // Config folders hang under it.
            UserFolder = UserFolder + ResourceStrings.jj(-103282432) + GetVariantName() + ResourceStrings.jj(-103282432);
            // DataFolder is still string.Empty here, so the result is just UserFolder plus the
            // suffix. The same holds for the next two folders.
            DataFolder = DataFolder + UserFolder + ResourceStrings.jj(-103282412);
            ArchiveFolder = ArchiveFolder + UserFolder + ResourceStrings.jj(-103282336);
            ConfigFolder = ConfigFolder + UserFolder + ResourceStrings.jj(-103282307);
            // CreateDirectory does nothing if the folder exists and also creates any missing
            // parent folders, so it is safe to call on every start.
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(ArchiveFolder);
            Directory.CreateDirectory(ConfigFolder);
            // Must come after DataFolder is set, since the kbz value embeds that path.
            ConnectionInfo.kbz = ResourceStrings.jj(-103282520) + DataFolder + ResourceStrings.jj(-103282366);
            LoadDataFiles();

            tabItems = new System.Collections.Generic.List<TabItem>();
            // Rows[0] throws if LoadDataFiles left ArchiveTable2 empty. Field<int> also needs a
            // non-null value in that row.
            Version = ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103280979));
            Version++;
            // The raised counter is copied into every row and then saved. For example, a stored 0
            // becomes Version 1 in memory and in the file.
            foreach (DataRow row in ArchiveTable2.Rows) {
                row.SetField<int>(ResourceStrings.jj(-103280979), Version);
            }
            ArchiveTable2.TableName = ResourceStrings.jj(-103254619);
            // WriteSchema stores the column types with the data, so the file can be read back with
            // the same typed columns.
            ArchiveTable2.WriteXml(ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
            IsDataSaved = true;

            // Read as a non-nullable int, so this column must hold a value in the first row.
            int languageId = ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103280970));
            // On a start where Version is 1 after the increment, the ApplicationNames[1] match forces language
            // 2 and saves it. Later starts then read the stored value instead.
            if (AppDomainName == ViewModes.ApplicationNames[1] && Version == 1) {
                languageId = 2;
                foreach (DataRow row in ArchiveTable2.Rows) {
                    row.SetField<int?>(ResourceStrings.jj(-103280970), languageId);
                }
                ArchiveTable2.TableName = ResourceStrings.jj(-103254619);
                ArchiveTable2.WriteXml(ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
            }
            // CultureHelper turns the id into zvolenyCulture. That culture is then set on the
            // thread, the UI thread culture and CalculatorApp, along with three time formats.
            CultureHelper.nastavJazykID(languageId);
            Thread.CurrentThread.CurrentCulture = CultureHelper.zvolenyCulture;
            Thread.CurrentThread.CurrentUICulture = CultureHelper.zvolenyCulture;
            CalculatorApp.SetUiCulture(CultureHelper.zvolenyCulture);
            CalculatorApp.SetSettingOne(CultureHelper.FormatCasu);
            CalculatorApp.SetSettingTwo(CultureHelper.FormatCasu_Mili);
            CalculatorApp.SetSettingThree(CultureHelper.FormatCasu_Soubor);
            // The window's Language controls the culture that WPF bindings use for formatting, so
            // it is set to the same culture as the thread.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            // The culture is chosen before InitializeComponent, so the controls it creates are
            // built under the selected culture.
            InitializeComponent();
            // Runs a second time, after the ArchiveTable2 file was rewritten above.
            LoadDataFiles();
            ApplyKeyChange(!suppressKeyChange);
            AppDomainName = AppDomain.CurrentDomain.FriendlyName;

            // Each known friendly name has its own ApplyDeviceInfo argument set. Entries 0, 3, 4
            // and 5 pass the same strings and differ only in the OEM_Version and DeviceKind
            // values. If no name matches, ApplyDeviceInfo is not called at all.
            if (AppDomainName == ViewModes.ApplicationNames[0]) {
                ApplyDeviceInfo(ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280902), 0.1, ResourceStrings.jj(-103280933), ResourceStrings.jj(-103281116), (OEM_Version)0, (ViewModes.DeviceKind)0, ResourceStrings.jj(-103281140), ResourceStrings.jj(-103281135), ResourceStrings.jj(-103281054));
            }
            if (AppDomainName == ViewModes.ApplicationNames[1]) {
                ApplyDeviceInfo(ResourceStrings.jj(-103281077), ResourceStrings.jj(-103281077), ResourceStrings.jj(-103281072), 0.3, ResourceStrings.jj(-103280734), ResourceStrings.jj(-103280734), (OEM_Version)4, (ViewModes.DeviceKind)1, ResourceStrings.jj(-103280759), ResourceStrings.jj(-103280741), ResourceStrings.jj(-103280671));
            }
            if (AppDomainName == ViewModes.ApplicationNames[2]) {
                ApplyDeviceInfo(ResourceStrings.jj(-103280654), ResourceStrings.jj(-103280654), ResourceStrings.jj(-103280679), 0.3, ResourceStrings.jj(-103280851), ResourceStrings.jj(-103280851), (OEM_Version)16, (ViewModes.DeviceKind)2, ResourceStrings.jj(-103280846), ResourceStrings.jj(-103280654), ResourceStrings.jj(-103280654));
            }
            if (AppDomainName == ViewModes.ApplicationNames[3]) {
                ApplyDeviceInfo(ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280902), 0.1, ResourceStrings.jj(-103280933), ResourceStrings.jj(-103281116), (OEM_Version)7, (ViewModes.DeviceKind)3, ResourceStrings.jj(-103280879), ResourceStrings.jj(-103281135), ResourceStrings.jj(-103281054));
            }
            if (AppDomainName == ViewModes.ApplicationNames[4]) {
                ApplyDeviceInfo(ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280902), 0.1, ResourceStrings.jj(-103280933), ResourceStrings.jj(-103281116), (OEM_Version)6, (ViewModes.DeviceKind)4, ResourceStrings.jj(-103280879), ResourceStrings.jj(-103281135), ResourceStrings.jj(-103281054));
            }
            if (AppDomainName == ViewModes.ApplicationNames[5]) {
                ApplyDeviceInfo(ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280915), ResourceStrings.jj(-103280902), 0.1, ResourceStrings.jj(-103280933), ResourceStrings.jj(-103281116), (OEM_Version)7, (ViewModes.DeviceKind)5, ResourceStrings.jj(-103280879), ResourceStrings.jj(-103281135), ResourceStrings.jj(-103281054));
            }
            if (AppDomainName == ViewModes.ApplicationNames[6]) {
                ApplyDeviceInfo(ResourceStrings.jj(-103280771), ResourceStrings.jj(-103280771), ResourceStrings.jj(-103280828), 0.1, ResourceStrings.jj(-103280933), ResourceStrings.jj(-103281116), (OEM_Version)17, (ViewModes.DeviceKind)6, ResourceStrings.jj(-103281492), ResourceStrings.jj(-103280771), ResourceStrings.jj(-103280771));
            }

            // This applies only when OemVersion is 7 and VariantaSW is below 4. In that case the
            // key serial must match ViewModes.kbb or ViewModes.kbc. Shutdown only asks the
            // application to end, so the rest of this constructor still runs.
            if (OemVersion == (OEM_Version)7 && (int)AHoHASP.HASP.HaspInfo.VariantaSW < 4) {
                bool keyAllowed = MatchesKeySerial(ViewModes.kbb) || MatchesKeySerial(ViewModes.kbc);
                if (!keyAllowed) {
                    ShowErrorMessage(CommonCore.Properties.Resources.sNemaPravoSetup);
                    Application.Current.Shutdown();
                }
            }

            // The protocol name is stamped on the rows of four tables before they are saved.
            // ArchiveTable2 is not among them, because it is saved on its own elsewhere in this
            // constructor.
            ApplyProtocolNameToRows(ArchiveTable);
            ApplyProtocolNameToRows(ParameterTable);
            ApplyProtocolNameToRows(ConnectionTable);
            ApplyProtocolNameToRows(CalibrationTable);
            ConnectionTable.WriteXml(ConfigFolder + ResourceStrings.jj(-103252241), XmlWriteMode.WriteSchema);
            ArchiveTable.WriteXml(ConfigFolder + ResourceStrings.jj(-103252320), XmlWriteMode.WriteSchema);
            ParameterTable.WriteXml(ConfigFolder + ResourceStrings.jj(-103281484), XmlWriteMode.WriteSchema);
            CalibrationTable.WriteXml(ConfigFolder + ResourceStrings.jj(-103253120), XmlWriteMode.WriteSchema);
            UpdateToolTips();
            UpdateAdminButton();

            if (CultureHelper.JeNemcina) {
                LanguageFlag.Visibility = Visibility.Collapsed;
                LogoViewbox.MaxWidth = 150d;
                TitleText.Width = 149d;
                // Thickness is a struct, so the margin is copied, changed and assigned back.
                // Changing LogoViewbox.Margin.Left directly would not compile.
                Thickness logoMargin = LogoViewbox.Margin;
                logoMargin.Left = 10d;
                LogoViewbox.Margin = logoMargin;
            }
            // Hooks HandleCommunicationEvent to PARAM for this window.
            PARAM.RegisterUserReq(this, new PARAM.UserRequest(HandleCommunicationEvent), (PARAM.EventReturn)0);
            SetPanelVisibility(this, (ViewModes.PanelKind)0, Visibility.Visible);
            // SetSafer is given a path inside DataFolder, so that folder must already exist.
            KeyManager.ClassKeyManager.SetSafer(DataFolder + ResourceStrings.jj(-103284561));

            // This runs only when the key is not flagged jeTovarniKlic and the first row still
            // holds 0. After the value 1 is written and saved, later starts skip this block.
            if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic && ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103284035)) == 0) {
                foreach (DataRow row in ArchiveTable2.Rows) {
                    row.SetField<int?>(ResourceStrings.jj(-103284035), 1);
                }
                ArchiveTable2.TableName = ResourceStrings.jj(-103254619);
                ArchiveTable2.WriteXml(ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
            }

            HomeIcon.ToolTip = CreateErrorBanner(CommonCore.Properties.Resources.sDomu);
            // These three are hidden by default. Only the jeTovarniKlic branch below shows the
            // side panel and the collapse button. The expand button stays hidden here in every
            // case.
            SidePanel.Visibility = Visibility.Collapsed;
            CollapseButton.Visibility = Visibility.Collapsed;
            ExpandButton.Visibility = Visibility.Collapsed;

            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                SidePanel.Visibility = Visibility.Visible;
                CollapseButton.Visibility = Visibility.Visible;
                RibbonButton03.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103281515));
                RibbonButton07.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103281622));
                RibbonButton08.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103281581));
                RibbonButton09.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279985));
                RibbonButton01.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103280106));
                RibbonButton04.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279713));
                RibbonButton05.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103280621));
                RibbonButton11.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103278948));
                RibbonButton12.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103278948));
                RibbonButton13.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103278886));
                RibbonButton10.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103278693));
                RibbonButton14.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279436));
                RibbonButton14.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279436));
                // RibbonButton06 gets a tooltip only when feature kind 6 is enabled.
                if (IsFeatureEnabled((ViewModes.FeatureKind)6)) {
                    RibbonButton06.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279598));
                }
                // OptionalTab needs both jeTovarniKlic and jeJochecKlic.
                if (AHoHASP.HASP.HaspInfo.jeJochecKlic) {
                    OptionalTab.Visibility = Visibility.Visible;
                }
                RibbonButton02.Label = CommonCore.Properties.Resources.sSM_AMR;
            }

            FocusTarget.Title = BaseTitle + ResourceStrings.jj(-103268089) + GetPlatformName();
            // Owner and variant are added to the title only when both are non-empty.
            if (KeyOwner != string.Empty && KeyVariant != string.Empty) {
                FocusTarget.Title = FocusTarget.Title + ResourceStrings.jj(-103268089) + KeyOwner + ResourceStrings.jj(-103267996) + KeyVariant + ResourceStrings.jj(-103279167);
            }
            // The help tooltip is one string built from resource texts joined by separator
            // strings.
            HelpIcon.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279144) + CommonCore.Properties.Resources.sHelp + ResourceStrings.jj(-103279146) + CommonCore.Properties.Resources.sLupa + ResourceStrings.jj(-103279321) + CommonCore.Properties.Resources.sDataSlozka + ResourceStrings.jj(-103279308) + CommonCore.Properties.Resources.sParametryZPristroje + ResourceStrings.jj(-103279355) + CommonCore.Properties.Resources.sOkamH + ResourceStrings.jj(-103279342) + CommonCore.Properties.Resources.sArchivy + ResourceStrings.jj(-103279261) + CommonCore.Properties.Resources.sVseDoDT + ResourceStrings.jj(-103268015));
            CollapseButton.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279248));
            ExpandButton.ToolTip = CreateErrorBanner(ResourceStrings.jj(-103279272));

            ToolsButton.Visibility = Visibility.Collapsed;
            // Visible only when VariantaSW is 3 or higher. Lower values keep the collapsed state
            // set just above.
            if ((int)AHoHASP.HASP.HaspInfo.VariantaSW >= 3) {
                ToolsButton.Visibility = Visibility.Visible;
            }
            Navigation = new DatabaseStore();
            UpdateExportButton(false);
            UpdateHelpButtonVisibility();
            ExtraButton.Visibility = Visibility.Collapsed;
            // Called without being awaited, because a constructor cannot await. The constructor
            // goes on while the check runs.
            CheckForUpdateAsync();
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                // Dropping files onto DropPanel is allowed only when the key is flagged
                // jeTovarniKlic.
                DropPanel.AllowDrop = true;
            }
        }
    }
}
