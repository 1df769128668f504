// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU.TABKOEF, one coefficient row of a gas meter correction table.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class FLASHKOREKCEPLYNOMERU
        {
            public class TABKOEF
            {
                public double q { get; set; }
                public double k { get; set; }
            }
        }
    }
}
