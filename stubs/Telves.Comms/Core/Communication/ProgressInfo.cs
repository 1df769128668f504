// Stand-in for the device-communication library Telves.Comms: the progress of a running operation (step of steps, action, detail).

namespace Telves.Comms.Core.Communication
{
    public class ProgressInfo
    {
        public int ActualStep { get; set; }

        public int TotalSteps { get; set; }

        public string Action { get; set; }

        public string Detail { get; set; }
    }
}
