// Stand-in for the device-communication library Telves.Comms: KompresibilitaVypocet, a compressibility table computed by the device (row 0 holds the temperatures, column 0 the pressures).

namespace Telves.Comms.Core.DataFabric
{
    public class KompresibilitaVypocet
    {
        public float[][] kompTable { get; set; } = new float[0][];
    }
}
