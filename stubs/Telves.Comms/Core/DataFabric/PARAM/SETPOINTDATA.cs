// Stand-in for the device-communication library Telves.Comms: PARAM.SETPOINTDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SETPOINTDATA : VELICINADATA
        {
            public double Hodnota { get; set; }
            public uint AdresaDatVeliciny2 { get; set; }
            public int Kriterium { get; set; }
            public bool MuzeBytStatusBitQmaxQmin() { return default; }
        }
    }
}
