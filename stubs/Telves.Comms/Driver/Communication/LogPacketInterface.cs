// Stand-in for the device-communication library Telves.Comms: one packet of a communication log file (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

namespace Telves.Comms.Driver.Communication
{
    public class LogPacketInterface : Win.Communication.LogPacketInterface
    {
    }
}
