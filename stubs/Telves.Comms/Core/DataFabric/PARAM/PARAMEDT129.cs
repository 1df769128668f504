// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMEDT129, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMEDT129 : PARAM_EXT1
        {
        }
    }
}
