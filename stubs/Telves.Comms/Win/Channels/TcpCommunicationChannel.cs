// Stand-in for the device-communication library Telves.Comms: a TCP channel. It reaches no network: Connect leads to the stand-in device, and as a listener no device ever calls in.

using System.Net;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Communication;

namespace Telves.Comms.Win.Channels
{
    public class TcpCommunicationChannel : CommunicationChannelBase
    {
        public TcpCommunicationChannel(TcpChannelParams channelParams, ILogger logger)
            : this(new SocketCommunicationInterface(channelParams.WriteTimeout), logger)
        {
        }

        protected TcpCommunicationChannel(SocketCommunicationInterface communicationInterface, ILogger logger)
            : base(communicationInterface, logger)
        {
        }

        public EndPoint LocalEndPoint { get; private set; }

        public int Backlog { get; private set; }

        public void Bind(EndPoint endPoint)
        {
            LocalEndPoint = endPoint;
        }

        public void Listen(int backlog)
        {
            Backlog = backlog;
        }

        // No device calls in to the stand-in: the listener ends at once.
        public ISocket Accept()
        {
            return null;
        }

        public override void Connect(string address = null)
        {
            ((SocketCommunicationInterface)CommunicationInterface).IP = address;
            base.Connect(address);
        }
    }
}
