// Stand-in for the device-communication library Telves.Comms: PARAM.HLAVICKATARIFU, the header of one tariff of a new-style tariff window set (OKNOTARIFNOVYDATA.Tarif).

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HLAVICKATARIFU
        {
            /// <summary>1 when the tariff is in force.</summary>
            public byte Aktivni { get; set; }
            public DateTime DatumAktivace { get; set; }
            /// <summary>Tariff id in the low byte, year in the high byte.</summary>
            public ushort ID { get; set; }
            /// <summary>The default tariff, counted from 0.</summary>
            public byte DefaultTarif { get; set; }
            public ushort PublicHoliday { get; set; }
            /// <summary>Day and month (from 1) of the first and of the second switch-over.</summary>
            public byte DatumPrepnutiDen { get; set; }
            public byte DatumPrepnutiMesic { get; set; }
            public byte DatumPrepnuti1Den { get; set; }
            public byte DatumPrepnuti1Mesic { get; set; }
            /// <summary>How many of RadkyOkenTarif belong to the first and to the second window table of the tariff.</summary>
            public byte PocetRadkuOken { get; set; }
            public byte PocetRadkuOken1 { get; set; }
        }
    }
}
