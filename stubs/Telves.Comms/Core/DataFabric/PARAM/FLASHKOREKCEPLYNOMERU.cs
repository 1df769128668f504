// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class FLASHKOREKCEPLYNOMERU : OBJEKTCISLODATA
        {
        }
    }
}
