// Stand-in for the device-communication library Telves.Comms: PARAM.DLMSSERVERDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DLMSSERVERDATA : OBJEKTCISLODATA
        {
            public double IM_assocEnabled { get; set; }
            public bool nonDLMS_deviation { get; set; }
            public ushort orphanedThreshold { get; set; }
            public IMASSOCLOCKSETUP IM_assocLockSetup { get; set; }
            public FRAMECOUNTERTHRESHOLDS frameCounterThresholds { get; set; }
            public PUSHSETUPDATA[] pushSetupData { get; set; }
        }
    }
}
