// Stand-in for the device-communication library Telves.Comms: the enum TYPLOADER (kinds of device loader). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPLOADER
        {
            TYP_NULL = 1,
        }
    }
}
