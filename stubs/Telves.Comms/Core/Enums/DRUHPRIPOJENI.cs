// Stand-in for the device-communication library Telves.Comms: the enum DRUHPRIPOJENI (kinds of connection). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum DRUHPRIPOJENI
        {
            Sxx = 1,
        }
    }
}
