/*
 * Applies a choice made in one of the editor's many combo boxes to the configuration model. The
 * single handler `OnSelectionChanged` checks which box raised the event and writes that item's
 * Tag, Content or index into `SelectedObject` (cast to the type that box edits) or into
 * `Tree.SystemData`. It then recomputes derived values through `Tree` and refreshes the panels
 * that depend on the change. Where the handler sets a selection itself, or reloads a panel that
 * refills a combo, it usually detaches itself from that box first and attaches again afterwards,
 * so the change does not run a branch twice. `editState.SelectedIndex3`,
 * `hostWindow.CurrentAccess` and `Tree.ConstParam` decide which fields some branches write, and
 * `RefreshObjectView` closes every call that gets past the first check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow
    {
        /// <summary>
        /// Shared SelectionChanged handler for the combo boxes in this editor, dispatched by
        /// comparing `sender` with each control in turn. The checks are separate `if` statements,
        /// not an else-chain, so each one is tested on every call. Each box matches at most one
        /// branch, except `OutputCombo`, which can run both of its blocks. Being `async void`, it
        /// returns to WPF at the `await` in the `ChoiceBox374` branch, and the rest of that call
        /// resumes after the read.
        /// </summary>
        private async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only changes made while the sender's drop-down is open are handled. Selections set
            // from code on a closed box, including the ones this handler sets on the paired boxes
            // below, stop here. The `as` cast means every sender must be a ComboBox.
            if (!(sender as ComboBox).IsDropDownOpen) { return; }

            // Set before any branch is matched, so the window counts as being edited even when the
            // sender has no branch below.
            IsEditing = true;
            // Keeps ChoiceBox230 as the reciprocal of BaseDigitCombo. For example, a base of 0.1
            // selects the ChoiceBox230 item whose content converts to 10. The comparison is exact
            // double equality, so a match needs 1/x to round to exactly the listed value.
            if (sender == (BaseDigitCombo) && BaseDigitCombo.SelectedItem != null && ChoiceBox230.SelectedItem != null)
            { // obě pole jsou vyplněna
              // najdeme odpovídající položku
                for (int i = 0; i < ChoiceBox230.Items.Count; i++)
                {
                    if (Convert.ToDouble(((ComboBoxItem)ChoiceBox230.Items[i]).Content) == 1 / Convert.ToDouble(((ComboBoxItem)BaseDigitCombo.SelectedItem).Content))
                    {
                        // Detaching keeps the index change below from calling this handler again
                        // for ChoiceBox230.
                        ChoiceBox230.SelectionChanged -= this.OnSelectionChanged;
                        ChoiceBox230.SelectedIndex = i;
                        ChoiceBox230.SelectedItem = ChoiceBox230.Items[i];
                        ChoiceBox230.SelectionChanged += this.OnSelectionChanged;
                        break;
                    }
                    // Runs for each item checked before a match, with the handler still attached.
                    // If no item is the reciprocal, ChoiceBox230 ends with no selection. The
                    // re-entrant call this raises stops at the drop-down check, because
                    // ChoiceBox230 is closed.
                    ChoiceBox230.SelectedIndex = -1;
                }
            }

            // The base value is stored on the counter and copied to its siblings before
            // `PrepisDoOdvozeneVeliciny` runs, so the derived quantity is rebuilt from the new
            // base. `SelectedObject` must be a CITACDIGITYDATA here.
            if (sender == (BaseDigitCombo) && BaseDigitCombo.SelectedItem != null)
            {
                ((CITACDIGITYDATA)(CITACDATA)SelectedObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)BaseDigitCombo.SelectedItem).Content);
                // Applies the same value that was just stored, read again from the selected item's
                // Content.
                ApplyDigitBaseToSiblings(Convert.ToDouble(((ComboBoxItem)BaseDigitCombo.SelectedItem).Content));
                // The second argument is true in this branch. Other branches pass true or false,
                // as each call shows.
                Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
            }

            // Mirror of the block above: a ChoiceBox230 choice of 10 selects the BaseDigitCombo
            // item 0.1. If no item matches, BaseDigitCombo is left with no selection, and the
            // store below is skipped because its SelectedItem is then null.
            if (sender == (ChoiceBox230) && BaseDigitCombo.SelectedItem != null && ChoiceBox230.SelectedItem != null)
            { // obě pole jsou vyplněna
              // najdeme odpovídající položku
                for (int i = 0; i < BaseDigitCombo.Items.Count; i++)
                {
                    // Same exact reciprocal test as above, with the two boxes swapped.
                    if (Convert.ToDouble(((ComboBoxItem)BaseDigitCombo.Items[i]).Content) == 1 / Convert.ToDouble(((ComboBoxItem)ChoiceBox230.SelectedItem).Content))
                    {
                        // Detached so the programmatic selection of the matching base does not
                        // re-enter this handler.
                        BaseDigitCombo.SelectionChanged -= this.OnSelectionChanged;
                        BaseDigitCombo.SelectedIndex = i;
                        BaseDigitCombo.SelectedItem = BaseDigitCombo.Items[i];
                        BaseDigitCombo.SelectionChanged += this.OnSelectionChanged;
                        break;
                    }
                    // Clears BaseDigitCombo while the search goes on, so a failed search leaves it
                    // empty.
                    BaseDigitCombo.SelectedIndex = -1;
                }
            }

            // Even though the user changed ChoiceBox230, the value stored is read from
            // BaseDigitCombo. That box was just set to the reciprocal, so both boxes write the
            // same base.
            if (sender == (ChoiceBox230) && (ComboBoxItem)BaseDigitCombo.SelectedItem != null)
            {
                ((CITACDIGITYDATA)(CITACDATA)SelectedObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)BaseDigitCombo.SelectedItem).Content);
                ApplyDigitBaseToSiblings(Convert.ToDouble(((ComboBoxItem)BaseDigitCombo.SelectedItem).Content));
                Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
            }

            // Switching the channel mode is handled entirely by `OnChannelModeChanged`.
            if (sender == (ChoiceBox235))
                OnChannelModeChanged(ChoiceBox235);
            // The stored filter is the item's Tag plus one, so a Tag of 0 stores 1. There is no
            // null check, so this box must always have a selection when it changes.
            if (sender == (ChoiceBox237))
                ((CITACDATA)SelectedObject).Filtr = (byte)(Convert.ToByte(((ComboBoxItem)ChoiceBox237.SelectedItem).Tag) + 1);

            // The whole-digit count comes from the Tag as a signed byte. `VypoctiCitacDigit`
            // recomputes the counter's digit from it before the derived quantity is rewritten, and
            // the count label is refreshed last so it shows the new result.
            if (sender == (ChoiceBox241) && ChoiceBox241.SelectedItem != null)
            {
                ((CITACDATA)SelectedObject).PocetCelychMist = Convert.ToSByte(((ComboBoxItem)ChoiceBox241.SelectedItem).Tag);
                ((CITACDATA)SelectedObject).VypoctiCitacDigit();
                Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                // Refreshed after the model change so the label reflects the recomputed digit.
                UpdateCountLabel();
            }

            // ChoiceBox420 and ChoiceBox424 share one updater, which is passed the box that
            // changed.
            if (sender == (ChoiceBox420))
                UpdateCompensationFields(ChoiceBox420);
            if (sender == (ChoiceBox424))
                UpdateCompensationFields(ChoiceBox424);

            // Index 1 turns compressibility calculation on and index 0 turns it off. Any other
            // index leaves `ModVypoctuKompres` as it was.
            if (sender == (ChoiceBox427) && ChoiceBox427.SelectedItem != null)
            {
                if (ChoiceBox427.SelectedIndex == 1)
                    ((KOEFPREPDATA)SelectedObject).ModVypoctuKompres = true;
                if (ChoiceBox427.SelectedIndex == 0)
                    ((KOEFPREPDATA)SelectedObject).ModVypoctuKompres = false;
            }

            // Visibility is recomputed only when ChoiceBox272 actually has a selection.
            if (sender == ChoiceBox272 && ChoiceBox272.SelectedIndex != -1)
                UpdateVisibility();

            // Both boxes write the same system-wide digit count, so whichever was changed last
            // wins.
            if (sender == BytePolynomialCombo || sender == ChoiceBox462)
            {
                // The Tag is converted to a signed byte, matching the type used for the counters'
                // digit count above.
                if (sender == BytePolynomialCombo && BytePolynomialCombo.SelectedItem != null)
                    Tree.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)BytePolynomialCombo.SelectedItem).Tag);
                if (sender == ChoiceBox462 && ChoiceBox462.SelectedItem != null)
                    Tree.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)ChoiceBox462.SelectedItem).Tag);

                // Runs even when the sender's selection was null and nothing was written.
                UpdateCountLabel();
            }

            // editState.SelectedIndex3 selects which channel's speed is written: 1 is the IR head, and 2 to 4
            // are channels 0 to 2. Any other value writes nothing.
            if (sender == ChoiceBox593)
            {
                // The speed code is the item's Tag converted to byte. Indexes outside 1 to 4 fall
                // through all four checks.
                if (editState.SelectedIndex3 == 1)
                    Tree.SystemData.Rychlost_IRHlavice = Convert.ToByte(((ComboBoxItem)ChoiceBox593.SelectedItem).Tag);
                if (editState.SelectedIndex3 == 2)
                    Tree.SystemData.Rychlost_0 = Convert.ToByte(((ComboBoxItem)ChoiceBox593.SelectedItem).Tag);
                if (editState.SelectedIndex3 == 3)
                    Tree.SystemData.Rychlost_1 = Convert.ToByte(((ComboBoxItem)ChoiceBox593.SelectedItem).Tag);
                if (editState.SelectedIndex3 == 4)
                    Tree.SystemData.Rychlost_2 = Convert.ToByte(((ComboBoxItem)ChoiceBox593.SelectedItem).Tag);
            }

            // Baud-rate code for the selected ELCOR2DATA object, taken from the item Tag.
            if (sender == ChoiceBox885)
                ((ELCOR2DATA)SelectedObject).RychlostRS232 = Convert.ToByte(((ComboBoxItem)ChoiceBox885.SelectedItem).Tag);

            // Password identifier, again taken from the Tag as a byte.
            if (sender == ChoiceBox887)
                ((ELCOR2DATA)SelectedObject).IdHesla = Convert.ToByte(((ComboBoxItem)ChoiceBox887.SelectedItem).Tag);

            // Protocol choice, routed by `editState.SelectedIndex3` the same way as the speed
            // above. The Tag must already hold a PROTOCOLS value, because it is unboxed directly.
            if (sender == ChoiceBox595)
            {
                if (editState.SelectedIndex3 == 1)
                {
                    // For the IR-head slot, devices with `Umi_ELCOR3` store the protocol in
                    // `Protokol_IRHlavice`; all others use the general `Protokol` field.
                    if (((OBJEKTDATA)Tree.SystemData).Umi_ELCOR3)
                        Tree.SystemData.Protokol_IRHlavice = (PROTOCOLS)((ComboBoxItem)ChoiceBox595.SelectedItem).Tag;
                    else
                        Tree.SystemData.Protokol = (PROTOCOLS)((ComboBoxItem)ChoiceBox595.SelectedItem).Tag;
                }

                if (editState.SelectedIndex3 == 2)
                    Tree.SystemData.Protokol_0 = (PROTOCOLS)((ComboBoxItem)ChoiceBox595.SelectedItem).Tag;
                if (editState.SelectedIndex3 == 3)
                    Tree.SystemData.Protokol_1 = (PROTOCOLS)((ComboBoxItem)ChoiceBox595.SelectedItem).Tag;
                if (editState.SelectedIndex3 == 4)
                    Tree.SystemData.Protokol_2 = (PROTOCOLS)((ComboBoxItem)ChoiceBox595.SelectedItem).Tag;

                // The protocol panel is refreshed after any ChoiceBox595 change, even if
                // `SelectedIndex3` matched no slot.
                UpdateProtocolPanel();
            }

            // Protocol for an ELCOR2DATA object. The Tag is unboxed to PROTOCOLS and there is no
            // null check.
            if (sender == ChoiceBox886)
                ((ELCOR2DATA)SelectedObject).Protokol = (PROTOCOLS)((ComboBoxItem)ChoiceBox886.SelectedItem).Tag;

            // Modem options are rebuilt only when ChoiceBox599 has a selection.
            if (sender == ChoiceBox599 && ChoiceBox599.SelectedItem != null)
                UpdateModemOptions();

            // The modem type is stored first, then the SMS-sending bit is set from it: true for
            // SMS and Fingr, false for the other listed types. An unlisted type leaves the bit
            // unchanged.
            if (sender == ChoiceBox609)
            {
                // The Tag must be a boxed TYPMODEMU, because it is unboxed directly.
                TYPMODEMU modemType = (TYPMODEMU)((ComboBoxItem)ChoiceBox609.SelectedItem).Tag;
                ((MODEMDATA)SelectedObject).TypModemu = modemType;

                switch (modemType)
                {
                    case TYPMODEMU.Neni:
                        SetSmsSendBit(false); break;
                    case TYPMODEMU.GPRS:
                        SetSmsSendBit(false); break;
                    case TYPMODEMU.GSM:
                        SetSmsSendBit(false); break;
                    case TYPMODEMU.SMS:
                        SetSmsSendBit(true); break;
                    case TYPMODEMU.HW:
                        SetSmsSendBit(false); break;
                    case TYPMODEMU.Fingr:
                        SetSmsSendBit(true); break;
                    case TYPMODEMU.GPRSFOX:
                        SetSmsSendBit(false); break;
                    default: break;
                }

                // Visibility is updated after both the type and the SMS bit have been written.
                UpdateModemVisibility();
            }

            // The index is cast straight to TYPAUTHENTIC, so the item order in AuthModeCombo must
            // follow the enum's numeric values.
            if (sender == AuthModeCombo)
                ((MODEMDATA)SelectedObject).ModAutentizace = (TYPAUTHENTIC)AuthModeCombo.SelectedIndex;

            // Stores the item index as a byte, then updates modem visibility, which can depend on
            // this period.
            if (sender == ChoiceBox656)
            {
                ((MODEMDATA)SelectedObject).PeriodaPosilaniRegistrDiagn = (byte)ChoiceBox656.SelectedIndex;
                UpdateModemVisibility();
            }

            if (sender == ChoiceBox243)
            {
                // Both type tests are separate. An object that passes both gets `Desetiny` written
                // twice from the same index, and only the second test refreshes the count label.
                if (SelectedObject is VELICINADESETINYDATA)
                    ((VELICINADESETINYDATA)SelectedObject).Desetiny = Convert.ToByte(ChoiceBox243.SelectedIndex);

                if (SelectedObject is VELICINAJEDNDESETINYDATA)
                {
                    ((VELICINAJEDNDESETINYDATA)SelectedObject).Desetiny = Convert.ToByte(ChoiceBox243.SelectedIndex);
                    UpdateCountLabel();
                }

                // Runs for ChoiceBox243 whatever the object type, after the decimals have been
                // stored.
                Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
            }

            // The block runs only when the event reports a previous item in an object array. The
            // previous item's Tag is kept in `filterMode`.
            if (sender == ChoiceBox355
            && e.RemovedItems is object[] Array
            && (Array as object[]).Length != 0)
            {
                // Read from the item that was deselected, not from the new one.
                filterMode = Convert.ToByte(((ComboBoxItem)e.RemovedItems[0]).Tag);
                // A previous Tag of 0, or an empty box, skips the unit write and the reload.
                if (filterMode != 0 && ChoiceBox355.Items.Count != 0)
                {
                    // analogová veličina (číslo, je to vždycky ANALOGDATA)
                    ((ANALOGDATA)SelectedObject).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)ChoiceBox355.SelectedItem).Tag);
                    ((VELICINAJEDNDESETINYDATA)(ANALOGDATA)SelectedObject).Jednotky = ((ComboBoxItem)ChoiceBox355.SelectedItem).Content.ToString();

                    // Reloads the analog panel so the fields show the new unit.
                    LoadAnalogParameter((ANALOGDATA)SelectedObject);
                }
            }

            // Energy unit: stores the unit code from the Tag and the unit text from the Content.
            // The digit is then either forced to 1 or recomputed from the new unit, depending on
            // `UmiUpravyUS_JednoTlacitko`.
            if (sender == ChoiceBox698
            && ChoiceBox698.SelectedItem != null)
            {
                if (SelectedObject is ENERGIEDATA)
                {
                    ((ENERGIEDATA)SelectedObject).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox698.SelectedItem).Tag);
                    ((VELICINAJEDNDESETINYDATA)(ENERGIEDATA)SelectedObject).Jednotky = ((ComboBoxItem)ChoiceBox698.SelectedItem).Content.ToString();

                    // With this capability set, the energy digit is fixed at 1 instead of being
                    // derived from the unit.
                    if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
                        ((VELICINADIGITDOUBLEDATA)(ENERGIEDATA)SelectedObject).Digit = 1;
                    else
                        ((ENERGIEDATA)SelectedObject).VypoctiEnergieDigit();

                    // The derived quantity is rewritten after the digit is settled, with false as
                    // the flag in this branch.
                    Tree.PrepisDoOdvozeneVeliciny(SelectedObject, false);
                }
            }

            // The counter or flow unit box is applied only when `UmiUpravyUS_JednoTlacitko` is
            // set; otherwise a selection here changes nothing in the model.
            if (sender == (ChoiceBox224))
            {
                if (ChoiceBox224.SelectedItem != null)
                {
                    if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
                    {
                        // The handler stays detached while each `Load…` call below refills the
                        // panel, which may change ChoiceBox224's selection from code. It is
                        // attached again at the end of this block.
                        ChoiceBox224.SelectionChanged -= this.OnSelectionChanged;
                        // Each of the four type tests below is independent. For each matching
                        // type, the unit is stored, the digits are recomputed, the derived
                        // quantity is rewritten and the matching panel is reloaded.
                        if (SelectedObject is CITACDATA)
                        {
                            ((CITACDATA)SelectedObject).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox224.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(CITACDATA)SelectedObject).Jednotky = ((ComboBoxItem)ChoiceBox224.SelectedItem).Content.ToString();

                            ((CITACDATA)SelectedObject).VypoctiCitacDigit();
                            ((CITACDATA)SelectedObject).VypoctiPrutokZakladniZobrazovaciDigit();

                            // The derived quantity is rewritten only after both digits have been
                            // recomputed, so it picks up the new values.
                            Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);

                            LoadMeter((CITACDATA)SelectedObject);
                        }

                        // For CITACPREPDATA only the counter digit is recomputed, and the derived
                        // quantity is rewritten with false.
                        if (SelectedObject is CITACPREPDATA)
                        {
                            ((CITACPREPDATA)SelectedObject).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox224.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(CITACPREPDATA)SelectedObject).Jednotky = ((ComboBoxItem)ChoiceBox224.SelectedItem).Content.ToString();

                            ((CITACPREPDATA)SelectedObject).VypoctiCitacDigit();

                            Tree.PrepisDoOdvozeneVeliciny(SelectedObject, false);
                            LoadConversionCounter((CITACPREPDATA)SelectedObject);
                        }

                        // For PRUTOKDATA, the unit text is written again after both
                        // recomputations.
                        if (SelectedObject is PRUTOKDATA)
                        {
                            ((PRUTOKDATA)SelectedObject).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox224.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(PRUTOKDATA)SelectedObject).Jednotky = ((ComboBoxItem)ChoiceBox224.SelectedItem).Content.ToString();

                            ((PRUTOKDATA)SelectedObject).VypoctiCitacDigit();
                            ((PRUTOKDATA)SelectedObject).VypoctiPrutokZakladniZobrazovaciDigit();

                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = ((ComboBoxItem)ChoiceBox224.SelectedItem).Content.ToString();

                            Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                            LoadFlowData((PRUTOKDATA)SelectedObject);
                        }

                        // For PRUTOKPREPDATA, the second recompute is
                        // `VypoctiPrutokPrepZakladniDigit`, not the flow display digit used above.
                        if (SelectedObject is PRUTOKPREPDATA)
                        {
                            ((PRUTOKPREPDATA)SelectedObject).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox224.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(PRUTOKPREPDATA)SelectedObject).Jednotky = ((ComboBoxItem)ChoiceBox224.SelectedItem).Content.ToString();

                            ((PRUTOKPREPDATA)SelectedObject).VypoctiCitacDigit();
                            ((PRUTOKPREPDATA)SelectedObject).VypoctiPrutokPrepZakladniDigit();

                            Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);

                            LoadFlowPrepData((PRUTOKPREPDATA)SelectedObject);
                        }
                        // Re-attached whatever object type matched above.
                        ChoiceBox224.SelectionChanged += this.OnSelectionChanged;
                    }
                }
            }

            // Default pressure unit for the whole system: the code comes from the Tag and the text
            // from the Content. Unit labels across the editor are then refreshed.
            if (sender == (ChoiceBox497) && ChoiceBox497.SelectedItem != null)
            {
                Tree.SystemData.TypTlakDefaultJednotka = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox497.SelectedItem).Tag);
                Tree.SystemData.TlakDefaultJednotka = ((ComboBoxItem)ChoiceBox497.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }

            // Same pattern for the default temperature unit.
            if (sender == (ChoiceBox499) && ChoiceBox499.SelectedItem != null)
            {
                Tree.SystemData.TypTeplotaDefaultJednotka = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox499.SelectedItem).Tag);
                Tree.SystemData.TeplotaDefaultJednotka = ((ComboBoxItem)ChoiceBox499.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }

            // After the default units are updated, every ENERGIEDATA in the tree has its digit
            // recomputed when `UmiUpravyUS_JednoTlacitko` is set, so the digits follow the new
            // calorific unit.
            if (sender == CalorificUnitCombo)
            {
                UpdateDefaultUnits();
                if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
                    foreach (ENERGIEDATA Objekt in Tree.ListOfAll(x => x is ENERGIEDATA))
                        Objekt.VypoctiEnergieDigit();
            }

            // The density unit only needs the defaults refreshed.
            if (sender == DensityUnitCombo)
                UpdateDefaultUnits();

            // Same pattern for the default height unit.
            if (sender == (ChoiceBox505) && ChoiceBox505.SelectedItem != null)
            {
                Tree.SystemData.TypVyskaDefaultJednotka = (UNIT)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox505.SelectedItem).Tag);
                Tree.SystemData.VyskaDefaultJednotka = ((ComboBoxItem)ChoiceBox505.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }

            // The gas-day hour is taken from the Tag, and there is no null check.
            if (sender == (ChoiceBox512))
                Tree.SystemData.PlynarenskaHodina = Convert.ToByte(((ComboBoxItem)ChoiceBox512.SelectedItem).Tag);

            // `UpdateInputSelection` runs first. Only counters and flows whose selected item has a
            // Tag are validated. Only counters are then reloaded, with the handler detached so the
            // refill of InputCombo does not re-enter. Details and the schema toggle are refreshed
            // in every case.
            if (sender == (InputCombo))
            {
                this.UpdateInputSelection();
                if (InputCombo.SelectedItem != null)
                {
                    if (((ComboBoxItem)InputCombo.SelectedItem).Tag != null && (SelectedObject is CITACDATA || SelectedObject is PRUTOKDATA))
                    {
                        ValidateCounterInputs();
                        if (SelectedObject is CITACDATA)
                        {
                            InputCombo.SelectionChanged -= this.OnSelectionChanged;
                            this.LoadMeter((CITACDATA)SelectedObject);
                            InputCombo.SelectionChanged += this.OnSelectionChanged;
                        }
                    }
                }
                RefreshSelectedDetails();
                ResetSchemaToggle();
            }

            // Setpoint sources: each box is handled only once it is loaded, and ChoiceBox573 and
            // ChoiceBox575 write the first and second address. The preview and setpoint visibility
            // are refreshed after either one.
            if ((ChoiceBox573.IsLoaded && sender == ChoiceBox573) || (ChoiceBox575.IsLoaded && sender == ChoiceBox575))
            {
                if (sender == (ChoiceBox573) && ChoiceBox573.SelectedItem != null)
                {
                    ((SETPOINTDATA)SelectedObject).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox573.SelectedItem).Tag);
                    RefreshSelectedDetails();

                    // The diagnostic status is updated only for the first address.
                    UpdateDiagnosticStatus((SETPOINTDATA)SelectedObject);
                }

                if (sender == (ChoiceBox575) && ChoiceBox575.SelectedItem != null)
                {
                    ((SETPOINTDATA)SelectedObject).AdresaDatVeliciny2.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox575.SelectedItem).Tag);
                    RefreshSelectedDetails();
                }

                UpdatePreview();
                this.UpdateSetpointVisibility((SETPOINTDATA)SelectedObject);
            }

            // Index 0 clears `Bit_Aktivni` and index 1 sets it. Any other index leaves it
            // unchanged. The preview is refreshed before the bit is written.
            if (sender == (ActiveLevelCombo))
            {
                UpdatePreview();
                if (((ComboBox)sender).SelectedIndex == 0)
                    ((SETPOINTDATA)(VELICINADATA)SelectedObject).Bit_Aktivni = false;
                if (((ComboBox)sender).SelectedIndex == 1)
                    ((SETPOINTDATA)(VELICINADATA)SelectedObject).Bit_Aktivni = true;

                this.UpdateSetpointVisibility((SETPOINTDATA)SelectedObject);
            }

            // Active-state choice for impulse outputs and binary quantities, using the same
            // mapping: 0 is false and 1 is true.
            if (sender == (ActiveStateCombo))
            {
                if ((EntityFabric)SelectedObject != null)
                    if (SelectedObject is IMPVYSTUPDATA)
                    {
                        if (((ComboBox)sender).SelectedIndex == 0)
                            ((IMPVYSTUPDATA)(VELICINADATA)SelectedObject).Bit_Aktivni = false;
                        if (((ComboBox)sender).SelectedIndex == 1)
                            ((IMPVYSTUPDATA)(VELICINADATA)SelectedObject).Bit_Aktivni = true;
                    }
                if ((EntityFabric)SelectedObject != null)
                    if (SelectedObject is VELICINABINDATA)
                    {
                        if (((ComboBox)sender).SelectedIndex == 0)
                            ((VELICINABINDATA)(VELICINADATA)SelectedObject).Bit_Aktivni = false;
                        if (((ComboBox)sender).SelectedIndex == 1)
                            ((VELICINABINDATA)(VELICINADATA)SelectedObject).Bit_Aktivni = true;
                    }
            }

            // Output or equation binding. The handler is detached for the whole block. The first
            // part runs when ComponentToggleNine is checked, or when the access level is
            // Automaticky and the object is a CITAC; `&&` binds tighter than `||`. The second part
            // runs for the channel tab or for analog and impulse outputs.
            if (sender == OutputCombo)
            {
                ((ComboBox)sender).SelectionChanged -= this.OnSelectionChanged;
                // Both conditions can be true at once, in which case both blocks below run in
                // order.
                if (ComponentToggleNine.IsChecked == true || hostWindow.CurrentAccess == ViewModes.AccessLevel.Automaticky && SelectedObject.Typ == TYP.CITAC)
                {
                    // Index 0 acts as "no output". The equation that used the deselected item's
                    // address is looked up, and its owning node is reprocessed.
                    if (OutputCombo.SelectedIndex == 0)
                    {
                        if (e.RemovedItems.Count > 0)
                        {
                            // The removed item's Tag must be an OBJEKTCISLODATA for this cast.
                            var rovnice = FindEquationByAddress((OBJEKTCISLODATA)((ComboBoxItem)e.RemovedItems[0]).Tag);
                            if (rovnice != null)
                            {
                                this.TryProcessNode(((OBJEKTDATA)rovnice).OwnerTreeNodeStructure);
                            }
                        }
                    }
                    else
                    {
                        // The selected item's Tag is either a quantity or a device.
                        object navratova = ((ComboBoxItem)OutputCombo.SelectedItem).Tag;
                        if (OutputCombo.SelectedItem != null)
                        {
                            // When the Tag is a device, a new object of the type for tab index 5
                            // is added under the device's node at the number `JeVolnyVstup`
                            // returns. The item's Content and Tag are then replaced with the new
                            // object, so picking the same item again reuses that object.
                            if (navratova is ZARIZENIDATA)
                            {
                                OBJEKTCISLODATA objekt;
                                TYP hledej = GetTypeForTabIndex(5);

                                objekt = (OBJEKTCISLODATA)((OBJEKTDATA)navratova).OwnerTreeNodeStructure.Add(hledej, (byte)((OBJEKTDATA)navratova).OwnerTreeNodeStructure.JeVolnyVstup(hledej));
                                navratova = objekt;
                                ((ComboBoxItem)OutputCombo.SelectedItem).Content = objekt.Oznaceni + ": " + objekt.Nazev;
                                ((ComboBoxItem)OutputCombo.SelectedItem).Tag = objekt;
                            }
                            // The chosen or newly created quantity gets its formula row in the
                            // default name format.
                            this.ApplyFormulaToRow((VELICINADATA)navratova, ViewModes.NameFormat.Default);
                        }
                    }
                    // The preview and the object view are refreshed after either index path.
                    UpdatePreview();
                    RefreshForObject((OBJEKTDATA)SelectedObject);
                }

                if (ChannelTab.IsChecked == true || SelectedObject.Typ.In(TYP.ANALOGOVY_VYSTUP, TYP.IMPULSY_VYST))
                {
                    if ((ComboBoxItem)OutputCombo.SelectedItem != null)
                    {
                        // Finds the equation that refers to this object and reprocesses its node,
                        // so the old binding is rebuilt before the formula is changed.
                        var Zarizeni = FindEquationByAddress((OBJEKTCISLODATA)SelectedObject);
                        if ((EntityFabric)Zarizeni != null)
                            this.TryProcessNode(((OBJEKTDATA)Zarizeni).OwnerTreeNodeStructure);

                        // Index 0 hides both coefficient panels.
                        if (OutputCombo.SelectedIndex == 0)
                        {
                            CoefficientPanel.Visibility = Visibility.Collapsed;
                            CoefficientsPanel.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            // For an analog output, the A and B coefficient fields are cleared and
                            // shown again, so new coefficients must be entered.
                            if (SelectedObject.Typ == TYP.ANALOGOVY_VYSTUP)
                            {
                                CoefficientABox.Text = string.Empty;
                                CoefficientBBox.Text = string.Empty;
                                CoefficientPanel.Visibility = Visibility.Visible;
                                CoefficientsPanel.Visibility = Visibility.Visible;
                            }

                            // The name format depends on the output type: First for analog and
                            // Second for impulse outputs.
                            switch (SelectedObject.Typ)
                            {
                                case TYP.ANALOGOVY_VYSTUP:
                                    this.ApplyFormulaToRow((VELICINADATA)SelectedObject, ViewModes.NameFormat.First);
                                    break;
                                case TYP.IMPULSY_VYST:
                                    this.ApplyFormulaToRow((VELICINADATA)SelectedObject, ViewModes.NameFormat.Second);
                                    break;
                                default: break;
                            }
                        }

                        // The refresh runs whichever index was chosen.
                        RefreshForObject((OBJEKTDATA)SelectedObject);
                    }
                }

                // The parameter reload runs after every change of OutputCombo, whichever block above ran.
                if (SelectedObject.Typ == TYP.IMPULSY_VYST) this.LoadImpulseParameter((IMPVYSTUPDATA)SelectedObject);
                if (SelectedObject.Typ == TYP.ANALOGOVY_VYSTUP)       this.LoadAnalogParameter((ANALOGDATA)SelectedObject);
                // The equation button is updated only at the Standard access level.
                if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Standard) UpdateEquationButton();
                // The reload above (LoadEquationSource) attaches the handler again; it is detached first so that it is attached once.
                ((ComboBox)sender).SelectionChanged -= this.OnSelectionChanged;
                ((ComboBox)sender).SelectionChanged += this.OnSelectionChanged;
            }

            // Stores the item index, so the item order must match the stored condition codes.
            if (sender == (CalorificConditionCombo))
                Tree.SystemData.PodminkyProHutnotu = (byte)((ComboBox)CalorificConditionCombo).SelectedIndex;

            // Same index-as-code rule for the calorific conversion conditions.
            if (sender == (CalorificConversionCombo))
                Tree.SystemData.PodminkyProSpalneTeplo = (byte)((ComboBox)CalorificConversionCombo).SelectedIndex;

            // The billing archive settings from here to ChoiceBox528 each store the item's Tag in
            // a system field, with no null check.
            if (sender == (ChoiceBox520))
                Tree.SystemData.ArchivFakturaceDen = Convert.ToByte(((ComboBoxItem)ChoiceBox520.SelectedItem).Tag);

            if (sender == (ChoiceBox521))
                Tree.SystemData.ArchivFakturaceMesic = Convert.ToByte(((ComboBoxItem)ChoiceBox521.SelectedItem).Tag);

            if (sender == (BillingPeriodCombo))
                Tree.SystemData.ArchivFakturacePerioda = Convert.ToByte(((ComboBoxItem)BillingPeriodCombo.SelectedItem).Tag);

            if (sender == (ChoiceBox523))
                Tree.SystemData._CasPrepnutiFakturaceMin = Convert.ToByte(((ComboBoxItem)ChoiceBox523.SelectedItem).Tag);

            if (sender == (ChoiceBox524))
                Tree.SystemData._CasPrepnutiFakturaceHod = Convert.ToByte(((ComboBoxItem)ChoiceBox524.SelectedItem).Tag);

            if (sender == (ChoiceBox525))
                Tree.SystemData._CasPrepnutiFakturaceDen = Convert.ToByte(((ComboBoxItem)ChoiceBox525.SelectedItem).Tag);

            if (sender == (ChoiceBox526))
                Tree.SystemData._CasPrepnutiFakturaceMes = Convert.ToByte(((ComboBoxItem)ChoiceBox526.SelectedItem).Tag);

            if (sender == (ChoiceBox527))
                Tree.SystemData._CasPrepnutiFakturaceRok = Convert.ToByte(((ComboBoxItem)ChoiceBox527.SelectedItem).Tag);

            // The Tag is converted to byte and then cast to FA_BILL through int.
            if (sender == (ChoiceBox528))
                Tree.SystemData.PricinaPrepnutiFakturace = (FA_BILL)(int)Convert.ToByte(((ComboBoxItem)ChoiceBox528.SelectedItem).Tag);

            // Archive depths are stored on whichever client type is selected, FTP or DAESUNG,
            // using the same Tag.
            if (sender == (ChoiceBox752))
            {
                if (SelectedObject is FTPKLIENTDATA)
                    ((FTPKLIENTDATA)SelectedObject).Depth_Day = Convert.ToByte(((ComboBoxItem)ChoiceBox752.SelectedItem).Tag);

                if (SelectedObject is DAESUNGKLIENTDATA)
                    ((DAESUNGKLIENTDATA)SelectedObject).Depth_Day = Convert.ToByte(((ComboBoxItem)ChoiceBox752.SelectedItem).Tag);
            }

            if (sender == (ChoiceBox753))
            {
                if (SelectedObject is FTPKLIENTDATA)
                    ((FTPKLIENTDATA)SelectedObject).Depth_Hour = Convert.ToByte(((ComboBoxItem)ChoiceBox753.SelectedItem).Tag);

                if (SelectedObject is DAESUNGKLIENTDATA)
                    ((DAESUNGKLIENTDATA)SelectedObject).Depth_Hour = Convert.ToByte(((ComboBoxItem)ChoiceBox753.SelectedItem).Tag);
            }

            if (sender == (ChoiceBox754))
            {
                if (SelectedObject is FTPKLIENTDATA)
                    ((FTPKLIENTDATA)SelectedObject).Depth_Minute = Convert.ToByte(((ComboBoxItem)ChoiceBox754.SelectedItem).Tag);

                if (SelectedObject is DAESUNGKLIENTDATA)
                    ((DAESUNGKLIENTDATA)SelectedObject).Depth_Minute = Convert.ToByte(((ComboBoxItem)ChoiceBox754.SelectedItem).Tag);
            }

            // The DST region is unboxed directly from the Tag.
            if (sender == (ChoiceBox508))
                Tree.SystemData.RegionDST = (REGIONDST)((ComboBoxItem)ChoiceBox508.SelectedItem).Tag;

            // The date format is also unboxed directly from the Tag.
            if (sender == (ChoiceBox511))
                Tree.SystemData.DateFormat = (FORMATDST)((ComboBoxItem)ChoiceBox511.SelectedItem).Tag;

            // ChoiceBox208.Tag holds the TYP of the edited object and selects which source address
            // field is updated. Types not listed write nothing, but the rebuilds below still run.
            if (sender == (ChoiceBox208))
            {
                if (ChoiceBox208.SelectedItem != null)
                {
                    // When the Tag is not a TYP, the switch is skipped and the rebuild steps run
                    // anyway.
                    if (ChoiceBox208.Tag is TYP parentType)
                        switch (parentType)
                        {
                            case TYP.ROVNICE:
                                ((ROVNICEDATA)SelectedObject).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_PREP:
                                ((CITACPREPDATA)SelectedObject).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.KOMPRESE:
                                ((KOMPRESDATA)SelectedObject).AdresaDatPrepoctu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_NAHR:
                                ((CITACNAHRDATA)SelectedObject).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_KOR:
                                ((CITACKORDATA)SelectedObject).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_NAHR_PREP:
                                ((CITACPREPNAHRDATA)SelectedObject).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.EL:
                            case TYP.ELGAS:
                                ((ENERGIEDATA)SelectedObject).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.PRUTOK_PREP:
                            case TYP.T_PRUT_PREP:
                                ((PRUTOKPREPDATA)SelectedObject).AdresaDatPrutoku_CitacePrep.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            // For diagnostics, index 0 means no binary source and clears the
                            // address.
                            case TYP.DIAGNOSTIKA:
                                if ((ChoiceBox208.SelectedIndex == 0))
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin1.Update((OBJEKTCISLODATA)null);
                                else
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin1.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.CAS_STAT:
                            case TYP.CAS_STAT_STR:
                                ((ANALOGTIMESTATDATA)SelectedObject).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_STAT:
                            case TYP.CITAC_STAT_PREP:
                                ((CITACSTATDATA)SelectedObject).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.T_CITAC_NAHR:
                            case TYP.T_CIT_NAHR_PREP:
                                ((CITACROZDILDATA)SelectedObject).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_TARIFNI:
                            case TYP.CITAC_TARIFNI_2:
                            case TYP.PRUTOKOMER_TARIF:
                                ((CITACTARIFDATA)SelectedObject).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox208.SelectedItem).Tag);
                                break;
                        }

                    // The order matters: hidden parameter links are rebuilt, then the derived
                    // quantity is rewritten, then paired counters are rebuilt, and only then are
                    // labels and details refreshed.
                    Tree.RebuildSkryteVazbyParametru();
                    Tree.PrepisDoOdvozeneVeliciny(SelectedObject, false);
                    Tree.RebuildParoveCitace();
                    UpdateSettingLabels(ChoiceBox208);
                    RefreshSelectedDetails();

                    // Detached because `RefreshForObject` repopulates this box.
                    ChoiceBox208.SelectionChanged -= this.OnSelectionChanged;
                    this.RefreshForObject((OBJEKTDATA)SelectedObject);
                    ChoiceBox208.SelectionChanged += this.OnSelectionChanged;
                }
            }

            // The second source address. The owning type is read from ChoiceBox208.Tag, so that
            // tag must be set even when only ChoiceBox211 changes.
            if (sender == (ChoiceBox211))
            {
                if (ChoiceBox211.SelectedItem != null)
                {
                    if (ChoiceBox208.Tag is TYP rootType)
                        switch (rootType)
                        {
                            case TYP.CITAC_PREP:
                                ((CITACPREPDATA)SelectedObject).AdresaDatPrepoctu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox211.SelectedItem).Tag);
                                break;
                            case TYP.PRUTOK_PREP:
                                ((PRUTOKPREPDATA)SelectedObject).AdresaDatPrepoctu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox211.SelectedItem).Tag);
                                break;
                            // Index 0 clears the second diagnostic binary source.
                            case TYP.DIAGNOSTIKA:
                                if ((ChoiceBox211.SelectedIndex == 0))
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin2.Update((OBJEKTCISLODATA)null);
                                else
                                    ((DIAGNOSTIKADATA)SelectedObject).AdresaDatVelicinyBin2.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox211.SelectedItem).Tag);
                                break;
                        }
                    UpdateSettingLabels(ChoiceBox211);
                    RefreshSelectedDetails();
                }
            }

            // Window type of the selected OKNODATA, unboxed from the Tag.
            if (sender == (ChoiceBox692))
            {
                if (ChoiceBox692.SelectedItem != null)
                    ((OKNODATA)SelectedObject).TypOkna = (TYPOKNA)((ComboBoxItem)ChoiceBox692.SelectedItem).Tag;
            }

            // Call map of the selected OKNODATA, unboxed from the Tag.
            if (sender == (ChoiceBox694))
            {
                if (ChoiceBox694.SelectedItem != null)
                    ((OKNODATA)SelectedObject).VolaniMapa = (VOLANINA)((ComboBoxItem)ChoiceBox694.SelectedItem).Tag;
            }

            // Region of use. It is stored first, the mixture-type visibility is updated, and a
            // message is logged when Heat is chosen. The view is then refreshed, the calorific
            // unit box is refilled and the schema visibility is updated.
            if (sender == (ChoiceBox485))
            {
                if (ChoiceBox485.SelectedItem != null)
                {
                    REGIONPOUZITI regionUsage = (REGIONPOUZITI)hostWindow.GetSelectedTag(ChoiceBox485);
                    Tree.SystemData.RegionPouziti = regionUsage;
                    UpdateMixtureTypeVisibility();
                    if (regionUsage == REGIONPOUZITI.Heat)
                        hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sZmenaGenericNaCMI);
                    RefreshView();
                    FillUnitCombo(CalorificUnitCombo, UNIT.MWH, Tree.SystemData.TypSpalneTeploDefaultJednotka);
                    UpdateSchemaVisibility();

                    // With `UmiUpravyUS_JednoTlacitko`, every KOMPRESDATA in the tree has
                    // `Bit_SupeKompres` cleared.
                    if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
                        foreach (KOMPRESDATA Objekt in Tree.ListOfAll(x => x is KOMPRESDATA))
                            Objekt.Bit_SupeKompres = false;
                }
            }

            // Modem power control. `Bit_VypinatModem` is set first. Index 0 asks for confirmation:
            // on Ok the input address is cleared and the bit turned off. On any other answer the
            // box returns to index 1 with the handler detached, and the index-1 step below then
            // clears the address while the bit stays on.
            if (sender == (ChoiceBox669))
            {
                if (ChoiceBox669.SelectedItem != null)
                {
                    ((MODEMDATA)SelectedObject).Bit_VypinatModem = true;
                    if ((ChoiceBox669.SelectedIndex == 0))
                        if (
                             hostWindow.ShowConfirmDialog($"{ResourceString.GetString("sVlastni_GPRS_I")} {CommonCore.Properties.Resources.sPozor}, {ResourceString.GetString("sVlastni_GPRS_Vst")}") == EventReturn.Ok
                            )
                        {
                            ((MODEMDATA)SelectedObject).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)null);
                            ((MODEMDATA)SelectedObject).Bit_VypinatModem = false;
                        }
                        else
                        {
                            ChoiceBox669.SelectionChanged -= this.OnSelectionChanged;
                            ChoiceBox669.SelectedIndex = 1;
                            ChoiceBox669.SelectionChanged += this.OnSelectionChanged;
                        }

                    // Checked after the index-0 branch, so it also runs when a cancelled index 0
                    // was reset to 1.
                    if ((ChoiceBox669.SelectedIndex == 1))
                        ((MODEMDATA)SelectedObject).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)null);
                    // Indexes above 1 bind the input address from the item's Tag.
                    if ((ChoiceBox669.SelectedIndex > 1))
                        ((MODEMDATA)SelectedObject).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox669.SelectedItem).Tag);
                }
            }

            // Index 0 clears the modem control output address; any other index binds it from the
            // Tag.
            if (sender == (ChoiceBox671))
            {
                if (ChoiceBox671.SelectedItem != null)
                {
                    if ((ChoiceBox671.SelectedIndex == 0))
                        ((MODEMDATA)SelectedObject).AdresaVystBituOvlModemu.Update((OBJEKTCISLODATA)null);
                    else
                        ((MODEMDATA)SelectedObject).AdresaVystBituOvlModemu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox671.SelectedItem).Tag);
                    UpdateSettingLabels(ChoiceBox671);
                }
            }

            // Channel number change for numbered objects. The old number is kept in `vc` and
            // nothing happens if it is unchanged. The available numbers and number occupancy are
            // recalculated before `ProhodZavislost` receives the old number.
            if ((EntityFabric)SelectedObject != null && SelectedObject is OBJEKTCISLODATA)
            {
                if (sender == (ChannelCombo))
                {
                    if (ChannelCombo.SelectedItem != null)
                    {
                        var vc = ((OBJEKTCISLODATA)SelectedObject).Cislo;
                        if (!(vc == Convert.ToByte(((ComboBoxItem)ChannelCombo.SelectedItem).Tag)))
                        {
                            ((OBJEKTCISLODATA)SelectedObject).Cislo = Convert.ToByte(((ComboBoxItem)ChannelCombo.SelectedItem).Tag);
                            UpdateAvailableNumbers();
                            Tree.ZjistiObsazeniCisel();
                            ((OBJEKTCISLODATA)SelectedObject).ProhodZavislost(vc);
                            RefreshSelectedDetails();
                        }
                    }
                }
            }

            // Device port change. The device name is read after the port is written, then shown in
            // the selected tree item's header and in the detail group. The tree header must be a
            // StackPanel whose second child is a TextBlock.
            if (sender == (ChoiceBox378))
            {
                if (ChoiceBox378.SelectedItem != null && SelectedObject is ZARIZENIDATA)
                {
                    ((ZARIZENIDATA)SelectedObject).Bit_PORT = (ZARIZENIPORT)((ComboBoxItem)ChoiceBox378.SelectedItem).Tag;
                    string nadpis = ((ZARIZENIDATA)SelectedObject).Nazev;
                    ((TextBlock)((StackPanel)((TreeViewItem)ObjectTree.SelectedItem).Header).Children[1]).Text = nadpis;
                    DetailGroup.Header = nadpis;
                    // Detached because `ConfigureForDevice` reloads this box.
                    ChoiceBox378.SelectionChanged -= this.OnSelectionChanged;
                    ConfigureForDevice((ZARIZENIDATA)SelectedObject);
                    ChoiceBox378.SelectionChanged += this.OnSelectionChanged;
                }
            }

            // The device language is stored, then the object view is refreshed.
            if (sender == (ChoiceBox487))
            {
                if (ChoiceBox487.SelectedItem != null)
                {
                    // Stores the language code from the Tag as a byte.
                    Tree.SystemData.JazykPristroje = Convert.ToByte(((ComboBoxItem)ChoiceBox487.SelectedItem).Tag);
                    RefreshForObject((OBJEKTDATA)SelectedObject);
                }
            }

            // Main-menu time from the Tag, stored only when an item is selected.
            if (sender == (ChoiceBox534))
            {
                if (ChoiceBox534.SelectedItem != null)
                    Tree.SystemData.CasHlavnihoMenu = Convert.ToByte(((ComboBoxItem)ChoiceBox534.SelectedItem).Tag);
            }

            // IR-head time from the Tag, stored only when an item is selected.
            if (sender == (ChoiceBox536))
            {
                if (ChoiceBox536.SelectedItem != null)
                    Tree.SystemData.CasIRHlavice = Convert.ToByte(((ComboBoxItem)ChoiceBox536.SelectedItem).Tag);
            }

            // Switch meaning, unboxed from the Tag.
            if (sender == (ChoiceBox538))
            {
                if (ChoiceBox538.SelectedItem != null)
                    Tree.SystemData.Bit_VyznamPrepinace = (PREPINAC)((ComboBoxItem)ChoiceBox538.SelectedItem).Tag;
            }

            // Indexes 0 and 1 clear the power-fail bit address and set `Bit_RolovatDisplay`: index
            // 0 sets it false and index 1 true. Higher indexes bind the address from the Tag.
            if (sender == (ChoiceBox532))
            {
                if (ChoiceBox532.SelectedItem != null)
                {
                    if ((ChoiceBox532.SelectedIndex == 0 || ChoiceBox532.SelectedIndex == 1))
                    {
                        Tree.SystemData.AdresaBituChybaSite.Update((OBJEKTCISLODATA)null);
                        Tree.SystemData.Bit_RolovatDisplay = (ChoiceBox532.SelectedIndex == 1) ? true : false;
                    }
                    else
                        Tree.SystemData.AdresaBituChybaSite.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox532.SelectedItem).Tag);
                }
            }

            // Structure format of an FTP client, taken from the Tag.
            if (sender == (ChoiceBox737))
            {
                if (ChoiceBox737.SelectedItem != null)
                    ((FTPKLIENTDATA)SelectedObject).FormatStruktury = Convert.ToByte(((ComboBoxItem)ChoiceBox737.SelectedItem).Tag);
            }

            // Time-sync mode. The whole view is refreshed after it is stored.
            if (sender == (ChoiceBox776))
            {
                if (ChoiceBox776.SelectedItem != null)
                {
                    ((SYNCHRCASUDATA)SelectedObject).Mod = Convert.ToByte(((ComboBoxItem)ChoiceBox776.SelectedItem).Tag);
                    RefreshView();
                }
            }

            // Sensor address. A Tag above 10 only logs a warning. On Ok, the address and the
            // serial number go into `SavedItems` and are sent with `ReadDataAsync`, and only a
            // TimeOut result refreshes the view. On any other answer the address is just stored on
            // the object.
            if (sender == (ChoiceBox374) && ChoiceBox374.SelectedItem != null)
            {
                if (Convert.ToByte(((ComboBoxItem)ChoiceBox374.SelectedItem).Tag) > 10)
                    hostWindow.ShowLogMessage($"{CommonCore.Properties.Resources.sPozor}{CommonCore.Properties.Resources.sAdresaCidlaUpozorneni}");
                if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sZapsatDoCidla) == EventReturn.Ok)
                {
                    // Zapsat hodnotu do cídla
                    SavedItems[0] = Convert.ToByte(((ComboBoxItem)ChoiceBox374.SelectedItem).Tag);
                    SavedItems[1] = ((TLAKELGASDATA)SelectedObject).VyrobniCislo;
                    // The handler returns to WPF here and resumes when the read completes. The
                    // final `RefreshObjectView` runs after that.
                    structReadData readResult = await ReadDataAsync(SavedItems);
                    if ((TYPEERRORCOMMUNICATION)readResult.dataObject == TYPEERRORCOMMUNICATION.TimeOut)
                        RefreshForObject((OBJEKTDATA)SelectedObject);
                }
                else
                {
                    ((DISPLAYDATA)(TLAKELGASDATA)SelectedObject).Adresa = Convert.ToByte(((ComboBoxItem)ChoiceBox374.SelectedItem).Tag);
                    RefreshForObject((OBJEKTDATA)SelectedObject);
                }
            }

            // Modbus device address, stored through the DISPLAYDATA view of the object.
            if (sender == ChoiceBox875)
            {
                if (ChoiceBox875.SelectedItem != null)
                {
                    ((DISPLAYDATA)(PRISTROJMODBUSDATA)SelectedObject).Adresa = Convert.ToByte(((ComboBoxItem)ChoiceBox875.SelectedItem).Tag);
                    RefreshForObject((OBJEKTDATA)SelectedObject);
                }
            }

            // Modbus baud rate. The stop bits, option and parity below follow the same pattern,
            // each stored only when an item is selected.
            if (sender == BaudRateCombo)
            {
                if (BaudRateCombo.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)SelectedObject).RychlostRS232 = Convert.ToByte(((ComboBoxItem)BaudRateCombo.SelectedItem).Tag);
            }

            if (sender == ChoiceBox877)
            {
                if (ChoiceBox877.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)SelectedObject).StopBits = (STOP_BITS)((ComboBoxItem)ChoiceBox877.SelectedItem).Tag;
            }

            if (sender == ChoiceBox881)
            {
                if (ChoiceBox881.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)SelectedObject).Option = Convert.ToByte(((ComboBoxItem)ChoiceBox881.SelectedItem).Tag);
            }

            if (sender == ChoiceBox878)
            {
                if (ChoiceBox878.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)SelectedObject).Parity = (PARITY)((ComboBoxItem)ChoiceBox878.SelectedItem).Tag;
            }

            // Tariff number for a tariff counter, taken from the Tag.
            if (sender == TariffCombo)
            {
                if (TariffCombo.SelectedItem != null)
                    ((CITACTARIFDATA)SelectedObject).Tarif = Convert.ToByte(((ComboBoxItem)TariffCombo.SelectedItem).Tag);
            }

            // Meter type code from the Tag.
            if (sender == ChoiceBox266)
            {
                if (ChoiceBox266.SelectedItem != null)
                    ((CITACDATA)SelectedObject).TypPlynomeru = Convert.ToByte(((ComboBoxItem)ChoiceBox266.SelectedItem).Tag);
            }

            // Mode for CITACNAHRDATA, taken from the Tag.
            if (sender == ChoiceBox270)
            {
                if (ChoiceBox270.SelectedItem != null)
                    ((CITACNAHRDATA)SelectedObject).ModCitacNahr = Convert.ToByte(((ComboBoxItem)ChoiceBox270.SelectedItem).Tag);
            }

            // DSFG mode and signature type, each unboxed from the Tag.
            if (sender == ChoiceBox808)
            {
                if (ChoiceBox808.SelectedItem != null)
                    ((DSFGKLIENTDATA)SelectedObject).Bit_Rezim = (DSFG_Rezim)((ComboBoxItem)ChoiceBox808.SelectedItem).Tag;
            }

            if (sender == ChoiceBox810)
            {
                if (ChoiceBox810.SelectedItem != null)
                    ((DSFGKLIENTDATA)SelectedObject).Bit_TypPodpisu = (DSFG_TypPodpisu)((ComboBoxItem)ChoiceBox810.SelectedItem).Tag;
            }

            // Timer control mode. True sets `timerControlCitani` to 0 and false sets it to 2, then
            // the timer panel is reloaded so the counting box shows the new value.
            if (sender == exp)
            {
                if (exp.SelectedItem != null)
                {
                    ((TIMERDATA)SelectedObject).timerControlMod = Convert.ToBoolean(((ComboBoxItem)exp.SelectedItem).Tag);
                    if (((TIMERDATA)SelectedObject).timerControlMod)
                        ((TIMERDATA)SelectedObject).timerControlCitani = 0;
                    else
                        ((TIMERDATA)SelectedObject).timerControlCitani = 2;
                    LoadTimer((TIMERDATA)SelectedObject);
                }
            }

            // The timer direction and self-start stop fields below are booleans converted from the
            // Tag.
            if (sender == ChoiceBox857)
            {
                if (ChoiceBox857.SelectedItem != null)
                    ((TIMERDATA)SelectedObject).timerControlNahoruDolu = Convert.ToBoolean(((ComboBoxItem)ChoiceBox857.SelectedItem).Tag);
            }

            if (sender == ChoiceBox864)
            {
                if (ChoiceBox864.SelectedItem != null)
                    ((TIMERDATA)SelectedObject).timerControlStopSamospusteni = Convert.ToBoolean(((ComboBoxItem)ChoiceBox864.SelectedItem).Tag);
            }

            // Counting and reset modes come from the Tag as bytes.
            if (sender == ChoiceBox858)
            {
                if (ChoiceBox858.SelectedItem != null)
                    ((TIMERDATA)SelectedObject).timerControlCitani = Convert.ToByte(((ComboBoxItem)ChoiceBox858.SelectedItem).Tag);
            }

            if (sender == ChoiceBox861)
            {
                if (ChoiceBox861.SelectedItem != null)
                    ((TIMERDATA)SelectedObject).timerControlNulovani = Convert.ToByte(((ComboBoxItem)ChoiceBox861.SelectedItem).Tag);
            }

            // Index 0 clears the timer's setting-bit address; other indexes bind it from the Tag.
            if (sender == ChoiceBox862)
            {
                if (ChoiceBox862.SelectedItem != null)
                {
                    if (ChoiceBox862.SelectedIndex == 0)
                        ((TIMERDATA)SelectedObject).AdresaBituNastaveni.Update((OBJEKTCISLODATA)null);
                    else
                        ((TIMERDATA)SelectedObject).AdresaBituNastaveni.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox862.SelectedItem).Tag);
                }
            }

            // There is no clearing option here: the counting-bit address changes only when the Tag
            // is an OBJEKTCISLODATA.
            if (sender == ChoiceBox859)
            {
                if (ChoiceBox859.SelectedItem != null && ((ComboBoxItem)ChoiceBox859.SelectedItem).Tag is OBJEKTCISLODATA)
                    ((TIMERDATA)SelectedObject).AdresaBituCitani.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox859.SelectedItem).Tag);
            }

            // Index 0 clears the timer output address; other indexes bind it from the Tag.
            if (sender == ChoiceBox863)
            {
                if (ChoiceBox863.SelectedItem != null)
                {
                    if (ChoiceBox863.SelectedIndex == 0)
                        ((TIMERDATA)SelectedObject).AdresaVystupu.Update((OBJEKTCISLODATA)null);
                    else
                        ((TIMERDATA)SelectedObject).AdresaVystupu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox863.SelectedItem).Tag);
                }
            }

            // For every PLYN_EVK_TYP2 object in the current structure, only the first map entry
            // whose profile equals `authLevel` gets the channel. The channel is ChoiceBox824's
            // index cast to KOMUNIKACNIKANAL, and the break stops after that entry.
            if (sender == (ChoiceBox824))
            {
                foreach (VOLANIMAPADATA Objekt in hostWindow.CurrentStructure.ListOfVeliciny(k => k.Typ.In(TYP.PLYN_EVK_TYP2)))
                    for (int i = 0; i < Objekt.MapaHodnot.Count; i++)
                        if (Objekt.MapaHodnot[i].Bit_Profil == authLevel)
                        {
                            Objekt.MapaHodnot[i].Bit_Kanal = (KOMUNIKACNIKANAL)ChoiceBox824.SelectedIndex;
                            break;
                        }
            }


            // Runs after any handled or unhandled sender that passed the drop-down check,
            // including after the awaited sensor read.
            RefreshObjectView();
        }
    }
}
