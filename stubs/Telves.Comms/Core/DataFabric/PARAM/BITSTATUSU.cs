// Stand-in for the device-communication library Telves.Comms: PARAM.BITSTATUSU, the description of one device status bit (EntityFabric.BityStatusu).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class BITSTATUSU
        {
            public string NazevTextu { get; set; }
            public int PoradiBitu { get; set; }
            public bool StavovyBitJeChyba { get; set; }
        }
    }
}
