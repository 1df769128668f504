// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMETERSPROPERTY.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMETERSPROPERTY
        {
        }
    }
}
