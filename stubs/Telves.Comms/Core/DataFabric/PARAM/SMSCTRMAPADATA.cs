// Stand-in for the device-communication library Telves.Comms: PARAM.SMSCTRMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class SMSCTRMAPADATA : OBJEKTCISLODATA
        {
            public byte PocetObjektu { get; set; }
            public int PocetProfilu { get; set; }
            /// <summary>The objects of the tabular frame, one slot for each code 1-79 the editors' objects tab writes.</summary>
            public TABLEFRAMEOBJECT[] TableFrameObject { get; set; } = new TABLEFRAMEOBJECT[79];
            /// <summary>The map's five profiles (the editors' profile tabs 0-4), each with its six SMS slots.</summary>
            public List<SMSCTRMAPADATA.PROFIL> Profil { get; set; } = new List<SMSCTRMAPADATA.PROFIL> { new PROFIL(), new PROFIL(), new PROFIL(), new PROFIL(), new PROFIL() };
        }
    }
}
