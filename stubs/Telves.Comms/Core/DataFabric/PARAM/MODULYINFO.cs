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
            public MODULYINFO()
            {
            }

            /// <summary>The module table as read from the device; the stand-in keeps the bytes in Data.</summary>
            public MODULYINFO(System.IO.MemoryStream stream)
            {
                Data = stream.ToArray();
            }

        }
    }
}
