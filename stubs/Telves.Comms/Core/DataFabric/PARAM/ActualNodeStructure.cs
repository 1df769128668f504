// Stand-in for the device-communication library Telves.Comms: PARAM.ActualNodeStructure.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ActualNodeStructure
        {
            public string Name { get; set; }
            public string ValueString { get; set; }
            public string ValueStringSUM { get; set; }
        }
    }
}
