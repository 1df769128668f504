// Stand-in for the device-communication library Telves.Comms: PARAM.UPSDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class UPSDATA : OBJEKTCISLODATA
        {
            /// <summary>Adds a new object of the type with the number under this object's node.</summary>
            public OBJEKTDATA Add(Telves.Comms.Core.Enums.TYP typ, byte cislo)
            {
                OBJEKTDATA o = CreateClassData(typ, OwnerTreeStructure, this);
                if (o is OBJEKTCISLODATA c) c.Cislo = cislo;
                OwnerTreeNodeStructure?.Nodes.Add(o);
                return o;
            }
        }
    }
}
