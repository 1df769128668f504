// Stand-in for the device-communication library Telves.Comms: PARAM.FTPKLIENTDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FTPKLIENTDATA : OBJEKTCISLODATA
        {
            public bool Bit_CasVeJmene { get; set; }
            public bool Bit_FakturacniArchiv { get; set; }
            public bool Bit_MesicniArchiv { get; set; }
            public string Cesta { get; set; }
            public byte FormatStruktury { get; set; }
            public string NazevSouboru { get; set; }
            public double VyberHodnot { get; set; }
            public byte[] CestaRaw => Surovy(Cesta);
            public byte[] NazevSouboruRaw => Surovy(NazevSouboru);
        }
    }
}
