// Stand-in for the device-communication library Telves.Comms: the enum UROVEN_BEZPECNOSTI (security levels of a device). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum UROVEN_BEZPECNOSTI
        {
            PASSWORD = 2,
            REGLOK = 3,
            UNDEFINE = 4,
            bezpecnostHigh = 5,
            bezpecnostLow = 6,
            custom_key = 7,
        }
    }
}
