// Stand-in for the device-communication library Telves.Comms: a serial channel; Connect leads to the stand-in device of that port.

using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Communication;

namespace Telves.Comms.Win.Channels
{
    public class SerialCommunicationChannel : CommunicationChannelBase
    {
        public SerialCommunicationChannel(Rs232ChannelParams channelParams, ILogger logger)
            : this(new SerialCommunicationInterface(channelParams.PortName, channelParams.BaudRate, channelParams.WriteTimeout), logger)
        {
        }

        protected SerialCommunicationChannel(SerialCommunicationInterface communicationInterface, ILogger logger)
            : base(communicationInterface, logger)
        {
        }

        public override void Connect(string address = null)
        {
            SerialCommunicationInterface serial = (SerialCommunicationInterface)CommunicationInterface;
            base.Connect(string.IsNullOrEmpty(serial.PortName) ? address : serial.PortName);
        }
    }
}
