// Stand-in for the device-communication library Telves.Comms: SCADA, a data holder of the device data files.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class SCADA
    {
        public List<SCADA_item> Items { get; set; } = new List<SCADA_item>();
    }
}
