/*
 * Handles clicks on the parameter editor's option checkboxes and copies each new checked state
 * into a field of the selected parameter object, into the global system data in ParamTree, or into
 * other objects found in the tree. One handler compares the sender with every known checkbox in
 * turn. A match writes the flag, sometimes only after a confirmation prompt or a warning, and may
 * also adjust related values, switch panel visibility or refill combo boxes. Every handled click
 * first marks the window dirty and ends with ReloadChecks, after all data changes are made. Most
 * branches cast SelectedObject to the data type their box belongs to, so each box must only be
 * clicked while an object of that type is selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow
    {
        /// <summary>
        /// The sender is cast to CheckBox without a check. The branches below are separate ifs
        /// rather than else-ifs, so every comparison is evaluated on each click, and shared steps
        /// such as the modem panel refresh run whatever box was clicked.
        /// </summary>
        private void OnOptionCheckBoxClicked(object sender, RoutedEventArgs e)
        {
            // Scratch values shared by several branches; each branch assigns them before it reads
            // them.
            bool? f;
            bool ok;
            bool confirmed;

            // Nothing happens unless the sending checkbox holds keyboard focus, so events raised
            // for a box that is not focused leave the data and the dirty flag untouched.
            bool state = ((CheckBox) sender).IsFocused;
            if (state)
            {
                // Set before any branch runs, so the window counts as changed even when the
                // matched branch stores nothing, as after a declined confirmation or an IndexK
                // outside 1 to 4.
                IsDirty = true;

                // This is the only place SelectedObject is tested for null. The modem refresh at
                // the end of this block runs for any focused click while a modem is selected, even
                // when the sender is not one of the modem boxes.
                if ((SelectedObject != null) && (SelectedObject.Typ == TYP.MODEM))
                {
                    // IsChecked.Value throws InvalidOperationException when the box is
                    // indeterminate, whereas the GetValueOrDefault and Convert.ToBoolean forms
                    // used elsewhere treat that state as false.
                    if (sender == MeterOptionCheck2)
                        ((MODEMDATA)SelectedObject).Bit_PoslatAlarm = MeterOptionCheck2.IsChecked.Value;

                    if (sender == SecureCheck)
                    {
                        f = SecureCheck.IsChecked;
                        // An indeterminate state counts as unchecked here. The panel is refreshed
                        // right after the flag changes and again at the end of the block, so this
                        // box refreshes it twice.
                        if (f.GetValueOrDefault() == true)
                            SetSmsSendFlag(true);
                        else
                            SetSmsSendFlag(false);

                        RefreshModemPanel();
                    }

                    if (sender == MeterOptionCheck1)
                        ((MODEMDATA)SelectedObject).Bit_InterniModem = MeterOptionCheck1.IsChecked.Value;

                    if (sender == LogOptionCheck)
                    {
                        // Convert.ToBoolean receives the nullable as a boxed object, and a null
                        // box converts to false, so an indeterminate box stores 0 and shows the
                        // off text.
                        bool ch = Convert.ToBoolean(LogOptionCheck.IsChecked);
                        if (ch)
                        {
                            ((MODEMDATA)SelectedObject).TimeoutOpakovaniAlarmu = 1;
                            LogOptionTextBox.Text = CommonCore.Properties.Resources.sAnoZapnuto;
                        }
                        else
                        {
                            ((MODEMDATA)SelectedObject).TimeoutOpakovaniAlarmu = 0;
                            LogOptionTextBox.Text = CommonCore.Properties.Resources.sNeVypnuto;
                        }
                    }

                    if (sender == ConnectionCheck)
                        ((MODEMDATA)SelectedObject).Bit_Option_NB_IoT = ConnectionCheck.IsChecked.Value;

                    RefreshModemPanel();
                }

                // Unlike the modem boxes, this branch runs whatever object is selected, because it
                // writes to ParamTree.SystemData. Only turning the option on asks for
                // confirmation; turning it off is stored at once.
                if (sender == ProtocolOptionCheck)
                {
                    ok = true;

                    f = ProtocolOptionCheck.IsChecked;
                    if (f.GetValueOrDefault() == true)
                    {
                        confirmed = (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sOpravduKryptovat) ==
                                     EventReturn.Yes);
                        if (confirmed)
                            ok = true;
                        else
                        {
                            ok = false;
                            // When the user declines, the box is unchecked again and ok stays
                            // false, so the system data keeps its earlier value.
                            ProtocolOptionCheck.IsChecked = false;
                        }
                    }

                    if (ok)
                    {
                        // State.IndexK picks one of four flag sets: 1 writes the BitIR flag, 2
                        // Bit_0, 3 Bit_1 and 4 Bit_2. For example, IndexK 3 stores the state in
                        // Bit_1_Kryptovat. Any other value writes nothing.
                        if (State.IndexK == 1)
                            ParamTree.SystemData.BitIR_Kryptovat = ProtocolOptionCheck.IsChecked.Value;

                        if (State.IndexK == 2)
                            ParamTree.SystemData.Bit_0_Kryptovat = ProtocolOptionCheck.IsChecked.Value;

                        if (State.IndexK == 3)
                            ParamTree.SystemData.Bit_1_Kryptovat = ProtocolOptionCheck.IsChecked.Value;

                        if (State.IndexK == 4)
                            ParamTree.SystemData.Bit_2_Kryptovat = ProtocolOptionCheck.IsChecked.Value;
                    }
                }

                // Same pattern as the protocol box: confirmation is asked only when turning the
                // option on, a decline unchecks the box, and IndexK 1 to 4 selects the logging
                // flag to write.
                if (sender == ModemOptionCheck1)
                {
                    ok = true;

                    f = ModemOptionCheck1.IsChecked;
                    if (f.GetValueOrDefault() == true)
                    {
                        confirmed = (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sOpravduLogovat) ==
                                     EventReturn.Yes);
                        if (confirmed)
                            ok = true;
                        else
                        {
                            ok = false;
                            ModemOptionCheck1.IsChecked = false;
                        }
                    }

                    if (ok)
                    {
                        if (State.IndexK == 1)
                            ParamTree.SystemData.BitIR_Logovat = ModemOptionCheck1.IsChecked.Value;

                        if (State.IndexK == 2)
                            ParamTree.SystemData.Bit_0_Logovat = ModemOptionCheck1.IsChecked.Value;

                        if (State.IndexK == 3)
                            ParamTree.SystemData.Bit_1_Logovat = ModemOptionCheck1.IsChecked.Value;

                        if (State.IndexK == 4)
                            ParamTree.SystemData.Bit_2_Logovat = ModemOptionCheck1.IsChecked.Value;
                    }
                }

                // No confirmation here; the same IndexK mapping from 1 to 4 selects which address
                // flag receives the state.
                if (sender == ModemOptionCheck2)
                {
                    if (State.IndexK == 1)
                        ParamTree.SystemData.BitIR_Nerozoznavat_Adresu = ModemOptionCheck2.IsChecked.Value;

                    if (State.IndexK == 2)
                        ParamTree.SystemData.Bit_0_Nerozoznavat_Adresu = ModemOptionCheck2.IsChecked.Value;

                    if (State.IndexK == 3)
                        ParamTree.SystemData.Bit_1_Nerozoznavat_Adresu = ModemOptionCheck2.IsChecked.Value;

                    if (State.IndexK == 4)
                        ParamTree.SystemData.Bit_2_Nerozoznavat_Adresu = ModemOptionCheck2.IsChecked.Value;
                }

                // Switches the setpoint between Kriterium 1 and 0 and rebuilds the dependent UI to
                // match. Turning it on shows ModePanel2, fills both combos from option set 1 and
                // hides the secondary panel. Turning it off reverses the panels but refills only
                // PrimaryCombo, from set 0.
                if (sender == InvertedCheck)
                {
                    f = InvertedCheck.IsChecked;
                    if (f.GetValueOrDefault() == true)
                    {
                        ModePanel2.Visibility = Visibility.Visible;
                        ((SETPOINTDATA)SelectedObject).Kriterium = 1;
                        PopulateComboBox(1, SelectedObject, PrimaryCombo);
                        PopulateComboBox(1, SelectedObject, ModeCombo4);
                        SecondaryPanel.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ModePanel2.Visibility = Visibility.Collapsed;
                        ((SETPOINTDATA)SelectedObject).Kriterium = 0;
                        PopulateComboBox(0, SelectedObject, PrimaryCombo);
                        SecondaryPanel.Visibility = Visibility.Visible;
                    }
                }

                // The switch-on time is doubled when the short pulse bit is set and halved when it
                // is cleared, so the two steps undo each other. For example, 5 becomes 10 on
                // checking and 5 again on unchecking. The label text is switched to match.
                if (sender == shortPulseCheck)
                {
                    f = shortPulseCheck.IsChecked;
                    if (f.GetValueOrDefault() == true)
                    {
                        activeTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas2;
                        ((IMPVYSTUPDATA)(SelectedObject)).Bit_KratkyPuls = true;
                        ((IMPVYSTUPDATA)(SelectedObject)).CasSepnuti *= 2;
                    }
                    else
                    {
                        activeTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas;
                        ((IMPVYSTUPDATA)(SelectedObject)).Bit_KratkyPuls = false;
                        ((IMPVYSTUPDATA)(SelectedObject)).CasSepnuti /= 2;
                    }
                }

                // Checking stores a release time of 0 and hides its panel. Unchecking does not
                // bring back any earlier value; it stores 1.
                if (sender == noReleaseTimeCheck)
                {
                    f = noReleaseTimeCheck.IsChecked;
                    if (f.GetValueOrDefault() == true)
                    {
                        ((IMPVYSTUPDATA)(SelectedObject)).CasRozepnuti = 0;
                        releaseTimePanel.Visibility = Visibility.Collapsed;
                        releaseTimeTextBox.Text = string.Empty;
                    }
                    else
                    {
                        ((IMPVYSTUPDATA)(SelectedObject)).CasRozepnuti = 1;
                        releaseTimePanel.Visibility = Visibility.Visible;
                        // Shows the value just stored, so the text box reads 1 after unchecking.
                        releaseTimeTextBox.Text = ((IMPVYSTUPDATA)(SelectedObject)).CasRozepnuti.ToString();
                    }
                }

                // The flag is written before the counter-specific steps, so the recalculation and
                // the encoder reset see the new direction. The encoder visibility update runs for
                // any VELICINADATA.
                if (sender == EnableCheck)
                {
                    ((VELICINADATA)(SelectedObject)).Bit_SmerWiegand = EnableCheck.IsChecked.Value;
                    if (SelectedObject is CITACDATA)
                    {
                        RecalculateDerivedValues((CITACDATA)SelectedObject);
                        ResetEncoderParam((CITACDATA)SelectedObject);
                    }
                    UpdateEncoderVisibility((VELICINADATA)(SelectedObject));
                }

                // Checked selects BINCODED and unchecked selects LOWLEVELCODED. Only a VstupM
                // object, stored as CITACDATA, or a PRUTOK object, stored as PRUTOKDATA, receives
                // the type; other types keep theirs.
                if (sender == EncoderCheckBox)
                {
                    bool che = Convert.ToBoolean(EncoderCheckBox.IsChecked);
                    if (che)
                    {
                        if (SelectedObject.Typ == TYP.VstupM)
                            ((CITACDATA)(SelectedObject)).TypEncoderu = TYPENKODERU.BINCODED;

                        if (SelectedObject.Typ == TYP.PRUTOK)
                            ((PRUTOKDATA)(SelectedObject)).TypEncoderu = TYPENKODERU.BINCODED;
                    }
                    else
                    {
                        if (SelectedObject.Typ == TYP.VstupM)
                            ((CITACDATA)(SelectedObject)).TypEncoderu = TYPENKODERU.LOWLEVELCODED;

                        if (SelectedObject.Typ == TYP.PRUTOK)
                            ((PRUTOKDATA)(SelectedObject)).TypEncoderu = TYPENKODERU.LOWLEVELCODED;
                    }

                    // Derived values are recalculated only for the counter type, and only after
                    // its encoder type has been updated above.
                    if (SelectedObject.Typ == TYP.VstupM)
                        RecalculateDerivedValues((CITACDATA)SelectedObject);

                    // Runs for every selected type, including those whose encoder type was not
                    // changed above.
                    UpdateEncoderVisibility((VELICINADATA)(SelectedObject));
                }

                if (sender == cbSupercompress)
                {
                    ((KOMPRESDATA)SelectedObject).Bit_SupeKompres = cbSupercompress.IsChecked.Value;
                    // The view for the object is rebuilt after the flag is stored, so it reflects
                    // the new compression setting.
                    RefreshForObject(SelectedObject);
                }

                if (sender == PortOptionCheck)
                    ((DIAGNOSTIKADATA)SelectedObject).Bit_ArchivOH = PortOptionCheck.IsChecked.Value;

                // Unlike InputOptionCheck2 to 4 further down, which always write
                // ParamTree.SystemData, this box and SyncCheck write the selected object cast to
                // SYSTEMDATA.
                if (sender == InputOptionCheck1)
                    ((SYSTEMDATA)SelectedObject).Bit_ChranitMenuHeslem = InputOptionCheck1.IsChecked.Value;

                if (sender == SyncCheck)
                    ((SYSTEMDATA)SelectedObject).Bit_PlynarenskaHodinaBezLC = SyncCheck.IsChecked.Value;

                if (sender == DateOptionCheck1)
                {
                    // Both upload boxes set the same flag on different modems found in ParamTree,
                    // whatever object is selected: DateOptionCheck1 uses modem 0 and
                    // DateOptionCheck2 uses modem 1.
                    MODEMDATA mdm = (MODEMDATA)FindObject(ParamTree, TYP.MODEM, 0);
                    mdm.Bit_PosilatFaktArchiv = DateOptionCheck1.IsChecked.Value;
                }

                if (sender == DateOptionCheck2)
                {
                    MODEMDATA mdm = (MODEMDATA)FindObject(ParamTree, TYP.MODEM, 1);
                    mdm.Bit_PosilatFaktArchiv = DateOptionCheck2.IsChecked.Value;
                }

                if (sender == OptionCheckA)
                    ((ZARIZENIDATA)SelectedObject).Bit_Nemerit = OptionCheckA.IsChecked.Value;

                // Before enabling the asynchronous message bit on a device, a shortest period
                // below 30 seconds is raised to 30. For example, 10 becomes 30, while 30 or 60
                // stays as it is. The bit itself is stored in every case.
                if (sender == OptionCheckB)
                {
                    bool ch = Convert.ToBoolean(OptionCheckB.IsChecked);
                    if (ch == true && SelectedObject.Typ == TYP.ZARIZENI && ((ZARIZENIDATA)SelectedObject).NejmensiPeriodaSekund < 30)
                    {
                        // The message is built from the text for the current period, the device
                        // name and the fixed period text at index 5. The current period's text is
                        // found by looking up its seconds in Constants.PeriodaCas, so that value
                        // must be present in the table, because IndexOf returns -1 otherwise.
                        hostWindow.ShowMessage(string.Format(
                            Telves.Comms.Core.ResourceString.GetString(CommonCore.Properties.Resources.sZmenaPeriodyArchivu),
                            Telves.Comms.Core.ResourceString.GetString(
                                Constants.TxtPolePeriodaArchivu[System.Array.IndexOf(Constants.PeriodaCas,
                                    ((ZARIZENIDATA)SelectedObject).NejmensiPeriodaSekund)]), ((ZARIZENIDATA)SelectedObject).Nazev,
                            Telves.Comms.Core.ResourceString.GetString(
                                Constants.TxtPolePeriodaArchivu[5])));
                        ((ZARIZENIDATA)SelectedObject).NejmensiPeriodaSekund = 30;
                        // Called after the device field is set to 30, so PeriodMeasureChange gets
                        // the same value the device now holds.
                        PARAM.PeriodMeasureChange(SelectedObject, 30);
                    }
                    ((ZARIZENIDATA)SelectedObject).Bit_Asynchr_MSG = OptionCheckB.IsChecked.Value;
                }

                if (sender == OptionCheckC)
                    ((ZARIZENIDATA)SelectedObject).Bit_KorekceVm = OptionCheckC.IsChecked.Value;

                // This branch stores no flag itself. For a device, UpdateCounterOptions does the
                // work and the user is then shown a notice.
                if (sender == CountedCheck)
                {
                    if (SelectedObject is ZARIZENIDATA)
                    {
                        UpdateCounterOptions();
                        hostWindow.ShowMessage(CommonCore.Properties.Resources.sPozorZapisPar);
                    }
                }

                if (sender == barometricRefCheck)
                {
                    // ok is reused here only as the converted check state; an indeterminate box
                    // gives false.
                    ok = Convert.ToBoolean(barometricRefCheck.IsChecked);
                    if (ok)
                        ((KOEFPREPDATA)(SelectedObject)).ModPouzitiBarRef = true;
                    else
                        ((KOEFPREPDATA)(SelectedObject)).ModPouzitiBarRef = false;
                }

                // The stored bit is the inverse of the box: a checked box clears Bit_Nepocitat.
                if (sender == CalculatedCheck)
                    ((ROVNICEDATA)SelectedObject).Bit_Nepocitat = !CalculatedCheck.IsChecked.Value;

                if (sender == ModelOptionCheck)
                    ((FTPKLIENTDATA)SelectedObject).Bit_CasVeJmene = ModelOptionCheck.IsChecked.Value;

                // FlagCheck1 to 3 write the same named bit on whichever of the FTP, HTTP or
                // DAESUNG client types is selected; any other type is left unchanged.
                if (sender == FlagCheck1)
                {
                    if (SelectedObject is FTPKLIENTDATA)
                        ((FTPKLIENTDATA)SelectedObject).Bit_OkamziteHodnoty = FlagCheck1.IsChecked.Value;
                    if (SelectedObject is HTTPKLIENTDATA)
                        ((HTTPKLIENTDATA)SelectedObject).Bit_OkamziteHodnoty = FlagCheck1.IsChecked.Value;
                    if (SelectedObject is DAESUNGKLIENTDATA)
                        ((DAESUNGKLIENTDATA)SelectedObject).Bit_OkamziteHodnoty = FlagCheck1.IsChecked.Value;
                }

                if (sender == FlagCheck2)
                {
                    if (SelectedObject is FTPKLIENTDATA)
                        ((FTPKLIENTDATA)SelectedObject).Bit_DatovyArchiv = FlagCheck2.IsChecked.Value;
                    if (SelectedObject is HTTPKLIENTDATA)
                        ((HTTPKLIENTDATA)SelectedObject).Bit_DatovyArchiv = FlagCheck2.IsChecked.Value;
                    if (SelectedObject is DAESUNGKLIENTDATA)
                        ((DAESUNGKLIENTDATA)SelectedObject).Bit_DatovyArchiv = FlagCheck2.IsChecked.Value;
                }

                if (sender == FlagCheck3)
                {
                    if (SelectedObject is FTPKLIENTDATA)
                        ((FTPKLIENTDATA)SelectedObject).Bit_DenniArchiv = FlagCheck3.IsChecked.Value;
                    if (SelectedObject is HTTPKLIENTDATA)
                        ((HTTPKLIENTDATA)SelectedObject).Bit_DenniArchiv = FlagCheck3.IsChecked.Value;
                    if (SelectedObject is DAESUNGKLIENTDATA)
                        ((DAESUNGKLIENTDATA)SelectedObject).Bit_DenniArchiv = FlagCheck3.IsChecked.Value;
                }

                // FlagCheck4 to 6 cast straight to the FTP client type, so they apply only while
                // an FTP client is selected.
                if (sender == FlagCheck4)
                    ((FTPKLIENTDATA)SelectedObject).Bit_MesicniArchiv = FlagCheck4.IsChecked.Value;

                if (sender == FlagCheck5)
                    ((FTPKLIENTDATA)SelectedObject).Bit_FakturacniArchiv = FlagCheck5.IsChecked.Value;

                if (sender == FlagCheck6)
                    ((FTPKLIENTDATA)SelectedObject).Bit_BinarniArchiv = FlagCheck6.IsChecked.Value;

                // FlagCheck7 to 9 apply to the HTTP and DAESUNG client types only; an FTP client
                // is left unchanged.
                if (sender == FlagCheck7)
                {
                    if (SelectedObject is HTTPKLIENTDATA)
                        ((HTTPKLIENTDATA)SelectedObject).Bit_LogOperaci = FlagCheck7.IsChecked.Value;
                    if (SelectedObject is DAESUNGKLIENTDATA)
                        ((DAESUNGKLIENTDATA)SelectedObject).Bit_LogOperaci = FlagCheck7.IsChecked.Value;
                }

                if (sender == FlagCheck8)
                {
                    if (SelectedObject is HTTPKLIENTDATA)
                        ((HTTPKLIENTDATA)SelectedObject).Bit_CasSynchronizace = FlagCheck8.IsChecked.Value;
                    if (SelectedObject is DAESUNGKLIENTDATA)
                        ((DAESUNGKLIENTDATA)SelectedObject).Bit_CasSynchronizace = FlagCheck8.IsChecked.Value;
                }

                if (sender == FlagCheck9)
                {
                    if (SelectedObject is HTTPKLIENTDATA)
                        ((HTTPKLIENTDATA)SelectedObject).Bit_Prikazy = FlagCheck9.IsChecked.Value;
                    if (SelectedObject is DAESUNGKLIENTDATA)
                        ((DAESUNGKLIENTDATA)SelectedObject).Bit_Prikazy = FlagCheck9.IsChecked.Value;
                }

                if (sender == RangeCheck)
                    ((DAESUNGKLIENTDATA)SelectedObject).Bit_ProtokolCityGAS = RangeCheck.IsChecked.Value;

                // InputOptionCheck2 to 4 write global flags in ParamTree.SystemData whatever
                // object is selected.
                if (sender == InputOptionCheck2)
                    ParamTree.SystemData.Bit1_NoveSchemaVs = InputOptionCheck2.IsChecked.Value;

                if (sender == InputOptionCheck3)
                    ParamTree.SystemData.Bit1_RozsireneHlavniZobrazeni = InputOptionCheck3.IsChecked.Value;

                if (sender == InputOptionCheck4)
                    ParamTree.SystemData.Bit1_OvladaniJednimTlacitkem = InputOptionCheck4.IsChecked.Value;

                // The container for the user-defined display order is shown only while the header
                // flag for that order is set; both are switched together.
                if (sender == OptionCheck2)
                {
                    bool ch = Convert.ToBoolean(OptionCheck2.IsChecked);
                    if (ch)
                    {
                        displayOrderContainer.Visibility = Visibility.Visible;
                        ParamTree.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = true;
                    }
                    else
                    {
                        displayOrderContainer.Visibility = Visibility.Collapsed;
                        ParamTree.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = false;
                    }
                }

                // The status flag is stored before UpdateDiagnosticStatus runs, so the update
                // reads the new value.
                if (sender == ArchiveCheck)
                {
                    ((SETPOINTDATA)SelectedObject).Bit_ArchivStatus = ArchiveCheck.IsChecked.Value;
                    UpdateDiagnosticStatus((SETPOINTDATA)SelectedObject);
                }

                if (sender == averageNoZeroCheck)
                {
                    bool ch = Convert.ToBoolean(averageNoZeroCheck.IsChecked);
                    if (ch)
                        ((ANALOGDATA)(SelectedObject)).Bit_PrumerBezNul = true;
                    else
                        ((ANALOGDATA)(SelectedObject)).Bit_PrumerBezNul = false;
                }

                if (sender == averageExtraCheck)
                {
                    // Inverted mapping: a checked box clears Bit_Nepretacet, and an unchecked or
                    // indeterminate box sets it.
                    bool ch = Convert.ToBoolean(averageExtraCheck.IsChecked);
                    if (ch)
                        ((CITACDATA)(SelectedObject)).Bit_Nepretacet = false;
                    else
                        ((CITACDATA)(SelectedObject)).Bit_Nepretacet = true;
                }

                if (sender == absPressureCheck)
                {
                    bool ch = Convert.ToBoolean(absPressureCheck.IsChecked);
                    if (ch)
                        ((ANALOGDATA)(SelectedObject)).Bit_TlakABS = true;
                    else
                        ((ANALOGDATA)(SelectedObject)).Bit_TlakABS = false;
                }

                if (sender == OptionCheck1)
                {
                    // Applies to every item listed in DataSourceList, not only the selected object. The
                    // bit is chosen by State.DataSourceType, and the view is refreshed once
                    // afterwards.
                    foreach (DisplayItem item in DataSourceList.Items)
                    {
                        OBJEKTDATA pss = (OBJEKTDATA)item.Tag;
                        CommonParam.nastavBit(pss, State.DataSourceType, OptionCheck1.IsChecked.Value);
                    }
                    RefreshView();
                }

                // Convert.ToByte turns the checked state into 1 or 0 for the byte field.
                if (sender == cbAssociationEnable)
                    ((DLMSSERVERDATA)(SelectedObject)).IM_assocEnabled = Convert.ToByte(cbAssociationEnable.IsChecked.Value);

                // MappingOptionCheck1 to 5 and MappingExtraCheck each write one flag of the push
                // setup entry at selectedChannel, which must be a valid index into pushSetupData.
                // An indeterminate box stores false.
                if (sender == MappingOptionCheck1) ((DLMSSERVERDATA)(SelectedObject)).pushSetupData[selectedChannel].Bit_CF51 = Convert.ToBoolean(MappingOptionCheck1.IsChecked);
                if (sender == MappingOptionCheck2) ((DLMSSERVERDATA)(SelectedObject)).pushSetupData[selectedChannel].Bit_CF61 = Convert.ToBoolean(MappingOptionCheck2.IsChecked);
                if (sender == MappingOptionCheck3) ((DLMSSERVERDATA)(SelectedObject)).pushSetupData[selectedChannel].Bit_CF62 = Convert.ToBoolean(MappingOptionCheck3.IsChecked);
                if (sender == MappingOptionCheck4) ((DLMSSERVERDATA)(SelectedObject)).pushSetupData[selectedChannel].Bit_CF63 = Convert.ToBoolean(MappingOptionCheck4.IsChecked);
                if (sender == MappingOptionCheck5) ((DLMSSERVERDATA)(SelectedObject)).pushSetupData[selectedChannel].Bit_CF64 = Convert.ToBoolean(MappingOptionCheck5.IsChecked);
                if (sender == MappingExtraCheck) ((DLMSSERVERDATA)(SelectedObject)).pushSetupData[selectedChannel].Bit_CF65 = Convert.ToBoolean(MappingExtraCheck.IsChecked);

                // Checking clears the stored scheduled time to 0 and disables the date and time
                // panel. Unchecking only enables the panel again and leaves the stored time as it
                // was.
                if (sender == MappingExtraCheck3)
                {
                    f = MappingExtraCheck3.IsChecked;
                    if (f.Value)
                    {
                        dateTimePanel.IsEnabled = false;
                        ((DLMSSERVERDATA) (SelectedObject)).IM_assocLockSetup.scheduled_timeRaw = 0;
                    }
                    else
                        dateTimePanel.IsEnabled = true;
                }

                // Runs after every focused click, once all the data changes above are made,
                // whether or not a branch matched the sender.
                ReloadChecks();

            }
        }
    }
}
