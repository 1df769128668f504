// Stand-in for the device-communication library Telves.Comms: PARAM.SMSTXTMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SMSTXTMAPADATA : OBJEKTCISLODATA
        {
            /// <summary>The count of the map's phone numbers (TelefonniCislo), which the editors load after its elements.</summary>
            public int PocetTlfCisel => TelefonniCislo.Count;
            public new List<QUICKBUTTONPRVEKMAPY> MapaHodnot { get; set; } = new List<QUICKBUTTONPRVEKMAPY>();
            public override int PocetPrvkuMapy => MapaHodnot.Count;
            /// <summary>The phone numbers of the map, each in its own buffer.</summary>
            public new List<byte[]> TelefonniCislo { get; set; } = new List<byte[]>();
        }
    }
}
