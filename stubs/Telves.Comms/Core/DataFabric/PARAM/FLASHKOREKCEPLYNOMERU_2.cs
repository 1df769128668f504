// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU_2.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FLASHKOREKCEPLYNOMERU_2 : FLASHKOREKCEPLYNOMERU
        {
            public double KorekceDigit { get; set; }
            public string CisloCertifikatu { get; set; }
            public byte CorrectionMethod { get; set; }
            public byte[] Data { get; set; }
            public double Digit { get; set; }
            public int PocetRadkuTabulky { get; set; }
            public float QMax { get; set; }
            public float QMin { get; set; }
            public List<Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU.TABKOEF> TabKoef { get; set; }
            public int TabulkaPlatna { get; set; }
            public byte TypPlynomeru { get; set; }
            public string VyrobniCisloPlynomeruText { get; set; }
        }
    }
}
