// Stand-in for the device-communication library Telves.Comms: PARAM.PARAM_EXT1.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAM_EXT1
        {
        }
    }
}
