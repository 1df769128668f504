// Stand-in for the device-communication library Telves.Comms: PARAM.SMSTXTMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SMSTXTMAPADATA : OBJEKTCISLODATA
        {
            public int PocetTlfCisel { get; set; }
            public new List<QUICKBUTTONPRVEKMAPY> MapaHodnot { get; set; } = new List<QUICKBUTTONPRVEKMAPY>();
            /// <summary>The phone numbers of the map, each in its own buffer.</summary>
            public new List<byte[]> TelefonniCislo { get; set; } = new List<byte[]>();
        }
    }
}
