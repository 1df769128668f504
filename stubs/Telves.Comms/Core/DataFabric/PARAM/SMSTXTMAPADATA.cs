// Stand-in for the device-communication library Telves.Comms: PARAM.SMSTXTMAPADATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SMSTXTMAPADATA : OBJEKTCISLODATA
        {
            public int PocetTlfCisel { get; set; }
        }
    }
}
