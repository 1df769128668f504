// Stand-in for the device-communication library Telves.Comms: the enum MODBUS_RW (Modbus access kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum MODBUS_RW
        {
            UNKNOW = 1,
            read = 2,
        }
    }
}
