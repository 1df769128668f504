/*
 * Fills the parameter editor's controls from a selected tree item. Analog inputs and outputs,
 * impulse outputs and setpoints each have a Show method that stores the item in CurrentData, calls
 * UpdateControlStates2, then copies the item's fields into the window's boxes, combos and panels.
 * The output and setpoint views also rebuild the source combo SettingsCombo42: its first entry is
 * a not-connected item with a null Tag, and every later entry carries a tree object in its Tag. An
 * equation node links a source and a target through AdresaDatVeliciny, whose low byte holds a type
 * and whose next byte holds a number. FindEquationNode and FindValueNode decode that address to
 * walk the device tree in each direction, and a linked equation found on the way is kept in
 * currentRecord.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using Common;

using System.Windows.Media.Animation;


namespace DeviceConfig
{
    /// <summary>
    /// Interaction logic for SelectedVariable.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Shows one analog data item, either an input or an output, and does nothing when dhf is
        /// null. The device is read from the Tag of the item's parent tree node, so that Tag must
        /// cast to ZARIZENIDATA.
        /// </summary>
        void ShowAnalogData(ANALOGDATA dhf)
        {

            if (dhf != null)
            {

                // CurrentData must be set before UpdateControlStates2 and PopulateSourceOptions
                // run, because PopulateSourceOptions picks its source list from the type of
                // CurrentData.
                CurrentData = dhf;
                UpdateControlStates2();

                DetailsGroup.Header = DejNazev(dhf) + " " + DejCelouZnackuPromennych(dhf, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.Hodnotu, dhf.OwnerTreeNodeStructure, false);
                NameBox.Text = DejNazev(dhf);
                AliasText.Text = DejCelouZnackuPromennych(dhf, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.Hodnotu, dhf.OwnerTreeNodeStructure, false);
                DecimalCombo.SelectedIndex = (int)dhf.Desetiny;

                // One entry is built for each channel the device type offers, and each entry's Tag
                // is its zero-based channel index. The saved Vstup can then be used directly as
                // SelectedIndex further down.
                FlowInputCombo.Items.Clear();

                if (dhf.Typ == TYP.ANALOGOVYVSTUP)
                {
                    for (int i = 0; i < DejVlastnostiZarizeni(((ZARIZENIDATA)dhf.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetAnalVstup; i++)
                    {
                        ComboBoxItem cbi = new ComboBoxItem();

                        if (IsCompactDevice((ZARIZENIDATA)dhf.OwnerTreeNodeStructure.Parent.Tag))
                        {
                            cbi.Content = (i + 1);
                            // This is set inside the loop, so ConfigPanel is only collapsed when
                            // the compact device reports at least one analog input.
                            ConfigPanel.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        else
                        {
                            cbi.Content = CreateChannelRow(GetChannelType(3), dhf.OwnerTreeNodeStructure).Prefix + " " + (i + 1);
                        }

                        cbi.Tag = i;
                        FlowInputCombo.Items.Add(cbi);
                    }

                    if (owner.ShowAdvanced)
                    {
                        ButtonsPanel.Visibility = System.Windows.Visibility.Visible;
                        AnalogExtraPanel.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                if (dhf.Typ == TYP.ANALOGOVYVYSTUP)
                {
                    for (int i = 0; i < DejVlastnostiZarizeni(((ZARIZENIDATA)dhf.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetAnalVystup; i++)
                    {
                        ComboBoxItem cbi = new ComboBoxItem();
                        cbi.Content = CreateChannelRow(GetChannelType(6), dhf.OwnerTreeNodeStructure).Prefix + " " + (i + 1);
                        // ConfigPanel is likewise made visible only when at least one output entry
                        // is added.
                        ConfigPanel.Visibility = System.Windows.Visibility.Visible;
                        cbi.Tag = i;
                        FlowInputCombo.Items.Add(cbi);
                    }

                    PopulateSourceOptions(TYP.ANALOGOVYVYSTUP);
                }

                // This relies on the entries being added in channel order, so that index n is
                // channel n+1 in the text shown.
                FlowInputCombo.SelectedIndex = (int)dhf.Vstup;

                MinRangeBox.Text = string.Format("{0}", dhf.MinMericiRozsah);
                MaxRangeBox.Text = string.Format("{0}", dhf.MaxMericiRozsah);

                ScaleSelector.Items.Clear();

                // tOffset is the starting value passed to FillAddressOptions. Display devices use
                // fixed starts of 2 and 32, and every other device derives it from the unit type.
                byte tOffset = 0;

                if (((ZARIZENIDATA)dhf.OwnerTreeNodeStructure.Parent.Tag).Typ == TYP.DISPLEJ)
                {
                    tOffset = 2;
                    // For both display types the parent Tag must also cast to DISPLAYDATA, because
                    // its Adresa selects the address entry.
                    AddressSelector.SelectedIndex = (int)((DISPLAYDATA)dhf.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                }

                if (((ZARIZENIDATA)dhf.OwnerTreeNodeStructure.Parent.Tag).Typ == TYP.DISPLEJ2)
                {
                    tOffset = 32;
                    AddressSelector.SelectedIndex = (int)((DISPLAYDATA)dhf.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                }

                if (tOffset == 0)
                {
                    // Rounds the unit type down to a multiple of 16. For example, 163 gives 160,
                    // which disables SettingsPanel45, 50 gives 48, and 20 gives 16.
                    tOffset = (byte)(((byte)dhf.TypJednotky / 16) * 16);

                    if (tOffset == 160)
                    {
                        // SettingsPanel45 is only switched here, inside the non-display branch, so
                        // display devices leave its enabled state as it was.
                        SettingsPanel45.IsEnabled = false;
                    }
                    else
                    {
                        SettingsPanel45.IsEnabled = true;
                    }

                    // Any block below 32 is raised to 2. For example, unit type 5 gives block 0
                    // and unit type 20 gives block 16, and both end up starting at 2, the same
                    // start a DISPLEJ device uses.
                    if (tOffset < 32)
                    {
                        tOffset = 2;
                    }

                }


                FillAddressOptions(ScaleSelector, tOffset, dhf.TypJednotky);
            }
        }


        /// <summary>
        /// Builds the source choices for an analog or impulse output and preselects the source that
        /// an existing equation already links to it. The list of nodes comes from the type of
        /// CurrentData, so callers must set CurrentData first.
        /// </summary>
        void PopulateSourceOptions(Telves.Comms.Core.Enums.TYP k)
        {

            // For any other type HostList is not refilled, and the combo below is built from
            // whatever it already holds.
            switch (((OBJEKTDATA)CurrentData).Typ)
            {
                case TYP.ANALOGOVYVYSTUP:
                    {
                        PopulateNodesOfType(HostList, TYP.ANALOGOVYVYSTUP);
                    }
                    break;

                case TYP.IMPULZNIVYSTUP:
                    {
                        PopulateNodesOfType(HostList, TYP.IMPULZNIVYSTUP);
                    }
                    break;

            }

            SettingsLabel54.Content = UiLabels.OutputSourceLabel;

            SettingsCombo42.Items.Clear();

            // Index 0 always stays the not-connected entry, and its null Tag is why the matching
            // loops below test for null before casting.
            ComboBoxItem comboBoxItem = new ComboBoxItem();
            comboBoxItem.Content = UiLabels.NotConnected();
            comboBoxItem.Tag = null;
            SettingsCombo42.Items.Add(comboBoxItem);

            for (int i = 0; i < HostList.Items.Count; i++)
            {
                ComboBoxItem _cbi = new ComboBoxItem();
                // Output sources show the name before the mark. The setpoint view shows them the
                // other way round.
                _cbi.Content = ((ListEntry)HostList.Items[i]).Name + " " + ((ListEntry)HostList.Items[i]).Mark;
                _cbi.Tag = ((ListEntry)HostList.Items[i]).Tag;

                SettingsCombo42.Items.Add(_cbi);
            }

            // Searches for an equation whose address targets this output. When none is found,
            // currentRecord keeps its earlier value and nothing is selected here.
            ROVNICEDATA _hodnotaInput = FindEquationNode(CurrentData);

            if (_hodnotaInput != null)
            {
                currentRecord = _hodnotaInput;

                VELICINADATA tffrt = FindValueForEquation(_hodnotaInput.OwnerTreeNodeStructure);

                if (tffrt != null)
                {
                    for (int i = 0; i < SettingsCombo42.Items.Count; i++)
                    {
                        // A source matches when both its type and its number equal those of the
                        // value linked to the equation.
                        if (((ComboBoxItem)SettingsCombo42.Items[i]).Tag != null
                            && ((OBJEKTDATA)tffrt).Typ == ((OBJEKTDATA)((ComboBoxItem)SettingsCombo42.Items[i]).Tag).Typ
                            && ((OBJEKTCISLODATA)tffrt).Cislo == ((OBJEKTCISLODATA)((ComboBoxItem)SettingsCombo42.Items[i]).Tag).Cislo)
                        {
                            // The handler is detached so that choosing an entry in code does not
                            // run OnComboSelectionChanged as though the user had picked it, and it
                            // is reattached right after.
                            SettingsCombo42.SelectionChanged -= OnComboSelectionChanged;
                            SettingsCombo42.SelectedIndex = i;
                            SettingsCombo42.SelectionChanged += OnComboSelectionChanged;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows an impulse output, and does nothing when dhf is null. The channel list, the active
        /// level, the timing fields and the source combo are all filled from the item.
        /// </summary>
        void ShowImpulseOutput(IMPVYSTUPDATA dhf)
        {


            if (dhf != null)
            {

                CurrentData = dhf;
                UpdateControlStates2();

                DetailsGroup.Header = DejNazev(dhf) + " " + DejCelouZnackuPromennych(dhf, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.Hodnotu, dhf.OwnerTreeNodeStructure, false);
                NameBox.Text = DejNazev(dhf);
                AliasText.Text = DejCelouZnackuPromennych(dhf, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.Hodnotu, dhf.OwnerTreeNodeStructure, false);

                FlowInputCombo.Items.Clear();

                // The channel count comes from the device's PocetImpVystup, and each entry's Tag
                // is its zero-based index, which is why Vstup can be used as SelectedIndex.
                for (int i = 0; i < DejVlastnostiZarizeni(((ZARIZENIDATA)dhf.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetImpVystup; i++)
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = CreateChannelRow(GetChannelType(4), dhf.OwnerTreeNodeStructure).Prefix + " " + (i + 1);
                    cbi.Tag = i;
                    FlowInputCombo.Items.Add(cbi);
                }

                FlowInputCombo.SelectedIndex = (int)dhf.Vstup;

                UnitsBox.Text = ArrayStringJazykFromTo.getString(dhf.Jednotky, (int)owner.Language);

                // Looks for the entry whose integer Tag equals the stored active level. Each
                // earlier mismatch resets the selection to -1, so when no entry matches the combo
                // ends with nothing selected.
                for (int i = 0; i < ActiveLevelCombo.Items.Count; i++)
                {
                    if ((int)((ComboBoxItem)ActiveLevelCombo.Items[i]).Tag == Convert.ToInt32(dhf.bitControlAktivniUroven))
                    {
                        ActiveLevelCombo.SelectedIndex = i;
                        break;
                    }
                    else
                    {
                        ActiveLevelCombo.SelectedIndex = -1;
                    }
                }

                // Bit 0 of BitControl0 switches the time field to pulse-length mode, where the
                // stored CasSepnuti is shown halved with integer division. For example, 10 shows
                // as 5 and 7 shows as 3.
                if ((dhf.BitControl0 & 1) > 0)
                {
                    CutOutLabel.Content = UiLabels.PulseLengthLabel();
                    CutOutEnabledCheck.IsChecked = true;
                    CutOutTimeBox.Text = (Convert.ToInt32(dhf.CasSepnuti) / 2).ToString();
                }
                else
                {
                    CutOutLabel.Content = UiLabels.SwitchOnTimeLabel;
                    CutOutEnabledCheck.IsChecked = false;
                    CutOutTimeBox.Text = string.Format("{0}", dhf.CasSepnuti);
                }

                // A CasRozepnuti of zero means no release, so the release-time panel is hidden and
                // its box is cleared.
                if (dhf.CasRozepnuti == 0)
                {
                    NoReleaseCheck.IsChecked = true;
                    ReleaseTimePanel.Visibility = System.Windows.Visibility.Collapsed;
                    ReleaseTimeBox.Text = string.Empty;
                }
                else
                {
                    NoReleaseCheck.IsChecked = false;
                    ReleaseTimePanel.Visibility = System.Windows.Visibility.Visible;
                    ReleaseTimeBox.Text = dhf.CasRozepnuti.ToString();
                }




                // CurrentData is already this impulse output, so the switch inside fills HostList
                // with impulse outputs.
                PopulateSourceOptions(Telves.Comms.Core.Enums.TYP.IMPULZNIVYSTUP);
            }
        }

        /// <summary>
        /// Shows a setpoint, and does nothing when sm is null. It fills the criteria, the value,
        /// the mode and the duration, then builds a source combo from the HostList entries plus the
        /// free channels of the devices. Finally it preselects or locks the editor according to the
        /// equations that already target the setpoint.
        /// </summary>
        void ShowSetpoint(SETPOINTDATA sm)
        {

            if (sm != null)
            {
                CurrentData = sm;
                UpdateControlStates2();

                DetailsGroup.Header = DejNazev(sm) + " " + DejCelouZnackuPromennych(sm, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.Hodnotu, sm.OwnerTreeNodeStructure, false);
                NameBox.Text = DejNazev(sm);
                AliasText.Text = DejCelouZnackuPromennych(sm, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.Hodnotu, sm.OwnerTreeNodeStructure, false);



                // A Kriterium of zero fills only the first criterion selector. Any other value
                // fills both selectors and swaps which of the two panels is shown.
                if (sm.Kriterium == 0)
                {
                    CriterionCheck.IsChecked = false;
                    FillCombo(0, sm, FirstCriterionSelector);
                    SettingsPanel94.Visibility = System.Windows.Visibility.Collapsed;
                    DualCriterionPanel.Visibility = System.Windows.Visibility.Visible;

                }
                else
                {
                    CriterionCheck.IsChecked = true;
                    FillCombo(0, sm, FirstCriterionSelector);
                    FillCombo(1, sm, SecondCriterionSelector);

                    SettingsPanel94.Visibility = System.Windows.Visibility.Visible;
                    DualCriterionPanel.Visibility = System.Windows.Visibility.Collapsed;

                }


                SettingsText66.Text = sm.Hodnota.ToString();

                // Bit 0x40 of BitControl chooses between the two entries of SettingsCombo41.
                if ((sm.BitControl & 0x40) > 0)
                {
                    SettingsCombo41.SelectedIndex = 1;
                }
                else
                {
                    SettingsCombo41.SelectedIndex = 0;
                }

                DurationBox.Text = sm.CasTrvani.ToString();


                ListType51Items(HostList);

                SettingsLabel54.Content = UiLabels.SetpointSourceLabel;

                SettingsCombo42.Items.Clear();

                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = UiLabels.NotConnected();
                comboBoxItem.Tag = null;
                SettingsCombo42.Items.Add(comboBoxItem);

                for (int i = 0; i < HostList.Items.Count; i++)
                {
                    ComboBoxItem correct_cbi = new ComboBoxItem();
                    correct_cbi.Content = ((ListEntry)HostList.Items[i]).Mark + " " + ((ListEntry)HostList.Items[i]).Name;
                    correct_cbi.Tag = ((ListEntry)HostList.Items[i]).Tag;

                    // A host entry is greyed out when some equation already targets it, as found
                    // by FindEquationNode from the entry's type and number. This includes an entry
                    // that is already the target of an equation linked to this setpoint.
                    if (FindEquationNode(((ListEntry)HostList.Items[i]).Tag) == null)
                    {
                        correct_cbi.IsEnabled = true;
                    }
                    else
                    {
                        correct_cbi.IsEnabled = false;
                    }

                    SettingsCombo42.Items.Add(correct_cbi);
                }

                // Adds a combo entry for each free channel of channel type 5 on every top-level
                // device node. Nodes of type 29, which hold the equations, and nodes of type 28
                // are left out.
                TYP ty = GetChannelType(5);

                for (int qq = 0; qq < DeviceTree.Nodes[0].Nodes.Count; qq++)
                {
                    if (((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[qq].Tag).Typ != (TYP)29 && ((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[qq].Tag).Typ != (TYP)28)
                    {
                        // The whole device is skipped unless its channel row is available and a
                        // call with index -1 reports at least one free input. After that, each
                        // channel index is checked on its own.
                        if (CreateChannelRow(ty, DeviceTree.Nodes[0].Nodes[qq]).IsAvailable &&
                            JeVolnyVstup(DeviceTree.Nodes[0].Nodes[qq], ty, -1, DeviceTree.VlastnostiParametru) != -1)
                        {
                            for (int k = 0; k < CreateChannelRow(ty, DeviceTree.Nodes[0].Nodes[qq]).Count; k++)
                            {
                                if (JeVolnyVstup(((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[qq].Tag).OwnerTreeNodeStructure, ty, k, DeviceTree.VlastnostiParametru) == -1) continue;

                                ChannelRow row = CreateChannelRow(ty, DeviceTree.Nodes[0].Nodes[qq]);

                                ListEntry componentComboBox = new ListEntry();
                                componentComboBox.Name = ((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[qq].Tag).OwnerTreeNodeStructure.Text;
                                componentComboBox.Mark = " ";
                                componentComboBox.Detail = row.Prefix + " " + (k + 1);
                                componentComboBox.Tag = DeviceTree.Nodes[0].Nodes[qq].Tag;

                                ComboBoxItem channelItem = new ComboBoxItem();
                                channelItem.Content = Localizer.Get(857947242) + UiLabels.ChannelLabel + " " + UiLabels.ChannelSuffix;
                                // Every channel entry of a device carries the same device Tag, so
                                // the preselect loops below tell entries apart only by the Typ and
                                // Cislo of that Tag.
                                channelItem.Tag = componentComboBox.Tag;
                                SettingsCombo42.Items.Add(channelItem);
                            }
                        }

                    }
                }

                // Exactly one linked equation allows preselecting its source. Zero linked
                // equations leave the combo unselected, and more than one locks the editor outside
                // service mode.
                List<ROVNICEDATA> id = GetLinkedEquations(sm.OwnerTreeNodeStructure);
                if (id.Count == 1)
                {
                    currentRecord = id[0];

                    if (currentRecord != null)
                    {
                        VELICINADATA hodnota_rele = FindValueNode(currentRecord);

                        if (hodnota_rele == null)
                        {
                            // No matching value in the tree, so nothing is preselected.
                        }
                        else if (owner.ViewMode == ViewMode.Service)
                        {
                            for (int i = 0; i < SettingsCombo42.Items.Count; i++)
                            {
                                if (((ComboBoxItem)SettingsCombo42.Items[i]).Tag != null
                                    && ((OBJEKTDATA)((ComboBoxItem)SettingsCombo42.Items[i]).Tag).Typ == ((OBJEKTDATA)hodnota_rele).Typ
                                    && ((OBJEKTCISLODATA)((ComboBoxItem)SettingsCombo42.Items[i]).Tag).Cislo == ((OBJEKTCISLODATA)hodnota_rele).Cislo)
                                {
                                    SettingsCombo42.SelectionChanged -= OnComboSelectionChanged;
                                    SettingsCombo42.SelectedIndex = i;
                                    SettingsCombo42.SelectionChanged += OnComboSelectionChanged;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Outside service mode only a source of type 51 can be preselected.
                            // Any other source type disables the content and shows the
                            // not-editable message.
                            if (((OBJEKTDATA)hodnota_rele).Typ == (TYP)51)
                            {
                                for (int i = 0; i < SettingsCombo42.Items.Count; i++)
                                {
                                    if (((ComboBoxItem)SettingsCombo42.Items[i]).Tag != null
                                        && ((OBJEKTDATA)((ComboBoxItem)SettingsCombo42.Items[i]).Tag).Typ == ((OBJEKTDATA)hodnota_rele).Typ
                                        && ((OBJEKTCISLODATA)((ComboBoxItem)SettingsCombo42.Items[i]).Tag).Cislo == ((OBJEKTCISLODATA)hodnota_rele).Cislo)
                                    {
                                        SettingsCombo42.SelectionChanged -= OnComboSelectionChanged;
                                        SettingsCombo42.SelectedIndex = i;
                                        SettingsCombo42.SelectionChanged += OnComboSelectionChanged;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                ContentScroller.IsEnabled = false;
                                EmptyLabel.Visibility = System.Windows.Visibility.Visible;
                                EmptyLabel.Content = UiLabels.NotEditableMessage();
                            }
                        }
                    }
                }

                // Several linked equations cannot be shown in the single source combo, so the
                // editor is locked outside service mode. In service mode it stays editable with
                // nothing preselected.
                if (id.Count > 1 && owner.ViewMode != ViewMode.Service)
                {
                    ContentScroller.IsEnabled = false;
                    EmptyLabel.Visibility = System.Windows.Visibility.Visible;
                    EmptyLabel.Content = UiLabels.NotEditableMessage();
                }

                UpdateButtons();
                DeviceTree.SelectedNode = sm.OwnerTreeNodeStructure;
            }

        }

        /// <summary>
        /// Returns the first equation node, found under a top-level node of type 29 as a child of
        /// type 60, whose address points at item, or null when none does. item must cast to
        /// OBJEKTDATA and OBJEKTCISLODATA.
        /// </summary>
        private ROVNICEDATA FindEquationNode(object item)
        {
            for (int q = 0; q < DeviceTree.Nodes[0].Nodes.Count; q++)
            {
                if (((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[q].Tag).Typ == (TYP)29)
                {
                    for (int i = 0; i < DeviceTree.Nodes[0].Nodes[q].Nodes.Count; i++)
                    {
                        // The low byte of AdresaDatVeliciny is compared with item's type cut down
                        // to a byte, and bits 8 to 15 with its Cislo. For example, address 0x0305
                        // matches type 5 with number 3, and any bits above 16 are ignored.
                        if (((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[q].Nodes[i].Tag).Typ == (TYP)60
                            && (((ROVNICEDATA)DeviceTree.Nodes[0].Nodes[q].Nodes[i].Tag).AdresaDatVeliciny & 0xFFu) == (byte)((OBJEKTDATA)item).Typ
                            && ((((ROVNICEDATA)DeviceTree.Nodes[0].Nodes[q].Nodes[i].Tag).AdresaDatVeliciny >> 8) & 0xFFu) == ((OBJEKTCISLODATA)item).Cislo)
                        {
                            return (ROVNICEDATA)DeviceTree.Nodes[0].Nodes[q].Nodes[i].Tag;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Goes the other way from FindEquationNode: it decodes an equation's address and returns
        /// the first second-level tree node of that type and number, under any top-level node, or
        /// null.
        /// </summary>
        internal VELICINADATA FindValueNode(object equation)
        {
            // The same decoding as in FindEquationNode, so an address of 0x0A07 looks for type 7
            // with Cislo 10.
            TYP typ = (TYP)(int)(((ROVNICEDATA)equation).AdresaDatVeliciny & 0xFFu);
            uint cislo = (((ROVNICEDATA)equation).AdresaDatVeliciny >> 8) & 0xFFu;

            for (int q = 0; q < DeviceTree.Nodes[0].Nodes.Count; q++)
            {
                for (int i = 0; i < DeviceTree.Nodes[0].Nodes[q].Nodes.Count; i++)
                {
                    if (((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[q].Nodes[i].Tag).Typ == typ
                        && ((OBJEKTCISLODATA)DeviceTree.Nodes[0].Nodes[q].Nodes[i].Tag).Cislo == cislo)
                    {
                        // The match is cast to VELICINADATA, so a node that matches on type and
                        // number must hold a value object.
                        return (VELICINADATA)DeviceTree.Nodes[0].Nodes[q].Nodes[i].Tag;
                    }
                }
            }

            return null;
        }
    }
}
