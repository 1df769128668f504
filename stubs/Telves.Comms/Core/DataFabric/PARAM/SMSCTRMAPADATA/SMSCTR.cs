// Stand-in for the device-communication library Telves.Comms: PARAM.SMSCTRMAPADATA.SMSCTR, one SMS slot of a profile (PARAM.SMSCTRMAPADATA.PROFIL.Sms), a value the editors fill in place in a new slot array.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class SMSCTRMAPADATA : OBJEKTCISLODATA
        {
            public struct SMSCTR
            {
                public int Frekvence { get; set; }
                public ushort ObjektID { get; set; }
                public byte TypSMS { get; set; }
            }
        }
    }
}
