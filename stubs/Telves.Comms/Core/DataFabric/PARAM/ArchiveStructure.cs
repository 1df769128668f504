// Stand-in for the device-communication library Telves.Comms: PARAM.ArchiveStructure.

using System;
using System.Collections.Generic;
using System.Data;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ArchiveStructure
        {
            public Telves.Comms.Core.Enums.ARCHIVETYPE typArchive { get; set; }
            public TreeStructure treeStructure { get; set; }
            public static ArchiveStructure CreateArchiveStructureFromDT(Telves.Comms.Core.DataFabric.ContentDT p1, Telves.Comms.Core.Enums.ARCHIVETYPE p2, DateTime p3, DateTime? p4 = null, bool p5 = false, bool p6 = false, bool p7 = false)
            {
                return PARAM.CreateArchiveStructureFromDT(p1, p2, p3, p4, p5, p6, p7);
            }
            public static bool Je_OEM_Pakistan(Telves.Comms.Core.Enums.OEM_Version p1)
            {
                return PARAM.Je_OEM_Pakistan(p1);
            }
            public static DataTable SetDataTableFromArchiveStructure(ArchiveStructure p1)
            {
                return PARAM.SetDataTableFromArchiveStructure(p1);
            }
            public static DataTable SetDataTableFromArchiveStructure_SetupArchive_part(ArchiveStructure p1)
            {
                return PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(p1);
            }
            public List<ARCHIVECOLUMN> Columns { get; set; } = new List<ARCHIVECOLUMN>();
            public List<ARCHIVEROW> Rows { get; set; } = new List<ARCHIVEROW>();
        }
    }
}
