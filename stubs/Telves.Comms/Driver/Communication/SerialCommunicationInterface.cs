// Stand-in for the device-communication library Telves.Comms: the serial link under a serial channel (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

namespace Telves.Comms.Driver.Communication
{
    public class SerialCommunicationInterface : Win.Communication.SerialCommunicationInterface
    {
        public SerialCommunicationInterface(string portName, int baudRate, int writeTimeout)
            : base(portName, baudRate, writeTimeout)
        {
        }
    }
}
