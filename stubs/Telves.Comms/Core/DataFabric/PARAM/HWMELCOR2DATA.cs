// Stand-in for the device-communication library Telves.Comms: PARAM.HWMELCOR2DATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HWMELCOR2DATA : UPSDATA
        {
            public MODULYINFO KonfiguraceModulu { get; set; } = new MODULYINFO();
            public uint VyrobniCisloTeploty { get; set; }
        }
    }
}
