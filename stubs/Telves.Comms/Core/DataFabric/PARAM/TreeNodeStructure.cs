// Stand-in for the device-communication library Telves.Comms: PARAM.TreeNodeStructure, one node of the device tree; its Tag holds the node's object.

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
        }
    }
}
