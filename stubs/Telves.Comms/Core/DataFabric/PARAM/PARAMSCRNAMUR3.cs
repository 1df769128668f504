// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMSCRNAMUR3, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMSCRNAMUR3 : PARAM_EXT1
        {
        }
    }
}
