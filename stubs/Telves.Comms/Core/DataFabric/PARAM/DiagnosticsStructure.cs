// Stand-in for the device-communication library Telves.Comms: PARAM.DiagnosticsStructure.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DiagnosticsStructure
        {
            public string TimeClearingString { get; set; }
            public List<DIAGNOSTICSITEM> Diagnostics { get; set; } = new List<DIAGNOSTICSITEM>();
            public DiagnosticsStructure()
            {
                Diagnostics = new List<DIAGNOSTICSITEM>();
            }

            /// <summary>The diagnostics of a data file: one item per diagnostic object of its tree.</summary>
            public DiagnosticsStructure(Telves.Comms.Core.DataFabric.ContentDT contentDT) : this()
            {
                if (contentDT?.treeStructure == null) return;
                foreach (OBJEKTCISLODATA o in contentDT.treeStructure.ListOfVeliciny(x => x is DIAGNOSTIKADATA)) Diagnostics.Add(new DIAGNOSTICSITEM { Name = o.Nazev });
            }
        }
    }
}
