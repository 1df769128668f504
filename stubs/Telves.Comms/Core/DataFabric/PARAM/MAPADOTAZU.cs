// Stand-in for the device-communication library Telves.Comms: PARAM.MAPADOTAZU, one Modbus query of PARAM.PRISTROJMODBUSDATA.MapaDotazu.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MAPADOTAZU
        {
            public int KodFunkce { get; set; }
            public ushort Pocet { get; set; }
            public ushort Adresa { get; set; }
        }
    }
}
