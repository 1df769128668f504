/*
 * Holds the state of a sealed WPF window: references to its child windows, device-driver and
 * communication objects, data-source objects, and a set of flags and counters. No field has an
 * initializer, so each starts at its type's default: null for references and arrays, false for
 * flags, and zero for counters.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
	public sealed partial class MainWindow : Window
	{
		internal OBJEKTDATA ObjectData;
		private bool breakRequested;
		public TreeStructure CurrentStructure;
		/// <summary>
		/// This field and DateTimeSource2 have different types (DATETIMEFabric here,
		/// ViewModes.DeviceKind there), so one cannot be assigned to the other.
		/// </summary>
		public DATETIMEFabric DateTimeSource;
		public INFORMACE_ZABEZPECENY_PRISTROJ SecureDeviceInfo;
		private MyProgressChangedEventArgs progressArgs;
		/// <summary>
		/// This field and ActiveDriver are separate fields of the same interface type, so assigning
		/// one leaves the other unchanged.
		/// </summary>
		internal IDeviceDriver DeviceDriver;
		private int openTabCount;
		public bool IsProcessing;
		public bool IsAutoRepeatEnabled;
		public ParameterEditorWindow MainDetail;
		public ReadingsWindow DevicePanel;
		public ArchiveWindow3 ArchivePanel;
		public DiagnosticsWindow DiagnosticsPanel;
		public KeyStorageWindow EventPanel;
		public SettingsWindow ModePanel;
		public PasswordSettingsWindow PasswordPanel;
		/// <summary>
		/// This field and ExportPanel share the PasswordSettingsWindow2 type but are independent
		/// references, so each can point at its own instance.
		/// </summary>
		public PasswordSettingsWindow2 PasswordPanel2;
		public PasswordSettingsWindow2 ExportPanel;
		public WizardWindow TertiaryDetail;
		public ModuleInfoWindow ModuleInfoPanel;
		public DeviceTimeWindow DeviceTimePanel;
		public ArchiveWindow ArchiveListPanel;
		public FileSelectWindow FileSelectPanel;
		public MaintenanceWindow MaintenancePanel;
		public LicenseWindow LicensePanel;
		public LogDlg ProtocolViewer;
		public CommunicationWindow LicenseWindowInstance;
		public GprsRegistrationWindow GprsPanel;
		public DeviceStatusWindow LogFilePanel;
		public NotificationWindow NotificationPanel;
		private INFORMACEDOWNLOADU downloadInfo;
		public WaitWindow WaitPanel;
		/// <summary>
		/// The list is null until it is assigned, so adding to it before that throws a
		/// NullReferenceException.
		/// </summary>
		private List<TabItem> tabItems;
		public Button ActiveButton;
		private int clickCount;
		public int Version;
		public TreeStructure ParameterTreeSource;
		public ContentDT ContentSource;
		public bool IsEditing;
		public bool KeyChangePending;
		public bool IsSaving;
		public bool IsDataSaved;
		public bool IsReading;
		internal OEM_Version OemVersion;
		internal ViewModes.AccessLevel CurrentAccess;
		internal ViewModes.DeviceKind DateTimeSource2;
		internal string AppDomainName;
		internal object ClickedSender;
		internal bool isPasswordChecked;
		internal bool hasStoredPassword;
		internal bool isPgpPasswordSet;
		/// <summary>
		/// Being nullable, the id can say "no session" with null instead of reserving zero, which
		/// stays a usable value.
		/// </summary>
		internal ushort? PgpSessionId;
		internal bool isReportReady;
		/// <summary>
		/// ReportBytes is null until assigned, and reportIndex starts at zero.
		/// </summary>
		internal byte[] ReportBytes;
		internal int reportIndex;
		public DatabaseStore Navigation;
		public TreeNodeStructure SelectedNode;
		public ElgasIIDevice ElgasDevice;
		public ModuleList ParameterSet;
		public bool IsSetupValid;
		public LockManager.UserIP CurrentUserIp;
		public bool IsReadOnly;
		public IDeviceDriver ActiveDriver;
		private ICommunicationChannel channel;
		private structReadData readData;
		private bool isInitialized;
	}
}
