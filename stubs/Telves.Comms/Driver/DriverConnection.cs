// Stand-in for the device-communication library Telves.Comms: a driver together with the channel it talks over.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Drivers;

namespace Telves.Comms.Driver
{
    public struct DriverConnection
    {
        public IDeviceDriver DeviceDriver;

        public ICommunicationChannel Channel;
    }
}
