// Stand-in for the device-communication library Telves.Comms: the settings of a UDP channel (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using Telves.Comms.Driver.Communication;

namespace Telves.Comms.Driver.Channels
{
    public class UdpChannelParams : TcpChannelParams
    {
        public string IP { get; set; }

        public UdpChannelParams()
        {
        }

        public UdpChannelParams(ISocket socket)
            : base(socket)
        {
        }
    }
}
