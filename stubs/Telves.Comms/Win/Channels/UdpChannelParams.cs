// Stand-in for the device-communication library Telves.Comms: the settings of a UDP channel (an IP text beside the TCP settings).

using Telves.Comms.Win.Communication;

namespace Telves.Comms.Win.Channels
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
