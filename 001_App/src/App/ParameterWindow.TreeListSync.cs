/*
 * Keeps a parameter tree view and a flat, sortable list of the same parameter objects in step with
 * each other. Binary structure and value arrays become a tree model, which RefreshView2 renders
 * into both controls and then sorts. Picking a list row finds the tree item whose Tag is the same
 * object, and picking a tree item updates the list selection. Each handler briefly unsubscribes
 * the other view's handler so that one change does not bounce between the views. Both handlers
 * store the chosen object and its owning tree node as shared state.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using CommonCore;
using CommonCore.Properties;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Searches only the root, its children and their children, so deeper objects are never
        /// found. Tags are compared by reference, so the caller must pass the same object that was
        /// stored when the item was built.
        /// </summary>
        internal void SelectNodeByTag(object tag)
        {
            if (host.Device == DisplayMode.Cancel.Tree)
            {
                bool found = false;
                // Assumes the tree already has at least one item; on an empty tree this indexing
                // throws.
                TreeViewItem root = (TreeViewItem)NavigationTree.Items[0];
                if (root.Tag == tag)
                {
                    root.IsExpanded = true;
                    root.IsSelected = true;
                    root.BringIntoView();
                    // A root match also runs the toggle handler as if ExpandToggle had changed,
                    // with no event arguments.
                    OnToggleChecked(ExpandToggle, null);
                }
                else
                {
                    for (int i = 0; i < root.Items.Count; i++)
                    {
                        TreeViewItem child = (TreeViewItem)root.Items[i];
                        if (child.Tag == tag)
                        {
                            child.IsExpanded = true;
                            child.BringIntoView();
                            child.IsSelected = true;
                            // This break leaves the outer loop directly, so the found flag is only
                            // needed for matches one level deeper.
                            break;
                        }

                        for (int j = 0; j < child.Items.Count; j++)
                        {
                            TreeViewItem leaf = (TreeViewItem)child.Items[j];
                            if (leaf.Tag == tag)
                            {
                                // The parent is expanded so the grandchild is realized and visible
                                // before it is scrolled into view.
                                child.IsExpanded = true;
                                leaf.BringIntoView();
                                leaf.IsSelected = true;
                                found = true;
                                break;
                            }
                        }

                        if (found)
                            break;
                    }
                }
            }
        }

        internal void RefreshView2()
        {
            if (ParamTree != null && host.Device == DisplayMode.Cancel.Tree)
            {
                // Both handlers stay detached while the views are cleared, refilled and sorted, so
                // the rebuild does not run selection sync against half-built controls.
                NavigationTree.SelectedItemChanged -= OnTreeSelectionChanged;
                detailList.SelectionChanged -= OnListSelectionChanged;
                ParamTree.listView = detailList;
                BuildTreeView(ParamTree, NavigationTree);
                FillItemList(ParamTree, detailList);
                // The list is sorted by the property path of NameColumn's binding, so changing
                // that binding also changes the sort key.
                string sortPath = ((Binding)NameColumn.DisplayMemberBinding).Path.Path;
                SortListView(sortPath, ListSortDirection.Ascending, detailList);
                SortTreeItems(NavigationTree);
                UpdateDetailVisibility();
                UpdateDetailsForSelectedNode();
                detailList.SelectionChanged += OnListSelectionChanged;
                NavigationTree.SelectedItemChanged += OnTreeSelectionChanged;
                RefreshModel();
            }
        }

        public void AddTreeItem(TreeView treeView, TreeViewItem parent, TreeViewItem item)
        {
            if (parent == null)
            {
                treeView.Items.Add(item);
                // Adding a top-level item expands and selects every top-level item, without
                // recursion; with several roots, the last one visited ends up selected.
                foreach (TreeViewItem node in treeView.Items)
                {
                    if (node == null)
                        continue;
                    ExpandRecursively(node, false);
                    node.IsExpanded = true;
                }
            }
            else
            {
                parent.Items.Add(item);
            }
        }

        internal void FillItemList(TreeStructure tree, ListView listView)
        {
            if (listView == null)
                return;

            try
            {
                listView.Items.Clear();
                // Only non-null objects become rows, each tagged with the object itself so that
                // the tree can be matched by reference.
                foreach (OBJEKTCISLODATA obj in tree.ListOfVeliciny(o => o != null))
                {
                    DisplayItem row = new DisplayItem();
                    FillRow(ref row, obj);
                    listView.Items.Add(row);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through the host instead of being thrown, and the list
                // keeps whatever rows were added before the error.
                host.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }

        internal void FillRow(ref DisplayItem row, OBJEKTCISLODATA obj)
        {
            // A missing icon resource throws from LoadResourceImage, which aborts the fill in
            // FillItemList.
            row.ImageData = GetTypeIcon(((OBJEKTDATA)obj).Typ);
            row.Mark = CommonParam.dejOznaceniKoncovka(obj);
            row.Name = obj.Nazev;
            row.VisAddr = CommonParam.dejVisualAdr((OBJEKTDATA)obj);
            row.Tag = obj;
        }

        public void LoadTreeFromArrays(byte[] structureData, byte[] valueData)
        {
            // The arrays replace the whole model, but both views are rebuilt only in the tree
            // display mode.
            ParamTree = Telves.Comms.Core.DataFabric.PARAM.CreateTreeStructureFromArray(structureData, valueData, false);
            RefreshView2();
        }

        private BitmapImage GetTypeIcon(TYP type)
        {
            string resourceName = Ikony.DejStringIkony(Ikony.DejTypIcony((byte)type)) + StringTable.Get(-434644946);
            return LoadResourceImage(resourceName);
        }

        internal BitmapImage LoadResourceImage(string imageName)
        {
            Assembly assembly = typeof(CommonCore.Properties.Resources).Assembly;
            string resourcePath = StringTable.Get(-434644955) + imageName;
            using (Stream stream = assembly.GetManifestResourceStream(resourcePath))
            {
                // GetManifestResourceStream returns null when the assembly has no resource of that
                // name.
                if (stream == null)
                    throw new IOException(StringTable.Get(-434644744) + resourcePath + StringTable.Get(-434644762));

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;
                // OnLoad decodes the image fully during EndInit, which is needed because the
                // stream is disposed when the using block ends.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                return image;
            }
        }

        public void ExpandRecursively(TreeViewItem item, bool recursive)
        {
            // With recursion, descendants are expanded depth first; in either case the item itself
            // ends up expanded and selected.
            if (recursive)
            {
                foreach (TreeViewItem child in item.Items)
                {
                    if (child == null)
                        continue;
                    ExpandRecursively(child, recursive);
                    child.IsExpanded = true;
                }
            }
            item.IsExpanded = true;
            item.IsSelected = true;
        }

        public void CollapseRecursively(TreeViewItem item, bool recursive)
        {
            // With recursion, descendants are collapsed depth first; the item itself stays
            // expanded and selected, so its direct children remain in view.
            if (recursive)
            {
                foreach (TreeViewItem child in item.Items)
                {
                    if (child == null)
                        continue;
                    CollapseRecursively(child, recursive);
                    child.IsExpanded = false;
                }
            }
            item.IsExpanded = true;
            item.IsSelected = true;
        }

        private void OnTreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only the list handler is detached, because SyncListSelection changes the list
            // selection and would otherwise trigger a tree search back.
            detailList.SelectionChanged -= OnListSelectionChanged;
            SyncListSelection();
            TreeViewItem selected = (TreeViewItem)((TreeView)sender).SelectedItem;
            if (selected != null)
            {
                // Every tree item must carry an OBJEKTDATA as its Tag, or this cast throws.
                ParamTree.SelectedNode = ((OBJEKTDATA)selected.Tag).OwnerTreeNodeStructure;
                currentObject = (OBJEKTDATA)selected.Tag;
            }
            detailList.SelectionChanged += OnListSelectionChanged;
            UpdateDetailsForSelectedNode();
        }

        private void OnListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the list selection leaves the tree and the shared state unchanged.
            if (detailList.SelectedItem != null)
            {
                // The tree handler is detached because SelectNodeByTag selects a tree item, which
                // would otherwise re-sync the list.
                NavigationTree.SelectedItemChanged -= OnTreeSelectionChanged;
                DisplayItem row = (DisplayItem)detailList.SelectedItem;
                ParamTree.SelectedNode = ((OBJEKTDATA)row.Tag).OwnerTreeNodeStructure;
                currentObject = (OBJEKTDATA)row.Tag;
                SelectNodeByTag(row.Tag);
                UpdateDetailsForSelectedNode();
                NavigationTree.SelectedItemChanged += OnTreeSelectionChanged;
            }
        }
    }
}
