// Stand-in for the device-communication library Telves.Comms: PARAM.VOLANIPRVEKMAPY, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VOLANIPRVEKMAPY : PRVEKMAPY
        {
            public KANALMODEM Bit_Modem { get; set; }
            public byte TypPrvku { get; set; }
        }
    }
}
