// Stand-in for the device-communication library Telves.Comms: PARAM.FRAMECOUNTERTHRESHOLDS, the DLMS frame counter thresholds of PARAM.DLMSSERVERDATA.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FRAMECOUNTERTHRESHOLDS
        {
            public uint high_threshold { get; set; }
            public byte low_threshold { get; set; }
        }
    }
}
