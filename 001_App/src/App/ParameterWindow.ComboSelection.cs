/*
 * Routes every user pick in the window's drop-down lists through one shared selection handler. The
 * handler matches the sender against each known ComboBox and copies the chosen item's Tag, index
 * or text into the current parameter object or into ParamTree.SystemData. After writing, most
 * branches run the model's recalculation helpers (digit recomputation, PrepisDoOdvozeneVeliciny
 * propagation, link rebuilding) and then the window's refresh methods, so dependent fields show
 * the new values. Re-entry is held off by the IsDropDownOpen guard and by detaching the handler
 * whenever code changes a selection itself. One branch asks for confirmation and then awaits a
 * device read that carries a new sensor address and the serial number, and every accepted call
 * ends with RefreshView3.
 */
#pragma warning disable 1591

namespace App
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Telves.Comms.Core;
    using Telves.Comms.Core.DataFabric;
    using Telves.Comms.Core.Drivers;

    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Shared SelectionChanged handler for all of the window's ComboBoxes. Its branches are
        /// independent if statements keyed on sender, so only the branch for the changed list does
        /// work, and control always falls through to RefreshView3. It is async void because the
        /// sensor-address branch awaits a device read.
        /// </summary>
        private async void OnNormSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only changes made while the list is open count as user edits. Selections set from
            // code arrive with the drop-down closed and are ignored here: loading the page,
            // syncing the reciprocal list, or reverting after a declined confirmation. This also
            // stops the cascades below from recursing. A change made on a closed, focused box,
            // such as by keyboard, is ignored too.
            if (!((ComboBox)sender).IsDropDownOpen)
            {
                return;
            }

            // Marks the window as edited for any accepted pick, even when no branch below writes
            // to the model.
            isDirty = true;

            // DigitCombo and ReciprocalDigitCombo show one setting as a value and as its
            // reciprocal. Picking a value selects the partner item whose number equals 1 divided
            // by the pick; for example, picking 0.01 selects the item reading 100.
            if (sender == DigitCombo)
            {
                // The sync runs only when both lists already have a selection; if the partner list
                // has none, it is not synced at all.
                if (DigitCombo.SelectedItem != null && ReciprocalDigitCombo.SelectedItem != null)
                {
                    // Each non-matching item resets the partner to no selection, so when no item
                    // equals the reciprocal the loop ends with SelectedIndex -1. On a match the
                    // handler is detached while selecting, so the partner change is not handled as
                    // a new edit.
                    for (int i = 0; i < ReciprocalDigitCombo.Items.Count; i++)
                    {
                        if (Convert.ToDouble(((ComboBoxItem)ReciprocalDigitCombo.Items[i]).Content) ==
                            1d / Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content))
                        {
                            ReciprocalDigitCombo.SelectionChanged -= OnNormSelectionChanged;
                            ReciprocalDigitCombo.SelectedIndex = i;
                            ReciprocalDigitCombo.SelectedItem = ReciprocalDigitCombo.Items[i];
                            ReciprocalDigitCombo.SelectionChanged += OnNormSelectionChanged;
                            break;
                        }

                        ReciprocalDigitCombo.SelectedIndex = -1;
                    }
                }

                // The base value is always read from DigitCombo. It is written to DigitZakladni,
                // applied to the view through ApplyDigitValue and then pushed to derived
                // quantities with PrepisDoOdvozeneVeliciny.
                if (DigitCombo.SelectedItem != null)
                {
                    ((PARAM.CITACDIGITYDATA)(PARAM.CITACDATA)(object)currentObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content);
                    ApplyDigitValue(Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content));
                    ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
                }
            }

            // Mirror of the DigitCombo branch: a pick in the reciprocal list selects its partner
            // in DigitCombo, and the stored value is then read from DigitCombo. For example,
            // picking 1000 selects 0.001 in DigitCombo, and DigitZakladni receives 0.001.
            if (sender == ReciprocalDigitCombo)
            {
                if (DigitCombo.SelectedItem != null && ReciprocalDigitCombo.SelectedItem != null)
                {
                    for (int i = 0; i < DigitCombo.Items.Count; i++)
                    {
                        if (Convert.ToDouble(((ComboBoxItem)DigitCombo.Items[i]).Content) ==
                            1d / Convert.ToDouble(((ComboBoxItem)ReciprocalDigitCombo.SelectedItem).Content))
                        {
                            DigitCombo.SelectionChanged -= OnNormSelectionChanged;
                            DigitCombo.SelectedIndex = i;
                            DigitCombo.SelectedItem = DigitCombo.Items[i];
                            DigitCombo.SelectionChanged += OnNormSelectionChanged;
                            break;
                        }

                        DigitCombo.SelectedIndex = -1;
                    }
                }

                // Runs only when the sync above left DigitCombo with a selection; when no partner
                // matched, DigitCombo is empty and the model is not changed.
                if (DigitCombo.SelectedItem != null)
                {
                    ((PARAM.CITACDIGITYDATA)(PARAM.CITACDATA)(object)currentObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content);
                    ApplyDigitValue(Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content));
                    ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
                }
            }

            // ApplyInputMode is given the list itself and reads the selection there.
            if (sender == inputModeComboBox)
            {
                ApplyInputMode(inputModeComboBox);
            }

            // The stored Filtr is one more than the item's Tag, so Tag 0 is written as 1 and Tag 4
            // as 5.
            if (sender == FilterComboBox)
            {
                ((PARAM.CITACDATA)(object)currentObject).Filtr = (byte)(Convert.ToByte(((ComboBoxItem)FilterComboBox.SelectedItem).Tag) + 1);
            }

            // After the whole-digit count changes, VypoctiCitacDigit recomputes the counter's
            // digit. Only then do the propagation and the result label run, so both see the
            // recomputed value.
            if (sender == wholeDigitsComboBox && wholeDigitsComboBox.SelectedItem != null)
            {
                ((PARAM.CITACDATA)(object)currentObject).PocetCelychMist = Convert.ToSByte(((ComboBoxItem)wholeDigitsComboBox.SelectedItem).Tag);
                PARAM.VypoctiCitacDigit((PARAM.OBJEKTDATA)(PARAM.CITACDATA)(object)currentObject);
                ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
                UpdateResultLabel();
            }

            // Both source lists share ApplyMeasurementSource, which is given the sender so it knows
            // which one changed.
            if (sender == PressureSourceCombo)
            {
                ApplyMeasurementSource(PressureSourceCombo);
            }

            if (sender == TemperatureSourceCombo)
            {
                ApplyMeasurementSource(TemperatureSourceCombo);
            }

            // Only indexes 0 and 1 are mapped: index 1 sets ModVypoctuKompres, index 0 clears it,
            // and any other index leaves the flag as it was.
            if (sender == CompressibilityCombo)
            {
                if (CompressibilityCombo.SelectedItem != null)
                {
                    if (CompressibilityCombo.SelectedIndex == 1)
                    {
                        ((PARAM.KOEFPREPDATA)(object)currentObject).ModVypoctuKompres = true;
                    }

                    if (CompressibilityCombo.SelectedIndex == 0)
                    {
                        ((PARAM.KOEFPREPDATA)(object)currentObject).ModVypoctuKompres = false;
                    }
                }
            }

            // RefreshFields runs only when the list has a selection; a cleared list (index -1)
            // changes nothing here.
            if (sender == fieldsComboBox && fieldsComboBox.SelectedIndex != -1)
            {
                RefreshFields();
            }

            // Both gas lists write the same SystemData field, PocetCelychMistObjemPrep, from their
            // Tag, so the last pick in either list wins. The result label is redrawn in both
            // cases.
            if (sender == GasCombo || sender == GasSecondCombo)
            {
                if (sender == GasCombo && GasCombo.SelectedItem != null)
                {
                    ParamTree.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)GasCombo.SelectedItem).Tag);
                }

                if (sender == GasSecondCombo && GasSecondCombo.SelectedItem != null)
                {
                    ParamTree.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)GasSecondCombo.SelectedItem).Tag);
                }

                UpdateResultLabel();
            }

            // selection.Index3 picks the target speed field. Values 1 to 4 write SystemData
            // fields; 5 and 6 write RychlostRS232 of the type-141 object that FindObject returns
            // for index 0 or 1. Any other PortIndex writes nothing.
            if (sender == baudRateComboBox)
            {
                if (selection.Index3 == 1)
                {
                    ParamTree.SystemData.Rychlost_IRHlavice = Convert.ToByte(((ComboBoxItem)baudRateComboBox.SelectedItem).Tag);
                }

                if (selection.Index3 == 2)
                {
                    ParamTree.SystemData.Rychlost_0 = Convert.ToByte(((ComboBoxItem)baudRateComboBox.SelectedItem).Tag);
                }

                if (selection.Index3 == 3)
                {
                    ParamTree.SystemData.Rychlost_1 = Convert.ToByte(((ComboBoxItem)baudRateComboBox.SelectedItem).Tag);
                }

                if (selection.Index3 == 4)
                {
                    ParamTree.SystemData.Rychlost_2 = Convert.ToByte(((ComboBoxItem)baudRateComboBox.SelectedItem).Tag);
                }

                if (selection.Index3 == 5)
                {
                    // The object FindObject returns is cast to MODEMDATA, so a type-141 object
                    // with this index must exist in ParamTree.
                    PARAM.MODEMDATA modem = (PARAM.MODEMDATA)(object)FindObject(ParamTree, (Enums.TYP)141, 0);
                    modem.RychlostRS232 = Convert.ToByte(((ComboBoxItem)baudRateComboBox.SelectedItem).Tag);
                }

                if (selection.Index3 == 6)
                {
                    PARAM.MODEMDATA modem = (PARAM.MODEMDATA)(object)FindObject(ParamTree, (Enums.TYP)141, 1);
                    modem.RychlostRS232 = Convert.ToByte(((ComboBoxItem)baudRateComboBox.SelectedItem).Tag);
                }
            }

            // Stores the Tag as the RS232 speed of the current object itself, separate from the
            // port speeds above.
            if (sender == deviceBaudRateComboBox)
            {
                ((PARAM.ELCOR2DATA)(object)currentObject).RychlostRS232 = Convert.ToByte(((ComboBoxItem)deviceBaudRateComboBox.SelectedItem).Tag);
            }

            // IdHesla receives the item's Tag converted to a byte.
            if (sender == PasswordIdCombo)
            {
                ((PARAM.ELCOR2DATA)(object)currentObject).IdHesla = Convert.ToByte(((ComboBoxItem)PasswordIdCombo.SelectedItem).Tag);
            }

            // Port protocol uses the same PortIndex mapping as the baud rate list. For port 1, the
            // Umi_ELCOR3 capability of SystemData decides between Protokol_IRHlavice and Protokol.
            if (sender == portProtocolComboBox)
            {
                if (selection.Index3 == 1)
                {
                    if (((PARAM.OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
                    {
                        ParamTree.SystemData.Protokol_IRHlavice = (Enums.PROTOCOLS)((ComboBoxItem)portProtocolComboBox.SelectedItem).Tag;
                    }
                    else
                    {
                        ParamTree.SystemData.Protokol = (Enums.PROTOCOLS)((ComboBoxItem)portProtocolComboBox.SelectedItem).Tag;
                    }
                }

                if (selection.Index3 == 2)
                {
                    ParamTree.SystemData.Protokol_0 = (Enums.PROTOCOLS)((ComboBoxItem)portProtocolComboBox.SelectedItem).Tag;
                }

                if (selection.Index3 == 3)
                {
                    ParamTree.SystemData.Protokol_1 = (Enums.PROTOCOLS)((ComboBoxItem)portProtocolComboBox.SelectedItem).Tag;
                }

                if (selection.Index3 == 4)
                {
                    ParamTree.SystemData.Protokol_2 = (Enums.PROTOCOLS)((ComboBoxItem)portProtocolComboBox.SelectedItem).Tag;
                }

                if (selection.Index3 == 5)
                {
                    PARAM.MODEMDATA modem = (PARAM.MODEMDATA)(object)FindObject(ParamTree, (Enums.TYP)141, 0);
                    modem.Protokol = (Enums.PROTOCOLS)((ComboBoxItem)portProtocolComboBox.SelectedItem).Tag;
                    // For the two modem ports, protocolOptionsPanel is visible only while the
                    // stored protocol equals enum value 7, and collapsed otherwise.
                    protocolOptionsPanel.Visibility = modem.Protokol == (Enums.PROTOCOLS)7 ? Visibility.Visible : Visibility.Collapsed;
                }

                if (selection.Index3 == 6)
                {
                    PARAM.MODEMDATA modem = (PARAM.MODEMDATA)(object)FindObject(ParamTree, (Enums.TYP)141, 1);
                    modem.Protokol = (Enums.PROTOCOLS)((ComboBoxItem)portProtocolComboBox.SelectedItem).Tag;
                    protocolOptionsPanel.Visibility = modem.Protokol == (Enums.PROTOCOLS)7 ? Visibility.Visible : Visibility.Collapsed;
                }

                // Runs for every PortIndex, so the protocol-dependent controls follow the value
                // just stored.
                UpdateProtocolVisibility();
            }

            // Unlike the byte fields, protocol Tags are cast straight to Enums.PROTOCOLS without
            // Convert.
            if (sender == ProtocolCombo)
            {
                ((PARAM.ELCOR2DATA)(object)currentObject).Protokol = (Enums.PROTOCOLS)((ComboBoxItem)ProtocolCombo.SelectedItem).Tag;
            }

            // ApplyModemBits runs only when ModelBox has a selection.
            if (sender == ModelBox && ModelBox.SelectedItem != null)
            {
                ApplyModemBits();
            }

            // Modem type decides whether SMS controls are enabled. Types 2 and 4 enable them,
            // types 0, 1, 3, 5 and 6 disable them, and any other value leaves their state
            // unchanged. InitializeModemView then rebuilds the modem page for the new type.
            if (sender == modemTypeComboBox)
            {
                Enums.TYPMODEMU modemType = (Enums.TYPMODEMU)((ComboBoxItem)modemTypeComboBox.SelectedItem).Tag;
                ((PARAM.MODEMDATA)(object)currentObject).TypModemu = modemType;

                switch (modemType)
                {
                    case (Enums.TYPMODEMU)0:
                    case (Enums.TYPMODEMU)1:
                    case (Enums.TYPMODEMU)3:
                    case (Enums.TYPMODEMU)5:
                    case (Enums.TYPMODEMU)6:
                        SetSmsEnabled(false);
                        break;

                    case (Enums.TYPMODEMU)2:
                    case (Enums.TYPMODEMU)4:
                        SetSmsEnabled(true);
                        break;
                }

                InitializeModemView();
            }

            // SelectedIndex is cast straight to TYPAUTHENTIC, so the list order must follow the
            // enum's numeric order: index 0 stores value 0, index 1 stores value 1.
            if (sender == authModeComboBox)
            {
                ((PARAM.MODEMDATA)(object)currentObject).ModAutentizace = (Enums.TYPAUTHENTIC)authModeComboBox.SelectedIndex;
            }

            // The item's position is the stored period, so list order defines the values. The
            // modem page is rebuilt afterwards so it matches the new period.
            if (sender == diagnosticPeriodComboBox)
            {
                ((PARAM.MODEMDATA)(object)currentObject).PeriodaPosilaniRegistrDiagn = (byte)diagnosticPeriodComboBox.SelectedIndex;
                InitializeModemView();
            }

            // Stores the list index as the number of decimals for whichever decimals type the
            // current object is. Only the VELICINAJEDNDESETINYDATA case redraws the result label,
            // while propagation to derived quantities runs for any object.
            if (sender == DecimalsCombo)
            {
                if ((object)currentObject is PARAM.VELICINADESETINYDATA)
                {
                    ((PARAM.VELICINADESETINYDATA)(object)currentObject).Desetiny = Convert.ToByte(DecimalsCombo.SelectedIndex);
                }

                if ((object)currentObject is PARAM.VELICINAJEDNDESETINYDATA)
                {
                    ((PARAM.VELICINAJEDNDESETINYDATA)(object)currentObject).Desetiny = Convert.ToByte(DecimalsCombo.SelectedIndex);
                    UpdateResultLabel();
                }

                ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
            }

            // The analog unit change reads the previously selected item from e.RemovedItems and
            // keeps its Tag in previousUnit. The new unit is written only when that previous Tag
            // is non-zero and the list still has items, so a change away from a Tag-0 item stores
            // nothing.
            if (sender == analogUnitComboBox)
            {
                // Proceeds only when RemovedItems is an object array with at least one element;
                // otherwise nothing is written and previousUnit keeps its old value.
                if (e.RemovedItems is object[] && ((object[])e.RemovedItems).Length != 0)
                {
                    previousUnit = Convert.ToByte(((ComboBoxItem)e.RemovedItems[0]).Tag);

                    if (previousUnit != 0 && analogUnitComboBox.Items.Count != 0)
                    {
                        ((PARAM.ANALOGDATA)(object)currentObject).TypJednotky = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)analogUnitComboBox.SelectedItem).Tag);
                        ((PARAM.VELICINAJEDNDESETINYDATA)(PARAM.ANALOGDATA)(object)currentObject).Jednotky = ((ComboBoxItem)analogUnitComboBox.SelectedItem).Content.ToString();
                        // Both the unit code and its display text are stored, and then
                        // LoadAnalogData reloads the analog page from the updated object.
                        LoadAnalogData((PARAM.ANALOGDATA)(object)currentObject);
                    }
                }
            }

            // For energy objects, the unit code from Tag and the text from Content are written
            // together before the digit is settled. Nothing happens when the current object is of
            // another type.
            if (sender == UnitCombo)
            {
                if (UnitCombo.SelectedItem != null)
                {
                    if ((object)currentObject is PARAM.ENERGIEDATA)
                    {
                        ((PARAM.ENERGIEDATA)(object)currentObject).TypJednotky = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)UnitCombo.SelectedItem).Tag);
                        ((PARAM.VELICINAJEDNDESETINYDATA)(object)currentObject).Jednotky = ((ComboBoxItem)UnitCombo.SelectedItem).Content.ToString();

                        // With UmiUpravyUS_JednoTlacitko set, the Digit is fixed at 1; otherwise
                        // VypoctiEnergieDigit derives it from the new unit. Either way, the
                        // propagation that follows uses the settled digit.
                        if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                        {
                            ((PARAM.VELICINADIGITDOUBLEDATA)(PARAM.ENERGIEDATA)(object)currentObject).Digit = 1d;
                        }
                        else
                        {
                            PARAM.VypoctiEnergieDigit((PARAM.ENERGIEDATA)(object)currentObject);
                        }

                        ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
                    }
                }
            }

            // This unit list acts only when ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko is set;
            // otherwise a pick here leaves the model unchanged.
            if (sender == unitComboBox)
            {
                if (unitComboBox.SelectedItem != null)
                {
                    if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                    {
                        // The handler stays detached for the whole type dispatch. Any selection
                        // change made while the detail views are reloaded below is then not
                        // treated as a new edit.
                        unitComboBox.SelectionChanged -= OnNormSelectionChanged;

                        // Each object type gets the same unit write but its own recalculation.
                        // Counters and plain flows also recompute the base display digit,
                        // converted flows use VypoctiPrutokPrepZakladniDigit, and each type ends
                        // by reloading its own detail view.
                        if ((object)currentObject is PARAM.CITACDATA)
                        {
                            ((PARAM.CITACDATA)(object)currentObject).TypJednotky = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)unitComboBox.SelectedItem).Tag);
                            ((PARAM.VELICINAJEDNDESETINYDATA)(PARAM.CITACDATA)(object)currentObject).Jednotky = ((ComboBoxItem)unitComboBox.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.OBJEKTDATA)(PARAM.CITACDATA)(object)currentObject);
                            PARAM.VypoctiPrutokZakladniZobrazovaciDigit((PARAM.VELICINADATA)(PARAM.CITACDATA)(object)currentObject);
                            ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
                            ShowMeterDetails((PARAM.CITACDATA)(object)currentObject);
                        }

                        if ((object)currentObject is PARAM.CITACPREPDATA)
                        {
                            ((PARAM.CITACPREPDATA)(object)currentObject).TypJednotky = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)unitComboBox.SelectedItem).Tag);
                            ((PARAM.VELICINAJEDNDESETINYDATA)(PARAM.CITACPREPDATA)(object)currentObject).Jednotky = ((ComboBoxItem)unitComboBox.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.OBJEKTDATA)(PARAM.CITACPREPDATA)(object)currentObject);
                            // Converted counters are propagated with false as the second argument,
                            // while the other three types pass true.
                            ParamTree.PrepisDoOdvozeneVeliciny(currentObject, false);
                            ShowCounterConversion((PARAM.CITACPREPDATA)(object)currentObject);
                        }

                        if ((object)currentObject is PARAM.PRUTOKDATA)
                        {
                            ((PARAM.PRUTOKDATA)(object)currentObject).TypJednotky = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)unitComboBox.SelectedItem).Tag);
                            ((PARAM.VELICINAJEDNDESETINYDATA)(PARAM.PRUTOKDATA)(object)currentObject).Jednotky = ((ComboBoxItem)unitComboBox.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.OBJEKTDATA)(PARAM.PRUTOKDATA)(object)currentObject);
                            PARAM.VypoctiPrutokZakladniZobrazovaciDigit((PARAM.VELICINADATA)(PARAM.PRUTOKDATA)(object)currentObject);
                            ((PARAM.VELICINAJEDNDESETINYDATA)(object)currentObject).Jednotky = ((ComboBoxItem)unitComboBox.SelectedItem).Content.ToString();
                            ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
                            LoadFlow((PARAM.PRUTOKDATA)(object)currentObject);
                        }

                        if ((object)currentObject is PARAM.PRUTOKPREPDATA)
                        {
                            ((PARAM.PRUTOKPREPDATA)(object)currentObject).TypJednotky = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)unitComboBox.SelectedItem).Tag);
                            ((PARAM.VELICINAJEDNDESETINYDATA)(PARAM.PRUTOKPREPDATA)(object)currentObject).Jednotky = ((ComboBoxItem)unitComboBox.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.OBJEKTDATA)(PARAM.PRUTOKPREPDATA)(object)currentObject);
                            PARAM.VypoctiPrutokPrepZakladniDigit((PARAM.PRUTOKPREPDATA)(object)currentObject);
                            ParamTree.PrepisDoOdvozeneVeliciny(currentObject, true);
                            LoadFlowPrep((PARAM.PRUTOKPREPDATA)(object)currentObject);
                        }

                        // Reattached after all the type checks; there is no return between the
                        // detach and this line.
                        unitComboBox.SelectionChanged += OnNormSelectionChanged;
                    }
                }
            }

            // Pressure, temperature and height defaults are each stored as a unit code from Tag
            // and a visible text from Content. UpdateUnitLabels then updates the displays that
            // use these defaults.
            if (sender == pressureUnitComboBox)
            {
                if (pressureUnitComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.TypTlakDefaultJednotka = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)pressureUnitComboBox.SelectedItem).Tag);
                    ParamTree.SystemData.TlakDefaultJednotka = ((ComboBoxItem)pressureUnitComboBox.SelectedItem).Content.ToString();
                    UpdateUnitLabels();
                }
            }

            if (sender == temperatureUnitComboBox)
            {
                if (temperatureUnitComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.TypTeplotaDefaultJednotka = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)temperatureUnitComboBox.SelectedItem).Tag);
                    ParamTree.SystemData.TeplotaDefaultJednotka = ((ComboBoxItem)temperatureUnitComboBox.SelectedItem).Content.ToString();
                    UpdateUnitLabels();
                }
            }

            // ApplyDefaultUnits runs for both the flue and the density list. The flue list also
            // recomputes the energy digit of every object that IsTypeIn77Or78 matches when
            // UmiUpravyUS_JednoTlacitko is set, casting each to ENERGIEDATA.
            if (sender == FlueUnitCombo)
            {
                ApplyDefaultUnits();

                if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                {
                    foreach (var item in ParamTree.ListOfAll(PredicateCache.Shared.IsTypeIn77Or78))
                    {
                        PARAM.ENERGIEDATA energyData = (PARAM.ENERGIEDATA)(object)item;
                        PARAM.VypoctiEnergieDigit(energyData);
                    }
                }
            }

            if (sender == DensityUnitCombo)
            {
                ApplyDefaultUnits();
            }

            if (sender == heightUnitComboBox)
            {
                if (heightUnitComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.TypVyskaDefaultJednotka = (Enums.UNIT)Convert.ToByte(((ComboBoxItem)heightUnitComboBox.SelectedItem).Tag);
                    ParamTree.SystemData.VyskaDefaultJednotka = ((ComboBoxItem)heightUnitComboBox.SelectedItem).Content.ToString();
                    UpdateUnitLabels();
                }
            }

            // The Tag is converted to a byte and stored in PlynarenskaHodina; the page is not
            // otherwise refreshed beyond the final RefreshView3.
            if (sender == gasHourComboBox)
            {
                ParamTree.SystemData.PlynarenskaHodina = Convert.ToByte(((ComboBoxItem)gasHourComboBox.SelectedItem).Tag);
            }

            // UpdateInputOptions runs first for every pick. NormalizeInputFlags applies only when
            // the item has a Tag and the object is a counter or a flow. Only counters then reload
            // their details, with the handler detached so the reload does not re-enter.
            if (sender == InputCombo)
            {
                UpdateInputOptions();

                if (InputCombo.SelectedItem != null)
                {
                    if (((ComboBoxItem)InputCombo.SelectedItem).Tag != null &&
                        ((object)currentObject is PARAM.CITACDATA || (object)currentObject is PARAM.PRUTOKDATA))
                    {
                        NormalizeInputFlags();

                        if ((object)currentObject is PARAM.CITACDATA)
                        {
                            InputCombo.SelectionChanged -= OnNormSelectionChanged;
                            ShowMeterDetails((PARAM.CITACDATA)(object)currentObject);
                            InputCombo.SelectionChanged += OnNormSelectionChanged;
                        }
                    }
                }

                // These two refreshes run even when the list was cleared or the item had no Tag.
                RefreshFields2();
                RefreshSelectionState();
            }

            // IsLoaded keeps the setpoint lists from acting before they are loaded into the visual
            // tree. Each list stores an OBJEKTCISLODATA from its Tag into one of the setpoint's
            // two address slots, and both then redraw the summary and visibility.
            if ((PrimaryCombo.IsLoaded && sender == PrimaryCombo) ||
                (SecondaryCombo.IsLoaded && sender == SecondaryCombo))
            {
                // Only the primary source reloads the whole setpoint page through
                // LoadSetpointData; the secondary source refreshes the fields only.
                if (sender == PrimaryCombo && PrimaryCombo.SelectedItem != null)
                {
                    ((PARAM.SETPOINTDATA)(object)currentObject).AdresaDatVeliciny.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)PrimaryCombo.SelectedItem).Tag);
                    RefreshFields2();
                    RegistrujObjekt((PARAM.SETPOINTDATA)(object)currentObject);
                }

                if (sender == SecondaryCombo && SecondaryCombo.SelectedItem != null)
                {
                    ((PARAM.SETPOINTDATA)(object)currentObject).AdresaDatVeliciny2.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)SecondaryCombo.SelectedItem).Tag);
                    RefreshFields2();
                }

                UpdateSummary();
                UpdateSetpointVisibility((PARAM.SETPOINTDATA)(object)currentObject);
            }

            // UpdateSummary is called before Bit_Aktivni is written, and UpdateSetpointVisibility
            // after it. Index 0 clears the bit, index 1 sets it, and other indexes leave it
            // unchanged.
            if (sender == ActiveCombo)
            {
                UpdateSummary();

                if (ActiveCombo.SelectedIndex == 0)
                {
                    ((PARAM.VELICINADATA)(PARAM.SETPOINTDATA)(object)currentObject).Bit_Aktivni = false;
                }

                if (ActiveCombo.SelectedIndex == 1)
                {
                    ((PARAM.VELICINADATA)(PARAM.SETPOINTDATA)(object)currentObject).Bit_Aktivni = true;
                }

                UpdateSetpointVisibility((PARAM.SETPOINTDATA)(object)currentObject);
            }

            // Active level applies to impulse outputs and binary quantities, both through
            // Bit_Aktivni (index 0 clears it, 1 sets it). A null current object or any other type
            // leaves everything unchanged.
            if (sender == activeLevelComboBox)
            {
                if ((EntityFabric)currentObject != (EntityFabric)null && (object)currentObject is PARAM.IMPVYSTUPDATA)
                {
                    if (activeLevelComboBox.SelectedIndex == 0)
                    {
                        ((PARAM.VELICINADATA)(PARAM.IMPVYSTUPDATA)(object)currentObject).Bit_Aktivni = false;
                    }

                    if (activeLevelComboBox.SelectedIndex == 1)
                    {
                        ((PARAM.VELICINADATA)(PARAM.IMPVYSTUPDATA)(object)currentObject).Bit_Aktivni = true;
                    }
                }

                if ((EntityFabric)currentObject != (EntityFabric)null && (object)currentObject is PARAM.VELICINABINDATA)
                {
                    if (activeLevelComboBox.SelectedIndex == 0)
                    {
                        ((PARAM.VELICINADATA)(PARAM.VELICINABINDATA)(object)currentObject).Bit_Aktivni = false;
                    }

                    if (activeLevelComboBox.SelectedIndex == 1)
                    {
                        ((PARAM.VELICINADATA)(PARAM.VELICINABINDATA)(object)currentObject).Bit_Aktivni = true;
                    }
                }
            }

            // The handler stays detached for the whole equation block, because the code below
            // rewrites the selected item and calls view refreshers while it works.
            if (sender == equationComboBox)
            {
                ((ComboBox)sender).SelectionChanged -= OnNormSelectionChanged;

                // The first part runs when ToggleNine is checked, or in edit mode 2 while the
                // current object has type 70. Index 0 drops a link: the owning tree node of the
                // entry found from the removed item's Tag is revalidated. Any other index adds the
                // chosen item as equation part 0.
                if (ToggleNine.IsChecked.GetValueOrDefault() ||
                    host.Device == (DisplayMode.Cancel)2 && currentObject.Typ == (Enums.TYP)70)
                {
                    if (equationComboBox.SelectedIndex == 0)
                    {
                        if (e.RemovedItems.Count > 0)
                        {
                            // Runs only when there was a previous selection, whose ComboBoxItem
                            // Tag identifies the entry being dropped.
                            var removedEquation = FindEquation((PARAM.OBJEKTCISLODATA)((ComboBoxItem)e.RemovedItems[0]).Tag);
                            if ((EntityFabric)removedEquation != (EntityFabric)null)
                            {
                                ValidateTreeNode(((PARAM.OBJEKTDATA)removedEquation).OwnerTreeNodeStructure);
                            }
                        }
                    }
                    else
                    {
                        // A device Tag (ZARIZENIDATA) is turned into a new input on the device's
                        // tree node. Its type comes from ResolveItemType(5) and its slot from
                        // JeVolnyVstup(itemType, -1). The list item's Content and Tag are then
                        // replaced by the new input, so a later pick of this item uses that input
                        // instead of creating another.
                        object item = ((ComboBoxItem)equationComboBox.SelectedItem).Tag;

                        if (equationComboBox.SelectedItem != null)
                        {
                            if (item is PARAM.ZARIZENIDATA)
                            {
                                var itemType = ResolveItemType(5);
                                var treeNode = ((PARAM.OBJEKTDATA)item).OwnerTreeNodeStructure;
                                PARAM.OBJEKTCISLODATA newInput = (PARAM.OBJEKTCISLODATA)(object)treeNode.Add(itemType, (byte)treeNode.JeVolnyVstup(itemType, -1));

                                // The new label joins the input's Oznaceni and Nazev with a
                                // separator text from StringTable.
                                item = newInput;
                                ((ComboBoxItem)equationComboBox.SelectedItem).Content = newInput.Oznaceni + StringTable.Get(-434671531) + newInput.Nazev;
                                ((ComboBoxItem)equationComboBox.SelectedItem).Tag = newInput;
                            }

                            // Both the plain item and a freshly created input go in as equation
                            // part 0.
                            AddEquation((PARAM.VELICINADATA)item, (DisplayMode.EquationPart)0);
                        }
                    }

                    // After either path, the summary is redrawn and OnModeChanged refreshes the
                    // views for the current object.
                    UpdateSummary();
                    OnModeChanged(currentObject);
                }

                // The second part runs when ToggleEquation is checked or the object has type 50 or
                // 52, and only while the list has a selection. Any equation already tied to the
                // current object has its node revalidated first. Index 0 then hides both range
                // panels; another index adds the current object as equation part 1 for type 50 or
                // part 2 for type 52.
                if (ToggleEquation.IsChecked.GetValueOrDefault() ||
                    Enums.In<Enums.TYP>(currentObject.Typ, new Enums.TYP[] { (Enums.TYP)50, (Enums.TYP)52 }))
                {
                    if (equationComboBox.SelectedItem != null)
                    {
                        // Here FindEquation receives the current object itself, unlike the removal
                        // path above; a null result means there is no node to revalidate.
                        var previousEquation = FindEquation((PARAM.OBJEKTCISLODATA)(object)currentObject);

                        if ((EntityFabric)previousEquation != (EntityFabric)null)
                        {
                            ValidateTreeNode(((PARAM.OBJEKTDATA)previousEquation).OwnerTreeNodeStructure);
                        }

                        if (equationComboBox.SelectedIndex == 0)
                        {
                            RangeLowPanel.Visibility = Visibility.Collapsed;
                            RangeHighPanel.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            // For type 50, the range boxes are emptied and shown, so limits from
                            // an earlier equation do not carry over.
                            if (currentObject.Typ == (Enums.TYP)50)
                            {
                                RangeLowBox.Text = string.Empty;
                                RangeHighBox.Text = string.Empty;

                                RangeLowPanel.Visibility = Visibility.Visible;
                                RangeHighPanel.Visibility = Visibility.Visible;
                            }

                            switch (currentObject.Typ)
                            {
                                case (Enums.TYP)50:
                                    AddEquation((PARAM.VELICINADATA)(object)currentObject, (DisplayMode.EquationPart)1);
                                    break;

                                case (Enums.TYP)52:
                                    AddEquation((PARAM.VELICINADATA)(object)currentObject, (DisplayMode.EquationPart)2);
                                    break;
                            }
                        }

                        OnModeChanged(currentObject);
                    }
                }

                // After the equation change, the page of the concrete type is reloaded: output
                // data for type 52, analog data for type 50.
                if (currentObject.Typ == (Enums.TYP)52)
                {
                    LoadOutputData((PARAM.IMPVYSTUPDATA)(object)currentObject);
                }

                if (currentObject.Typ == (Enums.TYP)50)
                {
                    LoadAnalogData((PARAM.ANALOGDATA)(object)currentObject);
                }

                // In edit mode 1 the equation list is refilled while the handler is still
                // detached, so the refill is not handled as a pick.
                if (host.Device == (DisplayMode.Cancel)1)
                {
                    FillEquationList();
                }

                // LoadOutputData and LoadAnalogData above attach the handler again (RefreshLinkedCombo), so it is
                // detached once more first: attached twice, the next pick would run this block twice.
                ((ComboBox)sender).SelectionChanged -= OnNormSelectionChanged;
                ((ComboBox)sender).SelectionChanged += OnNormSelectionChanged;
            }

            // The position in the list is stored as the conditions code for density and, below,
            // for calorific value, so list order defines the values.
            if (sender == densityConditionsComboBox)
            {
                ParamTree.SystemData.PodminkyProHutnotu = (byte)densityConditionsComboBox.SelectedIndex;
            }

            if (sender == calorificConditionsComboBox)
            {
                ParamTree.SystemData.PodminkyProSpalneTeplo = (byte)calorificConditionsComboBox.SelectedIndex;
            }

            // The billing archive and switch-time fields each store their item's Tag as a byte.
            // The Tags must therefore convert with Convert.ToByte to a number from 0 to 255, or
            // the conversion throws.
            if (sender == billingDayComboBox)
            {
                ParamTree.SystemData.ArchivFakturaceDen = Convert.ToByte(((ComboBoxItem)billingDayComboBox.SelectedItem).Tag);
            }

            if (sender == billingMonthComboBox)
            {
                ParamTree.SystemData.ArchivFakturaceMesic = Convert.ToByte(((ComboBoxItem)billingMonthComboBox.SelectedItem).Tag);
            }

            if (sender == billingPeriodComboBox)
            {
                ParamTree.SystemData.ArchivFakturacePerioda = Convert.ToByte(((ComboBoxItem)billingPeriodComboBox.SelectedItem).Tag);
            }

            if (sender == switchMinuteComboBox)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceMin = Convert.ToByte(((ComboBoxItem)switchMinuteComboBox.SelectedItem).Tag);
            }

            if (sender == switchHourComboBox)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceHod = Convert.ToByte(((ComboBoxItem)switchHourComboBox.SelectedItem).Tag);
            }

            if (sender == switchDayComboBox)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceDen = Convert.ToByte(((ComboBoxItem)switchDayComboBox.SelectedItem).Tag);
            }

            if (sender == switchMonthComboBox)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceMes = Convert.ToByte(((ComboBoxItem)switchMonthComboBox.SelectedItem).Tag);
            }

            if (sender == switchYearComboBox)
            {
                ParamTree.SystemData._CasPrepnutiFakturaceRok = Convert.ToByte(((ComboBoxItem)switchYearComboBox.SelectedItem).Tag);
            }

            // The Tag byte is cast to FA_BILL, so Tag values must match that enum's numeric
            // values.
            if (sender == switchReasonComboBox)
            {
                ParamTree.SystemData.PricinaPrepnutiFakturace = (Enums.FA_BILL)Convert.ToByte(((ComboBoxItem)switchReasonComboBox.SelectedItem).Tag);
            }

            // The archive depth lists apply to FTPKLIENTDATA and DAESUNGKLIENTDATA objects alike;
            // other object types are left untouched.
            if (sender == dayDepthComboBox)
            {
                if ((object)currentObject is PARAM.FTPKLIENTDATA)
                {
                    ((PARAM.FTPKLIENTDATA)(object)currentObject).Depth_Day = Convert.ToByte(((ComboBoxItem)dayDepthComboBox.SelectedItem).Tag);
                }

                if ((object)currentObject is PARAM.DAESUNGKLIENTDATA)
                {
                    ((PARAM.DAESUNGKLIENTDATA)(object)currentObject).Depth_Day = Convert.ToByte(((ComboBoxItem)dayDepthComboBox.SelectedItem).Tag);
                }
            }

            if (sender == hourDepthComboBox)
            {
                if ((object)currentObject is PARAM.FTPKLIENTDATA)
                {
                    ((PARAM.FTPKLIENTDATA)(object)currentObject).Depth_Hour = Convert.ToByte(((ComboBoxItem)hourDepthComboBox.SelectedItem).Tag);
                }

                if ((object)currentObject is PARAM.DAESUNGKLIENTDATA)
                {
                    ((PARAM.DAESUNGKLIENTDATA)(object)currentObject).Depth_Hour = Convert.ToByte(((ComboBoxItem)hourDepthComboBox.SelectedItem).Tag);
                }
            }

            if (sender == minuteDepthComboBox)
            {
                if ((object)currentObject is PARAM.FTPKLIENTDATA)
                {
                    ((PARAM.FTPKLIENTDATA)(object)currentObject).Depth_Minute = Convert.ToByte(((ComboBoxItem)minuteDepthComboBox.SelectedItem).Tag);
                }

                if ((object)currentObject is PARAM.DAESUNGKLIENTDATA)
                {
                    ((PARAM.DAESUNGKLIENTDATA)(object)currentObject).Depth_Minute = Convert.ToByte(((ComboBoxItem)minuteDepthComboBox.SelectedItem).Tag);
                }
            }

            // DST region and date format Tags are cast straight to their enums, without Convert.
            if (sender == dstRegionComboBox)
            {
                ParamTree.SystemData.RegionDST = (Enums.REGIONDST)((ComboBoxItem)dstRegionComboBox.SelectedItem).Tag;
            }

            if (sender == dateFormatComboBox)
            {
                ParamTree.SystemData.DateFormat = (Enums.FORMATDST)((ComboBoxItem)dateFormatComboBox.SelectedItem).Tag;
            }

            // FirstTypeCombo.Tag holds the Enums.TYP that selects which address field receives the
            // chosen source, and the source is the OBJEKTCISLODATA in the item's Tag. Types not
            // listed in the switch, or a list Tag that is not a TYP, store nothing, but the
            // rebuild steps after the switch still run.
            if (sender == FirstTypeCombo)
            {
                if (FirstTypeCombo.SelectedItem != null)
                {
                    object value = FirstTypeCombo.Tag;

                    if (value is Enums.TYP)
                    {
                        PARAM.OBJEKTCISLODATA source = (PARAM.OBJEKTCISLODATA)((ComboBoxItem)FirstTypeCombo.SelectedItem).Tag;

                        switch ((Enums.TYP)value)
                        {
                            case (Enums.TYP)60:
                                ((PARAM.ROVNICEDATA)(object)currentObject).AdresaDatVeliciny.Update(source);
                                break;

                            case (Enums.TYP)33:
                                ((PARAM.CITACPREPDATA)(object)currentObject).AdresaDatCitace.Update(source);
                                break;

                            case (Enums.TYP)74:
                                ((PARAM.KOMPRESDATA)(object)currentObject).AdresaDatPrepoctu.Update(source);
                                break;

                            case (Enums.TYP)54:
                                ((PARAM.CITACNAHRDATA)(object)currentObject).AdresaDatCitace.Update(source);
                                break;

                            case (Enums.TYP)49:
                                ((PARAM.CITACKORDATA)(object)currentObject).AdresaDatCitace.Update(source);
                                break;

                            case (Enums.TYP)46:
                                ((PARAM.CITACPREPNAHRDATA)(object)currentObject).AdresaDatCitace.Update(source);
                                break;

                            case (Enums.TYP)77:
                            case (Enums.TYP)78:
                                ((PARAM.ENERGIEDATA)(object)currentObject).AdresaDatCitace.Update(source);
                                break;

                            case (Enums.TYP)35:
                            case (Enums.TYP)87:
                                ((PARAM.PRUTOKPREPDATA)(object)currentObject).AdresaDatPrutoku_CitacePrep.Update(source);
                                break;

                            // For type 59 the first entry means no source: index 0 clears
                            // AdresaDatVelicinyBin1 with null instead of storing the item's Tag.
                            case (Enums.TYP)59:
                                if (FirstTypeCombo.SelectedIndex == 0)
                                {
                                    ((PARAM.DIAGNOSTIKADATA)(object)currentObject).AdresaDatVelicinyBin1.Update((PARAM.OBJEKTCISLODATA)null);
                                }
                                else
                                {
                                    ((PARAM.DIAGNOSTIKADATA)(object)currentObject).AdresaDatVelicinyBin1.Update(source);
                                }
                                break;

                            case (Enums.TYP)84:
                            case (Enums.TYP)85:
                                ((PARAM.ANALOGTIMESTATDATA)(object)currentObject).AdresaDatVeliciny.Update(source);
                                break;

                            case (Enums.TYP)82:
                            case (Enums.TYP)86:
                                ((PARAM.CITACSTATDATA)(object)currentObject).AdresaDatVeliciny.Update(source);
                                break;

                            case (Enums.TYP)72:
                            case (Enums.TYP)73:
                                ((PARAM.CITACROZDILDATA)(object)currentObject).AdresaDatCitace.Update(source);
                                break;

                            case (Enums.TYP)68:
                            case (Enums.TYP)69:
                            case (Enums.TYP)79:
                                ((PARAM.CITACTARIFDATA)(object)currentObject).AdresaDatCitace.Update(source);
                                break;
                        }
                    }

                    // After a source change, the hidden parameter links and the paired counters
                    // are rebuilt around the propagation step, and then the unit list and fields
                    // are refreshed. OnModeChanged runs with the handler detached, so a reload of
                    // this list is not taken as another pick.
                    ParamTree.RebuildSkryteVazbyParametru();
                    ParamTree.PrepisDoOdvozeneVeliciny(currentObject, false);
                    ParamTree.RebuildParoveCitace();
                    RefreshUnitComboBox(FirstTypeCombo);
                    RefreshFields2();

                    FirstTypeCombo.SelectionChanged -= OnNormSelectionChanged;
                    OnModeChanged(currentObject);
                    FirstTypeCombo.SelectionChanged += OnNormSelectionChanged;
                }
            }

            if (sender == SecondSourceCombo)
            {
                if (SecondSourceCombo.SelectedItem != null)
                {
                    // The second source list also reads its object type from FirstTypeCombo.Tag,
                    // not from its own Tag. Only types 33, 35 and 59 have a second address, and
                    // for 59 index 0 clears AdresaDatVelicinyBin2.
                    object value = FirstTypeCombo.Tag;

                    if (value is Enums.TYP)
                    {
                        PARAM.OBJEKTCISLODATA source = (PARAM.OBJEKTCISLODATA)((ComboBoxItem)SecondSourceCombo.SelectedItem).Tag;

                        switch ((Enums.TYP)value)
                        {
                            case (Enums.TYP)33:
                                ((PARAM.CITACPREPDATA)(object)currentObject).AdresaDatPrepoctu.Update(source);
                                break;

                            case (Enums.TYP)35:
                                ((PARAM.PRUTOKPREPDATA)(object)currentObject).AdresaDatPrepoctu.Update(source);
                                break;

                            case (Enums.TYP)59:
                                if (SecondSourceCombo.SelectedIndex == 0)
                                {
                                    ((PARAM.DIAGNOSTIKADATA)(object)currentObject).AdresaDatVelicinyBin2.Update((PARAM.OBJEKTCISLODATA)null);
                                }
                                else
                                {
                                    ((PARAM.DIAGNOSTIKADATA)(object)currentObject).AdresaDatVelicinyBin2.Update(source);
                                }
                                break;
                        }
                    }

                    // Unlike the first source, no link rebuild or propagation follows here; only
                    // the unit list and the fields are refreshed.
                    RefreshUnitComboBox(SecondSourceCombo);
                    RefreshFields2();
                }
            }

            // Window type and call map Tags are unboxed straight to TYPOKNA and VOLANINA when an
            // item is selected.
            if (sender == WindowTypeCombo)
            {
                if (WindowTypeCombo.SelectedItem != null)
                {
                    ((PARAM.OKNODATA)(object)currentObject).TypOkna = (Enums.TYPOKNA)((ComboBoxItem)WindowTypeCombo.SelectedItem).Tag;
                }
            }

            if (sender == CallMapCombo)
            {
                if (CallMapCombo.SelectedItem != null)
                {
                    ((PARAM.OKNODATA)(object)currentObject).VolaniMapa = (Enums.VOLANINA)((ComboBoxItem)CallMapCombo.SelectedItem).Tag;
                }
            }

            // The region comes from host.GetSelectedValue rather than from the item's Tag. It is
            // stored first, so UpdateRegionItems, RefreshObjectView and the flue unit refill all see
            // the new region.
            if (sender == regionComboBox)
            {
                if (regionComboBox.SelectedItem != null)
                {
                    Enums.REGIONPOUZITI region = (Enums.REGIONPOUZITI)host.GetSelectedTag(regionComboBox);
                    ParamTree.SystemData.RegionPouziti = region;
                    UpdateRegionItems();

                    // Region value 2 additionally shows a message to the user; the change is
                    // stored either way.
                    if (region == (Enums.REGIONPOUZITI)2)
                    {
                        host.ShowMessage(CommonCore.Properties.Resources.sZmenaGenericNaCMI);
                    }

                    RefreshObjectView();
                    FillUnitComboBoxFrom(FlueUnitCombo, (Enums.UNIT)144, ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
                    UpdateSchemaSection();

                    // With UmiUpravyUS_JednoTlacitko set, every compression object matched by
                    // IsCompressionObject has Bit_SupeKompres cleared after a region change.
                    if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                    {
                        foreach (var item in ParamTree.ListOfAll(PredicateCache.Shared.IsCompressionObject))
                        {
                            PARAM.KOMPRESDATA compressData = (PARAM.KOMPRESDATA)(object)item;
                            compressData.Bit_SupeKompres = false;
                        }
                    }
                }
            }

            // Any pick first sets Bit_VypinatModem. Index 0 asks for confirmation: on EventReturn
            // 1 the input address is cleared and the flag is reset. Otherwise the list is put back
            // to the previous item (index 1 if there was none) with the handler detached. The
            // index checks then read the possibly reverted index, so a declined index 0 keeps
            // the previous address, flag left set.
            if (sender == modemInputBitComboBox)
            {
                if (modemInputBitComboBox.SelectedItem != null)
                {
                    ((PARAM.MODEMDATA)(object)currentObject).Bit_VypinatModem = true;

                    if (modemInputBitComboBox.SelectedIndex == 0)
                    {
                        if (host.Confirm(ResourceString.GetString(StringTable.Get(-434641360)) + StringTable.Get(-434670637) +
                                ResourceString.GetString(StringTable.Get(-434641186))) == (PARAM.EventReturn)1)
                        {
                            ((PARAM.MODEMDATA)(object)currentObject).AdresaVstBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)null);
                            ((PARAM.MODEMDATA)(object)currentObject).Bit_VypinatModem = false;
                        }
                        else
                        {
                            modemInputBitComboBox.SelectionChanged -= OnNormSelectionChanged;
                            modemInputBitComboBox.SelectedItem = e.RemovedItems.Count > 0 ? e.RemovedItems[0] : modemInputBitComboBox.Items[1];
                            modemInputBitComboBox.SelectionChanged += OnNormSelectionChanged;
                        }
                    }

                    // Index 1 means no address bit while Bit_VypinatModem stays true; indexes
                    // above 1 carry the address object in their Tag.
                    if (modemInputBitComboBox.SelectedIndex == 1)
                    {
                        ((PARAM.MODEMDATA)(object)currentObject).AdresaVstBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)null);
                    }

                    if (modemInputBitComboBox.SelectedIndex > 1)
                    {
                        ((PARAM.MODEMDATA)(object)currentObject).AdresaVstBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)modemInputBitComboBox.SelectedItem).Tag);
                    }
                }
            }

            // For the output address, index 0 clears it and any other index stores the item's Tag;
            // the unit list for this control is refreshed either way.
            if (sender == modemOutputBitComboBox)
            {
                if (modemOutputBitComboBox.SelectedItem != null)
                {
                    if (modemOutputBitComboBox.SelectedIndex == 0)
                    {
                        ((PARAM.MODEMDATA)(object)currentObject).AdresaVystBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)null);
                    }
                    else
                    {
                        ((PARAM.MODEMDATA)(object)currentObject).AdresaVystBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)modemOutputBitComboBox.SelectedItem).Tag);
                    }

                    RefreshUnitComboBox(modemOutputBitComboBox);
                }
            }

            // Number changes apply only to numbered objects (OBJEKTCISLODATA), and only when the
            // picked Tag differs from Cislo.
            if ((EntityFabric)currentObject != (EntityFabric)null && (object)currentObject is PARAM.OBJEKTCISLODATA)
            {
                if (sender == CategoryBox)
                {
                    if (CategoryBox.SelectedItem != null)
                    {
                        // The old number is kept before the write so ProhodZavislost can receive
                        // it. For example, with Cislo 2 and a pick of Tag 3, Cislo becomes 3 and
                        // number occupancy is recomputed. ProhodZavislost then runs with the
                        // object and 2, and the fields are refreshed.
                        var previousNumber = ((PARAM.OBJEKTCISLODATA)(object)currentObject).Cislo;

                        if (previousNumber != Convert.ToByte(((ComboBoxItem)CategoryBox.SelectedItem).Tag))
                        {
                            ((PARAM.OBJEKTCISLODATA)(object)currentObject).Cislo = Convert.ToByte(((ComboBoxItem)CategoryBox.SelectedItem).Tag);
                            RefreshObsazeniAdres();
                            ParamTree.ZjistiObsazeniCisel();
                            PARAM.ProhodZavislost((PARAM.OBJEKTCISLODATA)(object)currentObject, previousNumber);
                            RefreshFields2();
                        }
                    }
                }
            }

            // After Bit_PORT is stored, the device's Nazev is written into the selected tree
            // item's header and into the group header. That tree header must be a StackPanel whose
            // second child is a TextBlock, or the casts throw. RefreshControlStates runs with the
            // handler detached.
            if (sender == ModeComboBox)
            {
                if (ModeComboBox.SelectedItem != null && (object)currentObject is PARAM.ZARIZENIDATA)
                {
                    ((PARAM.ZARIZENIDATA)(object)currentObject).Bit_PORT = (Enums.ZARIZENIPORT)((ComboBoxItem)ModeComboBox.SelectedItem).Tag;

                    string deviceName = ((PARAM.ZARIZENIDATA)(object)currentObject).Nazev;
                    ((TextBlock)((StackPanel)((TreeViewItem)NavigationTree.SelectedItem).Header).Children[1]).Text = deviceName;
                    ObjectGroup.Header = deviceName;

                    ModeComboBox.SelectionChanged -= OnNormSelectionChanged;
                    RefreshControlStates((PARAM.ZARIZENIDATA)(object)currentObject);
                    ModeComboBox.SelectionChanged += OnNormSelectionChanged;
                }
            }

            // The language byte is stored in SystemData and the view is rebuilt through
            // OnModeChanged.
            if (sender == languageComboBox)
            {
                if (languageComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.JazykPristroje = Convert.ToByte(((ComboBoxItem)languageComboBox.SelectedItem).Tag);
                    OnModeChanged(currentObject);
                }
            }

            if (sender == menuTimeoutComboBox)
            {
                if (menuTimeoutComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.CasHlavnihoMenu = Convert.ToByte(((ComboBoxItem)menuTimeoutComboBox.SelectedItem).Tag);
                }
            }

            if (sender == irHeadTimeoutComboBox)
            {
                if (irHeadTimeoutComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.CasIRHlavice = Convert.ToByte(((ComboBoxItem)irHeadTimeoutComboBox.SelectedItem).Tag);
                }
            }

            if (sender == switchMeaningComboBox)
            {
                if (switchMeaningComboBox.SelectedItem != null)
                {
                    ParamTree.SystemData.Bit_VyznamPrepinace = (Enums.PREPINAC)((ComboBoxItem)switchMeaningComboBox.SelectedItem).Tag;
                }
            }

            // Indexes 0 and 1 both mean no address bit and differ only in Bit_RolovatDisplay,
            // which is false for 0 and true for 1. Higher indexes store the address from Tag and
            // leave Bit_RolovatDisplay as it was.
            if (sender == powerFailBitComboBox)
            {
                if (powerFailBitComboBox.SelectedItem != null)
                {
                    if (powerFailBitComboBox.SelectedIndex == 0 || powerFailBitComboBox.SelectedIndex == 1)
                    {
                        ParamTree.SystemData.AdresaBituChybaSite.Update((PARAM.OBJEKTCISLODATA)null);
                        ParamTree.SystemData.Bit_RolovatDisplay = powerFailBitComboBox.SelectedIndex == 1;
                    }
                    else
                    {
                        ParamTree.SystemData.AdresaBituChybaSite.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)powerFailBitComboBox.SelectedItem).Tag);
                    }
                }
            }

            if (sender == formatComboBox)
            {
                if (formatComboBox.SelectedItem != null)
                {
                    ((PARAM.FTPKLIENTDATA)(object)currentObject).FormatStruktury = Convert.ToByte(((ComboBoxItem)formatComboBox.SelectedItem).Tag);
                }
            }

            // The mode Tag is stored, and then RefreshObjectView shows the object again for the new mode.
            if (sender == modComboBox)
            {
                if (modComboBox.SelectedItem != null)
                {
                    ((PARAM.SYNCHRCASUDATA)(object)currentObject).Mod = Convert.ToByte(((ComboBoxItem)modComboBox.SelectedItem).Tag);
                    RefreshObjectView();
                }
            }

            // A Tag above 10 shows a warning first but does not stop the flow; for example, Tag 12
            // warns and Tag 5 does not.
            if (sender == sensorAddressComboBox && sensorAddressComboBox.SelectedItem != null)
            {
                if (Convert.ToByte(((ComboBoxItem)sensorAddressComboBox.SelectedItem).Tag) > 10)
                {
                    host.ShowMessage(CommonCore.Properties.Resources.sPozor + CommonCore.Properties.Resources.sAdresaCidlaUpozorneni +
                        StringTable.Get(-434669380));
                }

                // Confirmation decides between writing to the device (EventReturn 1) and changing
                // only the local model.
                if (host.Confirm(CommonCore.Properties.Resources.sZapsatDoCidla) == (PARAM.EventReturn)1)
                {
                    // Results[0] receives the new address and Results[1] the sensor's
                    // VyrobniCislo, and ReadDataAsync is given the whole Results array.
                    Results[0] = Convert.ToByte(((ComboBoxItem)sensorAddressComboBox.SelectedItem).Tag);
                    Results[1] = ((PARAM.TLAKELGASDATA)(object)currentObject).VyrobniCislo;

                    // Awaiting releases the UI thread; the rest of this handler, including the
                    // final RefreshView3, continues only after the read completes.
                    structReadData readData = await ReadDataAsync(Results);

                    // The returned dataObject is read as a communication result code. Only 999
                    // reloads the view; on other codes Adresa is not changed here.
                    if ((int)(Enums.TYPEERRORCOMMUNICATION)(object)readData.dataObject == 999)
                    {
                        OnModeChanged(currentObject);
                    }
                }
                else
                {
                    ((PARAM.DISPLAYDATA)(PARAM.TLAKELGASDATA)(object)currentObject).Adresa = Convert.ToByte(((ComboBoxItem)sensorAddressComboBox.SelectedItem).Tag);
                    // When declined, the address is stored only in the model's Adresa and the view
                    // is reloaded; no device read takes place.
                    OnModeChanged(currentObject);
                }
            }

            // A Modbus address change reloads the view, while speed, stop bits, option and parity
            // below are stored without a reload.
            if (sender == modbusAddressComboBox)
            {
                if (modbusAddressComboBox.SelectedItem != null)
                {
                    ((PARAM.DISPLAYDATA)(PARAM.PRISTROJMODBUSDATA)(object)currentObject).Adresa = Convert.ToByte(((ComboBoxItem)modbusAddressComboBox.SelectedItem).Tag);
                    OnModeChanged(currentObject);
                }
            }

            if (sender == modbusBaudRateComboBox)
            {
                if (modbusBaudRateComboBox.SelectedItem != null)
                {
                    ((PARAM.PRISTROJMODBUSDATA)(object)currentObject).RychlostRS232 = Convert.ToByte(((ComboBoxItem)modbusBaudRateComboBox.SelectedItem).Tag);
                }
            }

            if (sender == stopBitsComboBox)
            {
                if (stopBitsComboBox.SelectedItem != null)
                {
                    ((PARAM.PRISTROJMODBUSDATA)(object)currentObject).StopBits = (Enums.STOP_BITS)((ComboBoxItem)stopBitsComboBox.SelectedItem).Tag;
                }
            }

            if (sender == optionComboBox)
            {
                if (optionComboBox.SelectedItem != null)
                {
                    ((PARAM.PRISTROJMODBUSDATA)(object)currentObject).Option = Convert.ToByte(((ComboBoxItem)optionComboBox.SelectedItem).Tag);
                }
            }

            if (sender == parityComboBox)
            {
                if (parityComboBox.SelectedItem != null)
                {
                    ((PARAM.PRISTROJMODBUSDATA)(object)currentObject).Parity = (Enums.PARITY)((ComboBoxItem)parityComboBox.SelectedItem).Tag;
                }
            }

            // Tariff, meter type, mode, DSFG mode and signature type are each stored from their
            // item's Tag, with no recalculation.
            if (sender == TariffCombo)
            {
                if (TariffCombo.SelectedItem != null)
                {
                    ((PARAM.CITACTARIFDATA)(object)currentObject).Tarif = Convert.ToByte(((ComboBoxItem)TariffCombo.SelectedItem).Tag);
                }
            }

            if (sender == meterTypeComboBox)
            {
                if (meterTypeComboBox.SelectedItem != null)
                {
                    ((PARAM.CITACDATA)(object)currentObject).TypPlynomeru = Convert.ToByte(((ComboBoxItem)meterTypeComboBox.SelectedItem).Tag);
                }
            }

            if (sender == ModCombo)
            {
                if (ModCombo.SelectedItem != null)
                {
                    ((PARAM.CITACNAHRDATA)(object)currentObject).ModCitacNahr = Convert.ToByte(((ComboBoxItem)ModCombo.SelectedItem).Tag);
                }
            }

            if (sender == dsfgModeComboBox)
            {
                if (dsfgModeComboBox.SelectedItem != null)
                {
                    ((PARAM.DSFGKLIENTDATA)(object)currentObject).Bit_Rezim = (Enums.DSFG_Rezim)((ComboBoxItem)dsfgModeComboBox.SelectedItem).Tag;
                }
            }

            if (sender == signatureTypeComboBox)
            {
                if (signatureTypeComboBox.SelectedItem != null)
                {
                    ((PARAM.DSFGKLIENTDATA)(object)currentObject).Bit_TypPodpisu = (Enums.DSFG_TypPodpisu)((ComboBoxItem)signatureTypeComboBox.SelectedItem).Tag;
                }
            }

            // Choosing the timer mode also resets timerControlCitani: 0 when timerControlMod is
            // true, 2 when false. ShowTimerData then redraws the timer page from these values.
            if (sender == modeComboBox)
            {
                if (modeComboBox.SelectedItem != null)
                {
                    ((PARAM.TIMERDATA)(object)currentObject).timerControlMod = Convert.ToBoolean(((ComboBoxItem)modeComboBox.SelectedItem).Tag);

                    if (((PARAM.TIMERDATA)(object)currentObject).timerControlMod)
                    {
                        ((PARAM.TIMERDATA)(object)currentObject).timerControlCitani = (byte)0;
                    }
                    else
                    {
                        ((PARAM.TIMERDATA)(object)currentObject).timerControlCitani = (byte)2;
                    }

                    ShowTimerData((PARAM.TIMERDATA)(object)currentObject);
                }
            }

            if (sender == upDownComboBox)
            {
                if (upDownComboBox.SelectedItem != null)
                {
                    ((PARAM.TIMERDATA)(object)currentObject).timerControlNahoruDolu = Convert.ToBoolean(((ComboBoxItem)upDownComboBox.SelectedItem).Tag);
                }
            }

            if (sender == stopAutostartComboBox)
            {
                if (stopAutostartComboBox.SelectedItem != null)
                {
                    ((PARAM.TIMERDATA)(object)currentObject).timerControlStopSamospusteni = Convert.ToBoolean(((ComboBoxItem)stopAutostartComboBox.SelectedItem).Tag);
                }
            }

            // Writes the same timerControlCitani field that the mode list resets, so whichever
            // list was picked last decides it.
            if (sender == TimerModeCombo)
            {
                if (TimerModeCombo.SelectedItem != null)
                {
                    ((PARAM.TIMERDATA)(object)currentObject).timerControlCitani = Convert.ToByte(((ComboBoxItem)TimerModeCombo.SelectedItem).Tag);
                }
            }

            if (sender == resetComboBox)
            {
                if (resetComboBox.SelectedItem != null)
                {
                    ((PARAM.TIMERDATA)(object)currentObject).timerControlNulovani = Convert.ToByte(((ComboBoxItem)resetComboBox.SelectedItem).Tag);
                }
            }

            // Index 0 clears the settings bit address and other indexes store the Tag; the output
            // address list below follows the same rule.
            if (sender == settingsBitAddressComboBox)
            {
                if (settingsBitAddressComboBox.SelectedItem != null)
                {
                    if (settingsBitAddressComboBox.SelectedIndex == 0)
                    {
                        ((PARAM.TIMERDATA)(object)currentObject).AdresaBituNastaveni.Update((PARAM.OBJEKTCISLODATA)null);
                    }
                    else
                    {
                        ((PARAM.TIMERDATA)(object)currentObject).AdresaBituNastaveni.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)settingsBitAddressComboBox.SelectedItem).Tag);
                    }
                }
            }

            // Stored only when the Tag is an OBJEKTCISLODATA; this list has no clearing entry, so
            // other items keep the previous address.
            if (sender == readBitAddressComboBox)
            {
                if (readBitAddressComboBox.SelectedItem != null &&
                    ((ComboBoxItem)readBitAddressComboBox.SelectedItem).Tag is PARAM.OBJEKTCISLODATA)
                {
                    ((PARAM.TIMERDATA)(object)currentObject).AdresaBituCitani.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)readBitAddressComboBox.SelectedItem).Tag);
                }
            }

            if (sender == outputAddressComboBox)
            {
                if (outputAddressComboBox.SelectedItem != null)
                {
                    if (outputAddressComboBox.SelectedIndex == 0)
                    {
                        ((PARAM.TIMERDATA)(object)currentObject).AdresaVystupu.Update((PARAM.OBJEKTCISLODATA)null);
                    }
                    else
                    {
                        ((PARAM.TIMERDATA)(object)currentObject).AdresaVystupu.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)outputAddressComboBox.SelectedItem).Tag);
                    }
                }
            }

            // Walks every call-map object matched by IsTypeIn89Number and updates, in each, the
            // first MapaHodnot entry whose Bit_Profil equals the window's selectedIndex field.
            if (sender == channelComboBox)
            {
                foreach (var number in host.ParamTree.ListOfVeliciny(PredicateCache.Shared.IsTypeIn89Number))
                {
                    PARAM.VOLANIMAPADATA callMap = (PARAM.VOLANIMAPADATA)(object)number;

                    for (int i = 0; i < callMap.MapaHodnot.Count; i++)
                    {
                        // Only the first matching entry per map gets the list index as its
                        // channel. For example, with selectedIndex 2 and list index 1, the first
                        // entry with profile 2 gets channel value 1, and later entries with
                        // profile 2 stay as they were.
                        if (callMap.MapaHodnot[i].Bit_Profil == selectedIndex)
                        {
                            callMap.MapaHodnot[i].Bit_Kanal = (Enums.KOMUNIKACNIKANAL)channelComboBox.SelectedIndex;
                            break;
                        }
                    }
                }
            }

            // Final refresh for every pick that passed the drop-down guard, whichever branch ran.
            RefreshView3();
        }
    }
}
