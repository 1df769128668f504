// Stand-in for the device-communication library Telves.Comms: PARAM.SYSTEMDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SYSTEMDATA : OBJEKTCISLODATA
        {
            public bool Umi_ELCOR3 { get; set; }
            public double Ar { get; set; }
            public double C10H22 { get; set; }
            public double C1H4 { get; set; }
            public double C2H6 { get; set; }
            public double C3H8 { get; set; }
            public double C6H14 { get; set; }
            public double C7H16 { get; set; }
            public double C8H18 { get; set; }
            public double C9H20 { get; set; }
            public double CO { get; set; }
            public double CO2 { get; set; }
            public double H2 { get; set; }
            public double H2O { get; set; }
            public double H2S { get; set; }
            public double He { get; set; }
            public string Hutnota { get; set; }
            public double N2_H2 { get; set; }
            public string NazevStanice { get; set; }
            public double O2 { get; set; }
            public Telves.Comms.Core.Enums.PREPOCETPODLENORMY PrepocetPodleNormy { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_0 { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_1 { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_2 { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_IRHlavice { get; set; }
            public int Rychlost_0 { get; set; }
            public int Rychlost_1 { get; set; }
            public int Rychlost_2 { get; set; }
            public int Rychlost_IRHlavice { get; set; }
            public double SpalneTeplo { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypHutnotaDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypSpalneTeploDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypTeplotaDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypTlakDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypVyskaDefaultJednotka { get; set; }
            public double VztaznaTeplota { get; set; }
            public double VztaznyTlak { get; set; }
            public double iC4H10 { get; set; }
            public double iC5H12 { get; set; }
            public double nC4H10 { get; set; }
            public double nC5H12 { get; set; }
            public ushort PeriodaArchivuSekund { get; set; }
        }
    }
}
