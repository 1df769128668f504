// Stand-in for the device-communication library Telves.Comms: the enum VSTUP (input signal kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum VSTUP
        {
            VSTUP_SIGNAL_PALIVO = 1,
            VSTUP_SIGNAL_VODA = 2,
        }
    }
}
