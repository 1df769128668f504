// Stand-in for the device-communication library Telves.Comms: sends frames over one communication link.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;

namespace Telves.Comms.Core.Protocols
{
    public class CommunicationCommandExecutor : ICommunicationCommandExecutor
    {
        public CommunicationCommandExecutor(CommunicationInterface communicationInterface, ILogger logger)
        {
            CommunicationInterface = communicationInterface;
            Logger = logger;
        }

        public CommunicationInterface CommunicationInterface { get; private set; }

        public ILogger Logger { get; private set; }
    }
}
