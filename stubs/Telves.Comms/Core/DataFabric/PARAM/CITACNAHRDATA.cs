// Stand-in for the device-communication library Telves.Comms: PARAM.CITACNAHRDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class CITACNAHRDATA : VELICINADATA
        {
            public byte ModCitacNahr { get; set; }
        }
    }
}
