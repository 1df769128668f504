// Stand-in for the device-communication library Telves.Comms: PARAM.IMASSOCLOCKSETUP, the DLMS association lock setup of PARAM.DLMSSERVERDATA.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class IMASSOCLOCKSETUP
        {
            public byte permission { get; set; }
            public uint preset_duration_s { get; set; }
            public Telves.Comms.Core.DataFabric.DATETIMEFabric scheduled_time { get; set; }
            public int scheduled_timeRaw { get; set; }
        }
    }
}
