/*
 * Loads three kinds of tree objects into the shared detail panel: analog data, impulse outputs and
 * setpoints. Each loader first sets CurrentObject and calls ResetEditor. It then fills the name,
 * designation and channel combo boxes from the object's own fields and from the device properties
 * of its parent node. PopulateLinkOptions builds the ComboBox43 list of linkable channels and
 * preselects the one reached through CurrentObject's equation, so it must run after CurrentObject
 * is set. LoadSetpoint builds that combo itself, adds free custom inputs, and selects a link or
 * locks editing depending on how many equations reference the setpoint. The loaders share
 * CurrentObject, currentEquation, currentBinaryInput and plainInputNumbers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// </summary>
        /// <param name="data"> </param>
        private void LoadAnalogInput(ANALOGDATA data)
        {
            // number holds the one-based channel number shown in combo text, and resultType holds
            // the unit group later handed to FillResultUnits.
            int number;
            byte resultType;
            int i;
            int j;

            ComboBoxItem inputItem,
                         outputItem;

            // A null data does nothing, so the panel and CurrentObject keep whatever the previous
            // load left.
            bool hasData = data != null;
            if (hasData)
            {
                controller.SyncTree(Tree);

                // CurrentObject must be set before PopulateLinkOptions runs further down, because
                // that method switches on CurrentObject.Typ and looks up its equation.
                CurrentObject = data;

                ResetEditor();

                // The header is the name, a fixed separator string from StringTable, then the
                // designation; the other loaders build their headers the same way.
                DetailsGroup.Header = data.Nazev + StringTable.Get(228642830) + data.Oznaceni;
                NameTextBox.Text = data.Nazev;
                DesignationTextBox.Text = data.Oznaceni;
                // Desetiny is used directly as the item index, so the combo's item order must
                // match the stored value; a stored 2 selects the third item.
                DecimalsComboBox.SelectedIndex = data.Desetiny;

                // ComboBox04 is cleared so entries from a previously loaded object do not remain.
                // Items are added only in the VIRTUAL or ANALOGINPUT branches, so for any other
                // type it stays empty.
                ComboBox04.Items.Clear();

                //vstup
                bool isVirtual = data.Typ == TYP.VIRTUAL;
                if (isVirtual)
                {
                    HiddenPanel.Visibility = Visibility.Visible;
                    ChannelWrapPanel.Visibility = Visibility.Visible;

                    // The bound comes from the device properties of the parent node's type; if
                    // they report 8 analog inputs, items for indices 0 to 7 are added.
                    for (i = 0; i < PARAM.DejVlastnostiZarizeni(data.OwnerTreeNodeStructure.Parent.Tag.Typ).PocetAnalVstup; ++i)
                    {
                        inputItem = new ComboBoxItem();
                        // The flag and IntegerPanel visibility are set inside the loop, so with a
                        // count of zero they keep their earlier state, and otherwise the last
                        // iteration decides them.
                        bool plainNumbers = controller.HasPlainInputNumbers((ZARIZENIDATA)data.OwnerTreeNodeStructure.Parent.Tag);
                        if (plainNumbers)
                        {
                            // Plain numbering shows only 1, 2, 3. The other branch shows the
                            // element type 3 channel prefix followed by the number, so i = 2 gives
                            // the prefix plus "3".
                            inputItem.Content = (i + 1);
                            IntegerPanel.Visibility = Visibility.Hidden;
                            plainInputNumbers = true;
                        }
                        else
                        {
                            number = i + 1;
                            inputItem.Content = GetChannelInfo(GetElementType(3), data.OwnerTreeNodeStructure).Prefix + number.ToString();
                            IntegerPanel.Visibility = Visibility.Visible;
                            plainInputNumbers = false;
                        }
                        // Tag keeps the zero-based index while the text is one-based. The later
                        // SelectedIndex = data.Vstup relies on item position equalling the stored
                        // zero-based channel.
                        inputItem.Tag = i;
                        ComboBox04.Items.Add(inputItem);
                    }
                }
                bool isAnalogInput = data.Typ == TYP.ANALOGINPUT;
                if (isAnalogInput)
                {
                    // For an analog input the list holds the parent's analog outputs, counted by
                    // PocetAnalVystup and labelled with the element type 6 prefix. The cast throws
                    // InvalidCastException if the parent tag is not a ZARIZENIDATA.
                    for (j = 0; j < PARAM.DejVlastnostiZarizeni(((ZARIZENIDATA)data.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetAnalVystup; ++j)
                    {
                        outputItem = new ComboBoxItem();
                        number = j + 1;
                        outputItem.Content = GetChannelInfo(GetElementType(6), data.OwnerTreeNodeStructure).Prefix + number.ToString();
                        IntegerPanel.Visibility = Visibility.Visible;

                        outputItem.Tag = j;
                        ComboBox04.Items.Add(outputItem);
                    }
                    // Only analog inputs get link options and value info here; VIRTUAL objects
                    // skip both.
                    PopulateLinkOptions();
                    ShowValueInfo(data);
                }
                ComboBox04.SelectedIndex = data.Vstup;

                // Both measuring-range limits go through the same format string.
                TextBox38.Text = string.Format(StringTable.Get(228634636), data.MinMericiRozsah);
                TextBox39.Text = string.Format(StringTable.Get(228634636), data.MaxMericiRozsah);


                ComboBox13.Items.Clear();
                // A value of 0 means no group has been chosen yet: a METER parent forces 2, a
                // UCPDEVICE parent forces 32, and otherwise the group is derived from TypJednotky
                // below.
                resultType = 0;
                bool isMeter = data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.METER;
                if (isMeter)
                {
                    resultType = 2;

                    // The parent tag is cast to DISPLAYDATA, and its Adresa is used as the index
                    // into ComboBox14.
                    ComboBox14.SelectedIndex = ((DISPLAYDATA) data.OwnerTreeNodeStructure.Parent.Tag).Adresa;

                    Panel59.IsEnabled = true;
                    Panel63.Visibility = Visibility.Visible;
                    // Bit 7 (value 128) of TypKanalu chooses the input counter text over the
                    // output counter text. For example, TypKanalu 144 has bit 7 set and shows the
                    // input text.
                    TextBox43.Text = (data.TypKanalu & 128) > 0 ? MessageTexts.InputCounterText() : MessageTexts.OutputCounterText();
                }
                bool isUcpDevice = data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.UCPDEVICE;
                if (isUcpDevice)
                {
                    resultType = 32;
                    ComboBox14.SelectedIndex = ((DISPLAYDATA) data.OwnerTreeNodeStructure.Parent.Tag).Adresa;

                    Panel59.IsEnabled = true;
                }
                // This assignment overrides the branch settings above. Panel59 ends up enabled
                // only for METER or UCPDEVICE parents and is disabled for every other parent, even
                // if a previous object left it enabled.
                Panel59.IsEnabled = isMeter || isUcpDevice;

                TextBox40.Text = data.Digit.ToString();
                TextBox41.Text = data.Offset.ToString();
                bool noResultType = resultType == 0;
                if (noResultType)
                {
                    // Integer division and multiplication by 16 clear the low four bits.
                    // TypJednotky 71 gives 71 / 16 = 4, then 4 * 16 = 64. Results of 0 or 16 fall
                    // below 32 and are mapped to group 2, the same group a METER gets.
                    resultType = (byte) ((byte)data.TypJednotky / 16 * 16);
                    bool belowLimit = resultType < 32;
                    if (belowLimit)
                    {
                        resultType = 2;
                    }
                }
                // These three parent types use grouped result units; every other parent falls back
                // to FillUnits with the raw unit value.
                bool usesResultUnits =
                    data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.PRECO22MODEM ||
                    data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.UCPDEVICE ||
                    data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.METER;
                bool hasUnit;
                if (usesResultUnits)
                {
                    // A TypJednotky of 255 skips FillResultUnits, and ComboBox13 stays empty
                    // because it was cleared earlier.
                    hasUnit = !((byte)data.TypJednotky == 255);
                    if (hasUnit)
                    {
                        FillResultUnits(ComboBox13, resultType, data.TypJednotky);
                    }
                }
                else
                {
                    FillUnits(ComboBox13, data.TypJednotky);
                }

                // The counter layout is applied after unit setup and hides IntegerPanel even if an
                // earlier branch showed it. CheckBox03 mirrors bit 4 (value 16) of TypKanalu.
                bool isCounter = IsCounterChannel();
                if (isCounter)
                {
                    IntegerPanel.Visibility = Visibility.Hidden;
                    Panel118.Visibility = Visibility.Hidden;
                    Panel64.Visibility = Visibility.Visible;
                    CheckBox03.IsChecked = (data.TypKanalu & 16) == 16;
                }

                // data.Parent is cast to TLAKELGASDATA only for UCPDEVICE or METER parents; for
                // any other parent the two serial-number panels are hidden instead.
                bool hasSerialNumber = data.Parent.Typ == TYP.UCPDEVICE || data.Parent.Typ == TYP.METER;
                if (hasSerialNumber)
                {
                    NoteBox.Text = string.Format(StringTable.Get(228635144), ((TLAKELGASDATA)data.Parent).VyrobniCislo);
                }
                else
                {
                    Panel181.Visibility = Visibility.Hidden;
                    Panel182.Visibility = Visibility.Hidden;
                }

                // Link details are shown only when the loaded object is also the object currently
                // selected in the tree.
                bool isSelected = controller.GetSelectedObject(Tree) == data;
                if (isSelected)
                {
                    ShowLinkDetails(data);
                }
            }
        }

        /// <summary>
        /// Fills ChannelList for analog or binary inputs only; for any other CurrentObject type,
        /// ChannelList keeps its previous contents. It mirrors that list into ComboBox43 behind a
        /// leading none item whose Tag is null. It then stores the equation found for CurrentObject
        /// in currentEquation and preselects the item matching that equation's variable.
        /// </summary>
        private void PopulateLinkOptions()
        {
            int i, j;
            ComboBoxItem noneItem,
                         item;
            ROVNICEDATA equation;
            VELICINADATA variable;
            TYP type;

            type = CurrentObject.Typ;
            switch (type)
            {
                case TYP.ANALOGINPUT:
                    PopulateByTypeFilter(ChannelList, TYP.ANALOGINPUT);
                    break;
                case TYP.BINARYINPUT:
                    PopulateByTypeFilter(ChannelList, TYP.BINARYINPUT);
                    break;
            }
            Label60.Content = MessageTexts.LinkedInputLabel;
            ComboBox43.Items.Clear();
            noneItem = new ComboBoxItem();
            noneItem.Content = MessageTexts.NoneText();
            noneItem.Tag = null;
            ComboBox43.Items.Add(noneItem);
            for (j = 0;
                 j < ChannelList.Items.Count; ++j)
            {
                item = new ComboBoxItem();
                // Item text is the name, the separator, then the mark; LoadSetpoint uses the
                // reverse order.
                item.Content = ((TreeListItem) (ChannelList.Items[j])).Name + StringTable.Get(228642830) +
                               ((TreeListItem) (ChannelList.Items[j])).Mark;
                item.Tag = ((TreeListItem) (ChannelList.Items[j])).Tag;
                ComboBox43.Items.Add(item);
            }

            // When no equation is found, currentEquation keeps its previous value and ComboBox43
            // is left without a selection.
            equation = FindEquation(CurrentObject);
            if (equation != null)
            {
                currentEquation = equation;
                variable = FindMatchingVariable(equation.OwnerTreeNodeStructure);
                if (variable != null)
                {
                    for (i = 0;
                         i < ComboBox43.Items.Count; ++i)
                    {
                        // A match needs both the same Typ and the same Cislo. The null check skips
                        // the none item, and the casts assume every other tag is an
                        // OBJEKTCISLODATA.
                        if (((ComboBoxItem) (ComboBox43.Items[i])).Tag != null &&
                            variable.Typ == ((OBJEKTDATA) ((ComboBoxItem) (ComboBox43.Items[i])).Tag).Typ &&
                            variable.Cislo == ((OBJEKTCISLODATA) ((ComboBoxItem) (ComboBox43.Items[i])).Tag).Cislo)
                        {
                            // The handler is detached around the assignment so the programmatic
                            // selection does not raise OnRecordSelectionChanged; it is reattached
                            // immediately afterwards.
                            ComboBox43.SelectionChanged -= OnRecordSelectionChanged;
                            ComboBox43.SelectedIndex = i;
                            ComboBox43.SelectionChanged += OnRecordSelectionChanged;

                            if (CurrentObject.Typ == TYP.ANALOGINPUT)
                            {
                                Panel119.Visibility = Visibility.Visible;
                                Panel120.Visibility = Visibility.Visible;
                                // For analog inputs the low and high range of currentEquation are
                                // shown in the two text boxes.
                                TextBox74.Text = GetRange(currentEquation).Low.ToString();
                                TextBox75.Text = GetRange(currentEquation).High.ToString();
                            }
                            // The search stops at the first item matching both Typ and Cislo.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads an impulse output into the editor: the channel combo from the parent's impulse
        /// output count, units, active level, pulse or continuous mode with its times, then link
        /// options and value info. A null output does nothing.
        /// </summary>
        private void LoadImpulseOutput(IMPVYSTUPDATA output)
        {
            int number;
            int i, j;
            ComboBoxItem item;
            if (output != null)
            {
                CurrentObject = output;

                ResetEditor();
                DetailsGroup.Header = output.Nazev + StringTable.Get(228642830) + output.Oznaceni;
                NameTextBox.Text = output.Nazev;
                DesignationTextBox.Text = output.Oznaceni;

                ComboBox04.Items.Clear();

                //vstup
                for (i = 0; i < PARAM.DejVlastnostiZarizeni(((ZARIZENIDATA)output.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetImpVystup; ++i)
                {
                    item = new ComboBoxItem();
                    number = i + 1;
                    // Items are labelled with the element type 4 prefix plus a one-based number,
                    // and Tag keeps the zero-based index.
                    item.Content = GetChannelInfo(GetElementType(4), output.OwnerTreeNodeStructure).Prefix + number.ToString();
                    item.Tag = i;
                    ComboBox04.Items.Add(item);
                }

                // Vstup selects the item at the same zero-based position.
                ComboBox04.SelectedIndex = output.Vstup;
                UnitsTextBox.Text = output.Jednotky;

                // The search looks for the BitControlComboBox item whose Tag, unboxed as int,
                // equals bitControlAktivniUroven converted to int. Each tag must be a boxed int,
                // or the cast throws.
                for (j = 0; j < BitControlComboBox.Items.Count; ++j)
                {
                    if ((int) ((ComboBoxItem) (BitControlComboBox.Items[j])).Tag == System.Convert.ToInt32(output.bitControlAktivniUroven))
                    {
                        BitControlComboBox.SelectedIndex = j;
                        break;
                    }
                    BitControlComboBox.SelectedIndex = -1;
                }

                // Bit 0 of BitControl0 selects pulse mode. In pulse mode the stored CasSepnuti is
                // halved for display, so a stored 10 shows 5; continuous mode shows the raw value.
                if ((output.BitControl0 & 1) > 0)
                {
                    Label55.Content = MessageTexts.PulseModeText();
                    CheckBox07.IsChecked = true;
                    TextBox58.Text = (System.Convert.ToInt32(output.CasSepnuti)/2).ToString();
                }
                else
                {
                    Label55.Content = MessageTexts.ContinuousModeText;
                    CheckBox07.IsChecked = false;
                    TextBox58.Text = output.CasSepnuti.ToString();
                }

                // A CasRozepnuti of 0 is shown as a checked CheckBox08 with its panel hidden and
                // the text empty; any other value is shown as is.
                if (output.CasRozepnuti == 0)
                {
                    CheckBox08.IsChecked = true;
                    Panel91.Visibility = Visibility.Hidden;
                    TextBox59.Text = string.Empty;
                }
                else
                {
                    CheckBox08.IsChecked = false;
                    Panel91.Visibility = Visibility.Visible;
                    TextBox59.Text = output.CasRozepnuti.ToString();
                }

                // PopulateLinkOptions reads CurrentObject, set above, to choose the channel list
                // and the equation.
                PopulateLinkOptions();
                ShowValueInfo(output);
            }
        }

        /// <summary>
        /// Loads a setpoint. It fills the address combos by criterion, the value, flag bits and
        /// duration, then builds ComboBox43 from status channels and free custom inputs. It selects
        /// the linked value or disables editing depending on how many equations reference the
        /// setpoint. A null setpoint does nothing.
        /// </summary>
        private void LoadSetpoint(SETPOINTDATA setpoint)
        {
            float value;
            int i, j;
            int k,
                index;
            TYP customType;

            List<ROVNICEDATA> equations;
            ComboBoxItem item,
                         noneItem,
                         customItem;

            VELICINADATA linked;
            TreeListItem entry;

            if ((setpoint) != null)
            {
                CurrentObject = setpoint;

                ResetEditor();
                DetailsGroup.Header = setpoint.Nazev + StringTable.Get(228642830) + setpoint.Oznaceni;
                NameTextBox.Text = setpoint.Nazev;
                DesignationTextBox.Text = setpoint.Oznaceni;
                // A Kriterium of 0 fills only ComboBox40 in mode 0 and shows Panel115; any other
                // value fills both combos in mode 1 and shows Panel114.
                if (setpoint.Kriterium == 0)
                {
                    CheckBox13.IsChecked = false;
                    FillAddressCombo(0, setpoint, ComboBox40);
                    Panel114.Visibility = Visibility.Hidden;
                    Panel115.Visibility = Visibility.Visible;
                }
                else
                {
                    CheckBox13.IsChecked = true;
                    FillAddressCombo(1, setpoint, ComboBox40);
                    FillAddressCombo(1, setpoint, ComboBox41);

                    Panel114.Visibility = Visibility.Visible;
                    Panel115.Visibility = Visibility.Hidden;
                }

                //hodnota
                value = setpoint.Hodnota;
                TextBox72.Text = value.ToString();
                // (byte)(80 - 16) is 64, so bit 6 of BitControl chooses AddressCombo index 1 over
                // index 0.
                if ((setpoint.BitControl & ((byte) (80 - 16))) > 0)
                {
                    AddressCombo.SelectedIndex = 1;
                }
                else
                {
                    AddressCombo.SelectedIndex = 0;
                }
                TextBox73.Text = setpoint.CasTrvani.ToString();
                Panel112.ToolTip = controller.FormatToolTip(MessageTexts.SetpointHintText() + StringTable.Get(228643466) + MessageTexts.SetpointHintSuffix + StringTable.Get(228634953));
                // (byte)(24 - 16) is 8, so bit 3 of BitControl sets CheckBox14.
                if ((setpoint.BitControl & ((byte) (24 - 16))) > 0)
                {
                    CheckBox14.IsChecked = true;
                }
                else
                {
                    CheckBox14.IsChecked = false;
                }

                // ChannelList is refilled with statuses before being mirrored into ComboBox43
                // behind the none item.
                FillStatuses(ChannelList);
                Label60.Content = MessageTexts.SetpointSourceLabel;
                ComboBox43.Items.Clear();
                noneItem = new ComboBoxItem();
                noneItem.Content = MessageTexts.NoneText();
                noneItem.Tag = null;
                ComboBox43.Items.Add(noneItem);

                for (j = 0; j < ChannelList.Items.Count; j = j + 1)
                {
                    item = new ComboBoxItem();

                    // Here the mark comes before the name, the reverse of the order used in
                    // PopulateLinkOptions.
                    item.Content = ((TreeListItem) (ChannelList.Items[j])).Mark + StringTable.Get(228642830) +
                                   ((TreeListItem) (ChannelList.Items[j])).Name;
                    item.Tag = ((TreeListItem) (ChannelList.Items[j])).Tag;
                    // Channels that already have an equation stay in the list but are disabled, so
                    // they cannot be picked while item positions still follow ChannelList.
                    if (FindEquation(((TreeListItem) (ChannelList.Items[j])).Tag) == null)
                    {
                        item.IsEnabled = true;
                    }
                    else
                    {
                        item.IsEnabled = false;
                    }

                    ComboBox43.Items.Add(item);
                }

                // Custom inputs use element type 5 and are probed on every top-level node except
                // CALENDAR and INDEXYEAR nodes.
                customType = GetElementType(5);
                for (i = 0; i < Tree.Nodes[0].Nodes.Count; ++i)
                {
                    if (
                        Tree.Nodes[0].Nodes[i].Tag.Typ != TYP.CALENDAR &&
                        Tree.Nodes[0].Nodes[i].Tag.Typ != TYP.INDEXYEAR
                        )
                    {
                        // A node qualifies only if it has channels of this type and JeVolnyVstup
                        // with index -1 does not return -1; each index is then probed on its own.
                        if (GetChannelInfo(customType, Tree.Nodes[0].Nodes[i]).HasChannels && PARAM.JeVolnyVstup(Tree.Nodes[0].Nodes[i], customType, -1, Tree.VlastnostiParametru) != -1)
                        {
                            for (index = 0;
                                 index <
                                 GetChannelInfo(customType,
                                     Tree.Nodes[0].Nodes[i]).ChannelCount; ++index)
                            {
                                if (
                                    PARAM.JeVolnyVstup(
                                        Tree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure, customType,
                                        index, Tree.VlastnostiParametru) != -1)
                                {
                                    ChannelInfo info =
                                        GetChannelInfo(customType,
                                            Tree.Nodes[0].Nodes[i]);

                                    entry = new TreeListItem();
                                    entry.Name = Tree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text;
                                    entry.Mark = StringTable.Get(228642830);
                                    entry.DisplayText = info.Prefix + (index + 1).ToString();

                                    entry.Tag = Tree.Nodes[0].Nodes[i].Tag;
                                    customItem = new ComboBoxItem();
                                    customItem.Content = StringTable.Get(228634883) +
                                                         MessageTexts.CustomInputPrefix + StringTable.Get(228642830) +
                                                         MessageTexts.CustomInputSuffix;
                                    // Each free index adds one item tagged with the node's tag
                                    // object.
                                    customItem.Tag = entry.Tag;

                                    ComboBox43.Items.Add(customItem);
                                }
                            }
                        }
                    }
                }

                // With zero equations nothing is preselected and editing stays enabled.
                equations = CollectEquations(setpoint.OwnerTreeNodeStructure);
                if (equations.Count == 1)
                {
                    // With exactly one equation, the outcome depends on the connection mode and
                    // the linked value's type.
                    currentEquation = equations[0];
                    if (currentEquation != null)
                    {
                        linked = FindValue(currentEquation);
                        if (linked == null)
                        {
                            // No matching value in the tree, so nothing is preselected.
                        }
                        else if (controller.Mode == Devices.ConnectionMode.JERUSALEM)
                        {
                            // In JERUSALEM mode the matching item also shows binary info and sets
                            // currentBinaryInput. Its tag is cast to both VELICINABINDATA and
                            // BINARDATA, so a matching tag must be both.
                            for (k = 0;
                                 k < ComboBox43.Items.Count; k = k + 1)
                            {
                                if (((ComboBoxItem) (ComboBox43.Items[k])).Tag != null &&
                                    ((OBJEKTDATA) (((ComboBoxItem) (ComboBox43.Items[k])).Tag)).Typ == linked.Typ &&
                                    ((OBJEKTCISLODATA) (((ComboBoxItem) (ComboBox43.Items[k])).Tag)).Cislo == linked.Cislo)
                                {
                                    ComboBox43.SelectedIndex = k;
                                    Panel85.Visibility = Visibility.Visible;
                                    Panel86.Visibility = Visibility.Visible;
                                    ShowBinaryInfo((VELICINABINDATA) (((ComboBoxItem) (ComboBox43.Items[k])).Tag));
                                    currentBinaryInput = (BINARDATA) (((ComboBoxItem) (ComboBox43.Items[k])).Tag);
                                    break;
                                }
                            }
                        }
                        else if (linked.Typ == TYP.CUSTOMMEASUREDVALUE)
                        {
                            // Custom measured values are only preselected, with no extra panels
                            // shown.
                            for (k = 0; k < ComboBox43.Items.Count; k = k + 1)
                            {
                                if (((ComboBoxItem) (ComboBox43.Items[k])).Tag != null &&
                                    ((OBJEKTDATA) (((ComboBoxItem) (ComboBox43.Items[k])).Tag)).Typ == linked.Typ &&
                                    ((OBJEKTCISLODATA) (((ComboBoxItem) (ComboBox43.Items[k])).Tag)).Cislo == linked.Cislo)
                                {
                                    ComboBox43.SelectedIndex = k;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Any other linked type disables the whole detail scroll area and
                            // shows the not-editable label.
                            DetailScroll.IsEnabled = false;
                            Label05.Visibility = Visibility.Visible;
                            Label05.Content = MessageTexts.LinkNotEditableText();
                        }
                    }
                }
                else if (equations.Count > 1)
                {
                    // With several equations, modes other than JERUSALEM get the same lock-out. In
                    // JERUSALEM mode a message is shown instead, and editing stays enabled.
                    if (controller.Mode != Devices.ConnectionMode.JERUSALEM)
                    {
                        DetailScroll.IsEnabled = false;
                        Label05.Visibility = Visibility.Visible;
                        Label05.Content = MessageTexts.LinkNotEditableText();
                    }
                    else
                    {
                        controller.ShowMessage(DetailsGroup.Header + StringTable.Get(228642830) +
                               MessageTexts.MultipleLinksText() +
                               StringTable.Get(228642830) +
                               MessageTexts.SetpointSourceLabel.ToLower() + StringTable.Get(228643394));
                    }
                }
                // These two steps run for every non-null setpoint whichever branch was taken;
                // selecting the setpoint's tree node comes last.
                UpdateResultText();
                Tree.SelectedNode = setpoint.OwnerTreeNodeStructure;
            }
        }
    }
}
