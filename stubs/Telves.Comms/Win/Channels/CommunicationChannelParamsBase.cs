// Stand-in for the device-communication library Telves.Comms: the settings a channel is made from.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;

namespace Telves.Comms.Win.Channels
{
    public abstract class CommunicationChannelParamsBase
    {
        public int ReadTimeout { get; set; }

        public int WriteTimeout { get; set; }

        internal abstract ICommunicationChannel CreateChannel(ILogger logger);
    }
}
