// Stand-in for the device-communication library Telves.Comms: PARAM.KLAVESNICE, the keyboard module of a device.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class KLAVESNICE
        {
            public ushort CRC { get; set; }
            public string FW { get; set; }
            public int Id { get; set; }
            public byte[] Data { get; set; }
        }
    }
}
