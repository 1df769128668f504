// Stand-in for the device-communication library Telves.Comms: a channel that replays a communication file (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Driver.Communication;

namespace Telves.Comms.Driver.Channels
{
    public class FileCommunicationChannel : Win.Channels.FileCommunicationChannel
    {
        public FileCommunicationChannel(FileCommunicationInterface communicationInterface)
            : base(communicationInterface)
        {
        }
    }
}
