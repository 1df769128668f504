// Stand-in for the device-communication library Telves.Comms: PARAM.T_moduleInfo_ID.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class T_moduleInfo_ID
        {
            public string moduleName { get; set; }
            public uint serialNo { get; set; }
            public string customersMod { get; set; }
            public string PCBver { get; set; }
            public string moduleID { get; set; }
        }
    }
}
