/*
 * Fills the window's column list with channel entries taken from the children of the device tree's
 * root, filtered by the selected channel type, and switches between that list and an empty-state
 * label. It also sets the action button's visibility from HostList and IsApplyAllowed, and shows
 * only the region combo items that the root node's region usage allows. In edit mode it rebuilds
 * DeviceTree from a serialized buffer and shares it with the owner. It mirrors the first three
 * tree levels into WPF TreeViewItems, and each item's Tag and the node's
 * OwnerTreeNodeStructure.TreeViewNode then point at each other. A right click on a selected node
 * refreshes control states before opening the context menu.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Common;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow : Window
	{
        /// <summary>
        /// Builds one ListEntry for each channel index of each root child that passes the type and
        /// free-input checks. The entry's description, mark and Tag come from that child node, and
        /// type-specific rules then decide whether the entry is added.
        /// </summary>
        private void PopulateResults()
        {

            // The display state's selected type goes through a byte before ToChannelType maps it,
            // so every check below compares against that one converted value.
            Telves.Comms.Core.Enums.TYP channelType = ToChannelType((byte)displayState.SelectedType);

            // Clearing first means each call rebuilds the list from scratch, and entries never
            // pile up across calls.
            ColumnList.Items.Clear();
            for (int k = 0; k < DeviceTree.Nodes[0].Nodes.Count; k++)
            {
                // Each child's Tag is cast directly to PARAM.OBJEKTDATA, so a Tag of another type
                // throws here. Plain ANALOG and DIGITAL nodes are skipped entirely.
                if (((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ != Telves.Comms.Core.Enums.TYP.ANALOG && ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ != Telves.Comms.Core.Enums.TYP.DIGITAL) //obj jsou jenom vstup, vystup
                {
                    // The -1 index asks JeVolnyVstup about the node as a whole; only when that
                    // result is not -1 are the individual channels checked below.
                    if (CreateChannelRow(channelType, DeviceTree.Nodes[0].Nodes[k]).HasInputs && (PARAM.JeVolnyVstup(DeviceTree.Nodes[0].Nodes[k], channelType, -1, DeviceTree.VlastnostiParametru) != -1))
                    {
                        // Parametr v nadřazeném zařízení má nějaké volné vstupy
                        for (int i = 0; i < CreateChannelRow(channelType, DeviceTree.Nodes[0].Nodes[k]).InputCount; i++)
                        {
                            // The per-channel check uses the owner structure and index i. For
                            // example, with InputCount 4 and a -1 only for index 2, entries are
                            // built for channels 0, 1 and 3.
                            if ((PARAM.JeVolnyVstup(((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).OwnerTreeNodeStructure, channelType, i, DeviceTree.VlastnostiParametru) == -1)) continue;

                            ListEntry entry = new ListEntry();
                            // The entry is named after the owning structure's text, so every
                            // channel of one node shares the same Name.
                            entry.Name = ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).OwnerTreeNodeStructure.Text;
                            // The displayed channel number is one-based while SetChannel below
                            // stores the zero-based index, so i = 0 shows as "1".
                            entry.Description = CreateChannelRow(channelType, DeviceTree.Nodes[0].Nodes[k]).InputName + Localizer.Get(857959509) + (i + 1).ToString();
                            entry.SetChannel(i);
                            // The same Tag is also cast to PARAM.ZARIZENIDATA here and at the
                            // text-device check, so tags of listed nodes must satisfy both casts.
                            entry.Mark = GetMark((PARAM.ZARIZENIDATA)DeviceTree.Nodes[0].Nodes[k].Tag);
                            // Keeping the node's data object on the entry lets a selected row be
                            // mapped back to its tree node.
                            entry.Tag = DeviceTree.Nodes[0].Nodes[k].Tag;
                            // For LCD channels the suffixes are appended in sequence and can
                            // stack; a TXTIN node that is also a text device gets both its type
                            // suffix and the text label.
                            if (channelType == Telves.Comms.Core.Enums.TYP.LCD)
                            {
                                //Vstup uz zadany
                                if (((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.TXTIN ||
                                    ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.TXTINLONG)
                                    entry.Description += Localizer.Get(857946758);

                                if (((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.TXTOUT)
                                    entry.Description += Localizer.Get(857946872);

                                if (IsTextDevice((PARAM.ZARIZENIDATA)DeviceTree.Nodes[0].Nodes[k].Tag))
                                    entry.Description = entry.Description +
                                        Localizer.Get(857947253) +
                                        DeviceCommands.TextLabel() +
                                        Localizer.Get(857960147);

                                // TYPCELL channels 0 and 1 get the value label, and every higher
                                // index gets the text label; index 2, for example, is labelled as
                                // text.
                                if (((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.TYPCELL)
                                {
                                    if (i == 0 || i == 1)
                                        entry.Description = entry.Description +
                                        Localizer.Get(857947253) +
                                        DeviceCommands.ValueLabel() +
                                        Localizer.Get(857946854);
                                    else
                                        entry.Description = entry.Description +
                                        Localizer.Get(857947253) +
                                        DeviceCommands.TextLabel() +
                                        Localizer.Get(857960147);
                                }
                            }

                                // Only FUNCTION, MULTISTATE and SETTINGS nodes are filtered;
                                // entries of any other type are added as they are. For these
                                // three, ANALOGIN adds nothing, DIGITALIN adds FUNCTION channels
                                // 0–3 and MULTISTATE channels 0–2 but no SETTINGS channel, and any
                                // other channel type adds every channel.
                                if (((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.FUNCTION ||
                                    ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.MULTISTATE ||
                                    ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.SETTINGS)
                            {

                                // Dig Analog
                                if (!(channelType == Telves.Comms.Core.Enums.TYP.ANALOGIN))
                                {
                                    //Dig
                                    if (channelType == Telves.Comms.Core.Enums.TYP.DIGITALIN)
                                    {
                                        if ((((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.FUNCTION ||
                                            ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.FUNCTION) &&
                                            i < 4)
                                            ColumnList.Items.Add(entry);
                                        if ((((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[k].Tag).Typ == Telves.Comms.Core.Enums.TYP.MULTISTATE) &&
                                            (i < 3))
                                            ColumnList.Items.Add(entry);
                                    }
                                    else
                                    {
                                        //Others
                                        ColumnList.Items.Add(entry);
                                    }
                                }
                            }
                            else
                                ColumnList.Items.Add(entry);
                        }
                    }
                }
            }
            // An empty result hides both the list and the loading label and shows ColumnLabel in
            // their place.
            if (ColumnList.Items.Count == 0)
            {
                LoadingLabel.Visibility = System.Windows.Visibility.Collapsed;
                ColumnList.Visibility = System.Windows.Visibility.Collapsed;
                ColumnLabel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // The owner's ShowLabel is called on the loading label before the visibilities
                // below are set.
                owner.ShowLabel(LoadingLabel, true, false, 2.5);
                LoadingLabel.Visibility = System.Windows.Visibility.Visible;
                ColumnList.Visibility = System.Windows.Visibility.Visible;
                ColumnLabel.Visibility = System.Windows.Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Shows the action button only when applying is allowed and the input flag computed from
        /// HostList is set.
        /// </summary>
        private void UpdateActionButton()
        {
            bool isInput = false;
            // ListType30Items runs before the loop reads HostList.
            ListType30Items();
            for (int k = 0; k < HostList.Items.Count; k++)
            {
                // Each entry's Tag must cast through ANALOGDATA to VELICINADATA. Each pass
                // overwrites isInput, so after the loop it holds the result for the last entry
                // (Vstup == 3), and with no entries it stays false.
                if (((PARAM.VELICINADATA)((PARAM.ANALOGDATA)((ListEntry)HostList.Items[k]).Tag)).Vstup == 3)
                    isInput = true;
                else
                    isInput = false;
            }
            // Either condition failing collapses the button. It becomes visible only when
            // IsApplyAllowed returns true and isInput is set.
            if (!IsApplyAllowed() || !isInput)
                ActionButton.Visibility = System.Windows.Visibility.Collapsed;
            else
                ActionButton.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// The root node's RegionPouziti picks a row of MoznaKombinaceRegionNormaElcor3, and column
        /// i of that row sets the visibility of combo item i. Any usage other than Region2 or
        /// Region4 leaves the items as they are.
        /// </summary>
        private void UpdateRegionItems()
        {
            switch ((RegionUsage)((PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).RegionPouziti)
            {
                case RegionUsage.Region2: 
                    // Every combo item must be a ComboBoxItem, and the matrix row needs at least
                    // as many columns as there are items, or the indexing fails.
                    for (int i = 0; i < RegionComboBox.Items.Count; i++)
                    {
                        if (Telves.Comms.Core.DataFabric.PARAM.KONST.MoznaKombinaceRegionNormaElcor3[2, i] == true)
                        {
                            ((ComboBoxItem)RegionComboBox.Items[i]).Visibility = Visibility.Visible;
                        }
                        else
                        {
                            ((ComboBoxItem)RegionComboBox.Items[i]).Visibility = Visibility.Collapsed;
                        }
                    }
                    break;

                // Region4 reads row 4 of the matrix, in the same way that Region2 reads row 2.
                case RegionUsage.Region4:
                    for (int i = 0; i < RegionComboBox.Items.Count; i++)
                    {
                        if (Telves.Comms.Core.DataFabric.PARAM.KONST.MoznaKombinaceRegionNormaElcor3[4, i] == true)
                        {
                            ((ComboBoxItem)RegionComboBox.Items[i]).Visibility = Visibility.Visible;
                        }
                        else
                        {
                            ((ComboBoxItem)RegionComboBox.Items[i]).Visibility = Visibility.Collapsed;
                        }
                    }
                    break;
            }
        }




        /// <summary>
        /// Only in edit mode is the tree rebuilt from the buffer; in other modes nothing is loaded,
        /// and the result just reports whether a DeviceTree already exists.
        /// </summary>
        public bool LoadTree(TreeView treeView, ListView listView, MemoryStream buffer, bool flag = true)
        {
            // buffer - buffer with serialized data

            if (owner.Mode == ViewMode.Edit)
            {
                // Set static parameter values from input data
                DeviceTree = PARAM.CreateTreeStructureFromDT(buffer, flag);
                // The owner gets the same tree instance before RefreshView runs.
                owner.Tree = DeviceTree;

                RefreshView();
            }
            // The method returns true whenever DeviceTree is non-null, which includes a tree kept
            // from an earlier load when not in edit mode.
            return (DeviceTree != null);
        }




        /// <summary>
        /// Replaces the TreeView contents with a copy of the root, its children and their children;
        /// deeper nodes are not shown. Each item gets the node's Tag, an icon chosen by type,
        /// device variant and oem, and the node text as both its header and its DataContext.
        /// </summary>
        public void BuildTreeView(PARAM.TreeStructure tree, TreeView treeView)
        {
            int i;
            TreeViewItem rootItem;
            int j;
            TreeViewItem groupItem;
            TreeViewItem leafItem;
            StackPanel rootPanel;
            Image rootImage;
            StackPanel groupPanel;
            Image groupImage;
            StackPanel leafPanel;
            Image leafImage;
            TextBlock rootText;
            TextBlock groupText;
            TextBlock leafText;
            if (treeView == null)
                return;
            treeView.Items.Clear();
            // Storing the source tree on the control lets handlers get back to the data from the
            // TreeView itself.
            treeView.Tag = tree;

            // root
            rootItem = null;
            rootItem = new TreeViewItem();
            rootItem.Tag = tree.Nodes[0].Tag;
            ((PARAM.OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeNodeStructure.TreeViewNode = rootItem;
            rootPanel = new StackPanel();
            rootPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            rootImage = new Image();
            // The icon source string joins a localized prefix, the icon path and a localized
            // suffix, and ImageSourceConverter turns that string into an ImageSource.
            rootImage.Source = new ImageSourceConverter().ConvertFromString(Localizer.Get(857943961) + GetIconPath(GetIconName(((PARAM.OBJEKTDATA)rootItem.Tag).Typ, tree.KonstParametry.VariantaPristroje, tree.KonstParametry.oem)) + Localizer.Get(857947915)) as ImageSource;
            rootImage.Height = 16;
            rootImage.Width = 16;
            rootText = new TextBlock();
            rootText.Text = tree.Nodes[0].Text;
            rootText.Margin = new System.Windows.Thickness(5, 0, 0, 0);
            rootPanel.Children.Add(rootImage);
            rootPanel.Children.Add(rootText);
            rootItem.Header = rootPanel;
            rootItem.DataContext = tree.Nodes[0].Text;
            if (tree != null && tree.Nodes.Count > 0 && treeView != null)
            {

                for (i = 0; i < tree.Nodes[0].Nodes.Count; i++)
                {

                    groupItem = new TreeViewItem();
                    groupItem.Tag = tree.Nodes[0].Nodes[i].Tag;
                    ((PARAM.OBJEKTDATA)tree.Nodes[0].Nodes[i].Tag).OwnerTreeNodeStructure.TreeViewNode = groupItem;
                    groupPanel = new StackPanel();
                    groupPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    groupImage = new Image();
                    groupImage.Source = new ImageSourceConverter().ConvertFromString(Localizer.Get(857943961) + GetIconPath(GetIconName(((PARAM.OBJEKTDATA)groupItem.Tag).Typ, tree.KonstParametry.VariantaPristroje, tree.KonstParametry.oem)) + Localizer.Get(857947915)) as ImageSource;
                    groupImage.Height = 16;
                    groupImage.Width = 16;
                    groupText = new TextBlock();
                    groupText.Text = tree.Nodes[0].Nodes[i].Text;
                    groupText.Margin = new System.Windows.Thickness(5, 0, 0, 0);
                    groupPanel.Children.Add(groupImage);
                    groupPanel.Children.Add(groupText);
                    groupItem.Header = groupPanel;
                    groupItem.DataContext = tree.Nodes[0].Nodes[i].Text;

                    for (j = 0; j < tree.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        // Each leaf is prepared before its visual item is built, and the call
                        // passes this.DeviceTree rather than the tree argument.
                        this.owner.PrepareNode(this.DeviceTree, tree.Nodes[0].Nodes[i].Nodes[j]);

                        leafItem = new TreeViewItem();
                        leafItem.Tag = tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                        ((PARAM.OBJEKTDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag).OwnerTreeNodeStructure.TreeViewNode = leafItem;
                        leafPanel = new StackPanel();
                        leafPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        leafImage = new Image();
                        leafImage.Source = new ImageSourceConverter().ConvertFromString(Localizer.Get(857943961) + GetIconPath(GetIconName(((PARAM.OBJEKTDATA)leafItem.Tag).Typ, tree.KonstParametry.VariantaPristroje, tree.KonstParametry.oem)) + Localizer.Get(857947915)) as ImageSource;
                        leafImage.Height = 16;
                        leafImage.Width = 16;
                        leafText = new TextBlock();
                        leafText.Text = tree.Nodes[0].Nodes[i].Nodes[j].Text;
                        leafText.Margin = new System.Windows.Thickness(5, 0, 0, 0);
                        leafPanel.Children.Add(leafImage);
                        leafPanel.Children.Add(leafText);
                        leafItem.Header = leafPanel;
                        leafItem.DataContext = tree.Nodes[0].Nodes[i].Nodes[j].Text;

                        groupItem.Items.Add(leafItem);
                    }
                    rootItem.Items.Add(groupItem);
                }
                // The root is attached only after all groups and leaves are in place; if the guard
                // fails, it is never added and the view stays empty.
                AddRootItem(treeView, null, rootItem);
            }
        }




        /// <summary>
        /// Nothing opens without a selected node, and control states are refreshed first so the
        /// menu matches the current selection.
        /// </summary>
        private void OnTreeRightClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (DeviceTree.SelectedNode != null)
            {
                UpdateControlStates();

                NodeContextMenu.IsOpen = true;
            }
                
        }
    }
}
