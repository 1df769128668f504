// Stand-in for the device-communication library Telves.Comms: a link that replays a communication file. The stand-in device it leads to is loaded with the file it is given; the file is read in the stand-in's own plain format, one packet a line ("key,title,hex bytes"), and each step is reported.

using System;
using System.Collections.Generic;
using System.IO;
using Telves.Comms.Core.Communication;

namespace Telves.Comms.Win.Communication
{
    public class FileCommunicationInterface : CommunicationInterface
    {
        public FileCommunicationInterface(string fileName)
            : this(null, null)
        {
            Connect(fileName);
        }

        public FileCommunicationInterface(object protocol, Stream stream)
            : base(CommunicationInterfaceType.File)
        {
            Protocol = protocol;
            Device = new MemoryDevice();
            packet = new List<LogPacketInterface>();
            if (stream != null)
                Load(stream);
        }

        public object Protocol { get; private set; }

        public string FileName { get; private set; }

        public List<LogPacketInterface> packet { get; private set; }

        // The step of the replay: how many packets are passed.
        public int Step { get; set; }

        public event Action<object, int> OnStepUserRequest;

        // Reads the file it is given and stands at its start.
        public void Connect(string fileName)
        {
            FileName = fileName;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                using (FileStream stream = File.OpenRead(fileName))
                    Load(stream);
            }
            Open(fileName);
        }

        // Moves the replay on by one packet and tells the listeners.
        public void NextStep()
        {
            Step++;
            Action<object, int> handler = OnStepUserRequest;
            if (handler != null)
                handler(this, Step);
        }

        protected virtual void ClearPackets()
        {
            packet.Clear();
        }

        protected virtual void AddPacket(string key, string title, byte[] data)
        {
            packet.Add(new LogPacketInterface { Key = key, Title = title, data = data });
        }

        private void Load(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            Device.Content = copy.ToArray();
            ClearPackets();
            Step = 0;
            using (StreamReader reader = new StreamReader(new MemoryStream(Device.Content)))
            {
                string line;
                int number = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    number++;
                    string[] fields = line.Split(new[] { ',' }, 3);
                    byte[] bytes;
                    if (fields.Length == 3 && TryParseHex(fields[2].Trim(), out bytes))
                        AddPacket(fields[0], fields[1], bytes);
                    else
                        AddPacket(number.ToString(), "packet", System.Text.Encoding.UTF8.GetBytes(line));
                }
            }
        }

        private static bool TryParseHex(string text, out byte[] bytes)
        {
            bytes = null;
            if (text.Length % 2 != 0)
                return false;
            try
            {
                bytes = Convert.FromHexString(text);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
