// Stand-in for the device-communication library Telves.Comms: PARAM.QUICKBUTTONMAPADATA.QUICKBUTTONPRVEKMAPY, one item of a quick-button map.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class QUICKBUTTONMAPADATA : OBJEKTCISLODATA
        {
            public class QUICKBUTTONPRVEKMAPY : PRVEKMAPY
            {
            }
        }
    }
}
