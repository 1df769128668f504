// Stand-in for the device-communication library Telves.Comms: PARAM.KOEFPREPDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class KOEFPREPDATA : VELICINADATA
        {
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaDatTeploty { get; set; }
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaDatTlaku { get; set; }
            public bool ModVypoctuKompres { get; set; }
            public bool ModVypoctuTeploty { get; set; }
            public bool ModVypoctuTlaku { get; set; }
            public double NahradniKompresibilita { get; set; }
            public double NahradniTeplota { get; set; }
            public double NahradniTlak { get; set; }
            public bool ModPouzitiBarRef { get; set; }
            public int ZpusobVypoctu { get; set; }
        }
    }
}
