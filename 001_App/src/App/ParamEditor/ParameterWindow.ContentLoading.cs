/*
 * Fills and refreshes the parameter editor's controls from the loaded parameter tree (ParamTree)
 * and the currently selected object. LoadContent stores the tree and, in the parameters view,
 * parses the content and rebuilds the views, so every helper that reads ParamTree relies on it
 * being set first. BuildTree turns a TreeStructure into a three-level WPF TreeView. The remaining
 * helpers derive display state from ParamTree, SelectedObject and combo selections: free device
 * inputs, gas-composition totals, a digit mask for counters, a description line and add-object
 * menu entries. Errors and device calls go through hostWindow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using DataTable = System.Data.DataTable;
using TimeSpan = System.TimeSpan;
using Properties = CommonCore.Properties;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window
    {
        private void ShowAllPanels()
        {
            FirstPanel.Visibility = Visibility.Visible;
            SecondPanel.Visibility = Visibility.Visible;
            ThirdPanel.Visibility = Visibility.Visible;
            FifthPanel.Visibility = Visibility.Visible;
            SixthPanel.Visibility = Visibility.Visible;
        }

        internal TreeStructure CreateStructure(string param)
        {
            return new TreeStructure(param);
        }

        private bool HasFabricLinks()
        {
            return Fabric.CoefficientPrepFirst != null && Fabric.CoefficientPrepSecond != null;
        }

        /// <summary>
        /// Writes the chosen input back to the selected quantity, then enables only the inputs the
        /// parent device still reports as free for that quantity's type. It does nothing unless the
        /// selection is a VELICINADATA placed in the tree and the combo is loaded with an item
        /// selected.
        /// </summary>
        private void UpdateInputSelection()
        {
            VELICINADATA quantity = SelectedObject as VELICINADATA;
            if (quantity != null && quantity.OwnerTreeNodeStructure != null)
            {
                if (InputCombo.IsLoaded && InputCombo.SelectedItem != null)
                {
                    // The item's Tag holds the input number; Convert.ToByte throws if the tag is
                    // not a number in 0–255.
                    quantity.Vstup = Convert.ToByte(((ComboBoxItem)InputCombo.SelectedItem).Tag);
                    List<byte> seznamVolnychVstupu = ParamTree.SeznamVolnychVstupu(quantity.Parent, quantity.Typ);
                    foreach (ComboBoxItem item in InputCombo.Items)
                    {
                        item.IsEnabled = seznamVolnychVstupu.Contains(Convert.ToByte(item.Tag));
                    }
                }
            }
        }

        private void ResetToggles()
        {
            GasToggle1.IsChecked = false;
            GasToggle2.IsChecked = false;
            GasToggle3.IsChecked = false;
            GasToggle4.IsChecked = false;
            GasToggle5.IsChecked = false;
            GasToggle6.IsChecked = false;
            GasToggle7.IsChecked = false;
            GasToggle8.IsChecked = false;
            AddressSlot2.IsChecked = false;
            GasToggle10.IsChecked = false;
            ExpandToggle.IsChecked = false;
        }

        /// <summary>
        /// Shows the composition total only for composition indexes 6 and 9. Any other index shows
        /// the plain percentage caption instead.
        /// </summary>
        private void UpdateCompositionSummary()
        {
            // The normal style is applied first, so a warning style left by an earlier
            // out-of-range total is cleared on every call.
            CompositionSummary.Style = FindResource(StringLookup.ws(-787173317)) as Style;
            CompositionSummary.Visibility = Visibility.Visible;
            if (CompositionCombo.SelectedIndex == 6 || CompositionCombo.SelectedIndex == 9)
            {
                var data = ParamTree.SystemData;
                string soucet = string.Empty;
                if (CompositionCombo.SelectedIndex == 6)
                {
                    // Index 6 adds 21 components, including water, H2S, CO, O2, argon and the C7
                    // to C10 alkanes.
                    soucet = string.Format(StringLookup.ws(-787173357), data.C1H4 + data.N2_H2 + data.CO2 + data.C2H6 + data.C3H8 + data.H2O + data.H2S + data.H2 + data.CO + data.O2 + data.iC4H10 + data.nC4H10 + data.iC5H12 + data.nC5H12 + data.C6H14 + data.C7H16 + data.C8H18 + data.C9H20 + data.C10H22 + data.He + data.Ar);
                    CompositionSummary.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sSoucet + StringLookup.ws(-787202851) + soucet + StringLookup.ws(-787173373);
                }
                if (CompositionCombo.SelectedIndex == 9)
                {
                    // Index 9 adds a smaller set of 12 components, leaving out water, H2S, CO, O2,
                    // argon and C7 and above.
                    soucet = string.Format(StringLookup.ws(-787173357), data.C1H4 + data.N2_H2 + data.CO2 + data.C2H6 + data.C3H8 + data.H2 + data.iC4H10 + data.nC4H10 + data.iC5H12 + data.nC5H12 + data.C6H14 + data.He);
                    CompositionSummary.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sSoucet + StringLookup.ws(-787202851) + soucet + StringLookup.ws(-787173373);
                }
                // The formatted total is parsed back, so the check uses the shown (rounded) value.
                // A tolerance of ±0.01 around 100 is kept: 99.995 passes, 99.5 switches to the
                // warning style.
                if (Convert.ToDouble(soucet) < 99.99 || Convert.ToDouble(soucet) > 100.01)
                {
                    CompositionSummary.Style = FindResource(StringLookup.ws(-787173368)) as Style;
                }
            }
            else
            {
                CompositionSummary.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;
            }
        }

        /// <summary>
        /// Builds a mask of zeros such as "0000000000.000" showing the integer and decimal digit
        /// layout of an injection or pulse counter output. For other types, or with no selection,
        /// the label is left unchanged.
        /// </summary>
        private void UpdateCounterLabel()
        {
            string listeDesetin;
            bool isInfoOut;
            isInfoOut = SelectedObject != null && Telves.Comms.Core.Enums.In<TYP>(SelectedObject.Typ, new[] { Telves.Comms.Core.Enums.TYP._TUV_VYSTUP_INJEKTAZ, Telves.Comms.Core.Enums.TYP._TUV_VYSTUP_PULSNI });
            if (isInfoOut)
            {
                int mistaCele = 0;
                int minMistaCele,
                    maxMistaDesetiny;
                // Extended mode allows one more integer digit and one more total digit. The total
                // minus one, minus the integer digits, caps the decimal places.
                if (IsExtended)
                {
                    minMistaCele = 11;
                    maxMistaDesetiny = 15;
                }
                else
                {
                    minMistaCele = 10;
                    maxMistaDesetiny = 14;
                }
                mistaCele = 0;
                // For the pulse output the integer digit count comes from system data. For the
                // injection output it comes from the counter itself. In both cases zero means use
                // the minimum.
                if (SelectedObject.Typ == TYP._TUV_VYSTUP_PULSNI)
                {
                    if (ParamTree.SystemData.PocetCelychMistObjemPrep == 0)
                    {
                        mistaCele = minMistaCele;
                    }
                    else
                    {
                        mistaCele = ParamTree.SystemData.PocetCelychMistObjemPrep;
                    }
                }
                if (SelectedObject.Typ == TYP._TUV_VYSTUP_INJEKTAZ)
                {
                    if (((CITACDATA)SelectedObject).PocetCelychMist == 0)
                    {
                        mistaCele = minMistaCele;
                    }
                    else
                    {
                        mistaCele = ((CITACDATA)SelectedObject).PocetCelychMist;
                    }

                }

                // The mask is rebuilt from empty each time: one "0" per integer digit, then a
                // point.
                listeDesetin = string.Empty;
                for (int i = 0; i < mistaCele; i++)
                {
                    listeDesetin += "0";
                }
                listeDesetin += ".";
                try
                {
                    // Decimals are clamped to maxMistaDesetiny - 1 - mistaCele. Example, not
                    // extended, pulse output with system digits 0: mistaCele = 10, so the limit is
                    // 14 - 1 - 10 = 3. Desetiny 2 gives "0000000000.00"; Desetiny 5 is clamped to
                    // "0000000000.000". With a limit at or below zero the second loop adds
                    // nothing.
                    if (((VELICINAJEDNDESETINYDATA)SelectedObject).Desetiny < maxMistaDesetiny - 1 - mistaCele)
                    {
                        for (int i = 0; i < ((VELICINAJEDNDESETINYDATA)SelectedObject).Desetiny; i++)
                        {
                            listeDesetin += "0";
                        }
                    }
                    else
                    {
                        for (int i = 0; i < maxMistaDesetiny - 1 - mistaCele; i++)
                        {
                            listeDesetin += "0";
                        }

                    }
                }
                catch (Exception e)
                {
                    hostWindow.ShowError(e.Message);
                }

                ResultLabel.Content = listeDesetin;
            }
        }
        /// <summary>
        /// Composes a slash-separated summary of link name, primary selection, mode and value text
        /// into DescriptionLabel.
        /// </summary>
        private void UpdateDescription()
        {
            string odkaz = string.Empty;
            // With no primary selection the panel is hidden. If a primary item is selected but no
            // modem type is, the panel keeps whatever visibility it had.
            if (PrimaryCombo.SelectedItem == null)
            {
                DescriptionPanel.Visibility = Visibility.Collapsed;
            }
            if (NameCombo.SelectedItem != null)
            {
                odkaz = ((ComboBoxItem)NameCombo.SelectedItem).Content.ToString();
            }
            else
            {
                // Without a chosen name the resource text for "none" stands in, so the summary
                // always has a first part.
                odkaz = CommonCore.Properties.Resources.sNeni;
            }
            if (PrimaryCombo.SelectedItem != null && ModemTypeCombo.SelectedItem != null)
            {
                string commandform = "";
                // The third part comes from ModeCombo4 only while ModePanel2 is visible and has a
                // selection; otherwise it comes from the modem type combo.
                if (ModePanel2.Visibility == Visibility.Visible && ModeCombo4.SelectedItem != null)
                {
                    commandform = "(" + odkaz + " / " + ((ComboBoxItem)PrimaryCombo.SelectedItem).Content.ToString() + " / " + ((ComboBoxItem)ModeCombo4.SelectedItem).Content.ToString() + " / " + ValueText.Text;

                }
                else
                {
                    commandform = "(" + odkaz + " / " + ((ComboBoxItem)PrimaryCombo.SelectedItem).Content.ToString() + " / " + ((ComboBoxItem)ModemTypeCombo.SelectedItem).Content.ToString() + " / " + ValueText.Text;
                }
                DescriptionLabel.Content = commandform;
                DescriptionPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Lists every free input of every device under the root node that could take an object of
        /// the type chosen by State.IndexM. It then shows either the list or the empty message.
        /// </summary>
        private void RefreshItemsList()
        {
            ItemsList.Items.Clear();
            int i;
            TYP thisTyp;
            thisTyp = GetTypeForHeaderIndex(Convert.ToByte(State.IndexM));
            for (i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
            {
                // Free inputs are queried per device for the header-derived type, so the same
                // input number can appear once for each device.
                List<byte> nabVstupy = ParamTree.SeznamVolnychVstupu(ParamTree.Nodes[0].Nodes[i].Tag, thisTyp);

                foreach (byte nabidka in nabVstupy)
                {
                    byte addByte;
                    addByte = nabidka;
                    DisplayItem entry = new DisplayItem()
                    {
                        Name = ParamTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text,
                        DeviceModification = (addByte + 1).ToString()
                    };
                    entry.SetOrder(addByte);
                    entry.Mark = GetDeviceDescription((ZARIZENIDATA)ParamTree.Nodes[0].Nodes[i].Tag);
                    entry.Tag = ParamTree.Nodes[0].Nodes[i].Tag;

                    bool isC = thisTyp == TYP._TUV_VYSTUP_INJEKTAZ;
                    // For the injection type, suffixes are appended according to the device type
                    // and hardware. One entry can collect more than one suffix if several
                    // conditions match.
                    if (isC)
                    {
                        bool bTUV = Telves.Comms.Core.Enums.In<TYP>(ParamTree.Nodes[0].Nodes[i].Tag.Typ, new[] { TYP._TUV_VYSTUP_MODUL, TYP._TUV_VYSTUP_CITAC_100 });
                        if (bTUV)
                        {
                            entry.DeviceModification += ".8";
                        }
                        if (ParamTree.Nodes[0].Nodes[i].Tag.Typ == TYP._TUV_VYSTUP_TU_CIDLA)
                        {
                            entry.DeviceModification += ".4";
                        }
                        if (CommonCore.CommonParam.jeZarizeniTypHW_E3(ParamTree.Nodes[0].Nodes[i].Tag))
                        {
                            entry.DeviceModification = entry.DeviceModification + "." + CommonCore.Properties.Resources.sNF + ".";
                        }
                        if (ParamTree.Nodes[0].Nodes[i].Tag.Typ == TYP._TUV_VYSTUP_TLAK)
                        {
                            // On a pressure device, inputs 0 and 1 get the VF marker and higher
                            // inputs the NF marker. Example: input 2 becomes "3." + NF + ".".
                            if (addByte == 0 || addByte == 1)
                            {
                                entry.DeviceModification = entry.DeviceModification + "." + CommonCore.Properties.Resources.sVF + ".";

                            }
                            else
                            {
                                entry.DeviceModification = entry.DeviceModification + "." + CommonCore.Properties.Resources.sNF + ".";

                            }
                        }

                    }
                    bool isMod = Telves.Comms.Core.Enums.In<TYP>(ParamTree.Nodes[0].Nodes[i].Tag.Typ, new[] { TYP._TUV_VYSTUP_VSTUP_2, TYP._TUV_VYSTUP_VSTUP_1, TYP._TUV_VYSTUP_SENZOR_5 });
                    // Devices of the three listed types are filtered. Nothing is added for the
                    // NORMA pulse type. For the HW pulse type, VSTUP_2 and SENZOR_5 devices offer
                    // only inputs 0–3 and VSTUP_1 only 0–2. Any other type adds every free input.
                    if (isMod)
                    {
                        if (thisTyp != TYP._TUV_VYSTUP_PULSNI_NORMA)
                        {
                            if (thisTyp == TYP._TUV_VYSTUP_PULSNI_HW)
                            {
                                if (Telves.Comms.Core.Enums.In<TYP>(ParamTree.Nodes[0].Nodes[i].Tag.Typ, new[] { TYP._TUV_VYSTUP_VSTUP_2, TYP._TUV_VYSTUP_SENZOR_5 }))
                                {
                                    if (addByte < 4)
                                    {
                                        ItemsList.Items.Add(entry);
                                    }
                                }
                                if (ParamTree.Nodes[0].Nodes[i].Tag.Typ == TYP._TUV_VYSTUP_VSTUP_1)
                                {
                                    if (addByte < 3)
                                    {
                                        ItemsList.Items.Add(entry);
                                    }
                                }
                            }
                            else
                            {
                                ItemsList.Items.Add(entry);
                            }
                        }
                    }
                    else
                    {
                        // Devices outside the three filtered types always add the entry.
                        ItemsList.Items.Add(entry);
                    }
                }
            }
            // The header, list and empty message are toggled together, so exactly one of the list
            // and the message is visible after each refresh.
            if (ItemsList.Items.Count == 0)
            {
                ItemsHeaderLabel.Visibility = Visibility.Collapsed;
                ItemsList.Visibility = Visibility.Collapsed;
                EmptyMessageLabel.Visibility = Visibility.Visible;
            }
            else
            {
                hostWindow.FadeElement(ItemsHeaderLabel, true, false, 2.5);
                ItemsHeaderLabel.Visibility = Visibility.Visible;
                ItemsList.Visibility = Visibility.Visible;
                EmptyMessageLabel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows only the composition options allowed for the system's region of use. Row = region,
        /// column = combo index, in the MoznaKombinaceRegionNormaElcor3 table.
        /// </summary>
        private void UpdateCompositionItems()
        {
            try
            {
                for (int i = 0; i < CompositionCombo.Items.Count; i++)
                {
                    // If the combo has more items than the table has columns, the index throws.
                    // The swallowed exception stops the loop, and the remaining items keep their
                    // previous visibility.
                    bool valueChb = Telves.Comms.Core.Constants.MoznaKombinaceRegionNormaElcor3[(int)ParamTree.SystemData.RegionPouziti, i];
                    if (valueChb)
                    {
                        ((ComboBoxItem)CompositionCombo.Items[i]).Visibility = Visibility.Visible;

                    }
                    else
                    {
                        ((ComboBoxItem)CompositionCombo.Items[i]).Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
        /// <summary>
        /// Stores the new tree first so all later helpers read it. Parsing, rebuilding and
        /// selecting the root happen only in the parameters view.
        /// </summary>
        public void LoadContent(ContentDT cDT)
        {
            ParamTree = cDT.treeStructure;
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.Parameters)
            {
                cDT.Parse(DT_Type.Dr21_jog_par);
                RebuildViews();
                // The root is selected only after RebuildViews, so the selection refers to the
                // rebuilt tree.
                ParamTree.SelectedNode = ParamTree.Nodes[0];
            }
        }
        /// <summary>
        /// Rebuilds treeV from scratch as root, devices and their children; deeper levels of
        /// treeStruct are not shown. Each item's Tag holds the data object for later casts, and its
        /// DataContext holds the node text.
        /// </summary>
        public void BuildTree(TreeStructure treeStruct, TreeView treeV)
        {
            if (treeV == null)
            {
                return;
            }
            treeV.Items.Clear();
            // The TreeView's own Tag keeps the source structure so handlers can reach it from the
            // control.
            treeV.Tag = treeStruct;

            TreeViewItem firstNode = new TreeViewItem();
            // The root item is tagged with SystemData rather than the root node's own Tag, and its
            // icon comes from that object's type.
            firstNode.Tag = treeStruct.SystemData;

            #region StackPanel firstNode

            StackPanel firstNodeStack = new StackPanel();
            firstNodeStack.Orientation = Orientation.Horizontal;

            Image firstNodeImage = new Image();
            firstNodeImage.Source = LoadTypeIcon(((OBJEKTDATA)firstNode.Tag).Typ);
            firstNodeImage.Height = 16;
            firstNodeImage.Width = 16;

            TextBlock firstNodeText = new TextBlock();
            firstNodeText.Text = treeStruct.Nodes[0].Text;
            firstNodeText.Margin = new Thickness(5, 0, 0, 0);
            // Every header is the same horizontal pair: a 16×16 type icon and the node text with a
            // 5-pixel left gap.
            StyleNodeText(firstNodeText, treeStruct.Nodes[0]);

            firstNodeStack.Children.Add(firstNodeImage);
            firstNodeStack.Children.Add(firstNodeText);

            firstNode.Header = firstNodeStack;
            #endregion

            firstNode.DataContext = treeStruct.Nodes[0].Text;

            if (treeStruct != null && treeStruct.Nodes.Count > 0 && treeV != null)
            {
                for (int k1 = 0; k1 < treeStruct.Nodes[0].Nodes.Count; k1++)
                {
                    TreeViewItem node = new TreeViewItem();
                    node.Tag = treeStruct.Nodes[0].Nodes[k1].Tag;

                    #region StackPanel node

                    StackPanel nodeStack = new StackPanel();
                    nodeStack.Orientation = Orientation.Horizontal;

                    Image nodeImage = new Image();
                    nodeImage.Source = LoadTypeIcon(((OBJEKTDATA)node.Tag).Typ);
                    nodeImage.Height = 16;
                    nodeImage.Width = 16;

                    TextBlock nodeText = new TextBlock();
                    nodeText.Text = treeStruct.Nodes[0].Nodes[k1].Text;
                    nodeText.Margin = new Thickness(5, 0, 0, 0);
                    StyleNodeText(nodeText, treeStruct.Nodes[0].Nodes[k1]);

                    nodeStack.Children.Add(nodeImage);
                    nodeStack.Children.Add(nodeText);

                    node.Header = nodeStack;

                    #endregion

                    node.DataContext = treeStruct.Nodes[0].Nodes[k1].Text;

                    for (int k2 = 0; k2 < treeStruct.Nodes[0].Nodes[k1].Nodes.Count; k2++)
                    {
                        TreeViewItem subNode = new TreeViewItem();
                        subNode.Tag = treeStruct.Nodes[0].Nodes[k1].Nodes[k2].Tag;

                        #region StackPanel subNode

                        StackPanel subNodeStack = new StackPanel();
                        subNodeStack.Orientation = Orientation.Horizontal;

                        Image subNodeImage = new Image();
                        subNodeImage.Source = LoadTypeIcon(((OBJEKTDATA)subNode.Tag).Typ);
                        subNodeImage.Height = 16;
                        subNodeImage.Width = 16;

                        TextBlock subNodeText = new TextBlock();
                        subNodeText.Text = treeStruct.Nodes[0].Nodes[k1].Nodes[k2].Text;
                        subNodeText.Margin = new Thickness(5, 0, 0, 0);
                        StyleNodeText(subNodeText, treeStruct.Nodes[0].Nodes[k1].Nodes[k2]);

                        subNodeStack.Children.Add(subNodeImage);
                        subNodeStack.Children.Add(subNodeText);

                        subNode.Header = subNodeStack;

                        #endregion

                        subNode.DataContext = treeStruct.Nodes[0].Nodes[k1].Nodes[k2].Text;
                        node.Items.Add(subNode);
                    }

                    firstNode.Items.Add(node);
                }

                // The root is added with a null parent, which makes it the top-level item of treeV
                // once its whole subtree is built.
                AddTreeItem(treeV, null, firstNode);
            }
        }
        internal void StyleNodeText(TextBlock lblResult, TreeNodeStructure result)
        {
        }
        /// <summary>
        /// The menu is rebuilt on every call so its entries reflect current state. It is opened
        /// only if building left a menu on ErrorTree.
        /// </summary>
        internal void OpenContextMenu()
        {
            BuildContextMenu();
            if (ErrorTree.ContextMenu != null)
            {
                ErrorTree.ContextMenu.IsOpen = true;
            }
        }
        /// <summary>
        /// Maps an available type to a lookup key used as an icon resource name. The listed type
        /// codes share keys by group; any other type falls back to the MenuNames entry for its
        /// menu, and to a default key when that menu has none.
        /// </summary>
        public static string GetTypeTitle(AvailableTyp item)
        {
            string commandform;
            switch (item.Typ)
            {
                case (TYP)1:
                case (TYP)3:
                case (TYP)5:
                case (TYP)12:
                case (TYP)15:
                case (TYP)100:
                case (TYP)103:
                case (TYP)108:
                case (TYP)112:
                case (TYP)117:
                case (TYP)120:
                case (TYP)142:
                    commandform = StringLookup.ws(-787173226);
                    break;
                case (TYP)29:
                    commandform = StringLookup.ws(-787173244);
                    break;
                case (TYP)28:
                    commandform = StringLookup.ws(-787173510);
                    break;
                case (TYP)37:
                    commandform = StringLookup.ws(-787173523);
                    break;
                case (TYP)38:
                case (TYP)150:
                    commandform = StringLookup.ws(-787173538);
                    break;
                case (TYP)91:
                case (TYP)94:
                case (TYP)116:
                    commandform = StringLookup.ws(-787173553);
                    break;
                default:
                    if (!MenuNames.TryGetValue(item.Menu, out commandform))
                    {
                        commandform = StringLookup.ws(-787169339);
                    }
                    break;
            }
            return commandform;
        }
        /// <summary>
        /// Builds one entry of the add-object menu: name, bold 14-point text, type icon and enabled
        /// state from the AvailableTyp. A MENU.NONE item yields a Separator instead.
        /// </summary>
        private object CreateMenuItem(AvailableTyp item)
        {
            Image image = new Image();
            image.Source = LoadBitmapResource(GetTypeTitle(item));
            image.Height = 16;
            image.Width = 16;
            MenuItem mi = new MenuItem { Header = item.Nazev, Tag = item, IsEnabled = item.Enable, FontSize = 14, FontWeight = FontWeights.Bold, Icon = image, };

            ConfigView configPage = hostWindow.ConfigPage;
            // Disabled entries are collapsed only while the config page exists and its
            // miHidePressureDiff option is checked; otherwise they stay visible but greyed.
            bool isVisible = configPage != null && configPage.miHidePressureDiff.IsChecked == true;
            if (isVisible && !mi.IsEnabled)
            {
                mi.Visibility = Visibility.Collapsed;
            }

            // The entry adds its object to the tree (OnAddMenuItemClick, which reads
            // the AvailableTyp from Tag, as the calculator's and GridApplication's menus wire theirs).
            mi.Click += OnAddMenuItemClick;
            // Handlers run in subscription order, so this device call starts after
            // OnAddMenuItemClick has handled the click.
            mi.Click += async (sender, e) =>
            {
                if (item.Enable)
                {
                    // The call is awaited, so the UI thread stays free. Its returned text is shown
                    // on the config page's operation label, once the settings tab has made it.
                    string visualActivity = await hostWindow.CallDeviceServiceExe(item.TypZarizeni, item.Typ, item.sMsgFunkce, item.Operation, item.sPar1, item.sPar2, item.sPar3, 0, true);
                    if (hostWindow.ConfigPage != null)
                        hostWindow.ConfigPage.laOperation.Content = visualActivity;
                }
                else
                {
                    hostWindow.ShowError(Properties.Resources.sMenuNeni);
                }
            };
            // For MENU.NONE the MenuItem built above, with its handlers, is not returned, and a
            // plain separator takes its place in the menu.
            if (item.Menu == MENU.NONE)
            {
                return new Separator();
            }
            return mi;
        }
    }

}
