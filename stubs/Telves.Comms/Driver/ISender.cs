// Stand-in for the device-communication library Telves.Comms: a receiver of what a driver exports.

namespace Telves.Comms.Driver
{
    public interface ISender
    {
        void Send(object data);
    }
}
