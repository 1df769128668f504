// Stand-in for the device-communication library Telves.Comms: the enum TYPMODBUS (Modbus value kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPMODBUS
        {
            UNKNOWN = 1,
            BITS_1_OF_10 = 2,
            nicdef = 3,
        }
    }
}
