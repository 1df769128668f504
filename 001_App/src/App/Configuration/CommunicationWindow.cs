/*
 * Drives device communication from a WPF window: it fills the command and archive pickers, builds
 * a device driver and its TCP channel, and reacts to the driver's progress callbacks. CreateDriver
 * builds a parameter dictionary from the main window's first table rows and fixed defaults, and
 * registers OnUserRequest as the driver's user-request callback. It then hands the dictionary and
 * the channel settings from CreateChannelParams to the driver factory. The driver calls
 * OnUserRequest while it runs, and that handler answers password and time requests through the
 * event's DataObject. It also marshals per-device progress and status updates onto the UI thread,
 * and records failed downloads through Client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static AHoHASP.HASP;
using KeyManager;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver;
using Telves.Comms.Driver.Channels;
using Telves.Comms.Driver.Communication;

namespace App.Configuration
{
    public sealed partial class CommunicationWindow : Window
    {
        /// <summary>
        /// Main window that supplies the tables, folders, key checks, dialogs and the
        /// sender-to-device lookup used throughout this class.
        /// </summary>
        private MainWindow AppState;
        private DataTable CachedTable;
        public ViewModes.ButtonAction CurrentAction;
        /// <summary>
        /// Direction of the last message OnUserRequest handled: true for a receive-side message,
        /// false for a send-side one. It is cleared at the start of every callback.
        /// </summary>
        internal bool isReceiving;
        private readonly CommunicationChannelFactory channelFactory;
        private int counter;
        private List<DeviceConnection> stations;
        /// <summary>
        /// Gates every dialog and log message in OnUserRequest, including the catch block.
        /// OnUserRequest sets it to false on entry.
        /// </summary>
        private bool reportErrors;
        /// <summary>
        /// Store that supplies the download destination directory in CreateDriver and saves failed
        /// download states in OnUserRequest.
        /// </summary>
        public DatabaseStore Client;
        public int CurrentIndex;
        private TcpCommunicationChannel TcpChannel;
        private static int activeCallers;
        private readonly uint[] serialsFirst;
        private readonly uint[] serialsSecond;
        private readonly uint[] serialsThird;
        private readonly uint[] serialsFourth;
        private readonly uint[] serialsFifth;
        private string configPath;
        private string dataFilePath;
        private Queue<TcpSocket> PendingSockets;
        private ReadingsWindow progressWindow;
        private TreeStructure cachedTree;
        private DataTable resultTable;
        private HashSet<int> changedRows;
        private bool keepPolling;
        private string BasePath;
        // The station-table row LoadDriverAsync builds its driver from; ScanDevicesAsync and the page buttons set it.
        private int currentRowIndex;

        /// <summary>
        /// Controls the code below works with: CommandCombo and ArgumentCombo are refilled by
        /// FillCommands and FillArchives, and confirmCheck decides whether CreateDriver takes its
        /// address settings from ParameterTable.
        /// </summary>
        internal Grid ContentGrid;
        internal StackPanel sidePanel;
        internal ToggleButton FirstModeToggle;
        internal TextBlock StatusText;
        internal ToggleButton SecondModeToggle;
        internal ToggleButton ArchiveToggle;
        internal StackPanel filterPanel;
        internal StackPanel SecondModePanel;
        internal CheckBox ConfirmCheckBox;
        internal ComboBox CommandCombo;
        internal ComboBox ArgumentCombo;
        internal CheckBox ThirdModeCheckBox;
        internal CheckBox ArchiveCheck;
        internal StackPanel SecondModeSubPanel;
        internal StackPanel alarmPanel;
        internal Label deviceLabel;
        internal ComboBox pageCombo;
        internal StackPanel pageOptionsPanel;
        internal TextBox startAddressBox;
        internal TextBox endAddressBox;
        internal TextBox valueBox;
        internal TextBox commentBox;
        internal Label WaitLabel;
        internal CheckBox ListenCheckBox;
        internal Label callersLabel;
        internal Button reloadButton;
        internal Border contentBorder;
        internal Label timeLabel;
        internal CheckBox confirmCheck;
        internal StackPanel DateRangePanel;
        internal TextBox notesBox;
        internal Button dispatchButton;
        internal StackPanel FilePanel;
        internal Button stopButton;
        internal Label FilePathLabel;
        internal ContentControl ArchiveContent;
        internal StackPanel ThirdModePanel;
        internal DataGrid PageGrid;
        internal DataGridCheckBoxColumn enabledColumn;
        internal DataGridTextColumn idColumn;
        internal DataGridTextColumn nameColumn;
        internal DataGridTextColumn addressColumn;
        internal DataGridTextColumn typeColumn;
        internal DataGridTextColumn valueColumn;
        internal DataGridTextColumn unitColumn;
        internal DataGridTextColumn statusColumn;
        internal DataGridTextColumn timeColumn;
        internal DataGridTextColumn countColumn;
        internal DataGridTextColumn errorColumn;
        internal DataGridTextColumn noteColumn;
        internal StackPanel footerPanel;
        internal Button FirstButton;
        internal Button PrevButton;
        internal Button NextButton;
        internal Button LastButton;
        internal Button DeleteButton;
        internal Button AddButton;
        internal Button addButton;
        internal Button removeButton;
        internal Button upButton;
        internal Button runAllButton;
        internal Button exportButton;
        internal Button saveButton;
        internal Button browseButton;
        internal Grid FirstModeGrid;
        internal ListView DownloadList;
        internal Grid SecondModeGrid;
        internal TextBox PathTextBox;
        internal Grid ThirdModeGrid;
        internal StackPanel callersPanel;

        private bool isInitialized;
        private static readonly object lockObject = new object();
        private static readonly object syncRoot = new object();

        /// <summary>
        /// Callback the driver invokes through the UserRequest delegate registered in CreateDriver.
        /// It branches on the message type, may write a reply into args.DataObject for the driver
        /// to read, and returns OK unless a confirmation dialog supplies another answer. No
        /// exception escapes to the driver.
        /// </summary>
        private EventReturn OnUserRequest(object sender, MyProgressChangedEventArgs args)
        {
            ProgressState state;
            // Wraps the window and the event arguments so that the helper objects created below
            // can reach both.
            ProgressChangeContext context = new ProgressChangeContext();
            context.OwnerWindow = this;
            context.ProgressArgs = args;
            isReceiving = false;
            reportErrors = false;

            // Resolved from sender only in the branches that need a device; it stays null
            // elsewhere.
            Telves.Comms.Core.Devices.ElgasIIDevice device = null;
            EventReturn result = EventReturn.OK;

            try
            {
                // With null arguments nothing is handled and the result stays OK.
                if (context.ProgressArgs != null)
                {
                    state = new ProgressState();
                    state.Context = context;

                    switch (state.Context.ProgressArgs.TypeMessage)
                    {
                        case TYPEMESSAGE.MESSAGE_TO_DEVICE_SND:
                        case TYPEMESSAGE.MESSAGE_TO_DEVICE_RCV:
                            // The send and receive variants share one handler and differ only in
                            // the direction flag they set.
                            if (state.Context.ProgressArgs.TypeMessage == TYPEMESSAGE.MESSAGE_TO_DEVICE_SND)
                                isReceiving = false;

                            if (state.Context.ProgressArgs.TypeMessage == TYPEMESSAGE.MESSAGE_TO_DEVICE_RCV)
                                isReceiving = true;

                            TYPEERRORCOMMUNICATION error = state.Context.ProgressArgs.TypeCommError;
                            switch (error)
                            {
                                // With a demo key the password request is answered in place: a
                                // Password_ID holding an empty string and 801 is put in
                                // DataObject. Without one, only a log line with the device's
                                // serial number is written and DataObject is left as the driver
                                // sent it.
                                case TYPEERRORCOMMUNICATION.MESSAGE_REQUIRED_PASSWORD_FOR_COMMAND_D:
                                case TYPEERRORCOMMUNICATION.MESSAGE_REQUIRED_PASSWORD_FOR_COMMAND_F: ///< stav hesla
                                    if (AppState.HasDemoKey())
                                    {
                                        state.Context.ProgressArgs.DataObject = new Telves.Comms.Core.DataFabric.Password_ID(String.Empty, (UInt16)801);

                                        result = EventReturn.OK;
                                    }
                                    else
                                    {
                                        device = AppState.ResolveDevice(sender);

                                        // The log line needs both the device and its security
                                        // information, so an unresolved sender is skipped without
                                        // a message.
                                        if (device != null && device.InformaceZabezpeceniPristroj != null)
                                            AppendLog(CommonCore.Properties.Resources.sHlaskaProHesla_SM, device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                    }
                                    break;
                                // Replies to the driver's date and time request with the PC's
                                // local time.
                                case TYPEERRORCOMMUNICATION.MESSAGE_DATE_TIME_REQUEST: ///< posli datum a cas
                                    state.Context.ProgressArgs.DataObject = DateTime.Now;
                                    break;
                                // Any other error code returns the user's answer from the
                                // confirmation dialog, but only when reportErrors is set.
                                // Otherwise the result stays OK.
                                default:
                                    if (reportErrors)
                                    {
                                        result = AppState.ShowConfirmDialog(state.Context.ProgressArgs.StringCommError);
                                    }
                                    break;
                            }
                            break;
                        // Start-of-communication messages carry no reply and only feed the error
                        // reporting below.
                        case TYPEMESSAGE.GLOBAL_START_COMM_RCV:
                        case TYPEMESSAGE.GLOBAL_START_COMM_SND:
                            if (state.Context.ProgressArgs.TypeMessage == TYPEMESSAGE.GLOBAL_START_COMM_SND)
                                isReceiving = false;

                            if (state.Context.ProgressArgs.TypeMessage == TYPEMESSAGE.GLOBAL_START_COMM_RCV)
                                isReceiving = true;
                            if (reportErrors)
                            {
                                if (isReceiving)
                                {
                                    // A receive-side no-answer is thrown and caught by the outer
                                    // catch. There ShowErrorMessage shows the same text, and the
                                    // throw skips the second ShowErrorMessage call.
                                    if (state.Context.ProgressArgs.TypeCommError == TYPEERRORCOMMUNICATION.STPT_NOANSWER)
                                        throw new Exception(state.Context.ProgressArgs.StringCommError);
                                    AppState.ShowErrorMessage(state.Context.ProgressArgs.StringCommError);
                                }
                                else if (state.Context.ProgressArgs.TypeCommError != 0 && state.Context.ProgressArgs.StringCommError != String.Empty)
                                {
                                    AppState.ShowLogMessage(state.Context.ProgressArgs.StringCommError);
                                }
                            }
                            break;
                        // Progress data is acted on only when DataObject really is a ProgressInfo.
                        // Any other payload is ignored.
                        case TYPEMESSAGE.PROGRSESS_INFORMATION_RCV:
                        case TYPEMESSAGE.PROGRSESS_INFORMATION_SND:
                            if (state.Context.ProgressArgs.DataObject is ProgressInfo)
                            {
                                ContextItem item = new ContextItem();
                                item.Progress = state;
                                item.Device = AppState.ResolveDevice(sender);
                                if (item.Device != null &&
                                    item.Device.InformaceZabezpeceniPristroj != null)
                                {
                                    ContextHolder holder = new ContextHolder();
                                    holder.Progress = item;
                                    // FindRecord looks up the existing entry for this serial
                                    // number. A miss creates a new device panel, and a hit updates
                                    // the existing entry.
                                    holder.OwnerWindow = FindRecord(holder.Progress.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);
                                    // Dispatcher.Invoke is synchronous, so the driver's thread
                                    // waits until the UI thread has applied the update.
                                    if (holder.OwnerWindow == null)
                                        Application.Current.Dispatcher.Invoke(new Action(holder.Progress.AddDevicePanel));
                                    else
                                        Application.Current.Dispatcher.Invoke(new Action(holder.ApplyProgress));
                                }
                            }
                            break;
                        // Only communication errors, timeouts and the MMR error store a download
                        // state. Every other closing error is ignored.
                        case TYPEMESSAGE.COMMAND_CLOSED_ERROR:
                            switch (state.Context.ProgressArgs.TypeCommError)
                            {
                                case TYPEERRORCOMMUNICATION.MESSAGE_COMMUNICATION_ERRORS:
                                case TYPEERRORCOMMUNICATION.MESSAGE_TIMEOUT_COMM:
                                case TYPEERRORCOMMUNICATION.MESSAGE_MMR:
                                    device = AppState.ResolveDevice(sender);
                                    // The state is saved only when DataObject is set and the
                                    // device and its security information resolve. The cast throws
                                    // if DataObject is not an INFORMACEDOWNLOADU, and the outer
                                    // catch absorbs that.
                                    if (state.Context.ProgressArgs.DataObject != null)
                                        if (device != null && device.InformaceZabezpeceniPristroj != null)
                                        {
                                            // The path built from the serial number is prefixed
                                            // with a fixed label and saved together with the
                                            // serial number as the device key.
                                            string path = BuildDataPath(device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                            Client.SaveDownloadState((INFORMACEDOWNLOADU)state.Context.ProgressArgs.DataObject, "Chyba SN " + path, device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                        }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // A clean close and an access denial take the same path and refresh the
                        // station's status.
                        case TYPEMESSAGE.COMMAND_CLOSED_CORRECTLY:
                        case TYPEMESSAGE.COMMAND_ACCESS_DENIED:
                            state.Device = AppState.ResolveDevice(sender);

                            if (state.Device != null && state.Device.InformaceZabezpeceniPristroj != null)
                            {
                                StationStatusUpdater updater = new StationStatusUpdater();
                                updater.owner = state;
                                updater.state = FindRecord(updater.owner.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);

                                // Unlike progress messages, a status change for a serial number
                                // with no existing record is dropped instead of creating a panel.
                                if (updater.state != null)
                                {
                                    Application.Current.Dispatcher.Invoke(new Action(updater.ApplyStationStatus));
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from the handler ends here, including the deliberate no-answer
                // throw and failed casts. The result keeps whatever value it held before the
                // throw.
                if (reportErrors)
                {
                    AppState.ShowErrorMessage(ex.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the command picker with ten entries, each tagged with the COMMAND it stands
        /// for, and selects the first.
        /// </summary>
        internal void FillCommands()
        {
            CommandCombo.Items.Clear();

            ComboBoxItem readItem = new ComboBoxItem();
            readItem.Content = CommonCore.Properties.Resources.sOkamHParametry;
            readItem.Tag = COMMAND.CODING_READ;
            CommandCombo.Items.Add(readItem);

            ComboBoxItem versionsItem = new ComboBoxItem();
            versionsItem.Content = CommonCore.Properties.Resources.sVseDoDT;
            versionsItem.Tag = COMMAND.READ_VERSIONS_ALL;
            CommandCombo.Items.Add(versionsItem);

            ComboBoxItem firmwareItem = new ComboBoxItem();
            firmwareItem.Content = CommonCore.Properties.Resources.sFirmware;
            firmwareItem.Tag = COMMAND.LOAD_FIRMWARE;
            CommandCombo.Items.Add(firmwareItem);

            ComboBoxItem resetItem = new ComboBoxItem();
            resetItem.Content = CommonCore.Properties.Resources.sResetPristroje;
            resetItem.Tag = COMMAND.RESET;
            CommandCombo.Items.Add(resetItem);

            ComboBoxItem archiveItem = new ComboBoxItem();
            archiveItem.Content = CommonCore.Properties.Resources.sArchivy;
            archiveItem.Tag = COMMAND.ARCHIVE_READ;
            CommandCombo.Items.Add(archiveItem);

            ComboBoxItem writeItem = new ComboBoxItem();
            writeItem.Content = "Zápis do DT A2:A10";
            writeItem.Tag = COMMAND.WRITE;
            CommandCombo.Items.Add(writeItem);

            ComboBoxItem changeSnItem = new ComboBoxItem();
            changeSnItem.Content = "Změna SN";
            changeSnItem.Tag = COMMAND.CHANGE_SN;
            CommandCombo.Items.Add(changeSnItem);

            ComboBoxItem switchItem = new ComboBoxItem();
            switchItem.Content = "Přezvednutí";
            switchItem.Tag = COMMAND.SWITCH_MEASURE;
            CommandCombo.Items.Add(switchItem);

            ComboBoxItem restoreItem = new ComboBoxItem();
            restoreItem.Content = "Restore";
            restoreItem.Tag = COMMAND.RESTORE;
            CommandCombo.Items.Add(restoreItem);

            ComboBoxItem codingWriteItem = new ComboBoxItem();
            codingWriteItem.Content = "Zápis parametrů";
            codingWriteItem.Tag = COMMAND.CODING_WRITE;
            CommandCombo.Items.Add(codingWriteItem);

            // Without the jeTovarniKlic flag the last five commands are collapsed rather than
            // removed. Item indexes therefore stay the same whichever key is present.
            if (HaspInfo.jeTovarniKlic == false)
            {
                writeItem.Visibility = Visibility.Collapsed;
                changeSnItem.Visibility = Visibility.Collapsed;
                switchItem.Visibility = Visibility.Collapsed;
                restoreItem.Visibility = Visibility.Collapsed;
                codingWriteItem.Visibility = Visibility.Collapsed;
            }

            // Index 0 is the read command, which is visible under every key.
            CommandCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the archive picker with ten entries, each tagged with a SUB_COMMAND, and
        /// selects the all-archives entry. Unlike FillCommands, no entry is hidden here.
        /// </summary>
        internal void FillArchives()
        {
            ArgumentCombo.Items.Clear();

            ComboBoxItem allItem = new ComboBoxItem();
            allItem.Content = CommonCore.Properties.Resources.sVsechnyArchivy;
            allItem.Tag = SUB_COMMAND.ALL_ARCHIVES;
            ArgumentCombo.Items.Add(allItem);

            ComboBoxItem dataItem = new ComboBoxItem();
            dataItem.Content = CommonCore.Properties.Resources.sArchivDatovy;
            dataItem.Tag = SUB_COMMAND.ARCHIVE_DATA_DATE_42;
            ArgumentCombo.Items.Add(dataItem);

            ComboBoxItem dayItem = new ComboBoxItem();
            dayItem.Content = CommonCore.Properties.Resources.sArchivDenni;
            dayItem.Tag = SUB_COMMAND.ARCHIVE_DAY_29;
            ArgumentCombo.Items.Add(dayItem);

            ComboBoxItem monthItem = new ComboBoxItem();
            monthItem.Content = CommonCore.Properties.Resources.sArchivMesicni;
            monthItem.Tag = SUB_COMMAND.ARCHIVE_MONTH_30;
            ArgumentCombo.Items.Add(monthItem);

            ComboBoxItem billingItem = new ComboBoxItem();
            billingItem.Content = CommonCore.Properties.Resources.sArchivFakturacni;
            billingItem.Tag = SUB_COMMAND.ARCHIVE_FAKTURACE_77;
            ArgumentCombo.Items.Add(billingItem);

            ComboBoxItem extremesItem = new ComboBoxItem();
            extremesItem.Content = CommonCore.Properties.Resources.sArchivExtremu;
            extremesItem.Tag = SUB_COMMAND.ARCHIVES_EXTREMS_62_45;
            ArgumentCombo.Items.Add(extremesItem);

            ComboBoxItem binaryItem = new ComboBoxItem();
            binaryItem.Content = CommonCore.Properties.Resources.sArchivBinarni;
            binaryItem.Tag = SUB_COMMAND.ARCHIVE_UDAJE_32;
            ArgumentCombo.Items.Add(binaryItem);

            ComboBoxItem statusItem = new ComboBoxItem();
            statusItem.Content = CommonCore.Properties.Resources.sArchivStatus;
            statusItem.Tag = SUB_COMMAND.ARCHIVE_STATUS_GET_CHECKSUM;
            ArgumentCombo.Items.Add(statusItem);

            ComboBoxItem gasItem = new ComboBoxItem();
            gasItem.Content = CommonCore.Properties.Resources.sArchivSlozeniPlynu;
            gasItem.Tag = SUB_COMMAND.ARCHIVE_PLYN_325_326;
            ArgumentCombo.Items.Add(gasItem);

            ComboBoxItem settingsItem = new ComboBoxItem();
            settingsItem.Content = CommonCore.Properties.Resources.sArchivNastaveni;
            settingsItem.Tag = SUB_COMMAND.ARCHIVE_KONFIGURACE_30;
            ArgumentCombo.Items.Add(settingsItem);

            ArgumentCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds a driver from a parameter dictionary plus TCP channel settings for the given
        /// socket, and returns the driver's channel through the out parameter. The dictionary
        /// starts with fixed defaults: a fixed device address of 801, packet length 1024, 3 retries
        /// and language "CZ". It also holds values taken from the main window and the first row of
        /// ArchiveTable2.
        /// </summary>
        internal IDeviceDriver CreateDriver(out ICommunicationChannel channel, TcpSocket socket)
        {
            // Descriptor for the downloaded data; its destination is the store's directory and the
            // name type is the enum default.
            ContentDT _ContentDT = new ContentDT();
            _ContentDT.destinationDT = Client.DirectoryPath;
            _ContentDT.typeNameDT = default(TYPE_NAME_DT);

            // The first row of ArchiveTable2 must exist and its key source and encryption fields
            // must be non-null. Otherwise building this dictionary throws before any driver
            // exists.
            Dictionary<string, object> _dic_ = new Dictionary<string, object>()
                {
                   { Telves.Comms.Core.Drivers.ElgasII.ParameterNames.VYROBNI_CISLO_PRISTROJE, GetNodeAddress()
                },
                {
                  Telves.Comms.Core.Drivers.ElgasII.ParameterNames.SERIAL_NUMBER_MASK, GetDeviceId()},
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.PASSWORD_USER, ""
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.METER_ADDRESS_DEVICE, (UInt16)801},
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.RFFIVE_CODE_REMOVED, GetProtocol()
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.MAX_LENGHT_PACKET_RCV, 1024 },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.UDP_SENDING_RETRY, 3 },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.KEY_LOCK_SETTING, (EnumKey)AppState.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103284035))
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.ALGORITHM_BOOT, AppState.ArchiveTable2.Rows[0].Field<bool>(TextLookup.Get(-103284221))
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.SN_CONNECT_DEVICE, AppState.OemVersion
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.FREQUENCY_STATE, false
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.LANGUAGE, "CZ"
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.INFO_DOWNLOAD, _ContentDT
                },
                {
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.USER_REQUEST_RETURN, new UserRequest(OnUserRequest)
                }
            };

            // When this column of the first archive row equals 1, the firmware image path is added
            // under the firmware-load key. Add is safe here because the initializer never sets
            // that key.
            if (AppState.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103277129)) == 1)
            {
                _dic_.Add(
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.LOAD_FIRMWARE_STPT_ELGAS_II,
                    AppState.ArchiveFolder + @"\SnatShot.HEX");

            }

            // Both this flag and a checked confirmCheck are required. Then the first
            // ParameterTable row overrides the address, mask, packet length and retry entries
            // through the indexer, and also adds a protocol entry parsed from its string column.
            if (HaspInfo.Je_VYVOJ_CELY && IsListenChecked(confirmCheck) == true)
            {
                DataRow row;
                row = AppState.ParameterTable.Rows[0];
                // The int-to-UInt16 and int-to-byte casts keep only the low bits in an unchecked
                // context. For example, a stored 66337 becomes 801 (66337 − 65536).
                _dic_[Telves.Comms.Core.Drivers.ElgasII.ParameterNames.VYROBNI_CISLO_PRISTROJE] = (UInt16)row.Field<int>("METER_ADDRESS");
                _dic_[Telves.Comms.Core.Drivers.ElgasII.ParameterNames.SERIAL_NUMBER_MASK] = (byte)row.Field<int>("RFFIVE_CODE_REMOVED");
                _dic_[
                    Telves.Comms.Core.Drivers.ElgasII.ParameterNames.PROTOCOL_ELGAS_II
                    ] =
                    CommonCore.CommonParam.selectProtocolFromString(
                        AppState.ParameterTable.Rows[0].Field<string>(Telves.Comms.Core.Drivers.ElgasII.ParameterNames.PROTOCOL_ELGAS_II));
                _dic_[Telves.Comms.Core.Drivers.ElgasII.ParameterNames.MAX_LENGHT_PACKET_RCV] = row.Field<int>("MAX_LENGHT_PACKET_RCV");
                _dic_[Telves.Comms.Core.Drivers.ElgasII.ParameterNames.UDP_SENDING_RETRY] = row.Field<int>("RETRY_MAX");
            }

            // The channel settings are built from the caller's socket before the driver, because
            // Create takes them together with the dictionary.
            CommunicationChannelParamsBase _CommunicationChannelParamsBase = CreateChannelParams(socket);

            new DriverBase().CreateElgasIIDevice(_dic_);
            IDeviceDriver dd = new DriverBase().Create(_dic_, _CommunicationChannelParamsBase);

            // The driver returned for this dictionary is cast to ElgasIIDriver to reach its
            // channel. A driver of any other type throws InvalidCastException here.
            channel = ((ElgasIIDriver)dd).GetChannel();

            return dd;
        }

        /// <summary>
        /// Wraps the socket in TCP channel settings with read and write timeouts of 10000 each.
        /// CreateDriver uses this for every driver it builds.
        /// </summary>
        internal CommunicationChannelParamsBase CreateChannelParams(TcpSocket socket)
        {
            TcpChannelParams destdt = new TcpChannelParams(socket);
            destdt.ReadTimeout = 10000;
            destdt.WriteTimeout = 10000;

            return destdt;
        }

        /// <summary>
        /// Disables the main window's content grid while OnWindowLoaded reloads this window. The
        /// grid is re-enabled only if that call returns normally.
        /// </summary>
        private void OnRefreshClick(object sender, RoutedEventArgs e) { AppState.contentGrid.IsEnabled = false; OnWindowLoaded(sender); AppState.contentGrid.IsEnabled = true; }
    }
}
