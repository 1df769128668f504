using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    /// <summary>
    /// Shows a device's configuration tree (from the device, an archive or a copy file), one
    /// tree item per node with the node's text; written from its callers.
    /// </summary>
    public sealed class DeviceConfigWindow : Window
    {
        private MainWindow mainWindow;

        internal TreeStructure Tree;

        public DeviceConfigWindow(MainWindow owner, TreeStructure tree)
        {
            mainWindow = owner;
            Tree = tree;
            Title = owner.Title;
            TreeView view = new TreeView();
            foreach (TreeNodeStructure node in tree.Nodes)
            {
                view.Items.Add(BuildItem(node));
            }
            Content = view;
        }

        private static TreeViewItem BuildItem(TreeNodeStructure node)
        {
            TreeViewItem item = new TreeViewItem { Header = node.Text, Tag = node, IsExpanded = true };
            foreach (TreeNodeStructure child in node.Nodes)
            {
                item.Items.Add(BuildItem(child));
            }
            return item;
        }
    }
}
