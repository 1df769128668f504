// Stand-in for the device-communication library Telves.Comms: an accepted or opened connection a TCP/UDP channel is made over.

namespace Telves.Comms.Win.Communication
{
    public interface ISocket
    {
        string Host { get; }
    }
}
