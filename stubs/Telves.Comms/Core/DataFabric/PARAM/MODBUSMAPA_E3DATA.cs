// Stand-in for the device-communication library Telves.Comms: PARAM.MODBUSMAPA_E3DATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MODBUSMAPA_E3DATA : OBJEKTCISLODATA
        {
        }
    }
}
