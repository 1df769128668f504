// Stand-in for the device-communication library Telves.Comms: PARAM.MODULYINFO, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MODULYINFO : OBJEKTCISLODATA
        {
            public List<T_moduleInfo> Moduly { get; set; } = new List<T_moduleInfo>();
            public bool JePWR2 { get; set; }
        }
    }
}
