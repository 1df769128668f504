/*
 * Lists free device ports, mirrors a parameter tree into a WPF TreeView, builds context menus from
 * the types the selected node allows, and deletes nodes after the user confirms. ParamTree is the
 * shared state: LoadContent sets it, and in project mode it parses the available data and
 * refreshes the view. BuildTreeView copies the root and two levels below it into tree items whose
 * headers hold an icon and a text. A mouse press on a header selects its item, which
 * BuildContextMenu then reads through ParamTree.SelectedNode. DeleteSelected either reselects the
 * parent of the removed node or, at the root, drops ParamTree and clears every view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Telves.Comms.Core;
using CommonCore;
using static Telves.Comms.Core.Enums;

using System.Windows.Media.Animation;


namespace App
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : System.Windows.Window
    {
        /// <summary>
        /// For each device under the root node, ParamTree is asked for the free inputs of the type
        /// resolved from the selection. Each free port becomes one DisplayItem, which carries the
        /// device's name, port, description and data object.
        /// </summary>
        void RefreshDeviceList()
        {
            DisplayItem item;
            DetailList.Items.Clear();
            int i;
            Telves.Comms.Core.Enums.TYP vstupTyp = ResolveItemType(Convert.ToByte(selection.Index5));
            for (i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
            {
                List<byte> volneVstupy = ParamTree.SeznamVolnychVstupu(ParamTree.Nodes[0].Nodes[i].Tag, vstupTyp);
                foreach (byte port in volneVstupy)
                {
                    item = new DisplayItem();
                    item.Name = ParamTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text;
                    // Ports are zero-based but shown one-based, so port 2 is listed as "3".
                    item.Subtitle = (port+1).ToString();
                    item.SetIndex(port);
                    item.Mark = GetDevicePortDescription((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)ParamTree.Nodes[0].Nodes[i].Tag);
                    item.Tag = ParamTree.Nodes[0].Nodes[i].Tag;

                    // The port notes below are appended only when the requested input type is
                    // Digit, and other types keep the bare port number.
                    bool addDigitalni = (vstupTyp == Telves.Comms.Core.Enums.TYP.Digit);

                    if (addDigitalni)
                    {
                        // The checks are independent and each adds to the subtitle in order, so a
                        // device matching several of them gets every note appended.
                        bool je_DtxRadicMasterEnabled = (ParamTree.Nodes[0].Nodes[i].Tag.Typ==Telves.Comms.Core.Enums.TYP.DetektorTx || ParamTree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.DetektorRx);

                        if (je_DtxRadicMasterEnabled)
                        {
                            item.Subtitle += StringLookup.GetString(-434645112);
                        }
                        bool je_Repeater = ParamTree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.Repeater;

                        if (je_Repeater)
                        {
                            item.Subtitle += StringLookup.GetString(-434645062);
                        }

                        // The E3 check looks at the device's hardware type through CommonParam
                        // rather than at Typ.
                        bool je_E3 = CommonParam.jeZarizeniTypHW_E3(ParamTree.Nodes[0].Nodes[i].Tag);

                        if (je_E3)
                        {
                            item.Subtitle += StringLookup.GetString(-434646713) + CommonCore.Properties.Resources.sNF + StringLookup.GetString(-434671600);
                        }

                        // On RS485_F17, ports 0 and 1 get the sVF note and every higher port gets
                        // the sNF note.
                        bool je_RS485 = ParamTree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.RS485_F17;
                        if (je_RS485)
                        {
                            bool je_Portu_0_1 = port == 0 || port == 1;

                            if (je_Portu_0_1)
                            {
                                item.Subtitle += StringLookup.GetString(-434646713) + CommonCore.Properties.Resources.sVF + StringLookup.GetString(-434645080);
                            }
                            else
                            {
                                //RS485 port 2 or higher is NF
                                item.Subtitle += StringLookup.GetString(-434646713) + CommonCore.Properties.Resources.sNF + StringLookup.GetString(-434671600);
                            }
                        }
                    }

                    // These three relay output types are filtered by input type, while every other
                    // device adds all of its free ports.
                    bool je_Mchod = Telves.Comms.Core.Enums.In(ParamTree.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.RelisFC_output_f12, Telves.Comms.Core.Enums.TYP.RelisFC_output_fDT, Telves.Comms.Core.Enums.TYP.MChodRelis_F13);

                    if (je_Mchod)
                    {
                        // When the requested type is OmezovacHodnot_F12, none of these relay
                        // devices' ports is listed.
                        bool je_Source_NO_MCHOD_F12 = !(vstupTyp == Telves.Comms.Core.Enums.TYP.OmezovacHodnot_F12);

                        if (je_Source_NO_MCHOD_F12)
                        {
                            // For OmezovacHodnot_C87, f12 and F13 devices offer ports 0 to 3 and
                            // fDT offers ports 0 to 2, so port 3 on fDT is dropped. Any other
                            // requested type lists all ports.
                            bool je_IN_analog = vstupTyp == TYP.OmezovacHodnot_C87;
                            if (je_IN_analog)
                            {
                                bool je_MChod = Telves.Comms.Core.Enums.In(ParamTree.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.RelisFC_output_f12, Telves.Comms.Core.Enums.TYP.MChodRelis_F13) && port < 4;
                                if (je_MChod)
                                    DetailList.Items.Add(item);
                                    //pokud je to fDT, pak je dostupne pouze 0-2
                                if (ParamTree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.RelisFC_output_fDT && port<3)
                                    DetailList.Items.Add(item);
                            }
                            else
                                DetailList.Items.Add(item);
                        }
                    }
                    else DetailList.Items.Add(item);
                }

            }

            //Zda se necivilo na tohle cele okno vystup
            bool je_Vystup_prazdny = DetailList.Items.Count == 0;
            // With nothing listed, the header and list are hidden and DetailLabel is shown in
            // their place.
            if (je_Vystup_prazdny)
            {
                DetailHeaderLabel.Visibility = Visibility.Collapsed;
                DetailList.Visibility = Visibility.Collapsed;
                DetailLabel.Visibility = Visibility.Visible;
            }
            else
            {
                // The header gets a fade through the host before the header and list are made
                // visible.
                host.FadeElement(DetailHeaderLabel, true, false, 2.50);
                DetailHeaderLabel.Visibility = Visibility.Visible;
                DetailList.Visibility = Visibility.Visible;
                DetailLabel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows or hides each protocol ComboBoxItem by reading the combination table at row
        /// RegionPouziti of SystemData and column i. This requires the combo items to be
        /// ComboBoxItems in the same order as the table columns.
        /// </summary>
        void UpdateRegionItems()
        {
            
            int i;
            // An exception, such as ParamTree being null or an index outside the table, ends the
            // pass silently. Items after that point keep their previous visibility.
            try
            {
                for (i=0;i< ProtocolComboBox.Items.Count;i++)
                {
                    bool je_kombinovatelna = Telves.Comms.Core.Constants.MoznaKombinaceRegionNormaElcor3[(byte)ParamTree.SystemData.RegionPouziti,i];

                    if (je_kombinovatelna)
                    {
                        ((ComboBoxItem)ProtocolComboBox.Items[i]).Visibility = Visibility.Visible;
                    }
                    else
                    { ((ComboBoxItem)ProtocolComboBox.Items[i]).Visibility = Visibility.Collapsed; }
                }
            }
            catch { }
        }
            /// <summary>
            /// Nacte konstantlni strukturu na zaklade dat z techto dat zavede strom
            /// </summary>
            /// <param name="dt"></param>
        public void LoadContent(Telves.Comms.Core.DataFabric.ContentDT dt)
        {
            // The tree is attached in every access mode, but only project mode parses and
            // refreshes it.
            ParamTree = dt.treeStructure;
            
            
            bool zalezitosi = ArchiveContext.CurrentMode == AccessKind.AccessMode.Project;


            if (zalezitosi)
            {
                // Parsing has to run before RefreshView2 so that the view reads the filled
                // structure.
                dt.Parse(DT_Type.AVAILABLE);
                
                //Vlasnie naplnena struktura na zaklade dat
                RefreshView2();

                // The root is selected after the refresh, so selection-based code starts at the
                // top of the tree.
                ParamTree.SelectedNode = ParamTree.Nodes[0];
            }
        }


        /// <summary>
        /// Vytvoří kopii na základě předaného stromu
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="comb"></param>
        public void BuildTreeView(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree, TreeView comb)
        {
            // With no target TreeView, nothing is changed.
            if (comb == null) return;

            // Old items are cleared first so repeated calls don't duplicate the tree.
            comb.Items.Clear();

            comb.Tag = tree;

            // The root item is tagged with tree.SystemData, not with the root node's Tag, and its
            // icon comes from that object's Typ.
            TreeViewItem comb1 = new TreeViewItem();
            comb1.Tag = tree.SystemData;
            StackPanel sp1 = new StackPanel();
            sp1.Orientation = Orientation.Horizontal;
            System.Windows.Controls.Image img1 = new System.Windows.Controls.Image();
            img1.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)comb1.Tag).Typ);
            img1.Height = 16;
            img1.Width = 16;
            TextBlock tex1 = new TextBlock();
            // The header text is read from tree.Nodes[0], so the tree needs at least one node at
            // this point.
            tex1.Text = tree.Nodes[0].Text;
            tex1.Margin = new Thickness(5, 0, 0, 0);
            FormatNodeText(tex1, tree.Nodes[0]);
            sp1.Children.Add(img1);
            sp1.Children.Add(tex1);
            comb1.Header = sp1;
            // DataContext holds only the node's plain text, not its data object.
            comb1.DataContext = tree.Nodes[0].Text;


            if (tree != null && tree.Nodes.Count > 0 && comb != null)
            {
                // Exactly three levels are copied: the root, its children and their children.
                // Deeper nodes don't appear in the control.
                for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++)
                {
                    TreeViewItem comb2 = new TreeViewItem();
                    comb2.Tag = tree.Nodes[0].Nodes[i].Tag;
                    StackPanel sp2 = new StackPanel();
                    sp2.Orientation = Orientation.Horizontal;
                    System.Windows.Controls.Image img2 = new System.Windows.Controls.Image();
                    // Each Tag is cast to OBJEKTDATA for its icon type, so a Tag of another type
                    // throws an InvalidCastException.
                    img2.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)comb2.Tag).Typ);
                    img2.Height = 16;
                    img2.Width = 16;
                    TextBlock tex2 = new TextBlock();
                    tex2.Text = tree.Nodes[0].Nodes[i].Text;
                    tex2.Margin = new Thickness(5, 0, 0, 0);
                    FormatNodeText(tex2, tree.Nodes[0].Nodes[i]);
                    sp2.Children.Add(img2);
                    sp2.Children.Add(tex2);
                    comb2.Header = sp2;
                    comb2.DataContext = tree.Nodes[0].Nodes[i].Text;

                    for (int j = 0; j < tree.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        TreeViewItem comb3 = new TreeViewItem();
                        comb3.Tag = tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                        StackPanel sp3 = new StackPanel();
                        sp3.Orientation = Orientation.Horizontal;
                        System.Windows.Controls.Image img3 = new System.Windows.Controls.Image();
                        img3.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)comb3.Tag).Typ);
                        img3.Height = 16;
                        img3.Width = 16;
                        TextBlock tex3 = new TextBlock();
                        tex3.Text = tree.Nodes[0].Nodes[i].Nodes[j].Text;
                        tex3.Margin = new Thickness(5, 0, 0, 0);
                        FormatNodeText(tex3, tree.Nodes[0].Nodes[i].Nodes[j]);
                        sp3.Children.Add(img3);
                        sp3.Children.Add(tex3);
                        comb3.Header = sp3;
                        comb3.DataContext = tree.Nodes[0].Nodes[i].Nodes[j].Text;

                        comb2.Items.Add(comb3);
                    }
                    comb1.Items.Add(comb2);
                }
                // The root is added to the control only after all of its children are built, and
                // it goes in through AddTreeItem with no parent item.
                AddTreeItem(comb, null, comb1);
            }
        }
        internal void FormatNodeText(System.Windows.Controls.TextBlock textBlock, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure node)
        {
        }
        /// <summary>
        /// A press on a header's TextBlock or Image climbs Parent to the StackPanel and then to its
        /// TreeViewItem and selects it. This relies on the header layout built in BuildTreeView,
        /// and it makes the menu match the clicked item.
        /// </summary>
        private void OnTreeMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            if (e.OriginalSource is TextBlock)
                ((TreeViewItem)((StackPanel)((TextBlock)e.OriginalSource).Parent).Parent).IsSelected = true;
            if (e.OriginalSource is Image)
                ((TreeViewItem)((StackPanel)((Image)e.OriginalSource).Parent).Parent).IsSelected = true;
            // The menu opens only when there is no tree yet or the constant parameters have
            // Umi_ELCOR3 set.
            if (ParamTree == null || ParamTree.ConstParam.Umi_ELCOR3)
            {
                ShowContextMenu();
            }
        }
        /// <summary>
        /// Metoda zobrazi kontextove menu nabidky tak jak to ma byt
        /// </summary>
        internal void ShowContextMenu()
        {
            // The menu is rebuilt on every opening so it reflects the current selection.
            BuildContextMenu();
            if (NavigationTree.ContextMenu != null) NavigationTree.ContextMenu.IsOpen = true;
        }


        /// <summary>
        /// Metoda vrati menu MenuItem pro kontextove menu
        /// </summary>
        /// <param name="availableType">typ</param>
        /// <returns></returns>
        private object CreateMenuItem(Telves.Comms.Core.AvailableTyp availableType)
        {
            Image icon = new Image();
            icon.Source = LoadResourceImage(GetTypeLabel(availableType));
            icon.Height = 16;
            icon.Width = 16;


            MenuItem menuItem = new MenuItem();
            menuItem.Header = availableType.Nazev;
            menuItem.Tag = availableType;

            
            menuItem.IsEnabled = availableType.Enable;
            menuItem.FontSize = 14;
            menuItem.FontWeight = FontWeights.Bold;
            menuItem.Icon = icon;
            SettingsWindow3 licenceZarizeniMenu = host.eventLogPanel;

            // When checkOption6 on the host's eventLogPanel is checked, disabled entries are
            // hidden instead of greyed out. A missing panel counts as unchecked.
            if (licenceZarizeniMenu?.checkOption6.IsChecked ?? false)
                if (menuItem.IsEnabled == false) menuItem.Visibility = System.Windows.Visibility.Collapsed;
            // All entries share one click handler, which can find the chosen type in Tag.
            menuItem.Click += AddObjectMenuItem_Click;

            // For PouzeDokumentace a Separator is returned and the MenuItem built above is
            // dropped.
            return (availableType.Menu == MENU.PouzeDokumentace ? new Separator() as object : menuItem);

        }

        /// <summary>
        /// Metoda vytvori kontextove menu pro objekt
        /// </summary>
        private void BuildContextMenu()
        {
            ContextMenu menu = new ContextMenu();


            // With no tree, the menu lists the system types a new TreeStructure offers for
            // OEM_Version.nevybrano, as flat entries without submenus.
            if (ParamTree == null)
            {
                //prazdny strom
                var dostupneTypy = new Telves.Comms.Core.DataFabric.PARAM.TreeStructure().ListAvailableSystem(OEM_Version.nevybrano);
                foreach (AvailableTyp type in dostupneTypy)
                {
                    menu.Items.Add(CreateMenuItem(type));
                }
                    
            }
            else
            {
                // The top-level entries are the types the selected node offers in the ZAKLADNI
                // menu.
                List<AvailableTyp> list = ParamTree.SelectedNode.ListAvailableVelicina(MENU.ZAKLADNI);
                foreach (AvailableTyp type in list)
                {
                    menu.Items.Add(CreateMenuItem(type));
                }

                // Each top-level MenuItem, skipping separators, receives as children the types
                // listed for its own Menu category. Only one level of submenus is built.
                for (int i = 0; i < menu.Items.Count; i++)
                {
                    if (menu.Items[i] is MenuItem)
                    {
                        MENU m = (((AvailableTyp)((MenuItem)menu.Items[i]).Tag).Menu);

                        List<AvailableTyp> list1 = ParamTree.SelectedNode.ListAvailableVelicina(m);
                        foreach (AvailableTyp type1 in list1)
                        {

                            ((MenuItem)menu.Items[i]).Items.Add(CreateMenuItem(type1));
                        }
                    }
                }
            }

            // The menu is only assigned here, and ShowContextMenu opens it.
            NavigationTree.ContextMenu = menu;

        }
        internal void DeleteSelected()
        {
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA parent = null;

            // The prompt is built from sSmazat, the looked-up strings and the selected node's
            // text, and only an Ok answer continues.
            if (host.AskUser(CommonCore.Properties.Resources.sSmazat + StringLookup.GetString(-434684294)
                + ParamTree.SelectedNode.Tag.OwnerTreeNodeStructure.Text + StringLookup.GetString(-434644944))
                == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Ok)
                {
                // For a node with a parent, the owner tree node is passed to ValidateTreeNode.
                // Then every object from ListOfAll(null) is compared by reference with the parent,
                // and the first match becomes the selected node.
                if (ParamTree.SelectedNode.Tag.Parent != null)
                {
                    parent = ParamTree.SelectedNode.Tag.Parent;
                    ValidateTreeNode(ParamTree.SelectedNode.Tag.OwnerTreeNodeStructure);
                    foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA o in ParamTree.ListOfAll(null))
                    {
                        if (o== parent)
                        {
                            ParamTree.SelectedNode = o.OwnerTreeNodeStructure;
                            break;
                        }
                    }
                }
                else
                {
                    // A node without a parent is the root. It is cleared only with the Table
                    // right, which resets ParamTree, both lists, the panels and the inputs.
                    // Without that right, a message is shown instead.
                    if (host.CheckLicenseFeature(DisplayMode.FeatureFlag.Table)==true)
                    {
                        ParamTree = null;
                        NavigationTree.Items.Clear();
                        detailList.Items.Clear();
                        CollapseAllPanels();
                        SetInputsEnabled(false);
                    }
                    else
                    {
                        host.ShowMessage(CommonCore.Properties.Resources.sNelzeSmazat
                            + StringLookup.GetString(-434669380));
                    }
                }

            }

            // parent is set only in the confirmed child branch, so OnModeChanged runs only after a
            // child node was handled.
            if (parent != null)
            {
                OnModeChanged(parent);
            }
        }
    }
}
