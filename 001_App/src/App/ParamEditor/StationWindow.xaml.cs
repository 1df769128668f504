/*
 * Reacts to progress events from device communication, fills two combo boxes with command and
 * archive choices, and opens device channels for rows of a table. HandleProgressChanged sorts each
 * event by message type. It answers questions by writing into the event's DataObject, reports
 * errors through the main window, and hands station updates to the UI thread through the
 * application dispatcher. isOnline and isLogging are shared window state that every event resets.
 * Both fill methods clear their list first, so they can be called again. StartConnectTask runs
 * channel work on a task through a ChannelProcessor that carries this window, the channel, the
 * table and the row index.
 */
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Win.Channels;
using Telves.Comms.Win.Communication;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace App.ParamEditor
{
    public sealed partial class StationWindow : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// The main window that looks up Elgas devices by sender, checks the key, asks the user and
        /// shows errors and messages for this window.
        /// </summary>
        private MainWindow Controller;

        private DataTable gridTable;

        public AppConstants.ActionCode progressTracker;

        /// <summary>
        /// Set by HandleProgressChanged from the message type: true for Question and Error, false
        /// for their offline variants and at the start of every event.
        /// </summary>
        internal bool isOnline;

        private readonly CommunicationChannelFactory channelFactory;

        private int requestCount;

        private List<DeviceConnection> deviceList;

        /// <summary>
        /// Reset to false at the start of each HandleProgressChanged call; the user prompt, the
        /// error display and the catch handler's message run only while it is true.
        /// </summary>
        private bool isLogging;

        public SqliteStore Settings;

        public int pollInterval;

        private TcpCommunicationChannel Channel;

        private static int callerCount;

        private readonly uint[] ignoredNumbersA;

        private readonly uint[] ignoredNumbersB;

        private readonly uint[] ignoredNumbersC;

        private readonly uint[] flagWords;

        private readonly uint[] rawWords;

        private string configFilePath;

        private string logFilePath;

        /// <summary>
        /// Created empty in the constructor; as a queue, sockets leave it in the order they were
        /// added.
        /// </summary>
        private Queue<TcpSocket> pendingSockets;

        private TrendWindow hostWindow;

        private TreeStructure paramTree;

        private DataTable parameterTable;

        /// <summary>
        /// A set, so a row index added twice is stored once.
        /// </summary>
        private HashSet<int> changedRows;

        private bool isBusy;

        private string destinationPath;

        /// <summary>
        /// Static, so one lock object is shared by every StationWindow instance rather than one per
        /// window.
        /// </summary>
        private static readonly object archiveLock = new object();

        /// <summary>
        /// Static like archiveLock, and a separate object, so holding one lock does not block code
        /// that takes the other.
        /// </summary>
        private static readonly object connectionLock = new object();

        /// <summary>
        /// The station window opened from the main window, which it asks for messages, licence
        /// data and devices. The serial numbers to skip start empty, so no device is skipped.
        /// </summary>
        public StationWindow(MainWindow controller)
        {
            Controller = controller;
            channelFactory = new CommunicationChannelFactory();
            deviceList = new List<DeviceConnection>();
            pendingSockets = new Queue<TcpSocket>();
            changedRows = new HashSet<int>();
            ignoredNumbersA = new uint[0];
            ignoredNumbersB = new uint[0];
            ignoredNumbersC = new uint[0];
            flagWords = new uint[0];
            rawWords = new uint[0];
            // The per-station databases live in the data folder (as the same window of
            // GridApplication keeps them).
            Settings = new SqliteStore(controller.DataFolder);
            // PortCombo, BaudCombo, dataGrid and DetailContent are created by InitializeComponent,
            // so the calls below must come after it.
            InitializeComponent();
            // The command and archive lists, and the station table in the grid, which its row
            // buttons move through and edit.
            FillCommandCombo();
            FillSubCommandCombo();
            // The DataView wraps the main window's table, so the grid shows those rows and edits
            // made through the grid land in that same table.
            dataGrid.ItemsSource = new DataView(controller.DevicesTable);
            dataGrid.SelectedIndex = 0;
            // The periodic read of the stations runs from this timer; its ticks reload this window
            // (SourceKind.Expiry).
            DetailContent.Content = new TimerControl(controller, AppConstants.SourceKind.Expiry);
        }

        /// <summary>
        /// Returns Continue unless a question of an unhandled kind is put to the user, whose answer
        /// then becomes the result. Exceptions thrown while handling the event are caught at the
        /// end and shown only while isLogging is true, so the event source never sees them.
        /// </summary>
        private EventReturn HandleProgressChanged(object sender, MyProgressChangedEventArgs e)
        {
            // The holder and the context objects built below carry the event into the helpers that
            // the dispatcher runs on the UI thread.
            ProgressArgsHolder argsHolder = new ProgressArgsHolder();
            argsHolder.Owner = this;
            argsHolder.Args = e;
            isOnline = false;
            isLogging = false;
            EventReturn result = EventReturn.Continue;
            try
            {
                // Null arguments skip every branch and the event returns Continue.
                if (argsHolder.Args != null)
                {
                    MessageContext context = new MessageContext();
                    context.Holder = argsHolder;
                    switch (context.Holder.Args.TypeMessage)
                    {
                        case TYPEMESSAGE.Question:
                        case TYPEMESSAGE.QuestionOffline:
                            // TypeMessage is one of the two case labels here, so exactly one of
                            // these ifs applies: QuestionOffline gives false and Question gives
                            // true.
                            if (context.Holder.Args.TypeMessage == TYPEMESSAGE.QuestionOffline)
                            {
                                isOnline = false;
                            }

                            if (context.Holder.Args.TypeMessage == TYPEMESSAGE.Question)
                            {
                                isOnline = true;
                            }

                            switch (context.Holder.Args.TypeCommError)
                            {
                                // With a valid key content the question is answered by placing a
                                // Password_ID built from an empty string and 801 in DataObject.
                                // Otherwise the password message is logged with the device serial
                                // number, and result stays Continue.
                                case TYPEERRORCOMMUNICATION.PasswordRequired:
                                case TYPEERRORCOMMUNICATION.InvalidPassword:
                                    if (Controller.CheckKeyContent())
                                    {
                                        context.Holder.Args.DataObject = new Password_ID(string.Empty, (ushort)801);
                                        result = EventReturn.Continue;
                                    }
                                    else
                                    {
                                        ElgasIIDevice passwordDevice = Controller.FindElgasDevice(sender);
                                        if (passwordDevice != null && passwordDevice.InformaceZabezpeceniPristroj != null)
                                        {
                                            Log(CommonCore.Properties.Resources.sHlaskaProHesla_SM, passwordDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                        }
                                    }

                                    break;
                                // A time-sync request is answered with the local clock of this
                                // computer.
                                case TYPEERRORCOMMUNICATION.TimeSyncRequest:
                                    context.Holder.Args.DataObject = DateTime.Now;
                                    break;
                                // Any other question kind is put to the user only while isLogging
                                // is true, and the user's answer replaces Continue as the result.
                                default:
                                    if (isLogging)
                                    {
                                        result = Controller.AskUserConfirmation(context.Holder.Args.StringCommError);
                                    }

                                    break;
                            }

                            break;
                        case TYPEMESSAGE.Error:
                        case TYPEMESSAGE.ErrorOffline:
                            // As in the question branch, Error sets isOnline to true and
                            // ErrorOffline sets it to false.
                            if (context.Holder.Args.TypeMessage == TYPEMESSAGE.ErrorOffline)
                            {
                                isOnline = false;
                            }

                            if (context.Holder.Args.TypeMessage == TYPEMESSAGE.Error)
                            {
                                isOnline = true;
                            }

                            if (isLogging)
                            {
                                if (isOnline)
                                {
                                    // A cancelled online error is turned into an exception, so
                                    // control jumps to the catch at the end, which shows the same
                                    // text through ShowError and skips the call below.
                                    if (context.Holder.Args.TypeCommError == TYPEERRORCOMMUNICATION.Cancelled)
                                    {
                                        throw new Exception(context.Holder.Args.StringCommError);
                                    }

                                    Controller.ShowError(context.Holder.Args.StringCommError);
                                }
                                else if (context.Holder.Args.TypeCommError != TYPEERRORCOMMUNICATION.None && context.Holder.Args.StringCommError != string.Empty)
                                {
                                    Controller.ShowMessage(context.Holder.Args.StringCommError);
                                }
                            }

                            break;
                        case TYPEMESSAGE.Progress:
                        case TYPEMESSAGE.ProgressFinished:
                            // Only ProgressInfo payloads are handled; any other payload, or a
                            // sender with no device or security information, falls through with no
                            // update.
                            if (context.Holder.Args.DataObject is ProgressInfo)
                            {
                                DeviceRequest request = new DeviceRequest();
                                request.Owner = context;
                                request.Device = Controller.FindElgasDevice(sender);
                                if (request.Device != null && request.Device.InformaceZabezpeceniPristroj != null)
                                {
                                    DownloadContext download = new DownloadContext();
                                    download.Holder = request;
                                    // The station is looked up by the device serial number. A null
                                    // status means the station is not loaded yet, so an element is
                                    // added; otherwise its existing progress is updated.
                                    download.Status = LoadStation(download.Holder.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);
                                    if (download.Status == null)
                                    {
                                        // Dispatcher.Invoke runs the action on the UI thread and
                                        // blocks this thread until it finishes, so the event
                                        // handler does not return before the grid has changed.
                                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(download.Holder.AddStationElement));
                                    }
                                    else
                                    {
                                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(download.UpdateProgress));
                                    }
                                }
                            }

                            break;
                        case TYPEMESSAGE.DownloadInfo:
                            TYPEERRORCOMMUNICATION downloadError = context.Holder.Args.TypeCommError;
                            // Only the three download-statistics kinds are recorded; every other
                            // DownloadInfo error kind is ignored.
                            if (downloadError == TYPEERRORCOMMUNICATION.DownloadStatistics
                                || downloadError == TYPEERRORCOMMUNICATION.DownloadStatisticsFlash
                                || downloadError == TYPEERRORCOMMUNICATION.DownloadStatisticsSsd)
                            {
                                ElgasIIDevice statisticsDevice = Controller.FindElgasDevice(sender);
                                if (context.Holder.Args.DataObject != null)
                                {
                                    if (statisticsDevice != null && statisticsDevice.InformaceZabezpeceniPristroj != null)
                                    {
                                        string filePath = BuildFilePath(statisticsDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                        // DataObject is cast to INFORMACEDOWNLOADU; a payload of
                                        // another type throws InvalidCastException, which the
                                        // catch at the end handles. The record is keyed by the
                                        // serial number, and its text is the fixed prefix followed
                                        // by the built file path.
                                        Settings.UpdateDownloadRecord((INFORMACEDOWNLOADU)context.Holder.Args.DataObject, "Aktuální statistika k SSD paměti:" + filePath, statisticsDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                    }
                                }
                            }

                            break;
                        case TYPEMESSAGE.StationData:
                        case TYPEMESSAGE.StationStatus:
                            // Unlike the progress branch, nothing is added here when the station
                            // is not loaded: a null status skips the update.
                            context.Device = Controller.FindElgasDevice(sender);
                            if (context.Device != null && context.Device.InformaceZabezpeceniPristroj != null)
                            {
                                ReadContext readContext = new ReadContext();
                                readContext.Data = context;
                                readContext.Status = LoadStation(readContext.Data.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);
                                if (readContext.Status != null)
                                {
                                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(readContext.BuildStationStatus));
                                }
                            }

                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (isLogging)
                {
                    Controller.ShowError(ex.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds PortCombo with ten commands, each tagged with its COMMAND value so the
        /// selection can be read back from Tag.
        /// </summary>
        internal void FillCommandCombo()
        {
            PortCombo.Items.Clear();
            ComboBoxItem dataRequestItem, networkItem, faultItem, tariffItem, outputsItem;
            ComboBoxItem parametersItem = new ComboBoxItem();
            parametersItem.Content = CommonCore.Properties.Resources.sOkamHParametry;
            parametersItem.Tag = COMMAND.InstantaneousParameters;
            PortCombo.Items.Add(parametersItem);
            ComboBoxItem allItem = new ComboBoxItem();
            allItem.Content = CommonCore.Properties.Resources.sVseDoDT;
            allItem.Tag = COMMAND.AllToDataTerminal;
            PortCombo.Items.Add(allItem);
            ComboBoxItem firmwareItem = new ComboBoxItem();
            firmwareItem.Content = CommonCore.Properties.Resources.sFirmware;
            firmwareItem.Tag = COMMAND.Firmware;
            PortCombo.Items.Add(firmwareItem);
            ComboBoxItem resetItem = new ComboBoxItem();
            resetItem.Content = CommonCore.Properties.Resources.sResetPristroje;
            resetItem.Tag = COMMAND.ResetDevice;
            PortCombo.Items.Add(resetItem);
            ComboBoxItem archivesItem = new ComboBoxItem();
            archivesItem.Content = CommonCore.Properties.Resources.sArchivy;
            archivesItem.Tag = COMMAND.Archives;
            PortCombo.Items.Add(archivesItem);
            dataRequestItem = new ComboBoxItem();
            dataRequestItem.Content = "Žádost o data";
            dataRequestItem.Tag = COMMAND.DataRequest;
            PortCombo.Items.Add(dataRequestItem);
            networkItem = new ComboBoxItem();
            networkItem.Content = "Nastavení datové sítě";
            networkItem.Tag = COMMAND.DataNetworkSettings;
            PortCombo.Items.Add(networkItem);
            faultItem = new ComboBoxItem();
            faultItem.Content = "Indikátory vadné dodávky";
            faultItem.Tag = COMMAND.FaultySupplyIndicators;
            PortCombo.Items.Add(faultItem);
            tariffItem = new ComboBoxItem();
            tariffItem.Content = "Vícetarifní spínací modul";
            tariffItem.Tag = COMMAND.MultiTariffModule;
            PortCombo.Items.Add(tariffItem);
            outputsItem = new ComboBoxItem();
            outputsItem.Content = "On/Off výstupy";
            outputsItem.Tag = COMMAND.OnOffOutputs;
            PortCombo.Items.Add(outputsItem);
            // Without the factory key the last five commands stay in the list but are collapsed.
            // Item indexes are therefore the same for every key, and index 0, the instantaneous
            // parameters, is always visible.
            bool notFactoryKey = !AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if (notFactoryKey)
            {
                dataRequestItem.Visibility = Visibility.Collapsed;
                networkItem.Visibility = Visibility.Collapsed;
                faultItem.Visibility = Visibility.Collapsed;
                tariffItem.Visibility = Visibility.Collapsed;
                outputsItem.Visibility = Visibility.Collapsed;
            }

            // Selecting index 0 gives the combo a valid selection right after each rebuild.
            PortCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds BaudCombo with ten archive choices tagged with SUB_COMMAND values; index 0, all
        /// archives, is selected afterwards.
        /// </summary>
        internal void FillSubCommandCombo()
        {
            BaudCombo.Items.Clear();
            ComboBoxItem allArchivesItem = new ComboBoxItem();
            allArchivesItem.Content = CommonCore.Properties.Resources.sVsechnyArchivy;
            allArchivesItem.Tag = SUB_COMMAND.AllArchives;
            BaudCombo.Items.Add(allArchivesItem);
            ComboBoxItem dataItem = new ComboBoxItem();
            dataItem.Content = CommonCore.Properties.Resources.sArchivDatovy;
            dataItem.Tag = SUB_COMMAND.DataArchive;
            BaudCombo.Items.Add(dataItem);
            ComboBoxItem dailyItem = new ComboBoxItem();
            dailyItem.Content = CommonCore.Properties.Resources.sArchivDenni;
            dailyItem.Tag = SUB_COMMAND.DailyArchive;
            BaudCombo.Items.Add(dailyItem);
            ComboBoxItem monthlyItem = new ComboBoxItem();
            monthlyItem.Content = CommonCore.Properties.Resources.sArchivMesicni;
            monthlyItem.Tag = SUB_COMMAND.MonthlyArchive;
            BaudCombo.Items.Add(monthlyItem);
            ComboBoxItem billingItem = new ComboBoxItem();
            billingItem.Content = CommonCore.Properties.Resources.sArchivFakturacni;
            billingItem.Tag = SUB_COMMAND.BillingArchive;
            BaudCombo.Items.Add(billingItem);
            ComboBoxItem extremesItem = new ComboBoxItem();
            extremesItem.Content = CommonCore.Properties.Resources.sArchivExtremu;
            extremesItem.Tag = SUB_COMMAND.ExtremesArchive;
            BaudCombo.Items.Add(extremesItem);
            ComboBoxItem binaryItem = new ComboBoxItem();
            binaryItem.Content = CommonCore.Properties.Resources.sArchivBinarni;
            binaryItem.Tag = SUB_COMMAND.BinaryArchive;
            BaudCombo.Items.Add(binaryItem);
            ComboBoxItem statusItem = new ComboBoxItem();
            statusItem.Content = CommonCore.Properties.Resources.sArchivStatus;
            statusItem.Tag = SUB_COMMAND.StatusArchive;
            BaudCombo.Items.Add(statusItem);
            ComboBoxItem gasItem = new ComboBoxItem();
            gasItem.Content = CommonCore.Properties.Resources.sArchivSlozeniPlynu;
            gasItem.Tag = SUB_COMMAND.GasCompositionArchive;
            BaudCombo.Items.Add(gasItem);
            ComboBoxItem settingsItem = new ComboBoxItem();
            settingsItem.Content = CommonCore.Properties.Resources.sArchivNastaveni;
            settingsItem.Tag = SUB_COMMAND.SettingsArchive;
            BaudCombo.Items.Add(settingsItem);
            BaudCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the channel for the device in the given table row: a TCP row connects to its
        /// address, any other with a fixed name (as CreateDeviceDriver). An out-of-range index
        /// throws into the catch below.
        /// </summary>
        internal void ConnectChannel(ICommunicationChannel channel, DataTable table, int index)
        {
            try
            {
                // Field<string> turns a DBNull cell into null, and null differs from any string,
                // so an empty cell takes the first branch and connects with the fixed literal.
                bool hasSerial = table.Rows[index].Field<string>(StringLookup.ws(-787214775)) != StringLookup.ws(-787190034);
                if (hasSerial)
                {
                    channel.Connect("77777777");
                }
                else
                {
                    // When the two strings match, the connect target is read from a second column
                    // of the same row.
                    channel.Connect(table.Rows[index].Field<string>(StringLookup.ws(-787214462)));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing column or a failing Connect, is only logged
                // with an empty second argument and not rethrown, so the caller cannot tell that
                // the channel failed to open.
                Log(ex.Message, string.Empty);
            }
        }

        /// <summary>
        /// The returned task lets the caller wait for the connection. An exception thrown inside
        /// ProcessChannel is stored in the task and surfaces only when the task is waited on or its
        /// result is read.
        /// </summary>
        private Task StartConnectTask(ICommunicationChannel channel, DataTable table, int index)
        {
            // The processor object carries the window, channel, table and index into the task, so
            // the delegate is a plain instance method.
            ChannelProcessor processor = new ChannelProcessor();
            processor.Owner = this;
            processor.Channel = channel;
            processor.Table = table;
            processor.Index = index;
            // StartNew without a scheduler uses the current task scheduler, which is the thread
            // pool when this is not called from inside another task.
            return Task.Factory.StartNew(new Action(processor.ProcessChannel));
        }

        /// <summary>
        /// The event arguments of one HandleProgressChanged call, shared by the helpers that run
        /// for that event.
        /// </summary>
        private sealed class ProgressArgsHolder
        {
            /// <summary>
            /// Lets helper objects built from this holder reach the window that received the event.
            /// </summary>
            public StationWindow Owner;

            public MyProgressChangedEventArgs Args;
        }

        /// <summary>
        /// One message of HandleProgressChanged and the device that sent it.
        /// </summary>
        private sealed class MessageContext
        {
            public ProgressArgsHolder Holder;

            /// <summary>
            /// Filled only in the StationData and StationStatus branch; the progress branch keeps
            /// its device in DeviceRequest.Device instead.
            /// </summary>
            public ElgasIIDevice Device;
        }
    }
}
