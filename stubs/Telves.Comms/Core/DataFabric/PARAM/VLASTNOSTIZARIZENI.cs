// Stand-in for the device-communication library Telves.Comms: PARAM.VLASTNOSTIZARIZENI.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VLASTNOSTIZARIZENI
        {
            public int KapacitaBaterie { get; set; }
            public int KapacitaBaterieModemu { get; set; }
        }
    }
}
