// Stand-in for the device-communication library Telves.Comms: PARAM.OBJEKTCISLODATA, a numbered and named object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OBJEKTCISLODATA : OBJEKTDATA
        {
            private string nazev;
            private string oznaceni;

            public byte Cislo { get; set; }
            public bool IsAlarmDefinition { get; set; }
            public bool IsMacroDefinition { get; set; }
            public bool JenSystemova { get; set; }
            public Telves.Comms.Core.Enums.ADRESATYPOBLASTI TypOblastiAA { get; set; }
            public bool Zakazano_AsDeleted { get; set; }
            /// <summary>The name; the type name and number while none was given (empty text gives none: the raw buffer holds nothing either way, and the editors' default buttons store it).</summary>
            public string Nazev
            {
                get { return nazev ?? Typ + " " + Cislo; }
                set { nazev = value == "" ? null : value; }
            }
            /// <summary>The mark; the type name and number while none was given (empty text gives none, as for the name).</summary>
            public string Oznaceni
            {
                get { return oznaceni ?? Typ.ToString() + Cislo; }
                set { oznaceni = value == "" ? null : value; }
            }
            /// <summary>The name and the mark in the record's raw buffers (see Surovy).</summary>
            public byte[] NazevRaw => Surovy(nazev);
            public byte[] OznaceniRaw => Surovy(oznaceni);
            /// <summary>A text in a record's raw buffer (16 bytes, or the given length), the last byte left for the terminator; the programs size their text boxes by it.</summary>
            internal static byte[] Surovy(string text, int delka = 16)
            {
                byte[] buffer = new byte[delka];
                if (text != null) System.Text.Encoding.Latin1.GetBytes(text, 0, System.Math.Min(text.Length, buffer.Length - 1), buffer, 0);
                return buffer;
            }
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
            /// <summary>The full mark of the object in the given mode (see PARAM.DejCelouZnackuPromennych); the callers pass false for both flags.</summary>
            public string DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH mod, bool p2, bool p3)
            {
                return DejCelouZnackuPromennych(mod);
            }
            public bool Mod_TxtPole { get; set; }
            public int Adresa { get; set; }
            public ushort Adresa1 { get; set; }
            public int BitControl { get; set; }
            public int BitControl0 { get; set; }
            public bool Bit_CasSynchronizace { get; set; }
            public bool Bit_DenniArchiv { get; set; }
            public bool Bit_LogOperaci { get; set; }
            public bool Bit_Nepocitat { get; set; }
            public bool Bit_OkamziteHodnoty { get; set; }
            public bool Bit_Prikazy { get; set; }
            /// <summary>A copy of the object (its own data, lists and nested objects), of the object's own class, in the object's tree (which the copy's addresses are looked up in).</summary>
            public object Clone()
            {
                object kopie = System.Activator.CreateInstance(GetType());
                PlainSerializer.Deserialize(kopie, PlainSerializer.Serialize(this));
                ((OBJEKTDATA)kopie).OwnerTreeStructure = OwnerTreeStructure;
                return kopie;
            }
            public byte Depth_Day { get; set; }
            public byte Depth_Hour { get; set; }
            public byte Depth_Minute { get; set; }
            public string IPAdresa { get; set; }
            public ushort IPPort { get; set; }
            public List<PRVEKMAPY> MapaHodnot { get; set; } = new List<PRVEKMAPY>();
            /// <summary>NejmensiPeriodaSekund under its other name: the smallest period (s), one of Constants.PeriodaCas, which the period boxes select by this name and write under that one.</summary>
            public ushort NejmensiPerioda { get { return NejmensiPeriodaSekund; } set { NejmensiPeriodaSekund = value; } }
            public ushort NejmensiPeriodaSekund { get; set; }
            /// <summary>The map's element count: the editors load the first PocetPrvkuMapy entries of MapaHodnot.</summary>
            public virtual int PocetPrvkuMapy => MapaHodnot.Count;
            /// <summary>Gives the object the new number and moves the links to it.</summary>
            public void ProhodZavislost(int noveCislo)
            {
                PARAM.ProhodZavislost(this, Cislo, (byte)noveCislo);
                Cislo = (byte)noveCislo;
            }
            public Telves.Comms.Core.Enums.PROTOCOLS Protokol { get; set; }
            public int RychlostRS232 { get; set; }
            public int Tarif { get; set; }
            public string TelefonniCislo { get; set; }
            public string UzivatelskeHeslo { get; set; }
            public string UzivatelskeJmeno { get; set; } = string.Empty;
            public byte[] HesloRaw { get; set; } = new byte[16];
            public byte[] UzivatelskeHesloRaw => Surovy(UzivatelskeHeslo);
            public byte[] UzivatelskeJmenoRaw => Surovy(UzivatelskeJmeno);
            public int AkcePriZmene { get; set; }
            public int PoradoveCislo { get; set; }
            public byte Vstup { get; set; }
            private Telves.Comms.Core.Enums.TYP_PERIODA perioda;
            /// <summary>The reading period of a quantity (VELICINADATA); an object that is no quantity has neither of the periods, as the editors cast each object of either to a quantity (CalculatorApp ParameterEditorWindow.DataSourceLists.cs:360, 375; ResourcesApp's twin, Resources/DetailPage.PortedMembers.cs:8314, 8323).</summary>
            public Telves.Comms.Core.Enums.TYP_PERIODA Perioda { get { return this is VELICINADATA ? perioda : (Telves.Comms.Core.Enums.TYP_PERIODA)(-1); } set { perioda = value; } }
        }
    }
}
