// Stand-in for the device-communication library Telves.Comms: PARAM.DiagnosticsStructure.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DiagnosticsStructure
        {
        }
    }
}
