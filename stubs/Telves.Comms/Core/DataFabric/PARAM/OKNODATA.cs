// Stand-in for the device-communication library Telves.Comms: PARAM.OKNODATA, a quantity object of the device tree.

using System;
using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OKNODATA : VELICINABINDATA
        {
            public TimeSpan CasOFF { get; set; }
            public TimeSpan CasON { get; set; }
            /// <summary>The window's row count: the schedule editors load the first PocetRadkuOken rows of RadkyOken.</summary>
            public int PocetRadkuOken => RadkyOken.Count;
            public List<RADKYOKEN> RadkyOken { get; set; } = new List<RADKYOKEN>();
            public Telves.Comms.Core.Enums.TYPOKNA TypOkna { get; set; }
            public Telves.Comms.Core.Enums.VOLANINA VolaniMapa { get; set; }
            public byte mod { get; set; }
            public byte[] VyberDneVMesici { get; set; }
        }
    }
}
