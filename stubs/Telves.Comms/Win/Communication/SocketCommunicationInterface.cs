// Stand-in for the device-communication library Telves.Comms: the TCP link under a TCP channel.

using Telves.Comms.Core.Communication;

namespace Telves.Comms.Win.Communication
{
    public class SocketCommunicationInterface : CommunicationInterface
    {
        public SocketCommunicationInterface(int writeTimeout)
            : base(CommunicationInterfaceType.Tcp)
        {
            WriteTimeout = writeTimeout;
        }

        public string IP { get; set; }

        public int WriteTimeout { get; set; }
    }
}
