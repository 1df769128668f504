// Stand-in for the device-communication library Telves.Comms: PARAM.TABULKAJEDNOTEK, a table of one number per unit, indexed by the unit or by its number (Constants.DigitJednotek/OffsetJednotek, PARAM.KONST).

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TABULKAJEDNOTEK
        {
            private readonly Dictionary<int, double> hodnoty = new Dictionary<int, double>();
            private readonly double vychozi;

            /// <summary>A table that gives the default value for every unit until one is set.</summary>
            public TABULKAJEDNOTEK(double vychozi)
            {
                this.vychozi = vychozi;
            }

            public double this[int jednotka]
            {
                get { return hodnoty.TryGetValue(jednotka, out double v) ? v : vychozi; }
                set { hodnoty[jednotka] = value; }
            }

            public double this[Telves.Comms.Core.Enums.UNIT jednotka]
            {
                get { return this[(int)jednotka]; }
                set { this[(int)jednotka] = value; }
            }
        }
    }
}
