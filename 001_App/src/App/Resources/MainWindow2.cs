/*
 * Part of a WPF window that reacts to progress events from communication channels, fills two
 * command selectors and opens a channel to an address taken from a table row. The event handler
 * sorts each message by its type. It writes replies such as a password or the current time back
 * into the event arguments, records the outcome in lastCommandSucceeded and hands work that
 * touches the window to the UI dispatcher through small closure objects. The connect helpers read
 * a row of a DataTable and call Connect, either inline or on a background task. The constructor
 * creates the channel factory, the store, the socket queue and empty arrays before any handler
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Data.SQLite;


using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Win.Communication;
using Telves.Comms.Win.Channels;

using System.Data;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Threading;
using System.Resources;
using System.Runtime.CompilerServices;

using static AHoHASP.HASP;

namespace App.Resources
{
    public sealed partial class MainWindow2 : Window
    {
        private MainWindow controller;
        private DataTable exportTable;
        /// <summary>
        /// Public, so code outside the window can read or replace it directly.
        /// </summary>
        public ConfigTables.ButtonId logger;
        /// <summary>
        /// Written only by HandleChannelEvent: true after a finished command or confirmation, false
        /// after a failed one or any other message type.
        /// </summary>
        internal bool lastCommandSucceeded;
        private readonly CommunicationChannelFactory channelFactory;
        private int retryCount;
        private List<DeviceContext> downloadResults;
        /// <summary>
        /// Guards every prompt and error box in HandleChannelEvent; the handler clears it at entry.
        /// </summary>
        private bool logErrors;
        /// <summary>
        /// Created in the constructor and used by the download branch to record where a device's
        /// download was stored.
        /// </summary>
        public SqliteStore settings;
        public int pageNumber;
        private TcpCommunicationChannel tcpChannel;
        /// <summary>
        /// Static, so one count is shared by every instance of this window.
        /// </summary>
        private static int activeCount;
        /// <summary>
        /// These arrays start empty in the constructor rather than null, so reading their Length
        /// yields 0 until they are replaced.
        /// </summary>
        private readonly uint[] deviceListA;
        private readonly uint[] deviceListB;
        private readonly uint[] deviceListC;
        private readonly uint[] deviceListD;
        private readonly uint[] checksumTable;
        private string backupPath;
        private string hostAddress;
        /// <summary>
        /// Queue order means sockets come out in the order they were added.
        /// </summary>
        private Queue<TcpSocket> pendingSockets;
        private ParameterChartWindow archiveMerger;
        private TreeStructure parameterTree;
        private DataTable archiveTable;
        private HashSet<int> changedRows;
        private bool cancelRequested;
        private string archiveFolder;


        /// <summary>
        /// Static lock objects, so code that locks on them is serialised across all instances of
        /// the window, not just one.
        /// </summary>
        private static readonly object channelLock = new object();
        private static readonly object sessionLock = new object();

        /// <summary>
        /// Handles one channel event and returns the EventReturn for it. The result is ok unless a
        /// prompt replaces it. Replies to the device go back through eventArgs.DataObject. Window
        /// updates run through Application.Current.Dispatcher.Invoke, which blocks this thread
        /// until the UI thread has run the action.
        /// </summary>
        private EventReturn HandleChannelEvent(object sender, MyProgressChangedEventArgs eventArgs)
        {
            ConfigurationHolder holder = default(ConfigurationHolder);
            DeviceItemHolder itemHolder;
            DeviceItemAdder itemAdder;
            StationActionClosure stationAction;
            // The context and the closure classes below carry the window, the event and the device
            // into the delegates given to the dispatcher, since an Action takes no arguments.
            MessageContext messageContext = new MessageContext();
            messageContext.window = this;
            messageContext.eventArgs = eventArgs;
            // Both flags are reset for each event, so a message type that does not set the success
            // flag leaves it false.
            this.lastCommandSucceeded = false;
            this.logErrors = false;
            EventReturn result = EventReturn.ok;
            try
            {
                // With null event arguments no case runs and the method returns ok.
                bool hasArgs = messageContext.eventArgs != null;
                if (hasArgs)
                {
                    holder = new ConfigurationHolder();
                    holder.progressHolder = messageContext;
                    TYPEMESSAGE messageType = holder.progressHolder.eventArgs.TypeMessage;
                    switch (messageType) {
                    case TYPEMESSAGE.CommandExecutionFinished:
                    case TYPEMESSAGE.CommandExecutionFinished_Fail:
                        // The two checks below are exclusive. A failed finish sets false and a
                        // plain finish sets true, before the error type is examined.
                        bool isFinishedFail = holder.progressHolder.eventArgs.TypeMessage == TYPEMESSAGE.CommandExecutionFinished_Fail;
                        if (isFinishedFail) {
                            this.lastCommandSucceeded = false;
                        }
                        bool isFinished = holder.progressHolder.eventArgs.TypeMessage == TYPEMESSAGE.CommandExecutionFinished;
                        if (isFinished) {
                            this.lastCommandSucceeded = true;
                        }
                        var errorType = holder.progressHolder.eventArgs.TypeCommError;
                        switch (errorType) {
                        case TYPEERRORCOMMUNICATION.PasswordRequired:
                        case TYPEERRORCOMMUNICATION.WrongPassword:
                            // With a valid key the request is answered with a Password_ID built
                            // from an empty string and 801, and the call returns ok. Without one,
                            // nothing is answered and the device's serial number is only logged.
                            bool hasValidKey = this.controller.HasValidKey();
                            if (hasValidKey) {
                                holder.progressHolder.eventArgs.DataObject = new Password_ID(string.Empty, 801);
                                result = EventReturn.ok;
                            } else {
                                ElgasIIDevice device = this.controller.GetDeviceFromExecutor(sender);
                                // The serial number is read through InformaceZabezpeceniPristroj,
                                // so both the device and that object must be non-null before
                                // logging. The same guard recurs in each branch below.
                                bool hasDevice = device != null && device.InformaceZabezpeceniPristroj != null;
                                if (hasDevice) {
                                    this.LogMessage(Strings.LocalizedText84(), device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                }
                            } break;
                        case TYPEERRORCOMMUNICATION.DateTimeRequest:
                            // A date-time request is answered with the local time of this machine,
                            // not UTC.
                            holder.progressHolder.eventArgs.DataObject = DateTime.Now;
                            break;
                        default:
                            // Any other error type shows the error text only when logErrors is
                            // set, and the user's answer becomes the return value.
                            bool shouldPrompt = this.logErrors;
                            if (shouldPrompt) {
                                result = this.controller.PromptUser(holder.progressHolder.eventArgs.StringCommError);
                            } break;
                        } break;
                    case TYPEMESSAGE.CommunicationConfirmation:
                    case TYPEMESSAGE.CommunicationConfirmation_Fail:
                        bool isConfirmationFail = holder.progressHolder.eventArgs.TypeMessage == TYPEMESSAGE.CommunicationConfirmation_Fail;
                        if (isConfirmationFail) {
                            this.lastCommandSucceeded = false;
                        }
                        bool isConfirmation = holder.progressHolder.eventArgs.TypeMessage == TYPEMESSAGE.CommunicationConfirmation;
                        if (isConfirmation) {
                            this.lastCommandSucceeded = true;
                        }
                        bool shouldReport = this.logErrors;
                        if (shouldReport) {
                            bool succeeded = this.lastCommandSucceeded;
                            if (succeeded) {
                                var confirmationError = holder.progressHolder.eventArgs.TypeCommError;
                                // A CommunicationAborted error throws. The throw is caught by this
                                // method's own catch, so it ends processing of the event instead
                                // of leaving the handler.
                                if (confirmationError == TYPEERRORCOMMUNICATION.CommunicationAborted) {
                                    throw new System.Exception(holder.progressHolder.eventArgs.StringCommError);
                                }
                                this.controller.ShowError(holder.progressHolder.eventArgs.StringCommError);
                            } else {
                                // On failure the status line is updated only when there is both an
                                // error type other than None and a non-empty message.
                                bool hasErrorText = holder.progressHolder.eventArgs.TypeCommError != TYPEERRORCOMMUNICATION.None && holder.progressHolder.eventArgs.StringCommError != string.Empty;
                                if (hasErrorText) {
                                    this.controller.ShowStatusMessage(holder.progressHolder.eventArgs.StringCommError);
                                }
                            }

                        } break;
                    case TYPEMESSAGE.TransferObject:
                    case TYPEMESSAGE.TransferObject_PlainBytes:
                        // Only ProgressInfo payloads are handled. Other transfer objects,
                        // including plain bytes, fall through with no effect.
                        bool isProgress = holder.progressHolder.eventArgs.DataObject is Telves.Comms.Core.Communication.ProgressInfo;
                        if (isProgress) {
                            itemAdder = new DeviceItemAdder();
                            itemAdder.Context = holder;
                            itemAdder.Device = this.controller.GetDeviceFromExecutor(sender);
                            bool hasProgressDevice = itemAdder.Device != null && itemAdder.Device.InformaceZabezpeceniPristroj != null;
                            if (hasProgressDevice) {
                                itemHolder = new DeviceItemHolder();
                                itemHolder.Context = itemAdder;
                                itemHolder.Item = this.GetConnectionInfo(itemHolder.Context.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);
                                // A device with no connection entry yet is added to the window. An
                                // existing entry only has its progress updated, so each serial
                                // number gets one entry.
                                bool isNewItem = itemHolder.Item == null;
                                if (isNewItem) {
                                    Application.Current.Dispatcher.Invoke(new Action(itemHolder.Context.AddDeviceItem));
                                } else {
                                    Application.Current.Dispatcher.Invoke(new Action(itemHolder.UpdateStationProgress));
                                }

                            }

                        } break;
                    case TYPEMESSAGE.DownloadInformation:
                        var downloadError = holder.progressHolder.eventArgs.TypeCommError;
                        // Only the three finished kinds of download are recorded. Other download
                        // notices are ignored.
                        if (downloadError == TYPEERRORCOMMUNICATION.DownloadFinished || downloadError == TYPEERRORCOMMUNICATION.ArchiveDownloadFinished || downloadError == TYPEERRORCOMMUNICATION.LogDownloadFinished) {
                            ElgasIIDevice downloadDevice = this.controller.GetDeviceFromExecutor(sender);
                            bool hasData = holder.progressHolder.eventArgs.DataObject != null;
                            if (hasData) {
                                bool hasDownloadDevice = downloadDevice != null && downloadDevice.InformaceZabezpeceniPristroj != null;
                                if (hasDownloadDevice) {
                                    string path = this.BuildPath(downloadDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                    // The cast throws InvalidCastException if DataObject is
                                    // another type. That exception is caught below and the record
                                    // is not written.
                                    this.settings.UpdateDownloadRecord((INFORMACEDOWNLOADU)holder.progressHolder.eventArgs.DataObject, ResourceLookup.jl(1752800267) + path, downloadDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString());
                                }
                            }
                        } break;
                    case TYPEMESSAGE.CommandExecutionStarted:
                    case TYPEMESSAGE.CommandExecutionStarted_Fail_NotActive:
                        holder.device = this.controller.GetDeviceFromExecutor(sender);
                        bool hasStationDevice = holder.device != null && holder.device.InformaceZabezpeceniPristroj != null;
                        if (hasStationDevice) {
                            stationAction = new StationActionClosure();
                            stationAction.Config = holder;
                            // Unlike the progress branch, a station with no connection entry is
                            // skipped here rather than added.
                            stationAction.Station = this.GetConnectionInfo(stationAction.Config.device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje);
                            bool hasStation = stationAction.Station != null;
                            if (hasStation) {
                                Application.Current.Dispatcher.Invoke(new Action(stationAction.SetStationAction));
                            }
                        } break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                bool shouldShow = this.logErrors;
                if (shouldShow) {
                    this.controller.ShowError(ex.Message);
                }
            }
            return result;
        }

        internal void FillCommandCombo()
        {
            // Cleared first so that calling this again does not duplicate the entries.
            this.CommandBox.Items.Clear();
            ComboBoxItem saldoItem = new ComboBoxItem();
            saldoItem.Content = Strings.Label160;
            // Each entry's Tag holds the COMMAND value, so the selected command is read from the
            // Tag rather than from the displayed text.
            saldoItem.Tag = COMMAND.PreSALDO;
            this.CommandBox.Items.Add(saldoItem);
            ComboBoxItem tradeNumberItem = new ComboBoxItem();
            tradeNumberItem.Content = global::App.Resources.Resources.LocalizedText1562;
            tradeNumberItem.Tag = COMMAND.ObchodniCislo;
            this.CommandBox.Items.Add(tradeNumberItem);
            ComboBoxItem dateTimeItem = new ComboBoxItem();
            dateTimeItem.Content = Strings.LocalizedText2;
            dateTimeItem.Tag = COMMAND.DatumHodinyInt;
            this.CommandBox.Items.Add(dateTimeItem);
            ComboBoxItem alarmItem = new ComboBoxItem();
            alarmItem.Content = AppResources.LocalizedString1752769946;
            alarmItem.Tag = COMMAND.AlarmBitTotal;
            this.CommandBox.Items.Add(alarmItem);
            ComboBoxItem pulseItem = new ComboBoxItem();
            pulseItem.Content = AppResources.Text46;
            pulseItem.Tag = COMMAND.PerioduzariJednotsaPulsu;
            this.CommandBox.Items.Add(pulseItem);
            ComboBoxItem lineStateItem = new ComboBoxItem();
            lineStateItem.Content = ResourceLookup.jl(1752760030);
            lineStateItem.Tag = COMMAND.StavObsazeniLinky;
            this.CommandBox.Items.Add(lineStateItem);
            ComboBoxItem serialItem = new ComboBoxItem();
            serialItem.Content = ResourceLookup.jl(1752760038);
            serialItem.Tag = COMMAND.VyrobniCislo;
            this.CommandBox.Items.Add(serialItem);
            ComboBoxItem productionDateItem = new ComboBoxItem();
            productionDateItem.Content = ResourceLookup.jl(1752759997);
            productionDateItem.Tag = COMMAND.DatumVyroby;
            this.CommandBox.Items.Add(productionDateItem);
            ComboBoxItem gasTemperatureItem = new ComboBoxItem();
            gasTemperatureItem.Content = ResourceLookup.jl(1752760135);
            gasTemperatureItem.Tag = COMMAND.TeplotaPlynu;
            this.CommandBox.Items.Add(gasTemperatureItem);
            ComboBoxItem alarmCountItem = new ComboBoxItem();
            alarmCountItem.Content = ResourceLookup.jl(1752760169);
            alarmCountItem.Tag = COMMAND.CelkPocVelAlarm;
            this.CommandBox.Items.Add(alarmCountItem);
            // Without the key flag, the last five entries are collapsed rather than removed. They
            // stay in Items and keep their indexes, so a selection by index still lines up with
            // the list built above.
            bool hideFactoryItems = !HaspInfo.jeTovarniKlic;
            if (hideFactoryItems) {
                lineStateItem.Visibility = Visibility.Collapsed;
                serialItem.Visibility = Visibility.Collapsed;
                productionDateItem.Visibility = Visibility.Collapsed;
                gasTemperatureItem.Visibility = Visibility.Collapsed;
                alarmCountItem.Visibility = Visibility.Collapsed;
            }

            // Index 0 is the first entry added, which is never collapsed, so the default selection
            // is always visible.
            this.CommandBox.SelectedIndex = 0;
        }

        internal void FillSubCommandCombo()
        {
            // Rebuilt from scratch on every call. Each Tag carries the SUB_COMMAND value.
            this.SecondCombo.Items.Clear();
            var readItem = new ComboBoxItem();
            readItem.Content = global::App.Resources.Resources.GetLocalizedText154();
            readItem.Tag = SUB_COMMAND.Cteni;
            this.SecondCombo.Items.Add(readItem);
            var hardResetItem = new ComboBoxItem();
            hardResetItem.Content = AppResources.Text33;
            hardResetItem.Tag = SUB_COMMAND.HardReset;
            this.SecondCombo.Items.Add(hardResetItem);
            var softResetItem = new ComboBoxItem();
            softResetItem.Content = AppResources.Text34;
            softResetItem.Tag = SUB_COMMAND.SoftReset;
            this.SecondCombo.Items.Add(softResetItem);
            var descriptionItem = new ComboBoxItem();
            descriptionItem.Content = AppResources.Text35;
            descriptionItem.Tag = SUB_COMMAND.PopisovyKit;
            this.SecondCombo.Items.Add(descriptionItem);
            var reportReturnItem = new ComboBoxItem();
            reportReturnItem.Content = AppResources.Text37;
            reportReturnItem.Tag = SUB_COMMAND.ZnovuNavratAktualnihoZpravodaje;
            SecondCombo.Items.Add(reportReturnItem);
            var nfcOffItem = new ComboBoxItem();
            nfcOffItem.Content = AppResources.Text36;
            nfcOffItem.Tag = SUB_COMMAND.ZrychlenaKomunikaceNFCOff;
            SecondCombo.Items.Add(nfcOffItem);
            var nfcOnItem = new ComboBoxItem();
            nfcOnItem.Content = AppResources.Text322;
            nfcOnItem.Tag = SUB_COMMAND.ZrychlenaKomunikaceNFCOn;
            SecondCombo.Items.Add(nfcOnItem);
            var rs485OffItem = new ComboBoxItem();
            rs485OffItem.Content = AppResources.Text44;
            rs485OffItem.Tag = SUB_COMMAND.ZrychlenaKomunikaceRS485Off;
            SecondCombo.Items.Add(rs485OffItem);
            var rs485OnItem = new ComboBoxItem();
            rs485OnItem.Content = AppResources.Text43;
            rs485OnItem.Tag = SUB_COMMAND.ZrychlenaKomunikaceRS485On;
            SecondCombo.Items.Add(rs485OnItem);
            var fastOnItem = new ComboBoxItem();
            fastOnItem.Content = AppResources.Text40;
            fastOnItem.Tag = SUB_COMMAND.ZrychlenaKomunikaceOn;
            SecondCombo.Items.Add(fastOnItem);
            // All ten entries stay visible, and the first one added is selected by default.
            SecondCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Connects the given channel using one row of the table. Connect errors are logged, with
        /// an empty second argument, instead of propagating. An out-of-range rowIndex or a missing
        /// column also throws inside the try and is logged the same way.
        /// </summary>
        internal void ConnectFromRow(Telves.Comms.Core.Communication.ICommunicationChannel channel, DataTable table, int rowIndex)
        {
            try
            {
                // When one column of the row differs from a fixed looked-up value, a fixed
                // looked-up address is used. Only when it matches is the address read from a
                // second column of the same row.
                bool useDefaultAddress = DataRowExtensions.Field<string>(table.Rows[rowIndex], ResourceLookup.jl(1752821680)) != ResourceLookup.jl(1752796938);
                if (useDefaultAddress)
                {
                    channel.Connect(ResourceLookup.jl(1752796962));
                }
                else
                {
                    channel.Connect(DataRowExtensions.Field<string>(table.Rows[rowIndex], ResourceLookup.jl(1752821759)));
                }
            }
            catch (System.Exception ex)
            {
                this.LogMessage(ex.Message, string.Empty);
            }

        }

        /// <summary>
        /// Packs the arguments into a SendContext and starts its SendTable on a pool thread. The
        /// Task is returned unawaited, so the caller decides whether to wait for it or observe its
        /// exceptions.
        /// </summary>
        private Task RunConnectInBackground(Telves.Comms.Core.Communication.ICommunicationChannel channel, DataTable table, int rowIndex)
        {
            SendContext sendContext = new SendContext();
            sendContext.window = this;
            sendContext.channel = channel;
            sendContext.table = table;
            sendContext.rowIndex = rowIndex;
            // Task.Factory.StartNew with only an Action uses the current task scheduler. Run from
            // a UI-thread task, that may be a scheduler other than the thread pool.
            Task task = Task.Factory.StartNew(new Action(sendContext.SendTable));
            return task;
        }


        // The station server window of the licence button: its main window, the channel
        // factory and store it works with, and empty lists until it runs.
        public MainWindow2(MainWindow owner)
        {
            InitializeComponent();
            controller = owner;
            // Readonly, so this factory stays the same one for the window's whole lifetime.
            channelFactory = new CommunicationChannelFactory();
            settings = new SqliteStore();
            // The queue and set start empty rather than null, so code using them needs no null
            // checks.
            pendingSockets = new Queue<TcpSocket>();
            changedRows = new HashSet<int>();
            deviceListA = new uint[0];
            deviceListB = new uint[0];
            deviceListC = new uint[0];
            deviceListD = new uint[0];
            checksumTable = new uint[0];
        }
    }

}
