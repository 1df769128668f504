/*
 * Fills the parameter editor's controls from three kinds of edited object: analog data, an impulse
 * output and a setpoint. Each Show method sets EditedObject, calls Vytvor_Reference, writes the
 * header, name and address, and then fills controls specific to that type. FillSourceList must run
 * after EditedObject is set, because it reads that object's Typ and searches for the equation
 * linked to it. Equations refer to a value through AdresaDatVeliciny, whose low byte holds the TYP
 * and whose next byte holds the Cislo. FindLinkedEquation follows that link from an object to its
 * equation, and FindLinkedValue follows it from an equation back to the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {

        /// <summary>
        /// Does nothing for a null argument. Otherwise it fills the port, range, unit and display
        /// controls from _Param, choosing which sections are shown from _Param.Typ and from the
        /// type of the parent tree node.
        /// </summary>
        private void ShowAnalogData(ANALOGDATA _Param)
        {
            if (_Param != null)
            {
                // EditedObject must be set before FillSourceList runs, because that method
                // switches on EditedObject's Typ.
                EditedObject = _Param;
                Vytvor_Reference();

                DetailsGroup.Header = _Param.DejNazev() + StringLookup.Lookup(-1721610267) + _Param.DejCelouZnackuPromennych(OwnerTreeNodeStructure: _Param.OwnerTreeNodeStructure);
                NameBox.Text = _Param.DejNazev();
                AddressBox.Text = _Param.DejCelouZnackuPromennych(OwnerTreeNodeStructure: _Param.OwnerTreeNodeStructure);
                ChannelCombo.SelectedIndex = _Param.Desetiny;

                //Doplni Zdroje
                ComboBox244.Items.Clear();
                if (_Param.Typ == TYP.AnalogVstup)
                {
                    StackPanel716.Visibility = System.Windows.Visibility.Visible;
                    ValueWrapPanel.Visibility = System.Windows.Visibility.Visible;
                    // The loop count comes from the device properties of the parent node's Tag,
                    // which is cast to ZARIZENIDATA. For a device with zero analog inputs the
                    // combo stays empty, and ImpulsePanel and isReadOnly keep whatever values they
                    // had before.
                    for (int i = 0; i < PARAM.DejVlastnostiZarizeni(((ZARIZENIDATA)(object)_Param.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetAnalVstup; i++)
                    {
                        ComboBoxItem itmx = new ComboBoxItem();
                        // The read-only check runs on every pass and gives the same result each
                        // time. Read-only devices get plain numbers such as 1, 2, 3 and a hidden
                        // ImpulsePanel, while other devices get the port prefix followed by the
                        // number.
                        if (InputValidator.IsReadOnlyDevice((ZARIZENIDATA)(object)_Param.OwnerTreeNodeStructure.Parent.Tag))
                        {
                            itmx.Content = i + 1;
                            ImpulsePanel.Visibility = System.Windows.Visibility.Collapsed;
                            isReadOnly = true;
                        }
                        else
                        {
                            itmx.Content = GetPortDescriptor(MapTabIndexToType(3), _Param.OwnerTreeNodeStructure).Prefix + (i + 1).ToString();
                            ImpulsePanel.Visibility = System.Windows.Visibility.Visible;
                            isReadOnly = false;
                        }
                        // The Tag holds the zero-based port index, so item i has content i + 1 and
                        // Tag i.
                        itmx.Tag = i;
                        ComboBox244.Items.Add(itmx);
                    }
                }

                // Only analog outputs get the source-quantity list built by FillSourceList. Analog
                // inputs do not.
                if (_Param.Typ == TYP.AnalogVystup)
                {
                    for (int i = 0; i < PARAM.DejVlastnostiZarizeni(((ZARIZENIDATA)(object)_Param.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetAnalVystup; i++)
                    {
                        ComboBoxItem itmx = new ComboBoxItem();
                        itmx.Content = GetPortDescriptor(MapTabIndexToType(6), _Param.OwnerTreeNodeStructure).Prefix + (i + 1).ToString();
                        ImpulsePanel.Visibility = System.Windows.Visibility.Visible;
                        itmx.Tag = i;
                        ComboBox244.Items.Add(itmx);
                    }
                    FillSourceList();
                }
                // The selection is by position, so Vstup must be the zero-based index into the
                // port items built above.
                ComboBox244.SelectedIndex = _Param.Vstup;

                // Both range boxes use the same format string from StringLookup.
                TextBox357.Text = string.Format(StringLookup.Lookup(-1721625202), _Param.MinMericiRozsah);
                TextBox358.Text = string.Format(StringLookup.Lookup(-1721625202), _Param.MaxMericiRozsah);

                ComboBox355.Items.Clear();
                // A value of 0 here means no display parent has set the unit group yet. In that
                // case the group is taken from the unit type further down.
                byte skupinaJednotek = 0;
                // Under a Display or DisplayGraficky parent, the unit group is fixed at 2 or 32
                // and ComboBox363 shows the parent's Adresa.
                if (_Param.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.Display)
                {
                    skupinaJednotek = 2;
                    ComboBox363.SelectedIndex = (int)((DISPLAYDATA)(object)_Param.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    StackPanel354.IsEnabled = true;
                }
                if (_Param.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.DisplayGraficky)
                {
                    skupinaJednotek = 32;
                    ComboBox363.SelectedIndex = (int)((DISPLAYDATA)(object)_Param.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    StackPanel354.IsEnabled = true;
                }
                if (skupinaJednotek == 0)
                {
                    // Rounds the unit type down to a multiple of 16. For example, TypJednotky 71
                    // gives 71 / 16 = 4 and 4 * 16 = 64. Values 0 to 15 give 0 and values 16 to 31
                    // give 16, and both of these later become 2.
                    skupinaJednotek = (byte)((byte)_Param.TypJednotky / 16 * 16);
                    // A group of 160 disables StackPanel354. Every other group enables it.
                    if (skupinaJednotek == 160)
                    {
                        StackPanel354.IsEnabled = false;
                    }
                    else
                    {
                        StackPanel354.IsEnabled = true;
                    }
                    if (skupinaJednotek < 32)
                    {
                        skupinaJednotek = 2;
                    }
                }

                // Digit is read through a cast to VELICINADIGITFLOATDATA, so the object must also
                // be of that type.
                TextBox360.Text = ((VELICINADIGITFLOATDATA)_Param).Digit.ToString();
                TextBox361.Text = _Param.Offset.ToString();
                FillUnitCombo(ComboBox355, skupinaJednotek, _Param.TypJednotky);

                // This runs last, so in basic view it overrides any visibility set for
                // ImpulsePanel earlier in the method.
                if (IsBasicView())
                {
                    ImpulsePanel.Visibility = System.Windows.Visibility.Collapsed;
                    StackPanel520.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Fills ComboBox522 with a not-selected entry followed by the rows of ListView728. It then
        /// preselects the quantity of the equation linked to EditedObject and shows that equation's
        /// range.
        /// </summary>
        private void FillSourceList()
        {
            // Only AnalogVystup and AnalogVystupRovnice rebuild ListView728. For any other Typ the
            // list keeps its current rows, and those rows become the combo items.
            switch (((OBJEKTDATA)EditedObject).Typ)
            {
                case TYP.AnalogVystup:
                    RebuildTypedItems(ListView728, TYP.AnalogVystup);
                    break;
                case TYP.AnalogVystupRovnice:
                    RebuildTypedItems(ListView728, TYP.AnalogVystupRovnice);
                    break;
            }

            Label521.Content = ResourceStrings.SourceQuantity;
            ComboBox522.Items.Clear();
            ComboBoxItem itmx = new ComboBoxItem();
            itmx.Content = ResourceStrings.NotSelected();
            // Index 0 always carries a null Tag, and the matching loop below skips it by checking
            // for null.
            itmx.Tag = null;
            ComboBox522.Items.Add(itmx);

            for (int j = 0; j < ListView728.Items.Count; j++)
            {
                itmx = new ComboBoxItem();
                // The text here is Name, separator, Mark. ShowSetpoint builds the same items in
                // the opposite order.
                itmx.Content = ((ListEntry)ListView728.Items[j]).Name + StringLookup.Lookup(-1721610267) + ((ListEntry)ListView728.Items[j]).Mark;
                itmx.Tag = ((ListEntry)ListView728.Items[j]).Tag;
                ComboBox522.Items.Add(itmx);
            }

            // Looks for an equation under an IMP_Output_Block whose address points at
            // EditedObject. If none is found, the combo keeps no preselection and the range panels
            // are left as they were.
            ROVNICEDATA rovnice = FindLinkedEquation(EditedObject);
            if (rovnice != null)
            {
                selectedEquation = rovnice;
                // The quantity comes from the equation's tree node, and it is matched to a combo
                // item by both Typ and Cislo.
                VELICINADATA velicina = FindQuantity(rovnice.OwnerTreeNodeStructure);
                if (velicina != null)
                {
                    for (int i = 0; i < ComboBox522.Items.Count; i++)
                    {
                        if ((ComboBox522.Items[i] as ComboBoxItem).Tag != null &&
                            velicina.Typ == ((OBJEKTDATA)(ComboBox522.Items[i] as ComboBoxItem).Tag).Typ &&
                            ((OBJEKTCISLODATA)velicina).Cislo == ((OBJEKTCISLODATA)(ComboBox522.Items[i] as ComboBoxItem).Tag).Cislo)
                        {
                            // Setting SelectedIndex raises SelectionChanged in WPF. The handler is
                            // detached around this assignment so that restoring the saved link
                            // does not run OnSelectionChanged.
                            ComboBox522.SelectionChanged -= OnSelectionChanged;
                            ComboBox522.SelectedIndex = i;
                            ComboBox522.SelectionChanged += OnSelectionChanged;
                            StackPanel523.Visibility = System.Windows.Visibility.Visible;
                            StackPanel525.Visibility = System.Windows.Visibility.Visible;
                            // GetEquationRange is called twice, once for the minimum and once for
                            // the maximum.
                            TextBox524.Text = GetEquationRange(selectedEquation).Minimum.ToString();
                            TextBox526.Text = GetEquationRange(selectedEquation).Maximum.ToString();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a null argument. Otherwise it fills the port combo, unit text, active
        /// level, switching times and source list of an impulse output.
        /// </summary>
        private void ShowImpulseOutput(IMPVYSTUPDATA _Param)
        {
            if (_Param != null)
            {
                EditedObject = _Param;
                Vytvor_Reference();

                DetailsGroup.Header = _Param.DejNazev() + StringLookup.Lookup(-1721610267) + _Param.DejCelouZnackuPromennych(OwnerTreeNodeStructure: _Param.OwnerTreeNodeStructure);
                NameBox.Text = _Param.DejNazev();
                AddressBox.Text = _Param.DejCelouZnackuPromennych(OwnerTreeNodeStructure: _Param.OwnerTreeNodeStructure);


                //Doplni Zdroje
                ComboBox244.Items.Clear();
                // There is one item per impulse output of the parent device, labelled with the
                // port prefix and a number from 1, and tagged with the zero-based index.
                for (int i = 0; i < PARAM.DejVlastnostiZarizeni(((ZARIZENIDATA)(object)_Param.OwnerTreeNodeStructure.Parent.Tag).Typ).PocetImpVystup; i++)
                {
                    ComboBoxItem itmx = new ComboBoxItem();
                    itmx.Content = GetPortDescriptor(MapTabIndexToType(4), _Param.OwnerTreeNodeStructure).Prefix + (i + 1).ToString();
                    itmx.Tag = i;
                    ComboBox244.Items.Add(itmx);
                }
                ComboBox244.SelectedIndex = _Param.Vstup;

                // The unit text is picked from Jednotky for the current language index.
                TextBox246.Text = ArrayStringJazykFromTo.getString(_Param.Jednotky, (int)InputValidator.LanguageIndex);

                // Selects the item whose int Tag equals bitControlAktivniUroven converted to int.
                // Every item that does not match sets the selection to -1, so it ends at -1 when
                // nothing matches. An empty combo is left unchanged.
                for (int i = 0; i < BooleanCombo.Items.Count; i++)
                {
                    if ((int)((ComboBoxItem)BooleanCombo.Items[i]).Tag == System.Convert.ToInt32(_Param.bitControlAktivniUroven))
                    {
                        BooleanCombo.SelectedIndex = i;
                        break;
                    }
                    BooleanCombo.SelectedIndex = -1;
                }

                // Bit 0 of BitControl0 switches between two modes. When it is set, the box shows
                // half of CasSepnuti under the period label, so CasSepnuti 500 is displayed as
                // 250. When it is clear, CasSepnuti is shown unchanged under the switch-on-time
                // label.
                if ((_Param.BitControl0 & (1)) > 0)
                {
                    Label431.Content = ResourceStrings.PulsePeriod();
                    CheckBox429.IsChecked = true;
                    TextBox432.Text = ((int)System.Convert.ToInt32(_Param.CasSepnuti) / 2).ToString();
                }
                else
                {
                    Label431.Content = ResourceStrings.SwitchOnTime;
                    CheckBox429.IsChecked = false;
                    TextBox432.Text = _Param.CasSepnuti.ToString();
                }

                // A CasRozepnuti of 0 ticks CheckBox434, hides its input panel and clears the box.
                // Any other value is shown for editing.
                if (_Param.CasRozepnuti == 0)
                {
                    CheckBox434.IsChecked = true;
                    StackPanel435.Visibility = System.Windows.Visibility.Collapsed;
                    TextBox436.Text = String.Empty;
                }
                else
                {
                    CheckBox434.IsChecked = false;
                    StackPanel435.Visibility = System.Windows.Visibility.Visible;
                    TextBox436.Text = _Param.CasRozepnuti.ToString();
                }



                // EditedObject is an IMPVYSTUPDATA here, so FillSourceList rebuilds ListView728
                // only if its Typ matches one of that method's cases.
                FillSourceList();

            }
        }
        /// <summary>
        /// Does nothing for a null argument. Otherwise it fills the criterion, value, duration and
        /// equation-source controls of a setpoint, then selects the setpoint's node in DeviceTree.
        /// </summary>
        private void ShowSetpoint(SETPOINTDATA _Param)
        {
            if (_Param != null)
            {
                EditedObject = _Param;
                Vytvor_Reference();
                float temp_Hodnota;


                DetailsGroup.Header = _Param.DejNazev() + StringLookup.Lookup(-1721610267) + _Param.DejCelouZnackuPromennych(OwnerTreeNodeStructure: _Param.OwnerTreeNodeStructure);
                NameBox.Text = _Param.DejNazev();
                AddressBox.Text = _Param.DejCelouZnackuPromennych(OwnerTreeNodeStructure: _Param.OwnerTreeNodeStructure);

                // A Kriterium of 0 fills only ComboBox511 in mode 0. Any other value fills both
                // ComboBox511 and ComboBox513 in mode 1 and swaps which panel is visible.
                if (_Param.Kriterium == 0)
                {
                    CheckBox509.IsChecked = false;
                    FillLinkCombo(0, _Param, ComboBox511);
                    StackPanel512.Visibility = Visibility.Collapsed;
                    StackPanel514.Visibility = Visibility.Visible;
                }
                else
                {
                    CheckBox509.IsChecked = true;
                    FillLinkCombo(1, _Param, ComboBox511);
                    FillLinkCombo(1, _Param, ComboBox513);
                    StackPanel512.Visibility = Visibility.Visible;
                    StackPanel514.Visibility = Visibility.Collapsed;
                }

                temp_Hodnota = _Param.Hodnota;
                TextBox517.Text = temp_Hodnota.ToString();
                // Bit 0x40 of BitControl selects item 1 of ComboBox515. Otherwise item 0 is
                // selected.
                if ((_Param.BitControl & 0x40) > 0)
                {
                    ComboBox515.SelectedIndex = 1;
                }
                else
                {
                    ComboBox515.SelectedIndex = 0;
                }

                TextBox519.Text = _Param.CasTrvani.ToString();

                LoadType51Into(ListView728);

                Label521.Content = ResourceStrings.QuantityEquation;
                ComboBox522.Items.Clear();
                ComboBoxItem itmx = new ComboBoxItem();
                itmx.Content = ResourceStrings.NotSelected();
                itmx.Tag = null;
                ComboBox522.Items.Add(itmx);

                for (int j = 0; j < ListView728.Items.Count; j++)
                {
                    itmx = new ComboBoxItem();
                    // The text here is Mark, separator, Name, the reverse of the order used in
                    // FillSourceList.
                    itmx.Content = ((ListEntry)ListView728.Items[j]).Mark + StringLookup.Lookup(-1721610267) + ((ListEntry)ListView728.Items[j]).Name;
                    itmx.Tag = ((ListEntry)ListView728.Items[j]).Tag;
                    // Zakaž výstup pokud je již použit generickým IMP_Output blokem
                    if (FindLinkedEquation(((ListEntry)ListView728.Items[j]).Tag)==null)
                    {
                        itmx.IsEnabled = true;
                    }
                    else
                    {
                        itmx.IsEnabled = false;
                    }
                    
                    ComboBox522.Items.Add(itmx);
                }
                // Adds free ports from the top-level device nodes. IMP_Output_Block and
                // RegulatorPID nodes are skipped.
                TYP tempTYPVelicina = MapTabIndexToType(5);

                for (int i = 0; i < DeviceTree.Nodes[0].Nodes.Count; i++)
                {
                    if ((DeviceTree.Nodes[0].Nodes[i].Tag.Typ != TYP.IMP_Output_Block) && (DeviceTree.Nodes[0].Nodes[i].Tag.Typ != TYP.RegulatorPID))
                    {
                        var pom = GetPortDescriptor(tempTYPVelicina, DeviceTree.Nodes[0].Nodes[i]);
                        // A node is considered only if its port descriptor is valid and
                        // JeVolnyVstup with index -1 does not return -1. Each port index j that
                        // returns -1 is then skipped.
                        if ((pom.IsValid) && (!(PARAM.JeVolnyVstup(DeviceTree.Nodes[0].Nodes[i], tempTYPVelicina, -1, DeviceTree.VlastnostiParametru) == -1)))
                        {
                            for (int j = 0; j < GetPortDescriptor(tempTYPVelicina, DeviceTree.Nodes[0].Nodes[i]).ItemCount; j++)
                            {
                                if (PARAM.JeVolnyVstup(DeviceTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure, tempTYPVelicina, j, DeviceTree.VlastnostiParametru) == -1)
                                {
                                    continue;
                                }

                                var popis = GetPortDescriptor(tempTYPVelicina, DeviceTree.Nodes[0].Nodes[i]);
                                ListEntry ParametrInfoX = new ListEntry
                                {
                                    Name = DeviceTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text,
                                    Mark = StringLookup.Lookup(-1721610267),
                                    PortLabel = popis.Prefix + (j + 1).ToString(),
                                    Tag = DeviceTree.Nodes[0].Nodes[i].Tag
                                };

                                // One item is added per remaining port. Its text is fixed and its
                                // Tag is the device node's Tag, so several items can share the
                                // same Tag.
                                ComboBoxItem ItmX = new ComboBoxItem();
                                ItmX.Content = StringLookup.Lookup(-1721625271) + ResourceStrings.CannotUsePort + StringLookup.Lookup(-1721610267) + ResourceStrings.SecondTimeUse;
                                ItmX.Tag = ParametrInfoX.Tag;
                                ComboBox522.Items.Add(ItmX);
                            }
                        }
                    }
                }

                //Pokud ho pouziva nejake pouziti Rovnice
                List<ROVNICEDATA> RovniceExistujici = CollectEquations(_Param.OwnerTreeNodeStructure);
                // With exactly one equation, its linked value is preselected. With none, nothing
                // is preselected. With more than one, the editor is disabled and an error is
                // shown, unless the access level is Advanced.
                if (RovniceExistujici.Count == 1)
                {
                    selectedEquation = RovniceExistujici[0];
                    if (selectedEquation != null)
                    {
                        var hX_VelicinaIN = FindLinkedValue(selectedEquation);
                        if (hX_VelicinaIN == null)
                        {
                            // No matching value in the tree, so nothing is preselected.
                        }
                        else if (InputValidator.CurrentAccessLevel == AccessLevel.Advanced)
                        {
                            
                            for (int i = 0; i < ComboBox522.Items.Count; i++)
                            {
                                if ((ComboBox522.Items[i] as ComboBoxItem).Tag != null &&
                                    ((ComboBox522.Items[i] as ComboBoxItem).Tag as OBJEKTDATA).Typ == hX_VelicinaIN.Typ &&
                                    ((ComboBox522.Items[i] as ComboBoxItem).Tag as OBJEKTCISLODATA).Cislo == ((OBJEKTCISLODATA)hX_VelicinaIN).Cislo)
                                {
                                    ComboBox522.SelectionChanged -= OnSelectionChanged;
                                    ComboBox522.SelectedIndex = i;
                                    ComboBox522.SelectionChanged += OnSelectionChanged;
                                    break;
                                }
                            }
                        }
                        else if (hX_VelicinaIN.Typ == TYP.IMP_Output)
                        {
                            for (int i = 0; i < ComboBox522.Items.Count; i++)
                            {
                                if ((ComboBox522.Items[i] as ComboBoxItem).Tag != null &&
                                    ((ComboBox522.Items[i] as ComboBoxItem).Tag as OBJEKTDATA).Typ == hX_VelicinaIN.Typ &&
                                    ((ComboBox522.Items[i] as ComboBoxItem).Tag as OBJEKTCISLODATA).Cislo == ((OBJEKTCISLODATA)hX_VelicinaIN).Cislo)
                                {
                                    ComboBox522.SelectionChanged -= OnSelectionChanged;
                                    ComboBox522.SelectedIndex = i;
                                    ComboBox522.SelectionChanged += OnSelectionChanged;
                                    break;
                                }
                            }
                        }
                        
                        else
                        {
                            ContentScroller.IsEnabled = false;
                            Label217.Visibility = System.Windows.Visibility.Visible;
                            Label217.Content = ResourceStrings.ProgramError();
                        }
                    }
                }
                else if (RovniceExistujici.Count > 1 && InputValidator.CurrentAccessLevel != AccessLevel.Advanced)
                {
                    ContentScroller.IsEnabled = false;
                    Label217.Visibility = System.Windows.Visibility.Visible;
                    Label217.Content = ResourceStrings.ProgramError();
                }

                // RefreshRovnice runs after selectedEquation may have been set above.
                RefreshRovnice();

                DeviceTree.SelectedNode = _Param.OwnerTreeNodeStructure;
            }


        }


        /// <summary>
        /// Scans only the direct children of IMP_Output_Block nodes under the first root node and
        /// returns the first Rovnice node whose address matches linkedObject. For example,
        /// AdresaDatVeliciny 0x0305 matches an object with Typ 5 and Cislo 3. It returns null when
        /// there is no match, and linkedObject must be castable to both OBJEKTDATA and
        /// OBJEKTCISLODATA.
        /// </summary>
        private ROVNICEDATA FindLinkedEquation(object linkedObject)
        {
            ROVNICEDATA TempParam;
            for (int i = 0; i < DeviceTree.Nodes[0].Nodes.Count; i++)
            {
                if (DeviceTree.Nodes[0].Nodes[i].Tag.Typ == TYP.IMP_Output_Block)
                {
                    for (int j = 0; j < DeviceTree.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        if ((DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag.Typ == TYP.Rovnice)
                            && ((((ROVNICEDATA)(object)DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).AdresaDatVeliciny & 0xFF) == (byte)((OBJEKTDATA)linkedObject).Typ)
                            && ((((ROVNICEDATA)(object)DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).AdresaDatVeliciny >> 8 & 0xFF) == ((OBJEKTCISLODATA)linkedObject).Cislo))
                        {
                            TempParam = (ROVNICEDATA)(object)DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag;
                            return TempParam;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Decodes the equation's AdresaDatVeliciny the same way FindLinkedEquation does, low byte
        /// as TYP and the next byte as Cislo. It searches the grandchildren of the first root node,
        /// skipping the top-level nodes themselves, and returns the first node with both values
        /// matching, or null. linkedObject must be a ROVNICEDATA.
        /// </summary>
        internal VELICINADATA FindLinkedValue(object linkedObject)
        {
            TYP VybranyTyp = (TYP)(((ROVNICEDATA)(OBJEKTDATA)linkedObject).AdresaDatVeliciny & 0xFF);
            UInt32 VybranyPrvek = ((ROVNICEDATA)(OBJEKTDATA)linkedObject).AdresaDatVeliciny >> 8 & 0xFF;
            for (int i = 0; i < DeviceTree.Nodes[0].Nodes.Count; i++)
            {
                for (int j = 0; j < DeviceTree.Nodes[0].Nodes[i].Nodes.Count; j++)
                {
                    // Because && short-circuits, the OBJEKTCISLODATA cast is applied only to nodes
                    // whose Typ already matches.
                    if (DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag.Typ == VybranyTyp &&
                        ((OBJEKTCISLODATA)(object)DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).Cislo == VybranyPrvek)
                    {
                        return (VELICINADATA)(object)DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag;

                    }
                }
            }

            return null;
        }

    }
}
