/*
 * Turns progress notifications from communication with a metering device into connection state,
 * replies to the device, and updates to the window. HandleProgressChanged clears IsConnected and
 * reportErrors, then branches on the message type. Send errors and timeouts set the connection
 * flag and answer password or clock requests through args.DataObject. Connect start and finish
 * messages set the flag, wait messages create or update a station entry on the UI dispatcher, and
 * finished downloads are written to Settings. The owning window in host resolves the device from
 * the sender and supplies prompts and messages, so calls on it must succeed or the event ends in
 * the catch block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver.Channels;
using Telves.Comms.Driver.Communication;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {

#region private

        private ListSortDirection SortDirection = ListSortDirection.Ascending;
        private int retryCount;
        /// <summary>
        /// Owning window that this handler asks to resolve the sending device, to decide whether an
        /// empty password is used, and to show messages or questions.
        /// </summary>
        private MainWindow host;
        private DataTable deviceTable;
        public DisplayMode.ConfigMode CurrentAction;
        /// <summary>
        /// This handler sets it false on every event, and only a send communication error or a
        /// finished connect sets it true again, so after each event it reflects only the latest
        /// message.
        /// </summary>
        internal bool IsConnected;
        private readonly CommunicationChannelFactory channelFactory;
        private int messageCounter;
        private List<Telves.Comms.Driver.DriverConnection> pendingItems;
        private bool reportErrors;
        /// <summary>
        /// Local store that receives one download record for each archive download ending as
        /// complete, partial or with no data.
        /// </summary>
        public SqliteStore Settings;
        public int SelectedChannel;
        private TcpCommunicationChannel tcpChannel;
        private static int instanceCounter;
        private readonly uint[] crcTable;
        private readonly uint[] sboxTable;
        private readonly uint[] mixTable;
        private readonly uint[] roundConstants;
        private readonly uint[] blockWords;
        private string configFilePath;
        private string lastMessage;
        private Queue<ISocket> socketQueue;
        private ReadingsWindow connectionState;
        private TreeStructure treeStructureFilter;
        private DataTable valueTable;
        private HashSet<int> changedRows;
        private bool isBusy;
        private string archiveFolder;

        private static readonly object progressKey = new object();
        private static readonly object completedKey = new object();
        private static readonly object errorKey = new object();

#endregion

        /// <summary>
        /// The multi-station reading window of the main window: the connection table in the grid,
        /// the station tiles and the station data kept in the per-station databases of the data
        /// folder. The serial lists of the switch download start empty, so no serial passes them.
        /// </summary>
        public MainWindow2(MainWindow host)
        {
            InitializeComponent();
            this.host = host;
            Settings = new SqliteStore(host.DataFolder);
            channelFactory = new CommunicationChannelFactory();
            pendingItems = new List<Telves.Comms.Driver.DriverConnection>();
            socketQueue = new Queue<ISocket>();
            changedRows = new HashSet<int>();
            crcTable = new uint[0];
            sboxTable = new uint[0];
            mixTable = new uint[0];
            roundConstants = new uint[0];
            blockWords = new uint[0];
            AttachEventHandlers();
            InitCommandItems();
            InitArchiveItems();
            ContentHost.Content = new CountdownPage(host, DisplayMode.TestTypes.Dry);
            MainDataGrid.ItemsSource = new DataView(host.ProtocolTable);
            MainDataGrid.SelectedIndex = 0;
        }

        /// <summary>
        /// The sender is the communication object that raised the event and is passed to host to
        /// find the device. The returned EventReturn goes back to the caller, while password and
        /// clock replies travel in args.DataObject instead.
        /// </summary>
        private EventReturn HandleProgressChanged(object sender, MyProgressChangedEventArgs args)
        {
            // Both flags are cleared on entry, so each event starts from a disconnected state
            // until a case below sets IsConnected again.
            IsConnected = false;
            reportErrors = false;
            // Stays OK unless the default error case replaces it with the user's answer; the
            // password and clock cases also return OK.
            EventReturn result = EventReturn.OK;
            try
            {
                // A null args skips all handling and returns OK with both flags already cleared.
                if (args != null)
                {
                    switch (args.TypeMessage)
                    {
                        case TYPEMESSAGE.NONE:
                            break;

                        // Both send failures share the password and clock handling below and
                        // differ only in the flag: a timeout leaves IsConnected false, while a
                        // communication error sets it true.
                        case TYPEMESSAGE.COMERROROCCUREDDURINGSENDINGDATA:
                        case TYPEMESSAGE.SENDINGDATAHASOCCUREDTIMEOUT:
                            {
                                if (args.TypeMessage == TYPEMESSAGE.SENDINGDATAHASOCCUREDTIMEOUT)
                                    IsConnected = false;
                                if (args.TypeMessage == TYPEMESSAGE.COMERROROCCUREDDURINGSENDINGDATA)
                                    IsConnected = true;

                                switch (args.TypeCommError)
                                {
                                    // For a wrong or denied password, if host.CheckTimeValidity()
                                    // is true, an empty string with the number 801 is handed back
                                    // in a Password_ID through args.DataObject. Otherwise nothing
                                    // is placed there, and a message naming the device's
                                    // VyrobniCisloPristroje is appended to the log.
                                    case TYPEERRORCOMMUNICATION.WRONGPASSWORD:
                                    case TYPEERRORCOMMUNICATION.PASSWORD_ACCESS_DENIED:
                                        if (host.CheckTimeValidity())
                                        {
                                            args.DataObject = new Password_ID(String.Empty, 801);
                                            result = EventReturn.OK;
                                        }
                                        else
                                        {
                                            ElgasIIDevice device = host.ResolveElgasDevice(sender);
                                            // A null device or a null InformaceZabezpeceniPristroj
                                            // skips the log entry, and the event still returns OK.
                                            if (device != null && device.InformaceZabezpeceniPristroj != null)
                                            {
                                                AppendLog(CommonCore.Properties.Resources.sHlaskaProHesla_SM, device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                            }
                                        }
                                        break;
                                    case TYPEERRORCOMMUNICATION.DATETIME_ERROR:
                                        // A clock error is answered with this machine's local time
                                        // at the moment the event is handled.
                                        args.DataObject = DateTime.Now;
                                        break;
                                    default:
                                        if (reportErrors)
                                        {
                                            result = host.AskUser(args.StringCommError);
                                        }
                                        break;
                                }
                                break;
                            }

                        case TYPEMESSAGE.CONNECTHASFINISHED:
                        case TYPEMESSAGE.CONNECTWILLSTART:
                            {
                                // CONNECTWILLSTART leaves IsConnected false and CONNECTHASFINISHED
                                // sets it true, so a finished connect counts as connected even
                                // when an error accompanies it.
                                if (args.TypeMessage == TYPEMESSAGE.CONNECTWILLSTART)
                                    IsConnected = false;
                                if (args.TypeMessage == TYPEMESSAGE.CONNECTHASFINISHED)
                                    IsConnected = true;

                                if (reportErrors)
                                {
                                    if (IsConnected)
                                    {
                                        if (args.TypeCommError == TYPEERRORCOMMUNICATION.CONNECTION_CLOSED)
                                            throw new Exception(args.StringCommError);
                                        host.ShowError(args.StringCommError);
                                    }
                                    else if (args.TypeCommError != TYPEERRORCOMMUNICATION.NONE && args.StringCommError != string.Empty)
                                    {
                                        host.ShowMessage(args.StringCommError);
                                    }
                                }
                                break;
                            }

                        case TYPEMESSAGE.WAIT_FOR_SENDING:
                        case TYPEMESSAGE.WAIT_FOR_RESPONDING:
                            // Only ProgressInfo payloads are handled; for wait messages carrying
                            // any other DataObject nothing happens.
                            if (args.DataObject is ProgressInfo)
                            {
                                ElgasIIDevice device = host.ResolveElgasDevice(sender);
                                if (device != null && device.InformaceZabezpeceniPristroj != null)
                                {
                                    // The device is matched by its VyrobniCisloPristroje: with no
                                    // match a new station entry is built, otherwise the existing
                                    // one is updated. Dispatcher.Invoke runs the change
                                    // synchronously on the application's UI thread, which owns the
                                    // window's controls, and blocks this handler until it
                                    // finishes.
                                    var station = GetDeviceByArchiveId(device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);
                                    if (station == null)
                                        Application.Current.Dispatcher.Invoke(new Action(() => BuildStationItem(args, device)));
                                    else
                                        Application.Current.Dispatcher.Invoke(new Action(() => UpdateState(args, device, station)));
                                }
                            }
                            break;

                        case TYPEMESSAGE.DOWNLOADINFORMATION:
                            // Only the three final download outcomes are recorded, so a download
                            // that ends with no data still produces a record; other outcomes of
                            // this message are ignored.
                            if (args.TypeCommError == TYPEERRORCOMMUNICATION.DOWNLOAD_COMPLETE ||
                                args.TypeCommError == TYPEERRORCOMMUNICATION.DOWNLOAD_PARTIAL ||
                                args.TypeCommError == TYPEERRORCOMMUNICATION.DOWNLOAD_NO_DATA)
                            {
                                ElgasIIDevice device = host.ResolveElgasDevice(sender);
                                // A null payload, device or InformaceZabezpeceniPristroj skips the
                                // record entirely, so nothing is written to Settings.
                                if (args.DataObject != null)
                                {
                                    if (device != null && device.InformaceZabezpeceniPristroj != null)
                                    {
                                        string filePath = BuildFilePath(device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                        // The file path from BuildFilePath is stored behind a
                                        // looked-up string prefix, together with
                                        // VyrobniCisloPristroje as text. DataObject is cast to
                                        // INFORMACEDOWNLOADU, and a payload of another type throws
                                        // InvalidCastException, which the outer catch absorbs.
                                        Settings.UpdateDownloadRecord((INFORMACEDOWNLOADU)args.DataObject, StringLookup.Get(-434692032) + filePath, device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                    }
                                }
                            }
                            break;

                        // Both messages only refresh a station that already exists; unlike wait
                        // messages, no new entry is created when the lookup finds none.
                        case TYPEMESSAGE.XMOD_IS_WAITING_FOR_NEW_PROG:
                        case TYPEMESSAGE.SENDINGDATAHASOCCURRED:
                            {
                                ElgasIIDevice device = host.ResolveElgasDevice(sender);
                                if (device != null && device.InformaceZabezpeceniPristroj != null)
                                {
                                    var station = GetDeviceByArchiveId(device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);
                                    // Like the wait case, the update runs synchronously on the UI
                                    // dispatcher thread, so this handler waits for it.
                                    if (station != null)
                                        Application.Current.Dispatcher.Invoke(new Action(() => ApplyStation(args, device, station)));
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from host calls, the station lookup, the cast, the dispatcher or
                // the store ends here. The method still returns, and result keeps the value it
                // held before the failure.
                if (reportErrors)
                {
                    host.ShowError(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// The event and the device that the station-list steps below read, held as the
        /// closures in MainWindow2.ProgressHelpers.cs expect them.
        /// </summary>
        private DeviceProgressClosure CreateDeviceClosure(MyProgressChangedEventArgs args, ElgasIIDevice device)
        {
            DeviceProgressClosure closure = new DeviceProgressClosure();
            closure.Device = device;
            closure.Progress = new EventHandlerContext();
            closure.Progress.Owner = this;
            closure.Progress.ProgressArgs = args;
            return closure;
        }

        /// <summary>Adds a footer tile for a device that has none yet (StationItemBuilder).</summary>
        private void BuildStationItem(MyProgressChangedEventArgs args, ElgasIIDevice device)
        {
            StationItemBuilder builder = new StationItemBuilder();
            builder.Device = device;
            builder.Context = CreateDeviceClosure(args, device);
            builder.BuildStationItem();
        }

        /// <summary>Shows the step and action of the event's ProgressInfo on the tile (ProgressContext).</summary>
        private void UpdateState(MyProgressChangedEventArgs args, ElgasIIDevice device, StationElement station)
        {
            ProgressContext context = new ProgressContext();
            context.State = station;
            context.Closure = new StationProgressClosure();
            context.Closure.DeviceClosure = CreateDeviceClosure(args, device);
            context.UpdateState();
        }

        /// <summary>Marks the tile finished with the device's DT file (StationUpdater).</summary>
        private void ApplyStation(MyProgressChangedEventArgs args, ElgasIIDevice device, StationElement station)
        {
            StationUpdater updater = new StationUpdater();
            updater.station = station;
            updater.context = CreateDeviceClosure(args, device);
            updater.ApplyStation();
        }

        private sealed class StationProgressClosure
        {
            public DeviceProgressClosure DeviceClosure;
        }
    }
}
