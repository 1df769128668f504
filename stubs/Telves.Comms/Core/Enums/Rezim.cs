// Stand-in for the device-communication library Telves.Comms: the enum Rezim (operating modes of a device). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum Rezim
        {
            Nekonfigurovany = 1,
            Normalni = 2,
            Udrzba = 3,
        }
    }
}
