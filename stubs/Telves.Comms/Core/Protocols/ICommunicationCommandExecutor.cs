// Stand-in for the device-communication library Telves.Comms: sends frames over a communication link.

using Telves.Comms.Core.Communication;

namespace Telves.Comms.Core.Protocols
{
    public interface ICommunicationCommandExecutor
    {
        CommunicationInterface CommunicationInterface { get; }
    }
}
