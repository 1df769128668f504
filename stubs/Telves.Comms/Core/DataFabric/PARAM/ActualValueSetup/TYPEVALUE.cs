// Stand-in for the device-communication library Telves.Comms: the enum TYPEVALUE (kinds of editing an actual value). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public static partial class ActualValueSetup
        {
            public enum TYPEVALUE
            {
                VALUE = 1,
                EEEV = 2,
                NORMALI = 3,
                ProVykresleniVProgramu = 4,
                BAIT_DPM_LOGICYESNO_PRIDEJHODN = 5,
                Direct = 6,
                FORMAT_VALUE = 7,
                jakoValue = 8,
            }
        }
    }
}
