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
            /// <summary>The address ranges the map items occupy, with the item that overlaps each (Prvek2) where two share addresses.</summary>
            public List<MapaInMemory> MapaOccupied()
            {
                List<MapaInMemory> list = new List<MapaInMemory>();
                if (MapaHodnot == null) return list;
                foreach (PRVEKMAPY p in MapaHodnot)
                {
                    MapaInMemory m = new MapaInMemory { Prvek = p, Adresa = p.ModbusAdresa, Delka = 1 };
                    m.Prvek2 = list.Find(x => x.Adresa == m.Adresa)?.Prvek;
                    list.Add(m);
                }
                return list;
            }
            /// <summary>The archive of each of the map's seven sections (-1: none): sections 1-4 hold archives 0-3 and section 6 archive 4, as the map editors' rows read them.</summary>
            public int[] InformaceArchivPoradi { get; set; } = { -1, 0, 1, 2, 3, -1, 4 };
            /// <summary>The map's five archives (their record counts).</summary>
            public INFORMACEARCHIVU[] InformaceArchiv { get; set; } = { new INFORMACEARCHIVU(), new INFORMACEARCHIVU(), new INFORMACEARCHIVU(), new INFORMACEARCHIVU(), new INFORMACEARCHIVU() };
        }
    }
}
