// Stand-in for the device-communication library Telves.Comms: PARAM.QUICKBUTTONMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class QUICKBUTTONMAPADATA : OBJEKTCISLODATA
        {
            public byte PocetStranek { get; set; }
            public string[] NazevStranky { get; set; }
            public new List<QUICKBUTTONPRVEKMAPY> MapaHodnot { get; set; } = new List<QUICKBUTTONPRVEKMAPY>();
        }
    }
}
