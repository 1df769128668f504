/*
 * Builds and refreshes the editor's UI from the parameter tree held in Tree and from the currently
 * selected object. LoadContent stores the tree and, at Service access, parses archive content,
 * refreshes the views and selects the root node. BuildObjectTree turns the tree's root, device and
 * child levels into TreeView items with icons. The other helpers read Tree.SystemData or
 * SelectedObject to show panels, fill the free-input list, build a digit-mask label, total the
 * composition and compose a preview message. Most of them dereference Tree, so it must be assigned
 * before they run.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Nastavi viditelnost
        /// </summary>
        private void ApplyLayoutOne()
        {
            // Only sets panels to Visible and never collapses any, so panels shown by an earlier
            // layout call stay visible unless other code hides them; the same holds for the two
            // layouts below.
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel242.Visibility = Visibility.Visible;
            Panel206.Visibility = Visibility.Visible;
            Panel220.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Nastavi viditelnost
        /// </summary>
        private void ApplyLayoutTwo()
        {
            // Shares Panel200, Panel203 and Panel206 with the other layouts and adds Panel209 and
            // Panel717.
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel206.Visibility = Visibility.Visible;
            Panel209.Visibility = Visibility.Visible;
            Panel717.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Nastavi viditelnost
        /// </summary>
        private void ApplyLayoutThree()
        {
            // Shares Panel200, Panel203 and Panel206 with the other layouts and adds Panel865 and
            // Panel866.
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel206.Visibility = Visibility.Visible;
            Panel865.Visibility = Visibility.Visible;
            Panel866.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Nastavi chovani
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        internal Telves.Comms.Core.DataFabric.PARAM.TreeStructure CreateTree(string sText)
        {
            // A new TreeStructure is built from the given text on every call; nothing is cached or
            // kept on the window.
            var zari = new Telves.Comms.Core.DataFabric.PARAM.TreeStructure(sText);

            return zari;
        }

        /// <summary>
        /// Testuje zda je vyplneno vse potrebne
        /// </summary>
        /// <returns></returns>
        private bool HasBothFabrics()
        {
            // True only when both CoefficientConverter1 and CoefficientConverter2 are set.
            var jeNaplneno = Filter.CoefficientConverter1 != null
                && Filter.CoefficientConverter2 != null;

            return jeNaplneno ? true : false;
        }

        /// <summary>
        /// Aktualizuje informace o volych vstupech
        /// </summary>
        private void UpdateInputSelection()
        {
            // Only a VELICINADATA selection is handled; a null selection or any other type returns
            // with no change.
            var velicinaData = SelectedObject as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            if (velicinaData == null)
            {
                return;
            }

            if (velicinaData.OwnerTreeNodeStructure != null)
            {
                // Needs the combo to be loaded and to have a selection; otherwise Vstup keeps its
                // old value and the item states are not touched.
                if (InputCombo.IsLoaded && InputCombo.SelectedItem != null)
                {
                    // The selected item's Tag holds the input number and is converted to a byte; a
                    // Tag that can't be converted throws here.
                    velicinaData.Vstup = Convert.ToByte(((ComboBoxItem)InputCombo.SelectedItem).Tag);
                    // The free-input list is asked for after Vstup has been written, using the
                    // object's parent and type, and the loop below enables items from that result.
                    var volneVtupy = Tree.SeznamVolnychVstupu(velicinaData.Parent, velicinaData.Typ);

                    foreach (var polozkaVstupu in InputCombo.Items)
                    {
                        var polozka = (ComboBoxItem)polozkaVstupu;
                        // An item stays enabled only when its Tag value is in the free-input list;
                        // the others are disabled but stay in the combo.
                        polozka.IsEnabled = volneVtupy.Contains(Convert.ToByte(polozka.Tag));
                    }
                }
            }
        }

        /// <summary>
        /// Vypne vse
        /// </summary>
        private void ResetComponentToggles()
        {
            // Unchecks all eleven toggles, including ChannelTab, ArchiveTab and AlarmTab, leaving
            // none selected.
            ComponentToggleOne.IsChecked = false;
            ComponentToggleTwo.IsChecked = false;
            ComponentToggleThree.IsChecked = false;
            ChannelTab.IsChecked = false;
            ArchiveTab.IsChecked = false;
            AlarmTab.IsChecked = false;
            ComponentToggleSeven.IsChecked = false;
            ComponentToggleEight.IsChecked = false;
            ComponentToggleEleven.IsChecked = false;
            ComponentToggleTen.IsChecked = false;
            ComponentToggleNine.IsChecked = false;
        }

        /// <summary>
        /// Do textu zapise informace dle typu gaze
        /// </summary>
        private void UpdateSummary()
        {
            // The warning style is set again on every call, so an error style from an earlier call
            // does not stay once the sum is back in range.
            CompositionText.Style = FindResource(@"LabelAdvancedWarning") as Style;
            CompositionText.Visibility = Visibility.Visible;

            // Only selection indexes 6 and 9 get a computed total; every other index shows the
            // fixed sSlozeniPlynuProcenta text.
            if (ChoiceBox272.SelectedIndex == 6 || ChoiceBox272.SelectedIndex == 9)
            {
                string celkemSlozeni = string.Empty;

                if (ChoiceBox272.SelectedIndex == 6)
                {
                    // Index 6 sums 21 components from SystemData, H2O, H2S, CO, O2, C7H16 to
                    // C10H22 and Ar included, and formats the total with two decimals.
                    celkemSlozeni = (Tree.SystemData.C1H4 + Tree.SystemData.N2_H2 + Tree.SystemData.CO2 + Tree.SystemData.C2H6 + Tree.SystemData.C3H8 + Tree.SystemData.H2O + Tree.SystemData.H2S + Tree.SystemData.H2 + Tree.SystemData.CO + Tree.SystemData.O2 + Tree.SystemData.iC4H10 + Tree.SystemData.nC4H10 + Tree.SystemData.iC5H12 + Tree.SystemData.nC5H12 + Tree.SystemData.C6H14 + Tree.SystemData.C7H16 + Tree.SystemData.C8H18 + Tree.SystemData.C9H20 + Tree.SystemData.C10H22 + Tree.SystemData.He + Tree.SystemData.Ar).ToString("F2");
                    CompositionText.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu + "\n" + CommonCore.Properties.Resources.sSoucet + "\n" + celkemSlozeni + @"%";
                }

                if (ChoiceBox272.SelectedIndex == 9)
                {
                    // Index 9 sums a shorter set of 12 components, leaving out H2O, H2S, CO, O2,
                    // C7H16 to C10H22 and Ar.
                    celkemSlozeni = (Tree.SystemData.C1H4 + Tree.SystemData.N2_H2 + Tree.SystemData.CO2 + Tree.SystemData.C2H6 + Tree.SystemData.C3H8 + Tree.SystemData.H2 + Tree.SystemData.iC4H10 + Tree.SystemData.nC4H10 + Tree.SystemData.iC5H12 + Tree.SystemData.nC5H12 + Tree.SystemData.C6H14 + Tree.SystemData.He).ToString("F2");
                    CompositionText.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu + "\n" + CommonCore.Properties.Resources.sSoucet + "\n" + celkemSlozeni + @"%";
                }

                // The total is parsed back from its two-decimal string, so the test uses the
                // rounded value: 99.994 becomes "99.99" and keeps the warning style, while 99.984
                // becomes "99.98" and switches to the error style. The accepted range is 99.99 to
                // 100.01 inclusive.
                if (Convert.ToDouble(celkemSlozeni) < 99.99 || Convert.ToDouble(celkemSlozeni) > 100.01)
                {
                    CompositionText.Style = FindResource(@"LabelError") as Style;
                }
            }
            else
            {
                CompositionText.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;
            }
        }

        /// <summary>
        /// Nastavi popis napriklad XXXXXXX.XXXXXXX pro m3
        /// </summary>
        private void UpdateCountLabel()
        {
            // Runs only for VEL_VOLUME_FLOW_F and VEL_ENERGY_FLOW_F selections; for anything else
            // ComputedLabel keeps its old content.
            if (this.SelectedObject != null && Telves.Comms.Core.Enums.In(this.SelectedObject.Typ, Telves.Comms.Core.Enums.TYP.VEL_VOLUME_FLOW_F, Telves.Comms.Core.Enums.TYP.VEL_ENERGY_FLOW_F))
            {
                var celkemMist = 0;
                var celkemMistVcetneMezery = 0;
                // Compact mode allows 11 integer digits in a width of 15; otherwise 10 digits in a
                // width of 14.
                if (this.IsCompact)
                {
                    celkemMist = 11;
                    celkemMistVcetneMezery = 15;
                }
                else
                {
                    celkemMist = 10;
                    celkemMistVcetneMezery = 14;
                }

                var celkemCelychMist = 0;
                if (this.SelectedObject.Typ == Telves.Comms.Core.Enums.TYP.VEL_VOLUME_FLOW_F)
                {
                    // A stored count of zero means the default digit count above is used; volume
                    // flow reads its count from SystemData.
                    if (this.Tree.SystemData.PocetCelychMistObjemPrep == 0)
                    {
                        celkemCelychMist = celkemMist;
                    }
                    else
                    {
                        celkemCelychMist = this.Tree.SystemData.PocetCelychMistObjemPrep;
                    }
                }

                if (this.SelectedObject.Typ == Telves.Comms.Core.Enums.TYP.VEL_ENERGY_FLOW_F)
                {
                    // Energy flow reads its count from the selected object cast to CITACDATA; zero
                    // again falls back to the default.
                    if (((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).PocetCelychMist == 0)
                    {
                        celkemCelychMist = celkemMist;
                    }
                    else
                    {
                        celkemCelychMist = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).PocetCelychMist;
                    }
                }

                var znakPopisku = string.Empty;

                // Adding the int 0 to the string appends the character "0", so the mask is one "0"
                // per integer digit followed by a dot.
                for (int i = 0; i < celkemCelychMist; i++)
                {
                    znakPopisku += 0;
                }
                znakPopisku += ".";

                try
                {
                    // The decimal count is capped at (width − 1) − integer digits. Non-compact
                    // with the default 10 digits gives 14 − 1 − 10 = 3, so Desetiny 2 yields
                    // "0000000000.00" and Desetiny 5 is cut to three zeros.
                    if (((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)this.SelectedObject).Desetiny < (celkemMistVcetneMezery - 1) - celkemCelychMist)
                    {
                        for (int i = 0; i < ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)this.SelectedObject).Desetiny; i++)
                        {
                            znakPopisku += 0;
                        }
                    }
                    else
                    {
                        // When the integer digits already reach width − 1 or more, this loop runs
                        // zero times and the mask ends at the dot.
                        for (int i = 0; i < (celkemMistVcetneMezery - 1) - celkemCelychMist; i++)
                        {
                            znakPopisku += 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If the selected object isn't a VELICINAJEDNDESETINYDATA the cast throws; the
                    // message is shown and the label still gets the integer part and the dot.
                    hostWindow.ShowErrorMessage(ex.Message); 
                }

                ComputedLabel.Content = znakPopisku;
            }

        }

        /// <summary>
        /// Nastavi potvrzovaci tlacitko
        /// </summary>
        private void UpdatePreview()
        {
            string sReakcni = string.Empty;
            // With no ChoiceBox573 selection the preview panel is hidden. It is shown again only
            // below, once both ChoiceBox573 and ActiveLevelCombo have selections; with only
            // ChoiceBox573 set, the panel keeps its current visibility.
            if (ChoiceBox573.SelectedItem == null)
            {
                Panel589.Visibility = Visibility.Collapsed;
            }

            // When OutputCombo has no selection, the text falls back to the sNeni resource.
            if (OutputCombo.SelectedItem != null)
            {
                // The selected OutputCombo item's content becomes the middle part of the message.
                sReakcni = ((ComboBoxItem)OutputCombo.SelectedItem).Content.ToString();
            }
            else
            {
                sReakcni = CommonCore.Properties.Resources.sNeni;
            }

            if (ChoiceBox573.SelectedItem != null && ActiveLevelCombo.SelectedItem != null)
            {
                string zprava = string.Empty;

                // The ChoiceBox575 wording is used only when MixtureDetailPanel is visible and
                // ChoiceBox575 has a selection; otherwise the ActiveLevelCombo content is used,
                // with a line break before the ValueBox15AK text.
                if (MixtureDetailPanel.Visibility == Visibility.Visible && ChoiceBox575.SelectedItem != null)
                {
                    zprava = @"S" + sReakcni + @"cislo " + ((ComboBoxItem)ChoiceBox573.SelectedItem).Content.ToString() + @"a " + ((ComboBoxItem)ChoiceBox575.SelectedItem).Content.ToString() + @" " + ValueBox15AK.Text;
                }
                else
                {
                    zprava = @"S" + sReakcni + @"cislo " + ((ComboBoxItem)ChoiceBox573.SelectedItem).Content.ToString() + @" je " + ((ComboBoxItem)ActiveLevelCombo.SelectedItem).Content.ToString() + "\n" + ValueBox15AK.Text;
                }

                FieldLabel590.Content = zprava;
                Panel589.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Naplni menu
        /// </summary>
        private void PopulateItemsList()
        {
            // The list is cleared first, so each call rebuilds it from scratch.
            ItemList98.Items.Clear();

            Telves.Comms.Core.Enums.TYP typUtvar;

            // The unit type comes from the tab index in editState.SelectedIndex5; Convert.ToByte
            // throws on values outside 0 to 255.
            typUtvar = GetTypeForTabIndex(Convert.ToByte(editState.SelectedIndex5));

            // Only the root's direct children are scanned, and each of them is asked for its free
            // inputs of that type; deeper nodes are not visited.
            for (int i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
            {
                //Zarizeni-vstupy s nastavenim prednastavene pozice
                var volneVstupy = Tree.SeznamVolnychVstupu(Tree.Nodes[0].Nodes[i].Tag, typUtvar);

                foreach (var volnyVstup in volneVstupy)
                {
                    //instance a naplneni objektu
                    var tvPoloze = new ListItemModel();

                    tvPoloze.Name = Tree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text;
                    // The shown input number is one-based, so free input 0 is listed as "1".
                    tvPoloze.InputNumber = (volnyVstup + 1).ToString();
                    // The rank is set from the zero-based input number, not from the one-based
                    // text.
                    tvPoloze.SetRank(volnyVstup);
                    tvPoloze.Mark = DescribePort((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)Tree.Nodes[0].Nodes[i].Tag);
                    tvPoloze.Tag = Tree.Nodes[0].Nodes[i].Tag;

                    //Cesta s povinnym prechodem
                    var bPovinnyPrechod = typUtvar == Telves.Comms.Core.Enums.TYP.VEL_ENERGY_FLOW_F;
                    // The extra suffixes below are appended only when the unit type is
                    // VEL_ENERGY_FLOW_F.
                    if (bPovinnyPrechod)
                    {
                        //Plus puvodni textace
                        var bTextCestySPrechodem = Telves.Comms.Core.Enums.In(Tree.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.ARCH_VALUES_HEAT_F, Telves.Comms.Core.Enums.TYP.ARCH_VALUES_HEAT_R);

                        if (bTextCestySPrechodem)
                        {
                            tvPoloze.InputNumber += @" + " + CommonCore.Properties.Resources.sTeplota;
                        }
                        if (Tree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.ARCB_CRITICAL_ENG)
                        {
                            tvPoloze.InputNumber += @" + " + CommonCore.Properties.Resources.sVykon;
                        }

                        //HW Evalc
                        if (CommonCore.CommonParam.jeZarizeniTypHW_E3(Tree.Nodes[0].Nodes[i].Tag))
                        {
                            tvPoloze.InputNumber = tvPoloze.InputNumber + @" (" + CommonCore.Properties.Resources.sNF + @")";
                        }

                        //Prepocet pro standard
                        if (Tree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.TUV)
                        {
                            // For TUV devices, inputs 0 and 1 get the sVF ≡ sNF suffix and every
                            // higher input gets only sNF.
                            bool jdeO_STD = volnyVstup == 0 || volnyVstup == 1;
                            if (jdeO_STD)
                            {
                                tvPoloze.InputNumber = tvPoloze.InputNumber + @" (" + CommonCore.Properties.Resources.sVF + @" ≡ " + CommonCore.Properties.Resources.sNF + @")";
                            }
                            else
                            {
                                tvPoloze.InputNumber = tvPoloze.InputNumber + @" (" + CommonCore.Properties.Resources.sNF + @")";
                            }

                        }
                    }

                    //Kontorla cidel s bitem kde jsou pouze 4 vstupy ale 6 bitu
                    bool jdeOCidloKeDvouBitum = Telves.Comms.Core.Enums.In(Tree.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.I2CITAC_RS485, Telves.Comms.Core.Enums.TYP.I2CITAC, Telves.Comms.Core.Enums.TYP.CITAC_I2C);
                    // For I2CITAC_RS485, I2CITAC and CITAC_I2C devices: VEL_TEMPERATURE_GAS adds
                    // no items, VEL_PRESSURE is limited by device type, and every other type adds
                    // all free inputs. For example, an I2CITAC free input 3 under VEL_PRESSURE is
                    // skipped.
                    if (jdeOCidloKeDvouBitum)
                    {
                        var bPouzitOdpovidajiciXunit = !(typUtvar == Telves.Comms.Core.Enums.TYP.VEL_TEMPERATURE_GAS);
                        if (bPouzitOdpovidajiciXunit)
                        {
                            var isxOdpovidajiciXunit = typUtvar == Telves.Comms.Core.Enums.TYP.VEL_PRESSURE;
                            if (isxOdpovidajiciXunit)
                            {
                                // I2CITAC_RS485 and CITAC_I2C accept pressure only on inputs 0 to
                                // 3.
                                var jeToUrcityTypPro1_4 = Telves.Comms.Core.Enums.In(Tree.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.I2CITAC_RS485, Telves.Comms.Core.Enums.TYP.CITAC_I2C) && volnyVstup < 4;

                                if (jeToUrcityTypPro1_4)
                                {
                                    ItemList98.Items.Add(tvPoloze);
                                }
                                // I2CITAC accepts pressure only on inputs 0 to 2; the two checks
                                // exclude each other, so an item is never added twice.
                                if (Tree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.I2CITAC && volnyVstup < 3)
                                {
                                    ItemList98.Items.Add(tvPoloze);
                                }
                            }
                            else
                            {
                                ItemList98.Items.Add(tvPoloze);
                            }
                        }

                    }
                    else
                    {
                        // Devices outside those three types add every free input with no filter.
                        ItemList98.Items.Add(tvPoloze);
                    }
                }
            }

            // With no items, the caption and the list are collapsed and EmptyLabel is shown in
            // their place.
            if (ItemList98.Items.Count == 0)
            {
                FieldLabel97.Visibility = Visibility.Collapsed;
                ItemList98.Visibility = Visibility.Collapsed;
                EmptyLabel.Visibility = Visibility.Visible;
            }
            else
            {
                // The fade on the caption is started before the caption is made visible.
                hostWindow.AnimateFade(FieldLabel97, true, false, 2.5);
                FieldLabel97.Visibility = Visibility.Visible;
                ItemList98.Visibility = Visibility.Visible;
                EmptyLabel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Skryje talzitka pro nepodporovane rezimi v normách
        /// </summary>
        private void UpdateMixtureTypeVisibility()
        {
            // Any exception in the loop, such as an index beyond the table's bounds, is swallowed
            // and ends the loop, so the later items keep their earlier visibility.
            try
            {
                for (int i = 0; i < ChoiceBox272.Items.Count; i++)
                {
                    // The table is indexed by the region byte as row and the item index as column;
                    // true shows the item and false collapses it.
                    if (Telves.Comms.Core.Constants.MoznaKombinaceRegionNormaElcor3[(byte)Tree.SystemData.RegionPouziti,i] == true)
                    {
                        ((ComboBoxItem)ChoiceBox272.Items[i]).Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ((ComboBoxItem)ChoiceBox272.Items[i]).Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Nacteni celeho systemu
        /// </summary>
        /// <param name="oDataContentCurr"></param>
        public void LoadContent(Telves.Comms.Core.DataFabric.ContentDT oDataContentCurr)
        {
            // Tree is replaced at every access level, but parsing, refreshing and root selection
            // happen only at Service access.
            Tree = oDataContentCurr.treeStructure;

            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Service)
            {
                //Naplneni
                oDataContentCurr.Parse(Telves.Comms.Core.Enums.DT_Type.Archive);
                RefreshViews();

                // The root is selected only after RefreshViews, so the selection applies to the
                // refreshed views.
                Tree.SelectedNode = Tree.Nodes[0];
            }
        }

        /// <summary>
        /// Naplni menu sablon s prekopirovynymi sablonami
        /// </summary>
        /// <param name="lTreeStruct"></param>
        /// <param name="tvMenu"></param>
        public void BuildObjectTree(Telves.Comms.Core.DataFabric.PARAM.TreeStructure lTreeStruct, TreeView tvMenu)
        {
            // A null TreeView returns before anything is changed.
            if (tvMenu == null)
            {
                return;
            }

            // The old items are cleared and the structure is stored in the view's Tag for later
            // lookups.
            tvMenu.Items.Clear();
            tvMenu.Tag = lTreeStruct;

            //Root
            var tviRoot = new TreeViewItem();
            // The root item's Tag is the tree's SystemData rather than Nodes[0].Tag; it is cast to
            // OBJEKTDATA to get the icon type, and that cast throws if SystemData is not one.
            tviRoot.Tag = lTreeStruct.SystemData;

            var spHeader = new StackPanel();
            spHeader.Orientation = Orientation.Horizontal;

            var img = new System.Windows.Controls.Image();
            // Every level uses the same header shape: a 16×16 type icon, then the node text with a
            // 5-unit left margin.
            img.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)tviRoot.Tag).Typ);
            img.Height = 16;
            img.Width = 16;

            var tbxTextOfHeader = new TextBlock();
            tbxTextOfHeader.Text = lTreeStruct.Nodes[0].Text;
            tbxTextOfHeader.Margin = new Thickness(5, 0, 0, 0);
            ConfigureNodeText(tbxTextOfHeader, lTreeStruct.Nodes[0]);

            spHeader.Children.Add(img);
            spHeader.Children.Add(tbxTextOfHeader);

            tviRoot.Header = spHeader;
            tviRoot.DataContext = lTreeStruct.Nodes[0].Text;

            //Parenti
            if (lTreeStruct != null && lTreeStruct.Nodes.Count > 0 && tvMenu != null)
            {
                // Exactly three levels are built (root, its children and their children); nodes
                // below the third level get no items.
                for (int i = 0; i < lTreeStruct.Nodes[0].Nodes.Count; i++)
                {
                    var tviParent = new TreeViewItem();
                    tviParent.Tag = lTreeStruct.Nodes[0].Nodes[i].Tag;

                    var spParentHeader = new StackPanel();
                    spParentHeader.Orientation = Orientation.Horizontal;

                    var img2 = new System.Windows.Controls.Image();
                    // Each parent and child Tag is likewise cast to OBJEKTDATA for its icon, so a
                    // node whose Tag is of another type throws here.
                    img2.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)tviParent.Tag).Typ);
                    img2.Height = 16;
                    img2.Width = 16;

                    var tbxTextOfParentHeader = new TextBlock();
                    tbxTextOfParentHeader.Text = lTreeStruct.Nodes[0].Nodes[i].Text;
                    tbxTextOfParentHeader.Margin = new Thickness(5, 0, 0, 0);
                    ConfigureNodeText(tbxTextOfParentHeader, lTreeStruct.Nodes[0].Nodes[i]);

                    spParentHeader.Children.Add(img2);
                    spParentHeader.Children.Add(tbxTextOfParentHeader);

                    tviParent.Header = spParentHeader;
                    tviParent.DataContext = lTreeStruct.Nodes[0].Nodes[i].Text;

                    //Childi
                    for (int k = 0; k < lTreeStruct.Nodes[0].Nodes[i].Nodes.Count; k++)
                    {
                        var tviChild = new TreeViewItem();
                        tviChild.Tag = lTreeStruct.Nodes[0].Nodes[i].Nodes[k].Tag;

                        var spChildHeader = new StackPanel();
                        spChildHeader.Orientation = Orientation.Horizontal;

                        var img3 = new System.Windows.Controls.Image();
                        img3.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)tviChild.Tag).Typ);
                        img3.Height = 16;
                        img3.Width = 16;

                        var tbxTextOfChildHeader = new TextBlock();
                        tbxTextOfChildHeader.Text = lTreeStruct.Nodes[0].Nodes[i].Nodes[k].Text;
                        tbxTextOfChildHeader.Margin = new Thickness(5, 0, 0, 0);
                        ConfigureNodeText(tbxTextOfChildHeader, lTreeStruct.Nodes[0].Nodes[i].Nodes[k]);

                        spChildHeader.Children.Add(img3);
                        spChildHeader.Children.Add(tbxTextOfChildHeader);

                        tviChild.Header = spChildHeader;
                        tviChild.DataContext = lTreeStruct.Nodes[0].Nodes[i].Nodes[k].Text;

                        tviParent.Items.Add(tviChild);
                    }

                    tviRoot.Items.Add(tviParent);
                }
                // The root and all its descendants are attached through AddTreeItem with no
                // parent, and only after the whole subtree is built.
                AddTreeItem(tvMenu, null, tviRoot);
            }


        }

        internal void ConfigureNodeText(TextBlock tbl, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure oTreeNodeStrurcutre)
        {
        }

        /// <summary>
        /// Zobrazi menu kontextove
        /// </summary>
        internal void OpenContextMenu()
        {
            // The menu is rebuilt on each call and opened only if ObjectTree.ContextMenu is
            // non-null afterwards.
            BuildContextMenu();

            //Zobrazen menu
            if (ObjectTree.ContextMenu != null)
            {
                ObjectTree.ContextMenu.IsOpen = true;
            }
        }
    }
}
