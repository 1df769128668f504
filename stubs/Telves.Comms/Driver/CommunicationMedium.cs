// Stand-in for the device-communication library Telves.Comms: the medium a driver reached its device over.

namespace Telves.Comms.Driver
{
    public enum CommunicationMedium
    {
        TELEVES,
        TELEVES_PPP,
        TELEVES_WRAPPER,
        UNS
    }
}
