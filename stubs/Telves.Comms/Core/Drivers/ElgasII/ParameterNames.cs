// Stand-in for the device-communication library Telves.Comms: ElgasII.ParameterNames, names of the command parameters.

namespace Telves.Comms.Core.Drivers
{
    public partial class ElgasII
    {
        public static class ParameterNames
        {
        }
    }
}
