// Stand-in for the device-communication library Telves.Comms: PARAM.ActualStructure.

using System.Collections.Generic;
using System.Data;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ActualStructure
        {
            public ACTUAL_INFORMATION ActualInformation { get; set; }
            public static ActualStructure CreateActualStructureFromContentDT(Telves.Comms.Core.DataFabric.ContentDT p1, bool p2)
            {
                return PARAM.CreateActualStructureFromContentDT(p1, p2);
            }
            public List<ActualNodeStructure> Nodes { get; set; } = new List<ActualNodeStructure>();
            /// <summary>The actual values as a table (Name, Mark, Value, Unit).</summary>
            public DataTable TotDataTable()
            {
                DataTable table = new DataTable();
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Mark", typeof(string));
                table.Columns.Add("Value", typeof(string));
                table.Columns.Add("Unit", typeof(string));
                if (Nodes != null) foreach (ActualNodeStructure n in Nodes) table.Rows.Add(n.Name, n.Mark, n.ValueString, n.Unit);
                return table;
            }
        }
    }
}
