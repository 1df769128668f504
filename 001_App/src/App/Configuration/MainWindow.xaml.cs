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
		public DATETIMEFabric DateTimeSource;
		public INFORMACE_ZABEZPECENY_PRISTROJ SecureDeviceInfo;
		private MyProgressChangedEventArgs progressArgs;
		internal IDeviceDriver DeviceDriver;
		private int openTabCount;
		/// <summary>
		/// These state flags are plain public fields, so any class holding the window can change
		/// them, and WPF bindings get no change notice when they do. All start as false until code
		/// sets them.
		/// </summary>
		public bool IsProcessing;
		public bool IsAutoRepeatEnabled;
		/// <summary>
		/// Each panel field holds at most one instance of its window type and is null until
		/// assigned, so callers must check for null before use.
		/// </summary>
		public ParameterEditorWindow MainDetail;
		public ReadingsWindow DevicePanel;
		public ArchiveWindow3 ArchivePanel;
		public DataWindow DataPanel;
		public DiagnosticsWindow DiagnosticsPanel;
		public EventWindow EventPanel;
		public SettingsWindow ModePanel;
		public PasswordSettingsWindow PasswordPanel;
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
		public NotificationWindow NotificationPanel;
		private INFORMACEDOWNLOADU downloadInfo;
		public WaitWindow WaitPanel;
		/// <summary>
		/// There is no initializer, so the list is null until one is assigned; adding to it before
		/// then throws a NullReferenceException.
		/// </summary>
		private List<TabItem> tabItems;
		public Button ActiveButton;
		private int clickCount;
		/// <summary>
		/// An int field, so it reads as 0 until code sets it.
		/// </summary>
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
		/// Nullable so that having no value stays distinct from 0, which is a valid ushort.
		/// </summary>
		internal ushort? PgpSessionId;
		internal bool isReportReady;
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
		internal MainWindow FocusTarget;
		/// <summary>
		/// The control references from here on are null until assigned, so any handler that can run
		/// before that point must not touch them.
		/// </summary>
		internal Grid contentGrid;
		internal Xceed.Wpf.Toolkit.Magnifier Magnifier;
		internal StackPanel HeaderPanel;
		internal Image HomeIcon;
		internal Image Logo;
		internal Image HelpIcon;
		internal Button UpdateButton;
		internal TextBlock AddHintText;
		internal Border StatusBorder;
		internal Label StatusLabel;
		internal ProgressBar LoadProgress;
		internal Button CancelButton;
		internal Image WarningIcon;
		internal Image ErrorIcon;
		internal Image InfoIcon;
		internal Image StatusIcon;
		internal StackPanel SidePanel;
		internal Ribbon ribbon;
		internal RibbonGroup MainGroup;
		internal RibbonButton RibbonButton01;
		internal RibbonButton RibbonButton15;
		internal RibbonButton RibbonButton02;
		internal RibbonButton RibbonButton03;
		internal RibbonButton RibbonButton16;
		internal RibbonButton RibbonButton04;
		internal RibbonButton RibbonButton05;
		internal RibbonButton RibbonButton06;
		internal RibbonButton RibbonButton17;
		internal RibbonButton RibbonButton07;
		internal RibbonButton RibbonButton08;
		internal RibbonButton RibbonButton18;
		internal RibbonButton RibbonButton19;
		internal RibbonButton RibbonButton09;
		internal RibbonButton RibbonButton10;
		internal RibbonButton RibbonButton11;
		internal RibbonButton RibbonButton12;
		internal RibbonButton RibbonButton20;
		internal RibbonButton RibbonButton21;
		internal RibbonGroup ToolsGroup;
		internal RibbonButton RibbonButton22;
		internal RibbonButton RibbonButton23;
		internal RibbonButton RibbonButton13;
		internal RibbonButton RibbonButton24;
		internal RibbonButton RibbonButton25;
		internal RibbonButton RibbonButton26;
		internal RibbonGroup ServiceGroup;
		internal RibbonButton RibbonButton27;
		internal RibbonGroup HelpGroup;
		internal RibbonButton RibbonButton14;
		internal RibbonTab OptionalTab;
		internal RibbonGroup OptionsGroup;
		internal RibbonCheckBox AutoRepeatCheckBox;
		internal RibbonCheckBox TimerCheckBox;
		internal Button ExpandButton;
		internal Button CollapseButton;
		internal StackPanel LeftPanel;
		internal StackPanel LogoPanel;
		internal Image SecondaryLogo;
		internal StackPanel MenuPanel;
		internal StackPanel DeviceHeaderPanel;
		internal ToggleButton DeviceToggle;
		internal Image DeviceToggleIcon;
		internal TextBlock DeviceText;
		internal StackPanel ChannelPanel;
		internal Button ChannelButton;
		internal StackPanel ModuleHeaderPanel;
		internal ToggleButton ModuleToggle;
		internal Image ModuleToggleIcon;
		internal StackPanel ModulePanel;
		internal Button F5Button;
		internal Button ModuleButton1;
		internal Button ModuleButton2;
		internal Image LanguageFlag;
		internal Viewbox LogoViewbox;
		internal TextBlock TitleText;
		internal Button ToolButton1;
		internal Button ToolButton2;
		internal Button ToolButton3;
		internal Button ExtraButton;
		internal Button ToolButton4;
		internal Button ToolButton5;
		internal Button ToolButton6;
		internal Button ToolsButton;
		internal Button ToolButton7;
		internal Button ToolButton8;
		internal StackPanel AddressHeaderPanel;
		internal ToggleButton AddressToggle;
		internal Image AddressToggleIcon;
		internal StackPanel AddressPanel;
		internal Button F6Button;
		internal Button F7Button;
		internal Button F8Button;
		internal StackPanel DropPanel;
		internal ToggleButton DropToggle;
		internal Image DropToggleIcon;
		internal StackPanel BaudPanel;
		internal Button BaudButton1;
		internal Button BaudButton2;
		internal Button BaudButton3;
		internal Button BaudButton4;
		internal StackPanel TimeoutHeaderPanel;
		internal ToggleButton TimeoutToggle;
		internal Image TimeoutToggleIcon;
		internal StackPanel TimeoutPanel;
		internal Button FactoryButton;
		internal Button TimeoutButton1;
		internal Button TimeoutButton2;
		internal Button TimeoutButton3;
		internal StackPanel RetryHeaderPanel;
		internal ToggleButton RetryToggle;
		internal Image RetryToggleIcon;
		internal StackPanel RetryPanel;
		internal Button ExportButton;
		internal Button AdminButton;
		internal Button SecondaryButton;
		internal Button RetryButton1;
		internal Button RetryButton2;
		internal StackPanel LimitHeaderPanel;
		internal ToggleButton LimitToggle;
		internal Image LimitToggleIcon;
		internal StackPanel LimitPanel;
		internal Button LimitButton;
		internal Grid mainGrid;
		internal TabControl MainTabs;
		internal Image BackgroundImage;
		internal ContentControl contentHost;
		/// <summary>
		/// Starts false, as every bool field does until code sets it.
		/// </summary>
		private bool isInitialized;
	}
}
