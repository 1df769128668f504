// Stand-in for the device-communication library Telves.Comms: builds the data of ELGAS II commands for one device.

using Telves.Comms.Core.Devices;

namespace Telves.Comms.Core.Protocols
{
    public class ElgasIICommandDataFactory
    {
        public ElgasIICommandDataFactory(ElgasIIProtocol protocol, ElgasIIDevice device)
        {
            Protocol = protocol;
            Device = device;
        }

        public ElgasIIProtocol Protocol { get; private set; }

        public ElgasIIDevice Device { get; private set; }
    }
}
