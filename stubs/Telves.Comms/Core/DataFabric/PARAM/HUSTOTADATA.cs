// Stand-in for the device-communication library Telves.Comms: PARAM.HUSTOTADATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HUSTOTADATA : VELICINADATA
        {
            public bool AbsolutniHustota { get; set; }
        }
    }
}
