// Stand-in for the device-communication library Telves.Comms: PARAM.KONSTANTY, the constant tables reached through PARAM.KONST (the same as Constants).

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class KONSTANTY
        {
            public string[] TXTPoleSStatusEDT { get; set; } = Tokeny("TXTPoleSStatusEDT");
            public string[] TXTPoleSStatusEncoderHF { get; set; } = Tokeny("TXTPoleSStatusEncoderHF");
            public string[] TXTPoleSStatusPT4W { get; set; } = Tokeny("TXTPoleSStatusPT4W");
            public ulong t_MASKA1_METROLOG_ELCOR3 { get; set; }
            public ulong t_MASKA_METROLOG_ELCOR3 { get; set; }
            public TABULKAJEDNOTEK DigitJednotek => Telves.Comms.Core.Constants.DigitJednotek;
            public TABULKAJEDNOTEK OffsetJednotek => Telves.Comms.Core.Constants.OffsetJednotek;
            public int[] Rychlosti => Telves.Comms.Core.Constants.Rychlosti;
            /// <summary>Which conversion standard may be used in which region: no file holds the table, so every combination is allowed (the answer that restricts nothing).</summary>
            public bool[,] MoznaKombinaceRegionNormaElcor3 { get; set; } = Povoleno(Enum.GetValues(typeof(Telves.Comms.Core.Enums.REGIONPOUZITI)).Length, Enum.GetValues(typeof(Telves.Comms.Core.Enums.PREPOCETPODLENORMY)).Length);
            public MyClassComboItem[] TXTPoleCTRTyp { get; set; } = new MyClassComboItem[0];
            public string[] SJednotky { get; set; } = Tokeny("SJednotky");
            public string[] TxtPoleDST { get; set; } = Tokeny("TxtPoleDST");
            public string[] TxtPoleJazykaPristroje { get; set; } = Tokeny("TxtPoleJazykaPristroje");
            public string[] TxtPoleModAutentizace { get; set; } = Tokeny("TxtPoleModAutentizace");
            public string[] TxtPoleNastaveniModCitacNahr { get; set; } = Tokeny("TxtPoleNastaveniModCitacNahr");
            public string[] TxtPolePeriodaArchivu { get; set; } = Tokeny("TxtPolePeriodaArchivu");
            public string[] TxtPolePeriodaFakturacnihoArchivu { get; set; } = Tokeny("TxtPolePeriodaFakturacnihoArchivu");
            public string[] TxtPolePeriodaPosilaniRegistrDiagn { get; set; } = Tokeny("TxtPolePeriodaPosilaniRegistrDiagn");
            public string[] TxtPoleProtokolu { get; set; } = Tokeny("TxtPoleProtokolu");
            public string[] TxtPoleTypModemu { get; set; } = Tokeny("TxtPoleTypModemu");
            public string[] TxtPoleTypOkna { get; set; } = Tokeny("TxtPoleTypOkna");
            public string[] TxtPoleTypPlynomeru { get; set; } = Tokeny("TxtPoleTypPlynomeru");
            public string[] TxtPoleVyznamPrepinace { get; set; } = Tokeny("TxtPoleVyznamPrepinace");
            public string[] TxtPrepocetHustoty { get; set; } = Tokeny("TxtPrepocetHustoty");
            public string[] TxtPrepocetSpalnehoTepla { get; set; } = Tokeny("TxtPrepocetSpalnehoTepla");

            private static bool[,] Povoleno(int regiony, int normy)
            {
                bool[,] t = new bool[regiony, normy];
                for (int r = 0; r < regiony; r++) for (int n = 0; n < normy; n++) t[r, n] = true;
                return t;
            }

            /// <summary>Resource keys of a text table (each key its own token; the texts are not in the tree).</summary>
            private static string[] Tokeny(string nazev)
            {
                string[] t = new string[16];
                for (int i = 0; i < t.Length; i++) t[i] = nazev + "_" + i;
                return t;
            }

        }
    }
}
