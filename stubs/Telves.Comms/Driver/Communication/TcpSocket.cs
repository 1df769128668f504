// Stand-in for the device-communication library Telves.Comms: a TCP connection described by its settings (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

namespace Telves.Comms.Driver.Communication
{
    public class TcpSocket : Win.Communication.TcpSocket, ISocket
    {
        public TcpSocket(object settings)
            : base(settings)
        {
        }
    }
}
