// Stand-in for the device-communication library Telves.Comms: the serial link under a serial channel.

using Telves.Comms.Core.Communication;

namespace Telves.Comms.Win.Communication
{
    public class SerialCommunicationInterface : CommunicationInterface
    {
        public SerialCommunicationInterface(string portName, int baudRate, int writeTimeout)
            : base(CommunicationInterfaceType.Serial)
        {
            PortName = portName;
            BaudRate = baudRate;
            WriteTimeout = writeTimeout;
        }

        public string PortName { get; set; }

        public int BaudRate { get; set; }

        public int WriteTimeout { get; set; }
    }
}
