/*
 * Turns a user's tick or untick of any option checkbox in the parameter window into a change of
 * the loaded device parameters, then refreshes the panels that depend on that option. One handler
 * serves every checkbox and works out which option changed by comparing the sender with each named
 * checkbox. Most options write into the object being edited (currentObject), whose type the
 * handler relies on through direct casts. Channel-related options write into ParamTree.SystemData
 * or a modem found in ParamTree, picked by selection.Index3. Encryption and logging ask the
 * host for a yes/no before they are switched on. Every handled change marks the window dirty and
 * ends with RefreshView3.
 */
#pragma warning disable 1591

namespace App {
    
    
    /// <summary>
    /// ParameterWindow
    /// </summary>
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        
        #line 603 "..\..\..\_3_schemata\PopupWin.xaml"

        /// <summary>
        /// Shared Checked/Unchecked handler. The sender comparisons are independent if blocks, not
        /// an else-if chain, so a sender is tested against every checkbox in turn and may match
        /// more than one block (CallCheck, OutputCheck and MetrologicalCheck each have a
        /// write block and a view block). currentObject is cast to the type each option belongs to,
        /// so a checkbox must only be visible while an object of that type is selected.
        /// </summary>
        private void OnOptionChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            #region ZAKLADNI
            // Both flags start false, but each is set to true as soon as its own checkbox is the
            // sender. Unticking encryption or logging therefore never asks for confirmation; only
            // ticking does.
            bool encryptConfirmed = false;
            bool logConfirmed = false;
            // Only a focused checkbox counts as a user action. When the view sets IsChecked while
            // loading values into an unfocused box, the whole body is skipped, so loading a view
            // does not write back into the parameters or set the dirty flag.
            if (((System.Windows.Controls.CheckBox)sender).IsFocused)
            {
                // Set for every user change, even when a confirmation is later refused and the box
                // is reset, so the window treats its parameters as changed from here on.
                isDirty = true;
                #region MODEM
                // Modem options apply only while the selected object is a modem, and they cast
                // currentObject to MODEMDATA. A null currentObject skips this block only; the
                // later blocks cast currentObject without a null test.
                if (currentObject != null && currentObject.Typ == Telves.Comms.Core.Enums.TYP.MODEM)
                {
                    if (sender == SendAlarmCheckBox)
                        ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) currentObject).Bit_PoslatAlarm = SendAlarmCheckBox.IsChecked.Value;
                    // SMS on or off is passed to SetSmsEnabled rather than stored here. The modem
                    // view is rebuilt straight away so that the SMS-related fields follow the new
                    // state before the common rebuild below.
                    if (sender == SendSmsCheckBox)
                    {
                        if (SendSmsCheckBox.IsChecked.GetValueOrDefault())
                            SetSmsEnabled(true);
                        else
                            SetSmsEnabled(false);
                        InitializeModemView();
                    }
                    if (sender == InternalModemCheckBox)
                        ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) currentObject).Bit_InterniModem = InternalModemCheckBox.IsChecked.Value;
                    if (sender == RepeatAlarmCheckBox)
                    {
                        if (System.Convert.ToBoolean(RepeatAlarmCheckBox.IsChecked))
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) currentObject).TimeoutOpakovaniAlarmu = 1;
                            AlarmRepeatTimeoutBox.Text = StringTable.Get(-434637950);
                        }
                        else
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) currentObject).TimeoutOpakovaniAlarmu = 0;
                            AlarmRepeatTimeoutBox.Text = StringTable.Get(-434698795);
                        }
                    }
                    if (sender == NbIotCheckBox)
                        ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) currentObject).Bit_Option_NB_IoT = NbIotCheckBox.IsChecked.Value;
                    // Runs after any modem checkbox change, including ones not matched above, so
                    // the modem panel always reflects the values just written.
                    InitializeModemView();
                }
                #endregion
                #region datové veličiny
                // Encryption is stored per communication channel, chosen by
                // selection.Index3. Channel 1 uses the IR bit, channels 2 to 4 use the Bit_0
                // to Bit_2 fields of SystemData, and channels 5 and 6 use the first and second
                // modem in the tree. Any other index writes nothing.
                if (sender == EncryptCheck)
                {
                    encryptConfirmed = true;
                    // Only switching encryption on needs a Yes from the host. If the answer is not
                    // Ano, the box is unticked again and nothing is written, so the stored flag
                    // keeps its previous value.
                    if (EncryptCheck.IsChecked.GetValueOrDefault())
                    {
                        if (host.AskUser(CommonCore.Properties.Resources.sOpravduKryptovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Ano)
                            encryptConfirmed = true;
                        else
                        {
                            encryptConfirmed = false;
                            EncryptCheck.IsChecked = false;
                        }
                    }
                    // At this point the checkbox shows the value to store. Example: the user ticks
                    // on channel 3 and answers Yes, so Bit_1_Kryptovat becomes true. If the user
                    // answers No, encryptConfirmed is false and this block is skipped.
                    if (encryptConfirmed)
                    {
                        if (selection.Index3 == 1)
                            ParamTree.SystemData.BitIR_Kryptovat = EncryptCheck.IsChecked.Value;
                        if (selection.Index3 == 2)
                            ParamTree.SystemData.Bit_0_Kryptovat = EncryptCheck.IsChecked.Value;
                        if (selection.Index3 == 3)
                            ParamTree.SystemData.Bit_1_Kryptovat = EncryptCheck.IsChecked.Value;
                        if (selection.Index3 == 4)
                            ParamTree.SystemData.Bit_2_Kryptovat = EncryptCheck.IsChecked.Value;
                        // Modems are looked up by type and ordinal in ParamTree on every change
                        // rather than cached, so channel 5 maps to modem 0 and channel 6 to modem
                        // 1. The result is used without a null test, so the modem must exist for
                        // these channels.
                        if (selection.Index3 == 5)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem =
                               (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree, Telves.Comms.Core.Enums.TYP.MODEM, 0);
                            modem.Bit_Kryptovat = EncryptCheck.IsChecked.Value;
                        }
                        if (selection.Index3 == 6)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem =
                               (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree, Telves.Comms.Core.Enums.TYP.MODEM, 1);
                            modem.Bit_Kryptovat = EncryptCheck.IsChecked.Value;
                        }
                    }
                }
                // Same confirm-then-write pattern as encryption, but logging is stored only for
                // channels 1 to 4. On channels 5 and 6 the confirmation can still be asked, yet no
                // field is written.
                if (sender == LogCheck)
                {
                    logConfirmed = true;
                    if (LogCheck.IsChecked.GetValueOrDefault())
                    {
                        if (host.AskUser(CommonCore.Properties.Resources.sOpravduLogovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Ano)
                            logConfirmed = true;
                        else
                        {
                            logConfirmed = false;
                            LogCheck.IsChecked = false;
                        }
                    }
                    if (logConfirmed)
                    {
                        if (selection.Index3 == 1)
                            ParamTree.SystemData.BitIR_Logovat = LogCheck.IsChecked.Value;
                        if (selection.Index3 == 2)
                            ParamTree.SystemData.Bit_0_Logovat = LogCheck.IsChecked.Value;
                        if (selection.Index3 == 3)
                            ParamTree.SystemData.Bit_1_Logovat = LogCheck.IsChecked.Value;
                        if (selection.Index3 == 4)
                            ParamTree.SystemData.Bit_2_Logovat = LogCheck.IsChecked.Value;
                    }

                }

                // Stores the address-recognition flag per channel, using the same 1 to 4 mapping
                // as logging. It needs no confirmation.
                if (sender == IgnoreAddressCheck)
                {
                    if (selection.Index3 == 1)
                        ParamTree.SystemData.BitIR_Nerozoznavat_Adresu = IgnoreAddressCheck.IsChecked.Value;
                    if (selection.Index3 == 2)
                        ParamTree.SystemData.Bit_0_Nerozoznavat_Adresu = IgnoreAddressCheck.IsChecked.Value;
                    if (selection.Index3 == 3)
                        ParamTree.SystemData.Bit_1_Nerozoznavat_Adresu = IgnoreAddressCheck.IsChecked.Value;
                    if (selection.Index3 == 4)
                        ParamTree.SystemData.Bit_2_Nerozoznavat_Adresu = IgnoreAddressCheck.IsChecked.Value;
                }

                // Switches a setpoint between two criteria. Ticked sets Kriterium 1, shows the
                // confirm panel and refills both combos with binding candidates built for kind 1.
                // Unticked sets Kriterium 0 and refills only the primary combo, leaving the
                // secondary combo as it was behind the hidden confirm panel.
                if (sender == LinkedCheckBox)
                {
                    if (LinkedCheckBox.IsChecked.GetValueOrDefault())
                    {
                        ConfirmPanel.Visibility = System.Windows.Visibility.Visible;
                        ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)currentObject).Kriterium = 1;
                        host.FillComboBox(
                                        PrimaryCombo,
                                        CommonCore.CommonParam.Dict_Vazby(CreateBindingList(1, currentObject)));
                        host.FillComboBox(
                                    SecondaryCombo,
                                    CommonCore.CommonParam.Dict_Vazby(CreateBindingList(1, currentObject)));
                        // Called after the refill because the selection is matched against the new
                        // item list. Calling it before the refill would select among the old
                        // items.
                        SelectAddressTypeForCombo(PrimaryCombo);
                        SelectAddressTypeForCombo(SecondaryCombo);
                        ManualPanel.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        // The manual panel and the confirm panel are shown in turn, so exactly one
                        // of them is visible after either branch.
                        ConfirmPanel.Visibility = System.Windows.Visibility.Collapsed;
                        ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)currentObject).Kriterium = 0;
                        host.FillComboBox(
                                PrimaryCombo,
                                CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, currentObject)));
                        SelectAddressTypeForCombo(PrimaryCombo);
                        ManualPanel.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                // The switching time is rescaled together with the pulse mode so that the stored
                // number keeps the same meaning under the new label. Example: a value of 3 becomes
                // 6 when the short pulse is ticked and goes back to 3 when it is unticked.
                if (sender == chk_KratkyPuls)
                {
                    if (chk_KratkyPuls.IsChecked.GetValueOrDefault())
                    {
                        lb_CasSepnuti.Content = CommonCore.Properties.Resources.sAktivniCas2;
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)currentObject).Bit_KratkyPuls = true;
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)currentObject).CasSepnuti *= 2;
                    }
                    else
                    {
                        lb_CasSepnuti.Content = CommonCore.Properties.Resources.sAktivniCas;
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)currentObject).Bit_KratkyPuls = false;
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)currentObject).CasSepnuti /= 2;
                    }
                }
                // With no release, the release time is forced to 0 and its field is hidden and
                // cleared. Unticking restores a release time of 1 and shows the field with the
                // matching table text, so the model and the text box start out in agreement.
                if (sender == chk_BezRozepnuti)
                {
                    if (chk_BezRozepnuti.IsChecked.GetValueOrDefault())
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)currentObject).CasRozepnuti = 0;
                        spnl_CasRozepnuti.Visibility = System.Windows.Visibility.Collapsed;
                        tb_CasRozepnuti.Text = string.Empty;
                    }
                    else
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)currentObject).CasRozepnuti = 1;
                        spnl_CasRozepnuti.Visibility = System.Windows.Visibility.Visible;
                        tb_CasRozepnuti.Text = StringTable.Get(-434637950);
                    }
                }

                // The Wiegand direction bit lives on every quantity, but only counters have
                // counter-specific panels and units to rebuild. Field visibility is updated last,
                // for every quantity, after the bit has been written.
                if (sender == WiegandDirectionCheck)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)currentObject).Bit_SmerWiegand = WiegandDirectionCheck.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.CITACDATA)
                    {
                        RecalculateDerived((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)currentObject);
                        UpdateCounterUnits((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)currentObject);
                    }
                    UpdateFieldVisibility(((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)currentObject));
                }
                // The checkbox picks the encoder type: NXP when ticked, EM when unticked. It does
                // so only for the two listed counter types, which are stored in different classes:
                // CITACDATA for the LC counter and PRUTOKDATA for the Elster counter. Other types
                // keep their encoder but still get their field visibility refreshed.
                if (sender == DirectionCheckBox)
                {
                    if (System.Convert.ToBoolean(DirectionCheckBox.IsChecked))
                    {
                        if (currentObject.Typ == Telves.Comms.Core.Enums.TYP.CITAC_PLYN_LC)
                            ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)currentObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.NXP;
                        if (currentObject.Typ == Telves.Comms.Core.Enums.TYP.CITAC_ELSTER)
                            ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)currentObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.NXP;
                    }
                    else
                    {
                        if (currentObject.Typ == Telves.Comms.Core.Enums.TYP.CITAC_PLYN_LC)
                            ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)currentObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.EM;
                        if (currentObject.Typ == Telves.Comms.Core.Enums.TYP.CITAC_ELSTER)
                            ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)currentObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.EM;
                    }

                    // Only the LC counter has a counter view to rebuild here. The Elster counter
                    // goes straight to the visibility update.
                    if (currentObject.Typ == Telves.Comms.Core.Enums.TYP.CITAC_PLYN_LC)
                        RecalculateDerived((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)currentObject);
                    UpdateFieldVisibility(((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)currentObject));
                }

                // Changing this compression bit changes the working mode, so OnModeChanged runs
                // after the bit has been stored and reads the new value.
                if (sender == CompressCheckBox)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA)currentObject).Bit_SupeKompres = CompressCheckBox.IsChecked.Value;
                    OnModeChanged(currentObject);
                }

                if (sender == chxHustotaVypocetAbs)
                    ((Telves.Comms.Core.DataFabric.PARAM.HUSTOTADATA)currentObject).AbsolutniHustota = chxHustotaVypocetAbs.IsChecked.Value;

                if (sender == ArchiveOhCheck)
                    ((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)currentObject).Bit_ArchivOH = ArchiveOhCheck.IsChecked.Value;

                if (sender == ArchiveDiagCheck)
                    ((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)currentObject).Bit_ArchivObeDiagnostiky = ArchiveDiagCheck.IsChecked.Value;

                // These two options cast currentObject to SYSTEMDATA, unlike the later display
                // options that go through ParamTree.SystemData, so they apply only while the
                // system object itself is selected.
                if (sender == chboxChranitMenuHeslem)
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)currentObject).Bit_ChranitMenuHeslem = chboxChranitMenuHeslem.IsChecked.Value;

                if (sender == chboxPlynarenskaHodZobrBezLC)
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)currentObject).Bit_PlynarenskaHodinaBezLC = chboxPlynarenskaHodZobrBezLC.IsChecked.Value;
                
                // Billing archive sending is a per-modem bit. The first checkbox always targets
                // modem 0 and the second modem 1, whatever object is currently selected.
                if (sender == chkPosilatArchivFa)
                {
                    Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem =
                       (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree, Telves.Comms.Core.Enums.TYP.MODEM, 0);
                    modem.Bit_PosilatFaktArchiv = chkPosilatArchivFa.IsChecked.Value;
                }
                if (sender == chkPosilatArchivFaR)
                {
                    Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem =
                       (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree, Telves.Comms.Core.Enums.TYP.MODEM, 1);
                    modem.Bit_PosilatFaktArchiv = chkPosilatArchivFaR.IsChecked.Value;
                }
               
                if (sender == NoMeasureCheck)
                    ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject).Bit_Nemerit = NoMeasureCheck.IsChecked.Value;

                // Turning on asynchronous messages is allowed only with a shortest archive period
                // of at least 30 seconds. Example: a device with a period of 10 seconds gets a
                // message and has its period raised to 30 before the bit is set. Unticking, or a
                // period already of 30 or more, writes the bit only.
                if (sender == AsyncMessageCheck)
                {
                    if (System.Convert.ToBoolean(AsyncMessageCheck.IsChecked) &&
                        currentObject.Typ == Telves.Comms.Core.Enums.TYP.ZARIZENI &&
                        ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject).NejmensiPeriodaSekund < 30)
                    {
                        // The message text comes from a resource template filled with the current
                        // period's label, found by looking up the period's position in PeriodaCas
                        // and reading the same position in TxtPolePeriodaArchivu, then the device
                        // name, then a fixed entry of the same label table.
                        host.ShowMessage(string.Format(
                            Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434645282)),
                            Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPolePeriodaArchivu[System.Array.IndexOf(Telves.Comms.Core.Constants.PeriodaCas, ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject).NejmensiPeriodaSekund)]),
                            ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject).Nazev,
                            Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPolePeriodaArchivu[5])));
                        ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject).NejmensiPeriodaSekund = 30;
                        // Setting the field alone is not enough: PeriodMeasureChange is called
                        // with the new 30 seconds so that values depending on the measuring period
                        // follow the change.
                        Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(currentObject, 30);
                    }
                    ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject).Bit_Asynchr_MSG = AsyncMessageCheck.IsChecked.Value;
                }
                if (sender == VmCorrectionCheck)
                    ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject).Bit_KorekceVm = VmCorrectionCheck.IsChecked.Value;

                // This option writes nothing itself. For devices it recomputes the counted
                // quantities and warns the user through the host with a resource message.
                if (sender == CountedCheck)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)
                    {
                        OnWiegandSmeruChanged();
                        host.ShowMessage(CommonCore.Properties.Resources.sPozorZapisPar);
                    }
                }

                // Ticked means the barometric reference is used; the flag is a direct copy of the
                // checkbox.
                if (sender == BarometricRefCheck)
                {
                    if (System.Convert.ToBoolean(BarometricRefCheck.IsChecked))
                        ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)currentObject).ModPouzitiBarRef = true;
                    else
                        ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)currentObject).ModPouzitiBarRef = false;
                }

                // The checkbox shows "compute", while the stored bit means "do not compute", so
                // the value is inverted: ticked stores false.
                if (sender == ComputeCheckBox)
                    ((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)currentObject).Bit_Nepocitat = !ComputeCheckBox.IsChecked.Value;

                if (sender == timeInNameCheckBox)
                    ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)currentObject).Bit_CasVeJmene = timeInNameCheckBox.IsChecked.Value;

                // The data client options below are shared by the FTP, HTTP and DAESUNG client
                // types. Each type is tested separately, so a selected object of any other type is
                // left unchanged.
                if (sender == instantValuesCheckBox)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)currentObject).Bit_OkamziteHodnoty = instantValuesCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)currentObject).Bit_OkamziteHodnoty = instantValuesCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)currentObject).Bit_OkamziteHodnoty = instantValuesCheckBox.IsChecked.Value;
                }
                if (sender == dataArchiveCheckBox)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)currentObject).Bit_DatovyArchiv = dataArchiveCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)currentObject).Bit_DatovyArchiv = dataArchiveCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)currentObject).Bit_DatovyArchiv = dataArchiveCheckBox.IsChecked.Value;
                }

                if (sender == dailyArchiveCheckBox)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)currentObject).Bit_DenniArchiv = dailyArchiveCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)currentObject).Bit_DenniArchiv = dailyArchiveCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)currentObject).Bit_DenniArchiv = dailyArchiveCheckBox.IsChecked.Value;
                }

                // The monthly, billing and binary archive options exist only for the FTP client.
                // They cast without a type test, so they rely on being visible only for FTP
                // clients.
                if (sender == monthlyArchiveCheckBox)
                    ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)currentObject).Bit_MesicniArchiv = monthlyArchiveCheckBox.IsChecked.Value;

                if (sender == billingArchiveCheckBox)
                    ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)currentObject).Bit_FakturacniArchiv = billingArchiveCheckBox.IsChecked.Value;

                if (sender == binaryArchiveCheckBox)
                    ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)currentObject).Bit_BinarniArchiv = binaryArchiveCheckBox.IsChecked.Value;

                // Operation log, time synchronisation and commands exist only for the HTTP and
                // DAESUNG clients, and each is written through a type test in the same way as the
                // shared options.
                if (sender == operationLogCheckBox)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)currentObject).Bit_LogOperaci = operationLogCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)currentObject).Bit_LogOperaci = operationLogCheckBox.IsChecked.Value;
                }
                if (sender == syncTimeCheckBox)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)currentObject).Bit_CasSynchronizace = syncTimeCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)currentObject).Bit_CasSynchronizace = syncTimeCheckBox.IsChecked.Value;
                }
                if (sender == commandsCheckBox)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)currentObject).Bit_Prikazy = commandsCheckBox.IsChecked.Value;
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                        ((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)currentObject).Bit_Prikazy = commandsCheckBox.IsChecked.Value;
                }

                if (sender == cityGasProtocolCheckBox)
                    ((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)currentObject).Bit_ProtokolCityGAS = cityGasProtocolCheckBox.IsChecked.Value;

                // These display options belong to the whole device and always go to
                // ParamTree.SystemData, whichever object is selected.
                if (sender == newSchemaCheckBox)
                    ParamTree.SystemData.Bit1_NoveSchemaVs = newSchemaCheckBox.IsChecked.Value;
                if (sender == ccBoxRozsireneZobrazeni)
                    ParamTree.SystemData.Bit1_RozsireneHlavniZobrazeni = ccBoxRozsireneZobrazeni.IsChecked.Value;
                if (sender == ccBoxUSUprava)
                    ParamTree.SystemData.Bit1_OvladaniJednimTlacitkem = ccBoxUSUprava.IsChecked.Value;
                // The info grid is shown exactly when user-defined quantity display order is on,
                // and the header flag in StrktParametru follows the checkbox.
                if (sender == InfoCheckBox)
                {
                    if (System.Convert.ToBoolean(InfoCheckBox.IsChecked))
                    {
                        InfoGrid.Visibility = System.Windows.Visibility.Visible;
                        ParamTree.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = true;
                    }
                    else
                    {
                        InfoGrid.Visibility = System.Windows.Visibility.Collapsed;
                        ParamTree.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = false;
                    }
                }
                // The object is cast to SETPOINTDATA and then viewed as VELICINADATA to reach the
                // archive status bit, so only setpoints are expected here. The setpoint view is
                // rebuilt after the write so that it shows the new status.
                if (sender == ArchivedCheckBox)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)currentObject).Bit_ArchivStatus = ArchivedCheckBox.IsChecked.Value;
                    UpdateSetpointDiagnostics((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)currentObject);
                }
                if (sender == chk_DigPrumerovaniSirkaPrumerBezNuly)
                {
                    if (System.Convert.ToBoolean(chk_DigPrumerovaniSirkaPrumerBezNuly.IsChecked))
                        ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)currentObject).Bit_PrumerBezNul = true;
                    else
                        ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)currentObject).Bit_PrumerBezNul = false;
                }
                // Inverted like the compute option: ticking rollover clears Bit_Nepretacet, which
                // is the "do not roll over" bit, and unticking sets it.
                if (sender == Dulezite)
                {
                    if (System.Convert.ToBoolean(Dulezite.IsChecked))
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)currentObject).Bit_Nepretacet = false;
                    else
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)currentObject).Bit_Nepretacet = true;
                }
                if (sender == AbsolutePressureCheck)
                {
                    if (System.Convert.ToBoolean(AbsolutePressureCheck.IsChecked))
                        ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)currentObject).Bit_TlakABS = true;
                    else
                        ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)currentObject).Bit_TlakABS = false;
                }
                #endregion
                #region vstupy/výstupy
                // Applies the same data-structure bit, selected by selection.DataSetType, to
                // every object listed in DsItemList. Each item must be a DisplayItem whose Tag is an
                // OBJEKTDATA, or the cast fails.
                if (sender == allItemsCheckBox)
                {
                    foreach (DisplayItem item in DsItemList.Items)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objekt =
                            (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag;
                        CommonCore.CommonParam.nastavBit(
                            objekt,
                            selection.DataSetType, allItemsCheckBox.IsChecked.Value);
                    }
                    // One refresh after the whole loop, so the list is redrawn once with every
                    // item already updated.
                    RefreshView();
                }
                // Port routing is stored as a byte, 1 for ticked and 0 otherwise, on modem 0 for
                // channel 5 or modem 1 for channel 6. Other channels write nothing.
                if (sender == RouteToPortCheck)
                {
                    if (selection.Index3 == 5)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem =
                            (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree, Telves.Comms.Core.Enums.TYP.MODEM, 0);
                        modem.SmerovatNaPort = System.Convert.ToByte(RouteToPortCheck.IsChecked);
                    }
                    if (selection.Index3 == 6)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem =
                            (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree, Telves.Comms.Core.Enums.TYP.MODEM, 1);
                        modem.SmerovatNaPort = System.Convert.ToByte(RouteToPortCheck.IsChecked);
                    }
                }
                #endregion
                // Convert.ToBoolean on the nullable IsChecked gives false for an unset state, so
                // these DLMS flags never receive a null.
                if (sender == nonDlmsDeviationCheck)
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)currentObject).nonDLMS_deviation = System.Convert.ToBoolean(nonDlmsDeviationCheck.IsChecked);

                // The CF bits belong to one push setup entry, chosen by selectedIndex, so the
                // entry must be selected before its bits are edited.
                if (sender == cf51Check)
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)currentObject).pushSetupData[selectedIndex].Bit_CF51 = System.Convert.ToBoolean(cf51Check.IsChecked);

                if (sender == cf61Check)
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)currentObject).pushSetupData[selectedIndex].Bit_CF61 = System.Convert.ToBoolean(cf61Check.IsChecked);

                if (sender == cf62Check)
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)currentObject).pushSetupData[selectedIndex].Bit_CF62 = System.Convert.ToBoolean(cf62Check.IsChecked);

                if (sender == cf63Check)
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)currentObject).pushSetupData[selectedIndex].Bit_CF63 = System.Convert.ToBoolean(cf63Check.IsChecked);

                if (sender == cf64Check)
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)currentObject).pushSetupData[selectedIndex].Bit_CF64 = System.Convert.ToBoolean(cf64Check.IsChecked);

                if (sender == cf65Check)
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)currentObject).pushSetupData[selectedIndex].Bit_CF65 = System.Convert.ToBoolean(cf65Check.IsChecked);

                #region DLMS
                // Each data-structure checkbox passes a fixed TYP_DS value to nastavBit on the
                // selected object. The blocks are not in numeric order, but each matches only its
                // own checkbox, so the order has no effect.
                if (sender == DataArchiveCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)1, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == DayArchiveCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)2, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == MonthArchiveCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)3, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == BinaryArchiveCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)5, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == ExtremeArchiveCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)6, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == BillingArchiveCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)4, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == DisplayCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)7, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == MetrologicalCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)11, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == CallCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)9, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);


                if (sender == AlarmCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)8, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                if (sender == OutputCheck)
                    CommonCore.CommonParam.nastavBit(currentObject, (CommonCore.CommonParam.TYP_DS)10, ((System.Windows.Controls.CheckBox)sender).IsChecked.Value);

                // Runs after the bit 9 write above, so the window view is rebuilt from the updated
                // bit, and only for window objects.
                if (sender == CallCheck)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.OKNODATA)
                        LoadBinaryWindow((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)currentObject);
                }
                // Same pattern for bit 10: the output state display is refreshed from the quantity
                // after the bit has been stored.
                if (sender == OutputCheck)
                {
                    if (currentObject is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)
                        ShowOutputState((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)currentObject);
                }
                // Bit 11 changes the mode in the same way as the compression option, so
                // OnModeChanged runs after the bit has been written.
                if (sender == MetrologicalCheck)
                    OnModeChanged(currentObject);

                // Runs after every focused change, whichever option it was, as the last step after
                // all writes and panel updates.
                RefreshView3();

                #endregion
            }
            #endregion
        }
    }
}

#line default
#line hidden
#pragma warning restore 1591
