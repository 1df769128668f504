/*
 * Keeps a TreeView (ErrorTree) and a ListView (ObjectList) in step with the loaded TreeStructure
 * held in ParamTree. LoadTree builds that structure from two byte arrays. RebuildViews then fills
 * and sorts both views and reapplies the selected node while their selection handlers are
 * detached. A selection in either view sets ParamTree.SelectedNode and SelectedObject, and each
 * handler unhooks the other view's handler while it mirrors the change. The Insert context menu
 * and node deletion also work from ParamTree.SelectedNode.
 */
using CommonCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Application = System.Windows.Application;
using CommonParam = CommonCore.CommonParam;

namespace App.ParamEditor
{
    /// <summary>
    /// Interakční logika pro ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// A new menu replaces ErrorTree's previous one on every call, so entries never pile up
        /// across calls.
        /// </summary>
        private void BuildContextMenu()
        {
            ContextMenu myContextMenu = new ContextMenu();

            // With no tree loaded, the menu is a flat list of the types available for both
            // systems, with no submenus.
            if (ParamTree == null)
            {
                List<AvailableTyp> availableTypList =
                    new TreeStructure().ListAvailableSystem(OEM_Version.SYSTEM_BOTH);
                foreach (AvailableTyp t in availableTypList)
                {
                    myContextMenu.Items.Add(CreateMenuItem(t));
                }
            }
            else if (ParamTree.SelectedNode != null)
            {
                // With a tree loaded and a node selected (else the menu is empty, as the Insert
                // key's handler asks for one), the first-level entries come from its POPUP1
                // list. Each entry then gets a submenu built from the Menu value of its
                // AvailableTyp tag.
                List<AvailableTyp> availableTypList = ParamTree.SelectedNode.ListAvailableVelicina(MENU.POPUP1);
                foreach (AvailableTyp t in availableTypList)
                {
                    myContextMenu.Items.Add(CreateMenuItem(t));
                }
                for (int i = 0; i < myContextMenu.Items.Count; i++)
                {
                    // Items that are not MenuItem get no submenu. For each MenuItem, the Tag is
                    // cast to AvailableTyp, so CreateMenuItem must store one there.
                    if (myContextMenu.Items[i] is MenuItem)
                    {
                        MENU
                            menu = (((AvailableTyp)((MenuItem)myContextMenu.Items[i]).Tag).Menu);
                        List<AvailableTyp> availableTypListx = ParamTree.SelectedNode.ListAvailableVelicina(menu);
                        foreach (AvailableTyp t in availableTypListx)
                        {
                            ((MenuItem)myContextMenu.Items[i]).Items.Add(CreateMenuItem(t));
                        }
                    }
                }
            }
            // This is assigned even when the menu is empty, which clears any stale entries.
            ErrorTree.ContextMenu = myContextMenu;
        }

