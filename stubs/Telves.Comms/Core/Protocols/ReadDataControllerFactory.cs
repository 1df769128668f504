// Stand-in for the device-communication library Telves.Comms: makes the controllers that assemble read data.

namespace Telves.Comms.Core.Protocols
{
    public class ReadDataControllerFactory : IReadDataControllerFactory
    {
    }
}
