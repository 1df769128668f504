// Stand-in for the device-communication library Telves.Comms: PARAM.HTTPKLIENTDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HTTPKLIENTDATA : OBJEKTCISLODATA
        {
            public string UzivatelskaAplikace { get; set; }
            public byte[] UzivatelskaAplikaceRaw => Surovy(UzivatelskaAplikace);
        }
    }
}
