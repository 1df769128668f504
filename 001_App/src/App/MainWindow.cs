/*
 * Holds the main window's state as fields only: the device driver and communication channel,
 * parameter trees and the selected node, session flags, references to child windows, and the named
 * controls of the ribbon, side navigation sections, preview area, dialog buttons and tab area. No
 * field here has an initializer, so every reference field starts as null and every bool or number
 * starts as false or zero until other code assigns it. The class implements IComponentConnector
 * and IStyleConnector, the WPF interfaces through which loaded XAML hands named elements and style
 * event setters to the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using LockManager;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;

namespace App
{
  public sealed partial class MainWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
  {
    internal Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA selectedObject;
    private bool breakRequested;
    /// <summary>
    /// ParamTree and selectedTree further down are separate fields of the same TreeStructure type.
    /// They may point to one tree or to two, and assigning one never changes the other.
    /// </summary>
    public Telves.Comms.Core.DataFabric.PARAM.TreeStructure ParamTree;
    public Telves.Comms.Core.DataFabric.DATETIMEFabric timestamp;
    public Telves.Comms.Core.DataFabric.INFORMACE_ZABEZPECENY_PRISTROJ secureDeviceInfo;
    private Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs progressEvent;
    /// <summary>
    /// DeviceDriver here and the public Driver further down are two independent IDeviceDriver
    /// fields. Code that swaps the driver must update whichever one its readers use, because
    /// setting one leaves the other as it was.
    /// </summary>
    internal IDeviceDriver DeviceDriver;
    /// <summary>
    /// OpenedTabCount, AlreadyOpenTabs, tabItems and activeTabIndex describe the tab area.
    /// OpenedTabCount and activeTabIndex both start at 0, which is also the index of a first tab,
    /// so a 0 in activeTabIndex does not by itself show whether any tab exists. tabItems stays null
    /// until a list is assigned.
    /// </summary>
    private int OpenedTabCount;
    public bool AlreadyOpenTabs;
    public bool IsRepeatEnabled;
    /// <summary>
    /// Each child-window field holds one window instance or null. Because they are public, other
    /// classes can read or replace them, so callers need a null check unless they know the window
    /// was created.
    /// </summary>
    public ParameterWindow DetailView;
    public ReadingsWindow ActiveSession;
    public ArchiveWindow alarmPanel;
    public GprsRegistrationWindow configPanel;
    public DiagnosticsWindow historyPanel;
    public ContentEditWindow logPanel;
    public ConfigWindow PreviewPanel;
    public FirmwareView Control_ERROR_7Window;
    public CalibrationView Control_Power_withdrawal_9window;
    public KeyImportWindow scheduledPanel;
    public ContentView SecondarySlot;
    public NetworkWindow networkPanel;
    public DeviceInfoWindow backupPanel;
    public ArchiveWindow3 exportPanel;
    public ArchiveWindow2 importPanel;
    public SettingsWindow3 eventLogPanel;
    public KeyVariantWindow statusPanel;
    public LogViewerWindow Controller;
    public MainWindow2 ExpiryWindow;
    public SettingsWindow CommunicationWindow;
    private INFORMACEDOWNLOADU DownloadInfo;
    public WaitWindow ServiceWindowView;
    private List<TabItem> tabItems;
    public Button RepeatButton;
    private int activeTabIndex;
    public int StartupStage;
    public Telves.Comms.Core.DataFabric.PARAM.TreeStructure selectedTree;
    public ContentDT contentData;
    /// <summary>
    /// isLoggedIn, HardwareChangeShown, Keypad3_activated, isReadOnly and SavingDataCycle all start
    /// false on a new window. The internal flags CommErrorPending, ExportPasswordSet,
    /// PgpPasswordSet and isCompressed also start false.
    /// </summary>
    public bool isLoggedIn;
    public bool HardwareChangeShown;
    public bool Keypad3_activated;
    public bool isReadOnly;
    public bool SavingDataCycle;
    internal OEM_Version OemVersion;
    internal DisplayMode.Cancel Device;
    internal DisplayMode.ConnectionMode ConnectionState;
    internal string AppName;
    internal object PendingItem;
    internal bool CommErrorPending;
    internal bool ExportPasswordSet;
    internal bool PgpPasswordSet;
    /// <summary>
    /// Nullable, so null is distinct from index 0. Check HasValue before reading Value, because
    /// Value on null throws InvalidOperationException.
    /// </summary>
    internal ushort? PgpKeyIndex;
    internal bool isCompressed;
    /// <summary>
    /// _myMemoryOnP1 and newProgramSize are separate fields, so nothing here keeps the size equal
    /// to the array length. Code that relies on both must set them together.
    /// </summary>
    internal byte[] _myMemoryOnP1;
    internal int newProgramSize;
    public SqliteStore ConfigReader;
    public Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure selectedNode;
    public ElgasIIDevice device;
    public ModuleDirectory CurrentTest;
    public bool isVisibleOnScreen;
    public UserIP UserLock;
    public bool IsInitialized;
    public IDeviceDriver Driver;
    /// <summary>
    /// channel is private while Driver is public, so other classes can reach the driver directly
    /// but the channel only through members of this class.
    /// </summary>
    private ICommunicationChannel channel;
    private structReadData lastRead;

    /// <summary>
    /// From here the fields are the named controls of the window's markup. They are internal, so
    /// code in the same assembly can reach them, and they are filled when the loaded XAML is
    /// connected through IComponentConnector.Connect.
    /// </summary>
    internal MainWindow FocusTarget;
    internal Grid rootGrid;
    internal Xceed.Wpf.Toolkit.Magnifier Magnifier;
    internal StackPanel StartPanel;
    internal Image logoImage;
    internal Image IconImage;
    internal Image connectionImage;
    internal Button UpdateButton;
    internal TextBlock StatusText2;
    internal Border statusBorder;
    internal Label StatusLabel;
    internal ProgressBar Progress;
    internal Button cancelButton;
    internal Image LeftImage;
    internal Image CenterImage;
    internal Image RightImage;
    internal Image okIcon;
    internal StackPanel ContentPanel;
    internal Ribbon mainRibbon;
    internal RibbonGroup fileGroup;
    internal RibbonButton newButton;
    internal RibbonButton openButton;
    internal RibbonButton saveButton;
    internal RibbonButton saveAsButton;
    internal RibbonButton printButton;
    internal RibbonButton exitButton;
    internal RibbonButton undoButton;
    internal RibbonButton redoButton;
    internal RibbonButton cutButton;
    internal RibbonButton copyButton;
    internal RibbonButton pasteButton;
    internal RibbonButton refreshRibbonButton;
    internal RibbonButton connectButton;
    internal RibbonButton disconnectButton;
    internal RibbonGroup viewGroup;
    internal RibbonButton zoomInButton;
    internal RibbonButton zoomOutButton;
    internal RibbonButton fitButton;
    internal RibbonButton gridButton;
    internal RibbonButton fullScreenButton;
    internal RibbonButton magnifyButton;
    internal RibbonButton panButton;
    internal RibbonGroup toolsGroup;
    internal RibbonButton scanButton;
    internal RibbonButton searchButton;
    internal RibbonButton filterButton;
    internal RibbonButton sortButton;
    internal RibbonButton exportButton;
    internal RibbonButton importButton;
    internal RibbonGroup deviceGroup;
    internal RibbonButton calibrateButton;
    internal RibbonButton deviceSettingsButton;
    internal RibbonTab homeTab;
    internal RibbonGroup optionsGroup;
    /// <summary>
    /// DebugCheckBox and TraceCheckBox derive from CheckBox, so their IsChecked is a bool? that can
    /// be null when three-state mode is on. Code reading it should compare with true rather than
    /// cast.
    /// </summary>
    internal RibbonCheckBox DebugCheckBox;
    internal RibbonCheckBox TraceCheckBox;
    internal Button ExpandButton;
    internal Button CollapseButton;
    internal StackPanel sideContainer;
    internal StackPanel SidePanel;
    internal Image SecondImage;
    internal StackPanel navPanel;
    internal StackPanel navItemsPanel;
    /// <summary>
    /// Each navigation section follows the same layout: a ToggleButton, an icon Image and a
    /// StackPanel for the section body, followed by that section's buttons. Sections one to seven
    /// repeat this pattern in field order, which helps when adding or moving a section.
    /// </summary>
    internal ToggleButton FirstToggle;
    internal Image FirstIcon;
    internal TextBlock navTitleText;
    internal StackPanel SectionPanel1;
    internal Button SectionButton1;
    internal StackPanel sideListPanel;
    internal ToggleButton SecondToggle;
    internal Image SecondIcon;
    internal StackPanel SectionPanel2;
    internal Button SectionButton2;
    internal Button DataButton;
    internal Button footerHelpButton;
    internal Image footerIcon;
    internal Viewbox previewViewbox;
    internal TextBlock previewText;
    internal Button previewZoomButton;
    internal Button previewPrintButton;
    internal Button previewSaveButton;
    internal Button previewCloseButton;
    internal Button dialogOkButton;
    internal Button dialogCancelButton;
    internal Button dialogApplyButton;
    internal Button dialogHelpButton;
    internal Button dialogResetButton;
    internal Button dialogCloseButton;
    internal StackPanel listPanel;
    internal ToggleButton SectionToggle3;
    internal Image ThirdIcon;
    internal StackPanel SectionPanel3;
    internal Button ButtonF6;
    internal Button ButtonF7;
    internal Button ButtonF8;
    internal StackPanel toolPanel;
    internal ToggleButton SectionToggle4;
    internal Image FourthIcon;
    internal StackPanel SectionPanel4;
    internal Button ArchiveButton;
    internal Button ReportButton;
    internal Button detailCancelButton;
    internal Button detailDeleteButton;
    internal StackPanel summaryPanel;
    internal ToggleButton FifthToggle;
    internal Image FifthIcon;
    internal StackPanel SectionPanel5;
    internal Button FactoryKeyButton;
    internal Button summaryCancelButton;
    internal Button summaryApplyButton;
    internal Button summaryResetButton;
    internal StackPanel historyListPanel;
    internal ToggleButton SectionToggle6;
    internal Image SixthIcon;
    internal StackPanel SectionPanel6;
    internal Button historyOpenButton;
    internal Button historyExportButton;
    internal Button SecondaryButton;
    internal Button historyDeleteButton;
    internal Button historyRefreshButton;
    internal StackPanel InfoPanel;
    internal ToggleButton SectionToggle7;
    internal Image SeventhIcon;
    internal StackPanel SectionPanel7;
    internal Button HelpButton;
    internal Grid MainGrid;
    internal TabControl MainTabControl;
    internal Image EmptyStateImage;
    internal ContentControl tabContent;
    private bool componentLoaded;
  }
}
