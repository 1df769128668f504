// Stand-in for the device-communication library Telves.Comms: PARAM.ListNodeStructure.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ListNodeStructure
        {
            public object Tag { get; set; }
            public string Text { get; set; }
        }
    }
}
