// Stand-in for the device-communication library Telves.Comms: PARAM.SMSCTRMAPADATA.PROFIL, one profile of an SMS control map (PARAM.SMSCTRMAPADATA.Profil) with its six SMS slots.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class SMSCTRMAPADATA : OBJEKTCISLODATA
        {
            public class PROFIL
            {
                public SMSCTRMAPADATA.SMSCTR[] Sms { get; set; } = new SMSCTRMAPADATA.SMSCTR[6];
            }
        }
    }
}
