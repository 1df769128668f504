// Stand-in for the device-communication library Telves.Comms: a serial (COM port) connection described by its settings (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

namespace Telves.Comms.Driver.Communication
{
    public class ComSocket : Win.Communication.TcpSocket, ISocket
    {
        public ComSocket(object settings)
            : base(settings)
        {
        }
    }
}
