// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMTLAKTEPLOTA, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMTLAKTEPLOTA : PARAM_EXT1
        {
        }
    }
}
