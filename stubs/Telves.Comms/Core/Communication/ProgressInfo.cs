// Stand-in for the device-communication library Telves.Comms: the progress of a running operation (step of steps, action, detail).

namespace Telves.Comms.Core.Communication
{
    public class ProgressInfo
    {
        public uint ActualStep { get; set; }

        public uint TotalSteps { get; set; }

        public string Action { get; set; }

        public string Detail { get; set; }
    }
}
