// Stand-in for the device-communication library Telves.Comms: PARAM.INFORMACEBITUSTATUSU.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class INFORMACEBITUSTATUSU
        {
            public string NazevLng { get; set; }
            public int Bit { get; set; }
            public bool Stav { get; set; }
            public bool Enable { get; set; }
            public string PoradiBitu { get; set; }
        }
    }
}
