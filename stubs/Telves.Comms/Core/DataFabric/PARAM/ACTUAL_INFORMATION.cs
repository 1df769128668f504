// Stand-in for the device-communication library Telves.Comms: PARAM.ACTUAL_INFORMATION.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ACTUAL_INFORMATION : EntityFabric
        {
            public Telves.Comms.Core.DataFabric.PARAM.StatusWord OkamzityStatus { get; set; }
            public List<string> errorDevices { get; set; }
            public List<string> nocommunicateDevices { get; set; }
            public ushort CRCParametru { get; set; }
            public DATETIMEFabric Cas { get; set; }
        }
    }
}
