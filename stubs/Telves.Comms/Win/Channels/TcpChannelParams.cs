// Stand-in for the device-communication library Telves.Comms: the settings of a TCP channel, optionally over an accepted socket.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Communication;

namespace Telves.Comms.Win.Channels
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
            return new TcpCommunicationChannel(this, logger);
        }
    }
}
