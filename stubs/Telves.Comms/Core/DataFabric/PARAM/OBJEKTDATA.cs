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
            /// <summary>The full mark of the object (see PARAM.DejCelouZnackuPromennych).</summary>
            public string DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH mod, TreeNodeStructure node = null, bool sJednotkou = false)
            {
                return PARAM.DejCelouZnackuPromennych(this, mod, node, sJednotkou);
            }
            /// <summary>The complete mark of the object within the tree of the node.</summary>
            public string DejCelouZnackuPromennych(TreeNodeStructure OwnerTreeNodeStructure)
            {
                return DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.Komplet, OwnerTreeNodeStructure);
            }
            public void DejDataDefault(bool vse)
            {
                PARAM.DejDataDefault(this, vse);
            }
            public string DejNazev()
            {
                return PARAM.DejNazev(this);
            }
            /// <summary>Writes the object in the stand-in's plain format into the buffer at the position, and moves the position on.</summary>
            public new void GetBytes(byte[] buffer, ref int pozice)
            {
                base.GetBytes(buffer, ref pozice);
            }
            /// <summary>The device constants of the tree the object is in.</summary>
            public SYSTEMDATAKONST GetSYSTEMDATAKONST()
            {
                return OwnerTreeStructure?.ConstParam;
            }
            public void ToDefault(int rezim)
            {
                PARAM.DejDataDefault(this, true);
            }
            /// <summary>The stand-in holds the type and number on the object itself, so there is nothing to copy.</summary>
            public void TypCisloDoOBJEKTDATA()
            {
            }
            public bool Umi_ELCOR3 { get; set; }
            public void VypoctiCitacDigit()
            {
                PARAM.VypoctiCitacDigit(this);
            }
            /// <summary>The object as XML: one element per simple property.</summary>
            public string XMLExport()
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append('<').Append(GetType().Name).Append('>');
                foreach (string line in new System.IO.StreamReader(PlainSerializer.Serialize(this)).ReadToEnd().Split('\n'))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) sb.Append('<').Append(line, 0, eq).Append('>').Append(System.Security.SecurityElement.Escape(line.Substring(eq + 1))).Append("</").Append(line, 0, eq).Append('>');
                }
                return sb.Append("</").Append(GetType().Name).Append('>').ToString();
            }
        }
    }
}
