// Stand-in for the device-communication library Telves.Comms: PARAM.MODBUSMAPADATA, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MODBUSMAPADATA : OBJEKTCISLODATA
        {
            public byte BitControlModbus { get; set; }
            public Telves.Comms.Core.Enums.TypMapa Bit_TypMapa { get; set; }
            public double ID { get; set; }
            public List<MapaInMemory> MapaOccupied() { return default; }
            public int[] InformaceArchivPoradi { get; set; }
            public INFORMACEARCHIVU[] InformaceArchiv { get; set; }
        }
    }
}
