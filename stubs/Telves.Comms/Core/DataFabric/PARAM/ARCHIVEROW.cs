// Stand-in for the device-communication library Telves.Comms: PARAM.ARCHIVEROW, one row of an archive (PARAM.ArchiveStructure.Rows).

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ARCHIVEROW
        {
            public List<object> Values { get; set; } = new List<object>();
        }
    }
}
