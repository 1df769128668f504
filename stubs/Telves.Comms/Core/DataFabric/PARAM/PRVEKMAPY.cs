// Stand-in for the device-communication library Telves.Comms: PARAM.PRVEKMAPY, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PRVEKMAPY : OBJEKTCISLODATA
        {
            public ADRESATYPCISLO AdresaDat { get; set; } = new ADRESATYPCISLO();
            public byte Bit_Mod { get; set; }
            public int Bit_TypPrvku { get; set; }
            public Telves.Comms.Core.Enums.TypDat Bit_Velicina { get; set; }
            public uint HodnotaKonstanty { get; set; }
            public int IdParametruVeliciny { get; set; }
            public float Ofset { get; set; }
            public new float Digit { get; set; }
            public Telves.Comms.Core.Enums.PRVEKMAPY_MOD eBit_Mod { get; set; }
            public bool Bit_Cteni { get; set; }
            public Telves.Comms.Core.Enums.TYPVAL Bit_TypZdroje { get; set; }
            public bool Bit_Zapis { get; set; }
            public int DigitDouble { get; set; }
            public ushort ModbusAdresa { get; set; }
            public Telves.Comms.Core.Enums.TYPMODBUS ModbusDatovyTyp { get; set; }
            public byte PoradiBitu { get; set; }
            public Telves.Comms.Core.Enums.KOMUNIKACNIKANAL Bit_Kanal { get; set; }
            public bool Bit_Modem { get; set; }
            public int Bit_Profil { get; set; }
            public string KomunikacniKontakt { get; set; }
            public string TypPrvku { get; set; }
            public int TypDat { get; set; }
            public object Tag { get; set; }

            public PRVEKMAPY()
            {
                AdresaDat = new ADRESATYPCISLO();
            }

            /// <summary>A new item of the given map.</summary>
            public PRVEKMAPY(OBJEKTDATA mapa) : this()
            {
                Mapa = mapa;
            }

            /// <summary>The map that holds the item.</summary>
            public OBJEKTDATA Mapa { get; set; }
        }
    }
}
