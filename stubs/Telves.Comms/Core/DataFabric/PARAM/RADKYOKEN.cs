// Stand-in for the device-communication library Telves.Comms: PARAM.RADKYOKEN, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class RADKYOKEN
        {
            public uint AddSeconds(uint p1) { return default; }
            public Telves.Comms.Core.Enums.OKNO_AKCE Akce { get; set; }
            public bool DST { get; set; }
            public byte Duration_Day { get; set; }
            public byte Duration_Hour { get; set; }
            public byte Duration_Minute { get; set; }
            public byte Duration_Second { get; set; }
            public byte Monthly_Day { get; set; }
            public bool Enable { get; set; }
            public byte Hour { get; set; }
            public byte Minute { get; set; }
            public Telves.Comms.Core.Enums.OKNO_PERIOD Period { get; set; }
            public byte Second { get; set; }
            public byte field { get; set; }
        }
    }
}
