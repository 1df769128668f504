// Stand-in for the device-communication library Telves.Comms: Password_ID, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class Password_ID
    {
        public ushort ID { get; set; }
        public string Password { get; set; }
    }
}
