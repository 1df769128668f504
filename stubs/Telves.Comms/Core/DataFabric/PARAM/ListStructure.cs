// Stand-in for the device-communication library Telves.Comms: PARAM.ListStructure.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ListStructure
        {
            public List<ListNodeStructure> Items { get; set; } = new List<ListNodeStructure>();
        }
    }
}
