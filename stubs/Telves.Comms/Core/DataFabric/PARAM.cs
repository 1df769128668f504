// Stand-in for the device-communication library Telves.Comms: PARAM, the static class of the device data model (its nested types are in PARAM/) and its static helpers.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU> vlastnostiTypu = new Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU>();

        /// <summary>The properties of an object type; one instance per type, so that what is set stays.</summary>
        public static VLASTNOSTITYPU DejVlastnostiTypu(Telves.Comms.Core.Enums.TYP typ)
        {
            lock (vlastnostiTypu)
            {
                if (!vlastnostiTypu.TryGetValue(typ, out VLASTNOSTITYPU v)) vlastnostiTypu[typ] = v = new VLASTNOSTITYPU { Typ = typ };
                return v;
            }
        }
        /// <summary>The base type whose marks the type shares; the stand-in keeps no table of derived types, so each type is its own base.</summary>
        public static Telves.Comms.Core.Enums.TYP PrevedNaZakladniTypZnacky(Telves.Comms.Core.Enums.TYP typ, bool vstupy, bool vystupy)
        {
            return typ;
        }

        /// <summary>The table of CTR ids and names.</summary>
        public static List<CTRITEM> CTR_List { get; } = new List<CTRITEM>();

        /// <summary>The index in CTR_List of the entry with the given id, or -1.</summary>
        public static int ctrFindInd(ushort id)
        {
            return CTR_List.FindIndex(x => x._ID == id);
        }

        /// <summary>The mark of the object of the given type and number in the tree of the given node (the type and number when the tree has no such object).</summary>
        public static string DejOznaceni(Telves.Comms.Core.Enums.TYP typ, byte cislo, Telves.Comms.Core.Enums.ZNACKY znacka, TreeNodeStructure node)
        {
            OBJEKTCISLODATA o = node?.TreeStructure?.FindObjectTypCislo(typ, cislo);
            return o != null ? o.DejOznaceni(znacka) : typ.ToString() + cislo;
        }

        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTIZARIZENI> vlastnostiZarizeni = new Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTIZARIZENI>();

        /// <summary>The properties of a device type; one instance per type, so that what is set stays.</summary>
        public static VLASTNOSTIZARIZENI DejVlastnostiZarizeni(Telves.Comms.Core.Enums.TYP typ)
        {
            lock (vlastnostiZarizeni)
            {
                if (!vlastnostiZarizeni.TryGetValue(typ, out VLASTNOSTIZARIZENI v)) vlastnostiZarizeni[typ] = v = new VLASTNOSTIZARIZENI();
                return v;
            }
        }
    }
}
