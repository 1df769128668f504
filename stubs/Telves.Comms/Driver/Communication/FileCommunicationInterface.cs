// Stand-in for the device-communication library Telves.Comms: a link that replays a communication file (the same library under its Telves.Comms.Driver namespaces; it hands on to the Telves.Comms.Win type).

using System.Collections.Generic;
using System.IO;

namespace Telves.Comms.Driver.Communication
{
    public class FileCommunicationInterface : Win.Communication.FileCommunicationInterface
    {
        private List<LogPacketInterface> packets;

        public FileCommunicationInterface(string fileName)
            : base(null, null)
        {
            Connect(fileName);
        }

        public FileCommunicationInterface(object protocol, Stream stream)
            : base(protocol, stream)
        {
        }

        public new List<LogPacketInterface> packet
        {
            get { return packets ?? (packets = new List<LogPacketInterface>()); }
        }

        protected override void ClearPackets()
        {
            base.ClearPackets();
            packet.Clear();
        }

        protected override void AddPacket(string key, string title, byte[] data)
        {
            base.AddPacket(key, title, data);
            packet.Add(new LogPacketInterface { Key = key, Title = title, data = data });
        }
    }
}
