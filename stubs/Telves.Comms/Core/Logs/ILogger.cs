// Stand-in for the device-communication library Telves.Comms: a sink for the communication log.

namespace Telves.Comms.Core.Logs
{
    public interface ILogger
    {
        void Log(string message);
    }
}
