/*
 * Holds the main WPF window's shared state: connection and mode flags, references to the windows
 * and dialogs it can open, configuration buffers, culture settings and the current tree selection.
 * Only fields are declared here, with no methods or logic. Fields without an initializer start at
 * their type's default: false, 0 or null.
 */
using LockManager;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
	public sealed partial class MainWindow : Window
	{
		private bool breakPending;

		public TreeStructure CurrentTreeStructure;

		public DATETIMEFabric dateTimeFabric;

		public INFORMACE_ZABEZPECENY_PRISTROJ securedDeviceInfo;

		private MyProgressChangedEventArgs lastProgressArgs;

		internal IDeviceDriver Driver;

		private int pendingCount;

		/// <summary>
		/// Starts false, so the window begins in the not-online state until something sets it.
		/// </summary>
		public bool isDeviceOnline = false;

		public bool ExtendedMode = false;

		public DetailPage DetailView;

		public ParameterChartWindow ConnectionWindowInstance;

		public ArchiveWindow readingsTab;

		public RegistrationDialog alarmsTab;

		public DiagnosticsDialog eventLogTab;

		public StatusWindow calibrationTab;

		public SetupWindow ChannelWindowInstance;

		public Passwords profileTab;

		public SchedulePanelView scheduleTab;

		public KeyImportWindow valveTab;

		public DeviceWizardWindow ActiveView;

		public DeviceConfigWindow meterTab;

		public FirmwareView firmwareTab;

		public frmCopyDevice backupTab;

		public ArchiveWindow2 exportTab;

		public SettingsWindow importTab;

		public LicenseKeyWindow diagnosticsTab;

		public PacketLogWindow securityTab;

		public MainWindow2 licenseWindow;

		private INFORMACEDOWNLOADU downloadInfo;

		public ReportWindow ReportWindowInstance;

		private List<TabItem> tabItems;

		public bool IsRunning = false;

		public Button TriggerButton;

		/// <summary>
		/// Starts at 0, which is the first position in a zero-based list such as tabItems.
		/// </summary>
		private int selectedTabIndex = 0;

		public int Version;

		public TreeStructure activeTree;

		public bool isReadOnly;

		public bool ActivationPending = false;

		public bool isLoggingEnabled = false;

		public bool IsDataWritten;

		public bool isDebugMode = false;

		public CultureInfo Culture;

		/// <summary>
		/// A MemoryStream holds its bytes in memory, and the same instance keeps its read position
		/// between uses.
		/// </summary>
		internal MemoryStream ConfigStream;

		internal string ConfigText;

		internal OEM_Version DeviceVersion;

		internal ConfigTables.LayoutMode CurrentView;

		internal ConfigTables.DeviceKind DeviceKindValue;

		internal string AppDomainName;

		internal object LastSender;

		internal bool isSelectionChanged;

		internal bool IsErrorSet;

		internal bool IsPasswordSet;

		/// <summary>
		/// Nullable, so null means no value at all, which is different from a PIN of 0; set values
		/// range from 0 to 65535.
		/// </summary>
		internal ushort? PinCode;

		internal bool isCommunicating;

		internal byte[] CachedBlob;

		internal int payloadLength;

		public SqliteStore DetailView2;

		public TreeNodeStructure selectedNode;

		public ElgasIIDevice elgasDevice;

		public ModuleDirectory Layout;

		public bool UsePointDecimal;

		public UserIP currentLock;

		/// <summary>
		/// Defaults to false.
		/// </summary>
		public bool isLoaded;
	}
}
