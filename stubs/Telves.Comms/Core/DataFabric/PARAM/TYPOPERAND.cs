// Stand-in for the device-communication library Telves.Comms: PARAM.TYPOPERAND, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TYPOPERAND
        {
            public int Index { get; set; }
            public Telves.Comms.Core.Enums.TYPOPER Oper { get; set; }
            public Telves.Comms.Core.Enums.TYPVAL Val { get; set; }
        }
    }
}
