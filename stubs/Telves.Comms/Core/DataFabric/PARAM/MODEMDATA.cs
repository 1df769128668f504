// Stand-in for the device-communication library Telves.Comms: PARAM.MODEMDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MODEMDATA : OBJEKTCISLODATA
        {
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaVstBituOvlModemu { get; set; }
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaVystBituOvlModemu { get; set; }
            public bool Bit_VypinatModem { get; set; }
            public string CislaSMS { get; set; }
            public string Heslo { get; set; }
            public string IPAdresaAlarm { get; set; }
            public string ModemInicializace { get; set; }
            public string ModemVytoceni { get; set; }
            public string PIN { get; set; }
            public double SWPortAlarm { get; set; }
            public string SpecialInicializace { get; set; }
            public int TypModemu { get; set; }
            public string UzivatelskeJmeno { get; set; }
        }
    }
}
