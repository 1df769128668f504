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
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaDatPrepoctu { get; set; }
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaDatVeliciny { get; set; }
            public bool Bit_Aktivni { get; set; }
            public string Jednotky { get; set; }
            public int Vstup { get; set; }
        }
    }
}
