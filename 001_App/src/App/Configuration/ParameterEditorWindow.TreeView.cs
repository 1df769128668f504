/*
 * Builds and keeps in step the editor's object tree, its flat detail list and the tree's context
 * menu, all drawn from the shared TreeStructure held in Tree. LoadTree creates Tree from
 * serialized bytes and RefreshViews rebuilds both views from it, sorts them and shows details. The
 * two selection handlers keep the tree and the list pointing at the same OBJEKTDATA, and each one
 * unhooks the other's handler while it works so the views do not drive each other in a loop. Icons
 * for menu entries and list rows come from PNG resources embedded in the CommonCore assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonCore;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.IO;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window
    {
        /// <summary>
        /// Builds one context-menu entry for an available type, with its icon, name and enabled
        /// state, and the AvailableTyp kept in Tag so later code can read its Menu value. When the
        /// type's Menu is UNDEFINED, a Separator is returned instead of the MenuItem.
        /// </summary>
        private object CreateMenuItem(AvailableTyp avTyp)
        {
            bool isMenu = true;

            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = LoadEmbeddedImage(GetTypeName(avTyp));
            img.Height = 16;
            img.Width = 16;

            MenuItem mn = new MenuItem();
            mn.Header = avTyp.Nazev;
            mn.Tag = avTyp;
            mn.IsEnabled = avTyp.Enable;
            mn.FontSize = 14;
            mn.FontWeight = FontWeights.Bold;
            mn.Icon = img;
            
           // IsChecked is a nullable bool, so disabled entries are hidden only when the extra
           // check box is explicitly checked; an unchecked or indeterminate box, or a missing
           // panel, leaves them visible but greyed out.
           if (hostWindow.MaintenancePanel?.ExtraCheck.IsChecked == isMenu)
                if (!mn.IsEnabled)
                    mn.Visibility = Visibility.Collapsed;

            mn.Click += new System.Windows.RoutedEventHandler(AddObjectMenuItem_Click);

            if (avTyp.Menu == MENU.UNDEFINED)
                return new Separator();
            else
                return mn;
        }

        /// <summary>
        /// With no tree loaded, the menu offers the systems available for the TELVES OEM version.
        /// Otherwise it offers the ADD_SYSTEM entries for the selected node, and each of those gets
        /// a submenu listed for its own Menu value. The finished menu replaces the tree's previous
        /// one.
        /// </summary>
        private void BuildContextMenu()
        {                      
            System.Windows.Controls.ContextMenu cm = new System.Windows.Controls.ContextMenu();
            if (Tree == null)
            {
                List<AvailableTyp> ls = new TreeStructure().ListAvailableSystem(OEM_Version.TELVES);
                foreach (var ls1 in ls)
                    cm.Items.Add(CreateMenuItem(ls1));
            }
            else
            {
                List<AvailableTyp> ls = Tree.SelectedNode.ListAvailableVelicina(MENU.ADD_SYSTEM);
                foreach (var ls1 in ls)
                    cm.Items.Add(CreateMenuItem(ls1));

                // Separators are skipped by the type test, so only real entries get submenus; the
                // submenu items can themselves be separators.
                for (int i = 0; i < cm.Items.Count; i++)
                {
                    if (cm.Items[i] is MenuItem)
                    {
                        MENU mn = ((AvailableTyp)((MenuItem)cm.Items[i]).Tag).Menu;
                        List<AvailableTyp> ls2 = Tree.SelectedNode.ListAvailableVelicina(mn);
                        foreach (var ls1 in ls2)
                            ((MenuItem)cm.Items[i]).Items.Add(CreateMenuItem(ls1));
                    }
                }
            }
            ObjectTree.ContextMenu = cm;
        }
        
        /// <summary>
        /// Asks for confirmation before acting. A node with a parent is passed to TryProcessNode
        /// and the parent is then reselected. A parentless root can only be removed when the
        /// DeleteRootItem feature is on, which empties every view; otherwise a log message is
        /// shown.
        /// </summary>
        internal void DeleteSelectedObject()
        {
            OBJEKTDATA oPar = null;
            if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sSmazat + "\n" + Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Text + " ?") == EventReturn.YES)
            {
                if (Tree.SelectedNode.Tag.Parent != null)
                {
                    oPar = Tree.SelectedNode.Tag.Parent as OBJEKTDATA;
                    TryProcessNode(Tree.SelectedNode.Tag.OwnerTreeNodeStructure);
                    // Vyber see stejnymi daty
                    foreach (OBJEKTDATA veL in Tree.ListOfAll(null))
                    {
                        if (veL == oPar)
                        {
                            Tree.SelectedNode = veL.OwnerTreeNodeStructure;
                            break;
                        }
                    }
                }
                else if (hostWindow.IsFeatureEnabled(ViewModes.FeatureKind.DeleteRootItem))
                {
                    Tree = null;
                    ObjectTree.Items.Clear();
                    DetailList.Items.Clear();
                    CollapseAllPanels();
                    SetButtonsEnabled(false);
                }
                else
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sNelzeSmazat + " aplikace musi obsahovat nejméně 1 element.");
            }
            // oPar stays null when the user declines, the node was a root, or it had no OBJEKTDATA
            // parent, so the refresh runs only after a child was handled.
            if (oPar != null)
                RefreshForObject(oPar);
        }

        /// <summary>
        /// Runs only for Administrator access and expects the tree to already hold a root item. It
        /// compares tags by reference and searches at most three levels: the root, its children and
        /// their children. A root match also switches on the expand-all mode.
        /// </summary>
        internal void SelectItemByTag(object itemTag)
        {                      
            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Administrator)
            {
                if (((TreeViewItem)ObjectTree.Items[0]).Tag == itemTag)
                {
                    ((TreeViewItem)ObjectTree.Items[0]).IsExpanded = true;
                    ((TreeViewItem)ObjectTree.Items[0]).IsSelected = true;
                    ((TreeViewItem)ObjectTree.Items[0]).BringIntoView();
                    OnModeChecked(this.ExpandAllToggle, null);
                    return;
                }

                bool b = false;
                for (int i = 0; i < ((TreeViewItem)ObjectTree.Items[0]).Items.Count; i++)
                {
                    if (((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).Tag == itemTag)
                    {
                        ((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).IsExpanded = true;
                        ((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).BringIntoView();
                        ((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).IsSelected = true;
                        b = true;
                    }
                    else
                        for (int j = 0; j < ((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).Items.Count; j++)
                        {
                            // A grandchild match expands its parent child and selects the
                            // grandchild; b then ends the outer loop too, so the first match found
                            // wins.
                            if (((TreeViewItem)(((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).Items[j])).Tag == itemTag)
                            {
                                ((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).IsExpanded = true;
                                ((TreeViewItem)((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).Items[j]).BringIntoView();
                                ((TreeViewItem)((TreeViewItem)((TreeViewItem)ObjectTree.Items[0]).Items[i]).Items[j]).IsSelected = true;
                                b = true;
                                break;
                            }
                            else if (b) break;
                        }
                    if (b) break;
                }
            }
        }

        internal void RefreshViews()
        {
            // Does nothing without a loaded tree or outside Administrator access. Both selection
            // handlers are detached during the rebuild so that filling and sorting the views does
            // not fire selection logic against half-built data. They are reattached before
            // RefreshAll.
            if (Tree != null && hostWindow.CurrentAccess == ViewModes.AccessLevel.Administrator)
            {                
                this.ObjectTree.SelectedItemChanged -= OnTreeSelectionChanged;
                this.DetailList.SelectionChanged -= OnListSelectionChanged;
                this.Tree.listView = DetailList;
                BuildObjectTree(Tree, ObjectTree);
                FillListView(Tree, DetailList);                
                // The list is sorted ascending by whatever property the column's binding path
                // names, so changing that binding changes the default sort.
                string fieldName = ((System.Windows.Data.Binding)ListColumn173.DisplayMemberBinding).Path.Path;
                SortListView(fieldName, ListSortDirection.Ascending, DetailList);
                SortTreeItems(ObjectTree);
                UpdateNodeVisibility();
                ShowNodeDetails();
                this.DetailList.SelectionChanged += OnListSelectionChanged;
                this.ObjectTree.SelectedItemChanged += OnTreeSelectionChanged;
                RefreshAll();
            }
        }

        /// <summary>
        /// Root-level items are added directly to the TreeView, and then every root item is
        /// expanded and selected through ExpandItem without touching its children. A non-null
        /// parent just receives the item as a child.
        /// </summary>
        public void AddTreeItem(TreeView treeViewControl, TreeViewItem parent, TreeViewItem item)
        {
            //Without a parent the item is added at the root of the tree view.
            if (parent == null)
            {
                treeViewControl.Items.Add(item);
                foreach (TreeViewItem ti in treeViewControl.Items)
                {
                    if (ti == null)
                        continue;
                    ExpandItem(ti, false);
                    ti.IsExpanded = true;
                }
            }
            else //Add the node to the item parent node
                parent.Items.Add(item);
        }

        /// <summary>
        /// Rebuilds the list from every non-null quantity in the structure, one ListItemModel each.
        /// Any exception is shown as an error message, and rows added before the failure stay in
        /// the list.
        /// </summary>
        internal void FillListView(TreeStructure treeStructure, System.Windows.Controls.ListView listView)
        {
            if (listView != null)
            {                
                try
                {                    
                    listView.Items.Clear();
                    foreach (OBJEKTCISLODATA v in treeStructure.ListOfVeliciny(data => data != null))
                    {
                        ListItemModel mItem = new ListItemModel();
                        FillListItem(ref mItem, v);
                        listView.Items.Add(mItem);
                    }                    
                }
                catch (Exception ex)
                {
                    hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }
            }
        }

        /// <summary>
        /// Fills a list item with the icon, mark, name and visual address of the given object
        /// </summary>
        internal void FillListItem(ref ListItemModel xP, OBJEKTCISLODATA param)
        {
            xP.ImageData = GetTypeIcon(param.Typ);
            xP.Mark = CommonParam.dejOznaceniKoncovka(param);
            xP.Name = param.Nazev;
            xP.VisAddr = CommonParam.dejVisualAdr(param);
            xP.Tag = param;            
        }

        /// <summary>
        /// Replaces Tree with one built from the two byte arrays and refreshes the views; the
        /// refresh itself only happens for Administrator access.
        /// </summary>
        public void LoadTree(byte[] tStruct, byte[] bJson)
        {
            Tree = TreeStructure.CreateTreeStructureFromArray(tStruct, bJson, EXP: false);
            RefreshViews();
        }
                
        /// <summary>
        /// Get the icon of the given type as a BitmapImage
        /// loaded from the embedded resources.
        /// </summary>
        /// <param name="enTyp">The object type</param>
        /// <returns></returns>
        private BitmapImage GetTypeIcon(TYP enTyp)
        {            
            // The type is narrowed to a byte, mapped to an icon kind and then to a base name;
            // ".png" is appended here, and LoadEmbeddedImage adds the namespace prefix.
            string resPath = CommonCore.Ikony.DejStringIkony(CommonCore.Ikony.DejTypIcony((Byte)enTyp)) + ".png";
            return LoadEmbeddedImage(resPath);
        }

        /// <summary>
        /// Loads a PNG from the manifest resources of the CommonCore assembly. A missing resource
        /// raises an IOException that names the full resource path.
        /// </summary>
        internal BitmapImage LoadEmbeddedImage(string resPath)
        {
            Assembly asm = typeof(CommonCore.Properties.Resources).Assembly;
            string qualified = "CommonCore.Ikony.Release." + resPath;
            using (Stream stream = asm.GetManifestResourceStream(qualified))
            {
                if (stream == null)
                    throw new IOException("Embedded resource '" + qualified + "' is missing.");
                BitmapImage image = new BitmapImage();
                image.BeginInit(); // We surround the BitmapImage initialization with a BeginInt and a EndInit call to avoid unnecessary recalculation when modifying properties.
                image.StreamSource = stream;
                // OnLoad makes the image decode fully during EndInit, which lets the using block
                // dispose the stream before the image is shown.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                return image;
            }
        }

        /// <summary>
        /// Expand and select item tvi, and when requested
        /// also expand its children
        /// </summary>
        /// <param name="tvi">A TreeViewItem to expand</param>
        /// <param name="isSelected">To also expand the children </param>
        public void ExpandItem(TreeViewItem tvi, bool isSelected)
        {
            // With isSelected true, the method recurses through every TreeViewItem descendant,
            // expanding each one. Because each call selects its own item last, the selection ends
            // on tvi itself after the whole recursion.
            TreeViewItem tmpItem;
            if (isSelected)
            {
                foreach (object subItem in tvi.Items)
                    if ((tmpItem = (subItem as TreeViewItem)) != null)
                    {
                        ExpandItem(tmpItem, isSelected);
                        tmpItem.IsExpanded = true;
                    }
            }
            tvi.IsExpanded = true;
            tvi.IsSelected = true;
        }

        /// <summary>
        /// With isSelected true, every TreeViewItem descendant is collapsed recursively, while the
        /// item passed in is left expanded and selected.
        /// </summary>
        public void CollapseItem(TreeViewItem tvi, bool isSelected)
        {
            TreeViewItem tmpItem;
            if (isSelected)
            {
                foreach (object subItem in tvi.Items)
                    if ((tmpItem = (subItem as TreeViewItem)) != null)
                    {
                        CollapseItem(tmpItem, isSelected);
                        tmpItem.IsExpanded = false;
                    }
            }
            tvi.IsExpanded = true;
            tvi.IsSelected = true;
        }

        /// <summary>
        /// Method called when changing the selected item in the 
        /// tree view control
        /// </summary>
        /// <param name="sender"> the sender object</param>
        /// <param name="e">An eventargs representing the current item collection</param>
        private void OnTreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The list handler is detached while syncing so that list selection changes made here
            // do not run OnListSelectionChanged and feed back into the tree.
            DetailList.SelectionChanged -= OnListSelectionChanged;
            SyncTreeSelection();
            // SelectedItem is null when the tree's selection is cleared. In that case
            // Tree.SelectedNode and SelectedObject keep their old values, but details are still
            // redrawn.
            if ((TreeViewItem)(((TreeView)sender).SelectedItem) != null)
            {
                Tree.SelectedNode = ((OBJEKTDATA)((TreeViewItem)(((TreeView)sender).SelectedItem)).Tag).OwnerTreeNodeStructure;
                SelectedObject = (OBJEKTDATA)((TreeViewItem)(((TreeView)sender).SelectedItem)).Tag;
            }
            DetailList.SelectionChanged += OnListSelectionChanged;
            ShowNodeDetails();
        }

        /// <summary>
        /// Method called when changing the selected item in the 
        /// list view control
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">An events representing the current selected items in the control</param>
        private void OnListSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A cleared list selection is ignored. The tree handler is detached because
            // SelectItemByTag sets IsSelected on tree items, which would otherwise re-enter
            // OnTreeSelectionChanged.
            if (DetailList.SelectedItem != null)
            {
                this.ObjectTree.SelectedItemChanged -= OnTreeSelectionChanged;
                Tree.SelectedNode = ((OBJEKTDATA)((ListItemModel)DetailList.SelectedItem).Tag).OwnerTreeNodeStructure;
                SelectedObject = (OBJEKTDATA)((ListItemModel)DetailList.SelectedItem).Tag;
                SelectItemByTag(((ListItemModel)DetailList.SelectedItem).Tag);
                ShowNodeDetails();
                this.ObjectTree.SelectedItemChanged += OnTreeSelectionChanged;
            }
        }

    }
}
