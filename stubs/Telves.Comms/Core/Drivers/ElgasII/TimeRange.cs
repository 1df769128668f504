// Stand-in for the device-communication library Telves.Comms: ElgasII.TimeRange, a time range from/to.

namespace Telves.Comms.Core.Drivers
{
    public partial class ElgasII
    {
        public struct TimeRange
        {
            public Telves.Comms.Core.DataFabric.DATETIMEFabric casDo { get; set; }
            public Telves.Comms.Core.DataFabric.DATETIMEFabric casOd { get; set; }
        }
    }
}
