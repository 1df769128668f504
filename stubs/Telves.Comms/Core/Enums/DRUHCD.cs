// Stand-in for the device-communication library Telves.Comms: the enum DRUHCD (kinds of sensor (pressure, temperature)). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum DRUHCD
        {
            Teplota = 1,
            Tlak = 2,
        }
    }
}
