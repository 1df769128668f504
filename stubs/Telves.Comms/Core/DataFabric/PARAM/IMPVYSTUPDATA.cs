// Stand-in for the device-communication library Telves.Comms: PARAM.IMPVYSTUPDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class IMPVYSTUPDATA : CITACDIGITYDATA
        {
            public double Bit_AktivniUroven { get; set; }
            public bool Bit_KratkyPuls { get; set; }
            public int CasRozepnuti { get; set; }
            public int CasSepnuti { get; set; }
        }
    }
}
