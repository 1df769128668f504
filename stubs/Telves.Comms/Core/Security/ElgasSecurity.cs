// Stand-in for the device-communication library Telves.Comms: the security (passwords, keys) of one ELGAS II device.

using Telves.Comms.Core.Devices;

namespace Telves.Comms.Core.Security
{
    public class ElgasSecurity
    {
        public ElgasSecurity(ElgasIIDevice device)
        {
            elgasIIDevice = device;
        }

        public ElgasIIDevice elgasIIDevice { get; private set; }
    }
}
