// Stand-in for the device-communication library Telves.Comms: a receiver that keeps what a driver exports for its target.

namespace Telves.Comms.Driver
{
    public class DefaultSender : ISender
    {
        public DefaultSender(object target)
        {
            Target = target;
        }

        public object Target { get; private set; }

        public object Data { get; private set; }

        public void Send(object data)
        {
            Data = data;
        }
    }
}
