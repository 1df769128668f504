// Stand-in for the device-communication library Telves.Comms: PARAM.VLASTNOSTIZARIZENI. The stand-in's hardware has modem
// measurement inputs, five numbers of their own (250-254) that no other input of the hardware (0) uses, away from the inputs the
// editors' channel adds take first (0 up): the modem adds put each quantity on its input and find it there again (not five
// quantities on input 0; -1 would mean "no such input").

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VLASTNOSTIZARIZENI
        {
            public int KapacitaBaterie { get; set; }
            public int KapacitaBaterieModemu { get; set; } = 252;
            public int BarTlak { get; set; }
            public int ExterniNapajeni { get; set; }
            public int ExterniNapajeniModemu { get; set; } = 254;
            public int GsmSilaSignalu { get; set; } = 250;
            public int InterniTeplota { get; set; }
            public int NapajeniModemu { get; set; } = 253;
            public int NapajeniModemuVyst { get; set; }
            public int NapetiBaterie { get; set; }
            public int NapetiBaterieModemu { get; set; } = 251;
            public int OtevreniVika { get; set; }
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
