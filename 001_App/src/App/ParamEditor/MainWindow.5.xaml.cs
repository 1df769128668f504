namespace App.ParamEditor {

    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// WPF's XAML loader calls the IComponentConnector and IStyleConnector members to hand
        /// named elements and style or template event hooks to this instance. Changing the name or
        /// type of a field it fills will break loading at runtime, not at build time.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA ObjectData;
        
        private bool breakRequested;
        
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure CurrentNode;
        
        public Telves.Comms.Core.DataFabric.DATETIMEFabric TimeFabric;
        
        public Telves.Comms.Core.DataFabric.INFORMACE_ZABEZPECENY_PRISTROJ SecureDevice;
        
        private Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs progressArgs;
        
        internal Telves.Comms.Core.Drivers.IDeviceDriver Driver;
        
        private int OpenTabCount;
        
        public bool IsReady;
        
        public bool IsBusy;
        
        /// <summary>
        /// None of the page, view and window references from here down has an initializer, so each
        /// stays null until something assigns it. Code that reaches one must handle the case where
        /// that view has not been opened yet.
        /// </summary>
        public ParameterWindow ActiveReportWindow;
        
        public TrendWindow AlarmsPage;
        
        public ArchiveViewerWindow TrendsPage;
        
        public GprsRegistrationWindow EventsPage;
        
        public ContentViewWindow ReportsPage;
        
        public ConfigWindow SetupPage;
        
        public ToolWindow ActiveToolWindow;
        
        public DiagnosticsView DiagnosticsPage;
        
        public LogView LogPage;
        
        public ModuleWindow FirmwarePage;
        
        public DeviceWizard ActiveDeviceWindow;
        
        public DeviceChannel ExportPage;
        
        public ProfileView ProfilePage;
        
        public MeasuringPointsWindow BackupPage;
        
        public StationDetailDialog CalibrationPage;
        
        public ConfigView ConfigPage;
        
        public ImportView ImportPage;
        
        public PrinterView PrinterPage;
        
        public StationWindow ExpiryWindowInstance;
        
        private Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU downloadInfo;
        
        public LoadingWindow ContactPage;
        
        /// <summary>
        /// This list has no initializer, so it is null until one is created. Adding to it before
        /// then throws NullReferenceException rather than starting an empty list.
        /// </summary>
        private System.Collections.Generic.List<System.Windows.Controls.TabItem> openTabs;
        
        public System.Windows.Controls.Button SaveButton;
        
        private int tabCounter;
        
        public int RunCount;
        
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure TreeSnapshot;
        
        /// <summary>
        /// These flags start false, so until they are set the window reads as not connected, not
        /// initialised, not simulated and with no exit pending.
        /// </summary>
        public bool IsConnected;
        
        public bool ExitPending;
        
        public bool IsAlarmActive;
        
        public bool IsInitialised;
        
        public bool IsSimulated;
        
        internal System.IO.MemoryStream ConfigStream;
        
        internal string DeviceName;
        
        internal Telves.Comms.Core.Enums.OEM_Version OemVersion;
        
        internal AppConstants.ViewMode CurrentViewState;
        
        internal AppConstants.ConnectionMode DeviceConnection;
        
        internal string AppInstanceName;
        
        internal object lastSender;
        
        internal bool printEnabled;
        
        internal bool autoRefresh;
        
        internal bool exportReady;
        
        /// <summary>
        /// This is nullable so that a missing value can be told apart from a real code of 0. Check
        /// HasValue before reading Value, because Value throws InvalidOperationException when
        /// empty.
        /// </summary>
        internal System.Nullable<ushort> lastCode;
        
        internal bool hasChanges;
        
        /// <summary>
        /// A null reference and a zero-length array are different states here. Code that reads this
        /// field has to handle both.
        /// </summary>
        internal byte[] ConfigBytes;
        
        internal int retryCount;
        
        public SqliteStore ConnectionInfo;
        
        public Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure SelectedNode;
        
        public Telves.Comms.Core.Devices.ElgasIIDevice Device;
        
        public ModuleList ParameterTable;
        
        public bool IsDirty;
        
        public LockManager.UserIP CurrentUserIp;
        
        public bool IsLocked;
        
        internal MainWindow ParentWindow;
        
        /// <summary>
        /// The control fields from here on have no initializer. Reading one before the loader has
        /// assigned it throws NullReferenceException, so handlers that run during construction must
        /// not assume they are set.
        /// </summary>
        internal System.Windows.Controls.Grid RootGrid;
        
        internal Xceed.Wpf.Toolkit.Magnifier Magnifier;
        
        internal System.Windows.Controls.StackPanel ToolPanel;
        
        internal System.Windows.Controls.Image HomeImage;
        
        internal System.Windows.Controls.Image LargeLogo;
        
        internal System.Windows.Controls.Image AlertImage;
        
        internal System.Windows.Controls.Button HelpButton;
        
        internal System.Windows.Controls.TextBlock TitleText;
        
        internal System.Windows.Controls.Border FrameBorder;
        
        internal System.Windows.Controls.Label InfoLabel;
        
        internal System.Windows.Controls.ProgressBar LoadProgress;
        
        internal System.Windows.Controls.Button CancelButton;
        
        internal System.Windows.Controls.Image HomeIcon;
        
        internal System.Windows.Controls.Image NoDeviceImage;
        
        internal System.Windows.Controls.Image HelpIcon;
        
        internal System.Windows.Controls.Image ExitIcon;
        
        internal System.Windows.Controls.StackPanel ContentPanel;
        
        internal System.Windows.Controls.Ribbon.Ribbon MainRibbon;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup FileGroup;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonSettings;
        
        internal System.Windows.Controls.Ribbon.RibbonButton OpenButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonSmAmr;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonImport;
        
        internal System.Windows.Controls.Ribbon.RibbonButton CloseButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonExport;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonPrint;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonArchive;
        
        internal System.Windows.Controls.Ribbon.RibbonButton WriteButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonRefresh;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonConnect;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ResetButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ZoomInButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonDataFolder;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonFind;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonBackup;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonRestore;
        
        internal System.Windows.Controls.Ribbon.RibbonButton UndoButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton RedoButton;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup ViewGroup;
        
        internal System.Windows.Controls.Ribbon.RibbonButton PanButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton SelectButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ButtonCalibrate;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ExportButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ImportButton;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ScanButton;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup ToolsGroup;
        
        internal System.Windows.Controls.Ribbon.RibbonButton SettingsButton;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup HelpGroup;
        
        internal System.Windows.Controls.Ribbon.RibbonButton AboutButton;
        
        internal System.Windows.Controls.Ribbon.RibbonTab MainTab;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup OptionsGroup;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox ShowGridCheck;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox ShowLabelsCheck;
        
        internal System.Windows.Controls.Button ButtonHome;
        
        internal System.Windows.Controls.Button ApplyButton;
        
        internal System.Windows.Controls.StackPanel ButtonPanel;
        
        internal System.Windows.Controls.StackPanel RightPanel;
        
        internal System.Windows.Controls.Image PreviewImage;
        
        internal System.Windows.Controls.StackPanel ChartPanel;
        
        internal System.Windows.Controls.StackPanel FilterPanel;
        
        /// <summary>
        /// ToggleButton.IsChecked is a bool?, so a three-state toggle can report null as well as
        /// true or false. A plain cast to bool throws on null; compare with "== true" instead.
        /// </summary>
        internal System.Windows.Controls.Primitives.ToggleButton ConnectToggle;
        
        internal System.Windows.Controls.Image ConnectIcon;
        
        internal System.Windows.Controls.TextBlock PlayLabel;
        
        internal System.Windows.Controls.StackPanel MenuPanel;
        
        internal System.Windows.Controls.Button MenuButton;
        
        internal System.Windows.Controls.StackPanel SidePanel;
        
        internal System.Windows.Controls.Primitives.ToggleButton PauseToggle;
        
        internal System.Windows.Controls.Image PauseIcon;
        
        internal System.Windows.Controls.StackPanel ListPanel;
        
        internal System.Windows.Controls.Button AddButton;
        
        internal System.Windows.Controls.Button EditButton;
        
        internal System.Windows.Controls.Button DeleteButton;
        
        internal System.Windows.Controls.Image BadgeImage;
        
        internal System.Windows.Controls.Viewbox LogoViewbox;
        
        internal System.Windows.Controls.TextBlock CaptionText;
        
        internal System.Windows.Controls.Button FirstButton;
        
        internal System.Windows.Controls.Button PrevButton;
        
        internal System.Windows.Controls.Button NextButton;
        
        internal System.Windows.Controls.Button ButtonLicense;
        
        internal System.Windows.Controls.Button ZoomButton;
        
        internal System.Windows.Controls.Button ClearButton;
        
        internal System.Windows.Controls.Button CopyButton;
        
        internal System.Windows.Controls.Button ButtonAdvanced;
        
        internal System.Windows.Controls.Button CutButton;
        
        internal System.Windows.Controls.StackPanel GaugePanel;
        
        internal System.Windows.Controls.Primitives.ToggleButton GaugeToggle;
        
        internal System.Windows.Controls.Image GaugeIcon;
        
        internal System.Windows.Controls.StackPanel SectionPanel3;
        
        internal System.Windows.Controls.Button TrendAddButton;
        
        internal System.Windows.Controls.Button TrendEditButton;
        
        internal System.Windows.Controls.Button ResetButton2;
        
        internal System.Windows.Controls.StackPanel AlarmPanel;
        
        internal System.Windows.Controls.Primitives.ToggleButton AlarmToggle;
        
        internal System.Windows.Controls.Image AlarmIcon;
        
        internal System.Windows.Controls.StackPanel EventPanel;
        
        internal System.Windows.Controls.Button EventAddButton;
        
        internal System.Windows.Controls.Button EventEditButton;
        
        internal System.Windows.Controls.Button EventDeleteButton;
        
        internal System.Windows.Controls.Button EventClearButton;
        
        internal System.Windows.Controls.StackPanel LogPanel;
        
        internal System.Windows.Controls.Primitives.ToggleButton LogToggle;
        
        internal System.Windows.Controls.Image LogIcon;
        
        internal System.Windows.Controls.StackPanel ReportPanel;
        
        internal System.Windows.Controls.Button ReportPrintButton;
        
        internal System.Windows.Controls.Button ReportSaveButton;
        
        internal System.Windows.Controls.Button ReportSendButton;
        
        internal System.Windows.Controls.Button ReportCloseButton;
        
        internal System.Windows.Controls.StackPanel ConfigPanel;
        
        internal System.Windows.Controls.Primitives.ToggleButton ConfigToggle;
        
        internal System.Windows.Controls.Image ConfigIcon;
        
        internal System.Windows.Controls.StackPanel SectionPanel6;
        
        internal System.Windows.Controls.Button ReportButton;
        
        internal System.Windows.Controls.Button ServiceButton;
        
        internal System.Windows.Controls.Button UserDeleteButton;
        
        internal System.Windows.Controls.Button UserResetButton;
        
        internal System.Windows.Controls.Button UserLockButton;
        
        internal System.Windows.Controls.StackPanel DevicePanel;
        
        internal System.Windows.Controls.Primitives.ToggleButton DeviceToggle;
        
        internal System.Windows.Controls.Image DeviceIcon;
        
        internal System.Windows.Controls.StackPanel NetworkPanel;
        
        internal System.Windows.Controls.Button NetworkScanButton;
        
        internal System.Windows.Controls.Grid MainGrid;
        
        internal System.Windows.Controls.TabControl MainTabs;
        
        internal System.Windows.Controls.Image EmptyStateImage;
        
        internal System.Windows.Controls.ContentControl ContentHost;
        
        private bool isClosing;
    }
}
