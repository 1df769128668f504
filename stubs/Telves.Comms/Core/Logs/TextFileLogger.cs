// Stand-in for the device-communication library Telves.Comms: a communication log written line by line to a text file.

using System;
using System.IO;

namespace Telves.Comms.Core.Logs
{
    public class TextFileLogger : ILogger
    {
        private readonly string path;

        public TextFileLogger(string path)
        {
            this.path = path;
        }

        public void Log(string message)
        {
            lock (this)
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
        }
    }
}
