// Stand-in for the device-communication library Telves.Comms: a TCP connection described by its settings; it opens nothing itself.

namespace Telves.Comms.Win.Communication
{
    public class TcpSocket : ISocket
    {
        public TcpSocket(object settings)
        {
            Settings = settings;
            Host = settings == null ? string.Empty : settings.ToString();
        }

        public object Settings { get; private set; }

        public string Host { get; private set; }
    }
}
