// Stand-in for the device-communication library Telves.Comms: PARAM.HLAVICKAPARAMETRU, the header of the parameter structure (PARAM.STRKTPARAMETRU.Hlavicka).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HLAVICKAPARAMETRU
        {
        }
    }
}
