// Stand-in for the device-communication library Telves.Comms: PARAM.OPERACEBINARCHIV, the binary archive layout of the parameter structure (PARAM.STRKTPARAMETRU.OperaceSBinarnimArchivem).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OPERACEBINARCHIV
        {
            public int DelkaByteChybVDat { get; set; }
            public int DelkaByteBinaruSetpointuVDat { get; set; }
        }
    }
}
