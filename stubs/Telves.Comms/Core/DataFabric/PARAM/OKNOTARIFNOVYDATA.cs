// Stand-in for the device-communication library Telves.Comms: PARAM.OKNOTARIFNOVYDATA, an object of the device tree.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OKNOTARIFNOVYDATA : OBJEKTCISLODATA
        {
            /// <summary>Orders the tariff rows by time of day.</summary>
            public void Align()
            {
                if (RadkyOkenTarif != null) Array.Sort(RadkyOkenTarif, (a, b) => (a.Hour * 3600 + a.Minute * 60 + a.Second).CompareTo(b.Hour * 3600 + b.Minute * 60 + b.Second));
            }
            public RADKYOKENTARIF[] RadkyOkenTarif { get; set; }
            /// <summary>The headers of the two tariffs; their window rows follow one another in RadkyOkenTarif.</summary>
            public new HLAVICKATARIFU[] Tarif { get; set; } = { new HLAVICKATARIFU(), new HLAVICKATARIFU() };
        }
    }
}
