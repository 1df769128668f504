// Stand-in for the device-communication library Telves.Comms: a TCP channel (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Core.Logs;
using Telves.Comms.Driver.Communication;

namespace Telves.Comms.Driver.Channels
{
    public class TcpCommunicationChannel : Win.Channels.TcpCommunicationChannel
    {
        public TcpCommunicationChannel(SocketCommunicationInterface communicationInterface, ILogger logger)
            : base(communicationInterface, logger)
        {
        }

        // No device calls in to the stand-in: the listener ends at once.
        public new ISocket Accept()
        {
            return null;
        }
    }
}
