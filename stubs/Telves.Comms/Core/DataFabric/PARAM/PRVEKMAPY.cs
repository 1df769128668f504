// Stand-in for the device-communication library Telves.Comms: PARAM.PRVEKMAPY, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PRVEKMAPY : OBJEKTCISLODATA
        {
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaDat { get; set; }
            public byte Bit_Mod { get; set; }
            public int Bit_TypPrvku { get; set; }
            public byte Bit_Velicina { get; set; }
            public int Digit { get; set; }
            public string HodnotaKonstanty { get; set; }
            public int IdParametruVeliciny { get; set; }
            public int Ofset { get; set; }
            public int eBit_Mod { get; set; }
        }
    }
}
