// Stand-in for the device-communication library Telves.Comms: PARAM.VELICINAJEDNDESETINYDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VELICINAJEDNDESETINYDATA : VELICINADATA
        {
            public int Desetiny { get; set; }
            public byte[] JednotkyRaw => Surovy(Jednotky);
        }
    }
}
