// Stand-in for the device-communication library Telves.Comms: PARAM.ActualValueSetup, the setup of editing an actual value.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public static partial class ActualValueSetup
        {
            public static int TypeEditActualValue(Telves.Comms.Core.DataFabric.PARAM.ActualNodeStructure p1, Telves.Comms.Core.DataFabric.PARAM.ActualValueSetup.TYPEVALUE p2)
            {
                return Telves.Comms.Core.DataFabric.PARAM.TypeEditActualValue(p1, p2);
            }
        }
    }
}
