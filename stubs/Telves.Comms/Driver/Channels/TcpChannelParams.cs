// Stand-in for the device-communication library Telves.Comms: the settings of a TCP channel (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;
using Telves.Comms.Driver.Communication;

namespace Telves.Comms.Driver.Channels
{
    public class TcpChannelParams : CommunicationChannelParamsBase
    {
        public ISocket Socket { get; set; }

        public TcpChannelParams()
        {
        }

        public TcpChannelParams(ISocket socket)
        {
            Socket = socket;
        }

        internal override ICommunicationChannel CreateChannel(ILogger logger)
        {
            return new TcpCommunicationChannel(new SocketCommunicationInterface(WriteTimeout), logger);
        }
    }
}
