// Stand-in for the device-communication library Telves.Comms: the ELGAS II framing protocol.

namespace Telves.Comms.Core.Protocols
{
    public class ElgasIIProtocol : ICommunicationProtocol
    {
    }
}
