// Stand-in for the device-communication library Telves.Comms: PARAM.QUICKBUTTONMAPADATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class QUICKBUTTONMAPADATA : OBJEKTCISLODATA
        {
            public byte PocetStranek { get; set; }
            public string[] NazevStranky { get; set; }
        }
    }
}
