// Stand-in for the device-communication library Telves.Comms: PARAM.ANALOGDATA, an object of the device tree.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ANALOGDATA : VELICINADIGITFLOATDATA
        {
            public bool Bit_VystupPovolen2 { get; set; }
            public double Offset { get; set; }
            public double MinMericiRozsah { get; set; }
            public double MaxMericiRozsah { get; set; }
            public bool Bit_PrumerBezNul { get; set; }
            public bool Bit_TlakABS { get; set; }
            /// <summary>The least number of decimals the quantity is shown with (its digits, or more when asked).</summary>
            public int MinPocetDesetiny(int desetiny = 0)
            {
                return Math.Max(desetiny, (int)Digit);
            }
            public int TypKanalu { get; set; }
            public OBJEKTCISLODATA VolaniOZP { get; set; }
        }
    }
}
