/*
 * Compares two parameter files chosen in the FilePairContent host and shows only the parts that
 * differ. CompareClick converts each file to XML through ParameterWindow and TreeStructureXML,
 * drops the top-level elements both documents share, and builds one tree per file. Both trees are
 * then walked in parallel to colour differing headers. ToggleExpansion prunes branches that have
 * no coloured node, and the Find buttons cycle through nodes with the same header in the opposite
 * tree. The two XML strings stay in fields so Save can write them next to the source files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    /// <summary>
    /// Interaction logic for CompareWindow.xaml
    /// </summary>
    public sealed partial class CompareWindow : Window
    {
        /// <summary>
        /// Created anew on each compare; the expand and collapse handlers rely on the instance from
        /// the last compare.
        /// </summary>
        private ParameterWindow ParamReader;
        private MainWindow Controller;

        /// <summary>
        /// XML text of the first file, kept unpruned so Save writes the full conversion.
        /// </summary>
        private string ParamXMLString;

        private string FileOne;

        private string FileTwo;
        /// <summary>
        /// XML text of the second file, the counterpart of ParamXMLString.
        /// </summary>
        private string FileContentsTwo;

        
        /// <summary>
        /// Matches from the latest search, rebuilt on every Find click.
        /// </summary>
        private List<System.Windows.Controls.TreeViewItem> SearchResults = new List<System.Windows.Controls.TreeViewItem>();
        /// <summary>
        /// Shared cursor into SearchResults that is never reset between searches, so repeated Find
        /// clicks step onward through the matches.
        /// </summary>
        private int SearchIndex = -1;

        public CompareWindow(MainWindow controller)
        {
            InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.Controller = controller;
            SetupScreen();

            // lock controls to start
            SaveButton.IsEnabled = false;
            // These controls stay disabled until a compare with at least two files enables them.
            SyncCheckBox.IsEnabled = false;
            LeftActionButton.IsEnabled = false;
            RightActionButton.IsEnabled = false;
           
        }

        /// <summary>
        /// Open is bound to an empty handler, so the command does nothing in this window.
        /// </summary>
        public void NoOpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void CompareClick(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveButton.IsEnabled = false;
            // Unchecking raises SyncCheckBoxChanged, which collapses the trees from the previous
            // compare before they are rebuilt.
            SyncCheckBox.IsChecked = false;
            LeftActionButton.IsEnabled = false;
            RightActionButton.IsEnabled = false;

            FilePairContent fields = (FilePairContent)ContentHost.Content;

            if (fields.files == null)
            {
                Controller.ShowMessage(StringTable.Get(-434686755));
                return;
            }

            // A null list and a single file both stop here, so only an empty array reaches the
            // parse below with the StringTable defaults.
            if (fields.files.Length==1) {
                Controller.ShowMessage(StringTable.Get(-434686792));
                return;
            }


            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            
            FileOne = StringTable.Get(-434686665);
            FileTwo = StringTable.Get(-434686520);

             ParamReader = new ParameterWindow();

            
            // Only the first two dropped files are compared; any further files are ignored.
            if (fields.files.Length > 1)
            {
                FileOne = fields.files[0];
                FileTwo = fields.files[1];
                LeftPathLabel.Content = FileOne;
                RightPathLabel.Content = FileTwo;
                SaveButton.IsEnabled = true;
                SyncCheckBox.IsEnabled = true;
                LeftActionButton.IsEnabled = true;
                RightActionButton.IsEnabled = true;
              
            }

            var ts0 = ParamReader.CreateStructure(FileOne);
            var ts1 = ParamReader.CreateStructure(FileTwo);
            ParamXMLString = new TreeStructureXML().ParamAsXML(ts0);

            FileContentsTwo = new TreeStructureXML().ParamAsXML(ts1);

            var doc0 = XDocument.Parse(ParamXMLString);
            var doc1 = XDocument.Parse(FileContentsTwo);

            // Pruning works on copies and compares them against the untouched originals, so
            // removals in A cannot change what counts as a duplicate for B.
            var A = new XDocument(doc0);
            var B = new XDocument(doc1);

            RemoveDuplicateElements(A, doc1);
            RemoveDuplicateElements(B, doc0);

            PopulateTreeView(A, LeftTree);
            PopulateTreeView(B, RightTree);

            // Highlighting must run after both trees are built and before ToggleExpansion, because
            // the pruning step keeps only nodes that are coloured IndianRed.
            TraverseAndHighlightDifferences(LeftTree, RightTree);


            ToggleExpansion(LeftTree);
            ToggleExpansion(RightTree);
            Mouse.OverrideCursor = null;
        }
        private void SetupScreen()
        {
            this.ContentHost.Content = new FilePairContent();
        }
        /// <summary>
        /// Rebuilds the tree from scratch, with the root element as the only top-level item,
        /// expanded.
        /// </summary>
        private void PopulateTreeView(XDocument xml, System.Windows.Controls.TreeView treeView)
        {
            treeView.Items.Clear();
            if (xml.Root != null)
            {
                TreeViewItem rootNode = new TreeViewItem { Header = xml.Root.Name.ToString() };
                VisitNode(xml.Root, rootNode);
                treeView.Items.Add(rootNode);

                rootNode.IsExpanded = true;
            }
        }

        /// <summary>
        /// Element nodes become headers holding the element name and text nodes become leaf headers
        /// holding their value, so every header is a string; comments and other node kinds are
        /// skipped.
        /// </summary>
        private void VisitNode(XElement xml, TreeViewItem parentNode)
        {
            foreach (var xmlNode in xml.Nodes())
            {
                if (xmlNode is XElement)
                {
                    XElement elementNode = (XElement)xmlNode;
                    TreeViewItem childNode = new TreeViewItem { Header = elementNode.Name.ToString() };
                    parentNode.Items.Add(childNode);
                    VisitNode(elementNode, childNode);
                }
                else if (xmlNode is XText)
                {
                    XText textNode = (XText)xmlNode;
                    parentNode.Items.Add(new TreeViewItem { Header = textNode.Value });
                }
            }
        }

        /// <summary>
        /// Removes each direct child of doc1's root that has a child in doc2's root with the same
        /// name and deep-equal content. For example, if one file's root holds P, Q and R and the
        /// other holds P, Q' and R, only Q remains on the left and only Q' on the right.
        /// </summary>
        private void RemoveDuplicateElements(XDocument doc1, XDocument doc2)
        {
           
            // ToList takes a snapshot so removing elements does not disturb the iteration.
            var elementsInDoc1 = doc1.Root.Elements().ToList();

            foreach (var element in elementsInDoc1)
            {
                
                var matchingElements = doc2.Root.Elements(element.Name).Where(e => XNode.DeepEquals(element, e)).ToList();

                if (matchingElements.Count != 0)
                {
                   
                    element.Remove();
                  
                }
            }
        }

        /// <summary>
        /// Pairs items by their position in a pre-order walk, not by path. For example, with left
        /// [root, Q, "1"] and right [root, Q, "2"], only index 2 differs, so both text leaves turn
        /// red; items beyond the shorter list are never compared.
        /// </summary>
        private void TraverseAndHighlightDifferences(System.Windows.Controls.TreeView treeView1, System.Windows.Controls.TreeView treeView2)
        {
            List<TreeViewItem> items1 = GetAllTreeViewItems(treeView1);
            List<TreeViewItem> items2 = GetAllTreeViewItems(treeView2);
            
            int minCount = Math.Min(items1.Count, items2.Count);

            for (int i = 0; i < minCount; i++)
            {
                HighlightDifferences(items1[i], items2[i]);
            }
        }

        private void HighlightDifferences(TreeViewItem node1, TreeViewItem node2)
        {
            // The casts hold because PopulateTreeView sets every header to a string.
            string text1 = (string)node1.Header;
            string text2 = (string)node2.Header;

            if (!text1.Equals(text2))
            {       
                node1.Background = Brushes.IndianRed;
                node2.Background = Brushes.IndianRed;
            }
        }

        private List<TreeViewItem> GetAllTreeViewItems(System.Windows.Controls.TreeView treeView)
        {
            List<TreeViewItem> result = new List<TreeViewItem>();
            GetAllTreeViewItems(treeView.Items, result);
            return result;
        }
       

        private void GetAllTreeViewItems(ItemCollection items, List<TreeViewItem> result)
        {
            foreach (var item in items)
            {
                TreeViewItem treeViewItem = item as TreeViewItem;
                if (treeViewItem != null)
                {
                    result.Add(treeViewItem);
                    GetAllTreeViewItems(treeViewItem.Items, result);

                }
            }
        }

        /// <summary>
        /// Tests the descendants of the given node, not the node itself, returning true at the
        /// first IndianRed background found at any depth.
        /// </summary>
        private static bool _HasColoredChildren(TreeViewItem node)
        {
            foreach (TreeViewItem childNode in node.Items)
            {
                bool redName = childNode.Background.Equals(System.Windows.Media.Brushes.IndianRed) ? true : _HasColoredChildren(childNode);

                if (redName) return true;
            }

            return false;
        }
        // Removes unassociated tree branches.
        public static void ToggleExpansion(System.Windows.Controls.TreeView treeView)
        {
            // Direct children of each root with no coloured descendant; they get a decorated
            // header and are moved to the top level at the end.
            List<TreeViewItem> toBeDeleted = new List<TreeViewItem>();

            foreach (object root in treeView.Items)
            {
                TreeViewItem parent = (TreeViewItem)root;
                Console.WriteLine(StringTable.Get(-434686483));

                IEnumerator children = ((IEnumerable)parent.Items).GetEnumerator();

                while (children.MoveNext())
                {
                    TreeViewItem child = (TreeViewItem)children.Current;
                    if (!_HasColoredChildren(child))
                    {
                        Console.WriteLine(StringTable.Get(-434672522) + child.Header?.ToString());

                        child.Header = StringTable.Get(-434686382) + child.Header?.ToString() + StringTable.Get(-434686391);
                        toBeDeleted.Add(child);
                    }

                }
            }

            //Delete the items in the second list from the main list
            List<TreeViewItem> toDeleteFinal = new List<TreeViewItem>();

            // CheckForBlackMatch walks the whole tree and collects every uncoloured node, except
            // those found to be ancestors of a coloured node.
            foreach (var mainDocItem in treeView.Items)
            {
                CheckForBlackMatch((TreeViewItem)mainDocItem, toDeleteFinal);
            }

            foreach (var itemToDelete in toDeleteFinal)
            {
                // Items here are their own containers, so this finds the owning TreeViewItem; a
                // null result means the item sits directly in the TreeView.
                TreeViewItem Parent = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(itemToDelete) as TreeViewItem;
                if (Parent!=null)
                {
                    Parent.Items.Remove(itemToDelete);
                } else
                {
                    treeView.Items.Remove(itemToDelete);
                }
            }

            // Re-adds the decorated branches as extra top-level items after the pruning.
            foreach (var toDel in toBeDeleted)
            {
                (toDel.Parent as TreeViewItem)?.Items.Remove(toDel);
                treeView.Items.Add(toDel); 
            }

        }

        /// <summary>
        /// Runs in pre-order, so ancestors have already been added when a coloured descendant is
        /// reached, and removing them here keeps the path to that descendant. Uncoloured children
        /// of a coloured node are still added as the walk continues.
        /// </summary>
        private static void CheckForBlackMatch(TreeViewItem node, List<TreeViewItem> toDelete)
        {
            if (node.Background.Equals(System.Windows.Media.Brushes.IndianRed))
            {
                toDelete.Remove(node);  // a highlighted node and its ancestors are kept
                TreeViewItem result = node.Parent as TreeViewItem;

                while (result != null)
                {
                    toDelete.Remove(result);
                    result = result.Parent as System.Windows.Controls.TreeViewItem;
                }
            }
            else
            {
                toDelete.Add(node);
            }

            foreach (TreeViewItem childNode in node.Items)
            {
                CheckForBlackMatch(childNode, toDelete);
            }

        }

        private void SyncCheckBoxChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Pruning can leave a tree with no items, so each tree is checked before Items[0] is
            // used.
            if (SyncCheckBox.IsChecked.GetValueOrDefault())
            {
                if (LeftTree.Items.Count > 0) ParamReader.ExpandRecursively((TreeViewItem)LeftTree.Items[0], true);
                if (RightTree.Items.Count > 0) ParamReader.ExpandRecursively((TreeViewItem)RightTree.Items[0], true);
            }
            else
            {
                if (LeftTree.Items.Count > 0) ParamReader.CollapseRecursively((TreeViewItem)LeftTree.Items[0], true);
                if (RightTree.Items.Count > 0) ParamReader.CollapseRecursively((TreeViewItem)RightTree.Items[0], true);
            }
        }

        /// <summary>
        /// Writes both full XML conversions beside their source files with the extension changed,
        /// overwriting any existing file of that name.
        /// </summary>
        private void saveLeft(object sender, System.Windows.RoutedEventArgs e)
        {
            File.WriteAllText(Path.ChangeExtension(FileOne, StringTable.Get(-434686362)), ParamXMLString);
            File.WriteAllText(Path.ChangeExtension(FileTwo, StringTable.Get(-434686362)), FileContentsTwo);

            Controller.ShowMessage(StringTable.Get(-434686435));

        }
        private List<TreeViewItem> SearchTree(System.Windows.Controls.TreeView treeView, string searchText)
        {
            List<TreeViewItem> matchingTreeViewItems = new List<TreeViewItem>();
            SearchItems(treeView, searchText, matchingTreeViewItems);
            return matchingTreeViewItems;
        }

        /// <summary>
        /// Matches on exact, case-sensitive header text, so element names and text values can both
        /// match, and the search descends below each match as well.
        /// </summary>
        private void SearchItems(System.Windows.Controls.ItemsControl parentItem, string searchText, List<TreeViewItem> matchingItems)
        {
            foreach (var item in parentItem.Items)
            {
                // The items are TreeViewItems themselves, so the item is used directly; anything
                // else is skipped together with its subtree.
                var treeViewItem = item as TreeViewItem;

                if (treeViewItem != null)
                {
                    if (treeViewItem.Header.ToString() == searchText)
                    {
                        matchingItems.Add(treeViewItem);
                    }

                    SearchItems(treeViewItem, searchText, matchingItems);
                }
            }
        }

        /// <summary>
        /// Both Find buttons share this handler; the sender chooses which tree supplies the header
        /// and which tree is searched.
        /// </summary>
        private void Go(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender == LeftActionButton && LeftTree.SelectedItem != null)
            {
                SelectNextMatch(RightTree, ((TreeViewItem)LeftTree.SelectedItem).Header.ToString());
            }
            if (sender == RightActionButton && RightTree.SelectedItem != null)
            {
                SelectNextMatch(LeftTree, ((TreeViewItem)RightTree.SelectedItem).Header.ToString());
            }
        }
        internal void SelectNextMatch(System.Windows.Controls.TreeView tree, string Search)
        {
            string SearchOnThisText = Search;
            SearchResults = SearchTree(tree, SearchOnThisText);
            if (System.Linq.Enumerable.Any<TreeViewItem>(SearchResults))
            {
                // The modulo wraps the shared index; with three matches, successive clicks give 0,
                // 1, 2, then 0 again. Because the index carries over, a new search may start past
                // its first match.
                SearchIndex = (SearchIndex + 1) % SearchResults.Count;
                TreeViewItem newSelection = SearchResults[SearchIndex];
                // A match in a collapsed branch is shown by expanding its ancestors.
                for (TreeViewItem parent = newSelection.Parent as TreeViewItem; parent != null; parent = parent.Parent as TreeViewItem)
                    parent.IsExpanded = true;
                newSelection.IsSelected = true;
               newSelection.BringIntoView();
            }
        }
   


        /// <summary>
        /// Shows the selected left header on the left Find button, after a StringTable prefix.
        /// </summary>
        private void OnMetabaseSelected(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (LeftTree.SelectedItem != null)
                LeftActionButton.Content = StringTable.Get(-434686270) + ((TreeViewItem)LeftTree.SelectedItem).Header.ToString();
        }

        /// <summary>
        /// Same as OnMetabaseSelected, for the right tree and its button.
        /// </summary>
        private void OnFluoStatsSelected(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (RightTree.SelectedItem != null)
                RightActionButton.Content = StringTable.Get(-434686219) + ((TreeViewItem)RightTree.SelectedItem).Header.ToString();
        }
    }
}
