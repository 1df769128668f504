// Stand-in for the device-communication library Telves.Comms: carries a driver's commands over a communication link to a device.

using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Protocols;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace Telves.Comms.Core.Communication
{
    public class DeviceCommandExecutor
    {
        public DeviceCommandExecutor(ICommunicationCommandExecutor communicationExecutor, ICommunicationProtocol protocol, IReadDataControllerFactory readDataControllerFactory, object logger, ElgasIIDevice device)
        {
            CommunicationInterface = communicationExecutor == null ? null : communicationExecutor.CommunicationInterface;
            Protocol = protocol;
            elgasIIDevice = device;
        }

        public DeviceCommandExecutor(ElgasIIDevice device)
        {
            elgasIIDevice = device;
        }

        public CommunicationInterface CommunicationInterface { get; private set; }

        public ICommunicationProtocol Protocol { get; private set; }

        public ElgasIIDevice elgasIIDevice { get; private set; }

        public event UserRequest OnUserRequest;
    }
}
