// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMTEPLOTA_4W, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMTEPLOTA_4W : PARAM_EXT1
        {
            public PARAMTEPLOTA_4W()
            {
            }

            /// <summary>The PT100 4-wire table read from a file (its bytes), for the given table index and reference resistance.</summary>
            public PARAMTEPLOTA_4W(string soubor, byte index, double referencniOdpor)
            {
                Data = System.IO.File.Exists(soubor) ? System.IO.File.ReadAllBytes(soubor) : new byte[0];
                Index = index;
                ReferencniOdpor = referencniOdpor;
            }

            public byte[] Data { get; set; }
            public byte Index { get; set; }
            public double ReferencniOdpor { get; set; }
        }
    }
}
