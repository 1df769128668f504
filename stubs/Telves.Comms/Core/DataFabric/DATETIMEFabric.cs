// Stand-in for the device-communication library Telves.Comms: DATETIMEFabric, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class DATETIMEFabric
    {
        public bool isActiveDST { get; set; }
    }
}
