/*
 * Compares two parameter files side by side and shows only where they differ. A load takes the
 * first two files picked in the hosted SelectionContent and has a DetailPage build a parameter
 * tree from each. TreeStructureXML turns each tree into an XML string, top-level elements with an
 * identical counterpart in the other document are dropped, and the rest is shown in the left and
 * right TreeViews. Items are then paired by their position in a depth-first walk, unequal headers
 * are painted IndianRed, and pruning keeps the red branches. Save, find and the checkbox work on
 * fields this load fills in, so they are enabled only once a load has two paths.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;
using static Telves.Comms.Core.DataFabric.PARAM;
namespace App.Resources
{
    /// <summary>
    /// Interaction logic for ParamCompareWindow.xaml
    /// </summary>
	public sealed partial class ParamCompareWindow : System.Windows.Window
    {
        /// <summary>
        /// Created anew on each load; it builds both parameter trees and is reused by the checkbox
        /// handler on the first item of each tree.
        /// </summary>
        private DetailPage import;

        /// <summary>
        /// Paths of the first and second selected file, set on load; save derives its output paths
        /// from them.
        /// </summary>
        private string fPath1;

        private string fPath2;

        /// <summary>
        /// Matches from the latest FindNext; the list is replaced on every search.
        /// </summary>
        private List<TreeViewItem> foundItems = new List<TreeViewItem>();

        /// <summary>
        /// Position within the matches. It starts at -1 so the first search lands on index 0, and
        /// it is kept between searches even when the search text or target tree changes.
        /// </summary>
        private int foundItemsCurrentSelectedIndex = -1;

        /// <summary>
        /// Full XML of each parameter tree as built on load, before any element is removed; this is
        /// what save writes.
        /// </summary>
        private string param1;

        private string param2;

        /// <summary>
        /// Owning main window, used here only for status messages.
        /// </summary>
        private MainWindow MW;

        public ParamCompareWindow(MainWindow mw)
        {
            this.InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            MW = mw;
            
            Header_Image_Logo();

            // Save, the checkbox and both find buttons rely on a completed load, so they stay
            // disabled until btnGetFile_Click finds two files.
            saveButton.IsEnabled = false;
            expandAllCheckBox.IsEnabled = false;
            leftFindButton.IsEnabled = false;
            rightFindButton.IsEnabled = false;

        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void Header_Image_Logo()
        {
            // btnGetFile_Click reads the selected files back by casting this host's content, so
            // the host must keep holding a SelectionContent.
            selectionHost.Content = new SelectionContent();
        }

        private void Output_TreeView(XDocument document, TreeView treeView)
        {
            // Rebuilds the tree from scratch; only the root item is expanded, and its descendants
            // start collapsed.
            treeView.Items.Clear();
            if (document.Root != null)
            {
                var tntItem = new TreeViewItem { Header = document.Root.Name.ToString() };
                AddTreeNodes(document.Root, tntItem);
                treeView.Items.Add(tntItem);
                tntItem.IsExpanded = true;
            }
        }

        private void AddTreeNodes(XElement ParentNode, TreeViewItem parentItem)
        {
            // Nodes() excludes attributes, so attribute values never appear in the tree; comments
            // and processing instructions fall through both checks and are skipped.
            foreach (var node in ParentNode.Nodes())
            {
                if (node is XElement)
                {
                    var childNode = (XElement)node;
                    var logChildProperty = new TreeViewItem { Header = childNode.Name.ToString() };
                    parentItem.Items.Add(logChildProperty);

                    AddTreeNodes(childNode, logChildProperty);
                    continue;
                }

                // XCData derives from XText, so CDATA content is shown like text, as a leaf whose
                // header is the raw value.
                var text = node as XText;
                if (text != null)
                {
                    var nt = text;
                    parentItem.Items.Add(new TreeViewItem { Header = nt.Value });
                }
            }
        }

        private void Compare(XDocument eg1, XDocument eg2)
        {
            // ToList takes a snapshot so elements can be removed while looping. Only direct
            // children of the root are compared: a child is dropped when the other root has a
            // same-named child that is deep-equal to it. A child that differs anywhere inside
            // stays whole, and nested matches are not removed here.
            foreach (var eN1 in eg1.Root.Elements().ToList())
            {
                if (eg2.Root.Elements(eN1.Name).Any(e1 => XNode.DeepEquals(eN1, e1)))
                {
                    eN1.Remove();
                }
            }
        }

        private void Compare(TreeView tv1, TreeView tv2)
        {
            var tItems1 = ConvertToTreeViewItems(tv1);
            var tItems2 = ConvertToTreeViewItems(tv2);

            // Items are paired by index in a parent-before-children listing, not by name, and
            // items beyond the shorter list are never compared. Example: left [Root, A, x] and
            // right [Root, B] compare Root with Root and A with B, mark A and B, and leave x
            // unmarked.
            var smallestCount = Math.Min(tItems1.Count, tItems2.Count);

            for (var i = 0; i < smallestCount; i++)
            {
                Compare(tItems1[i], tItems2[i]);
            }
        }

        private void Compare(TreeViewItem tItem1, TreeViewItem tItem2)
        {
            // The cast relies on headers being strings, as Output_TreeView creates them. The
            // comparison is case-sensitive, and only differing pairs are touched, so matching
            // items keep their background.
            var h1 = (string)tItem1.Header;
            var h2 = (string)tItem2.Header;

            if (!h1.Equals(h2))
            {
                tItem1.Background = Brushes.IndianRed;
                tItem2.Background = Brushes.IndianRed;
            }
        }

        //pass treeview and get all children as TreeViewItems
        private List<TreeViewItem> ConvertToTreeViewItems(TreeView tv)
        {
            // Pre-order: each item comes before its children, which the positional pairing in
            // Compare(TreeView, TreeView) depends on.
            var childItems = new List<TreeViewItem>();

            flattenTreeViewItem(tv.Items, childItems);

            return childItems;
        }

        private void flattenTreeViewItem(ItemCollection tv, List<TreeViewItem> list)
        {
            foreach (var item in tv)
            {
                if (!(item is TreeViewItem childTVItem))
                {
                    continue;
                }

                list.Add(childTVItem);
                flattenTreeViewItem(childTVItem.Items, list);
            }
        }

        public static bool ContainsRedTreeViewItem(TreeViewItem treeViewItem)
        {
            // Only descendants are examined, never the item itself; the search stops at the first
            // red item found at any depth.
            var treeViewItemFound = false;
            foreach (TreeViewItem tvItem in treeViewItem.Items)
            {
                var containsRedTreeItem = tvItem.Background.Equals(Brushes.IndianRed)
                    ? true
                    : ContainsRedTreeViewItem(tvItem);
                if (containsRedTreeItem)
                {
                    treeViewItemFound = true;
                    break;
                }
            }
            return treeViewItemFound;
        }

        /// <summary>Removes every TreeViewItem of the specified TreeView that is not highlighted
        ///          and has no highlighted descendant, and moves the second-level items without
        ///          highlighted descendants, marked with asterisks, to the top level.</summary>
        /// <param name="treeView">The TreeView to remove TreeViewItems from.</param>
        public static void PruneMatchingItems(TreeView treeView)
        {
            // Pass one: each second-level item (a child of a top-level item) with no red
            // descendant gets its header wrapped in asterisks and is queued to move to the top
            // level. An item that is red itself but has no red descendant also qualifies.
            var listOfItemsToRemove = new List<TreeViewItem>();
            foreach (TreeViewItem item in treeView.Items)
            {
                Console.WriteLine("***********************inside first loop***********************");
                foreach (TreeViewItem subItem in item.Items)
                {
                    if (!ContainsRedTreeViewItem(subItem))
                    {
                        Console.WriteLine("Removing subItem: " + subItem.Header?.ToString());
                        subItem.Header = "*" + subItem.Header?.ToString() + "*";
                        listOfItemsToRemove.Add(subItem);
                    }
                }
            }

            // Pass two collects every item that is neither red nor an ancestor of a red item.
            // Example: Root > {A > {x red}, B > {y}} gives [B, y]; Root and A are added first,
            // then taken out again when x is reached.
            var test2 = new List<TreeViewItem>();
            foreach (TreeViewItem item in treeView.Items)
            {
                Recursive2(item, test2);
            }

            foreach (var itemToRemove in test2)
            {
                // For nested items the owning ItemsControl is a TreeViewItem, and for top-level
                // items it is the TreeView, which the cast turns into null for the else branch.
                // Collected descendants are detached from their own parents too, so a marked item,
                // having no red descendants, reaches the top level with no children.
                var treeViewItem = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(itemToRemove) as TreeViewItem;

                if (treeViewItem != null)
                {
                    treeViewItem.Items.Remove(itemToRemove);
                }
                else
                {
                    treeView.Items.Remove(itemToRemove);
                }
            }

            //add picked items back in
            foreach (var item in listOfItemsToRemove)
            {
                // Added after removal, so each marked item goes below the surviving top-level
                // items. A highlighted item was kept in its parent, so it is taken out first.
                (item.Parent as TreeViewItem)?.Items.Remove(item);
                // Continuing the example, the tree becomes Root > A > x followed by a top-level
                // leaf *B*. The asterisks stay part of the header, so a FindNext search must
                // include them to match these items.
                treeView.Items.Add(item);
            }
        }

        private static void Recursive2(TreeViewItem parent, List<TreeViewItem> items)
        {
            // Pre-order walk: ancestors are added before their descendants are visited, so a red
            // item reached later can still take its whole ancestor chain back out of the list. A
            // red item is never added, and Remove on an absent item does nothing. Children of a
            // red item are still visited, so its non-red children are collected and removed.
            if (parent.Background.Equals(Brushes.IndianRed))
            {
                //if red - don't remove it
                items.Remove(parent);

                //remove this item and it's "parent parents" - this will always be a TreeViewItem
                var parentAsTreeViewItem = parent.Parent as TreeViewItem;
                while (parentAsTreeViewItem != null)
                {
                    items.Remove(parentAsTreeViewItem);
                    var parent2 = parentAsTreeViewItem.Parent as TreeViewItem;
                    parentAsTreeViewItem = parent2;
                }
            }
            else
            {
                items.Add(parent);
            }

            //recursion
            foreach (TreeViewItem item in parent.Items)
            {
                Recursive2(item, items);
            }
        }

        private void chkBack_Checked(object sender, RoutedEventArgs e)
        {
            // This handler runs for both Checked and Unchecked. Items[0] is the first top-level
            // item; pruning can leave a tree with none, so each tree is checked first.
            var backGroundColor = true;
            // IsChecked is a nullable bool; only true takes the first branch, so unchecked and
            // indeterminate both go to the background analysis.
            if (expandAllCheckBox.IsChecked == backGroundColor)
            {
                if (leftTree.Items.Count > 0) import.PARAMS_AnalyseMetadata((TreeViewItem)leftTree.Items[0], true);
                if (rightTree.Items.Count > 0) import.PARAMS_AnalyseMetadata((TreeViewItem)rightTree.Items[0], true);
            }
            else
            {
                if (leftTree.Items.Count > 0) import.PARAMS_AnalyseBackroundMetadata((TreeViewItem)leftTree.Items[0], true);
                if (rightTree.Items.Count > 0) import.PARAMS_AnalyseBackroundMetadata((TreeViewItem)rightTree.Items[0], true);
            }
        }

        private void btnWriteFile_Click(object sender, RoutedEventArgs e)
        {
            // Writes the full, unpruned XML next to each source file under the same name with an
            // .xml extension, so data.bin becomes data.xml. File.WriteAllText replaces any
            // existing file, including the source itself when it already ends in .xml.
            File.WriteAllText(Path.ChangeExtension(fPath1, ".xml"), param1);
            File.WriteAllText(Path.ChangeExtension(fPath2, ".xml"), param2);
            MW.ShowStatusMessage("Files Overwrite");
        }

        private List<TreeViewItem> FindTreeViewItemsWithTitle(TreeView myTreeView, string title)
        {
            var results = new List<TreeViewItem>();
            GetTreeViewItems(myTreeView, title, results);

            return results;
        }

        private void GetTreeViewItems(ItemsControl myTreeView, string title, List<TreeViewItem> results)
        {
            foreach (var item in myTreeView.Items)
            {
                // The items are TreeViewItems themselves; anything else is skipped together with
                // its subtree.
                if (!(item is TreeViewItem tvi))
                {
                    continue;
                }

                // Exact, case-sensitive match on the header text; matches at every depth are
                // returned in pre-order.
                if (tvi.Header.ToString() == title)
                {
                    results.Add(tvi);
                }

                GetTreeViewItems(tvi, title, results);
            }
        }

        private void btnTreeNav1_Click(object sender, RoutedEventArgs e)
        {
            // Both find buttons share this handler: the header selected in one tree is searched
            // for in the other tree.
            if (sender == leftFindButton && leftTree.SelectedItem != null)
            {
                FindNext(
                    rightTree,
                    ((TreeViewItem)leftTree.SelectedItem).Header.ToString());
            }

            if (sender == rightFindButton && rightTree.SelectedItem != null)
            {
                FindNext(
                    leftTree,
                    ((TreeViewItem)rightTree.SelectedItem).Header.ToString());
            }
        }

        internal void FindNext(TreeView tv, string search)
        {
            var title = search;
            foundItems = FindTreeViewItemsWithTitle(tv, title); // gets all the child tree items with the same header
            var hasFounditem = ListHelpers.CheckListIsNotEmpty(foundItems); // checks if the treeview contains that item
            if (hasFounditem == true)
            {
                // Cycles through the matches: with three matches, successive calls give 0, 1, 2,
                // 0. Because the index survives a change of search, going from index 2 to a term
                // with two matches gives (2 + 1) % 2 = 1, the second match.
                foundItemsCurrentSelectedIndex = (foundItemsCurrentSelectedIndex + 1) % foundItems.Count;

                var tvItem = foundItems[foundItemsCurrentSelectedIndex];
                // A match in a collapsed branch is shown by expanding its ancestors.
                for (var parent = tvItem.Parent as TreeViewItem; parent != null; parent = parent.Parent as TreeViewItem)
                    parent.IsExpanded = true;
                tvItem.IsSelected = true;

                tvItem.BringIntoView();
            }
        }

        private void LeftTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (leftTree.SelectedItem != null)
            {
                // The label shows the header that a click will look for in the other tree.
                leftFindButton.Content = "Find: " + ((TreeViewItem)leftTree.SelectedItem).Header.ToString();
            }
        }

        private void RightTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (rightTree.SelectedItem != null)
            {
                rightFindButton.Content = "Find: " + ((TreeViewItem)rightTree.SelectedItem).Header.ToString();
            }
        }

        private void btnGetFile_Click(object sender, RoutedEventArgs e)
        {
            // Controls are reset before validation, so a rejected load leaves save, find and the
            // checkbox disabled.
            saveButton.IsEnabled = false;
            expandAllCheckBox.IsChecked = false;
            leftFindButton.IsEnabled = false;
            rightFindButton.IsEnabled = false;

            var selection = (SelectionContent)selectionHost.Content;
            // A null list or a single file stops the load with a status message.
            if (selection.SelectedFiles == null)
            {
                MW.ShowStatusMessage("Please load some files into the file manager before comparing");
                return;
            }
            else if (selection.SelectedFiles.Length == 1)
            {
                MW.ShowStatusMessage("Please load at least 2 files for comparison");
                return;
            }
            else
            {
                // The wait cursor is cleared only at the end of this branch.
                Mouse.OverrideCursor = Cursors.Wait;

                fPath1 = "";
                fPath2 = "";
                import = new DetailPage();

                if (selection.SelectedFiles.Length > 1)
                {
                    fPath1 = selection.SelectedFiles[0];
                    fPath2 = selection.SelectedFiles[1];

                    leftLabel.Content = fPath1;
                    rightLabel.Content = fPath2;

                    saveButton.IsEnabled = true;
                    expandAllCheckBox.IsEnabled = true;
                    leftFindButton.IsEnabled = true;
                    rightFindButton.IsEnabled = true;
                }

                var tree1Struct = import.PARAMS_Create_ParamTree(fPath1);
                var tree2Struct = import.PARAMS_Create_ParamTree(fPath2);

                param1 = new TreeStructureXML().ParamAsXML(tree1Struct);
                param2 = new TreeStructureXML().ParamAsXML(tree2Struct);

                var eg1 = XDocument.Parse(param1);
                var eg2 = XDocument.Parse(param2);

                // Each parsed document is copied so that each copy is pruned against the other,
                // untouched parsed document. Comparing the two copies directly would let elements
                // removed in the first pass go missing from the second pass, leaving them in the
                // second tree.
                var xDocument1 = new XDocument(eg1);
                var xDocument2 = new XDocument(eg2);

                Compare(xDocument1, eg2);
                Compare(xDocument2, eg1);

                Output_TreeView(xDocument1, leftTree);
                Output_TreeView(xDocument2, rightTree);

                // Runs on the already reduced trees, so positional pairing lines up only the
                // elements that survived.
                Compare(leftTree, rightTree);

                PruneMatchingItems(leftTree);
                PruneMatchingItems(rightTree);

                Mouse.OverrideCursor = null;
            }
        }
    }
}
