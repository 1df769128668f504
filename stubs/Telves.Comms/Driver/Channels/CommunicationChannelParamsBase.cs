// Stand-in for the device-communication library Telves.Comms: the settings a channel is made from (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;

namespace Telves.Comms.Driver.Channels
{
    public abstract class CommunicationChannelParamsBase
    {
        public int ReadTimeout { get; set; }

        public int WriteTimeout { get; set; }

        internal abstract ICommunicationChannel CreateChannel(ILogger logger);
    }
}
