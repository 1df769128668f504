// Stand-in for the device-communication library Telves.Comms: PARAM.StatusWord.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class StatusWord
        {
        }
    }
}
