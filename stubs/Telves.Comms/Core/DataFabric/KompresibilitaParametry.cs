// Stand-in for the device-communication library Telves.Comms: KompresibilitaParametry, the settings of the device's compressibility calculation (norm, ranges, gas composition as fractions, reference state).

namespace Telves.Comms.Core.DataFabric
{
    public class KompresibilitaParametry
    {
        public Telves.Comms.Core.Enums.PREPOCETPODLENORMY norma { get; set; }
        /// <summary>Range of the tables; for a one-point calculation the Min fields carry the point.</summary>
        public float TempMin { get; set; }
        public float TempMax { get; set; }
        public float PresMin { get; set; }
        public float PresMax { get; set; }
        public float C1H4 { get; set; }
        public float N2_H2 { get; set; }
        public float CO2 { get; set; }
        public float C2H6 { get; set; }
        public float C3H8 { get; set; }
        public float H2O { get; set; }
        public float H2S { get; set; }
        public float H2 { get; set; }
        public float CO { get; set; }
        public float O2 { get; set; }
        public float iC4H10 { get; set; }
        public float nC4H10 { get; set; }
        public float iC5H12 { get; set; }
        public float nC5H12 { get; set; }
        public float C6H14 { get; set; }
        public float C7H16 { get; set; }
        public float C8H18 { get; set; }
        public float C9H20 { get; set; }
        public float C10H22 { get; set; }
        public float He { get; set; }
        public float Ar { get; set; }
        /// <summary>Relative density.</summary>
        public float md { get; set; }
        public float Vyhrevnost { get; set; }
        public float VztazTeplota { get; set; }
        public float VztazTlak { get; set; }

        /// <summary>The fields in the order the stand-in stores them after the norm byte.</summary>
        internal float[] Hodnoty()
        {
            return new float[] { TempMin, TempMax, PresMin, PresMax, C1H4, N2_H2, CO2, C2H6, C3H8, H2O, H2S, H2, CO, O2, iC4H10, nC4H10, iC5H12, nC5H12, C6H14, C7H16, C8H18, C9H20, C10H22, He, Ar, md, Vyhrevnost, VztazTeplota, VztazTlak };
        }

        internal void NastavHodnoty(float[] h)
        {
            TempMin = h[0]; TempMax = h[1]; PresMin = h[2]; PresMax = h[3];
            C1H4 = h[4]; N2_H2 = h[5]; CO2 = h[6]; C2H6 = h[7]; C3H8 = h[8]; H2O = h[9]; H2S = h[10]; H2 = h[11]; CO = h[12]; O2 = h[13];
            iC4H10 = h[14]; nC4H10 = h[15]; iC5H12 = h[16]; nC5H12 = h[17]; C6H14 = h[18]; C7H16 = h[19]; C8H18 = h[20]; C9H20 = h[21]; C10H22 = h[22];
            He = h[23]; Ar = h[24]; md = h[25]; Vyhrevnost = h[26]; VztazTeplota = h[27]; VztazTlak = h[28];
        }
    }
}
