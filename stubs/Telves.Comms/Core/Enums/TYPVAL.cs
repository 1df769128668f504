// Stand-in for the device-communication library Telves.Comms: the enum TYPVAL (value kinds of a Modbus register). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPVAL
        {
            DOUBLE = 4,
            INT16 = 5,
            INT32 = 6,
            FLOAT = 7,
            SINGLE = 8,
            UINT16 = 9,
        }
    }
}
