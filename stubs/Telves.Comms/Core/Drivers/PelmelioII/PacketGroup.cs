// Stand-in for the device-communication library Telves.Comms: the enum PacketGroup (the packet groups of the PelmelioII protocol). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.Drivers
{
    public partial class PelmelioII
    {
        public enum PacketGroup
        {
            GprsRegistration = 1,
            IR_COMMUNICATION = 2,
        }
    }
}
