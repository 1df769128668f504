// Stand-in for the device-communication library Telves.Comms: PARAM.TreeNodeStructureCollection, the child nodes of a tree node (sets each node's parent and tree).

using System.Collections.ObjectModel;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TreeNodeStructureCollection : Collection<TreeNodeStructure>
        {
            private readonly TreeStructure tree;
            private readonly TreeNodeStructure owner;

            public TreeNodeStructureCollection(TreeStructure tree, TreeNodeStructure owner)
            {
                this.tree = tree;
                this.owner = owner;
            }

            public TreeNodeStructure Add(OBJEKTDATA tag)
            {
                TreeNodeStructure node = new TreeNodeStructure(tag);
                Add(node);
                return node;
            }

            protected override void InsertItem(int index, TreeNodeStructure item)
            {
                Adopt(item);
                base.InsertItem(index, item);
            }

            protected override void SetItem(int index, TreeNodeStructure item)
            {
                Adopt(item);
                base.SetItem(index, item);
            }

            private void Adopt(TreeNodeStructure item)
            {
                item.Parent = owner;
                SetTree(item, tree ?? owner?.TreeStructure);
            }

            internal static void SetTree(TreeNodeStructure item, TreeStructure tree)
            {
                item.TreeStructure = tree;
                foreach (TreeNodeStructure child in item.Nodes) SetTree(child, tree);
            }
        }
    }
}
