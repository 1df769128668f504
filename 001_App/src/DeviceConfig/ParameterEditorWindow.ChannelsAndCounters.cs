/*
 * Fills the counter and channel parts of the parameter editor from the device tree.
 * CreateChannelRow turns the channel counts PARAM reports for a node's type into a row with count,
 * availability, prefix and kind text, and LoadCounter reuses that prefix to caption its flow-input
 * choices. Three lookups pair VELICINADATA objects with ROVNICEDATA equations, either across every
 * node of an object's owner tree or across the two levels below the first node of DeviceTree.
 * ShowCounter picks a slot from TreeNodes and passes its CITACDATA to LoadCounter, which stores it
 * in CurrentData and loads the detail controls from it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig {
    
    
    public sealed partial class ParameterEditorWindow : Window {
        
        /// <summary>
        /// Supplies the language index for every localized unit string, the view mode that decides
        /// whether the button and help panels are shown, and the help text lookup.
        /// </summary>
        private ConfigHost owner;

        /// <summary>
        /// Only the two levels below Nodes[0] are scanned here, so that first node must exist
        /// before FindValueForEquation or FillItemsList runs.
        /// </summary>
        public TreeStructure DeviceTree;

        /// <summary>
        /// Indexed by ShowCounter. A null slot means there is no counter at that position, and the
        /// empty details view is shown.
        /// </summary>
        public TreeNodeStructure[] TreeNodes;

        internal System.Windows.Controls.GroupBox DetailsGroup;

        internal System.Windows.Controls.TextBox NameBox;

        internal System.Windows.Controls.TextBox AliasText;

        internal System.Windows.Controls.Label DeviceLabel;

        internal System.Windows.Controls.ComboBox FlowInputCombo;

        internal System.Windows.Controls.TextBox UnitsBox;

        internal System.Windows.Controls.TextBox DigitBox;

        internal System.Windows.Controls.ComboBox DigitCombo;

        internal System.Windows.Controls.Label MaxLabel;

        internal System.Windows.Controls.TextBox InverseDigitBox;

        internal System.Windows.Controls.ComboBox InverseDigitCombo;

        internal System.Windows.Controls.Label MinLabel;

        internal System.Windows.Controls.StackPanel SettingsPanel11;

        internal System.Windows.Controls.TextBox SerialBox;

        internal System.Windows.Controls.ComboBox DeviceTypeCombo;

        internal System.Windows.Controls.ComboBox DecimalCombo;

        internal System.Windows.Controls.TextBox MaxFlowBox;

        internal System.Windows.Controls.Label FlowLabel;

        internal System.Windows.Controls.TextBox MinFlowBox;

        internal System.Windows.Controls.Label SettingsLabel9;

        internal System.Windows.Controls.WrapPanel ButtonsPanel;

        internal System.Windows.Controls.StackPanel HelpPanel;

        /// <summary>
        /// Holds the object whose details are currently on screen. LoadCounter sets it before any
        /// control is refreshed.
        /// </summary>
        public object CurrentData;

        /// <summary>
        /// Returns a default ChannelRow, with nothing set, for any kind outside the seven channel
        /// and flowmeter kinds. q.Tag must be an OBJEKTDATA because every branch casts it.
        /// </summary>
        private ChannelRow CreateChannelRow(TYP k, TreeNodeStructure q)
        {
            ChannelRow re = new ChannelRow();
            // Only these kinds get a count and caption. Any other value of k falls straight
            // through to the final return.
            bool flag = k == TYP.IMPULSE_INPUT || k == TYP.BINARY_INPUT || k == TYP.ANALOG_INPUT || k == TYP.IMPULSE_OUTPUT || k == TYP.BINARY_OUTPUT || k == TYP.ANALOG_OUTPUT || k == TYP.FLOWMETER;
            if (flag)
            {
                // item is the prefix for the three input kinds, and item2 is the prefix for the
                // outputs and the flowmeter.
                string item = string.Empty;
                string item2 = string.Empty;
                item = Localizer.GetText(857948033);
                item2 = Localizer.GetText(857948152);
                // sc stays a fresh ZARIZENIDATA when neither check below matches. When both match,
                // the second check wins and sc becomes the tag of the parent of the node's owner.
                ZARIZENIDATA sc = new ZARIZENIDATA();
                if (PARAM.JeTridaZdedena(((OBJEKTDATA)q.Tag).GetType(), Localizer.GetText(857940283)))
                {
                    sc = (ZARIZENIDATA)(OBJEKTDATA)q.Tag;
                }
                if (PARAM.JeTridaZdedena(((OBJEKTDATA)q.Tag).GetType(), Localizer.GetText(857962400)))
                {
                    sc = (ZARIZENIDATA)((OBJEKTDATA)q.Tag).OwnerTreeNodeStructure.Parent.Tag;
                }
                // Four device variants replace both prefixes and set Kind per variant. For the
                // last variant, both prefixes are set back to the first default text.
                if (this.GetDeviceVariant(sc) == Localizer.GetText(857948082) || this.GetDeviceVariant(sc) == Localizer.GetText(857948059) || this.GetDeviceVariant(sc) == Localizer.GetText(857948046) || this.GetDeviceVariant(sc) == Localizer.GetText(857948091))
                {
                    item = Localizer.GetText(857948143);
                    item2 = Localizer.GetText(857948143);
                    if (this.GetDeviceVariant(sc) == Localizer.GetText(857948082))
                    {
                        re.Kind = Localizer.GetText(857948128);
                    }
                    if (this.GetDeviceVariant(sc) == Localizer.GetText(857948059))
                    {
                        re.Kind = Localizer.GetText(857948117);
                    }
                    if (this.GetDeviceVariant(sc) == Localizer.GetText(857948046))
                    {
                        re.Kind = Localizer.GetText(857948106);
                    }
                    if (this.GetDeviceVariant(sc) == Localizer.GetText(857948091))
                    {
                        item = Localizer.GetText(857948033);
                        item2 = Localizer.GetText(857948033);
                        re.Kind = Localizer.GetText(857947199);
                    }
                }
                else
                {
                    // For all other variants, only the three input kinds get the input kind text.
                    // The outputs and FLOWMETER share the other text.
                    if (k == TYP.IMPULSE_INPUT || k == TYP.BINARY_INPUT || k == TYP.ANALOG_INPUT)
                    {
                        re.Kind = Localizer.GetText(857947187);
                    }
                    else
                    {
                        re.Kind = Localizer.GetText(857947176);
                    }
                }
                switch (k)
                {
                    case TYP.IMPULSE_INPUT:
                        // Every case follows the same pattern: IsAvailable is true exactly when
                        // the count is above zero. For example, PocetImpVstup = 4 gives Count 4
                        // and IsAvailable true, while 0 gives Count 0 and IsAvailable false.
                        if (PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetImpVstup > 0)
                        {
                            re.IsAvailable = true;
                        }
                        else
                        {
                            re.IsAvailable = false;
                        }
                        re.Count = PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetImpVstup;
                        re.Prefix = item;
                        re.Caption = UiLabels.ImpulseInputs;
                        return re;

                    case TYP.BINARY_INPUT:
                        if (PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetBinVstup > 0)
                        {
                            re.IsAvailable = true;
                        }
                        else
                        {
                            re.IsAvailable = false;
                        }
                        re.Count = PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetBinVstup;
                        re.Prefix = item;
                        re.Caption = UiLabels.BinaryInputs;
                        return re;

                    case TYP.ANALOG_INPUT:
                        if (PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetAnalVstup > 0)
                        {
                            re.IsAvailable = true;
                        }
                        else
                        {
                            re.IsAvailable = false;
                        }
                        re.Count = PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetAnalVstup;
                        re.Prefix = item;
                        re.Caption = UiLabels.AnalogInputs;
                        return re;

                    case TYP.IMPULSE_OUTPUT:
                        if (PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetImpVystup > 0)
                        {
                            re.IsAvailable = true;
                        }
                        else
                        {
                            re.IsAvailable = false;
                        }
                        re.Count = PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetImpVystup;
                        // Outputs switch to item2, so in the non-variant case they can carry a
                        // different prefix from the inputs.
                        re.Prefix = item2;
                        re.Caption = UiLabels.ImpulseOutputs;
                        return re;

                    case TYP.BINARY_OUTPUT:
                        if (PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetBinVystup > 0)
                        {
                            re.IsAvailable = true;
                        }
                        else
                        {
                            re.IsAvailable = false;
                        }
                        re.Count = PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetBinVystup;
                        re.Prefix = item2;
                        re.Caption = UiLabels.BinaryOutputs;
                        return re;

                    case TYP.ANALOG_OUTPUT:
                        if (PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetAnalVystup > 0)
                        {
                            re.IsAvailable = true;
                        }
                        else
                        {
                            re.IsAvailable = false;
                        }
                        re.Count = PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetAnalVystup;
                        re.Prefix = item2;
                        re.Caption = UiLabels.AnalogOutputs;
                        return re;

                    case TYP.FLOWMETER:
                        if (PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetPrut > 0)
                        {
                            re.IsAvailable = true;
                        }
                        else
                        {
                            re.IsAvailable = false;
                        }
                        re.Count = PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)q.Tag).Typ).PocetPrut;
                        re.Prefix = item2;
                        // Unlike the other captions, this one comes from a method call rather than
                        // a property.
                        re.Caption = UiLabels.Flowmeters();
                        return re;
                }
            }
            return re;
        }

        /// <summary>
        /// Returns the first equation, in absolute tree order, that contains k's object, or null.
        /// k.Tag must be a VELICINADATA. Types without MajiOkamzitouHodnotu skip the search and
        /// always yield null.
        /// </summary>
        private ROVNICEDATA FindLinkedEquation(TreeNodeStructure k)
        {
            if (PARAM.DejVlastnostiTypu(((OBJEKTDATA)k.Tag).Typ).MajiOkamzitouHodnotu)
            {
                // GetNodeCount(true) together with GetTreeNodeAbsoluteIndex walks every node of
                // the owner tree, not just k's siblings.
                for (int i = 0; i < ((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetNodeCount(true); i++)
                {
                    if (((OBJEKTDATA)((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag).Typ == TYP.ROVNICE && PARAM.JeVelicinaVRovnici((VELICINADATA)k.Tag, (ROVNICEDATA)(OBJEKTDATA)((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag))
                    {
                        return (ROVNICEDATA)(OBJEKTDATA)((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as FindLinkedEquation, but it gathers every match instead of stopping at the
        /// first. When there is no match, or the type lacks MajiOkamzitouHodnotu, it returns an
        /// empty list, never null.
        /// </summary>
        private System.Collections.Generic.List<ROVNICEDATA> GetLinkedEquations(TreeNodeStructure k)
        {
            System.Collections.Generic.List<ROVNICEDATA> list = new System.Collections.Generic.List<ROVNICEDATA>();
            if (PARAM.DejVlastnostiTypu(((OBJEKTDATA)k.Tag).Typ).MajiOkamzitouHodnotu)
            {
                for (int i = 0; i < ((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetNodeCount(true); i++)
                {
                    if (((OBJEKTDATA)((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag).Typ == TYP.ROVNICE && PARAM.JeVelicinaVRovnici((VELICINADATA)k.Tag, (ROVNICEDATA)(OBJEKTDATA)((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag))
                    {
                        list.Add((ROVNICEDATA)(OBJEKTDATA)((OBJEKTDATA)k.Tag).OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Works the other way round: given an equation node, it returns the first object that has
        /// MajiOkamzitouHodnotu and appears in that equation. It looks only at grandchildren of
        /// DeviceTree.Nodes[0], scanning folder by folder, and returns null when nothing matches.
        /// </summary>
        internal VELICINADATA FindValueForEquation(TreeNodeStructure k)
        {
            for (int i = 0; i < this.DeviceTree.Nodes[0].Nodes.Count; i++)
            {
                for (int j = 0; j < this.DeviceTree.Nodes[0].Nodes[i].Nodes.Count; j++)
                {
                    if (PARAM.DejVlastnostiTypu(((OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).Typ).MajiOkamzitouHodnotu && PARAM.JeVelicinaVRovnici((VELICINADATA)(OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag, (ROVNICEDATA)k.Tag))
                    {
                        return (VELICINADATA)(OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the list from scratch, one entry per grandchild of DeviceTree.Nodes[0]. Folders
        /// themselves are not listed.
        /// </summary>
        private void FillItemsList(ListView k)
        {
            k.Items.Clear();
            for (int i = 0; i < this.DeviceTree.Nodes[0].Nodes.Count; i++)
            {
                for (int j = 0; j < this.DeviceTree.Nodes[0].Nodes[i].Nodes.Count; j++)
                {
                    ListEntry m = new ListEntry();
                    // The icon file path is the folder path for the type's icon name, with a
                    // localized suffix appended.
                    m.ImageData = this.LoadImage(this.GetIconPath(this.GetIconName(((OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).Typ)) + Localizer.GetText(857947915));
                    m.Name = PARAM.DejNazev(this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag);
                    m.Mark = PARAM.DejCelouZnackuPromennych(this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag, (MODDEJCELOUZNACKUPROMENNYCH)2, this.DeviceTree.Nodes[0].Nodes[i].Nodes[j], false);
                    // Category depends on the parent folder's type. Binary and analog input
                    // folders get fixed labels. Every other item is labelled with the device
                    // variant of its owner node's parent, which must therefore hold a
                    // ZARIZENIDATA.
                    if (((OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Tag).Typ == TYP.BINARY_INPUT_FOLDER)
                    {
                        m.Category = UiLabels.BinaryInputKind();
                    }
                    else
                    {
                        if (((OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Tag).Typ == TYP.ANALOG_INPUT_FOLDER)
                        {
                            m.Category = UiLabels.AnalogInputKind();
                        }
                        else
                        {
                            m.Category = this.GetDeviceVariant((ZARIZENIDATA)((OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).OwnerTreeNodeStructure.Parent.Tag);
                        }
                    }
                    // Keeping the tree object in Tag lets a selected entry be mapped back to its
                    // data.
                    m.Tag = this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag;
                    k.Items.Add(m);
                }
            }
        }

        /// <summary>
        /// k is a position in TreeNodes, and an index outside the array throws. Details are reset
        /// before the counter is loaded so that no values from the previous selection remain.
        /// </summary>
        private void ShowCounter(int k)
        {
            if (this.TreeNodes[k] != null)
            {
                this.ResetDetails();
                this.LoadCounter((CITACDATA)this.TreeNodes[k].Tag);
                return;
            }
            this.ShowEmptyDetails();
        }

        /// <summary>
        /// A null counter only resets the details. Otherwise the order matters: CurrentData is set
        /// first, then the combo boxes are refilled and selected, and finally FillCounterDetails
        /// and UpdateChannelAvailability run.
        /// </summary>
        private void LoadCounter(CITACDATA k)
        {
            if (k != null)
            {
                this.CurrentData = k;
                this.UpdateControlStates2();
                this.DetailsGroup.Header = PARAM.DejNazev(k) + Localizer.GetText(857959509) + PARAM.DejCelouZnackuPromennych(k, (MODDEJCELOUZNACKUPROMENNYCH)2, ((OBJEKTDATA)k).OwnerTreeNodeStructure, false);
                this.NameBox.Text = PARAM.DejNazev(k);
                this.AliasText.Text = PARAM.DejCelouZnackuPromennych(k, (MODDEJCELOUZNACKUPROMENNYCH)2, ((OBJEKTDATA)k).OwnerTreeNodeStructure, false);
                // The handler is detached while the items are cleared and refilled and the
                // selection is set, so that this programmatic change does not reach
                // OnComboSelectionChanged. It is attached again right afterwards.
                this.FlowInputCombo.SelectionChanged -= this.OnComboSelectionChanged;
                this.FlowInputCombo.Items.Clear();
                // One choice is added per impulse input of the parent device. For example, with 3
                // inputs the items read prefix, separator, then 1, 2 and 3, with Tag values 0, 1
                // and 2.
                for (int i = 0; i < PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)(ZARIZENIDATA)((OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetImpVstup; i++)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = (this.CreateChannelRow(this.GetChannelType(1), ((OBJEKTDATA)k).OwnerTreeNodeStructure).Prefix + Localizer.GetText(857959509) + (i + 1).ToString());
                    comboBoxItem.Tag = i;
                    this.FlowInputCombo.Items.Add(comboBoxItem);
                }
                // Vstup is used directly as a zero-based item position, which matches the Tag
                // values assigned above.
                this.FlowInputCombo.SelectedIndex = (int)((VELICINADATA)k).Vstup;
                this.FlowInputCombo.SelectionChanged += this.OnComboSelectionChanged;
                this.DeviceLabel.Content = this.GetDeviceVariant((ZARIZENIDATA)((OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag);
                // The max, min and flow labels each wrap the unit text, in the owner's language,
                // between localized opening and closing text. SettingsLabel9 copies the flow
                // label.
                this.MaxLabel.Content = Localizer.GetText(857947165) + ArrayStringJazykFromTo.getString(((VELICINAJEDNDESETINYDATA)k).Jednotky, (int)this.owner.LanguageIndex) + Localizer.GetText(857951827);
                this.MinLabel.Content = Localizer.GetText(857954418) + ArrayStringJazykFromTo.getString(((VELICINAJEDNDESETINYDATA)k).Jednotky, (int)this.owner.LanguageIndex) + Localizer.GetText(857947151);
                this.FlowLabel.Content = Localizer.GetText(857951836) + ArrayStringJazykFromTo.getString(((VELICINAJEDNDESETINYDATA)k).Jednotky, (int)this.owner.LanguageIndex) + Localizer.GetText(857947137);
                this.SettingsLabel9.Content = this.FlowLabel.Content;
                this.UnitsBox.Text = ArrayStringJazykFromTo.getString(((VELICINAJEDNDESETINYDATA)k).Jednotky, (int)this.owner.LanguageIndex);
                this.SerialBox.Text = ArrayStringJazykFromTo.getString(k.VyrobniCisloPlynomeruText, (int)this.owner.LanguageIndex);
                this.MaxFlowBox.Text = k.MaxPrutok.ToString();
                this.MinFlowBox.Text = k.MinPrutok.ToString();
                this.DigitBox.Text = ((CITACDIGITYDATA)k).DigitZakladni.ToString();
                // Shows the reciprocal of DigitZakladni, so 0.01 is shown as 100. A zero value
                // gives infinity here rather than an exception.
                this.InverseDigitBox.Text = (1.0 / ((CITACDIGITYDATA)k).DigitZakladni).ToString();
                this.DecimalCombo.SelectedIndex = (int)((VELICINAJEDNDESETINYDATA)k).Desetiny;
                // Selects the item whose Tag equals PocetCelychMist. Each miss resets the
                // selection to -1, so a counter with no matching item leaves nothing selected.
                // Every Tag must be a boxed int, or the cast throws.
                for (int j = 0; j < this.DeviceTypeCombo.Items.Count; j++)
                {
                    if ((int)((ComboBoxItem)this.DeviceTypeCombo.Items[j]).Tag == k.PocetCelychMist)
                    {
                        this.DeviceTypeCombo.SelectedIndex = j;
                        break;
                    }
                    this.DeviceTypeCombo.SelectedIndex = -1;
                }
                for (int k2 = 0; k2 < this.DigitCombo.Items.Count; k2++)
                {
                    // Item content is parsed as a double and compared by exact equality. The
                    // content must therefore convert to exactly DigitZakladni in the current
                    // culture for the item to be selected.
                    if (Convert.ToDouble(((ComboBoxItem)this.DigitCombo.Items[k2]).Content) == Convert.ToDouble(((CITACDIGITYDATA)k).DigitZakladni))
                    {
                        this.DigitCombo.SelectedIndex = k2;
                        this.DigitCombo.SelectedItem = this.DigitCombo.Items[k2];
                        break;
                    }
                    this.DigitCombo.SelectedIndex = -1;
                }
                for (int l = 0; l < this.InverseDigitCombo.Items.Count; l++)
                {
                    // The inverse combo is matched the same way, against 1 / DigitZakladni. For
                    // example, 0.01 needs an item whose content converts to exactly 100.
                    if (Convert.ToDouble(((ComboBoxItem)this.InverseDigitCombo.Items[l]).Content) == Convert.ToDouble(1.0 / ((CITACDIGITYDATA)k).DigitZakladni))
                    {
                        this.InverseDigitCombo.SelectedIndex = l;
                        this.InverseDigitCombo.SelectedItem = this.InverseDigitCombo.Items[l];
                        break;
                    }
                    this.InverseDigitCombo.SelectedIndex = -1;
                }
                this.SettingsPanel11.IsEnabled = true;
                this.FillCounterDetails(k);
                this.UpdateChannelAvailability(k);
                // Only Expert mode shows the button and help panels and sets the counter help
                // tooltip. In any other mode this method leaves their visibility as it was.
                if (this.owner.Mode == ViewMode.Expert)
                {
                    this.ButtonsPanel.Visibility = Visibility.Visible;
                    this.HelpPanel.Visibility = Visibility.Visible;
                    this.HelpPanel.ToolTip = this.owner.GetHelp(UiLabels.CounterHelpKey());
                    return;
                }
            }
            else
            {
                this.ResetDetails();
            }
        }
    }
}
