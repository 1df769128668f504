/*
 * Routes each ComboBox selection change in the window through one async handler. It first drops
 * changes made while the drop-down is closed. It then compares the sender against each named combo
 * and writes the chosen item's Tag, Content or index into one of two places: the object being
 * edited (currentData, cast to the type that combo belongs to) or the shared paramData.SystemData.
 * Many branches follow the write with a PARAM recalculation, a PrepisDoOdvozeneVeliciny call on
 * the object's tree node, and a Show or Refresh call that redraws the form. Where those redraws or
 * programmatic selections would touch a combo again, the handler is unsubscribed from that combo
 * first and resubscribed after. The branches are independent if statements, so every one is tested
 * on each event, and only the sensor-address branch awaits a device write.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;

namespace SetupSW
{
    public sealed partial class MainWindow : Window
    {
        private async void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only changes made while the sender's drop-down is open get past this point.
            // Selections set from code while the list is closed return here before anything is
            // stored, including the SelectedIndex writes this handler makes on other combos.
            if (!((ComboBox)sender).IsDropDownOpen)
            {
                return;
            }
            // Set for every selection that passes the guard; this handler never resets it.
            selectionByUser = true;

            // The base and inverse digit combos are kept as reciprocals. Picking one selects the
            // item in the other whose numeric Content equals 1 divided by the chosen value, and
            // the base combo's value is what gets stored.
            if (sender == comboDigitBase)
            {
                if (comboDigitBase.SelectedItem != null && comboDigitInverse.SelectedItem != null)
                {
                    // Each non-matching index clears the inverse selection, and a match then
                    // overwrites that with its own index and breaks. The net result is the
                    // reciprocal item selected, or no selection when nothing matches. For example,
                    // choosing a base of 10 selects the inverse item whose Content converts to
                    // 0.1.
                    for (int i = 0; i < comboDigitInverse.Items.Count; i++)
                    {
                        // This is exact double equality: the reciprocal must convert to the very
                        // same double as the item's Content, or it counts as no match.
                        if (Convert.ToDouble(((ComboBoxItem)comboDigitInverse.Items[i]).Content) == 1d / Convert.ToDouble(((ComboBoxItem)comboDigitBase.SelectedItem).Content))
                        {
                            // Unsubscribing around the programmatic selection keeps the inverse
                            // combo's change from calling this handler again while the base branch
                            // is still running.
                            comboDigitInverse.SelectionChanged -= ComboBox_SelectionChanged;
                            comboDigitInverse.SelectedIndex = i;
                            comboDigitInverse.SelectedItem = comboDigitInverse.Items[i];
                            comboDigitInverse.SelectionChanged += ComboBox_SelectionChanged;
                            break;
                        }
                        comboDigitInverse.SelectedIndex = -1;
                    }
                }
                // This runs whether or not a reciprocal was found, so the chosen base is stored
                // even when the inverse combo was left empty.
                if (comboDigitBase.SelectedItem != null)
                {
                    ((PARAM.CITACDATA)currentData).DigitZakladni = Convert.ToDouble(((ComboBoxItem)comboDigitBase.SelectedItem).Content);
                    // UpdateDigitBase receives the same converted value that was just stored on
                    // the counter.
                    UpdateDigitBase(Convert.ToDouble(((ComboBoxItem)comboDigitBase.SelectedItem).Content));
                    // The object is cast to CITACDATA for the store but to OBJEKTDATA for its tree
                    // node; true is passed as the last argument, as in the other counter digit
                    // branches.
                    PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.OBJEKTDATA)currentData).OwnerTreeNodeStructure, true);
                }
            }

            // Mirror of the base branch, driven from the inverse side.
            if (sender == comboDigitInverse)
            {
                if (comboDigitBase.SelectedItem != null && comboDigitInverse.SelectedItem != null)
                {
                    // Same clear-then-select pattern in the other direction. Choosing an inverse
                    // of 0.1 looks for the base item whose Content converts to 10; with no match,
                    // the base combo ends with SelectedIndex -1.
                    for (int i = 0; i < comboDigitBase.Items.Count; i++)
                    {
                        if (Convert.ToDouble(((ComboBoxItem)comboDigitBase.Items[i]).Content) == 1d / Convert.ToDouble(((ComboBoxItem)comboDigitInverse.SelectedItem).Content))
                        {
                            comboDigitBase.SelectionChanged -= ComboBox_SelectionChanged;
                            comboDigitBase.SelectedIndex = i;
                            comboDigitBase.SelectedItem = comboDigitBase.Items[i];
                            comboDigitBase.SelectionChanged += ComboBox_SelectionChanged;
                            break;
                        }
                        comboDigitBase.SelectedIndex = -1;
                    }
                }
                // This still reads the base combo, not the inverse one. After a failed match the
                // base has no selection and nothing is stored; after a successful match the
                // reciprocal of the chosen inverse is stored.
                if (comboDigitBase.SelectedItem != null)
                {
                    ((PARAM.CITACDATA)currentData).DigitZakladni = Convert.ToDouble(((ComboBoxItem)comboDigitBase.SelectedItem).Content);
                    UpdateDigitBase(Convert.ToDouble(((ComboBoxItem)comboDigitBase.SelectedItem).Content));
                    PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.OBJEKTDATA)currentData).OwnerTreeNodeStructure, true);
                }
            }

            if (sender == comboDisplayFormat)
            {
                ApplyDisplayFormat(comboDisplayFormat);
            }

            // The Tag is unboxed as int and then narrowed to sbyte, so these items must carry a
            // boxed int; any other boxed type throws InvalidCastException at the unboxing.
            if (sender == comboWholeDigits && comboWholeDigits.SelectedItem != null)
            {
                ((PARAM.CITACDATA)currentData).PocetCelychMist = (sbyte)(int)((ComboBoxItem)comboWholeDigits.SelectedItem).Tag;
                // The digit is recomputed from the new whole-digit count before the derived
                // quantities are rewritten and the values redrawn, so each step sees the result of
                // the one before.
                PARAM.VypoctiCitacDigit((PARAM.CITACDATA)currentData);
                PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.CITACDATA)currentData).OwnerTreeNodeStructure, true);
                RefreshDisplayedValues();
            }

            // Both conversion combos go through the same ApplyConversionSelection call, each
            // passing itself.
            if (sender == comboConversionA)
            {
                ApplyConversionSelection(comboConversionA);
            }
            if (sender == comboConversionB)
            {
                ApplyConversionSelection(comboConversionB);
            }

            if (sender == comboCompressMode)
            {
                if (comboCompressMode.SelectedItem != null)
                {
                    // Index 1 sets ModVypoctuKompres and index 0 clears it; any other index leaves
                    // the flag as it was.
                    if (comboCompressMode.SelectedIndex == 1)
                    {
                        ((PARAM.KOEFPREPDATA)currentData).ModVypoctuKompres = true;
                    }
                    if (comboCompressMode.SelectedIndex == 0)
                    {
                        ((PARAM.KOEFPREPDATA)currentData).ModVypoctuKompres = false;
                    }
                }
            }

            // The -1 check skips the event raised when the template selection is cleared.
            if (sender == comboTemplate && comboTemplate.SelectedIndex != -1)
            {
                ApplyTemplateSelection();
            }

            // Both volume-digit combos write the same PocetCelychMistObjemPrep field, so the one
            // changed last wins; the values are redrawn in either case.
            if (sender == comboVolumeDigits || sender == comboVolumeDigits2)
            {
                if (sender == comboVolumeDigits && comboVolumeDigits.SelectedItem != null)
                {
                    paramData.SystemData.PocetCelychMistObjemPrep = (sbyte)(int)((ComboBoxItem)comboVolumeDigits.SelectedItem).Tag;
                }
                if (sender == comboVolumeDigits2 && comboVolumeDigits2.SelectedItem != null)
                {
                    paramData.SystemData.PocetCelychMistObjemPrep = (sbyte)(int)((ComboBoxItem)comboVolumeDigits2.SelectedItem).Tag;
                }
                RefreshDisplayedValues();
            }

            // PortNumber picks which speed field receives the Tag: 1 goes to Rychlost_IRHlavice,
            // and 2 to 4 go to Rychlost_0 to Rychlost_2. Any other port number stores nothing. The
            // Tag must be a boxed int, which is narrowed to byte.
            if (sender == comboBaudRate)
            {
                if (portSettings.PortNumber == 1)
                {
                    paramData.SystemData.Rychlost_IRHlavice = (byte)(int)((ComboBoxItem)comboBaudRate.SelectedItem).Tag;
                }
                if (portSettings.PortNumber == 2)
                {
                    paramData.SystemData.Rychlost_0 = (byte)(int)((ComboBoxItem)comboBaudRate.SelectedItem).Tag;
                }
                if (portSettings.PortNumber == 3)
                {
                    paramData.SystemData.Rychlost_1 = (byte)(int)((ComboBoxItem)comboBaudRate.SelectedItem).Tag;
                }
                if (portSettings.PortNumber == 4)
                {
                    paramData.SystemData.Rychlost_2 = (byte)(int)((ComboBoxItem)comboBaudRate.SelectedItem).Tag;
                }
            }

            // This writes to the edited ELCOR2DATA object, not to SystemData as the port speed
            // above does.
            if (sender == comboElcor2BaudRate)
            {
                ((PARAM.ELCOR2DATA)currentData).RychlostRS232 = (byte)(int)((ComboBoxItem)comboElcor2BaudRate.SelectedItem).Tag;
            }

            // Same PortNumber mapping as the speed branch, except that port 1 also depends on
            // Umi_ELCOR3. With it set, the protocol goes to Protokol_IRHlavice; otherwise it goes
            // to Protokol.
            if (sender == comboProtocol)
            {
                if (portSettings.PortNumber == 1)
                {
                    if (paramData.SystemData.Umi_ELCOR3)
                    {
                        paramData.SystemData.Protokol_IRHlavice = (Enums.PROTOCOLS)(int)((ComboBoxItem)comboProtocol.SelectedItem).Tag;
                    }
                    else
                    {
                        paramData.SystemData.Protokol = (Enums.PROTOCOLS)(int)((ComboBoxItem)comboProtocol.SelectedItem).Tag;
                    }
                }
                if (portSettings.PortNumber == 2)
                {
                    paramData.SystemData.Protokol_0 = (Enums.PROTOCOLS)(int)((ComboBoxItem)comboProtocol.SelectedItem).Tag;
                }
                if (portSettings.PortNumber == 3)
                {
                    paramData.SystemData.Protokol_1 = (Enums.PROTOCOLS)(int)((ComboBoxItem)comboProtocol.SelectedItem).Tag;
                }
                if (portSettings.PortNumber == 4)
                {
                    paramData.SystemData.Protokol_2 = (Enums.PROTOCOLS)(int)((ComboBoxItem)comboProtocol.SelectedItem).Tag;
                }
            }

            if (sender == comboElcor2Protocol)
            {
                ((PARAM.ELCOR2DATA)currentData).Protokol = (Enums.PROTOCOLS)(int)((ComboBoxItem)comboElcor2Protocol.SelectedItem).Tag;
            }

            // The null check skips the event raised when the connection selection is cleared.
            if (sender == comboConnection && comboConnection.SelectedItem != null)
            {
                ApplyConnection();
            }

            // The modem-type Tag is unboxed as byte here rather than int as in most other combos,
            // so these items must carry a boxed byte.
            if (sender == comboModemType)
            {
                ((PARAM.MODEMDATA)currentData).TypModemu = (Enums.TYPMODEMU)(byte)((ComboBoxItem)comboModemType.SelectedItem).Tag;
                // The APN box is cleared for every type before the switch; the clears inside some
                // cases repeat that.
                textApn.Text = string.Empty;
                // Only ETHERNET and GPRS show the IP settings; ZADNY, GSM, TELEFONNI, LTE and
                // NBIOT hide them. A value not listed leaves the visibility unchanged. Modem info
                // is updated after the switch in every case.
                switch ((Enums.TYPMODEMU)(byte)((ComboBoxItem)comboModemType.SelectedItem).Tag)
                {
                    case Enums.TYPMODEMU.ZADNY:
                        SetIpSettingsVisible(false);
                        break;
                    case Enums.TYPMODEMU.GSM:
                        SetIpSettingsVisible(false);
                        break;
                    case Enums.TYPMODEMU.TELEFONNI:
                        SetIpSettingsVisible(false);
                        break;
                    case Enums.TYPMODEMU.ETHERNET:
                        SetIpSettingsVisible(true);
                        break;
                    case Enums.TYPMODEMU.LTE:
                        SetIpSettingsVisible(false);
                        textApn.Text = "";
                        break;
                    case Enums.TYPMODEMU.GPRS:
                        SetIpSettingsVisible(true);
                        textApn.Text = "";
                        break;
                    case Enums.TYPMODEMU.NBIOT:
                        SetIpSettingsVisible(false);
                        textApn.Text = "";
                        break;
                }
                UpdateModemInfo();
            }

            // The selected index is cast straight to TYPAUTHENTIC, so the item order has to match
            // the enum's numeric values.
            if (sender == comboAuthentication)
            {
                ((PARAM.MODEMDATA)currentData).ModAutentizace = (Enums.TYPAUTHENTIC)comboAuthentication.SelectedIndex;
            }

            // Same index-as-value rule: the index is stored as a byte and the modem info redrawn.
            if (sender == comboDiagPeriod)
            {
                ((PARAM.MODEMDATA)currentData).PeriodaPosilaniRegistrDiagn = (byte)comboDiagPeriod.SelectedIndex;
                UpdateModemInfo();
            }

            if (sender == comboDecimals)
            {
                // The two type checks are independent. Only the VELICINAJEDNDESETINYDATA branch
                // redraws the values, and the derived quantities are rewritten after both checks
                // for any object type.
                if (currentData is PARAM.VELICINADESETINYDATA)
                {
                    ((PARAM.VELICINADESETINYDATA)currentData).Desetiny = Convert.ToByte(comboDecimals.SelectedIndex);
                }
                if (currentData is PARAM.VELICINAJEDNDESETINYDATA)
                {
                    ((PARAM.VELICINAJEDNDESETINYDATA)currentData).Desetiny = Convert.ToByte(comboDecimals.SelectedIndex);
                    RefreshDisplayedValues();
                }
                PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.OBJEKTDATA)currentData).OwnerTreeNodeStructure, true);
            }

            if (sender == comboAnalogUnit)
            {
                // The previous unit type is read from the removed item's Tag, unboxed as byte, and
                // the new unit is stored only when that type is nonzero. A change away from an
                // item tagged 0, or an event with no removed item, therefore stores nothing.
                if (e.RemovedItems is object[] && ((object[])e.RemovedItems).Length != 0)
                {
                    previousUnitType = (byte)((ComboBoxItem)e.RemovedItems[0]).Tag;
                    // previousUnitType is a field, so the last removed type is still available
                    // after this handler returns.
                    if (previousUnitType != 0 && comboAnalogUnit.Items.Count != 0)
                    {
                        ((PARAM.ANALOGDATA)currentData).TypJednotky = Convert.ToByte(((ComboBoxItem)comboAnalogUnit.SelectedItem).Tag);
                        ((PARAM.ANALOGDATA)currentData).Jednotky = ((ComboBoxItem)comboAnalogUnit.SelectedItem).Content.ToString();
                        ShowAnalog((PARAM.ANALOGDATA)currentData);
                    }
                }
            }

            // This acts only when the edited object is ENERGIEDATA. The type is written through
            // the ENERGIEDATA cast and the unit text through the VELICINAJEDNDESETINYDATA cast.
            if (sender == comboEnergyUnit)
            {
                if (comboEnergyUnit.SelectedItem != null)
                {
                    if (currentData is PARAM.ENERGIEDATA)
                    {
                        ((PARAM.ENERGIEDATA)currentData).TypJednotky = Convert.ToByte(((ComboBoxItem)comboEnergyUnit.SelectedItem).Tag);
                        ((PARAM.VELICINAJEDNDESETINYDATA)currentData).Jednotky = ((ComboBoxItem)comboEnergyUnit.SelectedItem).Content.ToString();
                        // With UmiUpravyUS_JednoTlacitko set, the digit is forced to 1 instead of
                        // being computed from the new unit.
                        if (paramData.KonstParametry.UmiUpravyUS_JednoTlacitko)
                        {
                            ((PARAM.ENERGIEDATA)currentData).Digit = 1d;
                        }
                        else
                        {
                            PARAM.VypoctiEnergieDigit((PARAM.ENERGIEDATA)currentData);
                        }
                        // Unlike the counter branches, false is passed as the last argument here.
                        PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.OBJEKTDATA)currentData).OwnerTreeNodeStructure, false);
                    }
                }
            }

            // The unit combo only has an effect when UmiUpravyUS_JednoTlacitko is set; otherwise
            // this handler stores the new selection nowhere.
            if (sender == comboUnit)
            {
                if (comboUnit.SelectedItem != null)
                {
                    if (paramData.KonstParametry.UmiUpravyUS_JednoTlacitko)
                    {
                        // The handler stays unsubscribed across all four type branches because
                        // each ends in a Show call that redraws the form, which can set this combo
                        // again. It is resubscribed once, after the last branch.
                        comboUnit.SelectionChanged -= ComboBox_SelectionChanged;
                        // Each branch writes the type and text, then recomputes the digits before
                        // rewriting derived quantities, so the rewrite uses the new digits. The
                        // steps differ by type: CITACPREPDATA skips the flow-digit step and passes
                        // false, and PRUTOKPREPDATA uses VypoctiPrutokPrepZakladniDigit.
                        if (currentData is PARAM.CITACDATA)
                        {
                            ((PARAM.CITACDATA)currentData).TypJednotky = Convert.ToByte(((ComboBoxItem)comboUnit.SelectedItem).Tag);
                            ((PARAM.CITACDATA)currentData).Jednotky = ((ComboBoxItem)comboUnit.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.CITACDATA)currentData);
                            PARAM.VypoctiPrutokZakladniZobrazovaciDigit((PARAM.CITACDATA)currentData);
                            PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.CITACDATA)currentData).OwnerTreeNodeStructure, true);
                            ShowCounter((PARAM.CITACDATA)currentData);
                        }
                        if (currentData is PARAM.CITACPREPDATA)
                        {
                            ((PARAM.CITACPREPDATA)currentData).TypJednotky = Convert.ToByte(((ComboBoxItem)comboUnit.SelectedItem).Tag);
                            ((PARAM.CITACPREPDATA)currentData).Jednotky = ((ComboBoxItem)comboUnit.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.CITACPREPDATA)currentData);
                            PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.CITACPREPDATA)currentData).OwnerTreeNodeStructure, false);
                            ShowConvertedCounter((PARAM.CITACPREPDATA)currentData);
                        }
                        if (currentData is PARAM.PRUTOKDATA)
                        {
                            ((PARAM.PRUTOKDATA)currentData).TypJednotky = Convert.ToByte(((ComboBoxItem)comboUnit.SelectedItem).Tag);
                            ((PARAM.PRUTOKDATA)currentData).Jednotky = ((ComboBoxItem)comboUnit.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.PRUTOKDATA)currentData);
                            PARAM.VypoctiPrutokZakladniZobrazovaciDigit((PARAM.PRUTOKDATA)currentData);
                            ((PARAM.VELICINAJEDNDESETINYDATA)currentData).Jednotky = ((ComboBoxItem)comboUnit.SelectedItem).Content.ToString();
                            PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.OBJEKTDATA)currentData).OwnerTreeNodeStructure, true);
                            ShowFlow((PARAM.PRUTOKDATA)currentData);
                        }
                        if (currentData is PARAM.PRUTOKPREPDATA)
                        {
                            ((PARAM.PRUTOKPREPDATA)currentData).TypJednotky = Convert.ToByte(((ComboBoxItem)comboUnit.SelectedItem).Tag);
                            ((PARAM.PRUTOKPREPDATA)currentData).Jednotky = ((ComboBoxItem)comboUnit.SelectedItem).Content.ToString();
                            PARAM.VypoctiCitacDigit((PARAM.PRUTOKPREPDATA)currentData);
                            PARAM.VypoctiPrutokPrepZakladniDigit((PARAM.PRUTOKPREPDATA)currentData);
                            PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.OBJEKTDATA)currentData).OwnerTreeNodeStructure, true);
                            ShowConvertedFlow((PARAM.PRUTOKPREPDATA)currentData);
                        }
                        comboUnit.SelectionChanged += ComboBox_SelectionChanged;
                    }
                }
            }

            if (sender == comboPressureUnit)
            {
                if (comboPressureUnit.SelectedItem != null)
                {
                    // Pressure, temperature and height defaults each store both the numeric Tag
                    // type and the displayed text, then call RefreshDefaultUnits.
                    paramData.SystemData.TypTlakDefaultJednotka = Convert.ToByte(((ComboBoxItem)comboPressureUnit.SelectedItem).Tag);
                    paramData.SystemData.TlakDefaultJednotka = ((ComboBoxItem)comboPressureUnit.SelectedItem).Content.ToString();
                    RefreshDefaultUnits();
                }
            }

            if (sender == comboTemperatureUnit)
            {
                if (comboTemperatureUnit.SelectedItem != null)
                {
                    paramData.SystemData.TypTeplotaDefaultJednotka = Convert.ToByte(((ComboBoxItem)comboTemperatureUnit.SelectedItem).Tag);
                    paramData.SystemData.TeplotaDefaultJednotka = ((ComboBoxItem)comboTemperatureUnit.SelectedItem).Content.ToString();
                    RefreshDefaultUnits();
                }
            }

            if (sender == comboCalorificUnit)
            {
                // ApplyEnergyUnits runs first. Then, with UmiUpravyUS_JednoTlacitko set, every
                // ENERGIE and ENERGIEPREP object gets its digit recomputed; the foreach casts each
                // match to ENERGIEDATA.
                ApplyEnergyUnits();
                if (paramData.KonstParametry.UmiUpravyUS_JednoTlacitko)
                {
                    foreach (PARAM.ENERGIEDATA energie in paramData.ListOfAll(k => Enums.In(k.Typ, new Enums.TYP[] { Enums.TYP.ENERGIE, Enums.TYP.ENERGIEPREP })))
                    {
                        PARAM.VypoctiEnergieDigit(energie);
                    }
                }
            }

            if (sender == comboEnergyDefaultUnit)
            {
                // The default energy unit goes through the same ApplyEnergyUnits call, but without
                // the digit recomputation.
                ApplyEnergyUnits();
            }

            if (sender == comboHeightUnit)
            {
                if (comboHeightUnit.SelectedItem != null)
                {
                    paramData.SystemData.TypVyskaDefaultJednotka = Convert.ToByte(((ComboBoxItem)comboHeightUnit.SelectedItem).Tag);
                    paramData.SystemData.VyskaDefaultJednotka = ((ComboBoxItem)comboHeightUnit.SelectedItem).Content.ToString();
                    RefreshDefaultUnits();
                }
            }

            if (sender == comboGasHour)
            {
                paramData.SystemData.PlynarenskaHodina = (byte)(int)((ComboBoxItem)comboGasHour.SelectedItem).Tag;
            }

            if (sender == comboMeasurePeriod)
            {
                // The new period is applied starting from the first node in paramData.Nodes,
                // passing the raw selected index.
                PARAM.PeriodMeasureChange(paramData, paramData.Nodes[0], comboMeasurePeriod.SelectedIndex);
            }

            if (sender == comboArchivePeriod)
            {
                // The Tag is unboxed as int and narrowed to ushort, not byte.
                paramData.SystemData.PeriodaArchivu = (ushort)(int)((ComboBoxItem)comboArchivePeriod.SelectedItem).Tag;
            }

            if (sender == comboSource)
            {
                // Source info is cleared first on every change, including a cleared selection. The
                // modified mark, tooltip and source state below run whether or not a source was
                // applied.
                ClearSourceInfo();
                if (comboSource.SelectedItem != null)
                {
                    // A source is applied only when the item carries a Tag and the edited object
                    // is a counter or a flow.
                    if (((ComboBoxItem)comboSource.SelectedItem).Tag != null && (currentData is PARAM.CITACDATA || currentData is PARAM.PRUTOKDATA))
                    {
                        ApplySourceSelection();
                        if (currentData is PARAM.CITACDATA)
                        {
                            // Only counters are redrawn here. The handler is detached so that
                            // refilling this combo during ShowCounter is not taken as a new
                            // choice.
                            comboSource.SelectionChanged -= ComboBox_SelectionChanged;
                            ShowCounter((PARAM.CITACDATA)currentData);
                            comboSource.SelectionChanged += ComboBox_SelectionChanged;
                        }
                    }
                }
                MarkModified();
                sourceInfo.ToolTip = hostService.BuildToolTip(GetSourceDescription());
                UpdateSourceState();
            }

            // && binds tighter than ||, so this reads as: quantity 1 changed and is loaded, or
            // quantity 2 changed and is loaded. Events raised before the combo is loaded do not
            // reach the setpoint.
            if (comboSetpointQuantity1.IsLoaded && sender == comboSetpointQuantity1 || comboSetpointQuantity2.IsLoaded && sender == comboSetpointQuantity2)
            {
                if (sender == comboSetpointQuantity1 && comboSetpointQuantity1.SelectedItem != null)
                {
                    // Quantity 1 goes through AssignSetpointQuantity, while quantity 2 updates
                    // AdresaDatVeliciny2 directly from the item's Tag.
                    AssignSetpointQuantity((PARAM.OBJEKTDATA)currentData, comboSetpointQuantity1);
                    MarkModified();
                }
                if (sender == comboSetpointQuantity2 && comboSetpointQuantity2.SelectedItem != null)
                {
                    ((PARAM.SETPOINTDATA)currentData).AdresaDatVeliciny2.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboSetpointQuantity2.SelectedItem).Tag);
                    MarkModified();
                }
                // Validation is cleared and the setpoint redrawn even when the event carried no
                // selected item.
                ClearValidation();
                ShowSetpoint((PARAM.SETPOINTDATA)currentData);
            }

            if (sender == comboSetpointActive)
            {
                ClearValidation();
                // Index 0 clears Bit_Aktivni and index 1 sets it. Any other index leaves it as it
                // was, yet the setpoint is still redrawn.
                if (comboSetpointActive.SelectedIndex == 0)
                {
                    ((PARAM.SETPOINTDATA)currentData).Bit_Aktivni = false;
                }
                if (comboSetpointActive.SelectedIndex == 1)
                {
                    ((PARAM.SETPOINTDATA)currentData).Bit_Aktivni = true;
                }
                ShowSetpoint((PARAM.SETPOINTDATA)currentData);
            }

            if (sender == comboBinaryActive)
            {
                // The IMPVYSTUPDATA and VELICINABINDATA checks run independently with the same
                // mapping, 0 off and 1 on; an object of neither type is left untouched.
                if (currentData != null && currentData is PARAM.IMPVYSTUPDATA)
                {
                    if (comboBinaryActive.SelectedIndex == 0)
                    {
                        ((PARAM.IMPVYSTUPDATA)currentData).Bit_Aktivni = false;
                    }
                    if (comboBinaryActive.SelectedIndex == 1)
                    {
                        ((PARAM.IMPVYSTUPDATA)currentData).Bit_Aktivni = true;
                    }
                }
                if (currentData != null && currentData is PARAM.VELICINABINDATA)
                {
                    if (comboBinaryActive.SelectedIndex == 0)
                    {
                        ((PARAM.VELICINABINDATA)currentData).Bit_Aktivni = false;
                    }
                    if (comboBinaryActive.SelectedIndex == 1)
                    {
                        ((PARAM.VELICINABINDATA)currentData).Bit_Aktivni = true;
                    }
                }
            }

            // The handler stays detached from this combo for the whole block. The node removals,
            // ShowObject and RefreshDeviceList below can then change its items or selection
            // without re-entering.
            if (sender == comboDevice)
            {
                ((ComboBox)sender).SelectionChanged -= ComboBox_SelectionChanged;
                // && binds tighter than ||: the input path runs when checkInput is checked, or in
                // Service mode when the edited object's type is VSTUPZARIZENI.
                if (checkInput.IsChecked == true || hostService.Mode == EditorMode.Service && ((PARAM.OBJEKTDATA)currentData).Typ == Enums.TYP.VSTUPZARIZENI)
                {
                    // Index 0 unlinks: the object linked to the previously selected item, found
                    // through the removed item's Tag, has its tree node removed. With no removed
                    // item, nothing is deleted.
                    if (comboDevice.SelectedIndex == 0)
                    {
                        if (e.RemovedItems.Count > 0)
                        {
                            var removed = FindLinkedObject((PARAM.OBJEKTDATA)((ComboBoxItem)e.RemovedItems[0]).Tag);
                            RemoveNode(((PARAM.OBJEKTDATA)removed).OwnerTreeNodeStructure);
                        }
                    }
                    else if (comboDevice.SelectedItem != null && FindLinkedObject(((ComboBoxItem)comboDevice.SelectedItem).Tag) == null)
                    {
                        // A new link is made only when no object is linked to the chosen item yet.
                        // A device Tag first gets a new input node created under it.
                        if (((ComboBoxItem)comboDevice.SelectedItem).Tag is PARAM.ZARIZENIDATA)
                        {
                            var inputType = GetInputType(5);
                            paramData.SelectedNode = ((PARAM.OBJEKTDATA)((ComboBoxItem)comboDevice.SelectedItem).Tag).OwnerTreeNodeStructure;
                            // AddInputNode receives the input type and a free input number from
                            // JeVolnyVstup, narrowed to byte; SelectedNode is pointed at the
                            // device's node beforehand. The item's Tag and Content are then
                            // replaced with the new node's data, built from its Oznaceni and
                            // Nazev, so LinkToDevice below links the input rather than the device.
                            var node = AddInputNode(paramData, inputType, (byte)PARAM.JeVolnyVstup(((PARAM.OBJEKTDATA)((ComboBoxItem)comboDevice.SelectedItem).Tag).OwnerTreeNodeStructure, inputType, -1, paramData.VlastnostiParametru));
                            ((ComboBoxItem)comboDevice.SelectedItem).Tag = node.Tag;
                            ((ComboBoxItem)comboDevice.SelectedItem).Content = string.Concat(((PARAM.OBJEKTCISLODATA)(object)node.Tag).Oznaceni, "", ((PARAM.OBJEKTCISLODATA)(object)node.Tag).Nazev);
                        }
                        // For a Tag that is not a ZARIZENIDATA, the item's original Tag is linked
                        // as it is.
                        LinkToDevice(((ComboBoxItem)comboDevice.SelectedItem).Tag, LinkKind.Device);
                    }
                    ClearValidation();
                    ShowObject((PARAM.OBJEKTDATA)currentData);
                }

                // The output path is tested independently of the input path, so both can run for
                // one change. Any existing link of the edited object is removed before a new one
                // is made, so re-selecting replaces the link rather than adding another.
                if (checkOutput.IsChecked == true || ((PARAM.OBJEKTDATA)currentData).Typ == Enums.TYP.ANALOG || ((PARAM.OBJEKTDATA)currentData).Typ == Enums.TYP.IMPVYSTUP)
                {
                    if (comboDevice.SelectedItem != null)
                    {
                        var linked = FindLinkedObject(currentData);
                        if (linked != null)
                        {
                            RemoveNode(((PARAM.OBJEKTDATA)linked).OwnerTreeNodeStructure);
                        }
                        // Index 0 means no device: the range panels are hidden and no new link is
                        // made.
                        if (comboDevice.SelectedIndex == 0)
                        {
                            panelRangeMin.Visibility = Visibility.Collapsed;
                            panelRangeMax.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            // For an analog object the range boxes are emptied and shown, so a
                            // range has to be entered again for the newly linked device.
                            if (((PARAM.OBJEKTDATA)currentData).Typ == Enums.TYP.ANALOG)
                            {
                                textRangeMin.Text = string.Empty;
                                textRangeMax.Text = string.Empty;
                                panelRangeMin.Visibility = Visibility.Visible;
                                panelRangeMax.Visibility = Visibility.Visible;
                            }
                            // The link kind follows the edited object's type; other types get no
                            // link here.
                            switch (((PARAM.OBJEKTDATA)currentData).Typ)
                            {
                                case Enums.TYP.ANALOG:
                                    LinkToDevice(currentData, LinkKind.Analog);
                                    break;
                                case Enums.TYP.IMPVYSTUP:
                                    LinkToDevice(currentData, LinkKind.Impulse);
                                    break;
                            }
                        }
                        ShowObject((PARAM.OBJEKTDATA)currentData);
                    }
                }

                // These redraws run after both paths, whichever of them ran.
                if (((PARAM.OBJEKTDATA)currentData).Typ == Enums.TYP.IMPVYSTUP)
                {
                    ShowImpulseOutput((PARAM.IMPVYSTUPDATA)currentData);
                }
                if (((PARAM.OBJEKTDATA)currentData).Typ == Enums.TYP.ANALOG)
                {
                    ShowAnalog((PARAM.ANALOGDATA)currentData);
                }
                // The device list is rebuilt only in Standard mode.
                if (hostService.Mode == EditorMode.Standard)
                {
                    RefreshDeviceList();
                }
                ((ComboBox)sender).SelectionChanged += ComboBox_SelectionChanged;
            }

            if (sender == comboDensityConditions)
            {
                // Density and calorific conditions store the raw index as a byte, so item order
                // defines the stored value.
                paramData.SystemData.PodminkyProHutnotu = (byte)comboDensityConditions.SelectedIndex;
            }
            if (sender == comboCalorificConditions)
            {
                paramData.SystemData.PodminkyProSpalneTeplo = (byte)comboCalorificConditions.SelectedIndex;
            }
            if (sender == comboBillingDay)
            {
                // The billing fields and the switch-time fields below each store the item's Tag
                // through Convert.ToByte. It accepts any numeric Tag from 0 to 255 and throws
                // OverflowException outside that range.
                paramData.SystemData.ArchivFakturaceDen = Convert.ToByte(((ComboBoxItem)comboBillingDay.SelectedItem).Tag);
            }
            if (sender == comboBillingMonth)
            {
                paramData.SystemData.ArchivFakturaceMesic = Convert.ToByte(((ComboBoxItem)comboBillingMonth.SelectedItem).Tag);
            }
            if (sender == comboBillingPeriod)
            {
                paramData.SystemData.ArchivFakturacePerioda = Convert.ToByte(((ComboBoxItem)comboBillingPeriod.SelectedItem).Tag);
            }
            if (sender == comboSwitchMinute)
            {
                paramData.SystemData._CasPrepnutiFakturaceMin = Convert.ToByte(((ComboBoxItem)comboSwitchMinute.SelectedItem).Tag);
            }
            if (sender == comboSwitchHour)
            {
                paramData.SystemData._CasPrepnutiFakturaceHod = Convert.ToByte(((ComboBoxItem)comboSwitchHour.SelectedItem).Tag);
            }
            if (sender == comboSwitchDay)
            {
                paramData.SystemData._CasPrepnutiFakturaceDen = Convert.ToByte(((ComboBoxItem)comboSwitchDay.SelectedItem).Tag);
            }
            if (sender == comboSwitchMonth)
            {
                paramData.SystemData._CasPrepnutiFakturaceMes = Convert.ToByte(((ComboBoxItem)comboSwitchMonth.SelectedItem).Tag);
            }
            if (sender == comboSwitchYear)
            {
                paramData.SystemData._CasPrepnutiFakturaceRok = Convert.ToByte(((ComboBoxItem)comboSwitchYear.SelectedItem).Tag);
            }
            if (sender == comboSwitchReason)
            {
                paramData.SystemData.PricinaPrepnutiFakturace = Convert.ToByte(((ComboBoxItem)comboSwitchReason.SelectedItem).Tag);
            }
            if (sender == comboFtpDepthDay)
            {
                ((PARAM.FTPKLIENTDATA)currentData).Depth_Day = Convert.ToByte(((ComboBoxItem)comboFtpDepthDay.SelectedItem).Tag);
            }
            if (sender == comboFtpDepthHour)
            {
                ((PARAM.FTPKLIENTDATA)currentData).Depth_Hour = Convert.ToByte(((ComboBoxItem)comboFtpDepthHour.SelectedItem).Tag);
            }
            if (sender == comboFtpDepthMinute)
            {
                ((PARAM.FTPKLIENTDATA)currentData).Depth_Minute = Convert.ToByte(((ComboBoxItem)comboFtpDepthMinute.SelectedItem).Tag);
            }
            if (sender == comboDstRegion)
            {
                // The region Tag is unboxed as int before the enum cast. The date-format Tag is
                // cast straight to FORMATDST, so it must be a boxed FORMATDST or a boxed value of
                // that enum's underlying type.
                paramData.SystemData.RegionDST = (Enums.REGIONDST)(int)((ComboBoxItem)comboDstRegion.SelectedItem).Tag;
            }
            if (sender == comboDateFormat)
            {
                paramData.SystemData.DateFormat = (Enums.FORMATDST)((ComboBoxItem)comboDateFormat.SelectedItem).Tag;
            }

            if (sender == comboSourceQuantity)
            {
                // The combo's own Tag holds the TYP of the edited object and picks which address
                // field receives the chosen item. The rewrite, recount and refill below run
                // whenever both Tags are set, even when the combo's Tag is not a TYP.
                if (comboSourceQuantity.Tag != null && comboSourceQuantity.SelectedItem != null)
                {
                    object tag = comboSourceQuantity.Tag;
                    if (tag is Enums.TYP)
                    {
                        // The item's Tag is cast before the switch, so every item, the first
                        // included, must carry an OBJEKTCISLODATA or null.
                        PARAM.OBJEKTCISLODATA selected = (PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboSourceQuantity.SelectedItem).Tag;
                        switch ((Enums.TYP)tag)
                        {
                            // Paired TYP values share one branch and one data-class cast. The
                            // field updated is AdresaDatVeliciny, AdresaDatCitace,
                            // AdresaDatPrepoctu or AdresaDatPrutoku_CitacePrep, depending on that
                            // class.
                            case Enums.TYP.ROVNICE:
                                ((PARAM.ROVNICEDATA)currentData).AdresaDatVeliciny.Update(selected);
                                break;
                            case Enums.TYP.CITACPREP:
                                ((PARAM.CITACPREPDATA)currentData).AdresaDatCitace.Update(selected);
                                break;
                            case Enums.TYP.KOMPRES:
                                ((PARAM.KOMPRESDATA)currentData).AdresaDatPrepoctu.Update(selected);
                                break;
                            case Enums.TYP.CITACNAHR:
                                ((PARAM.CITACNAHRDATA)currentData).AdresaDatCitace.Update(selected);
                                break;
                            case Enums.TYP.CITACKOR:
                                ((PARAM.CITACKORDATA)currentData).AdresaDatCitace.Update(selected);
                                break;
                            case Enums.TYP.CITACPREPNAHR:
                                ((PARAM.CITACPREPNAHRDATA)currentData).AdresaDatCitace.Update(selected);
                                break;
                            case Enums.TYP.ENERGIE:
                            case Enums.TYP.ENERGIEPREP:
                                ((PARAM.ENERGIEDATA)currentData).AdresaDatCitace.Update(selected);
                                break;
                            case Enums.TYP.PRUTOKPREP:
                            case Enums.TYP.PRUTOKPREPNAHR:
                                ((PARAM.PRUTOKPREPDATA)currentData).AdresaDatPrutoku_CitacePrep.Update(selected);
                                break;
                            // For DIAGNOSTIKA, index 0 clears AdresaDatVelicinyBin1 by updating it
                            // with null; any other index uses the item's Tag.
                            case Enums.TYP.DIAGNOSTIKA:
                                if (comboSourceQuantity.SelectedIndex == 0)
                                {
                                    ((PARAM.DIAGNOSTIKADATA)currentData).AdresaDatVelicinyBin1.Update((PARAM.OBJEKTCISLODATA)null);
                                }
                                else
                                {
                                    ((PARAM.DIAGNOSTIKADATA)currentData).AdresaDatVelicinyBin1.Update(selected);
                                }
                                break;
                            case Enums.TYP.ANALOGTIMESTAT:
                            case Enums.TYP.ANALOGTIMESTATPREP:
                                ((PARAM.ANALOGTIMESTATDATA)currentData).AdresaDatVeliciny.Update(selected);
                                break;
                            case Enums.TYP.CITACSTAT:
                            case Enums.TYP.CITACSTATPREP:
                                ((PARAM.CITACSTATDATA)currentData).AdresaDatVeliciny.Update(selected);
                                break;
                            case Enums.TYP.CITACROZDIL:
                            case Enums.TYP.CITACROZDILPREP:
                                ((PARAM.CITACROZDILDATA)currentData).AdresaDatCitace.Update(selected);
                                break;
                            case Enums.TYP.CITACTARIF:
                            case Enums.TYP.CITACTARIFPREP:
                                ((PARAM.CITACTARIFDATA)currentData).AdresaDatCitace.Update(selected);
                                break;
                        }
                    }
                    // The derived quantities are rewritten with false as the last argument.
                    // ZjistiPoctyVelicin then recounts over paramData before the combo is refilled
                    // and the parameters are marked modified.
                    PARAM.PrepisDoOdvozeneVeliciny(paramData, ((PARAM.OBJEKTDATA)currentData).OwnerTreeNodeStructure, false);
                    paramData.VlastnostiParametru.ZjistiPoctyVelicin(paramData);
                    RefreshSourceCombo(comboSourceQuantity);
                    MarkModified();
                }
            }

            if (sender == comboConversionSource)
            {
                // Same pattern for the conversion source, with three differences: only CITACPREP,
                // PRUTOKPREP and DIAGNOSTIKA are handled, the diagnostic branch changes
                // AdresaDatVelicinyBin2, and derived quantities are not rewritten.
                if (comboConversionSource.Tag != null && comboConversionSource.SelectedItem != null)
                {
                    object tag = comboConversionSource.Tag;
                    if (tag is Enums.TYP)
                    {
                        switch ((Enums.TYP)tag)
                        {
                            case Enums.TYP.CITACPREP:
                                ((PARAM.CITACPREPDATA)currentData).AdresaDatPrepoctu.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboConversionSource.SelectedItem).Tag);
                                break;
                            case Enums.TYP.PRUTOKPREP:
                                ((PARAM.PRUTOKPREPDATA)currentData).AdresaDatPrepoctu.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboConversionSource.SelectedItem).Tag);
                                break;
                            case Enums.TYP.DIAGNOSTIKA:
                                if (comboConversionSource.SelectedIndex == 0)
                                {
                                    ((PARAM.DIAGNOSTIKADATA)currentData).AdresaDatVelicinyBin2.Update((PARAM.OBJEKTCISLODATA)null);
                                }
                                else
                                {
                                    ((PARAM.DIAGNOSTIKADATA)currentData).AdresaDatVelicinyBin2.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboConversionSource.SelectedItem).Tag);
                                }
                                break;
                        }
                    }
                    RefreshSourceCombo(comboConversionSource);
                    MarkModified();
                }
            }

            if (sender == comboWindowType)
            {
                // The window type and map call Tags are cast straight to their enums, so they must
                // be boxed as those enums or their underlying types.
                if (comboWindowType.SelectedItem != null)
                {
                    ((PARAM.OKNODATA)currentData).TypOkna = (Enums.TYPOKNA)((ComboBoxItem)comboWindowType.SelectedItem).Tag;
                }
            }

            if (sender == comboMapCall)
            {
                if (comboMapCall.SelectedItem != null)
                {
                    ((PARAM.OKNODATA)currentData).VolaniMapa = (Enums.VOLANINA)((ComboBoxItem)comboMapCall.SelectedItem).Tag;
                }
            }

            if (sender == comboRegion)
            {
                if (comboRegion.SelectedItem != null)
                {
                    // The region is the selected index cast to REGIONPOUZITI, so item order must
                    // match the enum. Index 2 also shows a notice before visibility and units are
                    // refreshed.
                    paramData.SystemData.RegionPouziti = (Enums.REGIONPOUZITI)comboRegion.SelectedIndex;
                    ApplyRegion();
                    if (comboRegion.SelectedIndex == 2)
                    {
                        hostService.ShowMessage(Texts.RegionNotice());
                    }
                    UpdateVisibility();
                    // The calorific unit combo is refilled for the new region, selecting the
                    // stored TypSpalneTeploDefaultJednotka, before the remaining units are
                    // refreshed.
                    FillUnitCombo(comboCalorificUnit, 144, paramData.SystemData.TypSpalneTeploDefaultJednotka);
                    RefreshUnits();
                    // With UmiUpravyUS_JednoTlacitko set, a region change clears Bit_SupeKompres
                    // on every KOMPRESDATA object.
                    if (paramData.KonstParametry.UmiUpravyUS_JednoTlacitko)
                    {
                        foreach (PARAM.KOMPRESDATA kompres in paramData.ListOfAll(k => k is PARAM.KOMPRESDATA))
                        {
                            kompres.Bit_SupeKompres = false;
                        }
                    }
                }
            }

            if (sender == comboModemInputBit)
            {
                if (comboModemInputBit.SelectedItem != null)
                {
                    ((PARAM.MODEMDATA)currentData).Bit_VypinatModem = true;
                    // Bit_VypinatModem has already been set for any selection; it is cleared only
                    // on a confirmed index 0.
                    if (comboModemInputBit.SelectedIndex == 0)
                    {
                        // On Yes, index 0 clears both the address and the flag. On No, the combo
                        // is put back to index 1 with the handler detached. Because SelectedIndex
                        // is then 1, the next check clears the address anyway while the flag stays
                        // set.
                        if (hostService.AskQuestion(PARAM.resourceManager.GetString("")) == PARAM.EventReturn.Yes)
                        {
                            ((PARAM.MODEMDATA)currentData).AdresaVstBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)null);
                            ((PARAM.MODEMDATA)currentData).Bit_VypinatModem = false;
                        }
                        else
                        {
                            comboModemInputBit.SelectionChanged -= ComboBox_SelectionChanged;
                            comboModemInputBit.SelectedIndex = 1;
                            comboModemInputBit.SelectionChanged += ComboBox_SelectionChanged;
                        }
                    }
                    // Index 1 means the flag is on with no address; indexes above 1 take the
                    // address from the item's Tag.
                    if (comboModemInputBit.SelectedIndex == 1)
                    {
                        ((PARAM.MODEMDATA)currentData).AdresaVstBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)null);
                    }
                    if (comboModemInputBit.SelectedIndex > 1)
                    {
                        ((PARAM.MODEMDATA)currentData).AdresaVstBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboModemInputBit.SelectedItem).Tag);
                    }
                }
            }

            if (sender == comboModemOutputBit)
            {
                if (comboModemOutputBit.SelectedItem != null)
                {
                    // Index 0 clears the output-bit address; any other index takes it from the
                    // Tag.
                    if (comboModemOutputBit.SelectedIndex == 0)
                    {
                        ((PARAM.MODEMDATA)currentData).AdresaVystBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)null);
                    }
                    else
                    {
                        ((PARAM.MODEMDATA)currentData).AdresaVystBituOvlModemu.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboModemOutputBit.SelectedItem).Tag);
                    }
                }
            }

            // The OBJEKTCISLODATA check comes before the sender test, so the number combo does
            // nothing for other object types.
            if (currentData != null && currentData is PARAM.OBJEKTCISLODATA)
            {
                if (sender == comboNumber)
                {
                    if (comboNumber.SelectedItem != null)
                    {
                        var oldNumber = ((PARAM.OBJEKTCISLODATA)currentData).Cislo;
                        // Picking the same number again does nothing. On a change, the new number
                        // is stored before the name refresh and the occupancy recount, and
                        // ProhodZavislost receives the old number alongside the updated object.
                        if (oldNumber != Convert.ToByte(((ComboBoxItem)comboNumber.SelectedItem).Tag))
                        {
                            ((PARAM.OBJEKTCISLODATA)currentData).Cislo = Convert.ToByte(((ComboBoxItem)comboNumber.SelectedItem).Tag);
                            RefreshObjectName();
                            paramData.VlastnostiParametru.ZjistiObsazeniCisel(paramData);
                            PARAM.ProhodZavislost((PARAM.OBJEKTCISLODATA)currentData, oldNumber);
                            MarkModified();
                        }
                    }
                }
            }

            if (sender == comboDevicePort)
            {
                if (comboDevicePort.SelectedItem != null && currentData is PARAM.ZARIZENIDATA)
                {
                    ((PARAM.ZARIZENIDATA)currentData).Bit_PORT = (Enums.ZARIZENIPORT)((ComboBoxItem)comboDevicePort.SelectedItem).Tag;
                    // The name is rebuilt from the selected tree node's Tag after Bit_PORT is
                    // stored. It is written into the selected tree item's header, which must be a
                    // StackPanel whose second child is a TextBlock, and into the group box header.
                    string deviceName = PARAM.DejNazevZarizeni(paramData.SelectedNode.Tag, 0);
                    ((TextBlock)((StackPanel)((TreeViewItem)treeParameters.SelectedItem).Header).Children[1]).Text = deviceName;
                    groupObject.Header = deviceName;
                    paramData.VlastnostiParametru.ZjistiPoctyVelicin(paramData);
                    // ShowDevice runs with the handler detached, so refilling this combo does not
                    // lead back here.
                    comboDevicePort.SelectionChanged -= ComboBox_SelectionChanged;
                    ShowDevice((PARAM.ZARIZENIDATA)currentData);
                    comboDevicePort.SelectionChanged += ComboBox_SelectionChanged;
                }
            }

            if (sender == comboLanguage)
            {
                if (comboLanguage.SelectedItem != null)
                {
                    // Language and the menu and IR timeouts each store the item's Tag as a byte in
                    // SystemData.
                    paramData.SystemData.JazykPristroje = Convert.ToByte(((ComboBoxItem)comboLanguage.SelectedItem).Tag);
                }
            }

            if (sender == comboMenuTimeout)
            {
                if (comboMenuTimeout.SelectedItem != null)
                {
                    paramData.SystemData.CasHlavnihoMenu = Convert.ToByte(((ComboBoxItem)comboMenuTimeout.SelectedItem).Tag);
                }
            }

            if (sender == comboIrTimeout)
            {
                if (comboIrTimeout.SelectedItem != null)
                {
                    paramData.SystemData.CasIRHlavice = Convert.ToByte(((ComboBoxItem)comboIrTimeout.SelectedItem).Tag);
                }
            }

            if (sender == comboSwitchMeaning)
            {
                if (comboSwitchMeaning.SelectedItem != null)
                {
                    paramData.SystemData.Bit_VyznamPrepinace = (Enums.PREPINAC)((ComboBoxItem)comboSwitchMeaning.SelectedItem).Tag;
                }
            }

            if (sender == comboMainsFailBit)
            {
                if (comboMainsFailBit.SelectedItem != null)
                {
                    // Three cases: index 0 clears the mains-fail bit address with a null update,
                    // and index 1 sets Adresa straight to uint.MaxValue without going through
                    // Update. Any higher index uses the item's Tag.
                    if (comboMainsFailBit.SelectedIndex == 0 || comboMainsFailBit.SelectedIndex == 1)
                    {
                        if (comboMainsFailBit.SelectedIndex == 0)
                        {
                            paramData.SystemData.AdresaBituChybaSite.Update((PARAM.OBJEKTCISLODATA)null);
                        }
                        if (comboMainsFailBit.SelectedIndex == 1)
                        {
                            paramData.SystemData.AdresaBituChybaSite.Adresa = uint.MaxValue;
                        }
                    }
                    else
                    {
                        paramData.SystemData.AdresaBituChybaSite.Update((PARAM.OBJEKTCISLODATA)((ComboBoxItem)comboMainsFailBit.SelectedItem).Tag);
                    }
                }
            }

            if (sender == comboFtpFormat)
            {
                if (comboFtpFormat.SelectedItem != null)
                {
                    ((PARAM.FTPKLIENTDATA)currentData).FormatStruktury = Convert.ToByte(((ComboBoxItem)comboFtpFormat.SelectedItem).Tag);
                }
            }

            if (sender == comboSyncMode)
            {
                // The sync mode is stored before UpdateVisibility runs, so the visibility is
                // computed from the new mode.
                if (comboSyncMode.SelectedItem != null)
                {
                    ((PARAM.SYNCHRCASUDATA)currentData).Mod = Convert.ToByte(((ComboBoxItem)comboSyncMode.SelectedItem).Tag);
                    UpdateVisibility();
                }
            }

            if (sender == comboSensorAddress && comboSensorAddress.SelectedItem != null)
            {
                // Addresses above 10 produce a warning but are not refused; the confirmation below
                // is asked either way.
                if (Convert.ToByte(((ComboBoxItem)comboSensorAddress.SelectedItem).Tag) > 10)
                {
                    hostService.ShowMessage(string.Concat(Texts.AddressWarningStart(), Texts.AddressWarningEnd(), ""));
                }
                // On Yes, the new address and the sensor's VyrobniCislo go into commandArgs and
                // are sent through WriteSensorAddressAsync. The handler may return to its caller
                // at the await and then resume when the write completes. The object is redrawn
                // only when the result's dataObject, cast through TYPEERRORCOMMUNICATION to int,
                // equals 999.
                if (hostService.AskQuestion(Texts.ConfirmAddressWrite()) == PARAM.EventReturn.Yes)
                {
                    commandArgs[0] = Convert.ToByte(((ComboBoxItem)comboSensorAddress.SelectedItem).Tag);
                    commandArgs[1] = ((PARAM.TLAKELGASDATA)currentData).VyrobniCislo;
                    structReadData readData = await WriteSensorAddressAsync(commandArgs);
                    if ((int)(TYPEERRORCOMMUNICATION)readData.dataObject == 999)
                    {
                        ShowObject((PARAM.OBJEKTDATA)currentData);
                    }
                }
                else
                {
                    ((PARAM.TLAKELGASDATA)currentData).Adresa = Convert.ToByte(((ComboBoxItem)comboSensorAddress.SelectedItem).Tag);
                    // On No, the address is only stored on the object and the form redrawn;
                    // nothing is sent.
                    ShowObject((PARAM.OBJEKTDATA)currentData);
                }
            }

            if (sender == comboModbusBaudRate)
            {
                // The Modbus speed, stop bits and parity each store the item's Tag as a byte on
                // the edited PRISTROJMODBUSDATA.
                if (comboModbusBaudRate.SelectedItem != null)
                {
                    ((PARAM.PRISTROJMODBUSDATA)currentData).RychlostRS232 = Convert.ToByte(((ComboBoxItem)comboModbusBaudRate.SelectedItem).Tag);
                }
            }

            if (sender == comboModbusStopBits)
            {
                if (comboModbusStopBits.SelectedItem != null)
                {
                    ((PARAM.PRISTROJMODBUSDATA)currentData).StopBits = Convert.ToByte(((ComboBoxItem)comboModbusStopBits.SelectedItem).Tag);
                }
            }

            if (sender == comboModbusParity)
            {
                if (comboModbusParity.SelectedItem != null)
                {
                    ((PARAM.PRISTROJMODBUSDATA)currentData).Parity = Convert.ToByte(((ComboBoxItem)comboModbusParity.SelectedItem).Tag);
                }
            }

            // The tariff, meter type and replacement mode store their Tags as bytes on three
            // different classes: CITACTARIFDATA, CITACDATA and CITACNAHRDATA. The edited object
            // must be of the matching class, or the cast throws.
            if (sender == comboTariff)
            {
                if (comboTariff.SelectedItem != null)
                {
                    ((PARAM.CITACTARIFDATA)currentData).Tarif = Convert.ToByte(((ComboBoxItem)comboTariff.SelectedItem).Tag);
                }
            }

            if (sender == comboMeterType)
            {
                if (comboMeterType.SelectedItem != null)
                {
                    ((PARAM.CITACDATA)currentData).TypPlynomeru = Convert.ToByte(((ComboBoxItem)comboMeterType.SelectedItem).Tag);
                }
            }

            if (sender == comboReplacementMode)
            {
                if (comboReplacementMode.SelectedItem != null)
                {
                    ((PARAM.CITACNAHRDATA)currentData).ModCitacNahr = Convert.ToByte(((ComboBoxItem)comboReplacementMode.SelectedItem).Tag);
                }
            }

            // The DSFG mode and signature Tags are cast straight to their enums, so the items must
            // be boxed as DSFG_Rezim and DSFG_TypPodpisu or their underlying types.
            if (sender == comboDsfgMode)
            {
                if (comboDsfgMode.SelectedItem != null)
                {
                    ((PARAM.DSFGKLIENTDATA)currentData).Bit_Rezim = (Enums.DSFG_Rezim)((ComboBoxItem)comboDsfgMode.SelectedItem).Tag;
                }
            }

            if (sender == comboDsfgSignature)
            {
                if (comboDsfgSignature.SelectedItem != null)
                {
                    ((PARAM.DSFGKLIENTDATA)currentData).Bit_TypPodpisu = (Enums.DSFG_TypPodpisu)((ComboBoxItem)comboDsfgSignature.SelectedItem).Tag;
                }
            }
        }
    }
}
