// Stand-in for the device-communication library Telves.Comms: PARAM.MapaInMemory, one occupied address range of a Modbus map (PARAM.MODBUSMAPADATA.MapaOccupied).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MapaInMemory
        {
            public int Delka { get; set; }
            public int Adresa { get; set; }
            public PRVEKMAPY Prvek { get; set; }
            public PRVEKMAPY Prvek2 { get; set; }
        }
    }
}
