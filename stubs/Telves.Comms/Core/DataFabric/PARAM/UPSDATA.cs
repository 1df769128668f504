// Stand-in for the device-communication library Telves.Comms: PARAM.UPSDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class UPSDATA : OBJEKTCISLODATA
        {
            public Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA Add(Telves.Comms.Core.Enums.TYP p1, byte p2) { return default; }
        }
    }
}
