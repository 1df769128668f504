// Stand-in for the device-communication library Telves.Comms: the enum KOMP_Error_def, the outcome of a compressibility calculation of the device. Both names of "no error" are one value.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum KOMP_Error_def
        {
            KOMP_OK = 0,
            KOMP_Error_bez_chyby = KOMP_OK,
        }
    }
}
