// Stand-in for the device-communication library Telves.Comms: PARAM.VOLANIMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VOLANIMAPADATA : OBJEKTCISLODATA
        {
            public new List<VOLANIPRVEKMAPY> MapaHodnot { get; set; } = new List<VOLANIPRVEKMAPY>();
            public override int PocetPrvkuMapy => MapaHodnot.Count;
        }
    }
}
