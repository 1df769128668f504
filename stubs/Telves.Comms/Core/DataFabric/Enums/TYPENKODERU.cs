// Stand-in for the device-communication library Telves.Comms: the enum TYPENKODERU (encoder kinds of an input). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.DataFabric.Enums
{
    public enum TYPENKODERU
    {
        ABSOLUTNI = 1,
        INCREMENT = 2,
        Wiegand_25bit = 3,
        Wiegand_26bit = 4,
        E = 5,
        L = 6,
        M = 7,
    }
}
