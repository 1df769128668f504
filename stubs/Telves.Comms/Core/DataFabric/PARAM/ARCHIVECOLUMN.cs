// Stand-in for the device-communication library Telves.Comms: PARAM.ARCHIVECOLUMN, one column of an archive (PARAM.ArchiveStructure.Columns).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ARCHIVECOLUMN
        {
            public string ColumnName { get; set; }
            public VELICINABINDATA Tag { get; set; }
        }
    }
}
