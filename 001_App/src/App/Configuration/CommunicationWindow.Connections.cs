/*
 * Pairs a TCP socket with a communication channel and device driver as a DeviceConnection,
 * forwards incoming sockets for processing, and starts device reads either from a window event or
 * as background tasks.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Driver.Communication;

namespace App.Configuration
{
    public sealed partial class CommunicationWindow : Window
    {
        internal DeviceConnection CreateConnection(TcpSocket socket)
        {
            var connection = default(DeviceConnection);
            ICommunicationChannel channel;
            // CreateDriver gives back the channel through its out parameter, so the channel and
            // driver in the connection come from one call for the same socket.
            IDeviceDriver driver = CreateDriver(out channel, socket);
            connection.Channel = channel;
            connection.Driver = driver;
            return connection;
        }

        /// <summary>
        /// The read the refresh button and the interval timer start: the async void read of
        /// ReadButton_Click for that sender (the hand-expanded AsyncBatchRunner stood for it).
        /// </summary>
        internal void OnWindowLoaded(object sender)
        {
            // Passes null as the event arguments.
            ReadButton_Click(sender, null);
        }

        private void ProcessSocketAsync(TcpSocket socket)
        {
            this.ProcessIncomingSocket(socket);
        }

        private Task<structReadData> ReadDataAsync(COMMAND command, SUB_COMMAND subCommand, object[] parameters, DeviceConnection connection)
        {
            // The window, command and connection are stored on the closure so Execute can still
            // read them after this method returns.
            var closure = new ReadDataClosure();
            closure.owner = this;
            closure.command = command;
            closure.subCommand = subCommand;
            closure.parameters = parameters;
            closure.context = connection;
            // Execute is queued as a task rather than run inline, so callers get the read result
            // only by awaiting the returned Task.
            return Task.Factory.StartNew<structReadData>(closure.Execute);
        }
    }
}
