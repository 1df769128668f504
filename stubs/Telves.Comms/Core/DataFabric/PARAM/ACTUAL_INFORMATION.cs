// Stand-in for the device-communication library Telves.Comms: PARAM.ACTUAL_INFORMATION.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ACTUAL_INFORMATION
        {
        }
    }
}
