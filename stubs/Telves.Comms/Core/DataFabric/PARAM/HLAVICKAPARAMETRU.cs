// Stand-in for the device-communication library Telves.Comms: PARAM.HLAVICKAPARAMETRU, the header of the parameter structure (PARAM.STRKTPARAMETRU.Hlavicka).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HLAVICKAPARAMETRU
        {
            public int InformaceProTelves { get; set; }
            public bool PoradiZobrazeniVelicinUzivatelske { get; set; }
            public bool VazbyNejsouAdresy { get; set; }
        }
    }
}
