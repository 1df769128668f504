// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU, a gas meter correction table of the device parameters (the members its two kinds share).

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class FLASHKOREKCEPLYNOMERU : OBJEKTCISLODATA
        {
            public string CisloCertifikatu { get; set; }
            public byte CorrectionMethod { get; set; }
            public int PocetRadkuTabulky { get; set; }
            public float QMax { get; set; }
            public float QMin { get; set; }
            public List<FLASHKOREKCEPLYNOMERU.TABKOEF> TabKoef { get; set; } = new List<FLASHKOREKCEPLYNOMERU.TABKOEF>();
            public int TabulkaPlatna { get; set; }
            public string VyrobniCisloPlynomeruText { get; set; }
            public FLASHKOREKCEPLYNOMERU()
            {
                TabKoef = new List<FLASHKOREKCEPLYNOMERU.TABKOEF>();
            }

            /// <summary>The correction table of the given index read from a file (one "q;k" line per row) for the device.</summary>
            public FLASHKOREKCEPLYNOMERU(string soubor, object zarizeni, int index) : this()
            {
                Index = index;
                Zarizeni = zarizeni;
                if (soubor == null || !System.IO.File.Exists(soubor)) return;
                foreach (string line in System.IO.File.ReadAllLines(soubor))
                {
                    string[] f = line.Split(';');
                    if (f.Length >= 2 && double.TryParse(f[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double q) && double.TryParse(f[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double k))
                        TabKoef.Add(new FLASHKOREKCEPLYNOMERU.TABKOEF { q = q, k = k });
                }
            }

            public int Index { get; set; }
            public object Zarizeni { get; set; }
        }
    }
}
