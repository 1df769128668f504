// Stand-in for the device-communication library Telves.Comms: PARAM.OBJEKTDATA, the data of one node of the device tree (root of the *DATA classes).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OBJEKTDATA : EntityFabric
        {
            private OBJEKTDATA parent;
            private TreeStructure ownerTreeStructure;

            public Telves.Comms.Core.Enums.TYP Typ { get; set; }
            /// <summary>The tree node that holds this object (set when the node is given its Tag).</summary>
            public TreeNodeStructure OwnerTreeNodeStructure { get; set; }
            /// <summary>The object of the parent node, unless one was set.</summary>
            public OBJEKTDATA Parent
            {
                get { return parent ?? OwnerTreeNodeStructure?.Parent?.Tag; }
                set { parent = value; }
            }
            public TreeStructure OwnerTreeStructure
            {
                get { return ownerTreeStructure ?? OwnerTreeNodeStructure?.TreeStructure; }
                set { ownerTreeStructure = value; }
            }
            /// <summary>The properties of this object's type.</summary>
            public VLASTNOSTITYPU Attrib => DejVlastnostiTypu(Typ);
            /// <summary>The properties of the device this object belongs to.</summary>
            public VLASTNOSTIZARIZENI AttribZarizeni => DejVlastnostiZarizeni(Typ);
        }
    }
}
