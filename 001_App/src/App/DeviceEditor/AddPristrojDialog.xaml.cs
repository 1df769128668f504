/*
 * Loads a device parameter tree from a stream, shows it as a three-level WPF tree with icons,
 * opens a context menu on right-click and filters a calculation-norm combo box by region.
 * LoadFromStream replaces DeviceTree only at Service access level, passes it to the presenter and
 * then calls NahrajAktualniData. PopulateTreeView builds the items, links each source node to its
 * item and registers leaf nodes with the presenter. The right-click handler and the region filter
 * both read the shared DeviceTree field and dereference it without a null check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;

using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        #region user DEFINED

        /// <summary>
        /// Only Service access parses the stream; at other levels DeviceTree keeps whatever it held
        /// before. The return value therefore tells whether any tree is present, not whether this
        /// call loaded one.
        /// </summary>
        public bool LoadFromStream(TreeView tvwForwardAdditionalTree, ListView lvwForwardAdditionalListView, MemoryStream iStream, bool isTALDAREN6)
        {
            if (presenter.CurrentAccessLevel == AccessMode.AccessLevel.Service)
            {
                DeviceTree = Telves.Comms.Core.DataFabric.PARAM.CreateTreeStructureFromDT(iStream, isTALDAREN6);
                presenter.TreeStructure = DeviceTree;
                // Called only after the presenter already holds the new tree.
                NahrajAktualniData();
            }

            return DeviceTree != null ? true : false;
        }
        /// <summary>
        /// Builds items for exactly three levels: Nodes[0], its children and their children. Deeper
        /// nodes, and any root after Nodes[0], get no item. Each item's Tag is the source node's
        /// Tag, and that Tag's OwnerTreeNodeStructure.TreeViewNode is set back to the item, so code
        /// holding either side can reach the other.
        /// </summary>
        public void PopulateTreeView(TreeStructure iTree, TreeView oTreeView)
        {
            int i, j;
            TreeViewItem mCommsFirstNode = null;

            TreeViewItem mTreeHeaderNode;
            TreeViewItem mTreeHeaderNodeSub;
            StackPanel mSP;
            Image mImg;

            if (oTreeView == null)
                return;

            // The view is cleared and tagged before the empty check. A null or empty tree
            // therefore leaves an empty view whose Tag is that tree or null.
            oTreeView.Items.Clear();
            oTreeView.Tag = iTree;

            if (iTree == null || iTree.Nodes.Count == 0)
                return;

            mCommsFirstNode = new TreeViewItem();
            mCommsFirstNode.Tag = iTree.Nodes[0].Tag;
            iTree.Nodes[0].Tag.OwnerTreeNodeStructure.TreeViewNode = mCommsFirstNode;

            mSP = new StackPanel();
            mSP.Orientation = System.Windows.Controls.Orientation.Horizontal;
            mImg = new Image();
            // The icon is a pack resource in the HWIcons assembly. Its name comes from the node's
            // OBJEKTDATA.Typ plus the device variant and oem, passed through IconName and then
            // IconFileName, with ".png" appended. The same recipe repeats at every level.
            mImg.Source = new ImageSourceConverter().ConvertFromString("/HWIcons;component/DevIcons/" + IconFileName(IconName(((OBJEKTDATA)mCommsFirstNode.Tag).Typ, iTree.KonstParametry.VariantaPristroje, iTree.KonstParametry.oem)) + ".png") as ImageSource;
            mImg.Height = 16;
            mImg.Width = 16;

            TextBlock textBloc = new TextBlock();
            textBloc.Text = iTree.Nodes[0].Text;
            textBloc.Margin = new Thickness(5, 0, 0, 0);
            mSP.Children.Add(mImg);
            mSP.Children.Add(textBloc);
            mCommsFirstNode.Header = mSP;
            mCommsFirstNode.DataContext = iTree.Nodes[0].Text;

            if (iTree != null && iTree.Nodes.Count > 0 && oTreeView != null)
            {
                for (i = 0; i < iTree.Nodes[0].Nodes.Count; i++)
                {
                    mTreeHeaderNode = new TreeViewItem();
                    mTreeHeaderNode.Tag = iTree.Nodes[0].Nodes[i].Tag;
                    iTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.TreeViewNode = mTreeHeaderNode;

                    mSP = new StackPanel();
                    mSP.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    mImg = new Image();
                    mImg.Source = new ImageSourceConverter().ConvertFromString("/HWIcons;component/DevIcons/" + IconFileName(IconName(((OBJEKTDATA)mTreeHeaderNode.Tag).Typ, iTree.KonstParametry.VariantaPristroje, iTree.KonstParametry.oem)) + ".png") as ImageSource;
                    mImg.Height = 16;
                    mImg.Width = 16;

                    TextBlock textBloc1 = new TextBlock();
                    textBloc1.Text = iTree.Nodes[0].Nodes[i].Text;
                    textBloc1.Margin = new Thickness(5, 0, 0, 0);
                    mSP.Children.Add(mImg);
                    mSP.Children.Add(textBloc1);
                    mTreeHeaderNode.Header = mSP;
                    mTreeHeaderNode.DataContext = iTree.Nodes[0].Nodes[i].Text;

                    for (j = 0; j < iTree.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        // Only third-level nodes are registered. The registration passes the
                        // DeviceTree field as the tree, while the items come from the iTree
                        // parameter.
                        presenter.RegisterEvent(DeviceTree, iTree.Nodes[0].Nodes[i].Nodes[j]);

                        mTreeHeaderNodeSub = new TreeViewItem();
                        mTreeHeaderNodeSub.Tag = iTree.Nodes[0].Nodes[i].Nodes[j].Tag;
                        iTree.Nodes[0].Nodes[i].Nodes[j].Tag.OwnerTreeNodeStructure.TreeViewNode = mTreeHeaderNodeSub;

                        mSP = new StackPanel();
                        mSP.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        String tmpStr = IconFileName(IconName(((OBJEKTDATA)mTreeHeaderNodeSub.Tag).Typ, iTree.KonstParametry.VariantaPristroje, iTree.KonstParametry.oem));
                        mImg = new Image();
                        mImg.Source = new ImageSourceConverter().ConvertFromString("/HWIcons;component/DevIcons/" + tmpStr + ".png") as ImageSource;
                        mImg.Height = 16;
                        mImg.Width = 16;

                        TextBlock textBloc2 = new TextBlock();
                        textBloc2.Text = iTree.Nodes[0].Nodes[i].Nodes[j].Text;
                        textBloc2.Margin = new Thickness(5, 0, 0, 0);
                        mSP.Children.Add(mImg);
                        mSP.Children.Add(textBloc2);
                        mTreeHeaderNodeSub.Header = mSP;
                        mTreeHeaderNodeSub.DataContext = iTree.Nodes[0].Nodes[i].Nodes[j].Text;

                        // Children are attached to their parent item before that parent is
                        // attached upward, so each subtree is complete when it joins the view.
                        mTreeHeaderNode.Items.Add(mTreeHeaderNodeSub);
                    }

                    mCommsFirstNode.Items.Add(mTreeHeaderNode);
                }

                // The fully built root goes in last and is then handed to TVDeSelectNodes together
                // with the view.
                oTreeView.Items.Add(mCommsFirstNode);
                TVDeSelectNodes(oTreeView, null, mCommsFirstNode);
            }
        }
        #endregion

        /// <summary>
        /// The menu opens only when a node is selected. Menu item states are refreshed first, so
        /// they match the current selection when it appears.
        /// </summary>
        private void OnTreeMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (DeviceTree.SelectedNode != null)
            {
                UpdateMenuItemStates();
                ContextMenu128.IsOpen = true;
            }
        }


        #region PROMOTE
        /// <summary>
        /// Reads the region from the root node's SYSTEMDATA.RegionPouziti. Item i of the combo
        /// stays visible when KONST.MoznaKombinaceRegionNormaElcor3[region, i] is true and is
        /// collapsed otherwise. For example, a region row of true, false, true shows items 0 and 2
        /// and hides item 1. Regions other than the two cases leave visibility untouched. Every
        /// combo item must be a ComboBoxItem, and the table row must have at least as many entries
        /// as the combo has items.
        /// </summary>
        private void UpdateRegionItemVisibility()
        {

            int i;
            switch ((AccessMode.RegionUsage)((SYSTEMDATA)DeviceTree.Nodes[0].Tag).RegionPouziti)
            {
                case AccessMode.RegionUsage.REGION_EVROPA_NONE:
                    for (i = 0; i < CalculationNormCombo.Items.Count; i++)
                    {
                        if (KONST.MoznaKombinaceRegionNormaElcor3[(int)AccessMode.RegionUsage.REGION_EVROPA_NONE, i] == true)
                        {
                            ((ComboBoxItem)CalculationNormCombo.Items[i]).Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            ((ComboBoxItem)CalculationNormCombo.Items[i]).Visibility = System.Windows.Visibility.Collapsed;
                        };
                    };

                    break;
                // Same filtering as the case above, using the table row for REGION_USA_NONE.
                case AccessMode.RegionUsage.REGION_USA_NONE:
                    for (i = 0; i < CalculationNormCombo.Items.Count; i++)
                    {
                        if (KONST.MoznaKombinaceRegionNormaElcor3[(int)AccessMode.RegionUsage.REGION_USA_NONE, i] == true)
                        {
                            ((ComboBoxItem)CalculationNormCombo.Items[i]).Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            ((ComboBoxItem)CalculationNormCombo.Items[i]).Visibility = System.Windows.Visibility.Collapsed;
                        };
                    };
                    break;
            }
        }
        #endregion
    }
}
