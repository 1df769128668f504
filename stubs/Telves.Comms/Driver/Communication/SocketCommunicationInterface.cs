// Stand-in for the device-communication library Telves.Comms: the TCP link under a TCP channel (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

namespace Telves.Comms.Driver.Communication
{
    public class SocketCommunicationInterface : Win.Communication.SocketCommunicationInterface
    {
        public SocketCommunicationInterface(int writeTimeout)
            : base(writeTimeout)
        {
        }
    }
}
