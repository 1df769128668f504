// Stand-in for the device-communication library Telves.Comms: PARAM.TEPLOTA_4WDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TEPLOTA_4WDATA : VELICINADATA
        {
            public uint VyrobniCisloPT1 { get; set; }
            public uint VyrobniCisloPT2 { get; set; }
        }
    }
}
