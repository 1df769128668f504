// Stand-in for the device-communication library Telves.Comms: PARAM.PORADIZOBRAZENI.PORADIZOBRAZENINODE, one entry of the display order.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class PORADIZOBRAZENI
        {
            public class PORADIZOBRAZENINODE
            {
            }
        }
    }
}
