// Stand-in for the device-communication library Telves.Comms: PARAM.ACTUAL_INFORMATION.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ACTUAL_INFORMATION : EntityFabric
        {
            public StatusWord OkamzityStatus { get; set; }
            public List<string> errorDevices { get; set; } = new List<string>();
            public List<string> nocommunicateDevices { get; set; } = new List<string>();
            public ushort CRCParametru { get; set; }
            public DATETIMEFabric Cas { get; set; }
        }
    }
}
