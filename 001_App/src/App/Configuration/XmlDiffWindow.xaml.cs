/*
 * Shows two dropped config files side by side as XML trees, reduced to the parts that differ. A
 * compare click takes the first two paths from the FileDropControl in contentHost and has a
 * ParameterEditorWindow build a TreeStructure for each file. TreeStructureXML turns each
 * TreeStructure into XML, and top-level elements with a deep-equal twin on the other side are
 * dropped. The remaining elements become TreeViews whose items are paired by position, with
 * mismatches painted IndianRed, and PruneUnchanged then strips the unmarked branches. The
 * generated XML, the paths and the editor stay in fields, so later save, expand and navigation
 * clicks work on the last compare.
 */
#pragma warning disable CS1591
#pragma warning disable CS1587

using static Telves.Comms.Core.DataFabric.PARAM;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for XmlDiffWindow.xaml
    /// </summary>
    public sealed partial class XmlDiffWindow : System.Windows.Window {
        /// <summary>
        /// Created anew on each compare; OnSyncCheckBoxChanged uses it to expand or collapse the
        /// trees, so it is null until the first compare has run.
        /// </summary>
        private ParameterEditorWindow parameterEditor;
        /// <summary>
        /// Receives every log message this window shows.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// XML generated from the config file on the left side
        /// </summary>
        private String leftXml;
        /// <summary>
        /// XML generated from the config file on the right side
        /// </summary>
        private String rightXml;

        /// <summary>
        /// path of the config file selected on the left side
        /// </summary>
        private String leftPath;
        /// <summary>
        /// path of the config file selected on the right side
        /// </summary>
        private String rightPath;

        /// <summary>
        /// List of all TreeViewItems whose header matches the searched text
        /// </summary>
        private List<TreeViewItem> searchResults = new List<TreeViewItem>(); // Default constructor: empty list

        /// <summary>
        /// Position in the searchResults list
        /// </summary>
        private int searchIndex = -1;

        /// <summary>
        /// Initializing.
        /// </summary>
        public XmlDiffWindow(MainWindow k)
        {
            InitializeComponent();
            base.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.mainWindow = k;

            // Each reset gives a new, empty FileDropControl; OnCompareClick reads DroppedFilePaths
            // from whatever control contentHost holds at click time.
            ResetDropArea();

            // Save, sync and both navigation buttons stay off until a compare has taken two
            // dropped paths, since they rely on the fields that step fills.
            saveButton.IsEnabled = false;
            syncCheckBox.IsEnabled = false;
            leftNavButton.IsEnabled = false;
            rightNavButton.IsEnabled = false;
        }

        public void OnCommandExecuted(Object k, ExecutedRoutedEventArgs q) {
        }

        private void OnCloseExecuted(Object k, ExecutedRoutedEventArgs q) {
            Close();
        }

        /// <summary>
        /// Button pressed: Update the TreeViews.
        /// </summary>
        private void OnCompareClick(Object k, RoutedEventArgs q) {
            // Unchecking here makes the new trees start with sync off; the buttons are turned back
            // on below only when two paths are found.
            saveButton.IsEnabled = false;
            syncCheckBox.IsChecked = false;
            leftNavButton.IsEnabled = false;
            rightNavButton.IsEnabled = false;

            // check if two files are dropped into the window         
            if (((FileDropControl)contentHost.Content).DroppedFilePaths == null) {
                mainWindow.ShowLogMessage(ResourceStrings.jj(-103252163));
                return;
            }
            // Exactly one path is refused, and with more than two only the first two are used. An
            // empty array passes both checks and goes on with the default paths set below.
            if (((FileDropControl)contentHost.Content).DroppedFilePaths.Length == 1) {
                mainWindow.ShowLogMessage(ResourceStrings.jj(-103252154));
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;


            // Defaults used when fewer than two paths were dropped; the block below replaces them
            // otherwise.
            leftPath = ResourceStrings.jj(-103252781);
            rightPath = ResourceStrings.jj(-103252938);

            parameterEditor = new ParameterEditorWindow();


            if (((FileDropControl)contentHost.Content).DroppedFilePaths.Length > 1) {
                leftPath = ((FileDropControl)contentHost.Content).DroppedFilePaths[0];
                rightPath = ((FileDropControl)contentHost.Content).DroppedFilePaths[1];

                leftNameLabel.Content = leftPath;
                rightNameLabel.Content = rightPath;

                saveButton.IsEnabled = true;
                syncCheckBox.IsEnabled = true;
                leftNavButton.IsEnabled = true;
                rightNavButton.IsEnabled = true;
            }

            // Each file is read into a TreeStructure and written out as an XML string, and the
            // strings are kept for OnSaveClick.
            TreeStructure tsrc = parameterEditor.CreateTree(leftPath);
            TreeStructure tarc = parameterEditor.CreateTree(rightPath);

            leftXml = new TreeStructureXML().ParamAsXML(tsrc);
            rightXml = new TreeStructureXML().ParamAsXML(tarc);

            XDocument xmlSource = XDocument.Parse(leftXml);
            XDocument xmlArchive = XDocument.Parse(rightXml);

            // The XDocument copy constructor gives separate copies, so elements can be removed
            // from the copies while the parsed originals stay whole.
            XDocument xmlsc = new XDocument(xmlSource);
            XDocument xmlac = new XDocument(xmlArchive);

            // Each copy is checked against the untouched original of the other side. If the second
            // call used xmlsc, the elements just removed from it could no longer be found, and the
            // right tree would keep them.
            RemoveEqualElements(xmlsc, xmlArchive);
            RemoveEqualElements(xmlac, xmlSource);
            // create treeview            
            BuildTree(xmlsc, leftTree);
            BuildTree(xmlac, rightTree);

            // Items are paired by position, not by name, so one inserted element shifts every
            // later pair and can mark all of them.
            CompareTrees(leftTree, rightTree);


            // Pruning runs after marking because it reads the IndianRed backgrounds to decide what
            // stays.
            PruneUnchanged(leftTree);
            PruneUnchanged(rightTree);

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Save the generated XML next to both config files.
        /// </summary>
        private void OnSaveClick(Object k, RoutedEventArgs q) {
            // ChangeExtension swaps each config file's extension for the one from ResourceStrings,
            // so the full generated XML, not just the diff, is written beside its source,
            // overwriting any file of that name.
            File.WriteAllText(Path.ChangeExtension(leftPath, ResourceStrings.jj(-103252512)), leftXml);
            File.WriteAllText(Path.ChangeExtension(rightPath, ResourceStrings.jj(-103252512)), rightXml);
            mainWindow.ShowLogMessage(ResourceStrings.jj(-103252483));
        }

        /// <summary>
        /// Put a fresh drop area into the content host.
        /// </summary>
        private void ResetDropArea() {
            contentHost.Content = new FileDropControl();
        }

        /// <summary>
        /// Classic xml tree view.
        /// </summary>
        private void BuildTree(XDocument k, TreeView q) {
            // Clearing first lets a repeated compare replace the previous trees. Only the root is
            // expanded; its subitems start collapsed.
            q.Items.Clear();
            if (k.Root != null) {
                TreeViewItem item = new TreeViewItem { Header = k.Root.Name.ToString() };
                AddChildNodes(k.Root, item);
                q.Items.Add(item);

                item.IsExpanded = true;
            }
        }

        /// <summary>
        /// What are the kids of it?
        /// </summary>
        private void AddChildNodes(XElement k, TreeViewItem q) {
            // Nodes() yields elements and text but not attributes, so attributes never appear, and
            // comments or other node kinds are skipped. For example, <a>5</a> becomes item a with
            // the child item 5.
            foreach (XNode XElem in k.Nodes()) {
                if (XElem is XElement) {
                    XElement elem = (XElement)XElem;
                    TreeViewItem item = new TreeViewItem { Header = elem.Name.ToString() };
                    q.Items.Add(item);

                    AddChildNodes(elem, item);
                }
                else if (XElem is XText) {
                    XText text = (XText)XElem;
                    q.Items.Add(new TreeViewItem { Header = text.Value });
                }
            }
        }

        private void RemoveEqualElements(XDocument k, XDocument q) {
            // ToList takes a snapshot so elements can be removed while looping. Only direct
            // children of the root are compared, so a top-level element that differs anywhere
            // inside stays whole, equal parts included. A match needs the same name and
            // XNode.DeepEquals, which also compares attributes and child order.
            foreach (XElement classxElem in k.Root.Elements().ToList()) {
                if (q.Root.Elements(classxElem.Name).Any(n => XNode.DeepEquals(classxElem, n))) {
                    classxElem.Remove();
                }
            }

        }

        private void CompareTrees(TreeView k, TreeView q) {
            // Both lists are in pre-order. Pairing stops at the shorter list, so items past it are
            // never marked: left [root, A, x] against right [root, B] marks A and B, and x stays
            // unmarked.
            List<TreeViewItem> list1 = GetAllItems(k);
            List<TreeViewItem> list2 = GetAllItems(q);

            int i = Math.Min(list1.Count, list2.Count);
            for (int j = 0; j < i; j++) {
                CompareItems(list1[j], list2[j]);
            }
        }

        private void CompareItems(TreeViewItem k, TreeViewItem q) {
            // The casts hold because BuildTree and AddChildNodes set only string headers.
            string k_str = (string)k.Header;
            string q_str = (string)q.Header;

            if (!k_str.Equals(q_str)) {
                k.Background = Brushes.IndianRed;
                q.Background = Brushes.IndianRed;
            }
        }

        private List<TreeViewItem> GetAllItems(TreeView k) {
            List<TreeViewItem> list = new List<TreeViewItem>();
            CollectItems(k.Items, list);
            return list;
        }

        /// <summary>
        /// Depth-first: each item is added before its own subitems, which gives the order
        /// CompareTrees pairs by.
        /// </summary>
        private void CollectItems(ItemCollection k, List<TreeViewItem> q) {
            foreach (Object o in k) {
                TreeViewItem tvi = o as TreeViewItem;
                if (tvi == null) continue;

                q.Add(tvi);
                CollectItems(tvi.Items, q);
            }
        }

        /// <summary>
        /// Returns true as soon as any descendant, at any depth, has the IndianRed background; a
        /// leaf returns false.
        /// </summary>
        private static bool HasDifference(TreeViewItem k) {
            foreach (TreeViewItem tvi in k.Items) {
                if (!tvi.Background.Equals(Brushes.IndianRed)) {
                    if (HasDifference(tvi)) return true;
                }
                else return true;
            }

            return false;
        }

        /// <summary>
        /// The first pass looks only at the children of each top-level item, which after BuildTree
        /// are the root's children. It picks those that are neither marked nor contain a mark and
        /// wraps their headers in the two ResourceStrings parts.
        /// </summary>
        public static void PruneUnchanged(TreeView k) {
            List<TreeViewItem> toDelete = new List<TreeViewItem>();
            foreach (TreeViewItem item in k.Items) {
                String count = ResourceStrings.jj(-103252883);
                TreeViewItem parent = item;
                Console.WriteLine(count);

                foreach (TreeViewItem child in parent.Items) {
                    // True when neither the child nor any of its descendants is marked.
                    bool colored = !child.Background.Equals(Brushes.IndianRed) && !XmlDiffWindow.HasDifference(child);

                    if (colored) {
                        Console.WriteLine(ResourceStrings.jj(-103262851) + child.Header);

                        child.Header = ResourceStrings.jj(-103252548) + child.Header + ResourceStrings.jj(-103252599);
                        // The child is also collected by CollectUnchanged below and detached
                        // there; this list puts it back at the end as a top-level item with its
                        // wrapped header.
                        toDelete.Add(child);
                    }
                }
            }

            // The second pass collects every unmarked item that is not an ancestor of a marked
            // one. When nothing is marked this includes the root, which leaves the tree empty
            // apart from the items re-added at the end.
            List<TreeViewItem> toBeDeleted = new List<TreeViewItem>();
            foreach (TreeViewItem item in k.Items) {
                CollectUnchanged(item, toBeDeleted);
            }

            foreach (TreeViewItem item in toBeDeleted) {
                // Items below the top level are removed from the TreeViewItem that owns them;
                // items without such an owner sit at the top level and are removed from the
                // TreeView itself.
                TreeViewItem parent = ItemsControl.ItemsControlFromItemContainer(item) as TreeViewItem;
                if (parent != null) {
                    parent.Items.Remove(item);
                }
                else {
                    k.Items.Remove(item);
                }
            }

            foreach (TreeViewItem item in toDelete) {
                k.Items.Add(item);
            }

        }

        /// <summary>
        /// Works in pre-order, so every unmarked ancestor is already in the list when a marked
        /// descendant is reached and can be taken out again. Example: root, unmarked A and marked b
        /// below it adds root and A, then b removes A and root, so both stay in the tree. Unmarked
        /// items below a marked one are still added.
        /// </summary>
        private static void CollectUnchanged(TreeViewItem k, List<TreeViewItem> q) {
            bool colored = k.Background.Equals(Brushes.IndianRed);
            if (colored) {
                q.Remove(k);
                TreeViewItem item = k.Parent as TreeViewItem;
                while (item != null) {
                    q.Remove(item);
                    item = item.Parent as TreeViewItem;
                }
            }
            else {
                q.Add(k);
            }

            foreach (TreeViewItem item in k.Items) {
                CollectUnchanged(item, q);
            }
        }

        /// <summary>
        /// Check box: Expand all treeviewitems.
        /// </summary>
        private void OnSyncCheckBoxChanged(Object k, RoutedEventArgs q) {
            if (syncCheckBox.IsChecked == true) {
                // Items[0] is the root built by BuildTree, unless pruning left the tree empty. The
                // box is enabled only after a compare has taken two paths.
                if (leftTree.Items.Count > 0) parameterEditor.ExpandItem((TreeViewItem)leftTree.Items[0], true);
                if (rightTree.Items.Count > 0) parameterEditor.ExpandItem((TreeViewItem)rightTree.Items[0], true);
            }
            else {
                if (leftTree.Items.Count > 0) parameterEditor.CollapseItem((TreeViewItem)leftTree.Items[0], true);
                if (rightTree.Items.Count > 0) parameterEditor.CollapseItem((TreeViewItem)rightTree.Items[0], true);
            }
        }

        /// <summary>
        /// Search all childs whose header equals the text.
        /// </summary>
        private List<TreeViewItem> FindItems(TreeView k, String q) {
            // Headers are matched by Header.ToString() exactly, case included, and results are
            // listed in pre-order. Headers wrapped by PruneUnchanged only match identically
            // wrapped text.
            List<TreeViewItem> list = new List<TreeViewItem>();
            FindItemsRecursive(k, q, list);
            return list;
        }

        private void FindItemsRecursive(ItemsControl k, String q, List<TreeViewItem> list) {
            foreach (Object o in k.Items) {
                TreeViewItem childItem = o as TreeViewItem;

                // Items that are not TreeViewItems are skipped together with their whole
                // subtree.
                if (childItem == null) continue;

                if (childItem.Header.ToString() == q) {
                    list.Add(childItem);
                }

                FindItemsRecursive(childItem, q, list);
            }
        }

        /// <summary>
        /// Fired when leftNavButton or rightNavButton has been clicked
        /// </summary>
        private void OnNavButtonClick(Object k, RoutedEventArgs q) {
            // The header selected on one side is searched for in the other tree, so the same
            // element can be found across the two views.
            if (k == leftNavButton && leftTree.SelectedItem != null) {
                NavigateToMatch(rightTree, ((TreeViewItem)leftTree.SelectedItem).Header.ToString());
            }

            if (k == rightNavButton && rightTree.SelectedItem != null) {
                NavigateToMatch(leftTree, ((TreeViewItem)rightTree.SelectedItem).Header.ToString());
            }
        }

        /// <summary>
        /// Search the tree for the text and select the next matching TreeViewItem
        /// </summary>
        internal void NavigateToMatch(TreeView k, String q) {
            String search_text = q;

            List<TreeViewItem> results = FindItems(k, search_text);
            // TreeViewItems are compared as objects, so the same items in the same order count as
            // the same search and each click moves to the next match. Another text, or the other
            // tree, restarts at the first match.
            if (!results.SequenceEqual(searchResults)) {
                searchIndex = -1;
            }
            searchResults = results;

            if (searchResults.Count > 0) {
                // The index restarts whenever the result list changes. With 3 matches, starting
                // from -1, it cycles 0, 1, 2, 0.
                searchIndex = (searchIndex + 1) % searchResults.Count;
                TreeViewItem toBeSelected = searchResults[searchIndex];
                // Selecting fires that tree's selection handler, which updates its navigation
                // button text.
                toBeSelected.IsSelected = true;
                toBeSelected.BringIntoView();
            }
        }

        private void OnLeftTreeSelectionChanged(Object k, RoutedPropertyChangedEventArgs<Object> q) {
            if (leftTree.SelectedItem != null) {
                // The button shows a ResourceStrings prefix followed by the selected header, the
                // text that a click on it will search for in the other tree.
                leftNavButton.Content = ResourceStrings.jj(-103252724) + ((TreeViewItem)leftTree.SelectedItem).Header.ToString();
            }
        }

        private void OnRightTreeSelectionChanged(Object k, RoutedPropertyChangedEventArgs<Object> q) {
            if (rightTree.SelectedItem != null) {
                rightNavButton.Content = ResourceStrings.jj(-103252715) + ((TreeViewItem)rightTree.SelectedItem).Header.ToString();
            }
        }
    }
}
