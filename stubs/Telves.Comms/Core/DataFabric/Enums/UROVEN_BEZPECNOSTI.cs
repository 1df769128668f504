// Stand-in for the device-communication library Telves.Comms: the enum UROVEN_BEZPECNOSTI (security levels of a device). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.DataFabric.Enums
{
    public enum UROVEN_BEZPECNOSTI
    {
        ID1 = 2,
    }
}
