// Stand-in for the device-communication library Telves.Comms: PARAM.VELICINABINDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VELICINABINDATA : VELICINAJEDNDESETINYDATA
        {
            public string TextProLog0 { get; set; }
            public string TextProLog1 { get; set; }
            public bool TextProLog0JeDefault { get; set; }
            public bool TextProLog1JeDefault { get; set; }
            public byte[] TextProLog0Raw => Surovy(TextProLog0);
            public byte[] TextProLog1Raw => Surovy(TextProLog1);
        }
    }
}
