// Stand-in for the device-communication library Telves.Comms: PARAM.SMSCTRMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class SMSCTRMAPADATA : OBJEKTCISLODATA
        {
            public int PocetObjektu { get; set; }
            public int PocetProfilu { get; set; }
            public TABLEFRAMEOBJECT[] TableFrameObject { get; set; }
            public List<SMSCTRMAPADATA.SMSCTR> Profil { get; set; } = new List<SMSCTRMAPADATA.SMSCTR>();
        }
    }
}
