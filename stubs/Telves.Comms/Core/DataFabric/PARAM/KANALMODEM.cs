// Stand-in for the device-communication library Telves.Comms: PARAM.KANALMODEM, the modem channel numbers (the program casts numbers to it).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public enum KANALMODEM
        {
        }
    }
}
