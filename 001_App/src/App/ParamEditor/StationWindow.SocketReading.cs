/*
 * Builds device drivers and channels for TCP sockets and runs reading commands on devices, either
 * from rows of the devices table or from accepted sockets. CreateConnection pairs a channel and a
 * driver from CreateDriver, which fills an ElgasIIDevice from the settings table, the window's
 * controls and, when wow is true, the first devices row. StartReading, run from
 * OnSecondaryActionClicked, gets connections through LoadConnections or LoadDevicesAsync, whose
 * row comes from the shared requestCount field, keeps them in deviceList and passes each to
 * ExecuteCommand. ExecuteCommand runs CommandExecutor.ReadData as its own task, and EnableCheck
 * decides whether callers wait for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Channels;
using Telves.Comms.Win.Communication;
using static AHoHASP.HASP;
using KeyManager;
namespace App.ParamEditor
{
    public sealed partial class StationWindow : System.Windows.Window
    {
        /// <summary>
        /// Returns the driver and hands the channel back through the out parameter. The logger
        /// exists only when the settings flag is 1, and the same instance or null goes to both the
        /// channel and the driver factory, so both write to one file under the archive folder.
        /// </summary>
        internal IDeviceDriver CreateDriver(out ICommunicationChannel channel, TcpSocket socket)
        {
            var channelParams = this.CreateChannelParams(socket);
            ILogger logger = null;

            if (Controller.SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787190060)) == 1)
            {
                logger = new TextFileLogger(Controller.ArchiveFolder + StringLookup.Get(-787183637));
                channel = this.channelFactory.Create(channelParams, logger);
            }
            else
            {
                channel = this.channelFactory.Create(channelParams, null);
            }

            // Address and port come from the window's controls first. When wow is true they are
            // overwritten from the devices table below, along with the protocol and the limits.
            ElgasIIDevice device = new ElgasIIDevice()
            {
                Address = this.GetAddressValue(),
                Port = this.GetPortValue()
            };

            string password = "";            
            device.Password = password;
            device.PasswordID = (ushort)801;
            device.ProtocolType = this.GetProtocolType();
            // Defaults of 3 reading errors in line and a data length of 1024, kept unless wow
            // replaces them with the table's values.
            device.MaxReadingErrorsCountInLine = 3;
            device.MaxDataLength = 1024;
            device.ID_KEY = (EnumKey)Controller.SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787216030));
            device.Kryptuj = Controller.SettingsTable.Rows[0].Field<bool>(StringLookup.Get(-787215916));
            device.ProgramOEM = Controller.OemVersion;
            device.smartRead = false;
            device.souborDT = new ContentDT()
            {
                typeNameDT = TYPE_NAME_DT.DT_PG,
                destinationDT = this.Settings.DataDirectory
            };
            // The same two column names are passed to ReadKeyField just below, so each source
            // setting has a matching access value.
            device.SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)Controller.SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787215982));
            device.SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)Controller.SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787206231));
            device.UserAccesToSourcePasswordsKeys = Controller.ReadKeyField(StringLookup.Get(-787215982));
            device.FactoryAccesToSourcePasswordsKeys = Controller.ReadKeyField(StringLookup.Get(-787206231));
            device.PasswordPGP = StringLookup.Get(-787184322);

            // wow is true only when HaspInfo.Je_VYVOJ_CELY is true and LogCheck is checked.
            // Otherwise the checkbox is not read at all.
            bool wow = HaspInfo.Je_VYVOJ_CELY == true ? this.IsCheckBoxChecked(this.LogCheck) : false;

            if (wow)
            {
                DataTable @big = this.Controller.DevicesTable;
                // dox is fixed at 0, so the first devices row is used whichever row is selected,
                // and an empty table makes the row lookup throw.
                int dox = 0;
                device.Address = (ushort)@big.Rows[dox].Field<int>(StringLookup.Get(-787214455));
                // The int cells are narrowed, the port to byte and the address to ushort. In an
                // unchecked context a port cell of 300 would become 44.
                device.Port = (byte)@big.Rows[dox].Field<int>(StringLookup.Get(-787214726));
                device.ProtocolType = this.Controller.GetProtocolFromRow(@big, dox);
                device.MaxReadingErrorsCountInLine = @big.Rows[dox].Field<int>(StringLookup.Get(-787214441));
                device.MaxDataLength = @big.Rows[dox].Field<int>(StringLookup.Get(-787214759));
            }
            // The driver talks through the channel's CommunicationInterface and reports progress
            // to HandleProgressChanged.
            return new DeviceDriverFactory().Create(device, channel.CommunicationInterface, logger, new UserRequest(this.HandleProgressChanged));
        }
        internal CommunicationChannelParamsBase CreateChannelParams(TcpSocket socket)
        {
            // Every socket gets the same read and write timeouts of 10000.
            var channelParams = new TcpChannelParams(socket)
            {
                ReadTimeout = 10000,
                WriteTimeout = 10000
            };
            return channelParams;
        }
        private async void OnSecondaryActionClicked(object sender, RoutedEventArgs e)
        {
            // The grid is re-enabled once the run of StartReading has ended (reads that it starts
            // without awaiting them may still go on).
            this.Controller.RootGrid.IsEnabled = false;
            await this.StartReading(sender);
            this.Controller.RootGrid.IsEnabled = true;
        }
        /// <summary>
        /// Opens a connection for every row of the devices table whose flag column holds 1, one
        /// after another. requestCount is the row LoadDevicesAsync reads, so it follows the row
        /// index whether the row is flagged or not.
        /// </summary>
        internal async Task<List<DeviceConnection>> LoadConnections()
        {
            // Reset so that the first LoadDevicesAsync call reads row 0.
            this.requestCount = 0;
            List<DeviceConnection> connections = new List<DeviceConnection>();
            for (int row = 0; row < this.Controller.DevicesTable.Rows.Count; row++)
            {
                // Rows whose flag is not 1 still advance requestCount. For example, flags 1, 0, 1
                // make LoadDevicesAsync read rows 0 and 2.
                if (this.Controller.DevicesTable.Rows[row].Field<int>(StringLookup.ws(-787191002)) == 1)
                {
                    // Awaited one at a time, so connections are in table order.
                    DeviceConnection connection = await this.LoadDevicesAsync();
                    connections.Add(connection);
                }
                this.requestCount++;
            }
            return connections;
        }
        internal DeviceConnection CreateConnection(TcpSocket socket)
        {
            DeviceConnection connection = new DeviceConnection();

            IDeviceDriver driver = null;

            ICommunicationChannel channel = null;

            // The channel comes back from CreateDriver through its out parameter, so the
            // connection holds the channel that the driver was built on.
            driver = CreateDriver(out channel, socket);

            connection.Channel = channel;
            connection.Driver = driver;
            return connection;
        }
        /// <summary>
        /// The ninth button reads every flagged device of the devices table, the seventh and eighth
        /// the device of the selected grid row. Errors of the reads go to HandleNackError and end
        /// the run.
        /// </summary>
        internal async Task StartReading(object sender)
        {
            // The log box is cleared once per run.
            this.SearchTextBox.Text = string.Empty;
            try
            {
                COMMAND command = this.GetCommand();
                SUB_COMMAND subCommand = this.GetSubCommand();
                // Command 9 always takes sub-command 524288, whatever sub-command was chosen.
                if (command == (COMMAND)9)
                {
                    subCommand = (SUB_COMMAND)524288;
                }
                if (sender == this.NinthActionButton)
                {
                    ((TimerControl)this.DetailContent.Content).IsActive = false;
                    // Counts flagged rows with the same flag column that LoadConnections checks.
                    int flagged = 0;
                    for (int row = 0; row < this.Controller.DevicesTable.Rows.Count; row++)
                    {
                        if (this.Controller.DevicesTable.Rows[row].Field<int>(StringLookup.ws(-787191002)) == 1)
                        {
                            flagged++;
                        }
                    }
                    // Reading goes ahead when HaspInfo.jeTovarniKlic is set or the flagged count
                    // is at most CurrentUserIp.NumberOfUse. For example, 5 flagged rows against 4
                    // uses go to the log branch unless jeTovarniKlic is set.
                    if (HaspInfo.jeTovarniKlic || !(flagged > this.Controller.CurrentUserIp.NumberOfUse))
                    {
                        this.deviceList = await this.LoadConnections();
                        for (int i = 0; i < this.deviceList.Count; i++)
                        {
                            // EnableCheck is read again for each device. When it is checked the
                            // read is only started and the loop moves on, and when it is not
                            // checked each read ends before the next one starts.
                            if (this.IsCheckBoxChecked(this.EnableCheck))
                            {
                                // Exceptions of this discarded task are not seen by the catch
                                // block of this method.
                                _ = this.ExecuteCommand(command, subCommand, null, this.deviceList[i]);
                                continue;
                            }
                            await this.ExecuteCommand(command, subCommand, null, this.deviceList[i]);
                        }
                    }
                    else
                    {
                        this.Log(this.destinationPath, string.Empty);
                    }
                }
                if (sender == this.SeventhActionButton || sender == this.EighthActionButton)
                {
                    // LoadDevicesAsync takes its row index from requestCount. With no selection it
                    // is -1, and the row lookup throws.
                    this.requestCount = this.dataGrid.SelectedIndex;
                    DeviceConnection connection = await this.LoadDevicesAsync();
                    this.deviceList = new List<DeviceConnection>();
                    this.deviceList.Add(connection);
                    if (sender == this.SeventhActionButton)
                    {
                        // The seventh button ignores the chosen command and always sends command 9
                        // with sub-command 524288.
                        await this.ExecuteCommand((COMMAND)9, (SUB_COMMAND)524288, null, this.deviceList[0]);
                    }
                    else
                    {
                        await this.ExecuteCommand(command, subCommand, null, this.deviceList[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from loading or from an awaited read ends the run here. Reads
                // already started without awaiting keep going.
                this.Controller.HandleNackError(ex, true);
            }
        }
        /// <summary>
        /// Reads the device on an accepted socket with the chosen command. When EnableCheck is
        /// checked the read is started without waiting for it.
        /// </summary>
        private async void ReadFromSocket(TcpSocket socket)
        {
            // Each accepted socket gets its own channel and driver, and this connection is not
            // added to deviceList.
            DeviceConnection connection = this.CreateConnection(socket);
            COMMAND command = this.GetCommand();
            SUB_COMMAND subCommand = this.GetSubCommand();
            if (this.IsCheckBoxChecked(this.EnableCheck))
            {
                _ = this.ExecuteCommand(command, subCommand, null, connection);
                return;
            }
            await this.ExecuteCommand(command, subCommand, null, connection);
        }
        private Task<structReadData> ExecuteCommand(COMMAND command, SUB_COMMAND subCommand, object[] arguments, DeviceConnection connection)
        {
            // A new CommandExecutor is made for each call, so reads running at the same time do
            // not share one. Every caller shown passes null arguments, and the task's result is
            // the structReadData that ReadData returns.
            CommandExecutor executor = new CommandExecutor();
            executor.Owner = this;
            executor.Command = command;
            executor.SubCommand = subCommand;
            executor.Arguments = arguments;
            executor.Connection = connection;
            return Task.Factory.StartNew<structReadData>(new Func<structReadData>(executor.ReadData));
        }
    }
}
