// Stand-in for the device-communication library Telves.Comms: PARAM.ADRESNIMAPADATA, an object of the device tree (an address map whose quantities the report lists).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ADRESNIMAPADATA : OBJEKTCISLODATA
        {
        }
    }
}
