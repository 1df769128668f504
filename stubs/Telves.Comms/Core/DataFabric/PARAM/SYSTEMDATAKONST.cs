// Stand-in for the device-communication library Telves.Comms: PARAM.SYSTEMDATAKONST, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SYSTEMDATAKONST : OBJEKTCISLODATA
        {
            public bool PrepinacMetrologicky { get; set; }
            public List<Telves.Comms.Core.Enums.PROTOCOLS> SupportedProtocols { get; set; }
            public bool UmiNBIoT { get; set; }
            public string VerzeAppFW { get; set; }
            public string VerzeLoaderFW { get; set; }
            public string VerzeMetrFW_E3 { get; set; }
            public Telves.Comms.Core.Enums.OEM_Version oem { get; set; }
            public uint CRCPARAMETRU { get; set; }
            public uint CRC_KonfiguraceModulu { get; set; }
            public uint VyrobniCisloPristroje { get; set; }
            public string VyrobniCisloPristrojeText { get; set; }
        }
    }
}
