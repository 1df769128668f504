// Stand-in for the device-communication library Telves.Comms: PARAM.DIAGNOSTIKADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DIAGNOSTIKADATA : VELICINADATA
        {
            public ADRESATYPCISLO AdresaDatVelicinyBin1 { get; set; } = new ADRESATYPCISLO();
            public ADRESATYPCISLO AdresaDatVelicinyBin2 { get; set; } = new ADRESATYPCISLO();
            public bool Bit_ArchivOH { get; set; }
            public bool Bit_ArchivObeDiagnostiky { get; set; }
            public ulong MaskaAlarm0 { get; set; }
            public ulong MaskaAlarm1 { get; set; }
            public ulong MaskaStatusu0 { get; set; }
            public ulong MaskaStatusu1 { get; set; }
            public ulong MaskaVolat0 { get; set; }
            public ulong MaskaVolat1 { get; set; }
            /// <summary>Sets the state of a diagnostic bit.</summary>
            public void SetStav(Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS stav, int bit, object hodnota)
            {
                Stavy[bit] = stav;
            }

            public Dictionary<int, Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS> Stavy { get; } = new Dictionary<int, Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS>();
            public Dictionary<Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS, Dictionary<int, INFORMACEBITUSTATUSU>> Errors { get; set; } = new Dictionary<Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS, Dictionary<int, INFORMACEBITUSTATUSU>>();
            public Dictionary<Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS, Dictionary<int, INFORMACEBITUSTATUSU>> Warnings { get; set; } = new Dictionary<Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS, Dictionary<int, INFORMACEBITUSTATUSU>>();
        }
    }
}
