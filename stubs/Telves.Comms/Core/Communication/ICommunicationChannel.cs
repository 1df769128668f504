// Stand-in for the device-communication library Telves.Comms: a channel (serial, TCP, file) that carries the talk with a device.

namespace Telves.Comms.Core.Communication
{
    public interface ICommunicationChannel : System.IDisposable
    {
        CommunicationInterface CommunicationInterface { get; }

        bool Connected { get; }

        void Connect(string address = null);

        void Disconnect();
    }
}
