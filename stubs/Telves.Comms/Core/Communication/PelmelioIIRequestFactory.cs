// Stand-in for the device-communication library Telves.Comms: builds the requests for one PELMELIO II device.

using Telves.Comms.Core.Devices;

namespace Telves.Comms.Core.Communication
{
    public class PelmelioIIRequestFactory
    {
        public PelmelioIIRequestFactory(PelmelioIIDevice device)
        {
            pelmelioIIDevice = device;
        }

        public PelmelioIIDevice pelmelioIIDevice { get; private set; }
    }
}
