// Stand-in for the device-communication library Telves.Comms: makes the channel that its settings describe (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;

namespace Telves.Comms.Driver.Channels
{
    public class CommunicationChannelFactory
    {
        public ICommunicationChannel Create(CommunicationChannelParamsBase channelParams, ILogger logger)
        {
            return channelParams.CreateChannel(logger);
        }
    }
}
