// Stand-in for the device-communication library Telves.Comms: PARAM.OKNOTARIFNOVYDATA, an object of the device tree.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OKNOTARIFNOVYDATA : OBJEKTCISLODATA
        {
            /// <summary>Orders the tariff rows by time of day within each of the four window tables, whose rows follow one another by the counts in Tarif, so each row stays in its table.</summary>
            public void Align()
            {
                if (RadkyOkenTarif == null) return;
                int start = 0;
                foreach (int count in new int[] { Tarif[0].PocetRadkuOken, Tarif[0].PocetRadkuOken1, Tarif[1].PocetRadkuOken, Tarif[1].PocetRadkuOken1 })
                {
                    int n = Math.Min(count, RadkyOkenTarif.Length - start);
                    Array.Sort(RadkyOkenTarif, start, n, System.Collections.Generic.Comparer<RADKYOKENTARIF>.Create((a, b) => (a.Hour * 3600 + a.Minute * 60 + a.Second).CompareTo(b.Hour * 3600 + b.Minute * 60 + b.Second)));
                    start += n;
                }
            }
            public RADKYOKENTARIF[] RadkyOkenTarif { get; set; }
            /// <summary>The headers of the two tariffs; their window rows follow one another in RadkyOkenTarif.</summary>
            public new HLAVICKATARIFU[] Tarif { get; set; } = { new HLAVICKATARIFU(), new HLAVICKATARIFU() };
        }
    }
}
