// Stand-in for the device-communication library Telves.Comms: makes the driver for a device over a communication link.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Logs;
using Telves.Comms.Core.Protocols;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace Telves.Comms.Core.Drivers
{
    public class DeviceDriverFactory
    {
        public IDeviceDriver Create(ElgasIIDevice device, CommunicationInterface communicationInterface, ILogger logger, UserRequest userRequest)
        {
            return new ElgasIIDriver(device, communicationInterface, logger, userRequest);
        }

        public ICommunicationProtocol CreateCommunicationProtocol(ElgasIIDevice device)
        {
            return new ElgasIIProtocol();
        }
    }
}
