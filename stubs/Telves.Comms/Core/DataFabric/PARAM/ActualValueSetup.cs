// Stand-in for the device-communication library Telves.Comms: PARAM.ActualValueSetup, the setup of editing an actual value.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public static partial class ActualValueSetup
        {
            public static int TypeEditActualValue(ActualNodeStructure p1, ActualValueSetup.TYPEVALUE p2)
            {
                return PARAM.TypeEditActualValue(p1, p2);
            }
        }
    }
}
