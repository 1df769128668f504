// Stand-in for the device-communication library Telves.Comms: PARAM.STRKTPARAMETRU, the parameter structure header of a tree (PARAM.TreeStructure.StrktParametru).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class STRKTPARAMETRU
        {
            public PORADIZOBRAZENI PoradiZobrazeni { get; set; }
            public ushort CRC { get; set; }
            public HLAVICKAPARAMETRU Hlavicka { get; set; }
            public OPERACEBINARCHIV OperaceSBinarnimArchivem { get; set; }
        }
    }
}
