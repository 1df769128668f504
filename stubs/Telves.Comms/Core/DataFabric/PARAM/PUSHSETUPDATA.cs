// Stand-in for the device-communication library Telves.Comms: PARAM.PUSHSETUPDATA, one DLMS push setup of PARAM.DLMSSERVERDATA.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PUSHSETUPDATA
        {
            public bool Bit_CF51 { get; set; }
            public bool Bit_CF61 { get; set; }
            public bool Bit_CF62 { get; set; }
            public bool Bit_CF63 { get; set; }
            public bool Bit_CF64 { get; set; }
            public bool Bit_CF65 { get; set; }
            public byte numberOfRetries { get; set; }
            public ushort repetitionDelay { get; set; }
            public ushort startDelay { get; set; }
        }
    }
}
