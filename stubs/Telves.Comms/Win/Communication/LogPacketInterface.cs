// Stand-in for the device-communication library Telves.Comms: one packet of a communication log file: key, title and the packet bytes.

using System;

namespace Telves.Comms.Win.Communication
{
    public class LogPacketInterface
    {
        public string Key { get; set; }

        public string Title { get; set; }

        public byte[] data { get; set; }

        public override string ToString()
        {
            return Key + "," + Title + "," + BitConverter.ToString(data ?? new byte[0]).Replace("-", string.Empty);
        }
    }
}
