// Stand-in for the device-communication library Telves.Comms: EnumareError, the kinds of error text the library names (the parameter windows append CHYBA to their title).

namespace Telves.Comms.Core
{
    public enum EnumareError
    {
        CHYBA
    }
}
