/*
 * Handles text edits in the parameter window by sending each changed box to the field it feeds,
 * either on this.currentObject or on the shared ParamTree.SystemData. Only a box that has keyboard focus is
 * written back. This keeps programmatic refreshes, such as the partner box of a reciprocal pair or
 * text reset after a warning, from being stored as user input. Most numeric boxes go through
 * host.ValidateTextBox: its HasError flag cancels the write, and its
 * Value carries the parsed value that is then cast to the target field's type. After a write,
 * some branches refresh labels or call ApplyDigitValue, UpdateCompositionText, RefreshFields2,
 * OnModeChanged or ValidateRequiredField. Every focused edit ends in ApplyTextEdit, and any
 * exception is reported through host.ShowError instead of propagating.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonCore.Properties;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {

        /// <summary>
        /// Doplní data do textboxu pokud je kurzor v něm a prepíše je do objektu pro pozdější zpětný zápis
        /// </summary>
        internal void OnParameterTextChanged(object Object, TextChangedEventArgs e)
        {
            // One try covers the whole dispatch, so a failed cast of this.currentObject, a Convert overflow
            // or any other exception ends the edit with an error message. Assignments made earlier
            // in the same branch are not rolled back and stay in the parameter objects.
            try
            {
                // The event fires whenever Text changes, including when code sets it. Checking
                // IsFocused means only the box the user is typing in is written back, and
                // refreshes of other boxes pass through without touching the parameter objects.
                if (((TextBox)Object).IsFocused)
                {
                    // The window is marked dirty before any branch checks the text, so even an
                    // entry that is later refused or ignored counts as a change to the setup.
                    this.isDirty = true;
                    // The unit box serves three object types, and each type test below stands on
                    // its own. An empty unit text is ignored in every case, so the object keeps
                    // its previous Jednotky.
                    if (Object == this.UnitText)
                    {
                        if (this.currentObject is CITACDATA && UnitText.Text != string.Empty)
                        {
                            ((CITACDATA)this.currentObject).Jednotky = UnitText.Text;
                            // This runs after Jednotky is assigned, so anything
                            // PrepisDoOdvozeneVeliciny copies from this object already carries the
                            // new unit text.
                            ParamTree.PrepisDoOdvozeneVeliciny(this.currentObject, true);
                            // Each title is resource prefix, then the typed unit, then the
                            // s1Minutove suffix. For example, a unit text of "m3" gives
                            // sProcetlaObjekta + "m3" + s1Minutove.
                            lbl_Cit_TitleCalcCit.Content = CommonCore.Properties.Resources.sProcetlaObjekta + UnitText.Text + CommonCore.Properties.Resources.s1Minutove;
                            lbl_Cit_TitleImp.Content = CommonCore.Properties.Resources.sImpulsuObjekta + UnitText.Text + CommonCore.Properties.Resources.s1Minutove;
                            // Unlike the two titles above, this label takes its unit from
                            // GetFlowUnit on the object rather than from the typed text. The copy
                            // label is given the same content object so both always match.
                            lbl_Cit_TitleBinAb.Content = CommonCore.Properties.Resources.sBinPulsyObjekta + GetFlowUnit((CITACDATA)this.currentObject) + CommonCore.Properties.Resources.s1Minutove;
                            lbl_Cit_TitleBinAbCopy.Content = lbl_Cit_TitleBinAb.Content;

                            // ShowUnitInfo is given the object after Jednotky has changed, so the
                            // info it shows follows the new text.
                            ShowUnitInfo((CITACDATA)this.currentObject);
                        }
                        // IMPVYSTUPDATA objects get the same two titles as CITACDATA but no
                        // binary-pulse titles or unit info. Here PrepisDoOdvozeneVeliciny runs
                        // after the labels rather than before them.
                        if (this.currentObject is IMPVYSTUPDATA && UnitText.Text != string.Empty)
                        {
                            ((IMPVYSTUPDATA)this.currentObject).Jednotky = UnitText.Text;
                            lbl_Cit_TitleCalcCit.Content = CommonCore.Properties.Resources.sProcetlaObjekta + UnitText.Text + CommonCore.Properties.Resources.s1Minutove;
                            lbl_Cit_TitleImp.Content = CommonCore.Properties.Resources.sImpulsuObjekta + UnitText.Text + CommonCore.Properties.Resources.s1Minutove;
                            this.ParamTree.PrepisDoOdvozeneVeliciny(this.currentObject, true);
                        }

                        // PRUTOKDATA objects only take the unit and the derived update; no labels
                        // depend on them in this handler.
                        if (this.currentObject is PRUTOKDATA && UnitText.Text != string.Empty)
                        {
                            ((PRUTOKDATA)this.currentObject).Jednotky = UnitText.Text;
                            ParamTree.PrepisDoOdvozeneVeliciny(this.currentObject, true);
                        }
                    }

                    // The reading box and the value box form a reciprocal pair. DigitZakladni
                    // holds the reading, and the other box shows 1 divided by it. Typing 10 here
                    // stores 10 and puts 0.1 into txtBox_CitacDigValue. That assignment raises
                    // this handler again for an unfocused box, so the focus check makes it a
                    // no-op.
                    if (Object == this.txtBox_CitacDigCteni)
                    {
                        // Empty text, or a value refused by the Double check, leaves DigitZakladni
                        // and the partner box unchanged. When the check passes, the helper is
                        // called again to fetch resultInt for each use.
                        if (this.txtBox_CitacDigCteni.Text != "" && !host.ValidateTextBox(this.txtBox_CitacDigCteni, DisplayMode.FieldIndex.Double).HasError)
                        {
                            ((CITACDIGITYDATA)this.currentObject).DigitZakladni = (double)host.ValidateTextBox(this.txtBox_CitacDigCteni, DisplayMode.FieldIndex.Double).Value;
                            // The reciprocal is computed in double arithmetic, so a reading of 0
                            // yields infinity instead of throwing.
                            this.txtBox_CitacDigValue.Text = (1d / (double)host.ValidateTextBox(this.txtBox_CitacDigCteni, DisplayMode.FieldIndex.Double).Value).ToString();
                            // ApplyDigitValue always receives the reading itself (10 in the
                            // example above), never the reciprocal shown in the value box.
                            ApplyDigitValue((double)host.ValidateTextBox(this.txtBox_CitacDigCteni, DisplayMode.FieldIndex.Double).Value);
                        }

                    }
                    // Editing the value box runs the pair the other way. Typing 0.1 stores
                    // DigitZakladni = 1 / 0.1 = 10 and writes 10 into the reading box, which is
                    // unfocused, so its own change event writes nothing.
                    if (Object == this.txtBox_CitacDigValue)
                    {
                        if (this.txtBox_CitacDigValue.Text != "" && !host.ValidateTextBox(this.txtBox_CitacDigValue, DisplayMode.FieldIndex.Double).HasError)
                        {
                            ((CITACDIGITYDATA)this.currentObject).DigitZakladni = 1d / (double)host.ValidateTextBox(this.txtBox_CitacDigValue, DisplayMode.FieldIndex.Double).Value;
                            this.txtBox_CitacDigCteni.Text = (1d / (double)host.ValidateTextBox(this.txtBox_CitacDigValue, DisplayMode.FieldIndex.Double).Value).ToString();
                            // The argument is parsed from txtBox_CitacDigCteni, which the line
                            // above has just set to the reciprocal. As a result, both directions
                            // hand ApplyDigitValue the reading (10 in the example), not the typed
                            // value.
                            ApplyDigitValue((double)host.ValidateTextBox(this.txtBox_CitacDigCteni, DisplayMode.FieldIndex.Double).Value);
                        }
                    }

                    // Here the Float check is part of the box test itself. Even an accepted number
                    // is stored only when currentObject is a PRUTOKDATA; for any other type the box has no
                    // effect.
                    if (Object == this.DigitsTextBox && !host.ValidateTextBox(this.DigitsTextBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        if (this.DigitsTextBox.Text != string.Empty)
                        {
                            if (this.currentObject is PRUTOKDATA)
                            {
                                ((PRUTOKDATA)this.currentObject).DigitZakladni = (float)host.ValidateTextBox(this.DigitsTextBox, DisplayMode.FieldIndex.Float).Value;
                            }
                        }
                    }

                    // VyrobniCisloPlynomeru takes the text without a format check. Only an empty
                    // box is skipped, so clearing the field keeps the last stored value.
                    if (Object == this.txtBox_VyrobniCisloPlynomeru_CITAC && txtBox_VyrobniCisloPlynomeru_CITAC.Text != string.Empty)
                    {
                        ((CITACDATA)this.currentObject).VyrobniCisloPlynomeru = txtBox_VyrobniCisloPlynomeru_CITAC.Text;
                    }

                    // MaxPrutok and MinPrutok are parsed as floats and stored independently; each
                    // branch reads only its own box.
                    if (Object == this.txtBox_MaxPrutok_CITAC && txtBox_MaxPrutok_CITAC.Text != string.Empty && !host.ValidateTextBox(this.txtBox_MaxPrutok_CITAC, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ((CITACDATA)this.currentObject).MaxPrutok = (float)host.ValidateTextBox(this.txtBox_MaxPrutok_CITAC, DisplayMode.FieldIndex.Float).Value;
                    }

                    if (Object == this.txtBox_MinPrutok_CITAC && txtBox_MinPrutok_CITAC.Text != string.Empty && !host.ValidateTextBox(this.txtBox_MinPrutok_CITAC, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ((CITACDATA)this.currentObject).MinPrutok = (float)host.ValidateTextBox(this.txtBox_MinPrutok_CITAC, DisplayMode.FieldIndex.Float).Value;
                    }

                    // The UInt16 field mode lets the helper decide which texts are accepted before
                    // the value is narrowed to ushort for CasRozbehDobeh.
                    if (Object == this.txtBox_CasRozbehDobeh_CIT && txtBox_CasRozbehDobeh_CIT.Text != string.Empty && !host.ValidateTextBox(this.txtBox_CasRozbehDobeh_CIT, DisplayMode.FieldIndex.UInt16).HasError)
                    {
                        ((CITACDATA)this.currentObject).CasRozbehDobeh = (ushort)host.ValidateTextBox(this.txtBox_CasRozbehDobeh_CIT, DisplayMode.FieldIndex.UInt16).Value;
                    }

                    // NahradniTlak is kept in the base unit: stored = (entered −
                    // OffsetJednotek[unit]) / DigitJednotek[unit]. The unit comes from the analog
                    // input chosen in the pressure combo, or from the system default.
                    if (Object == this.PressureText && PressureText.Text != string.Empty && !host.ValidateTextBox(this.PressureText, DisplayMode.FieldIndex.Double).HasError)
                    {
                        OBJEKTCISLODATA obj = null;
                        UNIT eUnitType;

                        // The first combo item, or an item without a Tag, means no analog source.
                        // In that case the system default pressure unit is used and AdresaDatTlaku
                        // is updated with null. Any other item supplies both the unit and the
                        // ANALOGDATA that becomes the data address.
                        if (cbxBox_Tlak_unitANALOG.SelectedIndex != 0 && ((ComboBoxItem)this.cbxBox_Tlak_unitANALOG.SelectedItem).Tag != null)
                        {
                            eUnitType = ((ANALOGDATA)((ComboBoxItem)this.cbxBox_Tlak_unitANALOG.SelectedItem).Tag).TypJednotky;
                            obj = ((ANALOGDATA)((ComboBoxItem)this.cbxBox_Tlak_unitANALOG.SelectedItem).Tag);

                        }
                        else
                        {
                            eUnitType = ParamTree.SystemData.TypTlakDefaultJednotka;
                            obj = null;
                        }
                        // Worked example with hypothetical table values: if OffsetJednotek gives 0
                        // and DigitJednotek gives 1000 for the chosen unit, entering 2500 gives
                        // fValue = (2500 − 0) / 1000 = 2.5.
                        double fValue = (((double)host.ValidateTextBox(this.PressureText, DisplayMode.FieldIndex.Double).Value - Constants.OffsetJednotek[eUnitType]) / Constants.DigitJednotek[eUnitType]);
                        // The double is turned into text and parsed back by Convert.ToSingle, both
                        // in the current culture, to produce the float that NahradniTlak holds.
                        string sValue = fValue.ToString();
                        ((KOEFPREPDATA)this.currentObject).AdresaDatTlaku.Update(obj);
                        ((KOEFPREPDATA)this.currentObject).NahradniTlak = Convert.ToSingle(sValue);
                    }

                    // NahradniTeplota follows the same pattern with the temperature combo and
                    // TypTeplotaDefaultJednotka. With a hypothetical offset of 10 and digit of 2,
                    // entering 30 stores (30 − 10) / 2 = 10, and AdresaDatTeploty receives the
                    // chosen input or null.
                    if (Object == this.TemperatureText && TemperatureText.Text != string.Empty && !host.ValidateTextBox(this.TemperatureText, DisplayMode.FieldIndex.Double).HasError)
                    {
                        OBJEKTCISLODATA obj = null;
                        UNIT eUnitType;

                        if (cbxBox_Teplota_unitANALOG.SelectedIndex != 0 && ((ComboBoxItem)this.cbxBox_Teplota_unitANALOG.SelectedItem).Tag != null)
                        {
                            eUnitType = ((ANALOGDATA)((ComboBoxItem)this.cbxBox_Teplota_unitANALOG.SelectedItem).Tag).TypJednotky;
                            obj = ((ANALOGDATA)((ComboBoxItem)this.cbxBox_Teplota_unitANALOG.SelectedItem).Tag);
                        }
                        else
                        {
                            eUnitType = ParamTree.SystemData.TypTeplotaDefaultJednotka;
                            obj = null;
                        }
                        double fValue = (((double)host.ValidateTextBox(this.TemperatureText, DisplayMode.FieldIndex.Double).Value - Constants.OffsetJednotek[eUnitType]) / Constants.DigitJednotek[eUnitType]);
                        string sValue = fValue.ToString();

                        ((KOEFPREPDATA)this.currentObject).AdresaDatTeploty.Update(obj);
                        ((KOEFPREPDATA)this.currentObject).NahradniTeplota = Convert.ToSingle(sValue);
                    }

                    // NahradniKompresibilita is stored as the parsed float, without any unit
                    // table.
                    if (Object == this.txtBox_nahKompres_ANALOG && txtBox_nahKompres_ANALOG.Text != string.Empty && !host.ValidateTextBox(this.txtBox_nahKompres_ANALOG, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ((KOEFPREPDATA)this.currentObject).NahradniKompresibilita = (float)host.ValidateTextBox(this.txtBox_nahKompres_ANALOG, DisplayMode.FieldIndex.Float).Value;
                    }

                    // The modem text fields from here to the IP boxes copy Text as it is, with no
                    // format check and no empty check, so clearing a box stores an empty string.
                    if (Object == this.txtBox_ModPIN_MODEM)
                    {
                        ((MODEMDATA)this.currentObject).PIN = txtBox_ModPIN_MODEM.Text;
                    }

                    if (Object == this.CodeBox)
                    {
                        ((MODEMDATA)this.currentObject).Heslo = CodeBox.Text;
                    }

                    if (Object == this.DescriptionBox)
                    {
                        ((MODEMDATA)this.currentObject).UzivatelskeJmeno = DescriptionBox.Text;
                    }

                    // When chk_SpecInicializace_MODEM is checked, the typed text becomes the whole
                    // SpecialInicializace. Otherwise it is only the middle part, wrapped in the
                    // stored ParsedInit.Name and ParsedInit.Unit; for example, bounds "A" and "C" with typed
                    // "b" give "AbC".
                    if (Object == this.NameBox)
                    {
                        if (chk_SpecInicializace_MODEM.IsChecked.GetValueOrDefault())
                            ((MODEMDATA)this.currentObject).SpecialInicializace = NameBox.Text;
                        else
                            ((MODEMDATA)this.currentObject).SpecialInicializace = $"{ParsedInit.Name}{(NameBox.Text)}{ParsedInit.Unit}";
                        
                        // Re-splitting the string just stored refreshes all three ParsedInit parts
                        // by ref. The next edit in unchecked mode therefore wraps the text with
                        // bounds taken from the current SpecialInicializace.
                        ParseInitString(((MODEMDATA)this.currentObject).SpecialInicializace, ref ParsedInit.Name, ref ParsedInit.Value, ref ParsedInit.Unit);
                    }

                    if (Object == this.txt_InicializacniRetezec_MODEM)
                    {
                        ((MODEMDATA)this.currentObject).ModemInicializace = txt_InicializacniRetezec_MODEM.Text;
                    }
                    if (Object == this.txt_VytaceciRetezec_MODEM)
                    {
                        ((MODEMDATA)this.currentObject).ModemVytoceni = txt_VytaceciRetezec_MODEM.Text;
                    }
                    if (Object == this.txt_ZaveseniRetezec_MODEM)
                    {
                        ((MODEMDATA)this.currentObject).ModemZaveseni = txt_ZaveseniRetezec_MODEM.Text;
                    }
                    if (Object == this.txt_PrikazovyRezim_MODEM)
                    {
                        ((MODEMDATA)this.currentObject).ModemPrikazovyRezim = txt_PrikazovyRezim_MODEM.Text;
                    }
                    if (Object == this.txt_CisloSIM_MODEM)
                    {
                        ((MODEMDATA)this.currentObject).ModemCisloSIM = txt_CisloSIM_MODEM.Text;
                    }
                    if (Object == this.txt_CislaSMS_MODEM)
                    {
                        ((MODEMDATA)this.currentObject).CislaSMS = txt_CislaSMS_MODEM.Text;
                    }
                    // For address-with-port boxes, the whole text, port included, becomes the
                    // address, and the port field gets ElgasConvert.ParsePort of the same text. A
                    // refusal from the IpAddressWithPort check leaves both unchanged, so address
                    // and port never come from different entries.
                    if (Object == this.AddressBox)
                    {
                        if (!host.ValidateTextBox(this.AddressBox, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                        {
                            ((MODEMDATA)this.currentObject).IPAdresaAlarm = AddressBox.Text;
                            ((MODEMDATA)this.currentObject).SWPortAlarm = ElgasConvert.ParsePort(AddressBox.Text);
                        }
                    }

                    // IPAdresaRegistrace and SWPortRegistrace follow the same address-plus-port
                    // pattern as the alarm target.
                    if (Object == this.txt_IPAdresaReg_MODEM)
                    {
                        if (!host.ValidateTextBox(this.txt_IPAdresaReg_MODEM, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                        {
                            ((MODEMDATA)this.currentObject).IPAdresaRegistrace = txt_IPAdresaReg_MODEM.Text;
                            ((MODEMDATA)this.currentObject).SWPortRegistrace = ElgasConvert.ParsePort(txt_IPAdresaReg_MODEM.Text);
                        }
                    }

                    // The QDT, BS and LWM2M targets of DAESUNGKLIENTDATA each keep their own
                    // address and port pair. All three use the same checked address-plus-port
                    // pattern.
                    if (Object == this.qdtIpAddressTextBox)
                    {
                        if (!host.ValidateTextBox(this.qdtIpAddressTextBox, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                        {
                            ((DAESUNGKLIENTDATA)this.currentObject).IPAdresaQDT = qdtIpAddressTextBox.Text;
                            ((DAESUNGKLIENTDATA)this.currentObject).IPPortQDT = ElgasConvert.ParsePort(qdtIpAddressTextBox.Text);
                        }
                    }
                    if (Object == this.bsIpAddressTextBox)
                    {
                        if (!host.ValidateTextBox(this.bsIpAddressTextBox, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                        {
                            ((DAESUNGKLIENTDATA)this.currentObject).IPAdresaBS = bsIpAddressTextBox.Text;
                            ((DAESUNGKLIENTDATA)this.currentObject).IPPortBS = ElgasConvert.ParsePort(bsIpAddressTextBox.Text);
                        }
                    }
                    if (Object == this.lwm2mIpAddressTextBox)
                    {
                        if (!host.ValidateTextBox(this.lwm2mIpAddressTextBox, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                        {
                            ((DAESUNGKLIENTDATA)this.currentObject).IPAdresaLWM2M = lwm2mIpAddressTextBox.Text;
                            ((DAESUNGKLIENTDATA)this.currentObject).IPPortLWM2M = ElgasConvert.ParsePort(lwm2mIpAddressTextBox.Text);
                        }
                    }
                    // The ping target is checked in IpAddress mode, without a port, and only the
                    // address text is stored.
                    if (Object == this.txt_IPAdresaPing_MODEM)
                    {
                        if (!host.ValidateTextBox(this.txt_IPAdresaPing_MODEM, DisplayMode.FieldIndex.IpAddress).HasError)
                        {
                            ((MODEMDATA)this.currentObject).IPAdresaPing = txt_IPAdresaPing_MODEM.Text;
                        }
                    }
                    // This branch, like PLMN, EARFCN and band below, has no explicit empty-text
                    // test, so whether an empty box is accepted is left to the helper's field
                    // mode.
                    if (Object == this.txt_ListeningPort_MODEM)
                    {
                        if (!host.ValidateTextBox(this.txt_ListeningPort_MODEM, DisplayMode.FieldIndex.UInt16).HasError)
                        {
                            ((MODEMDATA)this.currentObject).ListeningPort = (ushort)host.ValidateTextBox(this.txt_ListeningPort_MODEM, DisplayMode.FieldIndex.UInt16).Value;
                        }
                    }

                    // PLMN is checked as UInt32 before being narrowed to uint.
                    if (Object == this.txt_PLMN_MODEM)
                    {
                        if (!host.ValidateTextBox(this.txt_PLMN_MODEM, DisplayMode.FieldIndex.UInt32).HasError)
                        {
                            ((MODEMDATA)this.currentObject).PLMN = (uint)host.ValidateTextBox(this.txt_PLMN_MODEM, DisplayMode.FieldIndex.UInt32).Value;
                        }
                    }
                    // EARFCN is checked as UInt16 before being narrowed to ushort.
                    if (Object == this.txt_ModEARFCN_MODEM)
                    {
                        if (!host.ValidateTextBox(this.txt_ModEARFCN_MODEM, DisplayMode.FieldIndex.UInt16).HasError)
                        {
                            ((MODEMDATA)this.currentObject).EARFCN = (ushort)host.ValidateTextBox(this.txt_ModEARFCN_MODEM, DisplayMode.FieldIndex.UInt16).Value;
                        }
                    }
                    
                    // band is checked as Byte before being narrowed to byte.
                    if (Object == this.txt_band_MODEM)
                    {
                        if (!host.ValidateTextBox(this.txt_band_MODEM, DisplayMode.FieldIndex.Byte).HasError)
                        {
                            ((MODEMDATA)this.currentObject).band = (byte)host.ValidateTextBox(this.txt_band_MODEM, DisplayMode.FieldIndex.Byte).Value;
                        }
                    }

                    // BarometrickyTlak uses stored = (entered - OffsetJednotek) / DigitJednotek for
                    // the default pressure unit. With a hypothetical digit of 10 and offset of 0,
                    // entering 1013 stores 101.3.
                    if ((Object == this.txt_BarTlak_KURZY) && !host.ValidateTextBox(this.txt_BarTlak_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.BarometrickyTlak = Convert.ToSingle(((float)host.ValidateTextBox(this.txt_BarTlak_KURZY, DisplayMode.FieldIndex.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]);
                    }

                    // Vyska uses the same formula with TypVyskaDefaultJednotka.
                    if ((Object == this.txt_Vyska_KURZY) && !host.ValidateTextBox(this.txt_Vyska_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.Vyska = Convert.ToSingle(((float)host.ValidateTextBox(this.txt_Vyska_KURZY, DisplayMode.FieldIndex.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypVyskaDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypVyskaDefaultJednotka]);
                    }

                    // SpalneTeplo uses the same formula with TypSpalneTeploDefaultJednotka.
                    if ((Object == this.HeatingValueText) && !host.ValidateTextBox(this.HeatingValueText, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.SpalneTeplo = Convert.ToSingle(((float)host.ValidateTextBox(this.HeatingValueText, DisplayMode.FieldIndex.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
                    }

                    // Hutnota is stored as parsed; no unit table is applied.
                    if ((Object == this.DensityText) && !host.ValidateTextBox(this.DensityText, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.Hutnota = Convert.ToSingle((float)host.ValidateTextBox(this.DensityText, DisplayMode.FieldIndex.Float).Value);
                    }
                    // Every gas component box follows one pattern: the parsed float goes into its
                    // SystemData field, then UpdateCompositionText runs, so the composition text
                    // follows each accepted edit. Refused text changes neither the field nor that
                    // text.
                    if ((Object == this.methaneBox) && !host.ValidateTextBox(this.methaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C1H4 = (float)host.ValidateTextBox(this.methaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.nitrogenBox) && !host.ValidateTextBox(this.nitrogenBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        // nitrogenBox feeds the combined N2_H2 field, while H2Text below feeds the
                        // separate H2 field.
                        ParamTree.SystemData.N2_H2 = (float)host.ValidateTextBox(this.nitrogenBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.Co2Text) && !host.ValidateTextBox(this.Co2Text, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.CO2 = (float)host.ValidateTextBox(this.Co2Text, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.ethaneBox) && !host.ValidateTextBox(this.ethaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C2H6 = (float)host.ValidateTextBox(this.ethaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.propaneBox) && !host.ValidateTextBox(this.propaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C3H8 = (float)host.ValidateTextBox(this.propaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.waterVaporBox) && !host.ValidateTextBox(this.waterVaporBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.H2O = (float)host.ValidateTextBox(this.waterVaporBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.hydrogenSulfideBox) && !host.ValidateTextBox(this.hydrogenSulfideBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.H2S = (float)host.ValidateTextBox(this.hydrogenSulfideBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    // H2 has its own field apart from N2_H2, and it also triggers
                    // UpdateCompositionText.
                    if ((Object == this.H2Text) && !host.ValidateTextBox(this.H2Text, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.H2 = (float)host.ValidateTextBox(this.H2Text, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.carbonMonoxideBox) && !host.ValidateTextBox(this.carbonMonoxideBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.CO = (float)host.ValidateTextBox(this.carbonMonoxideBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.oxygenBox) && !host.ValidateTextBox(this.oxygenBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.O2 = (float)host.ValidateTextBox(this.oxygenBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.isobutaneBox) && !host.ValidateTextBox(this.isobutaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.iC4H10 = (float)host.ValidateTextBox(this.isobutaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    // Normal butane, isopentane, nonane and decane use txt_…_KURZY boxes, but they
                    // follow the same write-and-refresh pattern as the English-named component
                    // boxes.
                    if ((Object == this.txt_nC4H10_KURZY) && !host.ValidateTextBox(this.txt_nC4H10_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.nC4H10 = (float)host.ValidateTextBox(this.txt_nC4H10_KURZY, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.txt_iC5H12_KURZY) && !host.ValidateTextBox(this.txt_iC5H12_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.iC5H12 = (float)host.ValidateTextBox(this.txt_iC5H12_KURZY, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.nPentaneBox) && !host.ValidateTextBox(this.nPentaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.nC5H12 = (float)host.ValidateTextBox(this.nPentaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.hexaneBox) && !host.ValidateTextBox(this.hexaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C6H14 = (float)host.ValidateTextBox(this.hexaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.heptaneBox) && !host.ValidateTextBox(this.heptaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C7H16 = (float)host.ValidateTextBox(this.heptaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.octaneBox) && !host.ValidateTextBox(this.octaneBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C8H18 = (float)host.ValidateTextBox(this.octaneBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.txt_C9H20_KURZY) && !host.ValidateTextBox(this.txt_C9H20_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C9H20 = (float)host.ValidateTextBox(this.txt_C9H20_KURZY, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.txt_C10H22_KURZY) && !host.ValidateTextBox(this.txt_C10H22_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.C10H22 = (float)host.ValidateTextBox(this.txt_C10H22_KURZY, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.heliumBox) && !host.ValidateTextBox(this.heliumBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.He = (float)host.ValidateTextBox(this.heliumBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    if ((Object == this.argonBox) && !host.ValidateTextBox(this.argonBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.Ar = (float)host.ValidateTextBox(this.argonBox, DisplayMode.FieldIndex.Float).Value;
                        UpdateCompositionText();
                    }
                    // VztaznaTeplota1 and VztaznaTeplota2 are stored as typed, without
                    // OffsetJednotek or DigitJednotek. referenceTemperatureBox, further down, does
                    // go through the default temperature unit.
                    if ((Object == this.txt_TeplotaKoefK1_KURZY) && !host.ValidateTextBox(this.txt_TeplotaKoefK1_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.VztaznaTeplota1 = (float)host.ValidateTextBox(this.txt_TeplotaKoefK1_KURZY, DisplayMode.FieldIndex.Float).Value;
                    }
                    if ((Object == this.txt_TeplotaKoefK2_KURZY) && !host.ValidateTextBox(this.txt_TeplotaKoefK2_KURZY, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.VztaznaTeplota2 = (float)host.ValidateTextBox(this.txt_TeplotaKoefK2_KURZY, DisplayMode.FieldIndex.Float).Value;
                    }

                    // An empty box is ignored. Otherwise the typed NazevStanice is replaced by
                    // NazevStaniceJakoCesta and written back into the still-focused box. If that
                    // form differs from what was typed, the assignment re-enters this handler with
                    // it.
                    if (Object == this.txt_nazevStanice_KURZY)
                    {
                        if (this.txt_nazevStanice_KURZY.Text != string.Empty)
                        {
                            ParamTree.SystemData.NazevStanice = this.txt_nazevStanice_KURZY.Text;
                            ParamTree.SystemData.NazevStanice = ParamTree.SystemData.NazevStaniceJakoCesta;
                            this.txt_nazevStanice_KURZY.Text = ParamTree.SystemData.NazevStanice;
                        }
                    }

                    // Despite its name, this box edits SETPOINTDATA.Hodnota as a float, and
                    // UpdateSummary is called in this branch as well.
                    if (Object == this.CommentTextBox && CommentTextBox.Text != string.Empty && !host.ValidateTextBox(this.CommentTextBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        UpdateSummary();
                        ((SETPOINTDATA)this.currentObject).Hodnota = (float)host.ValidateTextBox(this.CommentTextBox, DisplayMode.FieldIndex.Float).Value;
                    }

                    // CasTrvani is parsed as a float, and Convert.ToByte rounds it to the nearest
                    // whole number with ties to even (2.5 gives 2, 3.5 gives 4). Values outside 0
                    // to 255 raise OverflowException, which the catch reports.
                    if (Object == this.DurationBox && DurationBox.Text != string.Empty && !host.ValidateTextBox(this.DurationBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ((SETPOINTDATA)this.currentObject).CasTrvani = Convert.ToByte((float)host.ValidateTextBox(this.DurationBox, DisplayMode.FieldIndex.Float).Value);
                    }

                    // MatVyraz is rebuilt from the operand combo, the factor and the offset
                    // whenever either box changes, and both parsed results must be non-null. An
                    // offset edit also matches this first block, then passes through the second
                    // one, which additionally requires non-empty, accepted offset text.
                    if (Object == this.txt_ScaleFactor_KURZY || Object == this.txt_ScaleOffset_KURZY)
                    {
                        if (txt_ScaleFactor_KURZY.Text != string.Empty && !host.ValidateTextBox(this.txt_ScaleFactor_KURZY, DisplayMode.FieldIndex.Double).HasError)
                        {
                            if (host.ValidateTextBox(this.txt_ScaleFactor_KURZY, DisplayMode.FieldIndex.Double).Value != null && host.ValidateTextBox(this.txt_ScaleOffset_KURZY, DisplayMode.FieldIndex.Double).Value != null)
                            {
                                // The result of BuildScaleFormula overwrites equationData.MatVyraz,
                                // the same expression that ExpressionBox edits directly further
                                // down.
                                this.equationData.MatVyraz = BuildScaleFormula(this.cbx_ScaleOperand_KURZY, (double)host.ValidateTextBox(this.txt_ScaleFactor_KURZY, DisplayMode.FieldIndex.Double).Value, (double)host.ValidateTextBox(this.txt_ScaleOffset_KURZY, DisplayMode.FieldIndex.Double).Value);
                            }
                        }
                    }

                    if (Object == this.txt_ScaleOffset_KURZY)
                    {
                        if (txt_ScaleOffset_KURZY.Text != string.Empty && !host.ValidateTextBox(this.txt_ScaleOffset_KURZY, DisplayMode.FieldIndex.Double).HasError)
                        {
                            if (host.ValidateTextBox(this.txt_ScaleFactor_KURZY, DisplayMode.FieldIndex.Double).Value != null && host.ValidateTextBox(this.txt_ScaleOffset_KURZY, DisplayMode.FieldIndex.Double).Value != null)
                            {
                                this.equationData.MatVyraz = BuildScaleFormula(this.cbx_ScaleOperand_KURZY, (double)host.ValidateTextBox(this.txt_ScaleFactor_KURZY, DisplayMode.FieldIndex.Double).Value, (double)host.ValidateTextBox(this.txt_ScaleOffset_KURZY, DisplayMode.FieldIndex.Double).Value);
                            }
                        }
                    }

                    // PosunGMT is checked in SByte mode, so negative shifts are accepted, and is
                    // then narrowed to sbyte.
                    if (Object == this.txt_PosunGMT_KURZY && txt_PosunGMT_KURZY.Text != string.Empty && !host.ValidateTextBox(this.txt_PosunGMT_KURZY, DisplayMode.FieldIndex.SByte).HasError)
                    {
                        ParamTree.SystemData.PosunGMT = (sbyte)host.ValidateTextBox(this.txt_PosunGMT_KURZY, DisplayMode.FieldIndex.SByte).Value;
                    }

                    // VztaznyTlak uses the subtract-then-divide formula of the substitute
                    // pressure, but always with TypTlakDefaultJednotka. A hypothetical offset of 0
                    // and digit of 1000 turns 101325 into 101.325.
                    if (Object == this.referencePressureBox && referencePressureBox.Text != string.Empty && !host.ValidateTextBox(this.referencePressureBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.VztaznyTlak = Convert.ToSingle((((float)host.ValidateTextBox(this.referencePressureBox, DisplayMode.FieldIndex.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTlakDefaultJednotka])) / Constants.DigitJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]);
                    }

                    // VztaznaTeplota uses (entered − offset) / digit with the default temperature
                    // unit. A hypothetical offset of 10 and digit of 2 turns 30 into 10.
                    if (Object == this.referenceTemperatureBox && referenceTemperatureBox.Text != string.Empty && !host.ValidateTextBox(this.referenceTemperatureBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.VztaznaTeplota = Convert.ToSingle(((float)host.ValidateTextBox(this.referenceTemperatureBox, DisplayMode.FieldIndex.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]);
                    }

                    // MinMezTeploty uses the same formula and default temperature unit as
                    // VztaznaTeplota.
                    if (Object == this.minTemperatureBox && minTemperatureBox.Text != string.Empty && !host.ValidateTextBox(this.minTemperatureBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ParamTree.SystemData.MinMezTeploty = Convert.ToSingle(((float)host.ValidateTextBox(this.minTemperatureBox, DisplayMode.FieldIndex.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]);
                    }

                    // In Bit_KratkyPuls mode, the entry is limited to 100 ms and stored doubled,
                    // so typing 60 stores CasSepnuti = 120. Without that bit, the entry is stored
                    // as typed.
                    if (Object == this.txt_ImpulsStav_IMPVYSTUP && txt_ImpulsStav_IMPVYSTUP.Text != string.Empty && !host.ValidateTextBox(this.txt_ImpulsStav_IMPVYSTUP, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        if (((IMPVYSTUPDATA)this.currentObject).Bit_KratkyPuls)
                        {
                            // An entry over 100 shows a warning and resets the focused box to
                            // "50". That assignment re-runs this handler with 50, and the line
                            // below parses the current text again. Typing 150 therefore ends with
                            // CasSepnuti = 100.
                            if (Convert.ToByte(host.ValidateTextBox(this.txt_ImpulsStav_IMPVYSTUP, DisplayMode.FieldIndex.Byte).Value) > 100)
                            {
                                host.ShowMessage($"{CommonCore.Properties.Resources.sMax}100ms{CommonCore.Properties.Resources.sHodnota}");
                                this.txt_ImpulsStav_IMPVYSTUP.Text = $"50";
                            }
                            ((IMPVYSTUPDATA)this.currentObject).CasSepnuti = Convert.ToByte((byte)host.ValidateTextBox(this.txt_ImpulsStav_IMPVYSTUP, DisplayMode.FieldIndex.Byte).Value * 2);
                        }
                        else
                        {
                            ((IMPVYSTUPDATA)this.currentObject).CasSepnuti = ((byte)host.ValidateTextBox(this.txt_ImpulsStav_IMPVYSTUP, DisplayMode.FieldIndex.Byte).Value);
                        }
                    }

                    // CasRozepnuti is stored as typed in both pulse modes; only CasSepnuti is
                    // doubled.
                    if (Object == this.txt_DelkaRozepnuti_IMPVYSTUP && txt_DelkaRozepnuti_IMPVYSTUP.Text != string.Empty && !host.ValidateTextBox(this.txt_DelkaRozepnuti_IMPVYSTUP, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        ((IMPVYSTUPDATA)this.currentObject).CasRozepnuti = ((byte)host.ValidateTextBox(this.txt_DelkaRozepnuti_IMPVYSTUP, DisplayMode.FieldIndex.Byte).Value);
                    }

                    // IDVDatabazi is written into the VELICINADATA, and RefreshFields2 then runs
                    // so fields that depend on it follow.
                    if (Object == this.txt_Dig_ID_CITAC && txt_Dig_ID_CITAC.Text != string.Empty && !host.ValidateTextBox(this.txt_Dig_ID_CITAC, DisplayMode.FieldIndex.UInt16).HasError)
                    {
                        ((VELICINADATA)this.currentObject).IDVDatabazi = (ushort)host.ValidateTextBox(this.txt_Dig_ID_CITAC, DisplayMode.FieldIndex.UInt16).Value;
                        RefreshFields2();
                    }

                    // Adresa1 (UInt16) and Adresa2 (Byte) belong to SystemData. After either
                    // changes, OnModeChanged is run again for the current object.
                    if (Object == this.txt_AdresaTab1_KURZY && txt_AdresaTab1_KURZY.Text != string.Empty && !host.ValidateTextBox(this.txt_AdresaTab1_KURZY, DisplayMode.FieldIndex.UInt16).HasError)
                    {
                        ParamTree.SystemData.Adresa1 = (ushort)host.ValidateTextBox(this.txt_AdresaTab1_KURZY, DisplayMode.FieldIndex.UInt16).Value;
                        OnModeChanged(this.currentObject);
                    }

                    if (Object == this.txt_AdresaTab2_KURZY && txt_AdresaTab2_KURZY.Text != string.Empty && !host.ValidateTextBox(this.txt_AdresaTab2_KURZY, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        ParamTree.SystemData.Adresa2 = (byte)host.ValidateTextBox(this.txt_AdresaTab2_KURZY, DisplayMode.FieldIndex.Byte).Value;
                        OnModeChanged(this.currentObject);
                    }

                    // ELCOR2DATA takes Adresa1 from AddressTextBox as UInt16 and Adresa from
                    // DisplayAddressBox as Byte. Its Heslo comes from PasswordBox without any
                    // check.
                    if (Object == this.AddressTextBox && AddressTextBox.Text != string.Empty && !host.ValidateTextBox(this.AddressTextBox, DisplayMode.FieldIndex.UInt16).HasError)
                    {
                        ((ELCOR2DATA)this.currentObject).Adresa1 = (ushort)host.ValidateTextBox(this.AddressTextBox, DisplayMode.FieldIndex.UInt16).Value;
                    }

                    if (Object == this.DisplayAddressBox && DisplayAddressBox.Text != string.Empty && !host.ValidateTextBox(this.DisplayAddressBox, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        ((ELCOR2DATA)this.currentObject).Adresa = (byte)host.ValidateTextBox(this.DisplayAddressBox, DisplayMode.FieldIndex.Byte).Value;
                    }

                    if (Object == this.PasswordBox)
                    {
                        ((ELCOR2DATA)this.currentObject).Heslo = PasswordBox.Text;
                    }

                    // MatVyraz can also be typed directly; an empty box is ignored, and
                    // RefreshFields2 follows each accepted expression.
                    if (Object == this.ExpressionBox)
                    {
                        if (ExpressionBox.Text != string.Empty)
                        {
                            this.equationData.MatVyraz = ExpressionBox.Text;
                            RefreshFields2();
                        }
                    }

                    // CasTrvani of VELICINABINDATA is checked in Byte mode, and empty text is
                    // skipped.
                    if (Object == this.txt_CasTrvani_BIN && txt_CasTrvani_BIN.Text != string.Empty && !host.ValidateTextBox(this.txt_CasTrvani_BIN, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        ((VELICINABINDATA)this.currentObject).CasTrvani = (byte)host.ValidateTextBox(this.txt_CasTrvani_BIN, DisplayMode.FieldIndex.Byte).Value;
                    }

                    // TimeoutOpakovaniAlarmu (UInt16), PocetOpakovaniAlarmu (Byte) and PeriodaPing
                    // (UInt16) all skip empty text and refused values.
                    if (Object == this.txt_TimeoutVysl_MODEM && txt_TimeoutVysl_MODEM.Text != string.Empty && !host.ValidateTextBox(this.txt_TimeoutVysl_MODEM, DisplayMode.FieldIndex.UInt16).HasError)
                    {
                        ((MODEMDATA)this.currentObject).TimeoutOpakovaniAlarmu = (ushort)host.ValidateTextBox(this.txt_TimeoutVysl_MODEM, DisplayMode.FieldIndex.UInt16).Value;
                    }

                    if (Object == this.txt_PocetOpakAlarmu_MODEM && txt_PocetOpakAlarmu_MODEM.Text != string.Empty && !host.ValidateTextBox(this.txt_PocetOpakAlarmu_MODEM, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        ((MODEMDATA)this.currentObject).PocetOpakovaniAlarmu = (byte)host.ValidateTextBox(this.txt_PocetOpakAlarmu_MODEM, DisplayMode.FieldIndex.Byte).Value;
                    }

                    if (Object == this.txt_PeriodaPing_MODEM && txt_PeriodaPing_MODEM.Text != string.Empty && !host.ValidateTextBox(this.txt_PeriodaPing_MODEM, DisplayMode.FieldIndex.UInt16).HasError)
                    {
                        ((MODEMDATA)this.currentObject).PeriodaPing = (ushort)host.ValidateTextBox(this.txt_PeriodaPing_MODEM, DisplayMode.FieldIndex.UInt16).Value;
                    }

                    // MinMericiRozsah and MaxMericiRozsah are stored as parsed floats, with no
                    // unit conversion and no comparison between them.
                    if (Object == this.txt_MinMeric_ANALOG && txt_MinMeric_ANALOG.Text != string.Empty && !host.ValidateTextBox(this.txt_MinMeric_ANALOG, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ((ANALOGDATA)this.currentObject).MinMericiRozsah = (float)host.ValidateTextBox(this.txt_MinMeric_ANALOG, DisplayMode.FieldIndex.Float).Value;
                    }

                    if (Object == this.txt_MaxMeric_ANALOG && txt_MaxMeric_ANALOG.Text != string.Empty && !host.ValidateTextBox(this.txt_MaxMeric_ANALOG, DisplayMode.FieldIndex.Float).HasError)
                    {
                        ((ANALOGDATA)this.currentObject).MaxMericiRozsah = (float)host.ValidateTextBox(this.txt_MaxMeric_ANALOG, DisplayMode.FieldIndex.Float).Value;
                    }

                    // ipAddressTextBox is shared by the FTPKLIENTDATA, HTTPKLIENTDATA and
                    // DAESUNGKLIENTDATA panels. The type tests pick the object, and each stores
                    // the full text as IPAdresa and ParsePort's result as IPPort.
                    if (Object == this.ipAddressTextBox)
                    {
                        if (this.currentObject is FTPKLIENTDATA)
                        {
                            if (!host.ValidateTextBox(this.ipAddressTextBox, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                            {
                                ((FTPKLIENTDATA)this.currentObject).IPAdresa = ipAddressTextBox.Text;
                                ((FTPKLIENTDATA)this.currentObject).IPPort = ElgasConvert.ParsePort(ipAddressTextBox.Text);
                            }
                        }
                        if (this.currentObject is HTTPKLIENTDATA)
                        {
                            if (!host.ValidateTextBox(this.ipAddressTextBox, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                            {
                                ((HTTPKLIENTDATA)this.currentObject).IPAdresa = ipAddressTextBox.Text;
                                ((HTTPKLIENTDATA)this.currentObject).IPPort = ElgasConvert.ParsePort(ipAddressTextBox.Text);
                            }
                        }
                        if (this.currentObject is DAESUNGKLIENTDATA)
                        {
                            if (!host.ValidateTextBox(this.ipAddressTextBox, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                            {
                                ((DAESUNGKLIENTDATA)this.currentObject).IPAdresa = ipAddressTextBox.Text;
                                ((DAESUNGKLIENTDATA)this.currentObject).IPPort = ElgasConvert.ParsePort(ipAddressTextBox.Text);
                            }
                        }
                    }

                    // The user name and password boxes serve both FTP and HTTP clients. An emptied
                    // box is ignored, so clearing it keeps the stored value.
                    if (Object == this.txt_UzivJmeno_FTP_Obecny)
                    {
                        if (this.txt_UzivJmeno_FTP_Obecny.Text != "")
                        {
                            if (this.currentObject is FTPKLIENTDATA)
                            {
                                ((FTPKLIENTDATA)this.currentObject).UzivatelskeJmeno = this.txt_UzivJmeno_FTP_Obecny.Text;
                            }
                            if (this.currentObject is HTTPKLIENTDATA)
                            {
                                ((HTTPKLIENTDATA)this.currentObject).UzivatelskeJmeno = this.txt_UzivJmeno_FTP_Obecny.Text;
                            }
                        }
                    }

                    if (Object == this.txt_Heslo_FTP_Obecny)
                    {
                        if (this.txt_Heslo_FTP_Obecny.Text != "")
                        {
                            if (this.currentObject is FTPKLIENTDATA)
                            {
                                ((FTPKLIENTDATA)this.currentObject).UzivatelskeHeslo = this.txt_Heslo_FTP_Obecny.Text;
                            }
                            if (this.currentObject is HTTPKLIENTDATA)
                            {
                                ((HTTPKLIENTDATA)this.currentObject).UzivatelskeHeslo = this.txt_Heslo_FTP_Obecny.Text;
                            }
                        }
                    }

                    // The same path box fills Cesta for FTPKLIENTDATA and UzivatelskaAplikace for
                    // HTTPKLIENTDATA. ValidateRequiredField runs here even when the text is empty.
                    if (Object == this.pathTextBox)
                    {
                        if (this.pathTextBox.Text != "")
                        {
                            if (this.currentObject is FTPKLIENTDATA)
                            {
                                ((FTPKLIENTDATA)this.currentObject).Cesta = this.pathTextBox.Text;
                            }
                            if (this.currentObject is HTTPKLIENTDATA)
                            {
                                ((HTTPKLIENTDATA)this.currentObject).UzivatelskaAplikace = this.pathTextBox.Text;
                            }
                        }
                        ValidateRequiredField();
                    }

                    // NazevSouboru exists only on FTPKLIENTDATA, and an empty box is ignored.
                    if (Object == this.fileNameTextBox)
                    {
                        if (this.fileNameTextBox.Text != "")
                        {
                            ((FTPKLIENTDATA)this.currentObject).NazevSouboru = this.fileNameTextBox.Text;
                        }
                    }

                    // LGUSerial is stored without a format check, and an empty box is ignored.
                    if (Object == this.lgSerialTextBox)
                    {
                        if (this.lgSerialTextBox.Text != "")
                        {
                            ((DAESUNGKLIENTDATA)this.currentObject).LGUSerial = this.lgSerialTextBox.Text;
                        }
                    }

                    // The three SYNCHRCASUDATA fields take the text without a format check, so
                    // unlike the modem addresses, IPAdresa1 and IPAdresa2 are not checked as IP
                    // addresses here.
                    if (Object == this.phoneNumberTextBox)
                    {
                        if (this.phoneNumberTextBox.Text != "")
                        {
                            ((SYNCHRCASUDATA)this.currentObject).TelefonniCislo = this.phoneNumberTextBox.Text;
                        }
                    }

                    if (Object == this.address1TextBox)
                    {
                        if (this.address1TextBox.Text != "")
                        {
                            ((SYNCHRCASUDATA)this.currentObject).IPAdresa1 = this.address1TextBox.Text;
                        }
                    }

                    if (Object == this.address2TextBox)
                    {
                        if (this.address2TextBox.Text != "")
                        {
                            ((SYNCHRCASUDATA)this.currentObject).IPAdresa2 = this.address2TextBox.Text;
                        }
                    }

                    // Timeout of PRISTROJMODBUSDATA is checked in Byte mode, and empty text is
                    // skipped.
                    if (Object == this.txt_Timeout_COM_Prist_OBECNY && txt_Timeout_COM_Prist_OBECNY.Text != string.Empty && !host.ValidateTextBox(this.txt_Timeout_COM_Prist_OBECNY, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        ((PRISTROJMODBUSDATA)this.currentObject).Timeout = (byte)host.ValidateTextBox(this.txt_Timeout_COM_Prist_OBECNY, DisplayMode.FieldIndex.Byte).Value;
                    }

                    // A non-empty codeword is checked in Codeword mode and stored as
                    // resultInt.ToString(). Unlike the client name boxes, an empty box clears
                    // Codeword1.
                    if (Object == this.txt_Codeword_DSFG_OBECNY)
                    {
                        if (this.txt_Codeword_DSFG_OBECNY.Text != "")
                        {
                            if (!host.ValidateTextBox(this.txt_Codeword_DSFG_OBECNY, DisplayMode.FieldIndex.Codeword).HasError)
                            {
                                ((DSFGKLIENTDATA)this.currentObject).Codeword1 = host.ValidateTextBox(this.txt_Codeword_DSFG_OBECNY, DisplayMode.FieldIndex.Codeword).Value.ToString();
                            }
                        }
                        else
                        {
                            ((DSFGKLIENTDATA)this.currentObject).Codeword1 = string.Empty;
                        }
                    }

                    // Codeword2 has the same rules: checked and stored when non-empty, cleared
                    // when empty.
                    if (Object == this.txt_dalsiSpojeniCodeword_DSFG_OBECNY)
                    {
                        if (this.txt_dalsiSpojeniCodeword_DSFG_OBECNY.Text != "")
                        {
                            if (!host.ValidateTextBox(this.txt_dalsiSpojeniCodeword_DSFG_OBECNY, DisplayMode.FieldIndex.Codeword).HasError)
                            {
                                ((DSFGKLIENTDATA)this.currentObject).Codeword2 = host.ValidateTextBox(this.txt_dalsiSpojeniCodeword_DSFG_OBECNY, DisplayMode.FieldIndex.Codeword).Value.ToString();
                            }
                        }
                        else
                        {
                            ((DSFGKLIENTDATA)this.currentObject).Codeword2 = string.Empty;
                        }
                    }

                    // The four AdrInstE boxes fill indexes 0 to 3 of instE_addresses with the char
                    // parsed in Char mode. A refused entry leaves that slot unchanged.
                    if (Object == this.Txt_DSFG_OBECNY_AdrInstE1)
                    {
                        if (!host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE1, DisplayMode.FieldIndex.Char).HasError)
                        {
                            ((DSFGKLIENTDATA)this.currentObject).instE_addresses[0] = (char)host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE1, DisplayMode.FieldIndex.Char).Value;
                        }
                    }
                    if (Object == this.Txt_DSFG_OBECNY_AdrInstE2)
                    {
                        if (!host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE2, DisplayMode.FieldIndex.Char).HasError)
                        {
                            ((DSFGKLIENTDATA)this.currentObject).instE_addresses[1] = (char)host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE2, DisplayMode.FieldIndex.Char).Value;
                        }
                    }
                    if (Object == this.Txt_DSFG_OBECNY_AdrInstE3)
                    {
                        if (!host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE3, DisplayMode.FieldIndex.Char).HasError)
                        {
                            ((DSFGKLIENTDATA)this.currentObject).instE_addresses[2] = (char)host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE3, DisplayMode.FieldIndex.Char).Value;
                        }
                    }
                    if (Object == this.Txt_DSFG_OBECNY_AdrInstE4)
                    {
                        if (!host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE4, DisplayMode.FieldIndex.Char).HasError)
                        {
                            ((DSFGKLIENTDATA)this.currentObject).instE_addresses[3] = (char)host.ValidateTextBox(this.Txt_DSFG_OBECNY_AdrInstE4, DisplayMode.FieldIndex.Char).Value;
                        }
                    }

                    // ZentraleID slots are mapped by box suffix: lo to index 0, hi to 1, w2 to 2
                    // and w3 to 3. Each slot takes the text without a check.
                    if (Object == this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_hi)
                    {
                        ((DSFGKLIENTDATA)this.currentObject).ZentraleID[1] = this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_hi.Text;
                    }
                    if (Object == this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_lo)
                    {
                        ((DSFGKLIENTDATA)this.currentObject).ZentraleID[0] = this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_lo.Text;
                    }
                    if (Object == this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_w2)
                    {
                        ((DSFGKLIENTDATA)this.currentObject).ZentraleID[2] = this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_w2.Text;
                    }
                    if (Object == this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_w3)
                    {
                        ((DSFGKLIENTDATA)this.currentObject).ZentraleID[3] = this.Txt_DSFG_OBECNY_MestoUlozeniZentraleID_w3.Text;
                    }
                    // busIdentification takes the box text as it is, including empty text.
                    if (Object == this.Txt_DSFG_OBECNY_MestoUlozeniDsfgIdentifikace)
                    {
                        ((DSFGKLIENTDATA)this.currentObject).busIdentification = this.Txt_DSFG_OBECNY_MestoUlozeniDsfgIdentifikace.Text;
                    }

                    // Archive group names fill archGroupNames indexes 0 and 1 without a check.
                    if (Object == this.txt_GrupNazev_DSFG_OBECNY1)
                    {
                        ((DSFGKLIENTDATA)this.currentObject).archGroupNames[0] = this.txt_GrupNazev_DSFG_OBECNY1.Text;
                    }

                    if (Object == this.txt_GrupNazev_DSFG_OBECNY2)
                    {
                        ((DSFGKLIENTDATA)this.currentObject).archGroupNames[1] = this.txt_GrupNazev_DSFG_OBECNY2.Text;
                    }

                    // CRC_seed is parsed in Hex16 mode before being narrowed to ushort.
                    if (Object == this.txt_CRCInit_DSFG_OBECNY)
                    {
                        if (!host.ValidateTextBox(this.txt_CRCInit_DSFG_OBECNY, DisplayMode.FieldIndex.Hex16).HasError)
                        {
                            ((DSFGKLIENTDATA)this.currentObject).CRC_seed = (ushort)host.ValidateTextBox(this.txt_CRCInit_DSFG_OBECNY, DisplayMode.FieldIndex.Hex16).Value;
                        }
                    }

                    // GPRS_maxPaketSize is checked as UInt16.
                    if (Object == this.txt_DSFG_OBECNY_MaxRamce)
                    {
                        if (!host.ValidateTextBox(this.txt_DSFG_OBECNY_MaxRamce, DisplayMode.FieldIndex.UInt16).HasError)
                        {
                            ((DSFGKLIENTDATA)this.currentObject).GPRS_maxPaketSize = (ushort)host.ValidateTextBox(this.txt_DSFG_OBECNY_MaxRamce, DisplayMode.FieldIndex.UInt16).Value;
                        }
                    }

                    // Push settings are written into the pushSetupData entry at
                    // this.selectedIndex. That selection is set outside this handler and also
                    // picks the profile in the call-map branch below.
                    if (Object == this.txt_COSEM_OBECNY_PP_TimeForStart)
                    {
                        if (!host.ValidateTextBox(this.txt_COSEM_OBECNY_PP_TimeForStart, DisplayMode.FieldIndex.UInt16).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).pushSetupData[this.selectedIndex].startDelay = (ushort)host.ValidateTextBox(this.txt_COSEM_OBECNY_PP_TimeForStart, DisplayMode.FieldIndex.UInt16).Value;
                        }
                    }

                    if (Object == this.txt_COSEM_OBECNY_PP_TimeForReply)
                    {
                        if (!host.ValidateTextBox(this.txt_COSEM_OBECNY_PP_TimeForReply, DisplayMode.FieldIndex.UInt16).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).pushSetupData[this.selectedIndex].repetitionDelay = (ushort)host.ValidateTextBox(this.txt_COSEM_OBECNY_PP_TimeForReply, DisplayMode.FieldIndex.UInt16).Value;
                        }
                    }

                    // numberOfRetries of the selected push entry is checked in Byte mode.
                    if (Object == this.txt_COSEM_PP_PocetOpakovani)
                    {
                        if (!host.ValidateTextBox(this.txt_COSEM_PP_PocetOpakovani, DisplayMode.FieldIndex.Byte).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).pushSetupData[this.selectedIndex].numberOfRetries = (byte)host.ValidateTextBox(this.txt_COSEM_PP_PocetOpakovani, DisplayMode.FieldIndex.Byte).Value;
                        }
                    }

                    // Both boxes of IM_assocLockSetup share one outer test. ExpiraceAssoc is
                    // parsed in BinaryByte mode into permission, and AS_CasPrekroceni is parsed as
                    // UInt32 into preset_duration_s.
                    if (Object == this.txt_COSEM_OBECNY_AS_CasPrekroceni || Object == this.txt_COSEM_OBECNY_ExpiraceAssoc)
                    {
                        if (Object == this.txt_COSEM_OBECNY_ExpiraceAssoc && !host.ValidateTextBox(this.txt_COSEM_OBECNY_ExpiraceAssoc, DisplayMode.FieldIndex.BinaryByte).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).IM_assocLockSetup.permission = (byte)host.ValidateTextBox(this.txt_COSEM_OBECNY_ExpiraceAssoc, DisplayMode.FieldIndex.BinaryByte).Value;
                        }
                        if (Object == this.txt_COSEM_OBECNY_AS_CasPrekroceni && !host.ValidateTextBox(this.txt_COSEM_OBECNY_AS_CasPrekroceni, DisplayMode.FieldIndex.UInt32).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).IM_assocLockSetup.preset_duration_s = (uint)host.ValidateTextBox(this.txt_COSEM_OBECNY_AS_CasPrekroceni, DisplayMode.FieldIndex.UInt32).Value;
                        }
                    }

                    // orphanedThreshold is checked as UInt16.
                    if (Object == this.txt_COSEM_OBECNY_orphanedThreshold)
                    {
                        if (!host.ValidateTextBox(this.txt_COSEM_OBECNY_orphanedThreshold, DisplayMode.FieldIndex.UInt16).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).orphanedThreshold = (ushort)host.ValidateTextBox(this.txt_COSEM_OBECNY_orphanedThreshold, DisplayMode.FieldIndex.UInt16).Value;
                        }
                    }

                    // The two frameCounterThresholds use different widths: high_threshold is
                    // UInt32, while low_threshold is only a Byte.
                    if (Object == this.txt_COSEM_OBECNY_FrameCounterTreshhold_hi)
                    {
                        if (!host.ValidateTextBox(this.txt_COSEM_OBECNY_FrameCounterTreshhold_hi, DisplayMode.FieldIndex.UInt32).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).frameCounterThresholds.high_threshold = (UInt32)host.ValidateTextBox(this.txt_COSEM_OBECNY_FrameCounterTreshhold_hi, DisplayMode.FieldIndex.UInt32).Value;
                        }
                    }

                    if (Object == this.txt_COSEM_OBECNY_FrameCounterTreshhold_low)
                    {
                        if (!host.ValidateTextBox(this.txt_COSEM_OBECNY_FrameCounterTreshhold_low, DisplayMode.FieldIndex.Byte).HasError)
                        {
                            ((DLMSSERVERDATA)this.currentObject).frameCounterThresholds.low_threshold = (byte)host.ValidateTextBox(this.txt_COSEM_OBECNY_FrameCounterTreshhold_low, DisplayMode.FieldIndex.Byte).Value;
                        }
                    }


                    // Despite its name, this box edits KomunikacniKontakt in the call map returned
                    // by FindObjectTypCislo((TYP)89, 0). Every map entry whose Bit_Profil equals
                    // selectedIndex receives the same text, checked according to that entry's
                    // Bit_Kanal.
                    if (Object == this.txt_KURZY_BarTlak)
                    {
                        VOLANIMAPADATA VolaniPortMap = (VOLANIMAPADATA)this.ParamTree.FindObjectTypCislo((TYP)89, 0);
                        // If the map cannot be found, a warning is shown and nothing is stored.
                        if (VolaniPortMap != null)
                        {
                            for (int i = 0; i < VolaniPortMap.MapaHodnot.Count; i++)
                            {
                                if (VolaniPortMap.MapaHodnot[i].Bit_Profil == selectedIndex)
                                {
                                    switch (VolaniPortMap.MapaHodnot[i].Bit_Kanal)
                                    {
                                        // Channel values 2 and 5 require an address with a port,
                                        // value 4 requires an address without one, and any other
                                        // channel takes the text unchecked. A refused entry leaves
                                        // that entry's contact unchanged, and the loop moves on to
                                        // the next matching entry.
                                        case (KOMUNIKACNIKANAL)2:
                                        case (KOMUNIKACNIKANAL)5:
                                        {
                                            if (!host.ValidateTextBox(this.txt_KURZY_BarTlak, DisplayMode.FieldIndex.IpAddressWithPort).HasError)
                                            {
                                                VolaniPortMap.MapaHodnot[i].KomunikacniKontakt = this.txt_KURZY_BarTlak.Text;
                                            }
                                            break;
                                        }
                                        case (KOMUNIKACNIKANAL)4:
                                        {
                                            if (!host.ValidateTextBox(this.txt_KURZY_BarTlak, DisplayMode.FieldIndex.IpAddress).HasError)
                                            {
                                                VolaniPortMap.MapaHodnot[i].KomunikacniKontakt = this.txt_KURZY_BarTlak.Text;
                                            }
                                            break;
                                        }
                                        default:
                                        {
                                            VolaniPortMap.MapaHodnot[i].KomunikacniKontakt = this.txt_KURZY_BarTlak.Text;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            host.ShowMessage($"{CommonCore.Properties.Resources.sMapaVolani}{CommonCore.Properties.Resources.sNenalezeno}");
                        }
                    }

                    // Preteceni of TIMERDATA is checked in UInt32 mode, and empty text is skipped.
                    if (Object == this.overflowTextBox && overflowTextBox.Text != string.Empty && !host.ValidateTextBox(this.overflowTextBox, DisplayMode.FieldIndex.UInt32).HasError)
                    {
                        ((TIMERDATA)this.currentObject).Preteceni = (uint)host.ValidateTextBox(this.overflowTextBox, DisplayMode.FieldIndex.UInt32).Value;
                    }

                }
                // ApplyTextEdit runs for every focused box, including boxes no branch above
                // handles, and only after those branches have written their values.
                if (((TextBox)Object).IsFocused)
                {
                    ApplyTextEdit(Object, false);
                }
            }
            catch (Exception AccExc)
            {
                // The handler shows the message and returns normally. isDirty stays set, and any
                // assignment made before the exception is kept.
                host.ShowError(AccExc.Message);
            }
            // This check sits outside the try and the focus test, so it also runs after an
            // exception and when the path text is changed by code. A focused path edit therefore
            // validates twice, once in its own branch and once here.
            if (Object == this.pathTextBox)
            {
                this.ValidateRequiredField();
            }
        }

    }
}
