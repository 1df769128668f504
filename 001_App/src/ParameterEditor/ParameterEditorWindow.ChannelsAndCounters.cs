/*
 * Reads objects from the parameter tree and fills the window's detail controls for meters,
 * counters and their input channels. GetChannelInfo works out whether a channel kind exists on a
 * device, how many there are and which label to use, and ShowMeterDetails uses that label to build
 * its input list. FindFirstEquation and CollectEquations scan the owner tree for ROVNICE nodes
 * that use a given variable, while FindMatchingVariable searches the other way, over the window's
 * Tree. Each Show method sets CurrentObject and calls PreparePanels before writing any control,
 * then selects combo entries by matching stored values. LoadDeviceItems flattens the two levels
 * below Tree's first root into a ListView.
 */
namespace ParameterEditor
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.Enums;

    public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Builds availability, count and label for channel kind k of node q. Kinds outside the
        /// seven listed ones return the default value unchanged.
        /// </summary>
        private ChannelInfo GetChannelInfo(TYP k, PARAM.TreeNodeStructure q)
        {
            ChannelInfo info = default(ChannelInfo);
            if ((k == TYP.MERICVSTUPU) || (k == TYP.BINARNIVSTUP) || (k == TYP.ANALOGOVYVSTUP) || (k == TYP.MERICVYSTUPU) || (k == TYP.BINARNIVYSTUP) || (k == TYP.ANALOGOVYVYSTUP) || (k == TYP.PRUT))
            {
                string inputLabel = string.Empty;
                string outputLabel = string.Empty;
                inputLabel = "ИМПУЛЬС/Т";
                outputLabel = "ПРУТОК ЖИДКОСТИИ/ГАЗА";
                PARAM.ZARIZENIDATA device = new PARAM.ZARIZENIDATA();
                // Finds the device whose type name picks the labels. A device node is used
                // directly, and a counter node uses the tag of its owner node's parent. Both
                // checks run, so the second one wins if both match. If neither matches, device
                // stays a new empty ZARIZENIDATA.
                if (PARAM.JeTridaZdedena(q.Tag.GetType(), "PARAM.TridaGenerikSys.ZARIZENI"))
                {
                    device = (PARAM.ZARIZENIDATA)q.Tag;
                }
                if (PARAM.JeTridaZdedena(q.Tag.GetType(), "PARAM.TridaGenerikSys.CITACDATA"))
                {
                    device = (PARAM.ZARIZENIDATA)q.Tag.OwnerTreeNodeStructure.Parent.Tag;
                }
                // For the three listed device type names, input and output share one label. An
                // empty type name resets both to the first input label, so for example "" gives
                // "ИМПУЛЬС/Т" for both.
                if ((GetDeviceTypeName(device) == "ElsterA100C-Imp") || (GetDeviceTypeName(device) == "ABBAWZGPRS-Imp") || (GetDeviceTypeName(device) == "WMBUS-WZ-4T-Imp") || (GetDeviceTypeName(device) == ""))
                {
                    inputLabel = "ИМПУЛЬС";
                    outputLabel = "ИМПУЛЬС";
                    if (GetDeviceTypeName(device) == "")
                    {
                        inputLabel = "ИМПУЛЬС/Т";
                        outputLabel = "ИМПУЛЬС/Т";
                    }
                }
                PARAM.VLASTNOSTIZARIZENI properties;
                // The count is always read from the properties of q.Tag.Typ, not from the device
                // found above. Available is simply Count > 0. Input kinds and PRUT use inputLabel,
                // and output kinds use outputLabel.
                switch (k)
                {
                    case TYP.MERICVSTUPU:
                        properties = PARAM.DejVlastnostiZarizeni(q.Tag.Typ);
                        info.Available = properties.PocetImpVstup > 0;
                        info.Count = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetImpVstup;
                        info.Label = inputLabel;
                        break;
                    case TYP.BINARNIVSTUP:
                        info.Available = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetBinVstup > 0;
                        info.Count = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetBinVstup;
                        info.Label = inputLabel;
                        break;
                    case TYP.ANALOGOVYVSTUP:
                        info.Available = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetAnalVstup > 0;
                        info.Count = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetAnalVstup;
                        info.Label = inputLabel;
                        break;
                    case TYP.MERICVYSTUPU:
                        info.Available = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetImpVystup > 0;
                        info.Count = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetImpVystup;
                        info.Label = outputLabel;
                        break;
                    case TYP.BINARNIVYSTUP:
                        info.Available = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetBinVystup > 0;
                        info.Count = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetBinVystup;
                        info.Label = outputLabel;
                        break;
                    case TYP.ANALOGOVYVYSTUP:
                        info.Available = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetAnalVystup > 0;
                        info.Count = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetAnalVystup;
                        info.Label = outputLabel;
                        break;
                    case TYP.PRUT:
                        info.Available = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetPrut > 0;
                        info.Count = PARAM.DejVlastnostiZarizeni(q.Tag.Typ).PocetPrut;
                        info.Label = inputLabel;
                        break;
                }
            }
            return info;
        }

        /// <summary>
        /// Returns the first ROVNICE node, in absolute index order, whose equation contains k's
        /// object. Only types flagged MajiOkamzitouHodnotu are searched, and k.Tag must then be a
        /// VELICINADATA. Returns null if there is no match or the type lacks the flag.
        /// </summary>
        private PARAM.ROVNICEDATA FindFirstEquation(PARAM.TreeNodeStructure k)
        {
            if (PARAM.DejVlastnostiTypu(k.Tag.Typ).MajiOkamzitouHodnotu)
            {
                int num;
                for (num = 0; num < k.Tag.OwnerTreeStructure.GetNodeCount(true); num++)
                {
                    if ((k.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(num).Tag.Typ == TYP.ROVNICE) && PARAM.JeVelicinaVRovnici((PARAM.VELICINADATA) k.Tag, (PARAM.ROVNICEDATA) k.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(num).Tag))
                    {
                        return (PARAM.ROVNICEDATA) k.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(num).Tag;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the same scan as FindFirstEquation but collects every matching equation in tree
        /// order. It returns an empty list, never null, when nothing matches or the type lacks the
        /// flag.
        /// </summary>
        private List<PARAM.ROVNICEDATA> CollectEquations(PARAM.TreeNodeStructure k)
        {
            List<PARAM.ROVNICEDATA> list = new List<PARAM.ROVNICEDATA>();
            if (PARAM.DejVlastnostiTypu(k.Tag.Typ).MajiOkamzitouHodnotu)
            {
                for (int i = 0; i < k.Tag.OwnerTreeStructure.GetNodeCount(true); i++)
                {
                    if ((k.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.ROVNICE) && PARAM.JeVelicinaVRovnici((PARAM.VELICINADATA) k.Tag, (PARAM.ROVNICEDATA) k.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag))
                    {
                        list.Add((PARAM.ROVNICEDATA) k.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(i).Tag);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Does the reverse lookup, so k.Tag must be a ROVNICEDATA. Only the grandchildren of
        /// Tree.Nodes[0] are checked, and the first one with an instantaneous value that appears in
        /// the equation is returned. Returns null if none match. Tree needs at least one root node,
        /// or the indexing throws.
        /// </summary>
        internal PARAM.VELICINADATA FindMatchingVariable(PARAM.TreeNodeStructure k)
        {
            for (int i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
            {
                for (int j = 0; j < Tree.Nodes[0].Nodes[i].Nodes.Count; j++)
                {
                    if (PARAM.DejVlastnostiTypu(Tree.Nodes[0].Nodes[i].Nodes[j].Tag.Typ).MajiOkamzitouHodnotu && PARAM.JeVelicinaVRovnici((PARAM.VELICINADATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag, (PARAM.ROVNICEDATA) k.Tag))
                    {
                        return (PARAM.VELICINADATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the list and adds one entry per grandchild of Tree.Nodes[0], in order. The icon
        /// comes from the node type, and Name and Mark come from the object cast to
        /// OBJEKTCISLODATA.
        /// </summary>
        private void LoadDeviceItems(ListView k)
        {
            k.Items.Clear();
            for (int i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
            {
                for (int j = 0; j < Tree.Nodes[0].Nodes[i].Nodes.Count; j++)
                {
                    ListEntry item = new ListEntry
                    {
                        ImageData = LoadImage(GetImageName(GetImageType(Tree.Nodes[0].Nodes[i].Nodes[j].Tag.Typ)) + ".png"),
                        Name = ((PARAM.OBJEKTCISLODATA)Tree.Nodes[0].Nodes[i].Nodes[j].Tag).Nazev,
                        Mark = ((PARAM.OBJEKTCISLODATA)Tree.Nodes[0].Nodes[i].Nodes[j].Tag).Oznaceni
                    };
                    // The device type column is chosen from the middle-level node's type. Virtual
                    // and physical groups get the helper names, and any other group gets the type
                    // name of the grandchild's parent device.
                    if (Tree.Nodes[0].Nodes[i].Tag.Typ == TYP.VIRTUALNI)
                    {
                        item.DeviceType = DeviceHelper.GetVirtualDeviceName();
                    }
                    else if (Tree.Nodes[0].Nodes[i].Tag.Typ == TYP.PHYSICAL)
                    {
                        item.DeviceType = DeviceHelper.GetPhysicalDeviceName();
                    }
                    else
                    {
                        item.DeviceType = GetDeviceTypeName((PARAM.ZARIZENIDATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag.OwnerTreeNodeStructure.Parent.Tag);
                    }
                    // Keeping the tree object in Tag lets a selected list entry map back to its
                    // parameter object.
                    item.Tag = Tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                    k.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// k must be a valid index into ChannelNodes. An empty slot clears the view, and a filled
        /// slot resets it and then shows that slot's counter.
        /// </summary>
        private void ShowChannelDetails(int k)
        {
            if (ChannelNodes[k] != null)
            {
                ResetView();
                ShowMeterDetails((PARAM.CITACDATA) ChannelNodes[k].Tag);
            }
            else
            {
                ClearView();
            }
        }

        /// <summary>
        /// A null counter only resets the view. Otherwise CurrentObject is set before
        /// PreparePanels, so panel preparation sees the new object.
        /// </summary>
        private void ShowMeterDetails(PARAM.CITACDATA k)
        {
            if (k != null)
            {
                CurrentObject = k;
                PreparePanels();
                DetailsGroup.Header = (k.Nazev + "[") + k.Oznaceni;
                NameTextBox.Text = k.Nazev;
                DesignationTextBox.Text = k.Oznaceni;
                // The range and flow labels embed the counter's units. Label15 reuses Label14's
                // text.
                Label12.Content = "Начальная величина [" + k.Jednotky + "]";
                Label13.Content = "Конечная величина [" + k.Jednotky + "]";
                Label14.Content = "Максимальный пруток [" + k.Jednotky + "/H]";
                Label15.Content = Label14.Content;
                UnitsTextBox.Text = k.Jednotky;
                SerialNumberTextBox.Text = k.VyrobniCisloPlynomeru;
                MaxFlowTextBox.Text = k.MaxPrutok.ToString();
                MinFlowTextBox.Text = k.MinPrutok.ToString();
                DigitTextBox.Text = ((PARAM.CITACDIGITYDATA) k).DigitZakladni.ToString();
                // 1.0 forces floating-point division, so a digit of 4 shows as 0.25 and a digit of
                // 0 shows as infinity rather than throwing.
                InverseDigitTextBox.Text = (1.0 / ((PARAM.CITACDIGITYDATA) k).DigitZakladni).ToString();
                DecimalsComboBox.SelectedIndex = (int) ((PARAM.VELICINAJEDNDESETINYDATA) k).Desetiny;
                // Selects the first ComboBox05 item whose numeric content exactly equals
                // DigitZakladni. Each miss resets the selection to -1, so no match leaves nothing
                // selected, while an empty combo keeps its previous selection.
                for (int i = 0; i < ComboBox05.Items.Count; i++)
                {
                    if (Convert.ToDouble(((ComboBoxItem) ComboBox05.Items[i]).Content) == Convert.ToDouble(((PARAM.CITACDIGITYDATA) k).DigitZakladni))
                    {
                        ComboBox05.SelectedIndex = i;
                        ComboBox05.SelectedItem = ComboBox05.Items[i];
                        break;
                    }
                    ComboBox05.SelectedIndex = -1;
                }
                int index = 0;
                // Same exact-equality search as above, but for the reciprocal value in ComboBox06.
                while (index < ComboBox06.Items.Count)
                {
                    if (Convert.ToDouble(((ComboBoxItem) ComboBox06.Items[index]).Content) == Convert.ToDouble((double) (1.0 / ((PARAM.CITACDIGITYDATA) k).DigitZakladni)))
                    {
                        ComboBox06.SelectedIndex = index;
                        ComboBox06.SelectedItem = ComboBox06.Items[index];
                        break;
                    }
                    ComboBox06.SelectedIndex = -1;
                    index++;
                }
                // Selects ComboBox10 by using TypPlynomeru directly as an index.
                for (int j = 0; j < ComboBox10.Items.Count; j++)
                {
                    ComboBox10.SelectedIndex = (int) k.TypPlynomeru;
                }
                // Digital inputs hide every numeric, digit and flow panel and show the channel and
                // digital panels instead.
                if (IsDigitalInput())
                {
                    IntegerPanel.Visibility = Visibility.Collapsed;
                    Panel25.Visibility = Visibility.Collapsed;
                    DigitPanel.Visibility = Visibility.Collapsed;
                    Panel24.Visibility = Visibility.Collapsed;
                    MaxFlowPanel.Visibility = Visibility.Collapsed;
                    MinFlowPanel.Visibility = Visibility.Collapsed;
                    ModePanel.Visibility = Visibility.Collapsed;
                    DigitTextBox.Visibility = Visibility.Collapsed;
                    InverseDigitTextBox.Visibility = Visibility.Collapsed;
                    ChannelWrapPanel.Visibility = Visibility.Visible;
                    Panel183.Visibility = Visibility.Visible;
                    DigitalPanel.Visibility = Visibility.Visible;
                    // The box is checked when bit 0x40 is clear. For example, BitControl 0x41
                    // leaves it unchecked and 0x01 checks it.
                    CheckBox04.IsChecked = new bool?((k.BitControl & 0x40) != 0x40);
                }
                else
                {
                    // The handler is detached while the items are rebuilt and the index is set, so
                    // OnRecordSelectionChanged does not react to these programmatic changes. It is
                    // reattached after the selection is set.
                    ComboBox04.SelectionChanged -= new SelectionChangedEventHandler(this.OnRecordSelectionChanged);
                    ComboBox04.Items.Clear();
                    // Adds one item per impulse input of the parent device's type. The content is
                    // the channel label plus a 1-based number, and Tag holds the 0-based index.
                    // Three inputs give label+1..label+3 with tags 0..2, which matches Vstup being
                    // used as the index below.
                    for (int m = 0; m < PARAM.DejVlastnostiZarizeni(((PARAM.ZARIZENIDATA) k.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetImpVstup; m++)
                    {
                        ComboBoxItem item = new ComboBoxItem
                        {
                            Content = GetChannelInfo(this.GetChannelType(1), k.OwnerTreeNodeStructure).Label + ((m + 1)).ToString(),
                            Tag = m
                        };
                        ComboBox04.Items.Add(item);
                    }
                    ComboBox04.SelectedIndex = (int) ((PARAM.VELICINADATA) k).Vstup;
                    ComboBox04.SelectionChanged += new SelectionChangedEventHandler(this.OnRecordSelectionChanged);
                    InfoLabel.Content = ((GetDeviceName() + ".") + GetDeviceTypeName((PARAM.ZARIZENIDATA) k.OwnerTreeNodeStructure.Parent.Tag)) + " Вход";
                    int n = 0;
                    // Selects the ComboBox08 item whose integer Tag equals PocetCelychMist, or -1
                    // if no item matches.
                    while (n < ComboBox08.Items.Count)
                    {
                        if (((int) ((ComboBoxItem) ComboBox08.Items[n]).Tag) == k.PocetCelychMist)
                        {
                            ComboBox08.SelectedIndex = n;
                            break;
                        }
                        ComboBox08.SelectedIndex = -1;
                        n++;
                    }
                    // The counter and equation settings are filled before UpdateDetailText, so the
                    // summary text reflects them.
                    Panel24.IsEnabled = true;
                    ShowCounterSettings(k);
                    ShowEquationSettings(k);
                    UpdateDetailText();
                    // The channel wrap panel and the footer, with its translated tooltip, are
                    // shown only when the parent is a TERMINAL or GPRSMASTER.
                    if ((k.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.TERMINAL) || (k.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.GPRSMASTER))
                    {
                        ChannelWrapPanel.Visibility = Visibility.Visible;
                        FooterPanel.Visibility = Visibility.Visible;
                        FooterPanel.ToolTip = controller.Translate(DeviceHelper.GetFooterText());
                    }
                    // The admin panel is made visible only in MER_VYS mode, and this method does
                    // not hide it otherwise.
                    if (controller.ApplicationMode == ObjectTypeChecks.Code.MER_VYS)
                    {
                        AdminPanel.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                ResetView();
            }
        }

        /// <summary>
        /// Fills the details for a counter that reads its data from another object, given by
        /// AdresaDatCitace. ChannelComboBox.Tag is set to MERICKORVSTUPU before FillAddressCombo
        /// fills the combo.
        /// </summary>
        private void ShowCounterOrder(PARAM.CITACKORDATA k)
        {
            CurrentObject = k;
            PreparePanels();
            NameTextBox.Text = k.Nazev;
            DesignationTextBox.Text = k.Oznaceni;
            DetailsGroup.Header = (k.Nazev + "[") + k.Oznaceni;
            DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
            DigitValueTextBox.Text = ((PARAM.CITACDIGITYDATA) k).DigitZakladni.ToString();
            ChannelComboBox.Tag = TYP.MERICKORVSTUPU;
            FillAddressCombo(0, k, ChannelComboBox);
            for (int i = 0; i < ChannelComboBox.Items.Count; i++)
            {
                // AdresaDatCitace packs the source object's type in its low byte and its number in
                // the next byte. For example, 0x0305 means type 5 and number 3. An item is
                // selected only when both of its values match, and with no match the combo keeps
                // whatever FillAddressCombo left selected.
                if ((((uint) ((int) ((PARAM.OBJEKTDATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ)) == (k.AdresaDatCitace & 0xff)) && (((PARAM.OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xff)))
                {
                    ChannelComboBox.SelectedIndex = i;
                    break;
                }
            }
            // This runs whether or not a match was found, so the dependent controls follow the
            // combo's final state.
            UpdateChannelSelection(ChannelComboBox);
            UnitsTextBox.Text = k.Jednotky;
        }

        /// <summary>
        /// Uses the same address matching as ShowCounterOrder, but the combo Tag is this counter's
        /// own type. It also shows Panel161 for the mode radios.
        /// </summary>
        private void ShowDifferenceCounter(PARAM.CITACROZDILDATA k)
        {
            CurrentObject = k;
            PreparePanels();
            NameTextBox.Text = k.Nazev;
            DesignationTextBox.Text = k.Oznaceni;
            DetailsGroup.Header = (k.Nazev + "[") + k.Oznaceni;
            DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
            ChannelComboBox.Tag = ((PARAM.OBJEKTDATA) k).Typ;
            FillAddressCombo(0, k, ChannelComboBox);
            for (int i = 0; i < ChannelComboBox.Items.Count; i++)
            {
                if ((((uint) ((int) ((PARAM.OBJEKTDATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ)) == (k.AdresaDatCitace & 0xff)) && (((PARAM.OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xff)))
                {
                    ChannelComboBox.SelectedIndex = i;
                    break;
                }
            }
            UpdateChannelSelection(ChannelComboBox);
            UnitsTextBox.Text = k.Jednotky;
            Panel161.Visibility = Visibility.Visible;
            // Bits 0x40 and 0x20 set the mode. Neither bit checks FirstRadio, 0x40 checks Radio07
            // and 0x20 checks Radio08. For example, 0x20 gives false, false, true.
            FirstRadio.IsChecked = new bool?((k.BitControl & 0x60) == 0);
            Radio07.IsChecked = new bool?((k.BitControl & 0x40) == 0x40);
            Radio08.IsChecked = new bool?((k.BitControl & 0x20) == 0x20);
        }

        /// <summary>
        /// Uses the same address matching as the other counters, then shows Panel162. The tariff
        /// selection uses Tarif directly as the ComboBox55 index.
        /// </summary>
        private void ShowTariffCounter(PARAM.CITACTARIFDATA k)
        {
            CurrentObject = k;
            PreparePanels();
            NameTextBox.Text = k.Nazev;
            DesignationTextBox.Text = k.Oznaceni;
            DetailsGroup.Header = (k.Nazev + "[") + k.Oznaceni;
            DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
            ChannelComboBox.Tag = ((PARAM.OBJEKTDATA) k).Typ;
            FillAddressCombo(0, k, ChannelComboBox);
            for (int i = 0; i < ChannelComboBox.Items.Count; i++)
            {
                if ((((uint) ((int) ((PARAM.OBJEKTDATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ)) == (k.AdresaDatCitace & 0xff)) && (((PARAM.OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xff)))
                {
                    ChannelComboBox.SelectedIndex = i;
                    break;
                }
            }
            UpdateChannelSelection(ChannelComboBox);
            UnitsTextBox.Text = k.Jednotky;
            Panel162.Visibility = Visibility.Visible;
            ComboBox55.SelectedIndex = (int) k.Tarif;
        }
    }
}
