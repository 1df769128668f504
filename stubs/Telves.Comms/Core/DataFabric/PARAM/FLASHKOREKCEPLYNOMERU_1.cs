// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU_1.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FLASHKOREKCEPLYNOMERU_1
        {
        }
    }
}
