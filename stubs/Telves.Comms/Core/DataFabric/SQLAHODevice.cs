// Stand-in for the device-communication library Telves.Comms: SQLAHODevice, one device read by SQLAHOConnector (its settings and data file).

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class SQLAHODevice
    {
        public Dictionary<string, object> nastaveni { get; set; } = new Dictionary<string, object>();
        public ContentDT contentDT { get; set; }
        public PARAM.SYSTEMDATAKONST constParam { get; set; }
    }
}
