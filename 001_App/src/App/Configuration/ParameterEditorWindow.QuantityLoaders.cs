/*
 * Fills the parameter editor's controls from one loaded object per kind: KOEFPREPDATA, BINARDATA,
 * ANALOGDATA and IMPVYSTUPDATA. On a null object the KOEFPREPDATA loader calls ShowNotFound and
 * the other loaders do nothing. Otherwise each loader calls ShowObject first, then sets texts,
 * combo contents and panel visibility from the object's fields and from its place in Tree. The
 * analog and pulse loaders share LoadEquationSource. It rebuilds the shared OutputCombo through
 * FillSourceCombo with the selection handler detached, then preselects the operand of the equation
 * bound to SelectedObject.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// The combo after its label FieldLabel583 is one list under several names: a setpoint's output list
        /// (LoadSetpoint), an analog or pulse output's source list (LoadEquationSource), the combo whose
        /// branch of OnSelectionChanged takes the pick, and the operand the formula and scale writers read.
        /// </summary>
        internal ComboBox SourceCombo => OutputCombo;
        /// <summary>
        /// All three properties return the same OutputCombo instance, so detaching or attaching a
        /// handler through one name affects the combo under every name.
        /// </summary>
        internal ComboBox QuantityComboBox => OutputCombo;
        internal ComboBox ScaleFormatBox => OutputCombo;

        /// <summary>
        /// Fills two source combos, ChoiceBox420 and ChoiceBox424, plus the replacement-value boxes
        /// from a KOEFPREPDATA. It then selects in each combo either the constant entry or the item
        /// matching the stored data address.
        /// </summary>
        private void LoadCoefficientEditor(KOEFPREPDATA data)
        {
            if (!(data == null))
            {
                ShowObject(data);
                PressureReplacementBox.Text = data.NahradniTlak.ToString();
                TempReplacementBox.Text = data.NahradniTeplota.ToString();
                CompressReplacementBox.Text = data.NahradniKompresibilita.ToString();
                ChoiceBox243.SelectedIndex = (int)data.Desetiny;

                // Both combos are cleared before refilling, so items from a previously shown
                // object never remain.
                ChoiceBox424.Items.Clear();
                ChoiceBox420.Items.Clear();
                Panel419.Visibility = Visibility.Visible;

                // At Konf access both combos are filled from Dict_Vazby. At any other access level
                // the lists are built by hand from the objects found in Tree.
                if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Konf)
                {
                    hostWindow.FillComboBox(ChoiceBox420, (Dictionary<object, string>)CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, data)));
                    hostWindow.FillComboBox(ChoiceBox424, (Dictionary<object, string>)CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, data)));
                }
                else
                {
                    // In the hand-built lists, index 0 of each combo is the constant-value item
                    // with a null Tag. Selecting index 0 later therefore means that no linked
                    // object is used.
                    ComboBoxItem cb = new ComboBoxItem();
                    cb.Content = CommonCore.Properties.Resources.sKonstantniHodnota;
                    cb.Tag = null;
                    ChoiceBox420.Items.Add(cb);
                    ComboBoxItem c = new ComboBoxItem();
                    c.Content = CommonCore.Properties.Resources.sKonstantniHodnota;
                    c.Tag = null;
                    ChoiceBox424.Items.Add(c);

                    // Each P_CLEN object goes to ChoiceBox420 and each P_CTLAK object goes to
                    // ChoiceBox424. The tag of the object's first child node supplies both the
                    // label and the Tag, so that node must exist and hold an OBJEKTCISLODATA.
                    foreach (OBJEKTDATA pc in Tree.ListOfAll(o => o.Typ == TYP.P_CLEN || o.Typ == TYP.P_CTLAK))
                    {
                        ComboBoxItem cc = new ComboBoxItem();
                        cc.Content = ((OBJEKTCISLODATA)pc.OwnerTreeNodeStructure.Nodes[0].Tag).Oznaceni;
                        cc.Tag = pc.OwnerTreeNodeStructure.Nodes[0].Tag;
                        if (pc.Typ == TYP.P_CLEN)
                        {
                            ChoiceBox420.Items.Add(cc);
                        }
                        else
                        {
                            ChoiceBox424.Items.Add(cc);
                        }
                    }
                    // The object returned by FindInputByType is offered only in ChoiceBox424.
                    if ((OBJEKTCISLODATA)hostWindow.FindInputByType(Tree) != null)
                    {
                        OBJEKTCISLODATA po = (OBJEKTCISLODATA)hostWindow.FindInputByType(Tree);
                        ComboBoxItem ci = new ComboBoxItem();
                        ci.Content = po.Oznaceni;
                        ci.Tag = po;
                        ChoiceBox424.Items.Add(ci);
                    }
                    // The LevaHranaReg analog goes to ChoiceBox420 and the PravaHranaReg analog
                    // goes to ChoiceBox424. Each is added only when FindAnalogByChannel finds one.
                    if ((OBJEKTCISLODATA)hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.LevaHranaReg) != null)
                    {
                        OBJEKTCISLODATA pp = (OBJEKTCISLODATA)hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.LevaHranaReg);
                        ComboBoxItem ci = new ComboBoxItem();
                        ci.Content = pp.Oznaceni;
                        ci.Tag = pp;
                        ChoiceBox420.Items.Add(ci);
                    }
                    if ((OBJEKTCISLODATA)hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.PravaHranaReg) != null)
                    {
                        OBJEKTCISLODATA ppp = (OBJEKTCISLODATA)hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.PravaHranaReg);
                        ComboBoxItem ci = new ComboBoxItem();
                        ci.Content = ppp.Oznaceni;
                        ci.Tag = ppp;
                        ChoiceBox424.Items.Add(ci);
                    }

                }

                // Each ModVypocetu flag chooses between constant mode (index 0) and a linked
                // source. When the flag is set, FindAddressItem picks the item matching the stored
                // address.
                if (!data.ModVypoctuKompres)
                {
                    ChoiceBox427.SelectedIndex = 0;
                }
                else
                {
                    ChoiceBox427.SelectedIndex = 1;
                }
                if (!data.ModVypoctuTeploty)
                {
                    ChoiceBox424.SelectedIndex = 0;
                }
                else
                {
                    FindAddressItem(ChoiceBox424, data.AdresaDatTeploty);
                }
                if (!data.ModVypoctuTlaku)
                {
                    ChoiceBox420.SelectedIndex = 0;
                }
                else
                {
                    FindAddressItem(ChoiceBox420, data.AdresaDatTlaku);
                }
                // Runs only after both selections are settled, so UpdateCompensationFields sees
                // the final item in each combo.
                UpdateCompensationFields(ChoiceBox420);
                UpdateCompensationFields(ChoiceBox424);

                InfoImage2.ToolTip = hostWindow.CreateErrorBanner(ResourceString.GetString(ResourceStrings.Get(-103228489)));

                // The barometric panel is made visible only when Tree reports JeBarometrickyTlak.
                // Otherwise its visibility is left as it was, and the check box mirrors
                // ModPouzitiBarRef.
                if (Tree.JeBarometrickyTlak)
                {
                    BarometricPanel.Visibility = Visibility.Visible;
                    if (data.ModPouzitiBarRef)
                    {
                        BarometricRefCheck.IsChecked = true;
                    }
                    else
                    {
                        BarometricRefCheck.IsChecked = false;
                    }
                }
                UpdateDefaultIndicators();
            }
            else
            {
                ShowNotFound();
            }
        }

        /// <summary>
        /// Loads a BINARDATA. ShowValueState runs only for ALARMOUT objects.
        /// </summary>
        private void LoadBinaryParameter(BINARDATA data)
        {
            if (data != null)
            {
                ShowObject(data);
                PopulateInputCombo(data);

                if (data.Typ == TYP.ALARMOUT)
                {
                    ShowValueState(data);
                }
                UpdateEquationButton();
                // Selects the ActiveStateCombo item that matches Bit_Aktivni converted to 0 or 1.
                hostWindow.SelectMatchingItem(ActiveStateCombo, Convert.ToInt32(data.Bit_Aktivni));
                LoadTextProLogs(data);
                CodeBox3A.Text = data.CasTrvani + "";
            }
        }

        /// <summary>
        /// Loads an ANALOGDATA. The unit list and the address panel depend on the parent node's
        /// type: P_CLEN, P_CTLAK or something else.
        /// </summary>
        private void LoadAnalogParameter(ANALOGDATA data)
        {
            if (!(data == null))
            {
                ShowObject(data);
                ChoiceBox243.SelectedIndex = (int)data.Desetiny;
                PopulateInputCombo(data);
                // These controls are collapsed first and are made visible again below only when
                // their conditions hold.
                Panel367.Visibility = Visibility.Collapsed;
                ActionButton929.Visibility = Visibility.Collapsed;
                ActionButton930.Visibility = Visibility.Collapsed;

                // The setpoint min/max buttons appear only while DateTimeSource2 is Off and data
                // is the same instance as one of Filter.Analog1 to Filter.Analog4.
                if (hostWindow.DateTimeSource2 == ViewModes.DeviceKind.Off
                    && (data == Filter.Analog1 || data == Filter.Analog2 || data == Filter.Analog3 || data == Filter.Analog4))
                {
                    Panel928.Visibility = Visibility.Visible;
                    ActionButton929.Visibility = Visibility.Visible;
                    ActionButton930.Visibility = Visibility.Visible;
                    ActionButton929.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sSetPoint_2Min);
                    ActionButton930.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sSetPoint_2Max);
                }
                if (Enums.In(data.Typ, TYP.PROUD, TYP.SINUS))
                {
                    ModePanel3.Visibility = Visibility.Visible;
                    ButtonWrap.Visibility = Visibility.Visible;
                }
                // Only MERENI_TLAKU objects get the equation-source combo and the value state.
                if (data.Typ == TYP.MERENI_TLAKU)
                {
                    LoadEquationSource();
                    ShowValueState(data);
                }
                UpdateEquationButton();

                MinRangeBox.Text = string.Format(ResourceStrings.Get(-103230250), data.MinMericiRozsah);
                MaxRangeBox.Text = string.Format(ResourceStrings.Get(-103230250), data.MaxMericiRozsah);

                ChoiceBox355.Items.Clear();
                // unit stays 0 unless the parent is P_CLEN (REL) or P_CTLAK (ABS). A value of 0
                // later marks the "other parent" case.
                UNIT unit = 0;

                // Under a P_CLEN parent, ChoiceBox374 is indexed by the parent's Adresa. AbsRelBox
                // shows sAbs or sRel according to Bit_TlakABS.
                if (data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.P_CLEN)
                {
                    unit = Telves.Comms.Core.Enums.UNIT.REL;
                    ChoiceBox374.SelectedIndex = ((ZARIZENIDATA)data.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    AddressPanel.IsEnabled = true;
                    Panel367.Visibility = Visibility.Visible;
                    AbsRelBox.Text = data.Bit_TlakABS ? CommonCore.Properties.Resources.sAbs : CommonCore.Properties.Resources.sRel;
                }
                if (data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.P_CTLAK)
                {
                    unit = Telves.Comms.Core.Enums.UNIT.ABS;
                    ChoiceBox374.SelectedIndex = ((ZARIZENIDATA)data.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    AddressPanel.IsEnabled = true;
                }

                // For any other parent the address cannot be edited.
                if (unit == 0)
                {
                    AddressPanel.IsEnabled = false;
                }
                DigitBox.Text = ((VELICINADIGITFLOATDATA)data).Digit + "";
                OffsetBox.Text = data.Offset + "";

                {
                    // For other parents the unit family is taken from TypJednotky with its low
                    // four bits cleared. For example, 0x35 becomes 0x30. Families 0x00 and 0x10
                    // fall below 0x20 and become REL.
                    if (unit == 0)
                    {
                        unit = (Telves.Comms.Core.Enums.UNIT)(Convert.ToByte(data.TypJednotky) / 16 * 16);
                        if ((byte)unit < (byte)0x20)
                        {
                            unit = Telves.Comms.Core.Enums.UNIT.REL;
                        }
                    }
                }
                // For P_ROSA_LOADER, P_CLEN and P_CTLAK parents, FillUnitCombo is given the unit
                // family, and a TypJednotky of 255 leaves the list empty. Other parents use
                // FillUnitComboAndSelect with the raw TypJednotky.
                if (Enums.In(data.OwnerTreeNodeStructure.Parent.Tag.Typ, TYP.P_ROSA_LOADER, TYP.P_CLEN, TYP.P_CTLAK))
                {
                    if ((int)data.TypJednotky != 255)
                    {
                        FillUnitCombo(ChoiceBox355, unit, data.TypJednotky);
                    }
                }
                else
                {
                    FillUnitComboAndSelect(ChoiceBox355, data.TypJednotky);
                }
                // When averaging is supported, the averaging panel replaces the equation panel and
                // AverageCheck mirrors Bit_PrumerBezNul.
                if (IsAveragingSupported())
                {
                    EquationPanel.Visibility = Visibility.Collapsed;
                    AveragePanel.Visibility = Visibility.Visible;
                    AverageCheck.IsChecked = data.Bit_PrumerBezNul;
                }
                // Only P_CLEN and P_CTLAK parents are read as TLAKELGASDATA for their
                // VyrobniCislo. For all other parents the two related panels are collapsed.
                if (Enums.In(data.Parent.Typ, TYP.P_CLEN, TYP.P_CTLAK))
                {
                    SerialBox.Text = string.Format(ResourceStrings.Get(-103229824), ((TLAKELGASDATA)((OBJEKTDATA)data).Parent).VyrobniCislo);
                }
                else
                {
                    Panel890.Visibility = Visibility.Collapsed;
                    Panel892.Visibility = Visibility.Collapsed;
                }

                // This is a reference comparison, so UpdateAnalogPanel runs only for the exact
                // object that FindHardwareInput returns.
                if ((OBJEKTDATA)hostWindow.FindHardwareInput(Tree) == data)
                {
                    UpdateAnalogPanel(data);
                }
                UpdateUnitPanel(data);

            }
        }

        /// <summary>
        /// Rebuilds combo as the input picker for MERENI_TLAKU or PS_REG_REF, drawing candidates
        /// from CollectRelatedObjects for that type.
        /// </summary>
        internal void FillSourceCombo(TYP type, System.Windows.Controls.Label label, System.Windows.Controls.ComboBox combo)
        {
            List<OBJEKTCISLODATA> sources = null;

            switch (type)
            {
                case TYP.MERENI_TLAKU: sources = CollectRelatedObjects(TYP.MERENI_TLAKU); break;
                case TYP.PS_REG_REF: sources = CollectRelatedObjects(TYP.PS_REG_REF); break;
            }

            label.Content = CommonCore.Properties.Resources.sVstup;

            // Index 0 is the sNeni item with a null Tag, so index 0 always means that no source is
            // chosen.
            combo.Items.Clear();
            ComboBoxItem cb = new ComboBoxItem();
            cb.Content = CommonCore.Properties.Resources.sNeni;
            cb.Tag = null;
            combo.Items.Add(cb);

            for (int i = 0; i < sources.Count; i++)
            {
                // A POCITADLO_NAHR source is labelled as its counter's name, a resource separator
                // and its own name. When AdresaDatCitace.TypCisloObjekt is null, the source is
                // left out of the list.
                if (((OBJEKTDATA)sources[i]).Typ == TYP.POCITADLO_NAHR)
                {
                    CITACPREPDATA pb = (CITACPREPDATA)((CITACPREPNAHRDATA)sources[i]).AdresaDatCitace.TypCisloObjekt;
                    if (pb != null)
                    {
                        ComboBoxItem cc = new ComboBoxItem();
                        cc.Content = CommonCore.CommonParam.dejNazevOznaceni(pb) + ResourceStrings.Get(-103228437) + CommonCore.CommonParam.dejNazevOznaceni(sources[i]);
                        cc.Tag = sources[i];
                        combo.Items.Add(cc);
                    }
                }
                else
                {
                    ComboBoxItem cc = new ComboBoxItem();
                    cc.Content = CommonCore.CommonParam.dejNazevOznaceni(sources[i]);
                    cc.Tag = sources[i];
                    combo.Items.Add(cc);
                }
            }
        }      
        
        /// <summary>
        /// Selects in SourceCombo the quantity used by the single equation found for
        /// SelectedObject. If that equation cannot be shown as a simple pair of coefficients, the
        /// equation panels are hidden instead.
        /// </summary>
        private void LoadEquationSource()
        {
            // The handler is detached while the combo is refilled and preselected, so setting
            // SelectedIndex here does not run OnSelectionChanged as if the user had picked a
            // source.
            SourceCombo.SelectionChanged -= OnSelectionChanged;

            FillSourceCombo(SelectedObject.Typ, FieldLabel583, SourceCombo);

            List<ROVNICEDATA> equations = GetEquationsByAddress((OBJEKTCISLODATA)SelectedObject);
            int i;
            List<VELICINADATA> quantities;
            ROVNICEDATA c = null;

            // Only a single matching equation is loaded into equationData. With no equations
            // nothing is selected, because Clear in FillSourceCombo leaves SelectedIndex at -1.
            if (equations.Count == 1)
            {
                c = equations[0];
                equationData = c;
                quantities = GetRelatedQuantities(c.OwnerTreeNodeStructure);
                if (quantities.Count > 0)
                {
                    for (i = 0; i < SourceCombo.Items.Count; i++)
                    {
                        // The `is` test skips the sNeni item, whose Tag is null.
                        if (((ComboBoxItem)SourceCombo.Items[i]).Tag is OBJEKTDATA)
                        {
                            // With one related quantity, the matching item is selected and the
                            // loop stops. For MERENI_TLAKU the A and B boxes show
                            // ComputeCalibration's Min and Max.
                            if (quantities.Count == 1 && quantities[0] == (OBJEKTDATA)((ComboBoxItem)SourceCombo.Items[i]).Tag)
                            {
                                SourceCombo.SelectedIndex = i;
                                if (SelectedObject.Typ == TYP.MERENI_TLAKU)
                                {
                                    CoefficientPanel.Visibility = Visibility.Visible;
                                    CoefficientsPanel.Visibility = Visibility.Visible;
                                    CoefficientABox.Text = ComputeCalibration(equationData).Min.ToString();
                                    CoefficientBBox.Text = ComputeCalibration(equationData).Max.ToString();
                                }
                                break;
                            }
                            // With two related quantities, the item matching the second quantity
                            // is selected and the search goes on.
                            if (quantities.Count == 2 && quantities[1] == (OBJEKTDATA)((ComboBoxItem)SourceCombo.Items[i]).Tag)
                            {
                                SourceCombo.SelectedIndex = i;
                            }
                        }
                    }
                }
            }
            // This check also runs after a selection was made above. Several equations, or one
            // whose MatVyraz contains either resource token, hide all coefficient and equation
            // panels and raise the output warning.
            if (equations.Count > 1 || (equations.Count == 1 && (equations[0].MatVyraz.Contains(ResourceStrings.Get(-103228443)) || equations[0].MatVyraz.Contains(ResourceStrings.Get(-103228420)))))
            {
                CoefficientPanel.Visibility = Visibility.Collapsed;
                CoefficientsPanel.Visibility = Visibility.Collapsed;
                EquationPanel.Visibility = Visibility.Collapsed;
                FooterPanel.Visibility = Visibility.Collapsed;
                WarnEquationOutputs(equations, false);
            }

            SourceCombo.SelectionChanged += OnSelectionChanged;
        }

        /// <summary>
        /// Loads an IMPVYSTUPDATA and finishes with the same equation-source and value-state steps
        /// as the MERENI_TLAKU analog path.
        /// </summary>
        private void LoadImpulseParameter(IMPVYSTUPDATA data)
        {
            if (!(data == null))
            {
                ShowObject(data);
                PopulateInputCombo(data);
                UnitsBox.Text = ((VELICINAJEDNDESETINYDATA)data).Jednotky;
                ChoiceBox243.SelectedIndex = (int)((VELICINAJEDNDESETINYDATA)data).Desetiny;

                BaseDigitBox.Text = "" + ((CITACDIGITYDATA)data).DigitZakladni;
                // Shows the reciprocal of DigitZakladni as a double. For example, 4 gives 0.25.
                InverseDigitBox.Text = "" + 1.0 / ((CITACDIGITYDATA)data).DigitZakladni;
                // Both labels wrap the object's Jednotky text between two resource strings.
                BaseDigitLabel.Content = ResourceStrings.Get(-103228501) + ((VELICINAJEDNDESETINYDATA)data).Jednotky + ResourceStrings.Get(-103268201);
                FieldLabel231.Content = ResourceStrings.Get(-103268193) + ((VELICINAJEDNDESETINYDATA)data).Jednotky + ResourceStrings.Get(-103228487);

                hostWindow.SelectMatchingItem(ActiveStateCombo, Convert.ToInt32(data.Bit_AktivniUroven));

                // With Bit_KratkyPuls set, the box shows half of CasSepnuti using integer
                // division, so 7 is shown as 3.
                if (data.Bit_KratkyPuls)
                {
                    ActiveTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas2;
                    OptionCheck453.IsChecked = true;
                    ActiveTimeBox.Text = System.Convert.ToInt32(data.CasSepnuti) / 2 + "";
                }
                else
                {
                    ActiveTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas;
                    OptionCheck453.IsChecked = false;
                    ActiveTimeBox.Text = data.CasSepnuti + "";
                }
                // A CasRozepnuti of 0 means that no release time is set: the check box is ticked
                // and the time panel and text are cleared.
                if (data.CasRozepnuti == 0)
                {
                    NoReleaseTimeCheck.IsChecked = true;
                    Panel459.Visibility = Visibility.Collapsed;
                    CodeBox3C.Text = string.Empty;
                }
                else
                {
                    NoReleaseTimeCheck.IsChecked = false;
                    Panel459.Visibility = Visibility.Visible;
                    CodeBox3C.Text = data.CasRozepnuti + "";
                }

                // UpdateFieldVisibility runs before LoadEquationSource. The latter may still
                // collapse the coefficient, equation and footer panels.
                UpdateFieldVisibility(data);
                LoadEquationSource();
                ShowValueState(data);
                UpdateEquationButton();
            }
        }
    }
}
