// Stand-in for the device-communication library Telves.Comms: PARAM.DAESUNGKLIENTDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DAESUNGKLIENTDATA : OBJEKTCISLODATA
        {
            public bool Bit_ProtokolCityGAS { get; set; }
            public string IPAdresaBS { get; set; }
            public string IPAdresaLWM2M { get; set; }
            public string IPAdresaQDT { get; set; }
            public ushort IPPortBS { get; set; }
            public ushort IPPortLWM2M { get; set; }
            public ushort IPPortQDT { get; set; }
            public string LGUSerial { get; set; }
            public byte[] LGUSerialRaw => Surovy(LGUSerial);
        }
    }
}
