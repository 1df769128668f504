// Stand-in for the device-communication library Telves.Comms: the plain device held in memory that answers the commands the drivers send: a read returns what it holds, a write changes it, a command it never held is refused with a NACK.

using System.Collections.Generic;
using Telves.Comms.Core.Drivers;

namespace Telves.Comms.Core.Communication
{
    public class MemoryDevice
    {
        private readonly Dictionary<string, object> held = new Dictionary<string, object>();

        // Raw bytes the device was loaded with (a file channel loads the file it is given).
        public byte[] Content { get; set; }

        public bool Holds(object command, object subCommand)
        {
            lock (held)
                return held.ContainsKey(Key(command, subCommand)) || held.ContainsKey(Key(command, null));
        }

        public void Write(object command, object subCommand, object value)
        {
            lock (held)
                held[Key(command, subCommand)] = value;
        }

        public structReadData Answer(object command, object subCommand, object parameters)
        {
            structReadData result = new structReadData();
            object[] array = parameters as object[];
            bool write = parameters != null && (array == null || array.Length > 0);
            lock (held)
            {
                object value;
                if (write)
                {
                    held[Key(command, subCommand)] = parameters;
                    result.dataObject = parameters;
                }
                else if (held.TryGetValue(Key(command, subCommand), out value) || held.TryGetValue(Key(command, null), out value))
                    result.dataObject = value;
                else if (Content != null)
                    result.memoryStream = new System.IO.MemoryStream(Content, false);
                else
                    result.error = new NackException(Enums.TYPEERRORCOMMUNICATION.NACK, string.Format("Command {0}/{1} is not known to the device", command, subCommand));
            }
            return result;
        }

        private static string Key(object command, object subCommand)
        {
            return command + "/" + subCommand;
        }
    }
}