        /// <summary>
        /// ParamTree and its SelectedNode are dereferenced before any check, so both must be set
        /// when this is called.
        /// </summary>
        internal void DeleteSelected()
        {
            OBJEKTDATA Objektkterej = null;
            if (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sSmazat + @" """ + ParamTree.SelectedNode.Tag.OwnerTreeNodeStructure.Text + @""" ?") == EventReturn.YES)
            {
                if (ParamTree.SelectedNode.Tag.Parent != null)
                {
                    // The parent is captured before removal, so it can be found and selected once
                    // its child is gone.
                    Objektkterej = ParamTree.SelectedNode.Tag.Parent;
                    TryRemoveNode(ParamTree.SelectedNode.Tag.OwnerTreeNodeStructure);
                    // The remaining objects are compared by reference, so the parent node is
                    // selected only if it is still in the tree after TryRemoveNode.
                    foreach (OBJEKTDATA mno in ParamTree.ListOfAll())
                        if (mno == Objektkterej)
                        {
                            ParamTree.SelectedNode = mno.OwnerTreeNodeStructure;
                            break;
                        }
                }
                else
                {
                    // A node without a parent is the root. Deleting it drops the whole structure,
                    // clears both views, hides the panels and disables the buttons, but only when
                    // the DeleteRoot feature is licensed.
                    if (hostWindow.IsFeatureLicensed(AppConstants.FeatureFlag.DeleteRoot))
                    {
                        ParamTree = null;
                        ErrorTree.Items.Clear();
                        ObjectList.Items.Clear();
                        HideAllPanels();

                        SetButtonsEnabled(false);
                    }
                    else
                        hostWindow.ShowMessage(CommonCore.Properties.Resources.sNelzeSmazat + Environment.NewLine + "(" + CommonCore.Properties.Resources.sNemuzeteSmazatPolozkyKteraJeVPrave4NevtaPage + ")");

                }


            }
            // Objektkterej stays null when the user declines or the root is removed, so a refresh
            // follows only the deletion of a child.
            if (Objektkterej != null)
                RefreshForObject(Objektkterej);

        }

        /// <summary>
        /// Searches only three levels (the first root item, its children and their children),
        /// comparing Tag by reference. ErrorTree must hold at least one item. Nothing happens
        /// outside the Parameters view.
        /// </summary>
        internal void SelectTreeItem(object objektdata)
        {
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.Parameters)
            {
                bool found = false;
                if (((TreeViewItem)ErrorTree.Items[0]).Tag == objektdata)
                {
                    ((TreeViewItem)ErrorTree.Items[0]).IsExpanded = true;
                    ((TreeViewItem)ErrorTree.Items[0]).IsSelected = true;
                    ((TreeViewItem)ErrorTree.Items[0]).BringIntoView();
                    // A match on the root is handled as if ExpandToggle2 had been checked, with
                    // null event arguments.
                    OnModeRadioChecked(ExpandToggle2, null);
                }
                else
                {
                    for (int i = 0; i < ((TreeViewItem)ErrorTree.Items[0]).Items.Count; i++)
                    {
                        if (((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).Tag == objektdata)
                        {
                            ((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).IsExpanded = true;
                            ((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).BringIntoView();
                            ((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).IsSelected = true;
                            found = true;
                            break;
                        }
                        for (var j = 0; j < ((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).Items.Count; j++)
                        {
                            // A grandchild match expands its parent item so the grandchild becomes
                            // visible, then scrolls to it and selects it.
                            if (((TreeViewItem)((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).Items[j]).Tag == objektdata)
                            {
                                ((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).IsExpanded = true;
                                ((TreeViewItem)((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).Items[j]).BringIntoView();
                                ((TreeViewItem)((TreeViewItem)((TreeViewItem)ErrorTree.Items[0]).Items[i]).Items[j]).IsSelected = true;
                                found = true;
                                break;
                            }
                            if (found)
                                break;
                        }
                        // The found flag lets the outer loop stop after the inner loop has broken
                        // out.
                        if (found)
                            break;

                    }


                }
            }
        }

        internal void RebuildViews()
        {
            if ((ParamTree != null) && (hostWindow.CurrentViewState == AppConstants.ViewMode.Parameters))
            {
                // Both handlers are removed first, so clearing, filling and sorting the views
                // cannot fire them and overwrite ParamTree.SelectedNode midway. They are
                // reattached only after ApplySelectedNode has run.
                ErrorTree.SelectedItemChanged -= OnTreeSelectionChanged;
                ObjectList.SelectionChanged -= OnListSelectionChanged;


                ParamTree.listView = ObjectList;
                BuildTree(ParamTree, ErrorTree);

                FillListView(ParamTree, ObjectList);
                // sort
                string prop = ((Binding)NameColumn.DisplayMemberBinding).Path.Path;
                SortListView(prop, ListSortDirection.Ascending, ObjectList);
                SortTreeItems(ErrorTree);

                UpdateViewState();
                ApplySelectedNode();

                ObjectList.SelectionChanged += OnListSelectionChanged;


                ErrorTree.SelectedItemChanged += OnTreeSelectionChanged;

                RefreshValidation();
            }
        }

        /// <summary>
        /// With a null parent, top becomes a root item, and every root is expanded and marked
        /// selected in turn. ExpandRecursive is called with false, so their descendants are left as
        /// they are. With a parent, top is simply appended.
        /// </summary>
        public void AddTreeItem(TreeView treeView1, TreeViewItem parent, TreeViewItem top)
        {
            if (parent == null)
            {
                treeView1.Items.Add(top);
                foreach (TreeViewItem it in treeView1.Items)
                {
                    if (it != null)
                    {
                        ExpandRecursive(it, false);
                        it.IsExpanded = true;
                    }
                }
            }
            else
                parent.Items.Add(top);
        }

        /// <summary>
        /// Does nothing when listView1 is null. A DisplayItem is added for each non-null entry from
        /// ListOfVeliciny. An exception is shown to the user and leaves the items added up to that
        /// point.
        /// </summary>
        internal void FillListView(TreeStructure structure, ListView listView1)
        {
            if (listView1 != null)
            {
                try
                {
                    listView1.Items.Clear();
                    TreeStructure ts = structure;
                    foreach (OBJEKTCISLODATA ocd in ts.ListOfVeliciny(a => a != null))
                    {
                        var m = new DisplayItem();
                        PopulateItem(ref m, ocd);
                        listView1.Items.Add(m);
                    }
                }
                catch (Exception ex)
                {
                    hostWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }

            }
        }

        internal void PopulateItem(ref DisplayItem m, OBJEKTCISLODATA ocd)
        {
            // ocd is cast to OBJEKTDATA for the icon and the visual address, so each entry must be
            // of that type.
            m.ImageData = LoadTypeIcon(((OBJEKTDATA)ocd).Typ);
            m.Mark = CommonParam.dejOznaceniKoncovka(ocd);
            m.Name = ocd.Nazev;
            m.VisAddr = CommonParam.dejVisualAdr((OBJEKTDATA)ocd);
            m.Tag = ocd;
        }

        /// <summary>
        /// The views refresh at once only in the Parameters view, because RebuildViews checks the
        /// view state.
        /// </summary>
        public void LoadTree(byte[] pole, byte[] poleOp)
        {
            ParamTree = TreeStructure.CreateTreeStructureFromArray(pole, poleOp, false);
            RebuildViews();
        }


        private BitmapImage LoadTypeIcon(TYP typ)
        {
            // The icon name is derived from the type's byte value, then a ".png" suffix is added.
            string strIkona = Ikony.DejStringIkony(Ikony.DejTypIcony((byte)typ)) + ".png";


            return LoadBitmapResource(strIkona);
        }

        internal BitmapImage LoadBitmapResource(string filename)
        {
            // Images are read from the resources embedded in the CommonCore assembly, under
            // PictureTreeFolder. A missing image throws IOException instead of returning null.
            Assembly a = typeof(CommonCore.Properties.Resources).Assembly;
            string search = CommonCore.CommonRun.PictureTreeFolder + filename;
            using (var s = a.GetManifestResourceStream(search))
            {
                if (s == null) throw new System.IO.IOException("Chybi obrazek: " + search + ".");

                var img = new BitmapImage();

                img.BeginInit();
                img.StreamSource = s;
                // OnLoad makes EndInit read the whole stream, so the image stays usable after the
                // using block disposes it.
                img.CacheOption = BitmapCacheOption.OnLoad;

                img.EndInit();

                return img;
            }
        }


        /// <summary>
        /// With Expand false, only twi is expanded and selected. With true, every descendant is
        /// expanded depth first before that. The hard cast throws on any child that is not a
        /// TreeViewItem.
        /// </summary>
        public void ExpandRecursive(TreeViewItem twi, bool Expand)
        {
            if (Expand == true)
                foreach (object w in twi.Items)
                {
                    TreeViewItem twic = (TreeViewItem)w;
                    if (twic != null)
                    {
                        ExpandRecursive(twic, Expand);
                        twic.IsExpanded = true;
                    }
                }

            twi.IsExpanded = true;
            twi.IsSelected = true;
        }

        /// <summary>
        /// With Expand true, all descendants are collapsed. twi itself is still set expanded and
        /// selected, so its direct children remain listed.
        /// </summary>
        public void CollapseRecursive(TreeViewItem twi, bool Expand)
        {
            if (Expand == true)
                foreach (object w in twi.Items)
                {
                    TreeViewItem twic = (TreeViewItem)w;
                    if (twic != null)
                    {
                        CollapseRecursive(twic, Expand);
                        twic.IsExpanded = false;
                    }
                }

            twi.IsExpanded = true;
            twi.IsSelected = true;
        }


        private void OnTreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The list handler is detached while the tree selection is mirrored, so changes to the
            // list's selection cannot call back into OnListSelectionChanged.
            ObjectList.SelectionChanged -= OnListSelectionChanged;
            SyncSelectedTreeItems();
            // A null selection, as after clearing, leaves ParamTree.SelectedNode and
            // SelectedObject unchanged.
            if (((TreeViewItem)((TreeView)sender).SelectedItem) != null)
            {
                ParamTree.SelectedNode = ((OBJEKTDATA)((TreeViewItem)((TreeView)sender).SelectedItem).Tag).OwnerTreeNodeStructure;
                SelectedObject = (OBJEKTDATA)((TreeViewItem)((TreeView)sender).SelectedItem).Tag;
            }
            ObjectList.SelectionChanged += OnListSelectionChanged;
            ApplySelectedNode();
        }


        private void OnListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null list selection is ignored. Otherwise the tree handler is detached while
            // SelectTreeItem moves the tree's selection, so OnTreeSelectionChanged does not run a
            // second time for the same object.
            if (ObjectList.SelectedItem != null)
            {
                ErrorTree.SelectedItemChanged -= OnTreeSelectionChanged;

                ParamTree.SelectedNode = ((OBJEKTDATA)((DisplayItem)ObjectList.SelectedItem).Tag).OwnerTreeNodeStructure;
                SelectedObject = (OBJEKTDATA)((DisplayItem)ObjectList.SelectedItem).Tag;

                SelectTreeItem(((DisplayItem)ObjectList.SelectedItem).Tag);
                ApplySelectedNode();
                ErrorTree.SelectedItemChanged += OnTreeSelectionChanged;
            }
        }
    }
}
