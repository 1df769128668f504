// Stand-in for the device-communication library Telves.Comms: the settings of a serial (RS-232) channel.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;

namespace Telves.Comms.Win.Channels
{
    public class Rs232ChannelParams : CommunicationChannelParamsBase
    {
        public string PortName { get; set; }

        public int BaudRate { get; set; }

        internal override ICommunicationChannel CreateChannel(ILogger logger)
        {
            return new SerialCommunicationChannel(this, logger);
        }
    }
}
