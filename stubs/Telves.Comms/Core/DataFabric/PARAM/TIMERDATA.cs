// Stand-in for the device-communication library Telves.Comms: PARAM.TIMERDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TIMERDATA : OBJEKTCISLODATA
        {
            public ADRESATYPCISLO AdresaBituCitani { get; set; } = new ADRESATYPCISLO();
            public ADRESATYPCISLO AdresaBituNastaveni { get; set; } = new ADRESATYPCISLO();
            public ADRESATYPCISLO AdresaVystupu { get; set; } = new ADRESATYPCISLO();
            public uint Preteceni { get; set; }
            public int timerControlCitani { get; set; }
            public bool timerControlMod { get; set; }
            public bool timerControlNahoruDolu { get; set; }
            public byte timerControlNulovani { get; set; }
            public bool timerControlStopSamospusteni { get; set; }
        }
    }
}
