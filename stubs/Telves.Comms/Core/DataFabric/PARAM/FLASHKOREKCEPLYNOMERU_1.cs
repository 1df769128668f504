// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU_1.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FLASHKOREKCEPLYNOMERU_1 : FLASHKOREKCEPLYNOMERU
        {
            public string CisloCertifikatu { get; set; }
            public byte CorrectionMethod { get; set; }
            public byte[] Data { get; set; }
            public int PocetRadkuTabulky { get; set; }
            public float QMax { get; set; }
            public float QMin { get; set; }
            public List<Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU.TABKOEF> TabKoef { get; set; }
            public int TabulkaPlatna { get; set; }
            public string VyrobniCisloPlynomeruText { get; set; }
        }
    }
}
