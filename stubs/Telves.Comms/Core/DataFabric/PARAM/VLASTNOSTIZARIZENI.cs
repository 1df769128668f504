// Stand-in for the device-communication library Telves.Comms: PARAM.VLASTNOSTIZARIZENI.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VLASTNOSTIZARIZENI
        {
            public int KapacitaBaterie { get; set; }
            public int KapacitaBaterieModemu { get; set; }
            public double BarTlak { get; set; }
            public double ExterniNapajeni { get; set; }
            public int ExterniNapajeniModemu { get; set; }
            public int GsmSilaSignalu { get; set; }
            public double InterniTeplota { get; set; }
            public int NapajeniModemu { get; set; }
            public double NapajeniModemuVyst { get; set; }
            public double NapetiBaterie { get; set; }
            public int NapetiBaterieModemu { get; set; }
            public double OtevreniVika { get; set; }
            public int PocetAnalVstup { get; set; }
            public int PocetAnalVystup { get; set; }
            public int PocetBinVstup { get; set; }
            public int PocetBinVystup { get; set; }
            public int PocetEnkoder { get; set; }
            public int PocetImpSmer { get; set; }
            public int PocetImpVstup { get; set; }
            public int PocetImpVystup { get; set; }
            public int PocetPrut { get; set; }
            public int PocetVstupuNamurVF { get; set; }
            public int PocetVstupuWiegandVF { get; set; }
            public int HlavicePrilozena { get; set; }
            public int Teplota { get; set; }
            public int Teplota2 { get; set; }
            public int Tlak { get; set; }
            public int Tlak2 { get; set; }
        }
    }
}
