// Stand-in for the device-communication library Telves.Comms: the link under a channel. It reaches no real address: it leads to a plain stand-in device held in memory.

namespace Telves.Comms.Core.Communication
{
    public class CommunicationInterface
    {
        private static readonly System.Collections.Generic.Dictionary<string, MemoryDevice> devices = new System.Collections.Generic.Dictionary<string, MemoryDevice>();

        public CommunicationInterfaceType Type { get; protected set; }

        public string Address { get; private set; }

        public bool IsOpen { get; private set; }

        // The stand-in device this link leads to; one device per address, kept while the program runs.
        public MemoryDevice Device { get; protected set; }

        public CommunicationInterface(CommunicationInterfaceType type)
        {
            Type = type;
        }

        public virtual void Open(string address)
        {
            Address = address ?? string.Empty;
            if (Device == null)
            {
                lock (devices)
                {
                    MemoryDevice device;
                    if (!devices.TryGetValue(Type + ":" + Address, out device))
                    {
                        device = new MemoryDevice();
                        devices[Type + ":" + Address] = device;
                    }
                    Device = device;
                }
            }
            IsOpen = true;
        }

        public virtual void Close()
        {
            IsOpen = false;
        }
    }
}
