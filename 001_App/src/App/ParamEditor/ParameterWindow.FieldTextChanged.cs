/*
 * Copies each edit in the parameter window's text boxes into the model behind it: the selected
 * parameter object, the shared ParamTree.SystemData, currentEquation, or call-map entries of the
 * host's current node. A change counts only while its box has focus. The handler marks the window
 * dirty, tests the sender against each box in turn, and stores numeric fields only when
 * hostWindow.ValidateTextBox does not mark them invalid. Some values are scaled by per-unit
 * offsets and factors, and some edits also update labels, the composition summary or refreshes.
 * Afterwards ApplyTextBoxChange runs if focus remains, exceptions go to ShowError, and
 * ValidateName rechecks NameTextBox3.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window, System.Windows.Markup.IComponentConnector
    {
           //+ hlavní obsluha hodnot TextChanged ----------------
           internal void OnFieldTextChanged(object k, TextChangedEventArgs q)
           {
 #pragma warning disable 0168
               // Every step sits inside this try. A wrong cast of the sender or of SelectedObject,
               // a failed unboxing of a validated Value, a bad index, or a Convert overflow ends
               // the pass with a message from the catch. None of these escapes the event.
               try
               {

               // Only a box that holds keyboard focus is processed. Code below sets Text on other
               // boxes, such as the reciprocal written into SecondaryTextBox or PrimaryTextBox.
               // That raises TextChanged on an unfocused box, and if the event routes here it
               // stops at this check instead of writing the model a second time.
               if (((TextBox)k).IsFocused)
               {
                   // Set for every focused edit before any branch is tested. The window therefore
                   // counts as changed even when the text fails validation or no branch matches
                   // the sender.
                   IsDirty = true;

                   // All units branches need non-empty text, so clearing the box leaves the
                   // previous Jednotky in place. Only the CITACDATA branch also rebuilds the
                   // flow-limit labels and calls ShowUnitInfo.
                   if (k == UnitsTextBox && SelectedObject is CITACDATA && UnitsTextBox.Text != string.Empty)
                   {
                       ((CITACDATA)SelectedObject).Jednotky = UnitsTextBox.Text;
                       // Called right after Jednotky is assigned and before the labels are
                       // rebuilt, so PrepisDoOdvozeneVeliciny already sees the new units string.
                       ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);

                       // With units text "m3" the primary label reads "[m3]". The char brackets
                       // concatenate with the string, so the result is text, not a number.
                       PrimaryLabel.Content = '[' + UnitsTextBox.Text + ']';
                       // The secondary label joins the units, a slash and the localized LRS.Cr1
                       // text. For "m3" it reads "m3/" followed by that text.
                       SecondaryLabel.Content = UnitsTextBox.Text + '/' + CommonCore.Localization.LRS.Cr1;
                       // The minimum-flow label copies the maximum label's content, so both limits
                       // always show the same GetFlowUnits result.
                       maxFlowUnitsLabel.Content = '[' + GetFlowUnits((CITACDATA)SelectedObject) + ']';
                       minFlowUnitsLabel.Content = maxFlowUnitsLabel.Content;
                       // Runs last, after Jednotky and all labels are set, so it works from the
                       // updated object.
                       ShowUnitInfo((CITACDATA)SelectedObject);
                   }

                   // Same units update for IMPVYSTUPDATA. Here the two labels are set before
                   // PrepisDoOdvozeneVeliciny, and no flow labels or unit info are touched.
                   if (k == UnitsTextBox && SelectedObject is IMPVYSTUPDATA && UnitsTextBox.Text != string.Empty)
                   {
                       ((IMPVYSTUPDATA)SelectedObject).Jednotky = UnitsTextBox.Text;
                       PrimaryLabel.Content = '[' + UnitsTextBox.Text + ']';
                       SecondaryLabel.Content = UnitsTextBox.Text + '/' + CommonCore.Localization.LRS.Cr1;
                       ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                   }
                   // PRUTOKDATA only gets the units string and the derived update; its labels stay
                   // as they are.
                   if (k == UnitsTextBox && SelectedObject is PRUTOKDATA && UnitsTextBox.Text != string.Empty)
                   {
                       ((PRUTOKDATA)SelectedObject).Jednotky = UnitsTextBox.Text;
                       ParamTree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                   }

                   // PrimaryTextBox and SecondaryTextBox are reciprocal views of one value. The
                   // primary entry becomes DigitZakladni, and its reciprocal is shown in the
                   // secondary box: entering 4 stores 4 and shows 0.25. Entering 0 yields an
                   // infinite reciprocal, since double division raises no exception.
                   // SelectedObject is cast to CITACDIGITYDATA without a type test, so any other
                   // type ends in the catch.
                   if (k == PrimaryTextBox && PrimaryTextBox.Text != string.Empty && hostWindow.ValidateTextBox(PrimaryTextBox, AppConstants.FieldRole.Double).IsInvalid == false)
                   {
                       ((CITACDIGITYDATA)SelectedObject).DigitZakladni = (double)hostWindow.ValidateTextBox(PrimaryTextBox, AppConstants.FieldRole.Double).Value;
                       SecondaryTextBox.Text = (1.0 / (double)hostWindow.ValidateTextBox(PrimaryTextBox, AppConstants.FieldRole.Double).Value).ToString();
                       // ApplyDigitValue receives the same primary number that was just stored in
                       // DigitZakladni.
                       ApplyDigitValue((double)hostWindow.ValidateTextBox(PrimaryTextBox, AppConstants.FieldRole.Double).Value);
                   }

                   // The reverse path: a secondary entry of 0.25 stores DigitZakladni as 4.0 and
                   // writes "4" into the primary box.
                   if (k == SecondaryTextBox && SecondaryTextBox.Text != string.Empty && hostWindow.ValidateTextBox(SecondaryTextBox, AppConstants.FieldRole.Double).IsInvalid == false)
                   {
                       ((CITACDIGITYDATA)SelectedObject).DigitZakladni = (1.0 / (double)hostWindow.ValidateTextBox(SecondaryTextBox, AppConstants.FieldRole.Double).Value);
                       // The primary box is filled before ApplyDigitValue reads it back through
                       // ValidateTextBox. With these two lines swapped, ApplyDigitValue would get
                       // the primary box's previous value.
                       PrimaryTextBox.Text = (1.0 / (double)hostWindow.ValidateTextBox(SecondaryTextBox, AppConstants.FieldRole.Double).Value).ToString();
                       ApplyDigitValue((double)hostWindow.ValidateTextBox(PrimaryTextBox, AppConstants.FieldRole.Double).Value);
                   }

                   // Float-validated digit value. Only a PRUTOKDATA selection takes it; for any
                   // other selected type the edit changes nothing.
                   if (k == DigitsTextBox && hostWindow.ValidateTextBox(DigitsTextBox, AppConstants.FieldRole.Float).IsInvalid == false && DigitsTextBox.Text != string.Empty)
                   {
                       // This type test guards the cast, unlike most branches, so a different
                       // selection does not raise an exception here.
                       if (SelectedObject is PRUTOKDATA)
                       {
                           ((PRUTOKDATA)SelectedObject).DigitZakladni = (float)hostWindow.ValidateTextBox(DigitsTextBox, AppConstants.FieldRole.Float).Value;
                       }
                   }

                   // Stored as plain text with no validation; an empty box keeps the previous
                   // value.
                   if (k == DirectionTextBox && DirectionTextBox.Text != string.Empty)
                   {
                       ((CITACDATA)SelectedObject).VyrobniCisloPlynomeru = DirectionTextBox.Text;
                   }

                   // Maximum and minimum flow come from separate boxes. Each is written only when
                   // its own text is non-empty and valid as a float, and nothing here compares the
                   // two.
                   if (k == LimitTextBox1 && LimitTextBox1.Text != string.Empty && hostWindow.ValidateTextBox(LimitTextBox1, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ((CITACDATA)SelectedObject).MaxPrutok = (float)hostWindow.ValidateTextBox(LimitTextBox1, AppConstants.FieldRole.Float).Value;
                   }

                   if (k == LimitTextBox2 && LimitTextBox2.Text != string.Empty && hostWindow.ValidateTextBox(LimitTextBox2, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ((CITACDATA)SelectedObject).MinPrutok = (float)hostWindow.ValidateTextBox(LimitTextBox2, AppConstants.FieldRole.Float).Value;
                   }

                   // Validated under the UInt16 role and unboxed directly to ushort for
                   // CasRozbehDobeh.
                   if (k == ExtraTextBox && ExtraTextBox.Text != string.Empty && hostWindow.ValidateTextBox(ExtraTextBox, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((CITACDATA)SelectedObject).CasRozbehDobeh = (ushort)hostWindow.ValidateTextBox(ExtraTextBox, AppConstants.FieldRole.UInt16).Value;
                   }

                   // The replacement pressure entry is converted from the unit of the chosen
                   // pressure source into the stored scale. A null SelectedItem on
                   // pressureSourceCombo makes the cast chain throw, which lands in the catch.
                   if (k == replacementPressureTextBox && replacementPressureTextBox.Text != string.Empty && hostWindow.ValidateTextBox(replacementPressureTextBox, AppConstants.FieldRole.Double).IsInvalid == false)
                   {
                       UNIT typ = default(UNIT);
                       ANALOGDATA adresa = null;
                       // A non-null Tag on the chosen combo item is an ANALOGDATA source. Its
                       // TypJednotky selects the conversion, and the object itself becomes the
                       // pressure data address.
                       if (((ComboBoxItem)(pressureSourceCombo.SelectedItem)).Tag != null)
                       {
                           typ = ((ANALOGDATA)((ComboBoxItem)(pressureSourceCombo.SelectedItem)).Tag).TypJednotky;
                           adresa = ((ANALOGDATA)((ComboBoxItem)(pressureSourceCombo.SelectedItem)).Tag);
                       }
                       else
                       {
                           // With no source in the Tag, the system default pressure unit drives
                           // the conversion and the address is cleared to null.
                           typ = ParamTree.SystemData.TypTlakDefaultJednotka;
                           adresa = null;
                       }

                       // Stored value = (entry - OffsetJednotek[typ]) / DigitJednotek[typ]. With
                       // offset 0 and factor 0.5, an entry of 3 becomes 6. The double passes
                       // through ToString and Convert.ToSingle, both using the current culture, to
                       // reach the float NahradniTlak.
                       string data = (((double)hostWindow.ValidateTextBox(replacementPressureTextBox, AppConstants.FieldRole.Double).Value - Constants.OffsetJednotek[typ]) / Constants.DigitJednotek[typ]).ToString();
                       ((KOEFPREPDATA)SelectedObject).AdresaDatTlaku.Update(adresa);
                       ((KOEFPREPDATA)SelectedObject).NahradniTlak = Convert.ToSingle(data);
                   }

                   // Same pattern for replacement temperature, using temperatureSourceCombo and
                   // falling back to the system default temperature unit.
                   if (k == replacementTemperatureTextBox && replacementTemperatureTextBox.Text != string.Empty && hostWindow.ValidateTextBox(replacementTemperatureTextBox, AppConstants.FieldRole.Double).IsInvalid == false)
                   {
                       UNIT typ = default(UNIT);
                       ANALOGDATA adresa = null;
                       if (((ComboBoxItem)(temperatureSourceCombo.SelectedItem)).Tag != null)
                       {
                           typ = ((ANALOGDATA)((ComboBoxItem)(temperatureSourceCombo.SelectedItem)).Tag).TypJednotky;
                           adresa = ((ANALOGDATA)((ComboBoxItem)(temperatureSourceCombo.SelectedItem)).Tag);
                       }
                       else
                       {
                           typ = ParamTree.SystemData.TypTeplotaDefaultJednotka;
                           adresa = null;
                       }

                       // Example: with offset 10 and factor 2, an entry of 30 is stored as (30 -
                       // 10) / 2 = 10. The address is updated from the same combo choice that
                       // picked the unit.
                       string data = (((double)hostWindow.ValidateTextBox(replacementTemperatureTextBox, AppConstants.FieldRole.Double).Value - Constants.OffsetJednotek[typ]) / Constants.DigitJednotek[typ]).ToString();
                       ((KOEFPREPDATA)SelectedObject).AdresaDatTeploty.Update(adresa);
                       ((KOEFPREPDATA)SelectedObject).NahradniTeplota = Convert.ToSingle(data);
                   }

                   // Compressibility is stored as entered, without the offset and factor
                   // conversion used for pressure and temperature.
                   if (k == replacementCompressibilityTextBox && replacementCompressibilityTextBox.Text != string.Empty && hostWindow.ValidateTextBox(replacementCompressibilityTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ((KOEFPREPDATA)SelectedObject).NahradniKompresibilita = (float)hostWindow.ValidateTextBox(replacementCompressibilityTextBox, AppConstants.FieldRole.Float).Value;
                   }

                   // The modem string fields from here on are copied verbatim on every keystroke,
                   // empty text included. Each cast assumes SelectedObject is MODEMDATA.
                   if (k == PinTextBox)
                   {
                       ((MODEMDATA)SelectedObject).PIN = PinTextBox.Text;
                   }

                   if (k == IdTextBox)
                   {
                       ((MODEMDATA)SelectedObject).Heslo = IdTextBox.Text;
                   }

                   if (k == DescriptionTextBox)
                   {
                       ((MODEMDATA)SelectedObject).UzivatelskeJmeno = DescriptionTextBox.Text;
                   }

                   if (k == NameTextBox2)
                   {
                       // When rawInitCheckBox is checked, the box holds the whole init string.
                       // Otherwise it holds only the middle part, wrapped between the stored
                       // FirstLabel and ThirdLabel: with FirstLabel "A", text "B" and ThirdLabel
                       // "C", the stored string is "ABC".
                       if (rawInitCheckBox.IsChecked == true)
                       {
                           ((MODEMDATA)SelectedObject).SpecialInicializace = NameTextBox2.Text;
                       }
                       else
                       {
                           ((MODEMDATA)SelectedObject).SpecialInicializace = specialInitState.FirstLabel + NameTextBox2.Text + specialInitState.ThirdLabel;
                       }
                       // ParseInitString splits the stored string back into three parts through
                       // the ref arguments. specialInitState then follows the string just saved,
                       // whichever mode built it.
                       ParseInitString(((MODEMDATA)SelectedObject).SpecialInicializace, ref specialInitState.FirstLabel, ref specialInitState.SecondLabel, ref specialInitState.ThirdLabel);
                   }

                   // The four modem command strings below each map one box to one MODEMDATA
                   // property. None has a check, so an empty box stores an empty command.
                   if (k == NetworkTextBox1)
                   {
                       ((MODEMDATA)SelectedObject).ModemInicializace = NetworkTextBox1.Text;
                   }

                   if (k == NetworkTextBox4)
                   {
                       ((MODEMDATA)SelectedObject).ModemVytoceni = NetworkTextBox4.Text;
                   }

                   if (k == NetworkTextBox2)
                   {
                       ((MODEMDATA)SelectedObject).ModemZaveseni = NetworkTextBox2.Text;
                   }

                   if (k == NetworkTextBox3)
                   {
                       ((MODEMDATA)SelectedObject).ModemPrikazovyRezim = NetworkTextBox3.Text;
                   }

                   if (k == ConnectionTextBox1)
                   {
                       ((MODEMDATA)SelectedObject).ModemCisloSIM = ConnectionTextBox1.Text;
                   }

                   if (k == UserTextBox)
                   {
                       ((MODEMDATA)SelectedObject).CislaSMS = UserTextBox.Text;
                   }

                   // The full text goes into the address property, and ElgasConvert.ParsePort
                   // takes the port from the same text. Address and port thus always come from one
                   // entry.
                   if (k == AddressTextBox)
                   {
                       ((MODEMDATA)SelectedObject).IPAdresaAlarm = AddressTextBox.Text;
                       ((MODEMDATA)SelectedObject).SWPortAlarm = ElgasConvert.ParsePort(AddressTextBox.Text);
                   }

                   // Same address-and-port pair, stored into the registration properties.
                   if (k == LogPeriodTextBox)
                   {
                       ((MODEMDATA)SelectedObject).IPAdresaRegistrace = LogPeriodTextBox.Text;
                       ((MODEMDATA)SelectedObject).SWPortRegistrace = ElgasConvert.ParsePort(LogPeriodTextBox.Text);
                   }

                   // Three DAESUNGKLIENTDATA endpoints follow the same pattern. Each box fills one
                   // address and the port parsed from it.
                   if (k == RangeTextBoxA)
                   {
                       ((DAESUNGKLIENTDATA)SelectedObject).IPAdresaQDT = RangeTextBoxA.Text;
                       ((DAESUNGKLIENTDATA)SelectedObject).IPPortQDT = ElgasConvert.ParsePort(RangeTextBoxA.Text);
                   }

                   if (k == RangeTextBoxB)
                   {
                       ((DAESUNGKLIENTDATA)SelectedObject).IPAdresaBS = RangeTextBoxB.Text;
                       ((DAESUNGKLIENTDATA)SelectedObject).IPPortBS = ElgasConvert.ParsePort(RangeTextBoxB.Text);
                   }

                   if (k == RangeTextBoxC)
                   {
                       ((DAESUNGKLIENTDATA)SelectedObject).IPAdresaLWM2M = RangeTextBoxC.Text;
                       ((DAESUNGKLIENTDATA)SelectedObject).IPPortLWM2M = ElgasConvert.ParsePort(RangeTextBoxC.Text);
                   }

                   // Only the ping address is kept; unlike the endpoints above, no port is parsed.
                   if (k == LogLimitTextBox2)
                   {
                       ((MODEMDATA)SelectedObject).IPAdresaPing = LogLimitTextBox2.Text;
                   }

                   // These modem numbers have no empty-text test. Whether an empty box is stored
                   // depends only on what ValidateTextBox reports for it.
                   if (k == PortTextBox && hostWindow.ValidateTextBox(PortTextBox, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((MODEMDATA)SelectedObject).ListeningPort = (ushort)hostWindow.ValidateTextBox(PortTextBox, AppConstants.FieldRole.UInt16).Value;
                   }

                   // PLMN is validated under UInt32 and EARFCN under UInt16, matching the types
                   // they are unboxed into. A mismatched role would make the unboxing throw.
                   if (k == ConnectionTextBox2 && hostWindow.ValidateTextBox(ConnectionTextBox2, AppConstants.FieldRole.UInt32).IsInvalid == false)
                   {
                       ((MODEMDATA)SelectedObject).PLMN = (uint)hostWindow.ValidateTextBox(ConnectionTextBox2, AppConstants.FieldRole.UInt32).Value;
                   }

                   if (k == ConnectionTextBox3 && hostWindow.ValidateTextBox(ConnectionTextBox3, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((MODEMDATA)SelectedObject).EARFCN = (ushort)hostWindow.ValidateTextBox(ConnectionTextBox3, AppConstants.FieldRole.UInt16).Value;
                   }

                   // Validated under the Byte role and unboxed directly to byte for band.
                   if (k == ConnectionTextBox4 && hostWindow.ValidateTextBox(ConnectionTextBox4, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((MODEMDATA)SelectedObject).band = (byte)hostWindow.ValidateTextBox(ConnectionTextBox4, AppConstants.FieldRole.Byte).Value;
                   }

                   //Nastaveni->Vypocty
                   if (k == ValueTextBoxA && hostWindow.ValidateTextBox(ValueTextBoxA, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Here the stored value is (entry - offset) / factor. With factor 2 and
                       // offset 1, an entry of 10 is stored as 4.5.
                       ParamTree.SystemData.BarometrickyTlak = Convert.ToSingle(((float)hostWindow.ValidateTextBox(ValueTextBoxA, AppConstants.FieldRole.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]);
                   }

                   if (k == ValueTextBoxB && hostWindow.ValidateTextBox(ValueTextBoxB, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Same form as the barometric pressure ((entry - offset) / factor), using the
                       // default altitude unit.
                       ParamTree.SystemData.Vyska = Convert.ToSingle(((float)hostWindow.ValidateTextBox(ValueTextBoxB, AppConstants.FieldRole.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypVyskaDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypVyskaDefaultJednotka]);
                   }

                   if (k == CalorificTextBox && hostWindow.ValidateTextBox(CalorificTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Same form ((entry - offset) / factor), using the default unit for calorific
                       // value.
                       ParamTree.SystemData.SpalneTeplo = Convert.ToSingle(((float)hostWindow.ValidateTextBox(CalorificTextBox, AppConstants.FieldRole.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
                   }

                   if (k == HutnotaTextBox && hostWindow.ValidateTextBox(HutnotaTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Hutnota is stored as entered, with no offset and factor conversion,
                       // unlike the values just above.
                       ParamTree.SystemData.Hutnota = Convert.ToSingle((float)hostWindow.ValidateTextBox(HutnotaTextBox, AppConstants.FieldRole.Float).Value);
                   }

                   if (k == HeaderRowTextBox && hostWindow.ValidateTextBox(HeaderRowTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Each gas-component box writes one SystemData share, then calls
                       // UpdateCompositionSummary. The summary is therefore rebuilt from values
                       // that already include this edit.
                       ParamTree.SystemData.C1H4 = (float)hostWindow.ValidateTextBox(HeaderRowTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == MoistureTextBox && hostWindow.ValidateTextBox(MoistureTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Go by the assigned property, not the box name: the pairing of box to
                       // component is defined only by these lines.
                       ParamTree.SystemData.N2_H2 = (float)hostWindow.ValidateTextBox(MoistureTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == AshTextBox && hostWindow.ValidateTextBox(AshTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Same store-then-summarize step for CO2.
                       ParamTree.SystemData.CO2 = (float)hostWindow.ValidateTextBox(AshTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == VolatileTextBox && hostWindow.ValidateTextBox(VolatileTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.C2H6 = (float)hostWindow.ValidateTextBox(VolatileTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == CarbonTextBox && hostWindow.ValidateTextBox(CarbonTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Same rule: only a float-valid entry changes C3H8 and refreshes the
                       // summary; invalid text leaves both untouched.
                       ParamTree.SystemData.C3H8 = (float)hostWindow.ValidateTextBox(CarbonTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == HydrogenTextBox && hostWindow.ValidateTextBox(HydrogenTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.H2O = (float)hostWindow.ValidateTextBox(HydrogenTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == NitrogenTextBox && hostWindow.ValidateTextBox(NitrogenTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.H2S = (float)hostWindow.ValidateTextBox(NitrogenTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == SulphurTextBox && hostWindow.ValidateTextBox(SulphurTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // H2 follows the same store-then-summarize order.
                       ParamTree.SystemData.H2 = (float)hostWindow.ValidateTextBox(SulphurTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == OxygenTextBox && hostWindow.ValidateTextBox(OxygenTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.CO = (float)hostWindow.ValidateTextBox(OxygenTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == ChlorineTextBox && hostWindow.ValidateTextBox(ChlorineTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.O2 = (float)hostWindow.ValidateTextBox(ChlorineTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == WaterTextBox && hostWindow.ValidateTextBox(WaterTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.iC4H10 = (float)hostWindow.ValidateTextBox(WaterTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == ValueRowTextBox && hostWindow.ValidateTextBox(ValueRowTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Same rule for nC4H10, which comes from ValueRowTextBox.
                       ParamTree.SystemData.nC4H10 = (float)hostWindow.ValidateTextBox(ValueRowTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == FactorTextBox && hostWindow.ValidateTextBox(FactorTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.iC5H12 = (float)hostWindow.ValidateTextBox(FactorTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == CorrectionRowTextBox && hostWindow.ValidateTextBox(CorrectionRowTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.nC5H12 = (float)hostWindow.ValidateTextBox(CorrectionRowTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == LimitRowTextBox && hostWindow.ValidateTextBox(LimitRowTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.C6H14 = (float)hostWindow.ValidateTextBox(LimitRowTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == TemperatureTextBox && hostWindow.ValidateTextBox(TemperatureTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // C7H16 comes from TemperatureTextBox; the pairing again follows the
                       // assigned property.
                       ParamTree.SystemData.C7H16 = (float)hostWindow.ValidateTextBox(TemperatureTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == PressureTextBox && hostWindow.ValidateTextBox(PressureTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.C8H18 = (float)hostWindow.ValidateTextBox(PressureTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == DensityTextBox && hostWindow.ValidateTextBox(DensityTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.C9H20 = (float)hostWindow.ValidateTextBox(DensityTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == RatioTextBox && hostWindow.ValidateTextBox(RatioTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // The heavier components up to C10H22 each refresh the summary after their
                       // own write.
                       ParamTree.SystemData.C10H22 = (float)hostWindow.ValidateTextBox(RatioTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == heliumTextBox && hostWindow.ValidateTextBox(heliumTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Helium and argon follow the same rule as the hydrocarbons: store, then
                       // refresh the summary.
                       ParamTree.SystemData.He = (float)hostWindow.ValidateTextBox(heliumTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == argonTextBox && hostWindow.ValidateTextBox(argonTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.Ar = (float)hostWindow.ValidateTextBox(argonTextBox, AppConstants.FieldRole.Float).Value;
                       UpdateCompositionSummary();
                   }

                   if (k == CorrectionTextBox1 && hostWindow.ValidateTextBox(CorrectionTextBox1, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Both numbered reference temperatures are stored as entered.
                       // VztaznaTeplota further down is converted with the default temperature
                       // unit instead.
                       ParamTree.SystemData.VztaznaTeplota1 = (float)hostWindow.ValidateTextBox(CorrectionTextBox1, AppConstants.FieldRole.Float).Value;
                   }

                   if (k == CorrectionTextBox2 && hostWindow.ValidateTextBox(CorrectionTextBox2, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ParamTree.SystemData.VztaznaTeplota2 = (float)hostWindow.ValidateTextBox(CorrectionTextBox2, AppConstants.FieldRole.Float).Value;
                   }

                   //Nastaveni->Stanice
                   if (k == KeyTextBox)
                   {
                       // An empty name is ignored and the old NazevStanice kept.
                       if (KeyTextBox.Text != string.Empty)
                       {
                           ParamTree.SystemData.NazevStanice = KeyTextBox.Text;
                           // The raw text is assigned first and then replaced by
                           // NazevStaniceJakoCesta, which is read after that assignment. The box
                           // is overwritten with the result, so it shows what was stored.
                           ParamTree.SystemData.NazevStanice = ParamTree.SystemData.NazevStaniceJakoCesta;
                           KeyTextBox.Text = ParamTree.SystemData.NazevStanice;
                       }
                   }

                   if (k == ValueText && ValueText.Text != string.Empty && hostWindow.ValidateTextBox(ValueText, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // UpdateDescription runs before Hodnota is assigned, so anything it reads
                       // from Hodnota is still the previous value.
                       UpdateDescription();
                       ((SETPOINTDATA)SelectedObject).Hodnota = (float)hostWindow.ValidateTextBox(ValueText, AppConstants.FieldRole.Float).Value;
                   }

                   if (k == TimeText && TimeText.Text != string.Empty && hostWindow.ValidateTextBox(TimeText, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ((SETPOINTDATA)SelectedObject).CasTrvani = Convert.ToByte((float)hostWindow.ValidateTextBox(TimeText, AppConstants.FieldRole.Float).Value);
                   }

                   // Editing either bound rebuilds the range expression once both boxes yield
                   // values. When the sender is secondValueTextBox, this block and the next both
                   // run, so BuildRangeExpression is called twice with the same pair.
                   if ((k == firstValueTextBox || k == secondValueTextBox) && firstValueTextBox.Text != string.Empty && hostWindow.ValidateTextBox(firstValueTextBox, AppConstants.FieldRole.Double).IsInvalid == false)
                   {
                       // The condition validated only the first box. These null checks make sure
                       // the second box also yields a value before both are unboxed to double.
                       if (hostWindow.ValidateTextBox(firstValueTextBox, AppConstants.FieldRole.Double).Value != null && hostWindow.ValidateTextBox(secondValueTextBox, AppConstants.FieldRole.Double).Value != null)
                       {
                           BuildRangeExpression((double)hostWindow.ValidateTextBox(firstValueTextBox, AppConstants.FieldRole.Double).Value, (double)hostWindow.ValidateTextBox(secondValueTextBox, AppConstants.FieldRole.Double).Value);
                       }
                   }

                   // This block needs the second box non-empty and valid; the first box is then
                   // only null-checked.
                   if (k == secondValueTextBox && secondValueTextBox.Text != string.Empty && hostWindow.ValidateTextBox(secondValueTextBox, AppConstants.FieldRole.Double).IsInvalid == false)
                   {
                       if (hostWindow.ValidateTextBox(firstValueTextBox, AppConstants.FieldRole.Double).Value != null && hostWindow.ValidateTextBox(secondValueTextBox, AppConstants.FieldRole.Double).Value != null)
                       {
                           BuildRangeExpression((double)hostWindow.ValidateTextBox(firstValueTextBox, AppConstants.FieldRole.Double).Value, (double)hostWindow.ValidateTextBox(secondValueTextBox, AppConstants.FieldRole.Double).Value);
                       }
                   }

                   // The SByte role admits negative hour offsets for PosunGMT.
                   if (k == TimeZoneTextBox && TimeZoneTextBox.Text != string.Empty && hostWindow.ValidateTextBox(TimeZoneTextBox, AppConstants.FieldRole.SByte).IsInvalid == false)
                   {
                       ParamTree.SystemData.PosunGMT = (sbyte)(hostWindow.ValidateTextBox(TimeZoneTextBox, AppConstants.FieldRole.SByte).Value);
                   }

                   if (k == ReferenceTextBox1 && ReferenceTextBox1.Text != string.Empty && hostWindow.ValidateTextBox(ReferenceTextBox1, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // VztaznyTlak, VztaznaTeplota and MinMezTeploty all use (entry - offset) /
                       // factor with the default pressure or temperature unit. With offset 1 and
                       // factor 2, an entry of 5 is stored as 2.
                       ParamTree.SystemData.VztaznyTlak = Convert.ToSingle(((float)hostWindow.ValidateTextBox(ReferenceTextBox1, AppConstants.FieldRole.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]);
                   }

                   if (k == CombustionTemperatureTextBox && CombustionTemperatureTextBox.Text != string.Empty && hostWindow.ValidateTextBox(CombustionTemperatureTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // Same conversion, keyed by TypTeplotaDefaultJednotka.
                       ParamTree.SystemData.VztaznaTeplota = Convert.ToSingle(((float)hostWindow.ValidateTextBox(CombustionTemperatureTextBox, AppConstants.FieldRole.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]);
                   }

                   if (k == ReferenceTextBox3 && ReferenceTextBox3.Text != string.Empty && hostWindow.ValidateTextBox(ReferenceTextBox3, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       // MinMezTeploty uses the same temperature unit as VztaznaTeplota.
                       ParamTree.SystemData.MinMezTeploty = Convert.ToSingle(((float)hostWindow.ValidateTextBox(ReferenceTextBox3, AppConstants.FieldRole.Float).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]);
                   }

                   if (k == activeTimeTextBox && activeTimeTextBox.Text != string.Empty && hostWindow.ValidateTextBox(activeTimeTextBox, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       // In short-pulse mode the entry is capped at 100 and stored doubled;
                       // otherwise it is stored as entered. An entry of 60 is stored as 120, and
                       // 150 is reset to 100 and stored as 200. The byte product is an int, and
                       // the cap keeps Convert.ToByte below its 255 limit.
                       if (((IMPVYSTUPDATA)SelectedObject).Bit_KratkyPuls)
                       {
                           // Above 100 the user is told the maximum and the box is reset to "100".
                           // The store then reads the box again through ValidateTextBox and takes
                           // the reset text.
                           if ((Convert.ToByte(hostWindow.ValidateTextBox(activeTimeTextBox, AppConstants.FieldRole.Byte).Value) > 100))
                           {
                               hostWindow.ShowMessage(CommonCore.Properties.Resources.sMax + ", " + CommonCore.Properties.Resources.sHodnota);
                               activeTimeTextBox.Text = "100";
                           }
                           ((IMPVYSTUPDATA)SelectedObject).CasSepnuti = Convert.ToByte((byte)(hostWindow.ValidateTextBox(activeTimeTextBox, AppConstants.FieldRole.Byte).Value) * 2);
                       }
                       else
                       {
                           ((IMPVYSTUPDATA)SelectedObject).CasSepnuti = (byte)(hostWindow.ValidateTextBox(activeTimeTextBox, AppConstants.FieldRole.Byte).Value);
                       }

                   }

                   // Release time is stored as entered in both pulse modes, with no doubling.
                   if (k == releaseTimeTextBox && releaseTimeTextBox.Text != string.Empty && hostWindow.ValidateTextBox(releaseTimeTextBox, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((IMPVYSTUPDATA)SelectedObject).CasRozepnuti = (byte)(hostWindow.ValidateTextBox(releaseTimeTextBox, AppConstants.FieldRole.Byte).Value);
                   }

                   // RefreshSelectedItemDisplay runs after IDVDatabazi is set, so it sees the new
                   // ID.
                   if (k == IdentifierTextBox && IdentifierTextBox.Text != string.Empty && hostWindow.ValidateTextBox(IdentifierTextBox, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((VELICINADATA)SelectedObject).IDVDatabazi = (ushort)hostWindow.ValidateTextBox(IdentifierTextBox, AppConstants.FieldRole.UInt16).Value;
                       RefreshSelectedItemDisplay();
                   }

                   if (k == InputTypeTextBox && InputTypeTextBox.Text != string.Empty && hostWindow.ValidateTextBox(InputTypeTextBox, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       // These two SystemData addresses are each followed by RefreshForObject on
                       // the current selection, after the new value is in place.
                       ParamTree.SystemData.Adresa1 = (ushort)hostWindow.ValidateTextBox(InputTypeTextBox, AppConstants.FieldRole.UInt16).Value;
                       RefreshForObject(SelectedObject);
                   }

                   if (k == FlowTypeTextBox && FlowTypeTextBox.Text != string.Empty && hostWindow.ValidateTextBox(FlowTypeTextBox, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ParamTree.SystemData.Adresa2 = (byte)hostWindow.ValidateTextBox(FlowTypeTextBox, AppConstants.FieldRole.Byte).Value;
                       // Same refresh after Adresa2, with a byte-validated entry.
                       RefreshForObject(SelectedObject);
                   }

                   // These addresses belong to the selected ELCOR2DATA, not to SystemData, and no
                   // refresh follows.
                   if (k == BackupTextBox1 && BackupTextBox1.Text != string.Empty && hostWindow.ValidateTextBox(BackupTextBox1, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((ELCOR2DATA)SelectedObject).Adresa1 = (ushort)hostWindow.ValidateTextBox(BackupTextBox1, AppConstants.FieldRole.UInt16).Value;
                   }

                   if (k == BackupTextBox2 && BackupTextBox2.Text != string.Empty && hostWindow.ValidateTextBox(BackupTextBox2, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((ELCOR2DATA)SelectedObject).Adresa = (byte)hostWindow.ValidateTextBox(BackupTextBox2, AppConstants.FieldRole.Byte).Value;
                   }

                   // Copied verbatim, empty text included.
                   if (k == ModbusTextBox)
                   {
                       ((ELCOR2DATA)SelectedObject).Heslo = ModbusTextBox.Text;
                   }

                   // The expression goes to currentEquation rather than SelectedObject. An empty
                   // box leaves the old MatVyraz.
                   if (k == ExpressionText && ExpressionText.Text != string.Empty)
                   {
                       currentEquation.MatVyraz = ExpressionText.Text;
                       RefreshSelectedItemDisplay();
                   }


                   if (k == DurationText && DurationText.Text != string.Empty && hostWindow.ValidateTextBox(DurationText, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((VELICINABINDATA)SelectedObject).CasTrvani = (byte)(hostWindow.ValidateTextBox(DurationText, AppConstants.FieldRole.Byte).Value);
                   }

                   // The alarm repeat timeout, repeat count and ping period each need non-empty
                   // text that is valid for their own width.
                   if (k == LogOptionTextBox && LogOptionTextBox.Text != string.Empty && hostWindow.ValidateTextBox(LogOptionTextBox, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((MODEMDATA)SelectedObject).TimeoutOpakovaniAlarmu = (ushort)hostWindow.ValidateTextBox(LogOptionTextBox, AppConstants.FieldRole.UInt16).Value;
                   }

                   if (k == LogOptionTextBox2 && LogOptionTextBox2.Text != string.Empty && hostWindow.ValidateTextBox(LogOptionTextBox2, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((MODEMDATA)SelectedObject).PocetOpakovaniAlarmu = (byte)(hostWindow.ValidateTextBox(LogOptionTextBox2, AppConstants.FieldRole.Byte).Value);
                   }

                   if (k == LogLimitTextBox1 && LogLimitTextBox1.Text != string.Empty && hostWindow.ValidateTextBox(LogLimitTextBox1, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((MODEMDATA)SelectedObject).PeriodaPing = (ushort)hostWindow.ValidateTextBox(LogLimitTextBox1, AppConstants.FieldRole.UInt16).Value;
                   }

                   // Both ends of the measuring range are stored separately; nothing here compares
                   // them.
                   if (k == minRangeTextBox && minRangeTextBox.Text != string.Empty && hostWindow.ValidateTextBox(minRangeTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ((ANALOGDATA)SelectedObject).MinMericiRozsah = (float)hostWindow.ValidateTextBox(minRangeTextBox, AppConstants.FieldRole.Float).Value;
                   }

                   if (k == maxRangeTextBox && maxRangeTextBox.Text != string.Empty && hostWindow.ValidateTextBox(maxRangeTextBox, AppConstants.FieldRole.Float).IsInvalid == false)
                   {
                       ((ANALOGDATA)SelectedObject).MaxMericiRozsah = (float)hostWindow.ValidateTextBox(maxRangeTextBox, AppConstants.FieldRole.Float).Value;
                   }

                   // One box serves three client types: whichever of FTPKLIENTDATA, HTTPKLIENTDATA
                   // or DAESUNGKLIENTDATA is selected gets the address and parsed port. Any other
                   // type ignores the edit. There is no empty check, so clearing the box stores
                   // empty text.
                   if (k == NameSectionTextBox)
                   {
                       if (SelectedObject is FTPKLIENTDATA)
                       {
                           ((FTPKLIENTDATA)SelectedObject).IPAdresa = NameSectionTextBox.Text;
                           ((FTPKLIENTDATA)SelectedObject).IPPort = ElgasConvert.ParsePort(NameSectionTextBox.Text);
                       }
                       if (SelectedObject is HTTPKLIENTDATA)
                       {
                           ((HTTPKLIENTDATA)SelectedObject).IPAdresa = NameSectionTextBox.Text;
                           ((HTTPKLIENTDATA)SelectedObject).IPPort = ElgasConvert.ParsePort(NameSectionTextBox.Text);
                       }
                       if (SelectedObject is DAESUNGKLIENTDATA)
                       {
                           ((DAESUNGKLIENTDATA)SelectedObject).IPAdresa = NameSectionTextBox.Text;
                           ((DAESUNGKLIENTDATA)SelectedObject).IPPort = ElgasConvert.ParsePort(NameSectionTextBox.Text);
                       }
                   }

                   // Name and password boxes write only non-empty text, and only for an FTP or
                   // HTTP client selection.
                   if (k == NameTextBoxA)
                   {
                       if (NameTextBoxA.Text != string.Empty)
                       {
                           if (SelectedObject is FTPKLIENTDATA)
                           {
                               ((FTPKLIENTDATA)SelectedObject).UzivatelskeJmeno = NameTextBoxA.Text;
                           }
                           if (SelectedObject is HTTPKLIENTDATA)
                           {
                               ((HTTPKLIENTDATA)SelectedObject).UzivatelskeJmeno = NameTextBoxA.Text;
                           }
                       }
                   }

                   if (k == NameTextBoxB)
                   {
                       if (NameTextBoxB.Text != string.Empty)
                       {
                           if (SelectedObject is FTPKLIENTDATA)
                           {
                               ((FTPKLIENTDATA)SelectedObject).UzivatelskeHeslo = NameTextBoxB.Text;
                           }
                           if (SelectedObject is HTTPKLIENTDATA)
                           {
                               ((HTTPKLIENTDATA)SelectedObject).UzivatelskeHeslo = NameTextBoxB.Text;
                           }
                       }
                   }

                   // FTPKLIENTDATA takes the text as Cesta, and HTTPKLIENTDATA as
                   // UzivatelskaAplikace.
                   if (k == NameTextBox3)
                   {
                       if (NameTextBox3.Text != string.Empty)
                       {
                           if (SelectedObject is FTPKLIENTDATA)
                           {
                               ((FTPKLIENTDATA)SelectedObject).Cesta = NameTextBox3.Text;
                           }
                           if (SelectedObject is HTTPKLIENTDATA)
                           {
                               ((HTTPKLIENTDATA)SelectedObject).UzivatelskaAplikace = NameTextBox3.Text;
                           }
                       }
                       // ValidateName runs on every focused edit of this box, empty or not, and
                       // again after the try block.
                       ValidateName();
                   }

                   // Unlike the shared boxes above, this cast has no type test, so only an FTP
                   // client selection avoids the catch.
                   if (k == NameTextBoxD)
                   {
                       if (NameTextBoxD.Text != string.Empty)
                       {
                           ((FTPKLIENTDATA)SelectedObject).NazevSouboru = NameTextBoxD.Text;
                       }
                   }

                   if (k == RangeTextBoxD)
                   {
                       if (RangeTextBoxD.Text != string.Empty)
                       {
                           ((DAESUNGKLIENTDATA)SelectedObject).LGUSerial = RangeTextBoxD.Text;
                       }
                   }

                   // The time-sync phone number and both IP addresses keep their previous values
                   // when their boxes are cleared.
                   if (k == RegionTextBox3)
                   {
                       if (RegionTextBox3.Text != string.Empty)
                       {
                           ((SYNCHRCASUDATA)SelectedObject).TelefonniCislo = RegionTextBox3.Text;
                       }
                   }

                   if (k == RegionTextBox1)
                   {
                       if (RegionTextBox1.Text != string.Empty)
                       {
                           ((SYNCHRCASUDATA)SelectedObject).IPAdresa1 = RegionTextBox1.Text;
                       }
                   }

                   if (k == RegionTextBox2)
                   {
                       if (RegionTextBox2.Text != string.Empty)
                       {
                           ((SYNCHRCASUDATA)SelectedObject).IPAdresa2 = RegionTextBox2.Text;
                       }
                   }

                   // Timeout on PRISTROJMODBUSDATA needs non-empty, byte-valid text.
                   if (k == DeviceTextBox && DeviceTextBox.Text != string.Empty && hostWindow.ValidateTextBox(DeviceTextBox, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((PRISTROJMODBUSDATA)SelectedObject).Timeout = (byte)(hostWindow.ValidateTextBox(DeviceTextBox, AppConstants.FieldRole.Byte).Value);
                   }

                   #region OPTOMIOX
                   // Clearing a codeword box clears the codeword. Non-empty text is stored, as the
                   // string form of the validated Value, only when valid under the Codeword role;
                   // invalid text keeps the old codeword.
                   if (k == DsfgTextBox9)
                   {
                       if (DsfgTextBox9.Text != string.Empty)
                       {
                           if (hostWindow.ValidateTextBox(DsfgTextBox9, AppConstants.FieldRole.Codeword).IsInvalid == false)
                           {
                               ((DSFGKLIENTDATA)SelectedObject).Codeword1 = hostWindow.ValidateTextBox(DsfgTextBox9, AppConstants.FieldRole.Codeword).Value.ToString();
                           }
                       }
                       else
                       {
                           ((DSFGKLIENTDATA)SelectedObject).Codeword1 = string.Empty;
                       }
                   }

                   if (k == DsfgTextBox10)
                   {
                       if (DsfgTextBox10.Text != string.Empty)
                       {
                           if (hostWindow.ValidateTextBox(DsfgTextBox10, AppConstants.FieldRole.Codeword).IsInvalid == false)
                           {
                               ((DSFGKLIENTDATA)SelectedObject).Codeword2 = hostWindow.ValidateTextBox(DsfgTextBox10, AppConstants.FieldRole.Codeword).Value.ToString();
                           }
                       }
                       else
                       {
                           ((DSFGKLIENTDATA)SelectedObject).Codeword2 = string.Empty;
                       }
                   }

                   // The char boxes and the ID boxes pair by array index. Boxes 3 and 4 fill index
                   // 0, 1 and 2 fill index 1, 5 and 6 fill index 2, and 7 and 8 fill index 3.
                   // instE_addresses takes the char and ZentraleID the text.
                   if (k == DsfgTextBox1 && hostWindow.ValidateTextBox(DsfgTextBox1, AppConstants.FieldRole.Char).IsInvalid == false)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).instE_addresses[1] = (char)hostWindow.ValidateTextBox(DsfgTextBox1, AppConstants.FieldRole.Char).Value;
                   }

                   if (k == DsfgTextBox3 && hostWindow.ValidateTextBox(DsfgTextBox3, AppConstants.FieldRole.Char).IsInvalid == false)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).instE_addresses[0] = (char)hostWindow.ValidateTextBox(DsfgTextBox3, AppConstants.FieldRole.Char).Value;
                   }

                   if (k == DsfgTextBox5 && hostWindow.ValidateTextBox(DsfgTextBox5, AppConstants.FieldRole.Char).IsInvalid == false)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).instE_addresses[2] = (char)hostWindow.ValidateTextBox(DsfgTextBox5, AppConstants.FieldRole.Char).Value;
                   }

                   if (k == DsfgTextBox7 && hostWindow.ValidateTextBox(DsfgTextBox7, AppConstants.FieldRole.Char).IsInvalid == false)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).instE_addresses[3] = (char)hostWindow.ValidateTextBox(DsfgTextBox7, AppConstants.FieldRole.Char).Value;
                   }

                   // ZentraleID entries, bus identification and archive group names are copied
                   // verbatim, empty text included.
                   if (k == DsfgTextBox2)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).ZentraleID[1] = DsfgTextBox2.Text;
                   }

                   if (k == DsfgTextBox4)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).ZentraleID[0] = DsfgTextBox4.Text;
                   }

                   if (k == DsfgTextBox6)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).ZentraleID[2] = DsfgTextBox6.Text;
                   }

                   if (k == DsfgTextBox8)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).ZentraleID[3] = DsfgTextBox8.Text;
                   }

                   if (k == DsfgTextBox11)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).busIdentification = DsfgTextBox11.Text;
                   }

                   // The two archive group name boxes fill indexes 0 and 1.
                   if (k == DsfgTextBox12)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).archGroupNames[0] = DsfgTextBox12.Text;
                   }
                   if (k == DsfgTextBox13)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).archGroupNames[1] = DsfgTextBox13.Text;
                   }

                   // Validated under the HexUInt16 role and unboxed to ushort for CRC_seed.
                   if (k == DsfgKeyTextBoxA && hostWindow.ValidateTextBox(DsfgKeyTextBoxA, AppConstants.FieldRole.HexUInt16).IsInvalid == false)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).CRC_seed = (ushort)hostWindow.ValidateTextBox(DsfgKeyTextBoxA, AppConstants.FieldRole.HexUInt16).Value;
                   }
                   #endregion

                   #region IEC61107
                   // The packet size is a UInt16 on the same DSFGKLIENTDATA object.
                   if (k == DsfgKeyTextBoxB && hostWindow.ValidateTextBox(DsfgKeyTextBoxB, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((DSFGKLIENTDATA)SelectedObject).GPRS_maxPaketSize = (ushort)hostWindow.ValidateTextBox(DsfgKeyTextBoxB, AppConstants.FieldRole.UInt16).Value;
                   }
                   #endregion
                   // DLMS PER OBJEKT
                   #region DLMS
                   if (k == MappingTextBox2 && hostWindow.ValidateTextBox(MappingTextBox2, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).pushSetupData[selectedChannel].startDelay = (ushort)hostWindow.ValidateTextBox(MappingTextBox2, AppConstants.FieldRole.UInt16).Value;
                   }

                   // Push-setup fields go into pushSetupData at selectedChannel, so an edit lands
                   // in whichever channel is selected. An out-of-range index throws and is
                   // reported by the catch.
                   if (k == MappingTextBox3 && hostWindow.ValidateTextBox(MappingTextBox3, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).pushSetupData[selectedChannel].repetitionDelay = (ushort)hostWindow.ValidateTextBox(MappingTextBox3, AppConstants.FieldRole.UInt16).Value;
                   }

                   if (k == MappingTextBox4 && hostWindow.ValidateTextBox(MappingTextBox4, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).pushSetupData[selectedChannel].numberOfRetries = (byte)(hostWindow.ValidateTextBox(MappingTextBox4, AppConstants.FieldRole.Byte).Value);
                   }

                   // The lock permission and its preset duration go into the nested
                   // IM_assocLockSetup of the selected DLMSSERVERDATA.
                   if (k == MappingExtraTextBox && hostWindow.ValidateTextBox(MappingExtraTextBox, AppConstants.FieldRole.HexByte).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).IM_assocLockSetup.permission = (byte)(hostWindow.ValidateTextBox(MappingExtraTextBox, AppConstants.FieldRole.HexByte).Value);
                   }

                   if (k == DateTimeTextBox1 && hostWindow.ValidateTextBox(DateTimeTextBox1, AppConstants.FieldRole.UInt32).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).IM_assocLockSetup.preset_duration_s = (uint)hostWindow.ValidateTextBox(DateTimeTextBox1, AppConstants.FieldRole.UInt32).Value;
                   }

                   // orphanedThreshold sits directly on DLMSSERVERDATA, not in a nested setup.
                   if (k == DateTimeTextBox2 && hostWindow.ValidateTextBox(DateTimeTextBox2, AppConstants.FieldRole.UInt16).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).orphanedThreshold = (ushort)hostWindow.ValidateTextBox(DateTimeTextBox2, AppConstants.FieldRole.UInt16).Value;
                   }

                   // The frame-counter high threshold is a UInt32, while the low threshold below
                   // is a byte.
                   if (k == DateTimeTextBox3 && hostWindow.ValidateTextBox(DateTimeTextBox3, AppConstants.FieldRole.UInt32).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).frameCounterThresholds.high_threshold = (uint)hostWindow.ValidateTextBox(DateTimeTextBox3, AppConstants.FieldRole.UInt32).Value;
                   }


                   if (k == DateTimeTextBox4 && hostWindow.ValidateTextBox(DateTimeTextBox4, AppConstants.FieldRole.Byte).IsInvalid == false)
                   {
                       ((DLMSSERVERDATA)SelectedObject).frameCounterThresholds.low_threshold = (byte)hostWindow.ValidateTextBox(DateTimeTextBox4, AppConstants.FieldRole.Byte).Value;
                   }

                   // This box writes to the current node's call-map objects, not to
                   // SelectedObject. Every VOLANIMAPADATA of CurrentNode whose Typ is
                   // _VOLPROF_KONTAKTVOLANICISLAP_NAZEV is searched.
                   if (k == MappingTextBox)
                   {
                       // foreach casts each listed item to VOLANIMAPADATA, so an item of another
                       // type would throw into the catch.
                       foreach (VOLANIMAPADATA model in hostWindow.CurrentNode.ListOfVeliciny(vb => Enums.In<TYP>(vb.Typ, new[] { TYP._VOLPROF_KONTAKTVOLANICISLAP_NAZEV })))
                       {
                           for (int i = 0; i < model.MapaHodnot.Count; i++)
                           {
                               // In each model only the first map entry whose Bit_Profil equals
                               // selectedChannel is updated. break skips later entries with the
                               // same profile, and a model with no match is left as it was.
                               if (model.MapaHodnot[i].Bit_Profil == selectedChannel)
                               {
                                   model.MapaHodnot[i].KomunikacniKontakt = MappingTextBox.Text;
                                   break;
                               }
                           }
                       }
                   }

                   // Preteceni on TIMERDATA needs non-empty text that is valid as UInt32.
                   if (k == ChannelTextBox && ChannelTextBox.Text != string.Empty && hostWindow.ValidateTextBox(ChannelTextBox, AppConstants.FieldRole.UInt32).IsInvalid == false)
                   {
                       ((TIMERDATA)SelectedObject).Preteceni = (uint)hostWindow.ValidateTextBox(ChannelTextBox, AppConstants.FieldRole.UInt32).Value;
                   }

                   #endregion

                   // Focus is read again rather than reusing the first test. ApplyTextBoxChange
                   // therefore runs only while the sender still holds focus after every branch
                   // above.
                   if (((TextBox)k).IsFocused)
                   {
                       ApplyTextBoxChange(k, false);
                   }
               }
           }
           catch (Exception ex)
           {
               // Only the exception message is shown. Execution then continues below, so a failed
               // edit still reaches the ValidateName step.
               hostWindow.ShowError(ex.Message);
           }

             // This sits outside both the focus test and the try. ValidateName therefore runs for
             // every change to NameTextBox3, including programmatic ones and ones that threw. A
             // focused edit runs it twice, once in the branch above and once here.
             if (k == NameTextBox3)
             {
                 ValidateName();
             }
         }
    }
}
