// Stand-in for the device-communication library Telves.Comms: PARAM.KOEFPREPDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class KOEFPREPDATA : VELICINADATA
        {
            public ADRESATYPCISLO AdresaDatTeploty { get; set; } = new ADRESATYPCISLO();
            public ADRESATYPCISLO AdresaDatTlaku { get; set; } = new ADRESATYPCISLO();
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
