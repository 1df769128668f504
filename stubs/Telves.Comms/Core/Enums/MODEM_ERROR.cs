// Stand-in for the device-communication library Telves.Comms: the enum MODEM_ERROR (modem error codes). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum MODEM_ERROR
        {
            ERR_OK = 0,
            MODEM_ERR_NONE = ERR_OK,
        }
    }
}
