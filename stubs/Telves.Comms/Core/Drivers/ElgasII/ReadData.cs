// Stand-in for the device-communication library Telves.Comms: ElgasII.ReadData, the holder of the ELGAS II read-response types.

namespace Telves.Comms.Core.Drivers
{
    public static partial class ElgasII
    {
        public static partial class ReadData
        {
        }
    }
}
