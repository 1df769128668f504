// Stand-in for the device-communication library Telves.Comms: PARAM.SMSCTRMAPADATA.SMSCTR, one SMS counter entry.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class SMSCTRMAPADATA : OBJEKTCISLODATA
        {
            public class SMSCTR
            {
                public SMSCTRMAPADATA.SMSCTR[] Sms { get; set; }
                public int Frekvence { get; set; }
                public ushort ObjektID { get; set; }
                public byte TypSMS { get; set; }
            }
        }
    }
}
