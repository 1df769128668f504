// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMTEPLOTA_4W, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMTEPLOTA_4W
        {
        }
    }
}
