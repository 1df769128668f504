// Stand-in for the device-communication library Telves.Comms: PARAM.ANALOGEEPROMTLAK, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ANALOGEEPROMTLAK
        {
            public byte[] Data { get; set; }
        }
    }
}
