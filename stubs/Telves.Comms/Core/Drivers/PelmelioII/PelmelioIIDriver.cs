// Stand-in for the device-communication library Telves.Comms: the PELMELIO II driver: it holds its device and the executor that carries its commands.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Devices;

namespace Telves.Comms.Core.Drivers
{
    public static partial class PelmelioII
    {
        public class PelmelioIIDriver
        {
            public PelmelioIIDriver(PelmelioIIDevice device)
            {
                requestFactory = new PelmelioIIRequestFactory(device);
                deviceCommandExecutor = new DeviceCommandExecutor(device);
            }

            public PelmelioIIRequestFactory requestFactory { get; private set; }

            public DeviceCommandExecutor deviceCommandExecutor { get; private set; }
        }
    }
}
