// Stand-in for the device-communication library Telves.Comms: PARAM.OBJEKTCISLODATA, a numbered and named object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OBJEKTCISLODATA : OBJEKTDATA
        {
            private string nazev;
            private string oznaceni;

            public int Cislo { get; set; }
            /// <summary>The name; the type name and number while none was given.</summary>
            public string Nazev
            {
                get { return nazev ?? Typ + " " + Cislo; }
                set { nazev = value; }
            }
            /// <summary>The mark; the type name and number while none was given.</summary>
            public string Oznaceni
            {
                get { return oznaceni ?? Typ.ToString() + Cislo; }
                set { oznaceni = value; }
            }
            public string NazevRaw => nazev;
            public string OznaceniRaw => oznaceni;
            public bool NazevJeDefault => nazev == null;
            public bool OznaceniJeDefault => oznaceni == null;
            public bool Bit_Alarm { get; set; }
            public bool Bit_BinarniArchiv { get; set; }
            public bool Bit_DatovyArchiv { get; set; }
            public bool Bit_Volat { get; set; }

            /// <summary>The mark of the object in the form the mark kind asks for, with or without the name.</summary>
            public string DejOznaceni(Telves.Comms.Core.Enums.ZNACKY znacka, bool sNazvem = false)
            {
                return sNazvem ? Oznaceni + " " + Nazev : Oznaceni;
            }
            public bool Mod_TxtPole { get; set; }
        }
    }
}
