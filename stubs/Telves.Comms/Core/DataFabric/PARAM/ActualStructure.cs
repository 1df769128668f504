// Stand-in for the device-communication library Telves.Comms: PARAM.ActualStructure.

using System.Collections.Generic;
using System.Data;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ActualStructure
        {
            public Telves.Comms.Core.DataFabric.PARAM.ACTUAL_INFORMATION ActualInformation { get; set; }
            public static Telves.Comms.Core.DataFabric.PARAM.ActualStructure CreateActualStructureFromContentDT(Telves.Comms.Core.DataFabric.ContentDT p1, bool p2)
            {
                return Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(p1, p2);
            }
            public List<Telves.Comms.Core.DataFabric.PARAM.ActualNodeStructure> Nodes { get; set; }
            public DataTable TotDataTable() { return default; }
        }
    }
}
