// Stand-in for the device-communication library Telves.Comms: PARAM.ZARIZENIDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ZARIZENIDATA : OBJEKTCISLODATA
        {
            public int Adresa { get; set; }
        }
    }
}
