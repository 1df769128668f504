// Stand-in for the device-communication library Telves.Comms: PARAM.ArchiveStructure.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ArchiveStructure
        {
            public Telves.Comms.Core.Enums.ARCHIVETYPE typArchive { get; set; }
            public TreeStructure treeStructure { get; set; }
        }
    }
}
