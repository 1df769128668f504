// Stand-in for the device-communication library Telves.Comms: the framing protocol of a device.

namespace Telves.Comms.Core.Protocols
{
    public interface ICommunicationProtocol
    {
    }
}
