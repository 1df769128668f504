// Stand-in for the device-communication library Telves.Comms: VSTUP, the input numbers of the signal kinds, compared with the byte VELICINADATA.Vstup. The numbers are the stand-in's own.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public static class VSTUP
        {
            public const byte VSTUP_SIGNAL_PALIVO = 1;
            public const byte VSTUP_SIGNAL_VODA = 2;
        }
    }
}
