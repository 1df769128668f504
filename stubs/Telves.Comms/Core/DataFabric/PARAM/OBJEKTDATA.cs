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
            public string DejCelouZnackuPromennych(Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH p1, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p2, bool p3) { return default; }
            public void DejDataDefault(bool p1) { }
            public string DejNazev() { return default; }
            public void GetBytes(byte[] p1, ref int p2) { }
            public Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST GetSYSTEMDATAKONST() { return default; }
            public void ToDefault(int p1) { }
            public void TypCisloDoOBJEKTDATA() { }
            public bool Umi_ELCOR3 { get; set; }
            public void VypoctiCitacDigit() { }
            public string XMLExport() { return default; }
        }
    }
}
