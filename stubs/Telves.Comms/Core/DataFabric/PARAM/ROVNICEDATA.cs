// Stand-in for the device-communication library Telves.Comms: PARAM.ROVNICEDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ROVNICEDATA : VELICINADATA
        {
            public string MatVyraz { get; set; }
        }
    }
}
