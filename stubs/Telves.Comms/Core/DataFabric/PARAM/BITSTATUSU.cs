// Stand-in for the device-communication library Telves.Comms: PARAM.BITSTATUSU, the description of one device status bit (EntityFabric.BityStatusu).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class BITSTATUSU
        {
        }
    }
}
