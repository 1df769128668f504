// Stand-in for the device-communication library Telves.Comms: PARAM.HWMELCOR2DATA, the device's hardware object (TreeStructure.ZarizeniHW), a device (ZARIZENIDATA) of the tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HWMELCOR2DATA : ZARIZENIDATA
        {
            /// <summary>The device's modules (the ZarizeniHW readers read them here; a device's raw KonfiguraceModulu bytes are hidden).</summary>
            public new MODULYINFO KonfiguraceModulu { get; set; } = new MODULYINFO();
            public uint VyrobniCisloTeploty { get; set; }
        }
    }
}
