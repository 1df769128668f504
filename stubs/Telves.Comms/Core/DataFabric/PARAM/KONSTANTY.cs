// Stand-in for the device-communication library Telves.Comms: PARAM.KONSTANTY, the constant tables reached through PARAM.KONST (the same as Constants).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class KONSTANTY
        {
            public string[] TXTPoleSStatusEDT { get; set; }
            public string[] TXTPoleSStatusEncoderHF { get; set; }
            public string[] TXTPoleSStatusPT4W { get; set; }
            public ulong t_MASKA1_METROLOG_ELCOR3 { get; set; }
            public ulong t_MASKA_METROLOG_ELCOR3 { get; set; }
        }
    }
}
