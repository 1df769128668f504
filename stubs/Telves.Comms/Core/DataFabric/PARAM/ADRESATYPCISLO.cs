// Stand-in for the device-communication library Telves.Comms: PARAM.ADRESATYPCISLO, the address of a tree object packed as a number (the low byte of the type, the number in the next byte, the rest of the type above them: type + number * 256 for a type below 256, the form the sources' older editors pack by hand; most of the stand-in's TYP numbers are 256 or more), usable as that number.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ADRESATYPCISLO
        {
            public ADRESATYPCISLO()
            {
            }

            public ADRESATYPCISLO(long value)
            {
                Value = (uint)value;
            }

            /// <summary>The packed address (see Zabal): type + number * 256 for a type below 256.</summary>
            public uint Value { get; set; }
            public Telves.Comms.Core.Enums.TYP Typ
            {
                get { return (Telves.Comms.Core.Enums.TYP)((Value & 0xFF) | (Value >> 16) << 8); }
                set { Value = (Value & 0xFF00) | Zabal(value, 0); }
            }
            public int Cislo
            {
                get { return (int)(Value >> 8 & 0xFF); }
                set { Value = (Value & 0xFFFF00FF) | (((uint)value & 0xFF) << 8); }
            }
            /// <summary>The address of the type and number as Value: the type's low byte, the number (a byte) times 256, the type's higher bits times 65536.</summary>
            public static uint Zabal(Telves.Comms.Core.Enums.TYP typ, int cislo)
            {
                return ((uint)typ & 0xFF) | ((uint)cislo & 0xFF) << 8 | ((uint)typ >> 8) << 16;
            }
            public int IdVDatabazi { get; set; }
            public uint Adresa { get; set; }
            /// <summary>The object that the address points at.</summary>
            public OBJEKTCISLODATA TypCisloObjekt { get; set; }

            /// <summary>Points the address at the given object.</summary>
            public void Update(OBJEKTCISLODATA objekt)
            {
                TypCisloObjekt = objekt;
                Value = objekt == null ? 0 : Zabal(objekt.Typ, objekt.Cislo);
            }

            public static implicit operator uint(ADRESATYPCISLO a)
            {
                return a == null ? 0 : a.Value;
            }

            public static implicit operator ADRESATYPCISLO(long value)
            {
                return new ADRESATYPCISLO(value);
            }

            public static bool operator ==(ADRESATYPCISLO a, ADRESATYPCISLO b)
            {
                if (ReferenceEquals(a, b)) return true;
                if (a is null || b is null) return false;
                return a.Value == b.Value;
            }

            public static bool operator !=(ADRESATYPCISLO a, ADRESATYPCISLO b)
            {
                return !(a == b);
            }

            public override bool Equals(object obj)
            {
                return obj is ADRESATYPCISLO a && a.Value == Value;
            }

            public override int GetHashCode()
            {
                return Value.GetHashCode();
            }

            public override string ToString()
            {
                return Value.ToString();
            }
            public double Hodnota { get; set; }

            /// <summary>Points the address at the new object where it points at the old one.</summary>
            public void Replace(OBJEKTCISLODATA stary, OBJEKTCISLODATA novy)
            {
                if (ReferenceEquals(TypCisloObjekt, stary) || (stary != null && Value == Zabal(stary.Typ, stary.Cislo))) Update(novy);
            }

            /// <summary>Copies the database id of the addressed object into the address.</summary>
            public void IdVDatabaziDoOBJEKTDATA()
            {
                if (TypCisloObjekt is VELICINADATA v) IdVDatabazi = v.IDVDatabazi;
            }
        }
    }
}
