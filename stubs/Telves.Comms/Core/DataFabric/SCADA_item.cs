// Stand-in for the device-communication library Telves.Comms: SCADA_item, one SCADA export item.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class SCADA_item
    {
        public Dictionary<string, object> ToDictionary() { return default; }
    }
}
