/*
 * Refreshes parts of the parameter editor window from the loaded parameter tree in Tree and the
 * selected object in CurrentObject. Several methods read the tag of Tree.Nodes[0] as system data
 * and use it to fill labels, combo box items and the free-input list. BuildTreeView copies the
 * first three levels of a TreeStructure into WPF TreeViewItems and stores each item back on its
 * data node through OwnerTreeNodeStructure.TreeViewNode. The mouse-down handler depends on the
 * header layout that BuildTreeView creates. LoadFromStream builds a new tree only when the
 * controller is in saved load mode.
 */
namespace ParameterEditor
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Drawing;
    using System.Windows.Threading;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.Enums;
    using System.Windows.Media.Animation;

    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Acts only when JeTridaZdedena accepts the tag type of the owner node and ComboBox04 is
        /// loaded with a selected item. The selected item's Tag is converted to a byte and written
        /// to Vstup, and the tree is recalculated. Then every item is checked again, so the list
        /// reflects the new assignment. An enabled item is relabelled with its one-based number, a
        /// separator and GetInputLabel; for example, index 2 becomes "3" plus the separator and the
        /// label.
        /// </summary>
        private void RefreshInputOptions()
        {
            if (JeTridaZdedena(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure.Tag.GetType(), Strings.Get(228642280)))
            {
                if (ComboBox04.IsLoaded && ComboBox04.Items.Count > 0 && ComboBox04.SelectedItem != null)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure.Tag).Vstup = Convert.ToByte(((ComboBoxItem)ComboBox04.SelectedItem).Tag);
                    // The recalculation has to come before the loop. Without it, JeVolnyVstup
                    // would judge availability against the earlier input assignment.
                    controller.RecalculateTree(Tree);

                    // obnovim aktualni stav pouzitelnych vstupu                                                
                    for (int w = 0; w < ComboBox04.Items.Count; w++)
                    {
                        // The item index w is passed as the input number, so the item order must
                        // match the input numbering. A disabled item keeps whatever Content it had
                        // before.
                        if (JeVolnyVstup(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure.Parent, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).Typ, w, Tree.VlastnostiParametru) == -1)
                        {
                            ((ComboBoxItem)ComboBox04.Items[w]).IsEnabled = false;
                        }
                        else
                        {
                            ((ComboBoxItem)ComboBox04.Items[w]).IsEnabled = true;
                            ((ComboBoxItem)ComboBox04.Items[w]).Content = (w + 1).ToString() + Strings.Get(228642830) + GetInputLabel(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).Typ, w);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears all eleven gas toggles. Each assignment is independent, so the order 11, 10, 9
        /// has no effect. In WPF, setting IsChecked to false raises Unchecked on any toggle that
        /// was checked.
        /// </summary>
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
            GasToggle11.IsChecked = false;
            GasToggle10.IsChecked = false;
            GasToggle9.IsChecked = false;
        }

        /// <summary>
        /// Shows a component total only when ComboBox12 is at index 6 or 9. Any other index
        /// replaces the text with the no-composition label and leaves the current Style in place.
        /// </summary>
        private void UpdateSummary()
        {
            // Index 6 sums 21 components from the system data. Index 9 sums a 12-component subset
            // without H2O, H2S, CO, O2, the C7 to C10 alkanes or Ar.
            if (ComboBox12.SelectedIndex == 6 | ComboBox12.SelectedIndex == 9)
            {
                // jcp keeps the formatted total, so the tolerance check below can read it back
                // whichever branch produced it.
                string jcp = string.Empty;
                if (ComboBox12.SelectedIndex == 6) // bezny plyn
                {
                    // The total goes through the format string before it is shown, so any rounding
                    // the format applies also affects the check below.
                    jcp = string.Format(Strings.Get(228653503),
                        (((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C1H4 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).N2_H2 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).CO2 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C2H6 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C3H8 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).H2O +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).H2S +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).H2 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).CO +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).O2 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).iC4H10 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).nC4H10 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).iC5H12 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).nC5H12 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C6H14 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C7H16 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C8H18 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C9H20 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C10H22 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).He +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).Ar));

                    // The summary line is built from the composition label, the sum label and the
                    // formatted total, with separators and a closing string between them.
                    SummaryText.Text = DeviceHelper.GasCompositionLabel + Strings.Get(228642830) + DeviceHelper.GetSumLabel() + Strings.Get(228642830) + jcp + Strings.Get(228636540);
                }
                if (ComboBox12.SelectedIndex == 9) // vodik
                {
                    jcp = string.Format(Strings.Get(228653503),
                        (((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C1H4 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).N2_H2 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).CO2 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C2H6 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C3H8 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).H2 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).iC4H10 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).nC4H10 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).iC5H12 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).nC5H12 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).C6H14 +
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).He));

                    SummaryText.Text = DeviceHelper.GasCompositionLabel + Strings.Get(228642830) + DeviceHelper.GetSumLabel() + Strings.Get(228642830) + jcp + Strings.Get(228636540);
                }

                if (Convert.ToDouble(jcp) < 99.99 | Convert.ToDouble(jcp) > 100.01)
                {
                    SummaryText.Style = FindResource(Strings.Get(228636481)) as Style;
                }
                else
                {
                    SummaryText.Style = FindResource(Strings.Get(228636454)) as Style;
                }
            }
            else
            {
                SummaryText.Text = DeviceHelper.NoCompositionLabel;
            }
        }

        /// <summary>
        /// Builds a zero mask for the kolonaPlynu and vypocetVelicinykolonaPlynu objects: integer
        /// zeros, a separator string, then decimal zeros. Any other object type, or a null
        /// CurrentObject, leaves DetailLabel unchanged.
        /// </summary>
        private void UpdateDetailText()
        {
            if ((CurrentObject != null) && (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).Typ == TYP.kolonaPlynu || ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).Typ == TYP.vypocetVelicinykolonaPlynu))
            {
                // vlozim cely pocet mist dle zdedeneho desetinneho mista
                int clipoD = 0, maxPM = 0;
                // The default digit count clipoD and the total width maxPM depend on IsExtended:
                // 11 and 15 in extended mode, 10 and 14 otherwise.
                if (IsExtended)
                {
                    clipoD = 11;
                    maxPM = 15;
                }
                else
                {
                    clipoD = 10;
                    maxPM = 14;
                }
                int pm = 0;
                // The digit count for kolonaPlynu comes from PocetCelychMistObjemPrep in the
                // system data on the root node. A value of 0 falls back to clipoD.
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).Typ == TYP.kolonaPlynu)
                {
                    if (((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).PocetCelychMistObjemPrep == 0)
                    {
                        DeviceHelper.GetChipId();
                        pm = clipoD;

                    }
                    else
                    {
                        pm = ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(object)Tree.Nodes[0].Tag).PocetCelychMistObjemPrep;
                    }
                }
                // The counter object stores its own PocetCelychMist, and a value of 0 again falls
                // back to clipoD.
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).Typ == TYP.vypocetVelicinykolonaPlynu)
                {
                    if (((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)CurrentObject).PocetCelychMist == 0)
                    {
                        DeviceHelper.GetChipId();
                        pm = clipoD;
                    }
                    else
                    {
                        pm = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)CurrentObject).PocetCelychMist;
                    }
                }

                // vlozim prazdne nuly na zacatek
                string p = string.Empty;
                int h;
                // Adds one leading "0" for each integer digit; pm of 0 would add none, but both
                // branches above replace 0 with clipoD.
                for (h = 0; h < pm; h++)
                {
                    p += "0";
                }

                p += Strings.Get(228643006);

                // CurrentObject is cast to VELICINAJEDNDESETINYDATA inside the try. If that cast
                // or the read throws, the error goes to controller.ShowError and the label still
                // shows the integer zeros and the separator.
                try
                {
                    // The number of decimals is capped at maxPM - 1 - pm. For example, when not
                    // extended with pm = 10, the cap is 3: Desetiny 2 gives two zeros, while
                    // Desetiny 5 gives three. If pm is more than maxPM - 1, the cap is negative
                    // and, for a non-negative Desetiny, no decimal zeros are added.
                    if (((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)CurrentObject).Desetiny < maxPM - 1 - pm)
                    {
                        for (h = 0; h < ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)CurrentObject).Desetiny; h++)
                        {
                            p += "0";
                        }
                    }
                    else
                    {
                        for (h = 0; h < (maxPM - 1 - pm); h++)
                        {
                            p += "0";
                        }
                    }

                }
                catch (Exception ex)
                {
                    controller.ShowError(ex.Message);
                }

                DetailLabel.Content = p;
            }
        }

        /// <summary>
        /// Formats a description of the selected connection into Label61. Panel121 is hidden when
        /// ComboBox40 has no selection and shown only when both ComboBox40 and AddressCombo have
        /// one. If only ComboBox40 is selected, the panel and the label keep their state.
        /// </summary>
        private void UpdateResultText()
        {
            string nt = "";
            if (ComboBox40.SelectedItem == null)
            {
                Panel121.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The connection name is the Content of the selected ComboBox43 item, or
            // DeviceHelper's default name when nothing is selected.
            if (ComboBox43.SelectedItem != null)
            {
                nt = ((ComboBoxItem)ComboBox43.SelectedItem).Content.ToString();
            }
            else
            {
                nt = DeviceHelper.GetDefaultConnectionName();
            }

            if (ComboBox40.SelectedItem != null && AddressCombo.SelectedItem != null)
            {
                string s = string.Empty;
                // While Panel114 is visible and ComboBox41 has a selection, the ComboBox41 value
                // is used. Otherwise, the AddressCombo value is used with different separator
                // strings. Both forms end with the text of TextBox72.
                if (Panel114.Visibility == System.Windows.Visibility.Visible && ComboBox41.SelectedItem != null)
                {
                    s = Strings.Get(228643882) + nt + Strings.Get(228636478) + ((ComboBoxItem)ComboBox40.SelectedItem).Content.ToString() + Strings.Get(228636418) + ((ComboBoxItem)ComboBox41.SelectedItem).Content.ToString() + Strings.Get(228636438) + TextBox72.Text;
                }
                else
                {
                    s = Strings.Get(228643882) + nt + Strings.Get(228636478) + ((ComboBoxItem)ComboBox40.SelectedItem).Content.ToString() + Strings.Get(228648381) + ((ComboBoxItem)AddressCombo.SelectedItem).Content.ToString() + Strings.Get(228642830) + TextBox72.Text;
                }
                Label61.Content = s;
                Panel121.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void RebuildEntryList()
        {
            // Rebuilds EntryListView from scratch with one entry for each free input on the
            // devices under the root node. The target object type is taken from selectionState. A
            // device is considered only if it is not a digital input type, its channel info is
            // usable and JeVolnyVstup with input -1 does not return -1.
            Telves.Comms.Core.Enums.TYP eTyp = ToObjectType((byte)selectionState.ObjectType);

            // The list is cleared first, so repeated calls never pile up duplicate entries.
            EntryListView.Items.Clear();
            for (int w = 0; w < Tree.Nodes[0].Nodes.Count; w++)
            {
                if (Tree.Nodes[0].Nodes[w].Tag.Typ != TYP.vstupDigitalni && Tree.Nodes[0].Nodes[w].Tag.Typ != TYP.vstupDigitalniModul)
                {
                    // projdu volne vstupy dle definice
                    if (GetChannelInfo(eTyp, Tree.Nodes[0].Nodes[w]).IsUsable && (JeVolnyVstup(Tree.Nodes[0].Nodes[w], eTyp, -1, Tree.VlastnostiParametru) != -1))
                    {
                        // Walks the device's input indices from 0 to InputCount - 1. Each index
                        // that is still free becomes one entry whose display name is the channel
                        // prefix plus the one-based number; for example, index 0 with prefix "X"
                        // gives "X1".
                        for (int z = 0; z < GetChannelInfo(eTyp, Tree.Nodes[0].Nodes[w]).InputCount; z++)
                        {
                            // For the check on each input, the device tag's OwnerTreeNodeStructure
                            // and the specific index z are passed. An index that is already taken
                            // is skipped.
                            if (JeVolnyVstup(Tree.Nodes[0].Nodes[w].Tag.OwnerTreeNodeStructure, eTyp, z, Tree.VlastnostiParametru) == -1) // obsazeny vstup
                            {
                                continue;
                            }

                            ListEntry rt = new ListEntry();
                            rt.Name = Tree.Nodes[0].Nodes[w].Tag.OwnerTreeNodeStructure.Text;

                            rt.DisplayName = GetChannelInfo(eTyp, Tree.Nodes[0].Nodes[w]).NamePrefix + (z + 1);
                            rt.SetInput(z);

                            rt.Mark = GetDeviceMark((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(object)Tree.Nodes[0].Nodes[w].Tag);
                            rt.Tag = Tree.Nodes[0].Nodes[w].Tag;
                            // When the target is vypocetVelicinykolonaPlynu, fixed suffixes are
                            // added to the display name based on the device type, and an extended
                            // label is added for extended devices. An entry can collect more than
                            // one suffix.
                            if (eTyp == TYP.vypocetVelicinykolonaPlynu)
                            {
                                if (Tree.Nodes[0].Nodes[w].Tag.Typ == TYP.PTobjemove || Tree.Nodes[0].Nodes[w].Tag.Typ == TYP.PTobjemoveJednotky)
                                {
                                    rt.DisplayName = rt.DisplayName + Strings.Get(228636443);
                                }

                                if (Tree.Nodes[0].Nodes[w].Tag.Typ == TYP.PTsdvojenySnimac)
                                {
                                    rt.DisplayName = rt.DisplayName + Strings.Get(228636653);
                                }

                                if (controller.IsExtendedDevice((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(object)Tree.Nodes[0].Nodes[w].Tag))
                                {
                                    rt.DisplayName = rt.DisplayName + Strings.Get(228634865) + DeviceHelper.GetExtendedLabel() + Strings.Get(228643473);
                                }

                                if (Tree.Nodes[0].Nodes[w].Tag.Typ == TYP.PTtlakIDesetiny)
                                {
                                    // For PTtlakIDesetiny, inputs 1 and 2 (z of 0 or 1) get the
                                    // decimals label. Its other inputs get the extended label.
                                    if (z == 0 || z == 1)
                                        rt.DisplayName = rt.DisplayName + Strings.Get(228634865) + DeviceHelper.GetDecimalsLabel() + Strings.Get(228636667);
                                    else
                                        rt.DisplayName = rt.DisplayName + Strings.Get(228634865) + DeviceHelper.GetExtendedLabel() + Strings.Get(228643473);
                                }
                            }

                            // For the three jednotkyPretlaku types, no entry is added when the
                            // target is analog. For the impulse target, 14b8GW keeps only inputs 1
                            // to 4, 141GW keeps only inputs 1 to 3 and 143GW keeps none. Every
                            // other target keeps all free inputs.
                            if (Telves.Comms.Core.Enums.In(Tree.Nodes[0].Nodes[w].Tag.Typ, TYP.jednotkyPretlaku14b8GW, TYP.jednotkyPretlaku141GW, TYP.jednotkyPretlaku143GW))
                            {
                                if (!(eTyp == TYP.ARVprepocetVelicinCitaceAnalog))
                                {
                                    if (eTyp == TYP.ARVprepocetVelicinCitaceImpulzni)
                                    {
                                        if ((Tree.Nodes[0].Nodes[w].Tag.Typ == TYP.jednotkyPretlaku14b8GW || Tree.Nodes[0].Nodes[w].Tag.Typ == TYP.jednotkyPretlaku14b8GW) && z < 4)
                                            EntryListView.Items.Add(rt);
                                        if (Tree.Nodes[0].Nodes[w].Tag.Typ == TYP.jednotkyPretlaku141GW && z < 3)
                                            EntryListView.Items.Add(rt);
                                    }
                                    else
                                        EntryListView.Items.Add(rt);
                                }
                            }
                            else
                                EntryListView.Items.Add(rt);
                        }
                    }
                }
            }

            // If no entries qualify, the list and abs are hidden and the empty-list label is
            // shown. Otherwise, abs is flashed through the controller and shown together with the
            // list.
            if (EntryListView.Items.Count == 0)
            {
                abs.Visibility = System.Windows.Visibility.Collapsed;
                EntryListView.Visibility = System.Windows.Visibility.Collapsed;
                EmptyListLabel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                controller.FlashControl(abs, true, false, 2.5);
                abs.Visibility = System.Windows.Visibility.Visible;
                EntryListView.Visibility = System.Windows.Visibility.Visible;
                EmptyListLabel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each ComboBox12 item follows a flag in a constant table: the row is the system data's
        /// RegionPouziti and the column is the item index. The table must have at least as many
        /// columns as ComboBox12 has items. Items whose flag is false are set to Hidden, which in
        /// WPF keeps their layout space.
        /// </summary>
        private void UpdateRegionItemVisibility()
        {
            for (int w = 0; w < ComboBox12.Items.Count; w++)
            {
                if (PARAM.KONST.MoznaKombinaceRegionNormaElcor3[(int)((SYSTEMDATA)(object)Tree.Nodes[0].Tag).RegionPouziti, w] == true)
                {
                    ((ComboBoxItem)ComboBox12.Items[w]).Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ((ComboBoxItem)ComboBox12.Items[w]).Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Only in saved load mode is the tree rebuilt from the stream, shared with the controller
        /// as ActiveTree and shown.
        /// </summary>
        public bool LoadFromStream(MemoryStream ftArr, bool readOnly)
        {
            if (controller.LoadMode == ObjectTypeChecks.Code.saved)
            {
                Tree = CreateTreeStructureFromDT(ftArr, readOnly);
                controller.ActiveTree = Tree;
                ShowTree();
            }

            // The return value only reports whether Tree is non-null afterwards. In other load
            // modes it reflects whatever tree was already loaded.
            if (Tree != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Mirrors the root node, its children and their children into tView. A null view is left
        /// untouched. A null or empty tStruct leaves the view cleared, with tStruct still stored in
        /// its Tag. Levels deeper than the grandchildren are not shown.
        /// </summary>
        public void BuildTreeView(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tStruct, TreeView tView)
        {
            if (tView == null)
                return;

            tView.Items.Clear();
            tView.Tag = tStruct;
             
            if (tStruct != null && tStruct.Nodes.Count > 0 && tView != null)
            {
                // Each TreeViewItem has its data node's tag as Tag, and the node's TreeViewNode
                // points back to the item, which links both directions. The header is a horizontal
                // StackPanel holding a 16x16 Image and a TextBlock with a 5-pixel left margin.
                System.Windows.Controls.TreeViewItem gTri = new System.Windows.Controls.TreeViewItem();
                gTri.Tag = tStruct.Nodes[0].Tag;
                tStruct.Nodes[0].Tag.OwnerTreeNodeStructure.TreeViewNode = gTri;

                StackPanel nh = new StackPanel();
                nh.Orientation = System.Windows.Controls.Orientation.Horizontal;

                System.Windows.Controls.Image nq = new System.Windows.Controls.Image();
                // The icon source string is a prefix, an icon name and a suffix. The icon kind
                // depends on the node type, the device variant and the oem value in
                // KonstParametry.
                nq.Source = new ImageSourceConverter().ConvertFromString(Strings.Get(228630083) + GetIconName(GetIconKind(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)gTri.Tag).Typ, tStruct.KonstParametry.VariantaPristroje, tStruct.KonstParametry.oem)) + Strings.Get(228634653)) as ImageSource;
                nq.Height = 16;
                nq.Width = 16;

                System.Windows.Controls.TextBlock na = new System.Windows.Controls.TextBlock();
                na.Text = tStruct.Nodes[0].Text;
                na.Margin = new Thickness(5, 0, 0, 0);

                nh.Children.Add(nq);
                nh.Children.Add(na);
                gTri.Header = nh;
                gTri.DataContext = tStruct.Nodes[0].Text;

                if (tStruct != null && tStruct.Nodes.Count > 0 && tView != null)
                {
                    for (int w = 0; w < tStruct.Nodes[0].Nodes.Count; w++)
                    {
                        System.Windows.Controls.TreeViewItem tri = new System.Windows.Controls.TreeViewItem();
                        tri.Tag = tStruct.Nodes[0].Nodes[w].Tag;
                        tStruct.Nodes[0].Nodes[w].Tag.OwnerTreeNodeStructure.TreeViewNode = tri;

                        StackPanel np = new StackPanel();
                        np.Orientation = System.Windows.Controls.Orientation.Horizontal;

                        System.Windows.Controls.Image nw = new System.Windows.Controls.Image();
                        nw.Source = new ImageSourceConverter().ConvertFromString(Strings.Get(228630083) + GetIconName(GetIconKind(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)tri.Tag).Typ, tStruct.KonstParametry.VariantaPristroje, tStruct.KonstParametry.oem)) + Strings.Get(228634653)) as ImageSource;
                        nw.Height = 16;
                        nw.Width = 16;

                        System.Windows.Controls.TextBlock ns = new System.Windows.Controls.TextBlock();
                        ns.Text = tStruct.Nodes[0].Nodes[w].Text;
                        ns.Margin = new Thickness(5, 0, 0, 0);

                        np.Children.Add(nw);
                        np.Children.Add(ns);

                        tri.Header = np;
                        tri.DataContext = tStruct.Nodes[0].Nodes[w].Text;

                        for (int g = 0; g < tStruct.Nodes[0].Nodes[w].Nodes.Count; g++)
                        {
                            // Each third-level node goes through controller.PrepareNode before its
                            // item is built, so the icon and text read below see any change it
                            // makes to the node.
                            controller.PrepareNode(Tree, tStruct.Nodes[0].Nodes[w].Nodes[g]);

                            System.Windows.Controls.TreeViewItem trp = new System.Windows.Controls.TreeViewItem();
                            trp.Tag = tStruct.Nodes[0].Nodes[w].Nodes[g].Tag;
                            tStruct.Nodes[0].Nodes[w].Nodes[g].Tag.OwnerTreeNodeStructure.TreeViewNode = trp;

                            StackPanel ny = new StackPanel();
                            ny.Orientation = System.Windows.Controls.Orientation.Horizontal;

                            String jlm = GetIconName(GetIconKind(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)trp.Tag).Typ, tStruct.KonstParametry.VariantaPristroje, tStruct.KonstParametry.oem));

                            System.Windows.Controls.Image nf = new System.Windows.Controls.Image();
                            nf.Source = new ImageSourceConverter().ConvertFromString(Strings.Get(228630083) + jlm + Strings.Get(228634653)) as ImageSource;
                            nf.Height = 16;
                            nf.Width = 16;

                            System.Windows.Controls.TextBlock nj = new System.Windows.Controls.TextBlock();
                            nj.Text = tStruct.Nodes[0].Nodes[w].Nodes[g].Text;
                            nj.Margin = new Thickness(5, 0, 0, 0);

                            ny.Children.Add(nf);
                            ny.Children.Add(nj);

                            trp.Header = ny;

                            trp.DataContext = tStruct.Nodes[0].Nodes[w].Nodes[g].Text;
                            tri.Items.Add(trp);
                        }

                        gTri.Items.Add(tri);
                    }
                    // The root item is added only after all of its children have been attached.
                    AttachRootItem(tView, null, gTri);
                }
            }
        }

        /// <summary>
        /// A click on a header's TextBlock or Image selects the item two Parent steps up: first the
        /// StackPanel, then the TreeViewItem. This depends on the header layout from BuildTreeView.
        /// The exact type match means other elements do not select anything.
        /// </summary>
        private void OnTreeViewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Type odT = e.OriginalSource.GetType();
            if (odT.Equals(typeof(System.Windows.Controls.TextBlock)))
                ((((System.Windows.Controls.TextBlock)e.OriginalSource).Parent as StackPanel).Parent as System.Windows.Controls.TreeViewItem).IsSelected = true;

            if (odT.Equals(typeof(System.Windows.Controls.Image)))
                ((((System.Windows.Controls.Image)e.OriginalSource).Parent as StackPanel).Parent as System.Windows.Controls.TreeViewItem).IsSelected = true;

            // The menu state is refreshed before the context menu opens, so its items match the
            // current selection. Without a selected node, the menu stays closed.
            if (Tree.SelectedNode != null)
            {
                UpdateMenuState();
                ContextMenu01.IsOpen = true;
            }
        }
    }
}
