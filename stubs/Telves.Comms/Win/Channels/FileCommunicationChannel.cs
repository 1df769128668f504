// Stand-in for the device-communication library Telves.Comms: a channel that replays a communication file through a FileCommunicationInterface.

using Telves.Comms.Win.Communication;

namespace Telves.Comms.Win.Channels
{
    public class FileCommunicationChannel : CommunicationChannelBase
    {
        public FileCommunicationChannel(FileCommunicationInterface communicationInterface)
            : base(communicationInterface, null)
        {
        }
    }
}
