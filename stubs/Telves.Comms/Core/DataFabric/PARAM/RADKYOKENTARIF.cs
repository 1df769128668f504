// Stand-in for the device-communication library Telves.Comms: PARAM.RADKYOKENTARIF, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class RADKYOKENTARIF
        {
            public byte hodnota { get; set; }
            public bool Enable { get; set; }
            public byte Hour { get; set; }
            public byte Minute { get; set; }
            public Telves.Comms.Core.Enums.OKNO_PERIOD Period { get; set; }
            public byte Second { get; set; }
            public byte field { get; set; }
        }
    }
}
