/*
 * Copies each edit the user types into one of the window's text boxes onto the configuration
 * model, by comparing `sender` against every known box in turn. The handler acts only while the
 * box has keyboard focus, so text the code writes into boxes does not feed back into the model.
 * Most branches first ask `hostWindow.ParseField` whether the text is valid for a `FieldKind`,
 * then cast `SelectedObject`, `Tree.SystemData`, `equationData` or call-map entries to a concrete
 * type and store the parsed value. Some branches then refresh labels or summaries. Focused edits
 * then go to `ApplyTextEdit`, and any exception, including a cast that does not fit the selected
 * object, becomes an error message.
 */
using System;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using FieldKind = App.Configuration.ViewModes.FieldKind;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Runs for every watched text box. Several senders can match more than one block, and the
        /// blocks run top to bottom with no early exit. A box with no matching block only sets
        /// `IsEditing` and reaches `ApplyTextEdit`.
        /// </summary>
        internal void OnFieldTextChanged(object sender, TextChangedEventArgs e)
        {
            // Raw enum values are given role names here so the call-map lookup and the channel
            // switch further down read by purpose. The numbers themselves are used only as they
            // stand.
            const TYP CallMapType = (TYP)89;
            // The two IP channel values share one branch in the switch below and are both checked
            // as a full endpoint.
            const KOMUNIKACNIKANAL IpChannel = (KOMUNIKACNIKANAL)2;
            const KOMUNIKACNIKANAL IpChannelAlt = (KOMUNIKACNIKANAL)5;
            // This channel value is checked as a bare address with no port, unlike the two IP
            // channels.
            const KOMUNIKACNIKANAL AddressChannel = (KOMUNIKACNIKANAL)4;

            // Every cast to a model type in this block can throw when `SelectedObject` is of
            // another type. The catch at the end turns that into a message instead of leaving the
            // handler.
            try
            {
                // Setting `Text` from code also raises `TextChanged`, but the target box is then
                // normally not focused. This guard is what stops, for example, the digit and
                // inverse boxes from rewriting each other in an endless loop.
                if (((TextBox)sender).IsFocused)
                {
                    // The flag is raised for any focused edit, even when the text later fails to
                    // parse or no branch below matches the sender.
                    IsEditing = true;

                    // The units text is shared by three model types. Each type check runs
                    // independently, and an empty box leaves the stored units unchanged.
                    if (sender == UnitsBox)
                    {
                        // For a counter, the units are stored, then `PrepisDoOdvozeneVeliciny` is
                        // called, then the base-digit label, a second label and both flow labels
                        // are rebuilt around the new unit text. Last, `ShowUnitText` updates the
                        // remaining unit display for the counter.
                        if (SelectedObject is CITACDATA && UnitsBox.Text != string.Empty)
                        {
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = UnitsBox.Text;
                            // The second argument is passed as true in all three unit branches,
                            // right after the new units are stored.
                            Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                            BaseDigitLabel.Content = string.Concat(ResourceStrings.Get(-103228501), UnitsBox.Text, ResourceStrings.Get(-103268201));
                            FieldLabel231.Content = string.Concat(ResourceStrings.Get(-103268193), UnitsBox.Text, ResourceStrings.Get(-103228487));
                            // The flow-unit text comes from `GetFlowUnits` for the counter, not
                            // straight from the box, so it can differ from what was typed.
                            FieldLabel246.Content = string.Concat(ResourceStrings.Get(-103266647), GetFlowUnits((CITACDATA)SelectedObject), ResourceStrings.Get(-103268201));
                            // Both flow labels always show the same text.
                            FieldLabel249.Content = FieldLabel246.Content;
                            ShowUnitText((CITACDATA)SelectedObject);
                        }
                        // For an impulse output the labels are rebuilt before
                        // `PrepisDoOdvozeneVeliciny` runs, which is the reverse of the counter
                        // order above. There are no flow labels or `ShowUnitText` call here.
                        if (SelectedObject is IMPVYSTUPDATA && UnitsBox.Text != string.Empty)
                        {
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = UnitsBox.Text;
                            BaseDigitLabel.Content = string.Concat(ResourceStrings.Get(-103228501), UnitsBox.Text, ResourceStrings.Get(-103268201));
                            FieldLabel231.Content = string.Concat(ResourceStrings.Get(-103268193), UnitsBox.Text, ResourceStrings.Get(-103228487));
                            Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                        }
                        // For a flow quantity, only the units and the `PrepisDoOdvozeneVeliciny`
                        // call are updated. No labels are touched.
                        if (SelectedObject is PRUTOKDATA && UnitsBox.Text != string.Empty)
                        {
                            ((VELICINAJEDNDESETINYDATA)SelectedObject).Jednotky = UnitsBox.Text;
                            Tree.PrepisDoOdvozeneVeliciny(SelectedObject, true);
                        }
                    }

                    // The base digit and its inverse are kept as reciprocals. Typing 0.01 here
                    // stores 0.01 and writes 100 into the inverse box. Entering 0 gives infinity
                    // rather than an exception, because this is double division.
                    if (sender == BaseDigitBox && BaseDigitBox.Text != string.Empty && !hostWindow.ParseField(BaseDigitBox, FieldKind.Double).HasError)
                    {
                        ((CITACDIGITYDATA)SelectedObject).DigitZakladni = (double)hostWindow.ParseField(BaseDigitBox, FieldKind.Double).Value;
                        double inverse = 1d / (double)hostWindow.ParseField(BaseDigitBox, FieldKind.Double).Value;
                        // This write raises `TextChanged` on the inverse box, but that box is not
                        // focused, so the guard above ignores it and the model is not written
                        // twice.
                        InverseDigitBox.Text = inverse.ToString();
                        // Sibling objects get the same base digit as the one just stored.
                        ApplyDigitBaseToSiblings((double)hostWindow.ParseField(BaseDigitBox, FieldKind.Double).Value);
                    }

                    // Typing the inverse stores its reciprocal. For example, 4 stores 0.25 and
                    // writes 0.25 into the base box.
                    if (sender == InverseDigitBox && InverseDigitBox.Text != string.Empty && !hostWindow.ParseField(InverseDigitBox, FieldKind.Double).HasError)
                    {
                        ((CITACDIGITYDATA)SelectedObject).DigitZakladni = 1d / (double)hostWindow.ParseField(InverseDigitBox, FieldKind.Double).Value;
                        double baseDigit = 1d / (double)hostWindow.ParseField(InverseDigitBox, FieldKind.Double).Value;
                        BaseDigitBox.Text = baseDigit.ToString();
                        // This parses `BaseDigitBox` again after its text was just replaced. The
                        // siblings therefore get the value parsed from the freshly written
                        // reciprocal text, 0.25 in the example above.
                        ApplyDigitBaseToSiblings((double)hostWindow.ParseField(BaseDigitBox, FieldKind.Double).Value);
                    }

                    // This box applies only to a flow quantity, whose digit is stored as a float
                    // through the `VELICINADIGITYFLOATDATA` cast.
                    if (sender == UnitInput && !hostWindow.ParseField(UnitInput, FieldKind.Float).HasError && UnitInput.Text != string.Empty && SelectedObject is PRUTOKDATA)
                    {
                        ((VELICINADIGITYFLOATDATA)SelectedObject).DigitZakladni = (float)hostWindow.ParseField(UnitInput, FieldKind.Float).Value;
                    }

                    // Like most checks on `string.Empty` here, clearing the box keeps the last
                    // stored serial instead of storing an empty one.
                    if (sender == MeterSerialBox && MeterSerialBox.Text != string.Empty)
                    {
                        ((CITACDATA)SelectedObject).VyrobniCisloPlynomeru = MeterSerialBox.Text;
                    }

                    // Maximum and minimum flow are stored independently of each other. Nothing
                    // here compares them.
                    if (sender == MaxFlowTextBox && MaxFlowTextBox.Text != string.Empty && !hostWindow.ParseField(MaxFlowTextBox, FieldKind.Float).HasError)
                    {
                        ((CITACDATA)SelectedObject).MaxPrutok = (float)hostWindow.ParseField(MaxFlowTextBox, FieldKind.Float).Value;
                    }

                    if (sender == MinFlowTextBox && MinFlowTextBox.Text != string.Empty && !hostWindow.ParseField(MinFlowTextBox, FieldKind.Float).HasError)
                    {
                        ((CITACDATA)SelectedObject).MinPrutok = (float)hostWindow.ParseField(MinFlowTextBox, FieldKind.Float).Value;
                    }

                    // Parsed as an unsigned 16-bit value, so only entries that `ParseField`
                    // accepts for that range reach the model.
                    if (sender == CodeBox5B && CodeBox5B.Text != string.Empty && !hostWindow.ParseField(CodeBox5B, FieldKind.UInt16).HasError)
                    {
                        ((CITACDATA)SelectedObject).CasRozbehDobeh = (ushort)hostWindow.ParseField(CodeBox5B, FieldKind.UInt16).Value;
                    }

                    // The replacement pressure is entered in the unit of the pressure source
                    // chosen in the combo box. With no source, the system default pressure unit is
                    // used.
                    if (sender == PressureReplacementBox && PressureReplacementBox.Text != string.Empty && !hostWindow.ParseField(PressureReplacementBox, FieldKind.Double).HasError)
                    {
                        UNIT pressureUnit;
                        OBJEKTCISLODATA pressureSource;
                        // If no item is selected, the `ComboBoxItem` cast gives null and reading
                        // `Tag` throws. The catch then reports it as an error.
                        if (((ComboBoxItem)ChoiceBox420.SelectedItem).Tag != null)
                        {
                            pressureUnit = ((ANALOGDATA)((ComboBoxItem)ChoiceBox420.SelectedItem).Tag).TypJednotky;
                            pressureSource = (ANALOGDATA)((ComboBoxItem)ChoiceBox420.SelectedItem).Tag;
                        }
                        else
                        {
                            // With no source selected, the pressure address is reset to null
                            // below, and the value is interpreted in the default unit.
                            pressureUnit = Tree.SystemData.TypTlakDefaultJednotka;
                            pressureSource = null;
                        }
                        // Converts the entered value back to stored form: first subtract the unit
                        // offset, then divide by the unit digit. With offset 0 and digit 1000, an
                        // entry of 101.325 becomes 0.101325.
                        double pressure = ((double)hostWindow.ParseField(PressureReplacementBox, FieldKind.Double).Value - Constants.OffsetJednotek[pressureUnit]) / Constants.DigitJednotek[pressureUnit];
                        // The double goes through a string and `Convert.ToSingle` before it is
                        // stored, so both steps use the current culture's number format.
                        string pressureText = pressure.ToString();
                        ((KOEFPREPDATA)SelectedObject).AdresaDatTlaku.Update(pressureSource);
                        ((KOEFPREPDATA)SelectedObject).NahradniTlak = Convert.ToSingle(pressureText);
                    }

                    // This mirrors the pressure branch, using the temperature combo box, the
                    // temperature address and the default temperature unit.
                    if (sender == TempReplacementBox && TempReplacementBox.Text != string.Empty && !hostWindow.ParseField(TempReplacementBox, FieldKind.Double).HasError)
                    {
                        UNIT tempUnit;
                        OBJEKTCISLODATA tempSource;
                        if (((ComboBoxItem)ChoiceBox424.SelectedItem).Tag != null)
                        {
                            // The unit for the conversion comes from the chosen analog source, so
                            // the same typed number is stored differently depending on which
                            // source is selected.
                            tempUnit = ((ANALOGDATA)((ComboBoxItem)ChoiceBox424.SelectedItem).Tag).TypJednotky;
                            tempSource = (ANALOGDATA)((ComboBoxItem)ChoiceBox424.SelectedItem).Tag;
                        }
                        else
                        {
                            tempUnit = Tree.SystemData.TypTeplotaDefaultJednotka;
                            tempSource = null;
                        }
                        // With offset 273.15 and digit 1, an entry of 293.15 is stored as 20.
                        double temperature = ((double)hostWindow.ParseField(TempReplacementBox, FieldKind.Double).Value - Constants.OffsetJednotek[tempUnit]) / Constants.DigitJednotek[tempUnit];
                        string temperatureText = temperature.ToString();
                        ((KOEFPREPDATA)SelectedObject).AdresaDatTeploty.Update(tempSource);
                        ((KOEFPREPDATA)SelectedObject).NahradniTeplota = Convert.ToSingle(temperatureText);
                    }

                    // Compressibility is stored as parsed, with no unit conversion, unlike
                    // pressure and temperature.
                    if (sender == CompressReplacementBox && CompressReplacementBox.Text != string.Empty && !hostWindow.ParseField(CompressReplacementBox, FieldKind.Float).HasError)
                    {
                        ((KOEFPREPDATA)SelectedObject).NahradniKompresibilita = (float)hostWindow.ParseField(CompressReplacementBox, FieldKind.Float).Value;
                    }

                    // The modem string fields from here on have no empty-text check, so clearing
                    // the box stores an empty string.
                    if (sender == PinBox)
                    {
                        ((MODEMDATA)SelectedObject).PIN = PinBox.Text;
                    }
                    if (sender == CodeTextBox)
                    {
                        ((MODEMDATA)SelectedObject).Heslo = CodeTextBox.Text;
                    }
                    if (sender == LabelTextBox)
                    {
                        ((MODEMDATA)SelectedObject).UzivatelskeJmeno = LabelTextBox.Text;
                    }

                    // The initialization string is stored either exactly as typed or wrapped in
                    // the current prefix and suffix. `RawInitCheckBox` decides which.
                    if (sender == InitTextBox)
                    {
                        // Only an explicit true counts as checked. An unchecked box, or one in the
                        // indeterminate state, leads to the wrapped form.
                        if (RawInitCheckBox.IsChecked == true)
                        {
                            ((MODEMDATA)SelectedObject).SpecialInicializace = InitTextBox.Text;
                        }
                        else
                        {
                            ((MODEMDATA)SelectedObject).SpecialInicializace = string.Concat(InitParts.Prefix, InitTextBox.Text, InitParts.Suffix);
                        }
                        // The stored string is handed back to `ParseInitString`, which gets the
                        // three `InitParts` fields by ref so it can rewrite them from what was
                        // just saved. The next wrapped edit then uses those rewritten parts.
                        ParseInitString(((MODEMDATA)SelectedObject).SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
                    }

                    // The four modem command strings are stored verbatim. Nothing here checks
                    // their format.
                    if (sender == ModemInitBox)
                    {
                        ((MODEMDATA)SelectedObject).ModemInicializace = ModemInitBox.Text;
                    }
                    if (sender == ModemDialBox)
                    {
                        ((MODEMDATA)SelectedObject).ModemVytoceni = ModemDialBox.Text;
                    }
                    if (sender == ModemHangupBox)
                    {
                        ((MODEMDATA)SelectedObject).ModemZaveseni = ModemHangupBox.Text;
                    }
                    if (sender == ModemCommandBox)
                    {
                        ((MODEMDATA)SelectedObject).ModemPrikazovyRezim = ModemCommandBox.Text;
                    }
                    if (sender == SimNumberBox)
                    {
                        ((MODEMDATA)SelectedObject).ModemCisloSIM = SimNumberBox.Text;
                    }
                    if (sender == SmsNumbersBox)
                    {
                        ((MODEMDATA)SelectedObject).CislaSMS = SmsNumbersBox.Text;
                    }

                    // An endpoint box holds one text value that is stored twice: the whole text as
                    // the address, and the port that `ParsePort` takes from that same text. Both
                    // are written only when the `IpEndpoint` check passes.
                    if (sender == Field21ABox && !hostWindow.ParseField(Field21ABox, FieldKind.IpEndpoint).HasError)
                    {
                        ((MODEMDATA)SelectedObject).IPAdresaAlarm = Field21ABox.Text;
                        ((MODEMDATA)SelectedObject).SWPortAlarm = ElgasConvert.ParsePort(Field21ABox.Text);
                    }
                    if (sender == ValueBox658 && !hostWindow.ParseField(ValueBox658, FieldKind.IpEndpoint).HasError)
                    {
                        ((MODEMDATA)SelectedObject).IPAdresaRegistrace = ValueBox658.Text;
                        ((MODEMDATA)SelectedObject).SWPortRegistrace = ElgasConvert.ParsePort(ValueBox658.Text);
                    }
                    // Three more endpoint boxes belong to the `DAESUNGKLIENTDATA` object. Each
                    // stores its own address and port pair.
                    if (sender == Field21DBox && !hostWindow.ParseField(Field21DBox, FieldKind.IpEndpoint).HasError)
                    {
                        ((DAESUNGKLIENTDATA)SelectedObject).IPAdresaQDT = Field21DBox.Text;
                        ((DAESUNGKLIENTDATA)SelectedObject).IPPortQDT = ElgasConvert.ParsePort(Field21DBox.Text);
                    }
                    if (sender == Field21EBox && !hostWindow.ParseField(Field21EBox, FieldKind.IpEndpoint).HasError)
                    {
                        ((DAESUNGKLIENTDATA)SelectedObject).IPAdresaBS = Field21EBox.Text;
                        ((DAESUNGKLIENTDATA)SelectedObject).IPPortBS = ElgasConvert.ParsePort(Field21EBox.Text);
                    }
                    if (sender == Field21FBox && !hostWindow.ParseField(Field21FBox, FieldKind.IpEndpoint).HasError)
                    {
                        ((DAESUNGKLIENTDATA)SelectedObject).IPAdresaLWM2M = Field21FBox.Text;
                        ((DAESUNGKLIENTDATA)SelectedObject).IPPortLWM2M = ElgasConvert.ParsePort(Field21FBox.Text);
                    }
                    // The ping target is checked as an address only, so no port is parsed or
                    // stored.
                    if (sender == Field21BBox && !hostWindow.ParseField(Field21BBox, FieldKind.IpAddress).HasError)
                    {
                        ((MODEMDATA)SelectedObject).IPAdresaPing = Field21BBox.Text;
                    }
                    // Numeric modem settings take their range from the `FieldKind`: `UInt16` for
                    // port and `EARFCN`, `UInt32` for `PLMN`, `Byte` for band.
                    if (sender == ValueBox625 && !hostWindow.ParseField(ValueBox625, FieldKind.UInt16).HasError)
                    {
                        ((MODEMDATA)SelectedObject).ListeningPort = (ushort)hostWindow.ParseField(ValueBox625, FieldKind.UInt16).Value;
                    }
                    if (sender == CodeBox10A && !hostWindow.ParseField(CodeBox10A, FieldKind.UInt32).HasError)
                    {
                        ((MODEMDATA)SelectedObject).PLMN = (uint)hostWindow.ParseField(CodeBox10A, FieldKind.UInt32).Value;
                    }
                    if (sender == CodeBox5F && !hostWindow.ParseField(CodeBox5F, FieldKind.UInt16).HasError)
                    {
                        ((MODEMDATA)SelectedObject).EARFCN = (ushort)hostWindow.ParseField(CodeBox5F, FieldKind.UInt16).Value;
                    }
                    if (sender == CodeBox3F && !hostWindow.ParseField(CodeBox3F, FieldKind.Byte).HasError)
                    {
                        ((MODEMDATA)SelectedObject).band = (byte)hostWindow.ParseField(CodeBox3F, FieldKind.Byte).Value;
                    }

                    // Barometric pressure is converted with the default pressure unit, not the
                    // unit of any analog source.
                    if (sender == ValueBox15AD && !hostWindow.ParseField(ValueBox15AD, FieldKind.Float).HasError)
                    {
                        // As for the reference pressure, the offset is taken off first and the
                        // rest divided by the digit: with digit 2 and offset 1, an entry of 10
                        // stores (10 − 1) / 2 = 4.5.
                        Tree.SystemData.BarometrickyTlak = Convert.ToSingle(((float)hostWindow.ParseField(ValueBox15AD, FieldKind.Float).Value - Constants.OffsetJednotek[Tree.SystemData.TypTlakDefaultJednotka]) / Constants.DigitJednotek[Tree.SystemData.TypTlakDefaultJednotka]);
                    }
                    if (sender == ValueBox15AE && !hostWindow.ParseField(ValueBox15AE, FieldKind.Float).HasError)
                    {
                        // Height uses the same formula, with the default height unit.
                        Tree.SystemData.Vyska = Convert.ToSingle(((float)hostWindow.ParseField(ValueBox15AE, FieldKind.Float).Value - Constants.OffsetJednotek[Tree.SystemData.TypVyskaDefaultJednotka]) / Constants.DigitJednotek[Tree.SystemData.TypVyskaDefaultJednotka]);
                    }
                    if (sender == CalorificHeatBox && !hostWindow.ParseField(CalorificHeatBox, FieldKind.Float).HasError)
                    {
                        // Same formula, with the default calorific unit.
                        Tree.SystemData.SpalneTeplo = Convert.ToSingle(((float)hostWindow.ParseField(CalorificHeatBox, FieldKind.Float).Value - Constants.OffsetJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka]);
                    }
                    // This value is stored as parsed, without the offset and digit conversion that
                    // the three fields above it use.
                    if (sender == CalorificValueBox && !hostWindow.ParseField(CalorificValueBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.Hutnota = Convert.ToSingle((float)hostWindow.ParseField(CalorificValueBox, FieldKind.Float).Value);
                    }

                    // Each gas component below stores its own value, then calls `UpdateSummary`,
                    // so the summary follows every valid keystroke. An invalid entry leaves both
                    // the component and the summary unchanged.
                    if (sender == MethaneBox && !hostWindow.ParseField(MethaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C1H4 = (float)hostWindow.ParseField(MethaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == NitrogenBox && !hostWindow.ParseField(NitrogenBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.N2_H2 = (float)hostWindow.ParseField(NitrogenBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == CarbonDioxideBox && !hostWindow.ParseField(CarbonDioxideBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.CO2 = (float)hostWindow.ParseField(CarbonDioxideBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == EthaneBox && !hostWindow.ParseField(EthaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C2H6 = (float)hostWindow.ParseField(EthaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == PropaneBox && !hostWindow.ParseField(PropaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C3H8 = (float)hostWindow.ParseField(PropaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == ValueBox15L && !hostWindow.ParseField(ValueBox15L, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.H2O = (float)hostWindow.ParseField(ValueBox15L, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == HydrogenSulfideBox && !hostWindow.ParseField(HydrogenSulfideBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.H2S = (float)hostWindow.ParseField(HydrogenSulfideBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == HydrogenBox && !hostWindow.ParseField(HydrogenBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.H2 = (float)hostWindow.ParseField(HydrogenBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == CarbonMonoxideBox && !hostWindow.ParseField(CarbonMonoxideBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.CO = (float)hostWindow.ParseField(CarbonMonoxideBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == OxygenBox && !hostWindow.ParseField(OxygenBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.O2 = (float)hostWindow.ParseField(OxygenBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == IsobutaneBox && !hostWindow.ParseField(IsobutaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.iC4H10 = (float)hostWindow.ParseField(IsobutaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == ButaneBox && !hostWindow.ParseField(ButaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.nC4H10 = (float)hostWindow.ParseField(ButaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == IsopentaneBox && !hostWindow.ParseField(IsopentaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.iC5H12 = (float)hostWindow.ParseField(IsopentaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == PentaneBox && !hostWindow.ParseField(PentaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.nC5H12 = (float)hostWindow.ParseField(PentaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == HexaneBox && !hostWindow.ParseField(HexaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C6H14 = (float)hostWindow.ParseField(HexaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == HeptaneBox && !hostWindow.ParseField(HeptaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C7H16 = (float)hostWindow.ParseField(HeptaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == OctaneBox && !hostWindow.ParseField(OctaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C8H18 = (float)hostWindow.ParseField(OctaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == NonaneBox && !hostWindow.ParseField(NonaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C9H20 = (float)hostWindow.ParseField(NonaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == DecaneBox && !hostWindow.ParseField(DecaneBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.C10H22 = (float)hostWindow.ParseField(DecaneBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == HeliumBox && !hostWindow.ParseField(HeliumBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.He = (float)hostWindow.ParseField(HeliumBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }
                    if (sender == ArgonBox && !hostWindow.ParseField(ArgonBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.Ar = (float)hostWindow.ParseField(ArgonBox, FieldKind.Float).Value;
                        UpdateSummary();
                    }

                    // The two extra reference temperatures are stored as parsed, with no
                    // default-unit conversion, unlike `ReferenceTempBox` further down.
                    if (sender == ValueBox15AH && !hostWindow.ParseField(ValueBox15AH, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.VztaznaTeplota1 = (float)hostWindow.ParseField(ValueBox15AH, FieldKind.Float).Value;
                    }
                    if (sender == ValueBox15AI && !hostWindow.ParseField(ValueBox15AI, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.VztaznaTeplota2 = (float)hostWindow.ParseField(ValueBox15AI, FieldKind.Float).Value;
                    }

                    // The name is stored, then replaced by its `NazevStaniceJakoCesta` form and
                    // written back to the box. If that form differs from what was typed, the
                    // write-back changes the text while the box still has focus, so this handler
                    // runs again with the new text.
                    if (sender == StationNameBox && StationNameBox.Text != string.Empty)
                    {
                        Tree.SystemData.NazevStanice = StationNameBox.Text;
                        Tree.SystemData.NazevStanice = Tree.SystemData.NazevStaniceJakoCesta;
                        StationNameBox.Text = Tree.SystemData.NazevStanice;
                    }

                    // `UpdatePreview` is called before the new `Hodnota` is stored.
                    if (sender == ValueBox15AK && ValueBox15AK.Text != string.Empty && !hostWindow.ParseField(ValueBox15AK, FieldKind.Float).HasError)
                    {
                        UpdatePreview();
                        ((SETPOINTDATA)SelectedObject).Hodnota = (float)hostWindow.ParseField(ValueBox15AK, FieldKind.Float).Value;
                    }
                    // `Convert.ToByte` rounds the float to the nearest whole number, with halves
                    // going to even: 2.5 gives 2 and 3.5 gives 4. Values outside 0 to 255 throw,
                    // which the catch reports.
                    if (sender == ValueBox15AL && ValueBox15AL.Text != string.Empty && !hostWindow.ParseField(ValueBox15AL, FieldKind.Float).HasError)
                    {
                        ((SETPOINTDATA)SelectedObject).CasTrvani = Convert.ToByte((float)hostWindow.ParseField(ValueBox15AL, FieldKind.Float).Value);
                    }

                    // Editing either coefficient rebuilds the expression when A is valid and both
                    // values parse to non-null. The next block covers the case where B is valid on
                    // its own terms.
                    if ((sender == CoefficientABox || sender == CoefficientBBox)
                        && CoefficientABox.Text != string.Empty && !hostWindow.ParseField(CoefficientABox, FieldKind.Double).HasError
                        && hostWindow.ParseField(CoefficientABox, FieldKind.Double).Value != null && hostWindow.ParseField(CoefficientBBox, FieldKind.Double).Value != null)
                    {
                        // `BuildScaleText` combines the format box with both coefficients. With A
                        // = 2 and B = 5, both numbers go into the resulting `MatVyraz` text.
                        equationData.MatVyraz = BuildScaleText(ScaleFormatBox, (double)hostWindow.ParseField(CoefficientABox, FieldKind.Double).Value, (double)hostWindow.ParseField(CoefficientBBox, FieldKind.Double).Value);
                    }
                    // When B is the sender, both blocks can run and write the same expression
                    // twice. The result is the same either way.
                    if (sender == CoefficientBBox
                        && CoefficientBBox.Text != string.Empty && !hostWindow.ParseField(CoefficientBBox, FieldKind.Double).HasError
                        && hostWindow.ParseField(CoefficientABox, FieldKind.Double).Value != null && hostWindow.ParseField(CoefficientBBox, FieldKind.Double).Value != null)
                    {
                        equationData.MatVyraz = BuildScaleText(ScaleFormatBox, (double)hostWindow.ParseField(CoefficientABox, FieldKind.Double).Value, (double)hostWindow.ParseField(CoefficientBBox, FieldKind.Double).Value);
                    }

                    // A signed byte allows offsets from -128 to 127.
                    if (sender == CodeBox4 && CodeBox4.Text != string.Empty && !hostWindow.ParseField(CodeBox4, FieldKind.SByte).HasError)
                    {
                        Tree.SystemData.PosunGMT = (sbyte)hostWindow.ParseField(CodeBox4, FieldKind.SByte).Value;
                    }

                    // Reference pressure, reference temperature and minimum temperature use the
                    // offset and digit of their system default unit. With offset 273.15 and digit
                    // 1, a minimum of 263.15 is stored as -10.
                    if (sender == ReferencePressureBox && ReferencePressureBox.Text != string.Empty && !hostWindow.ParseField(ReferencePressureBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.VztaznyTlak = Convert.ToSingle(((float)hostWindow.ParseField(ReferencePressureBox, FieldKind.Float).Value - Constants.OffsetJednotek[Tree.SystemData.TypTlakDefaultJednotka]) / Constants.DigitJednotek[Tree.SystemData.TypTlakDefaultJednotka]);
                    }
                    if (sender == ReferenceTempBox && ReferenceTempBox.Text != string.Empty && !hostWindow.ParseField(ReferenceTempBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.VztaznaTeplota = Convert.ToSingle(((float)hostWindow.ParseField(ReferenceTempBox, FieldKind.Float).Value - Constants.OffsetJednotek[Tree.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[Tree.SystemData.TypTeplotaDefaultJednotka]);
                    }
                    if (sender == MinTempBox && MinTempBox.Text != string.Empty && !hostWindow.ParseField(MinTempBox, FieldKind.Float).HasError)
                    {
                        Tree.SystemData.MinMezTeploty = Convert.ToSingle(((float)hostWindow.ParseField(MinTempBox, FieldKind.Float).Value - Constants.OffsetJednotek[Tree.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[Tree.SystemData.TypTeplotaDefaultJednotka]);
                    }

                    // In short-pulse mode the active time is stored doubled: an entry of 50 stores
                    // 100. Otherwise the entry is stored unchanged.
                    if (sender == ActiveTimeBox && ActiveTimeBox.Text != string.Empty && !hostWindow.ParseField(ActiveTimeBox, FieldKind.Byte).HasError)
                    {
                        if (((IMPVYSTUPDATA)SelectedObject).Bit_KratkyPuls)
                        {
                            // Entries above 100 are rejected in short-pulse mode. A message is
                            // logged and the box text is replaced with a resource value.
                            if (Convert.ToByte(hostWindow.ParseField(ActiveTimeBox, FieldKind.Byte).Value) > 100)
                            {
                                hostWindow.ShowLogMessage(string.Concat(CommonCore.Properties.Resources.sMax, ResourceStrings.Get(-103268089), CommonCore.Properties.Resources.sHodnota, ResourceStrings.Get(-103227705)));
                                // The `ParseField` call on the next line reads the box again after
                                // this reset. `CasSepnuti` is therefore computed from the
                                // replacement text, not from the rejected entry. The reset also
                                // raises `TextChanged` while the box is focused, so this branch
                                // runs once more for the new text.
                                ActiveTimeBox.Text = ResourceStrings.Get(-103227693);
                            }
                            ((IMPVYSTUPDATA)SelectedObject).CasSepnuti = Convert.ToByte((byte)hostWindow.ParseField(ActiveTimeBox, FieldKind.Byte).Value * 2);
                        }
                        else
                        {
                            ((IMPVYSTUPDATA)SelectedObject).CasSepnuti = (byte)hostWindow.ParseField(ActiveTimeBox, FieldKind.Byte).Value;
                        }
                    }

                    // The release time is stored as entered. It is not doubled, even in
                    // short-pulse mode.
                    if (sender == CodeBox3C && CodeBox3C.Text != string.Empty && !hostWindow.ParseField(CodeBox3C, FieldKind.Byte).HasError)
                    {
                        ((IMPVYSTUPDATA)SelectedObject).CasRozepnuti = (byte)hostWindow.ParseField(CodeBox3C, FieldKind.Byte).Value;
                    }

                    // After the database ID changes, the details shown for the selected object are
                    // refreshed.
                    if (sender == CodeBox && CodeBox.Text != string.Empty && !hostWindow.ParseField(CodeBox, FieldKind.UInt16).HasError)
                    {
                        ((VELICINADATA)SelectedObject).IDVDatabazi = (ushort)hostWindow.ParseField(CodeBox, FieldKind.UInt16).Value;
                        RefreshSelectedDetails();
                    }

                    // The two system addresses are stored on `Tree.SystemData`, not on the
                    // selected object, and the view is then rebuilt for the current selection.
                    if (sender == Address1Box && Address1Box.Text != string.Empty && !hostWindow.ParseField(Address1Box, FieldKind.UInt16).HasError)
                    {
                        Tree.SystemData.Adresa1 = (ushort)hostWindow.ParseField(Address1Box, FieldKind.UInt16).Value;
                        RefreshForObject(SelectedObject);
                    }
                    if (sender == Address2Box && Address2Box.Text != string.Empty && !hostWindow.ParseField(Address2Box, FieldKind.Byte).HasError)
                    {
                        Tree.SystemData.Adresa2 = (byte)hostWindow.ParseField(Address2Box, FieldKind.Byte).Value;
                        RefreshForObject(SelectedObject);
                    }

                    // These addresses belong to the `ELCOR2DATA` object itself, separate from the
                    // system addresses above.
                    if (sender == CodeBox5J && CodeBox5J.Text != string.Empty && !hostWindow.ParseField(CodeBox5J, FieldKind.UInt16).HasError)
                    {
                        ((ELCOR2DATA)SelectedObject).Adresa1 = (ushort)hostWindow.ParseField(CodeBox5J, FieldKind.UInt16).Value;
                    }
                    // The object must pass both casts, first to `ELCOR2DATA` and then to
                    // `DISPLAYDATA`, before the byte is stored.
                    if (sender == CodeBox3J && CodeBox3J.Text != string.Empty && !hostWindow.ParseField(CodeBox3J, FieldKind.Byte).HasError)
                    {
                        ((DISPLAYDATA)(ELCOR2DATA)SelectedObject).Adresa = (byte)hostWindow.ParseField(CodeBox3J, FieldKind.Byte).Value;
                    }
                    // Stored verbatim with no empty check, so clearing the box clears the
                    // password.
                    if (sender == PasswordBox)
                    {
                        ((ELCOR2DATA)SelectedObject).Heslo = PasswordBox.Text;
                    }

                    // The expression text is stored raw here, bypassing `BuildScaleText`. The
                    // details are then refreshed so the new expression shows.
                    if (sender == ValueBox687 && ValueBox687.Text != string.Empty)
                    {
                        equationData.MatVyraz = ValueBox687.Text;
                        RefreshSelectedDetails();
                    }

                    // The duration is limited to a byte, 0 to 255, by the `FieldKind`.
                    if (sender == CodeBox3A && CodeBox3A.Text != string.Empty && !hostWindow.ParseField(CodeBox3A, FieldKind.Byte).HasError)
                    {
                        ((VELICINABINDATA)SelectedObject).CasTrvani = (byte)hostWindow.ParseField(CodeBox3A, FieldKind.Byte).Value;
                    }

                    // The alarm repeat timeout, alarm repeat count and ping period each store a
                    // value only when it is non-empty and valid for its `FieldKind`.
                    if (sender == CodeBox5D && CodeBox5D.Text != string.Empty && !hostWindow.ParseField(CodeBox5D, FieldKind.UInt16).HasError)
                    {
                        ((MODEMDATA)SelectedObject).TimeoutOpakovaniAlarmu = (ushort)hostWindow.ParseField(CodeBox5D, FieldKind.UInt16).Value;
                    }
                    if (sender == CodeBox3E && CodeBox3E.Text != string.Empty && !hostWindow.ParseField(CodeBox3E, FieldKind.Byte).HasError)
                    {
                        ((MODEMDATA)SelectedObject).PocetOpakovaniAlarmu = (byte)hostWindow.ParseField(CodeBox3E, FieldKind.Byte).Value;
                    }
                    if (sender == CodeBox5E && CodeBox5E.Text != string.Empty && !hostWindow.ParseField(CodeBox5E, FieldKind.UInt16).HasError)
                    {
                        ((MODEMDATA)SelectedObject).PeriodaPing = (ushort)hostWindow.ParseField(CodeBox5E, FieldKind.UInt16).Value;
                    }

                    // The measuring range ends are stored one at a time. Nothing here checks that
                    // the minimum is below the maximum.
                    if (sender == MinRangeBox && MinRangeBox.Text != string.Empty && !hostWindow.ParseField(MinRangeBox, FieldKind.Float).HasError)
                    {
                        ((ANALOGDATA)SelectedObject).MinMericiRozsah = (float)hostWindow.ParseField(MinRangeBox, FieldKind.Float).Value;
                    }
                    if (sender == MaxRangeBox && MaxRangeBox.Text != string.Empty && !hostWindow.ParseField(MaxRangeBox, FieldKind.Float).HasError)
                    {
                        ((ANALOGDATA)SelectedObject).MaxMericiRozsah = (float)hostWindow.ParseField(MaxRangeBox, FieldKind.Float).Value;
                    }

                    // One endpoint box serves three client types. Whichever type matches gets the
                    // address and the port parsed from the same text. Any other object type is
                    // skipped without a cast.
                    if (sender == Field21CBox)
                    {
                        if (SelectedObject is FTPKLIENTDATA && !hostWindow.ParseField(Field21CBox, FieldKind.IpEndpoint).HasError)
                        {
                            ((FTPKLIENTDATA)SelectedObject).IPAdresa = Field21CBox.Text;
                            ((FTPKLIENTDATA)SelectedObject).IPPort = ElgasConvert.ParsePort(Field21CBox.Text);
                        }
                        if (SelectedObject is HTTPKLIENTDATA && !hostWindow.ParseField(Field21CBox, FieldKind.IpEndpoint).HasError)
                        {
                            ((HTTPKLIENTDATA)SelectedObject).IPAdresa = Field21CBox.Text;
                            ((HTTPKLIENTDATA)SelectedObject).IPPort = ElgasConvert.ParsePort(Field21CBox.Text);
                        }
                        if (SelectedObject is DAESUNGKLIENTDATA && !hostWindow.ParseField(Field21CBox, FieldKind.IpEndpoint).HasError)
                        {
                            ((DAESUNGKLIENTDATA)SelectedObject).IPAdresa = Field21CBox.Text;
                            ((DAESUNGKLIENTDATA)SelectedObject).IPPort = ElgasConvert.ParsePort(Field21CBox.Text);
                        }
                    }

                    // The user name and password boxes are shared by the FTP and HTTP clients, and
                    // each stores only non-empty text.
                    if (sender == FtpUserBox && FtpUserBox.Text != string.Empty)
                    {
                        if (SelectedObject is FTPKLIENTDATA)
                        {
                            ((FTPKLIENTDATA)SelectedObject).UzivatelskeJmeno = FtpUserBox.Text;
                        }
                        if (SelectedObject is HTTPKLIENTDATA)
                        {
                            ((HTTPKLIENTDATA)SelectedObject).UzivatelskeJmeno = FtpUserBox.Text;
                        }
                    }

                    if (sender == FtpPasswordBox && FtpPasswordBox.Text != string.Empty)
                    {
                        if (SelectedObject is FTPKLIENTDATA)
                        {
                            ((FTPKLIENTDATA)SelectedObject).UzivatelskeHeslo = FtpPasswordBox.Text;
                        }
                        if (SelectedObject is HTTPKLIENTDATA)
                        {
                            ((HTTPKLIENTDATA)SelectedObject).UzivatelskeHeslo = FtpPasswordBox.Text;
                        }
                    }

                    // The path box fills `Cesta` for FTP and `UzivatelskaAplikace` for HTTP.
                    // `ValidateNameField` runs even when the text is empty.
                    if (sender == FtpPathBox)
                    {
                        if (FtpPathBox.Text != string.Empty)
                        {
                            if (SelectedObject is FTPKLIENTDATA)
                            {
                                ((FTPKLIENTDATA)SelectedObject).Cesta = FtpPathBox.Text;
                            }
                            if (SelectedObject is HTTPKLIENTDATA)
                            {
                                ((HTTPKLIENTDATA)SelectedObject).UzivatelskaAplikace = FtpPathBox.Text;
                            }
                        }
                        // When the box is focused, validation runs here and again after the try
                        // block.
                        ValidateNameField();
                    }

                    // Only an FTP client has a file name, so any other selected type throws at
                    // this cast.
                    if (sender == FtpFileBox && FtpFileBox.Text != string.Empty)
                    {
                        ((FTPKLIENTDATA)SelectedObject).NazevSouboru = FtpFileBox.Text;
                    }

                    if (sender == LguSerialBox && LguSerialBox.Text != string.Empty)
                    {
                        ((DAESUNGKLIENTDATA)SelectedObject).LGUSerial = LguSerialBox.Text;
                    }

                    // The phone number and both time-sync addresses are stored without format
                    // checks, and only when non-empty.
                    if (sender == PhoneNumberBox && PhoneNumberBox.Text != string.Empty)
                    {
                        ((SYNCHRCASUDATA)SelectedObject).TelefonniCislo = PhoneNumberBox.Text;
                    }
                    if (sender == Field21GBox && Field21GBox.Text != string.Empty)
                    {
                        ((SYNCHRCASUDATA)SelectedObject).IPAdresa1 = Field21GBox.Text;
                    }
                    if (sender == Field21HBox && Field21HBox.Text != string.Empty)
                    {
                        ((SYNCHRCASUDATA)SelectedObject).IPAdresa2 = Field21HBox.Text;
                    }

                    // The timeout is limited to the byte range by the `FieldKind`.
                    if (sender == CodeBox3I && CodeBox3I.Text != string.Empty && !hostWindow.ParseField(CodeBox3I, FieldKind.Byte).HasError)
                    {
                        ((PRISTROJMODBUSDATA)SelectedObject).Timeout = (byte)hostWindow.ParseField(CodeBox3I, FieldKind.Byte).Value;
                    }

                    // Unlike most fields, an empty codeword box clears the stored codeword. A
                    // non-empty but invalid entry keeps the previous value.
                    if (sender == Codeword1Box)
                    {
                        if (Codeword1Box.Text != string.Empty)
                        {
                            if (!hostWindow.ParseField(Codeword1Box, FieldKind.Codeword).HasError)
                            {
                                ((DSFGKLIENTDATA)SelectedObject).Codeword1 = hostWindow.ParseField(Codeword1Box, FieldKind.Codeword).Value.ToString();
                            }
                        }
                        else
                        {
                            ((DSFGKLIENTDATA)SelectedObject).Codeword1 = string.Empty;
                        }
                    }

                    if (sender == Codeword2Box)
                    {
                        if (Codeword2Box.Text != string.Empty)
                        {
                            if (!hostWindow.ParseField(Codeword2Box, FieldKind.Codeword).HasError)
                            {
                                ((DSFGKLIENTDATA)SelectedObject).Codeword2 = hostWindow.ParseField(Codeword2Box, FieldKind.Codeword).Value.ToString();
                            }
                        }
                        else
                        {
                            ((DSFGKLIENTDATA)SelectedObject).Codeword2 = string.Empty;
                        }
                    }

                    // The flag boxes do not map to array slots in box order. Box 1 writes index 1,
                    // box 2 writes index 0, and boxes 3 and 4 write indices 2 and 3.
                    if (sender == FlagBox1 && !hostWindow.ParseField(FlagBox1, FieldKind.Char).HasError)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).instE_addresses[1] = (char)hostWindow.ParseField(FlagBox1, FieldKind.Char).Value;
                    }
                    if (sender == FlagBox2 && !hostWindow.ParseField(FlagBox2, FieldKind.Char).HasError)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).instE_addresses[0] = (char)hostWindow.ParseField(FlagBox2, FieldKind.Char).Value;
                    }
                    if (sender == FlagBox3 && !hostWindow.ParseField(FlagBox3, FieldKind.Char).HasError)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).instE_addresses[2] = (char)hostWindow.ParseField(FlagBox3, FieldKind.Char).Value;
                    }
                    if (sender == FlagBox4 && !hostWindow.ParseField(FlagBox4, FieldKind.Char).HasError)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).instE_addresses[3] = (char)hostWindow.ParseField(FlagBox4, FieldKind.Char).Value;
                    }

                    // The central ID boxes follow the same mapping as the flag boxes: box 1 writes
                    // slot 1, box 2 writes slot 0, and boxes 3 and 4 write slots 2 and 3.
                    if (sender == CentralIdBox)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).ZentraleID[1] = CentralIdBox.Text;
                    }
                    if (sender == CentralId2Box)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).ZentraleID[0] = CentralId2Box.Text;
                    }
                    if (sender == CentralId3Box)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).ZentraleID[2] = CentralId3Box.Text;
                    }
                    if (sender == CentralId4Box)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).ZentraleID[3] = CentralId4Box.Text;
                    }
                    // The bus identification and archive group names are stored verbatim, and an
                    // empty box clears them.
                    if (sender == BusIdBox)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).busIdentification = BusIdBox.Text;
                    }
                    if (sender == ArchGroupNameBox)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).archGroupNames[0] = ArchGroupNameBox.Text;
                    }
                    if (sender == ArchGroupName2Box)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).archGroupNames[1] = ArchGroupName2Box.Text;
                    }

                    // The CRC seed is parsed as hexadecimal. The packet size just below is parsed
                    // as decimal.
                    if (sender == Code4Box1 && !hostWindow.ParseField(Code4Box1, FieldKind.HexUInt16).HasError)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).CRC_seed = (ushort)hostWindow.ParseField(Code4Box1, FieldKind.HexUInt16).Value;
                    }
                    if (sender == Code4Box2 && !hostWindow.ParseField(Code4Box2, FieldKind.UInt16).HasError)
                    {
                        ((DSFGKLIENTDATA)SelectedObject).GPRS_maxPaketSize = (ushort)hostWindow.ParseField(Code4Box2, FieldKind.UInt16).Value;
                    }

                    // Push settings are stored in the `pushSetupData` entry chosen by `authLevel`.
                    // The same boxes edit a different entry when `authLevel` changes.
                    if (sender == CodeBox5G && !hostWindow.ParseField(CodeBox5G, FieldKind.UInt16).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].startDelay = (ushort)hostWindow.ParseField(CodeBox5G, FieldKind.UInt16).Value;
                    }
                    if (sender == CodeBox5H && !hostWindow.ParseField(CodeBox5H, FieldKind.UInt16).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].repetitionDelay = (ushort)hostWindow.ParseField(CodeBox5H, FieldKind.UInt16).Value;
                    }
                    if (sender == CodeBox3G && !hostWindow.ParseField(CodeBox3G, FieldKind.Byte).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).pushSetupData[authLevel].numberOfRetries = (byte)hostWindow.ParseField(CodeBox3G, FieldKind.Byte).Value;
                    }
                    // The lock permission is parsed as a hexadecimal byte, while the lock duration
                    // beside it is a decimal `UInt32`.
                    if (sender == Code2Box && !hostWindow.ParseField(Code2Box, FieldKind.HexByte).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).IM_assocLockSetup.permission = (byte)hostWindow.ParseField(Code2Box, FieldKind.HexByte).Value;
                    }
                    if (sender == CodeBox10B && !hostWindow.ParseField(CodeBox10B, FieldKind.UInt32).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).IM_assocLockSetup.preset_duration_s = (uint)hostWindow.ParseField(CodeBox10B, FieldKind.UInt32).Value;
                    }
                    if (sender == CodeBox5I && !hostWindow.ParseField(CodeBox5I, FieldKind.UInt16).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).orphanedThreshold = (ushort)hostWindow.ParseField(CodeBox5I, FieldKind.UInt16).Value;
                    }
                    // The high frame-counter threshold is a `UInt32`, while the low threshold is
                    // limited to a byte.
                    if (sender == CodeBox10C && !hostWindow.ParseField(CodeBox10C, FieldKind.UInt32).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).frameCounterThresholds.high_threshold = (uint)hostWindow.ParseField(CodeBox10C, FieldKind.UInt32).Value;
                    }
                    if (sender == CodeBox3H && !hostWindow.ParseField(CodeBox3H, FieldKind.Byte).HasError)
                    {
                        ((DLMSSERVERDATA)SelectedObject).frameCounterThresholds.low_threshold = (byte)hostWindow.ParseField(CodeBox3H, FieldKind.Byte).Value;
                    }

                    // The contact text goes to every call-map entry whose profile equals
                    // `authLevel`, not to the selected object.
                    if (sender == Field21IBox)
                    {
                        // The call map is looked up by its type and number 0. If it is not found,
                        // only the message in the else branch is shown.
                        VOLANIMAPADATA callMap = (VOLANIMAPADATA)Tree.FindObjectTypCislo(CallMapType, 0);
                        if (callMap != null)
                        {
                            for (int i = 0; i < callMap.MapaHodnot.Count; i++)
                            {
                                // Entries for other profiles are skipped, so several entries can
                                // be updated by one keystroke if they share the profile.
                                if (callMap.MapaHodnot[i].Bit_Profil != authLevel)
                                {
                                    continue;
                                }
                                // How the text is checked depends on each entry's channel. An
                                // entry whose check fails keeps its old contact while other
                                // entries are still updated.
                                switch (callMap.MapaHodnot[i].Bit_Kanal)
                                {
                                    case IpChannel:
                                    case IpChannelAlt:
                                        if (!hostWindow.ParseField(Field21IBox, FieldKind.IpEndpoint).HasError)
                                        {
                                            callMap.MapaHodnot[i].KomunikacniKontakt = Field21IBox.Text;
                                        }
                                        break;
                                    case AddressChannel:
                                        if (!hostWindow.ParseField(Field21IBox, FieldKind.IpAddress).HasError)
                                        {
                                            callMap.MapaHodnot[i].KomunikacniKontakt = Field21IBox.Text;
                                        }
                                        break;
                                    // Channels not listed above take the text with no validation,
                                    // including empty text.
                                    default:
                                        callMap.MapaHodnot[i].KomunikacniKontakt = Field21IBox.Text;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            hostWindow.ShowLogMessage(string.Concat(CommonCore.Properties.Resources.sMapaVolani, ResourceStrings.Get(-103267667), CommonCore.Properties.Resources.sNenalezeno));
                        }
                    }

                    // The overflow count is a `UInt32` and is stored only when non-empty and
                    // valid.
                    if (sender == ValueBox860 && ValueBox860.Text != string.Empty && !hostWindow.ParseField(ValueBox860, FieldKind.UInt32).HasError)
                    {
                        ((TIMERDATA)SelectedObject).Preteceni = (uint)hostWindow.ParseField(ValueBox860, FieldKind.UInt32).Value;
                    }
                }

                // This is checked again so that `ApplyTextEdit` runs only for user edits, after
                // the model has been written above.
                if (((TextBox)sender).IsFocused)
                {
                    ApplyTextEdit(sender, false);
                }
            }
            catch (Exception ex)
            {
                // Any exception from a cast, a parse or a model setter in this handler is shown to
                // the user and does not propagate.
                hostWindow.ShowErrorMessage(ex.Message);
            }

            // This runs outside the focus check and after the catch. Path text set from code, or
            // an edit that threw, is still validated.
            if (sender == FtpPathBox)
            {
                ValidateNameField();
            }
        }
    }
}
