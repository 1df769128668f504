/*
 * Writes a user's checkbox change into the parameter data the editor holds, and then updates the
 * controls that depend on it. One handler serves many checkboxes. Each block compares `sender` by
 * reference with a named checkbox, so only the blocks for that box run. Most blocks write into
 * `SelectedObject`, cast to the type that box edits. Others write into `Tree.SystemData`, into
 * modem objects found in `Tree`, into `Tree.StrktParametru`, or into every item of a list. Some
 * blocks choose their target through `editState.SelectedIndex3` or `authLevel`. After any focused
 * change, `IsEditing` is set and `RefreshObjectView` closes the pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using System.Collections.Concurrent;
namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Each cast of `SelectedObject` assumes the object is of the type that the sending
        /// checkbox edits. A mismatch throws `InvalidCastException`, so a box must only be shown
        /// for objects of its type.
        /// </summary>
        private void OnCheckBoxChecked(object sender, RoutedEventArgs e) {
            // These locals are shared by all blocks and reassigned before each use. `expected` is
            // always true; it is only the value that `checkedState` is compared with.
            bool? checkedState;
            bool expected, encrypt, logging;
            // Only a box that has keyboard focus writes anything. Changes to `IsChecked` made
            // while the box is not focused, such as filling the form from a loaded object, leave
            // the data and `IsEditing` untouched.
            if (((CheckBox)sender).IsFocused) {
                // Marks the editor as modified before any field is written, whichever box sent the
                // event.
                IsEditing = true;
                // Modem fields are written only when an object is selected and its `Typ` is
                // `MODEM_DATA`. The blocks after this one check no type before casting.
                if (SelectedObject != null && SelectedObject.Typ == TYP.MODEM_DATA) {
                    if (sender == OptionCheck621) {
                        ((PARAM.MODEMDATA)SelectedObject).Bit_PoslatAlarm = (bool)OptionCheck621.IsChecked;
                    }
                    // `SetSmsSendBit` receives true only when the box is definitely checked. A
                    // null (indeterminate) state counts as false.
                    if (sender == OptionCheck628) {
                        checkedState = OptionCheck628.IsChecked;
                        expected = true;
                        // Both operands of the non-short-circuit `&` are evaluated. The result is
                        // true only when `IsChecked` is true, so false and null both take the else
                        // branch.
                        if (checkedState.GetValueOrDefault() == expected & checkedState.HasValue) {
                            SetSmsSendBit(true);
                        }
                        else {
                            SetSmsSendBit(false);
                        }
                        // Modem visibility is refreshed here and again at the end of the modem
                        // block, so an SMS change triggers two refreshes.
                        UpdateModemVisibility();
                    }
                    if (sender == OptionCheck619) {
                        ((PARAM.MODEMDATA)SelectedObject).Bit_InterniModem = (bool)OptionCheck619.IsChecked;
                    }
                    if (sender == OptionCheck660) {
                        // `Convert.ToBoolean` on the boxed `bool?` gives false for null. An
                        // indeterminate box therefore stores 0.
                        if (Convert.ToBoolean(OptionCheck660.IsChecked)) {
                            ((PARAM.MODEMDATA)SelectedObject).TimeoutOpakovaniAlarmu = 1;
                            CodeBox5D.Text = ResourceStrings.Get(-103270217);
                        }
                        else {
                            ((PARAM.MODEMDATA)SelectedObject).TimeoutOpakovaniAlarmu = 0;
                            CodeBox5D.Text = ResourceStrings.Get(-103273350);
                        }
                    }
                    if (sender == OptionCheck677) {
                        ((PARAM.MODEMDATA)SelectedObject).Bit_Option_NB_IoT = (bool)OptionCheck677.IsChecked;
                    }
                    // Runs for every focused checkbox while a modem object is selected, not only
                    // for the modem boxes above.
                    UpdateModemVisibility();
                }
                // `encrypt` starts true, so unchecking needs no confirmation and writes false at
                // once. Checking asks first. Only a Yes answer lets the write happen; any other
                // answer unchecks the box and skips the write.
                if (sender == OptionCheck597) {
                    encrypt = true;
                    checkedState = OptionCheck597.IsChecked;
                    expected = true;
                    if (checkedState.GetValueOrDefault() == expected & checkedState.HasValue) {
                        if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sOpravduKryptovat) == PARAM.EventReturn.Yes) {
                            encrypt = true;
                        }
                        else {
                            encrypt = false;
                            // Puts the box back to unchecked so the screen matches the data, which
                            // was not changed.
                            OptionCheck597.IsChecked = false;
                        }
                    }
                    if (encrypt) {
                        // `SelectedIndex3` chooses which of four `SystemData` flag groups receives
                        // the value, from 1 to 4. Any other index writes nothing. For example,
                        // index 3 with the box confirmed as checked sets `Bit_1_Kryptovat` to
                        // true.
                        if (editState.SelectedIndex3 == 1) {
                            Tree.SystemData.BitIR_Kryptovat = (bool)OptionCheck597.IsChecked;
                        }
                        if (editState.SelectedIndex3 == 2) {
                            Tree.SystemData.Bit_0_Kryptovat = (bool)OptionCheck597.IsChecked;
                        }
                        if (editState.SelectedIndex3 == 3) {
                            Tree.SystemData.Bit_1_Kryptovat = (bool)OptionCheck597.IsChecked;
                        }
                        if (editState.SelectedIndex3 == 4) {
                            Tree.SystemData.Bit_2_Kryptovat = (bool)OptionCheck597.IsChecked;
                        }
                    }
                }
                // Same confirm-then-write pattern as the encryption box. It uses the
                // `sOpravduLogovat` prompt and the `*_Logovat` flags, chosen by the same index
                // from 1 to 4.
                if (sender == OptionCheck601) {
                    logging = true;
                    checkedState = OptionCheck601.IsChecked;
                    expected = true;
                    if (checkedState.GetValueOrDefault() == expected & checkedState.HasValue) {
                        if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sOpravduLogovat) == PARAM.EventReturn.Yes) {
                            logging = true;
                        }
                        else {
                            logging = false;
                            OptionCheck601.IsChecked = false;
                        }
                    }
                    if (logging) {
                        if (editState.SelectedIndex3 == 1) {
                            Tree.SystemData.BitIR_Logovat = (bool)OptionCheck601.IsChecked;
                        }
                        if (editState.SelectedIndex3 == 2) {
                            Tree.SystemData.Bit_0_Logovat = (bool)OptionCheck601.IsChecked;
                        }
                        if (editState.SelectedIndex3 == 3) {
                            Tree.SystemData.Bit_1_Logovat = (bool)OptionCheck601.IsChecked;
                        }
                        if (editState.SelectedIndex3 == 4) {
                            Tree.SystemData.Bit_2_Logovat = (bool)OptionCheck601.IsChecked;
                        }
                    }
                }
                // No confirmation here. The value goes straight to the `*_Nerozoznavat_Adresu`
                // flag picked by `SelectedIndex3` from 1 to 4, and other indexes are ignored.
                if (sender == OptionCheck603) {
                    if (editState.SelectedIndex3 == 1) {
                        Tree.SystemData.BitIR_Nerozoznavat_Adresu = (bool)OptionCheck603.IsChecked;
                    }
                    if (editState.SelectedIndex3 == 2) {
                        Tree.SystemData.Bit_0_Nerozoznavat_Adresu = (bool)OptionCheck603.IsChecked;
                    }
                    if (editState.SelectedIndex3 == 3) {
                        Tree.SystemData.Bit_1_Nerozoznavat_Adresu = (bool)OptionCheck603.IsChecked;
                    }
                    if (editState.SelectedIndex3 == 4) {
                        Tree.SystemData.Bit_2_Nerozoznavat_Adresu = (bool)OptionCheck603.IsChecked;
                    }
                }
                // Sets `Kriterium` to 1 when checked and 0 when not. That same value is passed to
                // `CreateComboItems`, so the combo lists match the stored setting.
                if (sender == OptionCheck569) {
                    checkedState = OptionCheck569.IsChecked;
                    expected = true;
                    if (checkedState.GetValueOrDefault() == expected & checkedState.HasValue) {
                        // When checked, `MixtureDetailPanel` is shown and `Panel576` hidden. Both
                        // combos are refilled from the mode-1 items and their addresses updated.
                        MixtureDetailPanel.Visibility = Visibility.Visible;
                        ((PARAM.SETPOINTDATA)SelectedObject).Kriterium = 1;
                        hostWindow.FillComboBox(ChoiceBox573, CommonParam.Dict_Vazby(CreateComboItems(1, SelectedObject)));
                        hostWindow.FillComboBox(ChoiceBox575, CommonParam.Dict_Vazby(CreateComboItems(1, SelectedObject)));
                        UpdateAddressCombo(ChoiceBox573);
                        UpdateAddressCombo(ChoiceBox575);
                        Panel576.Visibility = Visibility.Collapsed;
                    }
                    else {
                        // When unchecked, only `ChoiceBox573` is refilled, from the mode-0 items.
                        // `ChoiceBox575` keeps its old items while its panel is collapsed.
                        MixtureDetailPanel.Visibility = Visibility.Collapsed;
                        ((PARAM.SETPOINTDATA)SelectedObject).Kriterium = 0;
                        hostWindow.FillComboBox(ChoiceBox573, CommonParam.Dict_Vazby(CreateComboItems(0, SelectedObject)));
                        UpdateAddressCombo(ChoiceBox573);
                        Panel576.Visibility = Visibility.Visible;
                    }
                }
                // Checking sets `Bit_KratkyPuls` and doubles `CasSepnuti`; unchecking clears the
                // flag and halves it. A focused toggle on and off therefore returns the value, for
                // example 50 becomes 100 and then 50 again.
                if (sender == OptionCheck453) {
                    checkedState = OptionCheck453.IsChecked;
                    expected = true;
                    if (checkedState.GetValueOrDefault() == expected & checkedState.HasValue) {
                        // The label text changes together with the stored value, so the displayed
                        // unit of the active time matches it.
                        ActiveTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas2;
                        ((PARAM.IMPVYSTUPDATA)SelectedObject).Bit_KratkyPuls = true;
                        ((PARAM.IMPVYSTUPDATA)SelectedObject).CasSepnuti *= 2;
                    }
                    else {
                        ActiveTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas;
                        ((PARAM.IMPVYSTUPDATA)SelectedObject).Bit_KratkyPuls = false;
                        ((PARAM.IMPVYSTUPDATA)SelectedObject).CasSepnuti /= 2;
                    }
                }
                // Checked stores 0 in `CasRozepnuti`, hides `Panel459` and clears `CodeBox3C`.
                // Unchecked stores 1 and shows the same resource text that `CodeBox5D` shows for
                // the value 1.
                if (sender == NoReleaseTimeCheck) {
                    checkedState = NoReleaseTimeCheck.IsChecked;
                    expected = true;
                    if (checkedState.GetValueOrDefault() == expected & checkedState.HasValue) {
                        ((PARAM.IMPVYSTUPDATA)SelectedObject).CasRozepnuti = 0;
                        Panel459.Visibility = Visibility.Collapsed;
                        CodeBox3C.Text = string.Empty;
                    }
                    else {
                        ((PARAM.IMPVYSTUPDATA)SelectedObject).CasRozepnuti = 1;
                        Panel459.Visibility = Visibility.Visible;
                        CodeBox3C.Text = ResourceStrings.Get(-103270217);
                    }
                }
                // `Bit_SmerWiegand` is written for any `VELICINADATA`. Counters then have their
                // derived values recalculated and their enable states updated before encoder
                // visibility is refreshed.
                if (sender == EnableCheckBox) {
                    ((PARAM.VELICINADATA)SelectedObject).Bit_SmerWiegand = (bool)EnableCheckBox.IsChecked;
                    if (SelectedObject is PARAM.CITACDATA) {
                        RecalculateDerivedValues((PARAM.CITACDATA)SelectedObject);
                        UpdateEnableStates((PARAM.CITACDATA)SelectedObject);
                    }
                    UpdateEncoderVisibility((PARAM.VELICINADATA)SelectedObject);
                }
                // Checked selects `JAZYK_4` and unchecked `JAZYK_3`. This happens only for `CITAC`
                // and `PRUTOK_OBEMOVY` objects; other types keep their encoder type but still get
                // the visibility update.
                if (sender == EncoderCheckBox) {
                    if (Convert.ToBoolean(EncoderCheckBox.IsChecked)) {
                        if (SelectedObject.Typ == TYP.CITAC) {
                            ((PARAM.CITACDATA)SelectedObject).TypEncoderu = TYPENKODERU.JAZYK_4;
                        }
                        if (SelectedObject.Typ == TYP.PRUTOK_OBEMOVY) {
                            ((PARAM.PRUTOKDATA)SelectedObject).TypEncoderu = TYPENKODERU.JAZYK_4;
                        }
                    }
                    else {
                        if (SelectedObject.Typ == TYP.CITAC) {
                            ((PARAM.CITACDATA)SelectedObject).TypEncoderu = TYPENKODERU.JAZYK_3;
                        }
                        if (SelectedObject.Typ == TYP.PRUTOK_OBEMOVY) {
                            ((PARAM.PRUTOKDATA)SelectedObject).TypEncoderu = TYPENKODERU.JAZYK_3;
                        }
                    }
                    // Only counters have derived values that depend on the encoder type. Flow
                    // objects skip the recalculation.
                    if (SelectedObject.Typ == TYP.CITAC) {
                        RecalculateDerivedValues((PARAM.CITACDATA)SelectedObject);
                    }
                    UpdateEncoderVisibility((PARAM.VELICINADATA)SelectedObject);
                }
                // After the flag is stored, the whole view for the object is rebuilt from it.
                if (sender == OptionCheck261) {
                    ((PARAM.KOMPRESDATA)SelectedObject).Bit_SupeKompres = (bool)OptionCheck261.IsChecked;
                    RefreshForObject(SelectedObject);
                }
                if (sender == AbsoluteDensityCheck) {
                    ((PARAM.HUSTOTADATA)SelectedObject).AbsolutniHustota = (bool)AbsoluteDensityCheck.IsChecked;
                }
                if (sender == OptionCheck718) {
                    ((PARAM.DIAGNOSTIKADATA)SelectedObject).Bit_ArchivOH = (bool)OptionCheck718.IsChecked;
                }
                if (sender == OptionCheck540) {
                    ((PARAM.SYSTEMDATA)SelectedObject).Bit_ChranitMenuHeslem = (bool)OptionCheck540.IsChecked;
                }
                if (sender == OptionCheck515) {
                    ((PARAM.SYSTEMDATA)SelectedObject).Bit_PlynarenskaHodinaBezLC = (bool)OptionCheck515.IsChecked;
                }
                // These two boxes ignore `SelectedObject`. They look up modem data by index in
                // `Tree`: index 0 for `OptionCheck529` and index 1 for `OptionCheck530`.
                if (sender == OptionCheck529) {
                    ((PARAM.MODEMDATA)FindObject(Tree, TYP.MODEM_DATA, 0)).Bit_PosilatFaktArchiv = (bool)OptionCheck529.IsChecked;
                }
                if (sender == OptionCheck530) {
                    ((PARAM.MODEMDATA)FindObject(Tree, TYP.MODEM_DATA, 1)).Bit_PosilatFaktArchiv = (bool)OptionCheck530.IsChecked;
                }
                if (sender == OptionCheck380) {
                    ((PARAM.ZARIZENIDATA)SelectedObject).Bit_Nemerit = (bool)OptionCheck380.IsChecked;
                }
                if (sender == OptionCheck382) {
                    // Turning on `Bit_Asynchr_MSG` for an `ADVANCED_PORT` whose shortest period is
                    // under 30 seconds first raises that period. The message built for the log
                    // contains the text of the current period, the device `Nazev` and entry 5 of
                    // `TxtPolePeriodaArchivu`. The current period's text is found by its position
                    // in `Constants.PeriodaCas`.
                    if (Convert.ToBoolean(OptionCheck382.IsChecked) && SelectedObject.Typ == TYP.ADVANCED_PORT && ((PARAM.ZARIZENIDATA)SelectedObject).NejmensiPeriodaSekund < 30) {
                        hostWindow.ShowLogMessage(String.Format(ResourceString.GetString(ResourceStrings.Get(-103229092)), ResourceString.GetString(Constants.TxtPolePeriodaArchivu[Array.IndexOf(Constants.PeriodaCas, ((PARAM.ZARIZENIDATA)SelectedObject).NejmensiPeriodaSekund)]), ((PARAM.ZARIZENIDATA)SelectedObject).Nazev, ResourceString.GetString(Constants.TxtPolePeriodaArchivu[5])));
                        ((PARAM.ZARIZENIDATA)SelectedObject).NejmensiPeriodaSekund = 30;
                        // The period is stored before `PeriodMeasureChange` is called, so the
                        // change is applied with the new value of 30.
                        PARAM.PeriodMeasureChange(SelectedObject, ((PARAM.ZARIZENIDATA)SelectedObject).NejmensiPeriodaSekund);
                    }
                    ((PARAM.ZARIZENIDATA)SelectedObject).Bit_Asynchr_MSG = (bool)OptionCheck382.IsChecked;
                }
                if (sender == OptionCheck384) {
                    ((PARAM.ZARIZENIDATA)SelectedObject).Bit_KorekceVm = (bool)OptionCheck384.IsChecked;
                }
                // This box writes no field. For device objects it updates the correction options
                // and logs the `sPozorZapisPar` warning.
                if (sender == NotCountedCheckBox) {
                    if (SelectedObject is PARAM.ZARIZENIDATA) {
                        UpdateCorrectionOptions();
                        hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPozorZapisPar);
                    }
                }
                if (sender == BarometricRefCheck) {
                    if (Convert.ToBoolean(BarometricRefCheck.IsChecked)) {
                        ((PARAM.KOEFPREPDATA)SelectedObject).ModPouzitiBarRef = true;
                    }
                    else {
                        ((PARAM.KOEFPREPDATA)SelectedObject).ModPouzitiBarRef = false;
                    }
                }
                // Inverted mapping: a checked box stores `Bit_Nepocitat` as false, and an
                // unchecked box stores it as true.
                if (sender == OptionCheck685) {
                    ((PARAM.ROVNICEDATA)SelectedObject).Bit_Nepocitat = !(bool)OptionCheck685.IsChecked;
                }
                if (sender == OptionCheck739) {
                    ((PARAM.FTPKLIENTDATA)SelectedObject).Bit_CasVeJmene = (bool)OptionCheck739.IsChecked;
                }
                // The FTP, HTTP and DAESUNG client types share these three boxes. The `is` checks
                // pick the one that matches, and other types are left alone. The same holds for
                // the HTTP/DAESUNG-only boxes further down.
                if (sender == OptionCheck757) {
                    if (SelectedObject is PARAM.FTPKLIENTDATA) {
                        ((PARAM.FTPKLIENTDATA)SelectedObject).Bit_OkamziteHodnoty = (bool)OptionCheck757.IsChecked;
                    }
                    if (SelectedObject is PARAM.HTTPKLIENTDATA) {
                        ((PARAM.HTTPKLIENTDATA)SelectedObject).Bit_OkamziteHodnoty = (bool)OptionCheck757.IsChecked;
                    }
                    if (SelectedObject is PARAM.DAESUNGKLIENTDATA) {
                        ((PARAM.DAESUNGKLIENTDATA)SelectedObject).Bit_OkamziteHodnoty = (bool)OptionCheck757.IsChecked;
                    }
                }
                if (sender == OptionCheck759) {
                    if (SelectedObject is PARAM.FTPKLIENTDATA) {
                        ((PARAM.FTPKLIENTDATA)SelectedObject).Bit_DatovyArchiv = (bool)OptionCheck759.IsChecked;
                    }
                    if (SelectedObject is PARAM.HTTPKLIENTDATA) {
                        ((PARAM.HTTPKLIENTDATA)SelectedObject).Bit_DatovyArchiv = (bool)OptionCheck759.IsChecked;
                    }
                    if (SelectedObject is PARAM.DAESUNGKLIENTDATA) {
                        ((PARAM.DAESUNGKLIENTDATA)SelectedObject).Bit_DatovyArchiv = (bool)OptionCheck759.IsChecked;
                    }
                }
                if (sender == OptionCheck761) {
                    if (SelectedObject is PARAM.FTPKLIENTDATA) {
                        ((PARAM.FTPKLIENTDATA)SelectedObject).Bit_DenniArchiv = (bool)OptionCheck761.IsChecked;
                    }
                    if (SelectedObject is PARAM.HTTPKLIENTDATA) {
                        ((PARAM.HTTPKLIENTDATA)SelectedObject).Bit_DenniArchiv = (bool)OptionCheck761.IsChecked;
                    }
                    if (SelectedObject is PARAM.DAESUNGKLIENTDATA) {
                        ((PARAM.DAESUNGKLIENTDATA)SelectedObject).Bit_DenniArchiv = (bool)OptionCheck761.IsChecked;
                    }
                }
                // These three archive boxes cast straight to `FTPKLIENTDATA`, so they apply only
                // to FTP clients.
                if (sender == OptionCheck763) {
                    ((PARAM.FTPKLIENTDATA)SelectedObject).Bit_MesicniArchiv = (bool)OptionCheck763.IsChecked;
                }
                if (sender == OptionCheck765) {
                    ((PARAM.FTPKLIENTDATA)SelectedObject).Bit_FakturacniArchiv = (bool)OptionCheck765.IsChecked;
                }
                if (sender == OptionCheck767) {
                    ((PARAM.FTPKLIENTDATA)SelectedObject).Bit_BinarniArchiv = (bool)OptionCheck767.IsChecked;
                }
                if (sender == OptionCheck769) {
                    if (SelectedObject is PARAM.HTTPKLIENTDATA) {
                        ((PARAM.HTTPKLIENTDATA)SelectedObject).Bit_LogOperaci = (bool)OptionCheck769.IsChecked;
                    }
                    if (SelectedObject is PARAM.DAESUNGKLIENTDATA) {
                        ((PARAM.DAESUNGKLIENTDATA)SelectedObject).Bit_LogOperaci = (bool)OptionCheck769.IsChecked;
                    }
                }
                if (sender == OptionCheck771) {
                    if (SelectedObject is PARAM.HTTPKLIENTDATA) {
                        ((PARAM.HTTPKLIENTDATA)SelectedObject).Bit_CasSynchronizace = (bool)OptionCheck771.IsChecked;
                    }
                    if (SelectedObject is PARAM.DAESUNGKLIENTDATA) {
                        ((PARAM.DAESUNGKLIENTDATA)SelectedObject).Bit_CasSynchronizace = (bool)OptionCheck771.IsChecked;
                    }
                }
                if (sender == OptionCheck773) {
                    if (SelectedObject is PARAM.HTTPKLIENTDATA) {
                        ((PARAM.HTTPKLIENTDATA)SelectedObject).Bit_Prikazy = (bool)OptionCheck773.IsChecked;
                    }
                    if (SelectedObject is PARAM.DAESUNGKLIENTDATA) {
                        ((PARAM.DAESUNGKLIENTDATA)SelectedObject).Bit_Prikazy = (bool)OptionCheck773.IsChecked;
                    }
                }
                if (sender == OptionCheck750) {
                    ((PARAM.DAESUNGKLIENTDATA)SelectedObject).Bit_ProtokolCityGAS = (bool)OptionCheck750.IsChecked;
                }
                // The next three boxes write `Bit1_*` flags in `Tree.SystemData` whatever object
                // is selected.
                if (sender == NewSchemaCheck) {
                    Tree.SystemData.Bit1_NoveSchemaVs = (bool)NewSchemaCheck.IsChecked;
                }
                if (sender == OptionCheck546) {
                    Tree.SystemData.Bit1_RozsireneHlavniZobrazeni = (bool)OptionCheck546.IsChecked;
                }
                if (sender == OptionCheck549) {
                    Tree.SystemData.Bit1_OvladaniJednimTlacitkem = (bool)OptionCheck549.IsChecked;
                }
                // Shows the custom-order grid and records in the parameter header that the display
                // order of quantities is user-defined. Unchecking hides the grid and clears the
                // flag.
                if (sender == OptionCheck131) {
                    if (Convert.ToBoolean(OptionCheck131.IsChecked)) {
                        LayoutGrid132.Visibility = Visibility.Visible;
                        Tree.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = true;
                    }
                    else {
                        LayoutGrid132.Visibility = Visibility.Collapsed;
                        Tree.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = false;
                    }
                }
                // The flag is set through the `VELICINADATA` part of the setpoint. The diagnostic
                // status display is then updated from it.
                if (sender == OptionCheck571) {
                    ((PARAM.VELICINADATA)(PARAM.SETPOINTDATA)SelectedObject).Bit_ArchivStatus = (bool)OptionCheck571.IsChecked;
                    UpdateDiagnosticStatus((PARAM.SETPOINTDATA)SelectedObject);
                }
                if (sender == AverageCheck) {
                    if (Convert.ToBoolean(AverageCheck.IsChecked)) {
                        ((PARAM.ANALOGDATA)SelectedObject).Bit_PrumerBezNul = true;
                    }
                    else {
                        ((PARAM.ANALOGDATA)SelectedObject).Bit_PrumerBezNul = false;
                    }
                }
                // Inverted mapping: checking stores `Bit_Nepretacet` as false, and unchecking
                // stores it as true.
                if (sender == NotCalibratedCheck) {
                    if (Convert.ToBoolean(NotCalibratedCheck.IsChecked)) {
                        ((PARAM.VELICINADATA)(PARAM.CITACDATA)SelectedObject).Bit_Nepretacet = false;
                    }
                    else {
                        ((PARAM.VELICINADATA)(PARAM.CITACDATA)SelectedObject).Bit_Nepretacet = true;
                    }
                }
                if (sender == OptionCheck364) {
                    if (Convert.ToBoolean(OptionCheck364.IsChecked)) {
                        ((PARAM.ANALOGDATA)SelectedObject).Bit_TlakABS = true;
                    }
                    else {
                        ((PARAM.ANALOGDATA)SelectedObject).Bit_TlakABS = false;
                    }
                }
                // Applies the box's state to every item in `ItemList123`, using each item's `Tag`
                // object and the bit selected by `editState.DataSource`. The view is refreshed
                // once, after all items are set.
                if (sender == OptionCheck128) {
                    foreach (ListItemModel item in ItemList123.Items) {
                        CommonParam.nastavBit((PARAM.OBJEKTDATA)item.Tag, editState.DataSource, (bool)OptionCheck128.IsChecked);
                    }
                    RefreshView();
                }
                if (sender == OptionCheck853) {
                    ((PARAM.DLMSSERVERDATA)SelectedObject).nonDLMS_deviation = Convert.ToBoolean(OptionCheck853.IsChecked);
                }
                // `authLevel` chooses which `pushSetupData` entry the `CF5x` and `CF6x` bits below
                // are written into. The same box therefore edits a different entry for each level.
                if (sender == OptionCheck832) {
                    ((PARAM.DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].Bit_CF51 = Convert.ToBoolean(OptionCheck832.IsChecked);
                }
                if (sender == OptionCheck834) {
                    ((PARAM.DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].Bit_CF61 = Convert.ToBoolean(OptionCheck834.IsChecked);
                }
                if (sender == OptionCheck836) {
                    ((PARAM.DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].Bit_CF62 = Convert.ToBoolean(OptionCheck836.IsChecked);
                }
                if (sender == OptionCheck838) {
                    ((PARAM.DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].Bit_CF63 = Convert.ToBoolean(OptionCheck838.IsChecked);
                }
                if (sender == OptionCheck840) {
                    ((PARAM.DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].Bit_CF64 = Convert.ToBoolean(OptionCheck840.IsChecked);
                }
                if (sender == OptionCheck843) {
                    ((PARAM.DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].Bit_CF65 = Convert.ToBoolean(OptionCheck843.IsChecked);
                }
                if (sender == OptionCheck846) {
                    checkedState = OptionCheck846.IsChecked;
                    // Unlike the other blocks, this reads `.Value` directly, so a null state is
                    // not mapped to false. Checked disables `Panel847` and zeroes
                    // `scheduled_timeRaw`. Unchecked only re-enables the panel and leaves the
                    // value at 0.
                    if (checkedState.Value) {
                        Panel847.IsEnabled = false;
                        ((PARAM.DLMSSERVERDATA)SelectedObject).IM_assocLockSetup.scheduled_timeRaw = 0;
                    }
                    else {
                        Panel847.IsEnabled = true;
                    }
                }
                if (sender == OptionCheck944) {
                    // Each of these boxes sets one `TYP_DS` bit on the selected object through
                    // `nastavBit`. Unlike `OptionCheck128`, they touch only `SelectedObject`.
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.CfInstall, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck946) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMContract, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck948) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMMonitoring, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck950) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMAccessSecurity, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck952) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMAssocCont, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck954) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IM_Communication, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck956) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMDisconnect, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck958) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMData_logs, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck960) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMPush, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck962) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IMIEC_optical, (bool)((CheckBox)sender).IsChecked);
                }
                if (sender == OptionCheck964) {
                    CommonCore.CommonParam.nastavBit(SelectedObject, CommonCore.CommonParam.TYP_DS.IM_GSM_GPRS, (bool)((CheckBox)sender).IsChecked);
                }
                // This second block for `OptionCheck960` runs after `nastavBit` for the same box.
                // Window objects are reloaded only once the `IMPush` bit has been set.
                if (sender == OptionCheck960) {
                    if (SelectedObject is PARAM.OKNODATA) {
                        LoadWindowData((PARAM.OKNODATA)SelectedObject);
                    }
                }
                // Runs for every focused checkbox, including one that no block above matched.
                RefreshObjectView();
            }
        }
    }
}
