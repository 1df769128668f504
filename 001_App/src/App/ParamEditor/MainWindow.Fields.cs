/*
 * Holds the state of a sealed partial WPF window: device and connection data, parameter-tree
 * nodes, status flags, counters and references to many other windows and views. The interfaces it
 * lists are the WPF markup hooks that generated XAML code uses to connect named elements and style
 * event setters to the window. No field has an initialiser, so until other code of the class
 * assigns them, references are null, bools false, ints zero and the nullable empty, and any reader
 * must handle those defaults.
 */
namespace App.ParamEditor {

    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        internal Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA ObjectData;
        
        private bool breakRequested;
        
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure CurrentNode;
        
        public Telves.Comms.Core.DataFabric.DATETIMEFabric TimeFabric;
        
        public Telves.Comms.Core.DataFabric.INFORMACE_ZABEZPECENY_PRISTROJ SecureDevice;
        
        private Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs progressArgs;
        
        internal Telves.Comms.Core.Drivers.IDeviceDriver Driver;
        
        /// <summary>
        /// Starts at zero, like tabCounter and RunCount, because ints default to zero.
        /// </summary>
        private int OpenTabCount;
        
        public bool IsReady;
        
        public bool IsBusy;
        
        /// <summary>
        /// Each window field's type, not its name, decides which window class it can hold;
        /// AlarmsPage, for example, holds a TrendWindow.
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
        
        public SelectedFileWindow BackupPage;
        
        public StationDetailDialog CalibrationPage;
        
        public ConfigView ConfigPage;
        
        public ImportView ImportPage;
        
        public PrinterView PrinterPage;
        
        public StationWindow ExpiryWindowInstance;
        
        private Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU downloadInfo;
        
        public LoadingWindow ContactPage;
        
        /// <summary>
        /// Null until a list is created and assigned, so adding or counting before then throws a
        /// NullReferenceException.
        /// </summary>
        private System.Collections.Generic.List<System.Windows.Controls.TabItem> openTabs;
        
        public System.Windows.Controls.Button SaveButton;
        
        private int tabCounter;
        
        public int RunCount;
        
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure TreeSnapshot;
        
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
        
        /// <summary>
        /// Typed as object, so any value fits and readers must cast it before using it as a
        /// specific control.
        /// </summary>
        internal object lastSender;
        
        internal bool printEnabled;
        
        internal bool autoRefresh;
        
        internal bool exportReady;
        
        /// <summary>
        /// Being nullable, this can hold no value at all, which stays distinct from a stored code
        /// of zero.
        /// </summary>
        internal System.Nullable<ushort> lastCode;
        
        internal bool hasChanges;
        
        /// <summary>
        /// Null rather than an empty array until assigned, so a length check needs a null check
        /// first.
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
    }
}
