// Stand-in for the device-communication library Telves.Comms: PARAM.TIMERDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TIMERDATA : OBJEKTCISLODATA
        {
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaBituCitani { get; set; }
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaBituNastaveni { get; set; }
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaVystupu { get; set; }
            public uint Preteceni { get; set; }
            public int timerControlCitani { get; set; }
            public bool timerControlMod { get; set; }
            public bool timerControlNahoruDolu { get; set; }
            public byte timerControlNulovani { get; set; }
            public bool timerControlStopSamospusteni { get; set; }
        }
    }
}
