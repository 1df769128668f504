// Stand-in for the device-communication library Telves.Comms: PARAM.UPSDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class UPSDATA : OBJEKTCISLODATA
        {
            /// <summary>Adds a new object of the type with the number under this object's node, as the node's Add does (TreeNodeStructure.Add: its number, or the first free one where the type holds it, and a quantity's input); an object in no tree gives it the number and input as they are.</summary>
            public OBJEKTDATA Add(Telves.Comms.Core.Enums.TYP typ, byte cislo)
            {
                if (OwnerTreeNodeStructure != null) return OwnerTreeNodeStructure.Add(typ, cislo);
                OBJEKTDATA o = CreateClassData(typ, null, this);
                if (o is OBJEKTCISLODATA c) c.Cislo = cislo;
                if (o is VELICINADATA v) v.Vstup = cislo;
                return o;
            }
        }
    }
}
