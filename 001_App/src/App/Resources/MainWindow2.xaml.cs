/*
 * Sets up communication with an ElgasII device over a TCP socket and runs reads against it.
 * CreateSession calls CreateDeviceDriver, which wraps the socket in channel parameters from
 * CreateChannelParams, opens a channel through channelFactory, and fills a device description from
 * row 0 of the controller's config table and the window's getters. When the HASP flag and a
 * checkbox are both set, the connection values come from ExtraSettings instead. The returned
 * channel and driver are kept together in a DeviceContext, which ReadDataAsync needs in order to
 * issue commands through the driver.
 */
namespace App.Resources {

    public sealed partial class MainWindow2 : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// The logger is created only when the config flag is 1. The same reference, or null, goes
        /// to both the channel and the driver, so both log to the same file or neither logs.
        /// </summary>
        internal Telves.Comms.Core.Drivers.IDeviceDriver CreateDeviceDriver(out Telves.Comms.Core.Communication.ICommunicationChannel channel,Telves.Comms.Win.Communication.TcpSocket socket) {
            Telves.Comms.Core.Devices.ElgasIIDevice device;
             System.Data.DataTable table;
            int row;
            Telves.Comms.Core.Logs.ILogger logger;
            Telves.Comms.Win.Channels.CommunicationChannelParamsBase channelParams =  CreateChannelParams(socket);
             logger=null;
// Only an exact value of 1 turns logging on. Any other integer, including 0, takes the else
// branch.
if(System.Data.DataRowExtensions.Field<int>(controller.ConfigTable.Rows[0], ResourceLookup.jl(1752796956))== 1) {
               logger = new Telves.Comms.Core.Logs.TextFileLogger(controller.BackupFolder+ ResourceLookup.jl(1752759745));
                channel = channelFactory.Create(channelParams,logger);
            }
            else {
                channel = channelFactory.Create(channelParams, null);
            }
        
            // Address, Port, ProtocolType, MaxReadingErrorsCountInLine and MaxDataLength set here
            // are defaults. The override block below may replace them.
            device=new Telves.Comms.Core.Devices.ElgasIIDevice
            {
                Address = GetAddress(),
                Port = GetPort(),
                Password = string.Empty,
                ProtocolType = GetProtocol(),
                MaxReadingErrorsCountInLine = 3,
                MaxDataLength=  1024,
                PasswordID = 801,
                ID_KEY = (KeyManager.EnumKey)System.Data.DataRowExtensions.Field<int>(controller.ConfigTable.Rows[0], ResourceLookup.jl(1752818847)),
                Kryptuj= System.Data.DataRowExtensions.Field<bool>(controller.ConfigTable.Rows[0], ResourceLookup.jl(1752818981)),
                ProgramOEM=controller.DeviceVersion,
                smartRead = false,
                souborDT = new Telves.Comms.Core.DataFabric.ContentDT
                {
                    destinationDT = settings.DataDirectory,
                    typeNameDT=Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.NORMAL_DT,
                },
                SourceUserPasswordsKeys = (Telves.Comms.Core.Devices.EnumSourcePasswordsKeys)System.Data.DataRowExtensions.Field<int>(controller.ConfigTable.Rows[0], ResourceLookup.jl(1752819183)),
                SourceFactoryPasswordsKeys = (Telves.Comms.Core.Devices.EnumSourcePasswordsKeys)System.Data.DataRowExtensions.Field<int>(controller.ConfigTable.Rows[0], ResourceLookup.jl(1752813181)),
                UserAccesToSourcePasswordsKeys = controller.ReadFirstRowValue(ResourceLookup.jl(1752819183)),
                FactoryAccesToSourcePasswordsKeys = controller.ReadFirstRowValue(ResourceLookup.jl(1752813181)),
                PasswordPGP = ResourceLookup.jl(1752760078),
            };

// Both conditions must hold. In that case the five connection values are read from row 0 of
// ExtraSettings, and ExtraSettings must contain at least one row.
if(AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
{
   
      if(IsAutoUpdateChecked(ActiveCheck))
        {
            table = controller.ExtraSettings;
            row = ( 0);
            // The int values are cast to ushort and byte without a range check. In an unchecked
            // context, 70000 becomes 4464.
            device.Address = (ushort)System.Data.DataRowExtensions.Field<int>(table.Rows[row], ResourceLookup.jl(1752821744));
            device.Port = (byte)System.Data.DataRowExtensions.Field<int>(table.Rows[row], ResourceLookup.jl(1752821639));
            device.ProtocolType = controller.GetProtocol(table, row);
            device.MaxReadingErrorsCountInLine = System.Data.DataRowExtensions.Field<int>(table.Rows[row], ResourceLookup.jl(1752821738));
            device.MaxDataLength = System.Data.DataRowExtensions.Field<int>(table.Rows[row], ResourceLookup.jl(1752821664));
        }
}
      
            // The driver uses the channel's CommunicationInterface rather than the channel itself.
            // HandleChannelEvent is wrapped as the UserRequest callback.
            Telves.Comms.Core.Drivers.IDeviceDriver driver=new Telves.Comms.Core.Drivers.DeviceDriverFactory().Create(device,channel.CommunicationInterface,logger, new Telves.Comms.Core.DataFabric.PARAM.UserRequest(HandleChannelEvent));
            
            return driver;
        }
        internal Telves.Comms.Win.Channels.CommunicationChannelParamsBase CreateChannelParams( Telves.Comms.Win.Communication.TcpSocket socket) {
            Telves.Comms.Win.Channels.TcpChannelParams channelParams=new Telves.Comms.Win.Channels.TcpChannelParams(socket);
            // Read and write share the same 10000 timeout.
            channelParams.ReadTimeout = 10000;
            channelParams.WriteTimeout = 10000;
            return channelParams;
        }

        private async void OnExecuteClick(object sender, System.Windows.RoutedEventArgs e) {
            controller.mainGrid.IsEnabled = false;
            await NavButton_Click(sender, e);
            controller.mainGrid.IsEnabled = true;
        }

        internal MainWindow2.DeviceContext CreateSession(Telves.Comms.Win.Communication.TcpSocket socket) {
            // A fresh context starts from its default value. It receives the channel produced
            // through the out parameter and the driver that uses it.
            MainWindow2.DeviceContext session=default(MainWindow2.DeviceContext);

          var driver = CreateDeviceDriver(out var channel, socket);


            session.channel = channel;
            session.driver = driver;
            return session;

        }

        private  System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadDataAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND command, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND subCommand, object[] parameters ,MainWindow2.DeviceContext context) 
        {
            
            // The blocking ReadData call runs inside a started task, so callers can await it. The
            // task reads context.driver captured from the argument at call time.
            return System.Threading.Tasks.Task.Factory.StartNew<Telves.Comms.Core.Drivers.structReadData>(() =>
                    {
                       return context.driver.Eleister.ReadData(command, subCommand, parameters, Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.NORMAL_DT);


                    });
            
        }
    }
}
