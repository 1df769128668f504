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
            /// <summary>The module configuration as text: one "line/address" entry per module.</summary>
            public string ToString(Telves.Comms.Core.Enums.TYP typ)
            {
                List<string> text = new List<string>();
                foreach (T_moduleInfo m in Moduly) text.Add(m.LinkaStr(JePWR2, typ) + "/" + m.AddressStr());
                return string.Join(", ", text);
            }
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
