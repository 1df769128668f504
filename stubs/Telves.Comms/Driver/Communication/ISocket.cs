// Stand-in for the device-communication library Telves.Comms: an accepted or opened connection a channel is made over (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

namespace Telves.Comms.Driver.Communication
{
    public interface ISocket : Win.Communication.ISocket
    {
    }
}
