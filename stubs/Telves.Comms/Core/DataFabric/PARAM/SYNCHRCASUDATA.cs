// Stand-in for the device-communication library Telves.Comms: PARAM.SYNCHRCASUDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SYNCHRCASUDATA : OBJEKTCISLODATA
        {
            public string IPAdresa1 { get; set; }
            public string IPAdresa2 { get; set; }
            public byte Mod { get; set; }
            public byte[] TelefonniCisloRaw => Surovy(TelefonniCislo);
        }
    }
}
