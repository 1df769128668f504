// Stand-in for the device-communication library Telves.Comms: PARAM.ENKODERINFO, the encoder information of an encoder input module (NAMUR/SCR).

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ENKODERINFO
        {
            public List<string> InformaceEnkoderList { get; set; } = new List<string>();
            public bool IsEmpty()
            {
                return InformaceEnkoderList == null || InformaceEnkoderList.Count == 0;
            }
        }
    }
}
