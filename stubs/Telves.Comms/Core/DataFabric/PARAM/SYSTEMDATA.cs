// Stand-in for the device-communication library Telves.Comms: PARAM.SYSTEMDATA, an object of the device tree.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SYSTEMDATA : OBJEKTCISLODATA
        {
            public float Ar { get; set; }
            public float C10H22 { get; set; }
            public float C1H4 { get; set; }
            public float C2H6 { get; set; }
            public float C3H8 { get; set; }
            public float C6H14 { get; set; }
            public float C7H16 { get; set; }
            public float C8H18 { get; set; }
            public float C9H20 { get; set; }
            public float CO { get; set; }
            public float CO2 { get; set; }
            public float H2 { get; set; }
            public float H2O { get; set; }
            public float H2S { get; set; }
            public float He { get; set; }
            public float Hutnota { get; set; }
            public float N2_H2 { get; set; }
            public string NazevStanice { get; set; }
            public float O2 { get; set; }
            public Telves.Comms.Core.Enums.PREPOCETPODLENORMY PrepocetPodleNormy { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_0 { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_1 { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_2 { get; set; }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol_IRHlavice { get; set; }
            public int Rychlost_0 { get; set; }
            public int Rychlost_1 { get; set; }
            public int Rychlost_2 { get; set; }
            public int Rychlost_IRHlavice { get; set; }
            public float SpalneTeplo { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypHutnotaDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypSpalneTeploDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypTeplotaDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypTlakDefaultJednotka { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypVyskaDefaultJednotka { get; set; }
            public float VztaznaTeplota { get; set; }
            public float VztaznyTlak { get; set; }
            public float iC4H10 { get; set; }
            public float iC5H12 { get; set; }
            public float nC4H10 { get; set; }
            public float nC5H12 { get; set; }
            public ushort PeriodaArchivuSekund { get; set; }
            public byte Adresa2 { get; set; }
            public ADRESATYPCISLO AdresaBituChybaSite { get; set; } = new ADRESATYPCISLO();
            public byte ArchivFakturaceDen { get; set; }
            public byte ArchivFakturaceMesic { get; set; }
            public byte ArchivFakturacePerioda { get; set; }
            public float BarometrickyTlak { get; set; }
            public bool Bit1_NoveSchemaVs { get; set; }
            public bool Bit1_OvladaniJednimTlacitkem { get; set; }
            public bool Bit1_RozsireneHlavniZobrazeni { get; set; }
            public int BitControl1 { get; set; }
            public int BitControl_0 { get; set; }
            public int BitControl_1 { get; set; }
            public int BitControl_2 { get; set; }
            public int BitControl_IRHlavice { get; set; }
            public bool BitIR_Kryptovat { get; set; }
            public bool BitIR_Logovat { get; set; }
            public bool BitIR_Nerozoznavat_Adresu { get; set; }
            public bool Bit_0_Kryptovat { get; set; }
            public bool Bit_0_Logovat { get; set; }
            public Telves.Comms.Core.Enums.BitControl_Modem Bit_0_Modem { get; set; }
            public bool Bit_0_Nerozoznavat_Adresu { get; set; }
            public bool Bit_1_Kryptovat { get; set; }
            public bool Bit_1_Logovat { get; set; }
            public Telves.Comms.Core.Enums.BitControl_Modem Bit_1_Modem { get; set; }
            public bool Bit_1_Nerozoznavat_Adresu { get; set; }
            public bool Bit_2_Kryptovat { get; set; }
            public bool Bit_2_Logovat { get; set; }
            public Telves.Comms.Core.Enums.BitControl_Modem Bit_2_Modem { get; set; }
            public bool Bit_2_Nerozoznavat_Adresu { get; set; }
            public bool Bit_ChranitMenuHeslem { get; set; }
            public bool Bit_PlynarenskaHodinaBezLC { get; set; }
            public bool Bit_RolovatDisplay { get; set; }
            public Telves.Comms.Core.Enums.PREPINAC Bit_VyznamPrepinace { get; set; }
            public byte CasHlavnihoMenu { get; set; }
            public byte CasIRHlavice { get; set; }
            public Telves.Comms.Core.Enums.FORMATDST DateFormat { get; set; }
            public int DelkaZaznamuArchivuDat { get; set; }
            /// <summary>The text encoding of the device texts.</summary>
            public System.Text.Encoding GetEncoding()
            {
                return System.Text.Encoding.UTF8;
            }
            public string HutnotaDefaultJednotka { get; set; }
            public byte JazykPristroje { get; set; }
            /// <summary>Whether the conversion standard may be used in the region (PARAM.KONST.MoznaKombinaceRegionNormaElcor3).</summary>
            public bool JeMoznaKombinaceRegionNorma(object region, Telves.Comms.Core.Enums.PREPOCETPODLENORMY norma, object p3)
            {
                bool[,] t = PARAM.KONST.MoznaKombinaceRegionNormaElcor3;
                int r = Convert.ToInt32(region), n = (int)norma;
                return r >= 0 && n >= 0 && r < t.GetLength(0) && n < t.GetLength(1) && t[r, n];
            }
            public float MinMezTeploty { get; set; }
            /// <summary>The station name in path form, read from NazevStanice: each character that a file name cannot hold is '_' (the editors set NazevStanice, then show and name their files by this).</summary>
            public string NazevStaniceJakoCesta => NazevStanice == null ? null : string.Join("_", NazevStanice.Split(System.IO.Path.GetInvalidFileNameChars()));
            /// <summary>PeriodaArchivuSekund under its other name (the archive period box selects by this name and writes under that one).</summary>
            public int PeriodaArchivu { get { return PeriodaArchivuSekund; } set { PeriodaArchivuSekund = (ushort)value; } }
            public byte PlynarenskaHodina { get; set; }
            public sbyte PocetCelychMistObjemPrep { get; set; }
            public int PocetZaznamuArchivuDen { get; set; }
            public byte PodminkyProHutnotu { get; set; }
            public byte PodminkyProSpalneTeplo { get; set; }
            public sbyte PosunGMT { get; set; }
            public Telves.Comms.Core.Enums.FA_BILL PricinaPrepnutiFakturace { get; set; }
            public Telves.Comms.Core.Enums.REGIONDST RegionDST { get; set; }
            public Telves.Comms.Core.Enums.REGIONPOUZITI RegionPouziti { get; set; }
            public string SpalneTeploDefaultJednotka { get; set; }
            public string TeplotaDefaultJednotka { get; set; }
            public string TlakDefaultJednotka { get; set; }
            public bool Umi_RolovatDisplay { get; set; }
            public string VerzeTelvesu { get; set; }
            public int VerzeTelvesuCislo { get; set; }
            public byte[] VerzeTelvesuRaw { get; set; }
            public float Vyska { get; set; }
            public string VyskaDefaultJednotka { get; set; }
            public float VztaznaTeplota1 { get; set; }
            public float VztaznaTeplota2 { get; set; }
            public byte _CasPrepnutiFakturaceDen { get; set; }
            public byte _CasPrepnutiFakturaceHod { get; set; }
            public byte _CasPrepnutiFakturaceMes { get; set; }
            public byte _CasPrepnutiFakturaceMin { get; set; }
            public byte _CasPrepnutiFakturaceRok { get; set; }
            public byte[] NazevStaniceRaw => Surovy(NazevStanice, 21);
        }
    }
}
