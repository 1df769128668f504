// Stand-in for the device-communication library Telves.Comms: PARAM.TreeNodeStructure, one node of the device tree; its Tag holds the node's object.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TreeNodeStructure
        {
            private OBJEKTDATA tag;

            public TreeNodeStructure()
            {
                Nodes = new TreeNodeStructureCollection(null, this);
            }

            public TreeNodeStructure(OBJEKTDATA tag) : this()
            {
                Tag = tag;
            }

            public OBJEKTDATA Tag
            {
                get { return tag; }
                set { tag = value; if (tag != null) tag.OwnerTreeNodeStructure = this; }
            }
            public TreeNodeStructureCollection Nodes { get; private set; }
            public TreeNodeStructure Parent { get; internal set; }
            public TreeStructure TreeStructure { get; internal set; }
            public string Text { get; set; }
            public string Name { get; set; }
            public string Mark { get; set; }
            /// <summary>Depth in the tree: the top nodes are level 0.</summary>
            public int Level => Parent == null ? 0 : Parent.Level + 1;
            public byte JeVolnyVstup(Telves.Comms.Core.Enums.TYP p1, int p2) { return default; }
            public List<Telves.Comms.Core.AvailableTyp> ListAvailableVelicina(Telves.Comms.Core.Enums.MENU p1) { return default; }
            public System.Windows.Controls.TreeViewItem TreeViewNode { get; set; }
            public Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA Add(Telves.Comms.Core.Enums.TYP p1, byte p2) { return default; }
        }
    }
}
