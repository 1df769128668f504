// Stand-in for the device-communication library Telves.Comms: SYNCHRONIZACECASU, the argument of a time synchronisation / debug request (its flags).

namespace Telves.Comms.Core.DataFabric
{
    public class SYNCHRONIZACECASU
    {
        public int flags { get; set; }
    }
}
