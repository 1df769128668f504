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
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using Magnifier = Xceed.Wpf.Toolkit.Magnifier;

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
		/// Flags set to false here start exactly like flags with no initializer, such as
		/// IsDataWritten and isReadOnly, because a bool field defaults to false.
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

		public ProfileWindow profileTab;

		public SchedulePanelView scheduleTab;

		public KeyImportWindow valveTab;

		public DeviceWizardWindow ActiveView;

		public DeviceConfigWindow meterTab;

		public FirmwareView firmwareTab;

		public BackupWindow backupTab;

		public ArchiveWindow2 exportTab;

		public SettingsWindow importTab;

		public DiagnosticsPanel diagnosticsTab;

		public PacketLogWindow securityTab;

		public MainWindow2 licenseWindow;

		private INFORMACEDOWNLOADU downloadInfo;

		public ReportWindow ReportWindowInstance;

		private List<TabItem> tabItems;

		public bool IsRunning = false;

		public Button TriggerButton;

		/// <summary>
		/// Starts at 0, which is also the default for an int field.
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
		/// Null means no PIN is held, which is not the same as a PIN of 0. As a ushort the value
		/// spans 0 to 65535, so a code above 65535 cannot be stored here.
		/// </summary>
		internal ushort? PinCode;

		internal bool isCommunicating;

		internal byte[] CachedBlob;

		internal int payloadLength;

		public ConnectionFactory DetailView2;

		public TreeNodeStructure selectedNode;

		public ElgasIIDevice elgasDevice;

		public ModuleConfig Layout;

		public bool UsePointDecimal;

		public UserIP currentLock;

		public bool isLoaded;

		/// <summary>
		/// Typed as MainWindow itself, so it can point at this instance or at another main window.
		/// </summary>
		internal MainWindow ActiveWindow;

		internal Grid mainGrid;

		/// <summary>
		/// This is the Xceed toolkit Magnifier, reached through the using alias at the top of the
		/// file, not a built-in WPF control.
		/// </summary>
		internal Magnifier ZoomLens;

		internal StackPanel toolbarPanel;

		internal Image InfoIcon;

		internal Image LogoImage;

		internal Image ConnectionIcon;

		internal Button StatusButton;

		internal TextBlock StatusText;

		internal Border contentBorder;

		internal Label StatusLabel;

		internal ProgressBar LoadProgress;

		internal Button cancelButton;

		internal Image StatusImageOne;

		internal Image StatusImageTwo;

		internal Image StatusImageThree;

		internal Image warningIcon;

		internal StackPanel ContentPanel;

		internal Ribbon mainRibbon;

		internal RibbonGroup fileGroup;

		internal RibbonButton ConnectButton;

		internal RibbonButton openFileButton;

		internal RibbonButton LabelButton;

		internal RibbonButton ExportButton;

		internal RibbonButton undoButton;

		internal RibbonButton StatusButton2;

		internal RibbonButton ResetButton;

		internal RibbonButton pasteButton;

		internal RibbonButton cutButton;

		internal RibbonButton ViewButton;

		internal RibbonButton PrintButton;

		internal RibbonButton aboutButton;

		internal RibbonButton settingsButton;

		internal RibbonButton HelpButton;

		internal RibbonButton InfoButton;

		internal RibbonButton RefreshButton;

		internal RibbonButton SyncButton;

		/// <summary>
		/// C# names are case-sensitive, so syncButton and SyncButton are two separate ribbon
		/// buttons; the same goes for resetButton and ResetButton, licenseButton and LicenseButton,
		/// and mainGrid and MainGrid. Match the case exactly when wiring a handler or changing
		/// visibility, or the other control is the one affected.
		/// </summary>
		internal RibbonButton syncButton;

		internal RibbonButton stopButton;

		internal RibbonGroup connectionGroup;

		internal RibbonButton startButton;

		internal RibbonButton pauseButton;

		internal RibbonButton FilterButton;

		internal RibbonButton resetButton;

		internal RibbonButton refreshRibbonButton;

		internal RibbonButton clearButton;

		internal RibbonGroup viewGroup;

		internal ComboBox CommandSelector;

		internal RibbonButton zoomButton;

		internal RibbonTab LicensedTab;

		internal RibbonGroup optionsGroup;

		internal RibbonCheckBox ExtendedCheckBox;

		internal RibbonCheckBox TimerCheckBox;

		internal Button CollapseButton;

		internal Button ExpandButton;

		internal StackPanel leftPanel;

		internal StackPanel rightPanel;

		internal Image LeftImage;

		internal StackPanel topPanel;

		internal StackPanel bottomPanel;

		internal ToggleButton FirstMenuToggle;

		internal Image pinImage;

		internal TextBlock pinText;

		internal StackPanel FirstMenuPanel;

		internal Button closePinButton;

		internal StackPanel filterPanel;

		internal ToggleButton SecondMenuToggle;

		internal Image filterImage;

		internal StackPanel SecondMenuPanel;

		internal Button ShortcutButton1;

		internal Button clearFilterButton;

		internal Button resetFilterButton;

		internal Image LogoImage2;

		internal Viewbox LogoViewbox;

		internal TextBlock LogoText;

		internal Button zoomInButton;

		internal Button zoomOutButton;

		internal Button fitButton;

		internal Button ExtraButton;

		internal Button rotateLeftButton;

		internal Button rotateRightButton;

		internal Button flipHorizontalButton;

		internal Button ServiceButton;

		internal Button cropButton;

		internal StackPanel sectionOnePanel;

		internal ToggleButton ThirdMenuToggle;

		internal Image sectionOneImage;

		internal StackPanel ThirdMenuPanel;

		internal Button ShortcutButton2;

		internal Button ShortcutButton3;

		internal Button ShortcutButton4;

		internal StackPanel sectionThreePanel;

		internal ToggleButton FourthMenuToggle;

		internal Image sectionThreeImage;

		internal StackPanel FourthMenuPanel;

		internal Button sectionFourButtonA;

		internal Button sectionFourButtonB;

		internal Button sectionFourButtonC;

		internal Button sectionFourButtonD;

		internal StackPanel sectionFivePanel;

		internal ToggleButton FifthMenuToggle;

		internal Image sectionFiveImage;

		internal StackPanel FifthMenuPanel;

		internal Button LicenseButton;

		internal Button sectionSixButtonB;

		internal Button sectionSixButtonC;

		internal Button sectionSixButtonD;

		internal StackPanel sectionSevenPanel;

		internal ToggleButton SixthMenuToggle;

		internal Image sectionSevenImage;

		internal StackPanel SixthMenuPanel;

		internal Button licenseButton;

		internal Button hardwareButton;

		internal Button SecondaryButton;

		internal Button sectionEightButtonD;

		internal Button sectionEightButtonE;

		internal StackPanel sectionNinePanel;

		internal ToggleButton SeventhMenuToggle;

		internal Image sectionNineImage;

		internal StackPanel SeventhMenuPanel;

		internal Button sectionTenButton;

		internal Grid MainGrid;

		internal TabControl MainTabs;

		internal Image EmptyTabHint;

		internal ContentControl footerContent;

		private bool componentLoaded;
	}
}
