// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMDIO8, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMDIO8 : PARAM_EXT1
        {
        }
    }
}
