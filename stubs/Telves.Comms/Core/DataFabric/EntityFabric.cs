// Stand-in for the device-communication library Telves.Comms: EntityFabric, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class EntityFabric
    {
    }
}
