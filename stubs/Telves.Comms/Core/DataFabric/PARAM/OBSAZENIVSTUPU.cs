// Stand-in for the device-communication library Telves.Comms: PARAM.OBSAZENIVSTUPU, the use of the device inputs (PARAM.TreeStructure.Obsazeni).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OBSAZENIVSTUPU
        {
            public int[] VstupuCITAC { get; set; }
            public int[] VstupuPRUTOK { get; set; }
        }
    }
}
