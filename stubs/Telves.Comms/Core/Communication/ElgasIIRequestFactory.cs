// Stand-in for the device-communication library Telves.Comms: builds the requests for one ELGAS II device.

using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace Telves.Comms.Core.Communication
{
    public class ElgasIIRequestFactory
    {
        public ElgasIIRequestFactory(ElgasIIDevice device, UserRequest userRequest)
        {
            elgasIIDevice = device;
            UserRequest = userRequest;
        }

        public ElgasIIDevice elgasIIDevice { get; private set; }

        public UserRequest UserRequest { get; private set; }
    }
}
