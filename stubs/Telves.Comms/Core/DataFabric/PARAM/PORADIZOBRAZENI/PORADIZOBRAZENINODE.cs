// Stand-in for the device-communication library Telves.Comms: PARAM.PORADIZOBRAZENI.PORADIZOBRAZENINODE, one entry of the display order.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class PORADIZOBRAZENI
        {
            public class PORADIZOBRAZENINODE
            {
                public int Cislo { get; set; }
                public string Oznaceni { get; set; }
                public byte Poradi { get; set; }
                public Telves.Comms.Core.Enums.TYP Typ { get; set; }
                public ushort TypCIslo { get; set; }
            }
        }
    }
}
