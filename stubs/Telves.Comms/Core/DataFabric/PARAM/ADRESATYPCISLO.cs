// Stand-in for the device-communication library Telves.Comms: PARAM.ADRESATYPCISLO.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ADRESATYPCISLO
        {
            public int Cislo { get; set; }
            public int IdVDatabazi { get; set; }
            public int Adresa { get; set; }
            public Telves.Comms.Core.Enums.TYP Typ { get; set; }
            /// <summary>The object that the address points at.</summary>
            public OBJEKTCISLODATA TypCisloObjekt { get; set; }
            public void Update(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA p1) { }
        }
    }
}
