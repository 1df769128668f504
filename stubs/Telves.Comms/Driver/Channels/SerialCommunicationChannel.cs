// Stand-in for the device-communication library Telves.Comms: a serial channel (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Core.Logs;
using Telves.Comms.Driver.Communication;

namespace Telves.Comms.Driver.Channels
{
    public class SerialCommunicationChannel : Win.Channels.SerialCommunicationChannel
    {
        public SerialCommunicationChannel(SerialCommunicationInterface communicationInterface, ILogger logger)
            : base(communicationInterface, logger)
        {
        }
    }
}
