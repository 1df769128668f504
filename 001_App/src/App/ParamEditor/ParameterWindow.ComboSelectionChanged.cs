/*
 * Routes each user selection in the parameter editor's drop-downs through one async handler that
 * writes the chosen value into the edited model. OnSelectionChanged drops any event whose combo's
 * list is not open. It then sets IsDirty and tests the sender against a chain of independent if
 * blocks, so only the blocks naming that combo do any work. Each block turns the selected item's
 * Tag, index or Content into a field on SelectedObject (cast to the data type its panel edits) or
 * on ParamTree.SystemData, then calls recalculation or refresh helpers. The Tag meanings come from
 * how PopulateCombos and PopulateObjectCombo fill the lists, so the fill code and this handler
 * must change together. Several blocks unhook the handler while they set a selection from code,
 * and ReloadChecks runs after whichever block matched.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// The event args are read in only two blocks: unitCombo and NameCombo use e.RemovedItems
        /// to find the value being replaced. Every other block reads the sender combo's current
        /// SelectedItem, SelectedIndex or Tag. Because the method is async void, only the
        /// ThresholdCombo path awaits anything. All other paths finish synchronously on the UI
        /// thread before the event returns.
        /// </summary>
        private async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a change the user makes through an open drop-down is handled. Selections set
            // from code, such as when views are loaded, and the nested events raised by the
            // pairing loops below return here, so they never write to the model or set IsDirty.
            if (!((ComboBox)sender).IsDropDownOpen)
            {
                // Returning here also skips ReloadChecks at the end. An ignored event therefore
                // leaves the dirty flag, the model and the checks exactly as they were.
                return;
            }

            // Set before the sender is matched, so any user pick marks the editor dirty, even one
            // that writes nothing.
            IsDirty = true;

            // The first and second value lists show one quantity as a value and its reciprocal.
            // Whichever list the user picks from, the pairing loop moves the other list to match.
            // DigitZakladni is then taken from FirstValueCombo.
            if (sender == FirstValueCombo)
            {
                // Pairing needs a current item in both lists. If the second list has no selection
                // yet, no pairing is done, but the value is still stored below.
                if (FirstValueCombo.SelectedItem != null && SecondValueCombo.SelectedItem != null)
                {
                    // Items are scanned from the top, and the first exact match wins. Items in
                    // SecondValueCombo must have Content that converts to double.
                    for (int i = 0; i < SecondValueCombo.Items.Count; i++)
                    {
                        // Pairs the two lists as reciprocals. For example, picking 10 in the first
                        // list selects 0.1 in the second, because 1d / 10 is compared for exact
                        // double equality with each item's parsed Content. Items whose Content
                        // does not parse throw here.
                        if (Convert.ToDouble(((ComboBoxItem)SecondValueCombo.Items[i]).Content) == 1d / Convert.ToDouble(((ComboBoxItem)FirstValueCombo.SelectedItem).Content))
                        {
                            // The handler is unhooked so that setting the partner's selection from
                            // code does not start a second pairing pass.
                            SecondValueCombo.SelectionChanged -= OnSelectionChanged;
                            // With the handler unhooked, this assignment raises no nested pass.
                            // Even if it did, the nested event would stop at the IsDropDownOpen
                            // gate because the partner list is closed.
                            SecondValueCombo.SelectedIndex = i;
                            SecondValueCombo.SelectedItem = SecondValueCombo.Items[i];
                            SecondValueCombo.SelectionChanged += OnSelectionChanged;
                            break;
                        }
                        // The selection is cleared on every non-matching item before a match is
                        // found. If no item is the exact reciprocal, the second list ends with
                        // nothing selected.
                        SecondValueCombo.SelectedIndex = -1;
                    }
                }
                // The stored value always comes from FirstValueCombo. The second list is only its
                // reciprocal view.
                if (FirstValueCombo.SelectedItem != null)
                {
                    ((CITACDIGITYDATA)SelectedObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)FirstValueCombo.SelectedItem).Content);
                    // ApplyDigitValue receives the same parsed number just stored in
                    // DigitZakladni, so the two stay equal.
                    ApplyDigitValue(Convert.ToDouble(((ComboBoxItem)FirstValueCombo.SelectedItem).Content));
                    // The digit change is passed on to derived quantities with the flag true, as
                    // the other counter-digit edits in this handler do.
                    ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                }
            }

            // This is the mirror of the FirstValueCombo block: the reciprocal is looked up in the
            // first list. For example, picking 0.1 here selects 10 there, because 1d / 0.1
            // evaluates to exactly 10 in double arithmetic.
            if (sender == SecondValueCombo)
            {
                if (FirstValueCombo.SelectedItem != null && SecondValueCombo.SelectedItem != null)
                {
                    for (int i = 0; i < FirstValueCombo.Items.Count; i++)
                    {
                        // Items in FirstValueCombo must have Content that converts to double.
                        // Rounding means that a reciprocal which is not exactly representable
                        // finds no match.
                        if (Convert.ToDouble(((ComboBoxItem)FirstValueCombo.Items[i]).Content) == 1d / Convert.ToDouble(((ComboBoxItem)SecondValueCombo.SelectedItem).Content))
                        {
                            // The handler is unhooked for the same reason as in the block above:
                            // setting the partner from code must not start a second pairing pass.
                            FirstValueCombo.SelectionChanged -= OnSelectionChanged;
                            FirstValueCombo.SelectedIndex = i;
                            FirstValueCombo.SelectedItem = FirstValueCombo.Items[i];
                            FirstValueCombo.SelectionChanged += OnSelectionChanged;
                            break;
                        }
                        // As in the first block, each non-matching item clears the first list's
                        // selection until a match is found.
                        FirstValueCombo.SelectedIndex = -1;
                    }
                }
                // After the pairing above, the first list holds the reciprocal of the second
                // list's choice. If no reciprocal was found, the first list was cleared and
                // nothing is stored.
                if ((ComboBoxItem)FirstValueCombo.SelectedItem != null)
                {
                    ((CITACDIGITYDATA)SelectedObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)FirstValueCombo.SelectedItem).Content);
                    // The number stored is the first list's value, not the second list's. For
                    // example, picking 0.1 stores 10 in DigitZakladni.
                    ApplyDigitValue(Convert.ToDouble(((ComboBoxItem)FirstValueCombo.SelectedItem).Content));
                    ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                }
            }

            // No model field is written here. OnEncoderTypeChanged receives the combo and does its
            // own handling. The item Tags come from OptionCodes in PopulateCombos.
            if (sender == ModeCombo)
            {
                OnEncoderTypeChanged(ModeCombo);
            }

            // The stored filter is one more than the item's Tag. For example, an item with Tag 0
            // stores Filtr 1, and Tag 2 stores 3.
            if (sender == AuthModeCombo)
            {
                ((CITACDATA)SelectedObject).Filtr = (byte)(Convert.ToByte(((ComboBoxItem)AuthModeCombo.SelectedItem).Tag) + 1);
            }

            // The count is stored before VypoctiCitacDigit runs, so the recalculation sees the new
            // value.
            if (sender == ModeCombo2 && ModeCombo2.SelectedItem != null)
            {
                ((CITACDATA)SelectedObject).PocetCelychMist = Convert.ToSByte(((ComboBoxItem)ModeCombo2.SelectedItem).Tag);
                ((OBJEKTDATA)SelectedObject).VypoctiCitacDigit();
                // The recalculated digit is pushed into derived quantities before the label is
                // redrawn.
                ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                // The label is redrawn last, so it shows the count just stored and the digit
                // recomputed from it.
                UpdateCounterLabel();
            }

            // The two source combos write nothing to the model here. UpdateUnitDisplays receives
            // the combo that changed.
            if (sender == pressureSourceCombo)
            {
                UpdateUnitDisplays(pressureSourceCombo);
            }

            if (sender == temperatureSourceCombo)
            {
                UpdateUnitDisplays(temperatureSourceCombo);
            }

            // Only indexes 0 and 1 are acted on. Any later position leaves ModVypoctuKompres
            // unchanged.
            if (sender == ChannelCombo)
            {
                if (ChannelCombo.SelectedItem != null)
                {
                    // For example, index 1 sets ModVypoctuKompres to true and index 0 sets it to
                    // false.
                    if (ChannelCombo.SelectedIndex == 1)
                    {
                        ((KOEFPREPDATA)SelectedObject).ModVypoctuKompres = true;
                    }
                    if (ChannelCombo.SelectedIndex == 0)
                    {
                        ((KOEFPREPDATA)SelectedObject).ModVypoctuKompres = false;
                    }
                }
            }

            // An index of -1 means nothing is selected, and ApplyNormMode is then not called.
            if (sender == CompositionCombo && CompositionCombo.SelectedIndex != -1)
            {
                // ApplyNormMode reads the composition selection itself. This block only decides
                // when it runs.
                ApplyNormMode();
            }

            // The Tags come from PeriodCodes in PopulateCombos, where each period list gets its
            // own items with the same Tag values.
            if (sender == PeriodCombo || sender == PeriodBackupCombo)
            {
                if (sender == PeriodCombo && PeriodCombo.SelectedItem != null)
                {
                    // Both period lists write the same system field, so the last one changed wins.
                    ParamTree.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)PeriodCombo.SelectedItem).Tag);
                }
                if (sender == PeriodBackupCombo && PeriodBackupCombo.SelectedItem != null)
                {
                    ParamTree.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)PeriodBackupCombo.SelectedItem).Tag);
                }
                // The label is refreshed after either list writes, and also when the changed list
                // has no selection.
                UpdateCounterLabel();
            }

            // The item's Tag is written unconverted except for the byte cast. The meaning of each
            // Tag depends on how this list was filled.
            if (sender == ProtocolModeCombo)
            {
                // IndexK picks the channel: 1 is the IR head, and 2, 3 and 4 are channels 0, 1 and
                // 2. Any other value writes nothing.
                if (State.IndexK == 1)
                {
                    ParamTree.SystemData.Rychlost_IRHlavice = Convert.ToByte(((ComboBoxItem)ProtocolModeCombo.SelectedItem).Tag);
                }
                if (State.IndexK == 2)
                {
                    ParamTree.SystemData.Rychlost_0 = Convert.ToByte(((ComboBoxItem)ProtocolModeCombo.SelectedItem).Tag);
                }
                if (State.IndexK == 3)
                {
                    ParamTree.SystemData.Rychlost_1 = Convert.ToByte(((ComboBoxItem)ProtocolModeCombo.SelectedItem).Tag);
                }
                if (State.IndexK == 4)
                {
                    ParamTree.SystemData.Rychlost_2 = Convert.ToByte(((ComboBoxItem)ProtocolModeCombo.SelectedItem).Tag);
                }
            }

            // SpeedBackupCombo Tags are indexes into Constants.Rychlosti starting at 1, so the
            // stored RychlostRS232 is an index into that table, never 0 for a filled item.
            if (sender == SpeedBackupCombo)
            {
                ((ELCOR2DATA)SelectedObject).RychlostRS232 = Convert.ToByte(((ComboBoxItem)SpeedBackupCombo.SelectedItem).Tag);
            }

            // Tag 0 is the "none" item. Tag n is shown as 800 + n, so picking 801 stores IdHesla
            // 1.
            if (sender == ModbusSlaveCombo)
            {
                ((ELCOR2DATA)SelectedObject).IdHesla = Convert.ToByte(((ComboBoxItem)ModbusSlaveCombo.SelectedItem).Tag);
            }

            // The same State.IndexK values as the speed block above pick which protocol field is
            // written: 1 is the IR head, 2 to 4 are channels 0 to 2.
            if (sender == ProtocolCombo)
            {
                if (State.IndexK == 1)
                {
                    // On the IR head, a device with Umi_ELCOR3 keeps its own IR protocol field.
                    // Other devices store it in the general Protokol.
                    if (((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
                    {
                        // The Tag is unboxed straight to PROTOCOLS, so each item's Tag must hold a
                        // value of that enum's type.
                        ParamTree.SystemData.Protokol_IRHlavice = (PROTOCOLS)((ComboBoxItem)ProtocolCombo.SelectedItem).Tag;
                    }
                    else
                    {
                        ParamTree.SystemData.Protokol = (PROTOCOLS)((ComboBoxItem)ProtocolCombo.SelectedItem).Tag;
                    }
                }
                if (State.IndexK == 2)
                {
                    ParamTree.SystemData.Protokol_0 = (PROTOCOLS)((ComboBoxItem)ProtocolCombo.SelectedItem).Tag;
                }
                if (State.IndexK == 3)
                {
                    ParamTree.SystemData.Protokol_1 = (PROTOCOLS)((ComboBoxItem)ProtocolCombo.SelectedItem).Tag;
                }
                if (State.IndexK == 4)
                {
                    ParamTree.SystemData.Protokol_2 = (PROTOCOLS)((ComboBoxItem)ProtocolCombo.SelectedItem).Tag;
                }
                // The IR visibility depends on the protocols just stored, so it is refreshed after
                // them.
                UpdateIrVisibility();
            }

            // The two items built by PopulateCombos carry Tags 0 and 3, so only those two protocol
            // values can be stored from this list.
            if (sender == ProtocolTypeCombo)
            {
                ((ELCOR2DATA)SelectedObject).Protokol = (PROTOCOLS)((ComboBoxItem)ProtocolTypeCombo.SelectedItem).Tag;
            }

            // Items here carry DisplayItem tags built by PopulateObjectCombo: index 0 for none,
            // Cislo + 1 for a quantity, and 3 for the extra entry.
            if (sender == ModemBitComboBox && ModemBitComboBox.SelectedItem != null)
            {
                // ApplyModemBits reads the selection itself and applies it.
                ApplyModemBits();
            }

            if (sender == MeterTypeCombo)
            {
                // Tags come from MeterTypeCodes in PopulateCombos, so the stored TypModemu is that
                // code, not the item's position.
                TYPMODEMU modemType = (TYPMODEMU)Convert.ToByte(((ComboBoxItem)MeterTypeCombo.SelectedItem).Tag);
                ((MODEMDATA)SelectedObject).TypModemu = modemType;
                // Only GPRS and GSM enable the SMS send flag. A modem type not listed here leaves
                // the flag unchanged.
                switch (modemType)
                {
                    // Each case names one modem type. Only the GPRS and GSM cases pass true.
                    case TYPMODEMU.ZADNY:
                        SetSmsSendFlag(false);
                        break;
                    case TYPMODEMU.ANALOGOVY:
                        SetSmsSendFlag(false);
                        break;
                    case TYPMODEMU.ETHERNET:
                        SetSmsSendFlag(false);
                        break;
                    case TYPMODEMU.GPRS:
                        SetSmsSendFlag(true);
                        break;
                    case TYPMODEMU.RADIO:
                        SetSmsSendFlag(false);
                        break;
                    case TYPMODEMU.GSM:
                        SetSmsSendFlag(true);
                        break;
                    case TYPMODEMU.LTE:
                        SetSmsSendFlag(false);
                        break;
                }
                // Refreshed after the type and flag are stored, so the panel reflects both.
                RefreshModemPanel();
            }

            // The index itself is stored, so the list order must follow TYPAUTHENTIC.
            if (sender == AuthenticationCombo)
            {
                ((MODEMDATA)SelectedObject).ModAutentizace = (TYPAUTHENTIC)AuthenticationCombo.SelectedIndex;
            }

            // The list position is stored as the period code, then the modem panel is rebuilt to
            // show it.
            if (sender == LogPeriodCombo)
            {
                ((MODEMDATA)SelectedObject).PeriodaPosilaniRegistrDiagn = (byte)LogPeriodCombo.SelectedIndex;
                RefreshModemPanel();
            }

            // The two type checks are independent, and the position is stored as the decimal
            // count. Position 3, for example, stores 3. Propagation to derived quantities runs for
            // every selected object, even one matching neither type.
            if (sender == DecimalsCombo)
            {
                if (SelectedObject is VELICINADESETINYDATA)
                {
                    ((VELICINADESETINYDATA)SelectedObject).Desetiny = Convert.ToByte(DecimalsCombo.SelectedIndex);
                }
                if (SelectedObject is VELICINAJEDNDESETINYDATA)
                {
                    ((VELICINAJEDNDESETINYDATA)SelectedObject).Desetiny = Convert.ToByte(DecimalsCombo.SelectedIndex);
                    // Only the VELICINAJEDNDESETINYDATA path refreshes the counter label.
                    UpdateCounterLabel();
                }
                ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
            }

            // unitCombo here and UnitCombo below are different controls. This one edits analog
            // quantities, the other edits energy quantities.
            if (sender == unitCombo)
            {
                // Nothing is written on a first fill, where nothing was removed, or when the
                // replaced item's tag was 0. The unit is stored only when replacing an item with a
                // nonzero tag.
                if (e.RemovedItems is object[] && ((object[])e.RemovedItems).Length != 0)
                {
                    // The replaced unit's tag is kept in previousUnitTag beyond this handler.
                    previousUnitTag = Convert.ToByte(((ComboBoxItem)e.RemovedItems[0]).Tag);
                    // The tag check uses the item being replaced, not the new one. Switching away
                    // from a Tag 0 item therefore writes nothing.
                    if (previousUnitTag != 0 && unitCombo.Items.Count != 0)
                    {
                        ((ANALOGDATA)SelectedObject).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)unitCombo.SelectedItem).Tag);
                        ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)unitCombo.SelectedItem).Content.ToString();
                        // The analog view is reloaded from the object after both unit fields are
                        // set, so it shows the new unit.
                        LoadAnalogDetails((ANALOGDATA)SelectedObject);
                    }
                }
            }

            // The selected item's Tag becomes the unit code and its Content text becomes the
            // stored unit name, so both must describe the same unit.
            if (sender == UnitCombo)
            {
                if (UnitCombo.SelectedItem != null)
                {
                    if (SelectedObject is ENERGIEDATA)
                    {
                        ((ENERGIEDATA)SelectedObject).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)UnitCombo.SelectedItem).Tag);
                        ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)UnitCombo.SelectedItem).Content.ToString();
                        // With UmiUpravyUS_JednoTlacitko the energy digit is fixed at 1. Otherwise
                        // it is recalculated from the new unit.
                        if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                        {
                            ((VELICINADIGITDOUBLEDATA)SelectedObject).Digit = 1d;
                        }
                        else
                        {
                            ((ENERGIEDATA)SelectedObject).VypoctiEnergieDigit();
                        }
                        // Derived quantities are refreshed after the digit is settled on either
                        // branch. This call passes false, as the CITACPREPDATA path does, while
                        // most other paths pass true.
                        ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, false);
                    }
                }
            }

            // Each type block below stores the Tag as TypJednotky and the Content text as
            // Jednotky. It then recomputes digits, passes them on to derived quantities, and
            // reloads that type's view.
            if (sender == ImpulseTypeCombo)
            {
                if (ImpulseTypeCombo.SelectedItem != null)
                {
                    // Unit changes from this list are applied only when UmiUpravyUS_JednoTlacitko
                    // is set. Otherwise the selection is left unhandled.
                    if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                    {
                        // Unhooked for the whole type block and re-hooked at its end. The
                        // Load/Show methods repopulate views that may set this combo's selection.
                        ImpulseTypeCombo.SelectionChanged -= OnSelectionChanged;
                        // Counters also recompute the base display digit for flow after the
                        // counter digit.
                        if (SelectedObject is CITACDATA)
                        {
                            ((CITACDATA)SelectedObject).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Content.ToString();
                            ((OBJEKTDATA)SelectedObject).VypoctiCitacDigit();
                            ((VELICINADATA)SelectedObject).VypoctiPrutokZakladniZobrazovaciDigit();
                            ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                            // The meter view is reloaded with the handler still unhooked.
                            LoadMeterSettings((CITACDATA)SelectedObject);
                        }
                        if (SelectedObject is CITACPREPDATA)
                        {
                            ((CITACPREPDATA)SelectedObject).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Content.ToString();
                            ((OBJEKTDATA)SelectedObject).VypoctiCitacDigit();
                            // The converted counter passes false here, where the counter and flow
                            // paths pass true.
                            ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, false);
                            // LoadPrepCalculator redraws the converted-counter view after the unit
                            // change.
                            LoadPrepCalculator((CITACPREPDATA)SelectedObject);
                        }
                        if (SelectedObject is PRUTOKDATA)
                        {
                            ((PRUTOKDATA)SelectedObject).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Content.ToString();
                            ((OBJEKTDATA)SelectedObject).VypoctiCitacDigit();
                            ((VELICINADATA)SelectedObject).VypoctiPrutokZakladniZobrazovaciDigit();
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Content.ToString();
                            ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                            // The flow view is reloaded after the derived values are updated.
                            LoadFlowValues((PRUTOKDATA)SelectedObject);
                        }
                        if (SelectedObject is PRUTOKPREPDATA)
                        {
                            ((PRUTOKPREPDATA)SelectedObject).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)ImpulseTypeCombo.SelectedItem).Content.ToString();
                            ((OBJEKTDATA)SelectedObject).VypoctiCitacDigit();
                            ((PRUTOKPREPDATA)SelectedObject).VypoctiPrutokPrepZakladniDigit();
                            // The converted-flow path uses VypoctiPrutokPrepZakladniDigit instead
                            // of the plain flow digit method.
                            ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                            ShowFlowPrepSettings((PRUTOKPREPDATA)SelectedObject);
                        }
                        // The handler is re-attached only if the type block above completes.
                        ImpulseTypeCombo.SelectionChanged += OnSelectionChanged;
                    }
                }
            }

            // The pressure unit code and its display text are stored together as system defaults,
            // then RefreshUnitLabels redraws labels that show them.
            if (sender == PressureUnitComboBox)
            {
                if (PressureUnitComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.TypTlakDefaultJednotka = (UNIT)Convert.ToByte(((ComboBoxItem)PressureUnitComboBox.SelectedItem).Tag);
                    ParamTree.SystemData.TlakDefaultJednotka = ((ComboBoxItem)PressureUnitComboBox.SelectedItem).Content.ToString();
                    RefreshUnitLabels();
                }
            }

            // This mirrors the pressure block for the temperature default unit.
            if (sender == TemperatureUnitComboBox)
            {
                if (TemperatureUnitComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.TypTeplotaDefaultJednotka = (UNIT)Convert.ToByte(((ComboBoxItem)TemperatureUnitComboBox.SelectedItem).Tag);
                    ParamTree.SystemData.TeplotaDefaultJednotka = ((ComboBoxItem)TemperatureUnitComboBox.SelectedItem).Content.ToString();
                    RefreshUnitLabels();
                }
            }

            if (sender == CombustionHeatUnitComboBox)
            {
                // The unit selections are applied before the energy digits are recalculated, so
                // every ENERGIE and ENERGIEPREP object sees the new unit.
                ApplyUnitSelections();
                if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                {
                    // Every ENERGIE and ENERGIEPREP object in the tree is recalculated, not only
                    // the selected one. Each is iterated as ENERGIEDATA.
                    foreach (ENERGIEDATA energy in ParamTree.ListOfAll(k => k.Typ.In(new TYP[] { TYP.ENERGIE, TYP.ENERGIEPREP })))
                    {
                        energy.VypoctiEnergieDigit();
                    }
                }
            }

            // The boiler-water unit change applies the unit selections but triggers no digit
            // recalculation.
            if (sender == BoilerWaterUnitComboBox)
            {
                ApplyUnitSelections();
            }

            // The Tag and text go to the Vyska default fields, then RefreshUnitLabels redraws the
            // labels.
            if (sender == EnergyUnitComboBox)
            {
                if (EnergyUnitComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.TypVyskaDefaultJednotka = (UNIT)Convert.ToByte(((ComboBoxItem)EnergyUnitComboBox.SelectedItem).Tag);
                    ParamTree.SystemData.VyskaDefaultJednotka = ((ComboBoxItem)EnergyUnitComboBox.SelectedItem).Content.ToString();
                    RefreshUnitLabels();
                }
            }

            // The Tag is stored as PlynarenskaHodina. The items come from
            // FillIntegerItems(HourCombo, 0, 24) in PopulateCombos.
            if (sender == HourCombo)
            {
                ParamTree.SystemData.PlynarenskaHodina = Convert.ToByte(((ComboBoxItem)HourCombo.SelectedItem).Tag);
            }

            if (sender == InputCombo)
            {
                // UpdateInputSelection runs before the null check, so it also runs when the list
                // has no selection.
                UpdateInputSelection();
                if (InputCombo.SelectedItem != null)
                {
                    // A null Tag marks an item with no input, and the flags are validated only for
                    // counters and flows.
                    if (((ComboBoxItem)InputCombo.SelectedItem).Tag != null && (SelectedObject is CITACDATA || SelectedObject is PRUTOKDATA))
                    {
                        // The input flags are checked before the meter view is reloaded. Only a
                        // CITACDATA object is then reloaded.
                        ValidateInputFlags();
                        // The meter view is reloaded with the handler unhooked, because reloading
                        // sets this combo's selection.
                        if (SelectedObject is CITACDATA)
                        {
                            InputCombo.SelectionChanged -= OnSelectionChanged;
                            LoadMeterSettings((CITACDATA)SelectedObject);
                            InputCombo.SelectionChanged += OnSelectionChanged;
                        }
                    }
                }
                // These two calls run on every InputCombo event that passed the gate, whatever
                // branch was taken above.
                RefreshSelectedItemDisplay();
                ResetEquationSelection();
            }

            // Events from these two combos are handled only after the control has loaded.
            if ((PrimaryCombo.IsLoaded && sender == PrimaryCombo) || (ModeCombo4.IsLoaded && sender == ModeCombo4))
            {
                // The PrimaryCombo pick binds the setpoint's address through BindSetpointAddress
                // and then refreshes the diagnostic status for the setpoint.
                if (sender == PrimaryCombo && PrimaryCombo.SelectedItem != null)
                {
                    BindSetpointAddress(SelectedObject, PrimaryCombo);
                    RefreshSelectedItemDisplay();
                    UpdateDiagnosticStatus((SETPOINTDATA)SelectedObject);
                }
                // The selected item's Tag must be an OBJEKTCISLODATA. It becomes the setpoint's
                // second quantity address.
                if (sender == ModeCombo4 && ModeCombo4.SelectedItem != null)
                {
                    ((SETPOINTDATA)SelectedObject).AdresaDatVeliciny2.Update((OBJEKTCISLODATA)((ComboBoxItem)ModeCombo4.SelectedItem).Tag);
                    RefreshSelectedItemDisplay();
                }
                // The description and the setpoint panel are refreshed for either combo, even when
                // the changed one has no selection.
                UpdateDescription();
                UpdateSetpointPanel((SETPOINTDATA)SelectedObject);
            }

            // Index 0 clears Bit_Aktivni and index 1 sets it. Any other index leaves the bit
            // unchanged, and the object is then treated as a SETPOINTDATA for the panel refresh.
            if (sender == ModemTypeCombo)
            {
                // UpdateDescription runs before Bit_Aktivni is written.
                UpdateDescription();
                if (ModemTypeCombo.SelectedIndex == 0)
                {
                    ((VELICINADATA)SelectedObject).Bit_Aktivni = false;
                }
                if (ModemTypeCombo.SelectedIndex == 1)
                {
                    ((VELICINADATA)SelectedObject).Bit_Aktivni = true;
                }
                UpdateSetpointPanel((SETPOINTDATA)SelectedObject);
            }

            // Only impulse outputs and binary quantities are handled. For any other object, or an
            // index other than 0 or 1, nothing is written.
            if (sender == ActiveCombo)
            {
                if (SelectedObject != null && SelectedObject is IMPVYSTUPDATA)
                {
                    if (ActiveCombo.SelectedIndex == 0)
                    {
                        ((VELICINADATA)SelectedObject).Bit_Aktivni = false;
                    }
                    if (ActiveCombo.SelectedIndex == 1)
                    {
                        ((VELICINADATA)SelectedObject).Bit_Aktivni = true;
                    }
                }
                if (SelectedObject != null && SelectedObject is VELICINABINDATA)
                {
                    if (ActiveCombo.SelectedIndex == 0)
                    {
                        ((VELICINADATA)SelectedObject).Bit_Aktivni = false;
                    }
                    if (ActiveCombo.SelectedIndex == 1)
                    {
                        ((VELICINADATA)SelectedObject).Bit_Aktivni = true;
                    }
                }
            }

            // The handler stays unhooked for this whole block, because the equation edits and view
            // reloads below can set NameCombo's selection.
            if (sender == NameCombo)
            {
                ((ComboBox)sender).SelectionChanged -= OnSelectionChanged;
                // The first part handles equations for device inputs. It runs when ExpandToggle is
                // checked, or in the Extended view on a VSTUPZARIZENI object.
                if (ExpandToggle.IsChecked == true || (hostWindow.CurrentViewState == AppConstants.ViewMode.Extended && SelectedObject.Typ == TYP.VSTUPZARIZENI))
                {
                    if (NameCombo.SelectedIndex == 0)
                    {
                        // Index 0 means no equation. The equation bound to the previously selected
                        // object, read from RemovedItems, is removed from the tree.
                        if (e.RemovedItems.Count > 0)
                        {
                            // The removed item's Tag must be an OBJEKTCISLODATA.
                            // FindEquationForObject receives it and returns null when no equation
                            // refers to it.
                            var removedEquation = FindEquationForObject((OBJEKTCISLODATA)((ComboBoxItem)e.RemovedItems[0]).Tag);
                            if (removedEquation != null)
                            {
                                // The equation is removed through its tree node, so it leaves the
                                // parameter tree and not only this list.
                                TryRemoveNode(removedEquation.OwnerTreeNodeStructure);
                            }
                        }
                    }
                    else
                    {
                        // The Tag is read with a null-conditional before the null check below, so
                        // an empty selection yields null here instead of throwing.
                        object selected = ((ComboBoxItem)NameCombo.SelectedItem)?.Tag;
                        if (NameCombo.SelectedItem != null)
                        {
                            if (selected is ZARIZENIDATA)
                            {
                                // Picking a device does not bind the device itself. A new input of
                                // the header type is added under the device's tree node at the
                                // slot JeVolnyVstup reports free. The combo item's Content and Tag
                                // are then rewritten to that new input, so a later pick of the
                                // same entry refers to the created input.
                                var headerType = GetTypeForHeaderIndex(5);
                                var node = ((OBJEKTDATA)selected).OwnerTreeNodeStructure;
                                // JeVolnyVstup is asked for a free slot of that type with -1 as
                                // its second argument. Its result is cast to byte and passed as
                                // the slot to node.Add.
                                OBJEKTCISLODATA created = (OBJEKTCISLODATA)node.Add(headerType, (byte)node.JeVolnyVstup(headerType, -1));
                                selected = created;
                                ((ComboBoxItem)NameCombo.SelectedItem).Content = string.Concat(created.Oznaceni, StringLookup.Get(-787202851), created.Nazev);
                                ((ComboBoxItem)NameCombo.SelectedItem).Tag = created;
                            }
                            // selected is either the original item Tag, which must be a
                            // VELICINADATA, or the input just created. BuildFormulaExpression
                            // builds the formula as a Device value.
                            BuildFormulaExpression((VELICINADATA)selected, AppConstants.ValueKind.Device);
                        }
                    }
                    // The description and the object's view are refreshed even when index 0
                    // removed an equation, so the removal shows at once.
                    UpdateDescription();
                    RefreshForObject(SelectedObject);
                }
                // The second part handles outputs. It runs when GasToggle4 is checked or the
                // selected object is an analog or impulse output. Both parts can run in one event.
                if (GasToggle4.IsChecked == true || SelectedObject.Typ.In(new TYP[] { TYP.VELICINAANALVYSTUP, TYP.IMPVYSTUP }))
                {
                    if (NameCombo.SelectedItem != null)
                    {
                        // Any existing equation for this object is removed before a new one is
                        // built, so each object keeps at most one.
                        var equation = FindEquationForObject((OBJEKTCISLODATA)SelectedObject);
                        if (equation != null)
                        {
                            TryRemoveNode(equation.OwnerTreeNodeStructure);
                        }
                        // Index 0 hides both value panels. Any other index shows them empty for an
                        // analog and builds a fresh formula.
                        if (NameCombo.SelectedIndex == 0)
                        {
                            firstValuePanel.Visibility = Visibility.Collapsed;
                            secondValuePanel.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            if (SelectedObject.Typ == TYP.VELICINAANALVYSTUP)
                            {
                                firstValueTextBox.Text = string.Empty;
                                secondValueTextBox.Text = string.Empty;
                                firstValuePanel.Visibility = Visibility.Visible;
                                secondValuePanel.Visibility = Visibility.Visible;
                            }
                            // Only the two output types build a formula. Any other type removes
                            // the old equation and builds nothing.
                            switch (SelectedObject.Typ)
                            {
                                case TYP.VELICINAANALVYSTUP:
                                    BuildFormulaExpression((VELICINADATA)SelectedObject, AppConstants.ValueKind.Analog);
                                    break;
                                case TYP.IMPVYSTUP:
                                    BuildFormulaExpression((VELICINADATA)SelectedObject, AppConstants.ValueKind.ImpulseOutput);
                                    break;
                            }
                        }
                        // The view is redrawn after the old equation is gone and any new one is
                        // built.
                        RefreshForObject(SelectedObject);
                    }
                }
                // These reloads depend only on the object type, not on the toggles, so an output's
                // view is refreshed on every NameCombo pick.
                if (SelectedObject.Typ == TYP.IMPVYSTUP)
                {
                    LoadImpulseOutputData((IMPVYSTUPDATA)SelectedObject);
                }
                if (SelectedObject.Typ == TYP.VELICINAANALVYSTUP)
                {
                    LoadAnalogDetails((ANALOGDATA)SelectedObject);
                }
                // The equation label is refreshed only in the Basic view.
                if (hostWindow.CurrentViewState == AppConstants.ViewMode.Basic)
                {
                    UpdateEquationLabel();
                }
                // The reload above (LoadInputOptions) attaches the handler again; it is detached first so that it is attached once.
                ((ComboBox)sender).SelectionChanged -= OnSelectionChanged;
                ((ComboBox)sender).SelectionChanged += OnSelectionChanged;
            }

            if (sender == DensityCombo)
            {
                // The index itself is stored, so the list order defines the stored codes.
                ParamTree.SystemData.PodminkyProHutnotu = (byte)DensityCombo.SelectedIndex;
            }

            if (sender == CalorificConditionBox)
            {
                // As for density, the list position is the stored condition code.
                ParamTree.SystemData.PodminkyProSpalneTeplo = (byte)CalorificConditionBox.SelectedIndex;
            }

            // ConstantACombo is filled by FillIntegerItems with bounds 0 and 32, and its Tag is
            // stored as the billing archive day.
            if (sender == ConstantACombo)
            {
                ParamTree.SystemData.ArchivFakturaceDen = Convert.ToByte(((ComboBoxItem)ConstantACombo.SelectedItem).Tag);
            }

            // ConstantBCombo is filled with bounds 0 and 13, and its Tag is stored as the billing
            // archive month.
            if (sender == ConstantBCombo)
            {
                ParamTree.SystemData.ArchivFakturaceMesic = Convert.ToByte(((ComboBoxItem)ConstantBCombo.SelectedItem).Tag);
            }

            // The stored period is the item Tag that hostWindow.FillComboBox gave it, not the list
            // position.
            if (sender == BillingPeriodCombo)
            {
                ParamTree.SystemData.ArchivFakturacePerioda = Convert.ToByte(((ComboBoxItem)BillingPeriodCombo.SelectedItem).Tag);
            }

            // The minute of the billing switch time is the item Tag from
            // FillIntegerItems(MinuteCombo, 0, 60).
            if (sender == MinuteCombo)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceMin = Convert.ToByte(((ComboBoxItem)MinuteCombo.SelectedItem).Tag);
            }

            // DayCombo Tags are one more than the hour shown. The header item has Tag 0, so
            // picking hour 6 stores 7, and the header stores 0.
            if (sender == DayCombo)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceHod = Convert.ToByte(((ComboBoxItem)DayCombo.SelectedItem).Tag);
            }

            // The day and month of the switch come from lists filled with bounds 0 to 32 and 0 to
            // 13.
            if (sender == ConstantCCombo)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceDen = Convert.ToByte(((ComboBoxItem)ConstantCCombo.SelectedItem).Tag);
            }

            if (sender == ConstantDCombo)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceMes = Convert.ToByte(((ComboBoxItem)ConstantDCombo.SelectedItem).Tag);
            }

            // YearCombo Tag n shows year 2009 + n, with 0 for inactive. Picking 2020 therefore
            // stores 11.
            if (sender == YearCombo)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceRok = Convert.ToByte(((ComboBoxItem)YearCombo.SelectedItem).Tag);
            }

            // Tags equal list positions, including the collapsed entries 5, 6, 8 and 9, so the
            // position is the FA_BILL code.
            if (sender == DateTimeTypeCombo)
            {
                ParamTree.SystemData.PricinaPrepnutiFakturace = (FA_BILL)Convert.ToByte(((ComboBoxItem)DateTimeTypeCombo.SelectedItem).Tag);
            }

            // The depth fields exist on two client types. For any other selected object, the three
            // Depth lists write nothing.
            if (sender == ConstantECombo)
            {
                if (SelectedObject is FTPKLIENTDATA)
                {
                    ((FTPKLIENTDATA)SelectedObject).Depth_Day = Convert.ToByte(((ComboBoxItem)ConstantECombo.SelectedItem).Tag);
                }
                if (SelectedObject is DAESUNGKLIENTDATA)
                {
                    ((DAESUNGKLIENTDATA)SelectedObject).Depth_Day = Convert.ToByte(((ComboBoxItem)ConstantECombo.SelectedItem).Tag);
                }
            }

            if (sender == ConstantFCombo)
            {
                if (SelectedObject is FTPKLIENTDATA)
                {
                    ((FTPKLIENTDATA)SelectedObject).Depth_Hour = Convert.ToByte(((ComboBoxItem)ConstantFCombo.SelectedItem).Tag);
                }
                if (SelectedObject is DAESUNGKLIENTDATA)
                {
                    ((DAESUNGKLIENTDATA)SelectedObject).Depth_Hour = Convert.ToByte(((ComboBoxItem)ConstantFCombo.SelectedItem).Tag);
                }
            }

            if (sender == ConstantGCombo)
            {
                if (SelectedObject is FTPKLIENTDATA)
                {
                    ((FTPKLIENTDATA)SelectedObject).Depth_Minute = Convert.ToByte(((ComboBoxItem)ConstantGCombo.SelectedItem).Tag);
                }
                if (SelectedObject is DAESUNGKLIENTDATA)
                {
                    ((DAESUNGKLIENTDATA)SelectedObject).Depth_Minute = Convert.ToByte(((ComboBoxItem)ConstantGCombo.SelectedItem).Tag);
                }
            }

            // The DST region and date format are stored by unboxing each item's Tag to its enum
            // type.
            if (sender == DstCombo)
            {
                ParamTree.SystemData.RegionDST = (REGIONDST)((ComboBoxItem)DstCombo.SelectedItem).Tag;
            }

            if (sender == DateFormatCombo)
            {
                ParamTree.SystemData.DateFormat = (FORMATDST)((ComboBoxItem)DateFormatCombo.SelectedItem).Tag;
            }

            if (sender == SourceCombo)
            {
                // SourceCombo.Tag holds the owner's TYP, and the selected item's Tag holds the
                // source object. A Tag that is not a TYP skips the address update but still runs
                // the rebuilds below.
                if (SourceCombo.Tag != null && SourceCombo.SelectedItem != null)
                {
                    // The selected item's Tag must be an OBJEKTCISLODATA, the object that becomes
                    // the new source.
                    OBJEKTCISLODATA source = (OBJEKTCISLODATA)((ComboBoxItem)SourceCombo.SelectedItem).Tag;
                    object ownerType = SourceCombo.Tag;
                    if (ownerType is TYP)
                    {
                        // Owner types not listed in the switch skip the address update, but the
                        // rebuilds after the switch still run.
                        switch ((TYP)ownerType)
                        {
                            case TYP.ROVNICE:
                                ((ROVNICEDATA)SelectedObject).AdresaDatVeliciny.Update(source);
                                break;
                            case TYP.CITACPREP:
                                ((CITACPREPDATA)SelectedObject).AdresaDatCitace.Update(source);
                                break;
                            case TYP.KOMPRESPREP:
                                ((KOMPRESDATA)SelectedObject).AdresaDatPrepoctu.Update(source);
                                break;
                            case TYP.CITACNAHR:
                                ((CITACNAHRDATA)SelectedObject).AdresaDatCitace.Update(source);
                                break;
                            case TYP.CITACKOR:
                                ((CITACKORDATA)SelectedObject).AdresaDatCitace.Update(source);
                                break;
                            case TYP.CITACPREPNAHR:
                                ((CITACPREPNAHRDATA)SelectedObject).AdresaDatCitace.Update(source);
                                break;
                            case TYP.ENERGIE:
                            case TYP.ENERGIEPREP:
                                ((ENERGIEDATA)SelectedObject).AdresaDatCitace.Update(source);
                                break;
                            case TYP.PRUTOKPREP:
                            case TYP.PRUTOKPREPNAHR:
                                ((PRUTOKPREPDATA)SelectedObject).AdresaDatPrutoku_CitacePrep.Update(source);
                                break;
                            case TYP.DIAGNOSTIKA:
                                // For diagnostics, index 0 means unbound, and the binary address
                                // is cleared with null.
                                if (SourceCombo.SelectedIndex == 0)
                                {
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin1.Update((OBJEKTCISLODATA)null);
                                }
                                else
                                {
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin1.Update(source);
                                }
                                break;
                            case TYP.ANALOGTIMESTAT:
                            case TYP.ANALOGTIMESTATPREP:
                                ((ANALOGTIMESTATDATA)SelectedObject).AdresaDatVeliciny.Update(source);
                                break;
                            case TYP.CITACSTAT:
                            case TYP.CITACPREPSTAT:
                                ((CITACSTATDATA)SelectedObject).AdresaDatVeliciny.Update(source);
                                break;
                            case TYP.CITACROZDIL:
                            case TYP.CITACPREPROZDIL:
                                ((CITACROZDILDATA)SelectedObject).AdresaDatCitace.Update(source);
                                break;
                            case TYP.CITACTARIF:
                            case TYP.CITACPREPTARIF:
                            case TYP.CITACTARIFNAHR:
                                ((CITACTARIFDATA)SelectedObject).AdresaDatCitace.Update(source);
                                break;
                        }
                    }
                    // The address change is applied first. The hidden parameter links and paired
                    // counters are then rebuilt from the updated address, and derived values are
                    // refreshed before the labels are redrawn.
                    ParamTree.RebuildSkryteVazbyParametru();
                    ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, false);
                    ParamTree.RebuildParoveCitace();
                    // UpdateValueLabels receives SourceCombo so it can redraw the labels for this
                    // list.
                    UpdateValueLabels(SourceCombo);
                    RefreshSelectedItemDisplay();
                }
            }

            // ConversionCombo binds the second address of the same owner. It runs none of the tree
            // rebuilds that the source list runs.
            if (sender == ConversionCombo)
            {
                if (ConversionCombo.Tag != null && ConversionCombo.SelectedItem != null)
                {
                    OBJEKTCISLODATA conversion = (OBJEKTCISLODATA)((ComboBoxItem)ConversionCombo.SelectedItem).Tag;
                    // The owner type is read from SourceCombo.Tag, so both address lists are
                    // dispatched on the same TYP.
                    object ownerType = SourceCombo.Tag;
                    if (ownerType is TYP)
                    {
                        // Only three owner types have a second address here. Any other type just
                        // redraws the labels.
                        switch ((TYP)ownerType)
                        {
                            case TYP.CITACPREP:
                                ((CITACPREPDATA)SelectedObject).AdresaDatPrepoctu.Update(conversion);
                                break;
                            case TYP.PRUTOKPREP:
                                ((PRUTOKPREPDATA)SelectedObject).AdresaDatPrepoctu.Update(conversion);
                                break;
                            case TYP.DIAGNOSTIKA:
                                // For diagnostics, index 0 clears the second binary address.
                                if (ConversionCombo.SelectedIndex == 0)
                                {
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin2.Update((OBJEKTCISLODATA)null);
                                }
                                else
                                {
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin2.Update(conversion);
                                }
                                break;
                        }
                    }
                    UpdateValueLabels(ConversionCombo);
                    RefreshSelectedItemDisplay();
                }
            }

            // WindowTypeCombo Tags come from WindowTypes, read in parallel with TxtPoleTypOkna,
            // and are unboxed to TYPOKNA.
            if (sender == WindowTypeCombo)
            {
                if (WindowTypeCombo.SelectedItem != null)
                {
                    ((OKNODATA)SelectedObject).TypOkna = (TYPOKNA)((ComboBoxItem)WindowTypeCombo.SelectedItem).Tag;
                }
            }

            // CallMapCombo Tags are the item positions cast to VOLANINA when the list is filled.
            if (sender == CallMapCombo)
            {
                if (CallMapCombo.SelectedItem != null)
                {
                    ((OKNODATA)SelectedObject).VolaniMapa = (VOLANINA)((ComboBoxItem)CallMapCombo.SelectedItem).Tag;
                }
            }

            if (sender == RegionCombo)
            {
                if (RegionCombo.SelectedItem != null)
                {
                    // GetSelectedTag reads the region from the host window, so the value comes
                    // from the item's Tag and not from its position.
                    REGIONPOUZITI region = (REGIONPOUZITI)hostWindow.GetSelectedTag(RegionCombo);
                    ParamTree.SystemData.RegionPouziti = region;
                    // The composition items are rebuilt after the new region is stored, so they
                    // are based on that region.
                    UpdateCompositionItems();
                    // The warning only informs. The region stays set to CMI.
                    if (region == REGIONPOUZITI.CMI)
                    {
                        hostWindow.ShowMessage(CommonCore.Properties.Resources.sZmenaGenericNaCMI);
                    }
                    // The region settings, the combustion-heat unit list and the schema buttons
                    // are refreshed after any region change, not only a change to CMI.
                    RefreshRegionSettings();
                    // The combustion-heat unit list is refilled after a region change, with MJm3
                    // as the default and the stored unit preselected.
                    FillUnitComboWithSelection(CombustionHeatUnitComboBox, UNIT.MJm3, ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
                    UpdateSchemaButtons();
                    // With UmiUpravyUS_JednoTlacitko, a region change clears Bit_SupeKompres on
                    // every KOMPRES object.
                    if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                    {
                        foreach (KOMPRESDATA compress in ParamTree.ListOfAll(k => k.Typ == TYP.KOMPRES))
                        {
                            compress.Bit_SupeKompres = false;
                        }
                    }
                }
            }

            if (sender == ConnectionCombo1)
            {
                // The index is checked after the flag is set. Index 0 asks for confirmation, 1
                // clears the input, and any later index binds the input in its Tag.
                if (ConnectionCombo1.SelectedItem != null)
                {
                    ((MODEMDATA)SelectedObject).Bit_VypinatModem = true;
                    // Bit_VypinatModem is set true before the index is checked. Only a confirmed
                    // "Yes" on index 0 turns it back off. If the user declines, the index is put
                    // back to 1 with the handler unhooked, and the index-1 branch below then still
                    // runs: it clears the input address and leaves the flag true.
                    if (ConnectionCombo1.SelectedIndex == 0)
                    {
                        // The confirmation text is built from two resource strings joined by a
                        // separator.
                        if (hostWindow.AskUserConfirmation(string.Concat(ResourceString.GetString(StringLookup.Get(-787202002)), StringLookup.Get(-787202603), ResourceString.GetString(StringLookup.Get(-787202044)))) == EventReturn.Yes)
                        {
                            ((MODEMDATA)SelectedObject).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)null);
                            ((MODEMDATA)SelectedObject).Bit_VypinatModem = false;
                        }
                        else
                        {
                            // Setting the index from code here does not re-enter the handler. The
                            // checks below then see index 1.
                            ConnectionCombo1.SelectionChanged -= OnSelectionChanged;
                            ConnectionCombo1.SelectedIndex = 1;
                            ConnectionCombo1.SelectionChanged += OnSelectionChanged;
                        }
                    }
                    // Index 1 means no controlling input. Indexes above 1 carry the input object
                    // in their Tag.
                    if (ConnectionCombo1.SelectedIndex == 1)
                    {
                        ((MODEMDATA)SelectedObject).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)null);
                    }
                    // Items after index 1 must carry an OBJEKTCISLODATA Tag.
                    if (ConnectionCombo1.SelectedIndex > 1)
                    {
                        ((MODEMDATA)SelectedObject).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)((ComboBoxItem)ConnectionCombo1.SelectedItem).Tag);
                    }
                }
            }

            if (sender == ConnectionCombo2)
            {
                if (ConnectionCombo2.SelectedItem != null)
                {
                    // Index 0 means no output. Any other item binds its tagged object.
                    if (ConnectionCombo2.SelectedIndex == 0)
                    {
                        ((MODEMDATA)SelectedObject).AdresaVystBituOvlModemu.Update((OBJEKTCISLODATA)null);
                    }
                    else
                    {
                        ((MODEMDATA)SelectedObject).AdresaVystBituOvlModemu.Update((OBJEKTCISLODATA)((ComboBoxItem)ConnectionCombo2.SelectedItem).Tag);
                    }
                }
            }

            // Renumbering applies only to numbered objects. For any other object the address list
            // is ignored.
            if (SelectedObject != null && SelectedObject is OBJEKTCISLODATA)
            {
                if (sender == AddressCombo)
                {
                    // AddressCombo Tags run 0 to 254 and the number shown is one higher. Picking 8
                    // while Cislo is 3 stores Cislo 7, then calls ProhodZavislost(3).
                    if (AddressCombo.SelectedItem != null)
                    {
                        // A renumber runs only when the number actually changes. The new Cislo is
                        // stored first, then availability and number occupancy are recomputed.
                        // ProhodZavislost then receives the old number, which would be lost if
                        // Cislo were read later.
                        byte oldNumber = ((OBJEKTCISLODATA)SelectedObject).Cislo;
                        // Re-picking the current number does nothing, so no renumber runs.
                        if (oldNumber != Convert.ToByte(((ComboBoxItem)AddressCombo.SelectedItem).Tag))
                        {
                            ((OBJEKTCISLODATA)SelectedObject).Cislo = Convert.ToByte(((ComboBoxItem)AddressCombo.SelectedItem).Tag);
                            // Combo availability is recomputed before number occupancy is checked
                            // again.
                            UpdateComboAvailability();
                            ParamTree.ZjistiObsazeniCisel();
                            ((OBJEKTCISLODATA)SelectedObject).ProhodZavislost(oldNumber);
                            RefreshSelectedItemDisplay();
                        }
                    }
                }
            }

            // The device's port is stored, then the tree header and group header are rewritten
            // from Nazev and its inputs are reloaded.
            if (sender == SourceTypeComboBox)
            {
                if (SourceTypeComboBox.SelectedItem != null && SelectedObject is ZARIZENIDATA)
                {
                    ((ZARIZENIDATA)SelectedObject).Bit_PORT = (ZARIZENIPORT)((ComboBoxItem)SourceTypeComboBox.SelectedItem).Tag;
                    // This assumes the selected tree item's header is a StackPanel whose second
                    // child is the name TextBlock.
                    string deviceName = ((ZARIZENIDATA)SelectedObject).Nazev;
                    ((TextBlock)((StackPanel)((TreeViewItem)ErrorTree.SelectedItem).Header).Children[1]).Text = deviceName;
                    // The group header is set to the same name as the tree header.
                    OutputGroup.Header = deviceName;
                    // Unhooked while ConfigureInputs reloads the device's inputs, because that can
                    // set this combo's selection.
                    SourceTypeComboBox.SelectionChanged -= OnSelectionChanged;
                    ConfigureInputs((ZARIZENIDATA)SelectedObject);
                    SourceTypeComboBox.SelectionChanged += OnSelectionChanged;
                }
            }

            // The device language is the item Tag. The view for the selected object is then
            // redrawn.
            if (sender == LanguageCombo)
            {
                if (LanguageCombo.SelectedItem != null)
                {
                    ParamTree.SystemData.JazykPristroje = Convert.ToByte(((ComboBoxItem)LanguageCombo.SelectedItem).Tag);
                    RefreshForObject(SelectedObject);
                }
            }

            // SecondsCombo shows 360 for Tag 0, so picking 360 stores 0. Any other pick stores its
            // own value from 1 to 255.
            if (sender == SecondsCombo)
            {
                if (SecondsCombo.SelectedItem != null)
                {
                    ParamTree.SystemData.CasHlavnihoMenu = Convert.ToByte(((ComboBoxItem)SecondsCombo.SelectedItem).Tag);
                }
            }

            // NeverPeriodCombo Tag 0 means never. Other Tags equal the shown value, from 60 to
            // 255.
            if (sender == NeverPeriodCombo)
            {
                if (NeverPeriodCombo.SelectedItem != null)
                {
                    ParamTree.SystemData.CasIRHlavice = Convert.ToByte(((ComboBoxItem)NeverPeriodCombo.SelectedItem).Tag);
                }
            }

            // The Tag is unboxed to PREPINAC, so each item's Tag must hold a value of that enum's
            // type.
            if (sender == SwitchMeaningCombo)
            {
                if (SwitchMeaningCombo.SelectedItem != null)
                {
                    ParamTree.SystemData.Bit_VyznamPrepinace = (PREPINAC)((ComboBoxItem)SwitchMeaningCombo.SelectedItem).Tag;
                }
            }

            if (sender == CounterTypeCombo)
            {
                if (CounterTypeCombo.SelectedItem != null)
                {
                    // The first two entries switch display rolling off (0) or on (1). Any later
                    // entry instead binds its tagged object to AdresaBituChybaSite.
                    if (CounterTypeCombo.SelectedIndex == 0 || CounterTypeCombo.SelectedIndex == 1)
                    {
                        // For example, index 1 turns rolling on and index 0 turns it off.
                        ParamTree.SystemData.Bit_RolovatDisplay = CounterTypeCombo.SelectedIndex == 1;
                    }
                    else
                    {
                        // Items from index 2 onward must carry an OBJEKTCISLODATA Tag.
                        ParamTree.SystemData.AdresaBituChybaSite.Update((OBJEKTCISLODATA)((ComboBoxItem)CounterTypeCombo.SelectedItem).Tag);
                    }
                }
            }

            // FormatStruktury takes the item's Tag from the list filled from
            // AppConstants.ModelNames.
            if (sender == ModelCombo)
            {
                if (ModelCombo.SelectedItem != null)
                {
                    ((FTPKLIENTDATA)SelectedObject).FormatStruktury = Convert.ToByte(((ComboBoxItem)ModelCombo.SelectedItem).Tag);
                }
            }

            // The mode is stored on the time-synchronisation object first, then
            // RefreshRegionSettings redraws the settings that depend on it.
            if (sender == RegionCodeCombo)
            {
                if (RegionCodeCombo.SelectedItem != null)
                {
                    ((SYNCHRCASUDATA)SelectedObject).Mod = Convert.ToByte(((ComboBoxItem)RegionCodeCombo.SelectedItem).Tag);
                    RefreshRegionSettings();
                }
            }

            // Tags equal the shown value, 1 to 253, with the collapsed 0 item unreachable from the
            // drop-down.
            if (sender == ThresholdCombo && ThresholdCombo.SelectedItem != null)
            {
                // A tag above 10 only raises a warning. The user is still asked whether to write,
                // and either path continues.
                if (Convert.ToByte(((ComboBoxItem)ThresholdCombo.SelectedItem).Tag) > 10)
                {
                    // The warning text is built from two resource strings and one looked-up
                    // suffix.
                    hostWindow.ShowMessage(string.Concat(CommonCore.Properties.Resources.sPozor, CommonCore.Properties.Resources.sAdresaCidlaUpozorneni, StringLookup.Get(-787203266)));
                }
                // Yes writes the address to the sensor. No stores it only on the edited object.
                if (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sZapsatDoCidla) == EventReturn.Yes)
                {
                    // Slot 0 carries the newly chosen address and slot 1 the sensor's serial
                    // number. ReadDataAsync receives both.
                    defaultValues[0] = Convert.ToByte(((ComboBoxItem)ThresholdCombo.SelectedItem).Tag);
                    // The slot order is the one ReadDataAsync expects: address first, serial
                    // number second.
                    defaultValues[1] = ((TLAKELGASDATA)SelectedObject).VyrobniCislo;
                    // The handler is async void, so it yields to the UI while the sensor is
                    // addressed. The view is refreshed only when the result is
                    // TYPEERRORCOMMUNICATION.OK. On this path DISPLAYDATA.Adresa is not assigned
                    // here.
                    structReadData readResult = await ReadDataAsync(defaultValues);
                    // The result's dataObject is cast to TYPEERRORCOMMUNICATION. Any value other
                    // than OK leaves the view as it was.
                    if ((TYPEERRORCOMMUNICATION)readResult.dataObject == TYPEERRORCOMMUNICATION.OK)
                    {
                        RefreshForObject(SelectedObject);
                    }
                }
                else
                {
                    ((DISPLAYDATA)SelectedObject).Adresa = Convert.ToByte(((ComboBoxItem)ThresholdCombo.SelectedItem).Tag);
                    // Without confirmation, the address is kept on the display object and the view
                    // is redrawn to show it.
                    RefreshForObject(SelectedObject);
                }
            }

            // Unlike ThresholdCombo, this list stores the address directly without asking or
            // contacting the sensor.
            if (sender == IndexCombo)
            {
                if (IndexCombo.SelectedItem != null)
                {
                    ((DISPLAYDATA)SelectedObject).Adresa = Convert.ToByte(((ComboBoxItem)IndexCombo.SelectedItem).Tag);
                    RefreshForObject(SelectedObject);
                }
            }

            // SpeedCombo Tags are indexes into Constants.Rychlosti starting at 1, as for the
            // backup speed list.
            if (sender == SpeedCombo)
            {
                if (SpeedCombo.SelectedItem != null)
                {
                    ((PRISTROJMODBUSDATA)SelectedObject).RychlostRS232 = Convert.ToByte(((ComboBoxItem)SpeedCombo.SelectedItem).Tag);
                }
            }

            // FactorCombo shows 1 and 2 for Tags 0 and 1, so picking 2 stores the STOP_BITS value
            // 1.
            if (sender == FactorCombo)
            {
                if (FactorCombo.SelectedItem != null)
                {
                    ((PRISTROJMODBUSDATA)SelectedObject).StopBits = (STOP_BITS)((ComboBoxItem)FactorCombo.SelectedItem).Tag;
                }
            }

            // The Tag equals the list position, so position 0, the default device, stores Option
            // 0.
            if (sender == DeviceCombo)
            {
                if (DeviceCombo.SelectedItem != null)
                {
                    ((PRISTROJMODBUSDATA)SelectedObject).Option = Convert.ToByte(((ComboBoxItem)DeviceCombo.SelectedItem).Tag);
                }
            }

            // The parity is the item Tag unboxed to PARITY.
            if (sender == StepCombo)
            {
                if (StepCombo.SelectedItem != null)
                {
                    ((PRISTROJMODBUSDATA)SelectedObject).Parity = (PARITY)((ComboBoxItem)StepCombo.SelectedItem).Tag;
                }
            }

            // PhaseCombo Tags 0 to 3 are shown as 1 to 4, so picking tariff 1 stores 0.
            if (sender == PhaseCombo)
            {
                if (PhaseCombo.SelectedItem != null)
                {
                    ((CITACTARIFDATA)SelectedObject).Tarif = Convert.ToByte(((ComboBoxItem)PhaseCombo.SelectedItem).Tag);
                }
            }

            // The gas-meter type, the substitute-counter mode and the two DSFG settings below each
            // store the selected item's Tag on the matching data type.
            if (sender == PolynomialCombo)
            {
                if (PolynomialCombo.SelectedItem != null)
                {
                    ((CITACDATA)SelectedObject).TypPlynomeru = Convert.ToByte(((ComboBoxItem)PolynomialCombo.SelectedItem).Tag);
                }
            }

            if (sender == ModeCombo3)
            {
                if (ModeCombo3.SelectedItem != null)
                {
                    ((CITACNAHRDATA)SelectedObject).ModCitacNahr = Convert.ToByte(((ComboBoxItem)ModeCombo3.SelectedItem).Tag);
                }
            }

            if (sender == DsfgModeCombo)
            {
                if (DsfgModeCombo.SelectedItem != null)
                {
                    ((DSFGKLIENTDATA)SelectedObject).Bit_Rezim = (DSFG_Rezim)((ComboBoxItem)DsfgModeCombo.SelectedItem).Tag;
                }
            }

            if (sender == DsfgSignatureCombo)
            {
                if (DsfgSignatureCombo.SelectedItem != null)
                {
                    ((DSFGKLIENTDATA)SelectedObject).Bit_TypPodpisu = (DSFG_TypPodpisu)((ComboBoxItem)DsfgSignatureCombo.SelectedItem).Tag;
                }
            }

            // The item Tag is converted to bool to choose the control mode.
            if (sender == ChannelOneCombo)
            {
                if (ChannelOneCombo.SelectedItem != null)
                {
                    ((TIMERDATA)SelectedObject).timerControlMod = Convert.ToBoolean(((ComboBoxItem)ChannelOneCombo.SelectedItem).Tag);
                    // Switching the control mode also resets the counting setting: mode true sets
                    // timerControlCitani to 0, and false sets it to 2. The timer view is then
                    // reloaded to show this.
                    if (((TIMERDATA)SelectedObject).timerControlMod)
                    {
                        ((TIMERDATA)SelectedObject).timerControlCitani = 0;
                    }
                    else
                    {
                        ((TIMERDATA)SelectedObject).timerControlCitani = 2;
                    }
                    LoadTimerSettings((TIMERDATA)SelectedObject);
                }
            }

            // The up/down direction is the item Tag converted to bool.
            if (sender == ChannelTwoCombo)
            {
                if (ChannelTwoCombo.SelectedItem != null)
                {
                    ((TIMERDATA)SelectedObject).timerControlNahoruDolu = Convert.ToBoolean(((ComboBoxItem)ChannelTwoCombo.SelectedItem).Tag);
                }
            }

            // The stop flag is the item Tag converted to bool.
            if (sender == MapLabelCombo)
            {
                if (MapLabelCombo.SelectedItem != null)
                {
                    ((TIMERDATA)SelectedObject).timerControlStopSamospusteni = Convert.ToBoolean(((ComboBoxItem)MapLabelCombo.SelectedItem).Tag);
                }
            }

            // This writes the same timerControlCitani field that a ChannelOneCombo pick resets to
            // 0 or 2.
            if (sender == ChannelThreeCombo)
            {
                if (ChannelThreeCombo.SelectedItem != null)
                {
                    ((TIMERDATA)SelectedObject).timerControlCitani = Convert.ToByte(((ComboBoxItem)ChannelThreeCombo.SelectedItem).Tag);
                }
            }

            // The reset setting is stored as the item Tag in byte form.
            if (sender == ChannelFourCombo)
            {
                if (ChannelFourCombo.SelectedItem != null)
                {
                    ((TIMERDATA)SelectedObject).timerControlNulovani = Convert.ToByte(((ComboBoxItem)ChannelFourCombo.SelectedItem).Tag);
                }
            }

            // Items after index 0 must carry an OBJEKTCISLODATA Tag.
            if (sender == ChannelFiveCombo)
            {
                if (ChannelFiveCombo.SelectedItem != null)
                {
                    // Index 0 means no set bit and clears the address.
                    if (ChannelFiveCombo.SelectedIndex == 0)
                    {
                        ((TIMERDATA)SelectedObject).AdresaBituNastaveni.Update((OBJEKTCISLODATA)null);
                    }
                    else
                    {
                        ((TIMERDATA)SelectedObject).AdresaBituNastaveni.Update((OBJEKTCISLODATA)((ComboBoxItem)ChannelFiveCombo.SelectedItem).Tag);
                    }
                }
            }

            // No index is treated specially here. The selected item's Tag is passed to
            // AdresaBituCitani as it is.
            if (sender == ChannelExtraCombo)
            {
                if (ChannelExtraCombo.SelectedItem != null)
                {
                    ((TIMERDATA)SelectedObject).AdresaBituCitani.Update((OBJEKTCISLODATA)((ComboBoxItem)ChannelExtraCombo.SelectedItem).Tag);
                }
            }

            // Items after index 0 must carry an OBJEKTCISLODATA Tag.
            if (sender == ChannelSixCombo)
            {
                if (ChannelSixCombo.SelectedItem != null)
                {
                    // Index 0 means no output and clears the address.
                    if (ChannelSixCombo.SelectedIndex == 0)
                    {
                        ((TIMERDATA)SelectedObject).AdresaVystupu.Update((OBJEKTCISLODATA)null);
                    }
                    else
                    {
                        ((TIMERDATA)SelectedObject).AdresaVystupu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChannelSixCombo.SelectedItem).Tag);
                    }
                }
            }

            // PopulateCombos enables only entries 2 and 5 of this list, and the selected index
            // doubles as the channel value written below.
            if (sender == MappingCombo)
            {
                // Call maps are taken from hostWindow.CurrentNode, not from ParamTree, so only the
                // maps under the current node are changed.
                foreach (VOLANIMAPADATA callMap in hostWindow.CurrentNode.ListOfVeliciny(k => k.Typ.In(new TYP[] { TYP.VOLANIMAPA })))
                {
                    // Only the first entry in each call map whose profile matches selectedChannel
                    // is updated. The channel is the combo's index cast to KOMUNIKACNIKANAL, so
                    // the list order must follow that enum.
                    for (int i = 0; i < callMap.MapaHodnot.Count; i++)
                    {
                        // selectedChannel is held outside this handler and picks which profile's
                        // entry is changed.
                        if (callMap.MapaHodnot[i].Bit_Profil == selectedChannel)
                        {
                            callMap.MapaHodnot[i].Bit_Kanal = (KOMUNIKACNIKANAL)MappingCombo.SelectedIndex;
                            break;
                        }
                    }
                }
            }

            // Runs after every handled selection, whichever branch matched, and after any awaited
            // sensor write has finished.
            ReloadChecks();
        }
    }
}
