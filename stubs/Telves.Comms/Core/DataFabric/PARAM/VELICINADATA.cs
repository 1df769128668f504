// Stand-in for the device-communication library Telves.Comms: PARAM.VELICINADATA, a quantity of the device (input, bits, archive flags).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VELICINADATA : OBJEKTCISLODATA
        {
            public bool Bit_ArchivBinarni { get; set; }
            public bool Bit_ArchivDatovy { get; set; }
            public bool Bit_ArchivDenni { get; set; }
            public bool Bit_ArchivExtrem { get; set; }
            public bool Bit_ArchivFakturacni { get; set; }
            public bool Bit_ArchivMesicni { get; set; }
            public bool Bit_VelicinaMetrolog { get; set; }
            public bool Bit_VystupPovolen { get; set; }
            public bool Bit_Zobrazovat { get; set; }
            public int IDVDatabazi { get; set; }
            public ADRESATYPCISLO AdresaDatPrepoctu { get; set; } = new ADRESATYPCISLO();
            public ADRESATYPCISLO AdresaDatVeliciny { get; set; } = new ADRESATYPCISLO();
            public bool Bit_Aktivni { get; set; }
            public string Jednotky { get; set; } = string.Empty;
            public ADRESATYPCISLO AdresaDatCitace { get; set; } = new ADRESATYPCISLO();
            public bool Bit_ArchivStatus { get; set; }
            public bool Bit_Nepretacet { get; set; }
            public bool Bit_SmerWiegand { get; set; }
            public bool Bit_VFVstup { get; set; }
            public byte CasTrvani { get; set; }
            public int Desetiny { get; set; }
            public float DigitZakladni { get; set; }
            public int DigitZobrazeni { get; set; }
            public static bool ExistujeParovyCitacSmerCitac(CITACDATA p1, bool p2)
            {
                return PARAM.ExistujeParovyCitacSmerCitac(p1, p2);
            }
            /// <summary>PeriodaMereniSekund under its other name (the encoder period boxes select by this name and write under that one).</summary>
            public ushort PeriodaMereni { get { return PeriodaMereniSekund; } set { PeriodaMereniSekund = value; } }
            public Telves.Comms.Core.Enums.TYPENKODERU TypEncoderu { get; set; }
            public Telves.Comms.Core.Enums.UNIT TypJednotky { get; set; }
            public int TypStatistiky { get; set; }
            public int VstupOd { get; set; }
            /// <summary>How many inputs, from VstupOd, the quantity's input box offers: the stand-in device's 256 (0-255, as SeznamVolnychVstupu counts them).</summary>
            public int VstupPocet { get; set; } = 256;
            public void VypoctiPrutokZakladniZobrazovaciDigit()
            {
                PARAM.VypoctiPrutokZakladniZobrazovaciDigit(this);
            }
            public double bitControlAktivniUroven { get; set; }
            public ushort PeriodaMereniSekund { get; set; }
        }
    }
}
