// Stand-in for the device-communication library Telves.Comms: makes the channel that its settings describe.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;

namespace Telves.Comms.Win.Channels
{
    public class CommunicationChannelFactory
    {
        public ICommunicationChannel Create(CommunicationChannelParamsBase channelParams, ILogger logger)
        {
            return channelParams.CreateChannel(logger);
        }
    }
}
