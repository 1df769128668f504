// Stand-in for the device-communication library Telves.Comms: the settings of a serial (RS-232) channel (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;
using Telves.Comms.Driver.Communication;

namespace Telves.Comms.Driver.Channels
{
    public class Rs232ChannelParams : CommunicationChannelParamsBase
    {
        public string PortName { get; set; }

        public int BaudRate { get; set; }

        internal override ICommunicationChannel CreateChannel(ILogger logger)
        {
            return new SerialCommunicationChannel(new SerialCommunicationInterface(PortName, BaudRate, WriteTimeout), logger);
        }
    }
}
