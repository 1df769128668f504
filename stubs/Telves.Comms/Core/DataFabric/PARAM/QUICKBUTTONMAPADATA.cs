// Stand-in for the device-communication library Telves.Comms: PARAM.QUICKBUTTONMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class QUICKBUTTONMAPADATA : OBJEKTCISLODATA
        {
            public byte PocetStranek { get; set; }
            /// <summary>The names of the map's pages, by page (the editors' four pages, Mod 0-3).</summary>
            public string[] NazevStranky { get; set; } = new string[4];
            public new List<QUICKBUTTONPRVEKMAPY> MapaHodnot { get; set; } = new List<QUICKBUTTONPRVEKMAPY>();
            public override int PocetPrvkuMapy => MapaHodnot.Count;
        }
    }
}
