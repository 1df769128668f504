// Stand-in for the device-communication library Telves.Comms: PARAM.T_moduleInfo, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class T_moduleInfo
        {
            public T_moduleInfo_ID modul { get; set; } = new T_moduleInfo_ID();
            public byte Linka { get; set; }
            public byte Adresa { get; set; }

            /// <summary>The module address as text.</summary>
            public string AddressStr()
            {
                return Adresa.ToString();
            }

            /// <summary>The bus line of the module as text: the line number, marked PWR2 where the device has that line.</summary>
            public string LinkaStr(bool jePWR2, Telves.Comms.Core.Enums.TYP typ)
            {
                return jePWR2 && Linka == 2 ? "PWR2" : Linka.ToString();
            }
            public byte Address { get; set; }
            public Telves.Comms.Core.Enums.ZARIZENIPORT Typ { get; set; }
        }
    }
}
