// Stand-in for the device-communication library Telves.Comms: PARAM.ADRESATYPCISLO.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ADRESATYPCISLO
        {
        }
    }
}
