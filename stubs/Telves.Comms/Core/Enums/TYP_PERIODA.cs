// Stand-in for the device-communication library Telves.Comms: the enum TYP_PERIODA (the reading period of a quantity). Values are the names the program uses.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYP_PERIODA
        {
            NO_PERIODE = 0,
            SLOW5 = 1,
        }
    }
}
