/*
 * Holds the main window's state as fields only: the device driver and communication channel,
 * parameter trees and the selected node, session flags and references to child windows. No
 * field here has an initializer, so every reference field starts as null and every bool or number
 * starts as false or zero until other code assigns it. The named controls are declared by the
 * window's view, MainWindow.xaml.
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
  public sealed partial class MainWindow : Window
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
    public FirmwareView passwordsPanel;
    public CalibrationView calibrationPanel;
    public KeyImportWindow scheduledPanel;
    public ContentView SecondarySlot;
    public ModulesWindow networkPanel;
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

    private bool componentLoaded;
  }
}
