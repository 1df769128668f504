/*
 * Copies what the user types into a device settings window back into the configuration records
 * being edited. One TextChanged handler is shared by many TextBoxes and picks the target field by
 * comparing the sender against each named box. Numbers are parsed by owner.GetZadanouHodnotuSNJP
 * and stored only when its Chyba flag is false. Text goes through ArrayStringJazykFromTo.getArray.
 * Targets are CurrentData cast to the record type for that box, the SYSTEMDATA held in the Tag of
 * the first DeviceTree node, or currentRecord. Some values are converted through
 * KONST.OffsetJednotek and KONST.DigitJednotek, and some edits then call follow-up routines such
 * as CRevizeSumy or ApplySelectionEdits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
namespace DeviceConfig {
    using System.Windows;
    using System.Windows.Controls;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using Common;
    
    
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// The handler dispatches by reference equality on sender, so one box can match only its
        /// own block. The blocks are independent ifs, not else-ifs, so every block is tested on
        /// every event. Casting sender to TextBox happens inside the try, so attaching this handler
        /// to another control type ends in the message box rather than an unhandled exception.
        /// </summary>
        internal void HandleFieldTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            try {
                // The focus test drops TextChanged events caused by code assigning Text to a box
                // that is not focused. Writing InverseDigitBox.Text from the DigitBox branch, or
                // the reverse, therefore does not re-enter and overwrite the value just stored.
                // Empty text is also ignored, so clearing a box leaves the stored value as it was.
                if (((System.Windows.Controls.TextBox)(sender)).IsFocused && (((System.Windows.Controls.TextBox)(sender)).Text != string.Empty)) {
                    // IsDirty is set before any parsing or type test, so input that is rejected
                    // further down still marks the window as changed.
                    IsDirty = true;
                    // The three unit tests below are not exclusive. Each compares the runtime type
                    // of CurrentData through JeTridaZdedena against a name from Localizer, so a
                    // type that passes more than one test runs every matching block in order.
                    if (sender == UnitsBox) {
                        // For this record type the unit text is stored, and
                        // DeviceTree.PrepisDoOdvozeneVeliciny is called on the record's tree node
                        // with true. The max, min and flow labels are then rebuilt by placing the
                        // new unit text between a localized prefix and suffix.
                        if ((CurrentData != null) && CurrentData.GetType().JeTridaZdedena(Localizer.GetString(857947352))) {
                            if (UnitsBox.Text != string.Empty) {
                                ArrayStringJazykFromTo.getArray(((CITACDATA)(CurrentData)).Jednotky, UnitsBox.Text, owner.Language);
                                DeviceTree.PrepisDoOdvozeneVeliciny(((CITACDATA)(CurrentData)).OwnerTreeNodeStructure, true);
                                MaxLabel.Content = Localizer.GetString(857947165) + UnitsBox.Text + Localizer.GetString(857951827);
                                MinLabel.Content = Localizer.GetString(857954418) + UnitsBox.Text + Localizer.GetString(857947151);
                                FlowLabel.Content = Localizer.GetString(857951836) + UnitsBox.Text + Localizer.GetString(857947137);
                                // SettingsLabel9 copies FlowLabel.Content, so it must be assigned
                                // after FlowLabel has been rebuilt, or it would show the previous
                                // unit.
                                SettingsLabel9.Content = FlowLabel.Content;
                            }
                        }
                        // This record type gets the unit text and the derived-quantity refresh,
                        // but no label changes.
                        if ((CurrentData != null) && CurrentData.GetType().JeTridaZdedena(Localizer.GetString(857947447))) {
                            if (UnitsBox.Text != string.Empty) {
                                ArrayStringJazykFromTo.getArray(((IMPVYSTUPDATA)(CurrentData)).Jednotky, UnitsBox.Text, owner.Language);
                                DeviceTree.PrepisDoOdvozeneVeliciny(((IMPVYSTUPDATA)(CurrentData)).OwnerTreeNodeStructure, true);
                            }
                        }
                        // Same as the branch above, for PRUTOKDATA. The Localizer key tested here
                        // is also the one tested again in the DigitText branch.
                        if ((CurrentData != null) && CurrentData.GetType().JeTridaZdedena(Localizer.GetString(857947336))) {
                            if (UnitsBox.Text != string.Empty) {
                                ArrayStringJazykFromTo.getArray(((PRUTOKDATA)(CurrentData)).Jednotky, UnitsBox.Text, owner.Language);
                                DeviceTree.PrepisDoOdvozeneVeliciny(((PRUTOKDATA)(CurrentData)).OwnerTreeNodeStructure, true);
                            }
                        }
                    }
                    // DigitBox holds the base digit as a double. It is stored in DigitZakladni,
                    // its reciprocal is shown in InverseDigitBox, and the value is passed on to
                    // RevizeNastavenichCitacu. For example, entering 0.25 stores 0.25, shows 4 and
                    // passes 0.25. Entering 0 divides in double arithmetic, so the reciprocal is
                    // positive infinity and no exception is raised.
                    if (sender == DigitBox) {
                        if ((DigitBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(DigitBox, FieldType.Double).Chyba) {
                            ((CITACDIGITYDATA)(CurrentData)).DigitZakladni = ((double)(owner.GetZadanouHodnotuSNJP(DigitBox, FieldType.Double).CoSeViselo));
                            // Assigning InverseDigitBox.Text raises TextChanged for that box, but
                            // it is not focused, so that event stops at the focus test.
                            InverseDigitBox.Text = (1d / ((double)(owner.GetZadanouHodnotuSNJP(DigitBox, FieldType.Double).CoSeViselo))).ToString();
                            RevizeNastavenichCitacu(((double)(owner.GetZadanouHodnotuSNJP(DigitBox, FieldType.Double).CoSeViselo)));
                        }
                    }
                    // This is the inverse path: the typed value x is stored as 1/x in
                    // DigitZakladni, and 1/x is also written into DigitBox. For example, entering
                    // 4 stores 0.25 and DigitBox shows 0.25.
                    if (sender == InverseDigitBox) {
                        if ((InverseDigitBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(InverseDigitBox, FieldType.Double).Chyba) {
                            ((CITACDIGITYDATA)(CurrentData)).DigitZakladni = (1d / ((double)(owner.GetZadanouHodnotuSNJP(InverseDigitBox, FieldType.Double).CoSeViselo)));
                            DigitBox.Text = (1d / ((double)(owner.GetZadanouHodnotuSNJP(InverseDigitBox, FieldType.Double).CoSeViselo))).ToString();
                            // The argument is parsed from DigitBox, not from InverseDigitBox, so
                            // this call must follow the assignment to DigitBox.Text just above. It
                            // then passes the same 1/x value that was stored.
                            RevizeNastavenichCitacu(((double)(owner.GetZadanouHodnotuSNJP(DigitBox, FieldType.Double).CoSeViselo)));
                        }
                    }
                    // Here the parse check comes before the empty check, and nothing tests
                    // CurrentData for null. A null record raises NullReferenceException, which
                    // ends in owner.ErrMsgBox. The float is stored only when the type test passes,
                    // and CurrentData is then treated as VELICINADIGITYFLOATDATA.
                    if ((sender == DigitText) && !owner.GetZadanouHodnotuSNJP(DigitText, FieldType.Float).Chyba) {
                        if (DigitText.Text != string.Empty) {
                            if (CurrentData.GetType().JeTridaZdedena(Localizer.GetString(857947336))) {
                                ((VELICINADIGITYFLOATDATA)(CurrentData)).DigitZakladni = ((float)(owner.GetZadanouHodnotuSNJP(DigitText, FieldType.Float).CoSeViselo));
                            }
                        }
                    }
                    // The serial number uses the two-argument getArray overload, with no language
                    // passed.
                    if (sender == SerialBox) {
                        if (SerialBox.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((CITACDATA)(CurrentData)).VyrobniCisloPlynomeruText, SerialBox.Text);
                        }
                    }
                    // The flow limits are stored on the CITACDATA record exactly as parsed, with
                    // no unit conversion.
                    if (sender == MaxFlowBox) {
                        if ((MaxFlowBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(MaxFlowBox, FieldType.Float).Chyba) {
                            ((CITACDATA)(CurrentData)).MaxPrutok = ((float)(owner.GetZadanouHodnotuSNJP(MaxFlowBox, FieldType.Float).CoSeViselo));
                        }
                    }
                    if (sender == MinFlowBox) {
                        if ((MinFlowBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(MinFlowBox, FieldType.Float).Chyba) {
                            ((CITACDATA)(CurrentData)).MinPrutok = ((float)(owner.GetZadanouHodnotuSNJP(MinFlowBox, FieldType.Float).CoSeViselo));
                        }
                    }
                    // The substitute pressure needs a unit index and a source address, both taken
                    // from the channel chosen in ChannelSelector. If nothing is selected, the
                    // ComboBoxItem cast yields null and reading Tag throws, which the outer catch
                    // reports.
                    if (sender == ChannelValueBox) {
                        if ((ChannelValueBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(ChannelValueBox, FieldType.Double).Chyba) {
                            // Both locals are overwritten on every path below; the initial zeros
                            // only satisfy definite assignment.
                            byte NahJedn = 0;
                            uint cisTlak = 0;
                            // When the selected item carries an ANALOGDATA in its Tag, the unit
                            // comes from that channel and the address is built from its number and
                            // type.
                            if (((ComboBoxItem)(ChannelSelector.SelectedItem)).Tag != null) {
                                NahJedn = (byte)((ANALOGDATA)(((ComboBoxItem)(ChannelSelector.SelectedItem)).Tag)).TypJednotky;
                                // The object number goes into bits 8 and up and the object type is
                                // added into the low bits. For example, Cislo 3 and Typ 5 give 3
                                // << 8 = 768, plus 5, which is 773 (0x0305). Typ keeps to the low
                                // byte only while it is below 256.
                                cisTlak = ((uint)((((OBJEKTCISLODATA)(((ANALOGDATA)(((ComboBoxItem)(ChannelSelector.SelectedItem)).Tag)))).Cislo << 8)) + ((uint)(((int)(((OBJEKTDATA)(((ANALOGDATA)(((ComboBoxItem)(ChannelSelector.SelectedItem)).Tag)))).Typ)))));
                            } else {
                                // An item without a Tag falls back to the system default pressure
                                // unit, and the address is set to 0.
                                NahJedn = ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTlakDefaultJednotka;
                                cisTlak = 0;
                            }
                            // The display value is converted to the stored value as (entered -
                            // OffsetJednotek[u]) / DigitJednotek[u]. For example, with offset 1
                            // and digit 2, entering 5 stores 2. NahJedn is used directly as the
                            // array index.
                            double nahTlak = ((((double)(owner.GetZadanouHodnotuSNJP(ChannelValueBox, FieldType.Double).CoSeViselo)) - KONST.OffsetJednotek[NahJedn]) / KONST.DigitJednotek[NahJedn]);
                            // The double is narrowed to float by formatting it as text and parsing
                            // it back with Convert.ToSingle; both steps use the current culture.
                            string strNahTlak = nahTlak.ToString();
                            ((KOEFPREPDATA)(CurrentData)).AdresaDatTlaku = cisTlak;
                            ((KOEFPREPDATA)(CurrentData)).NahradniTlak = System.Convert.ToSingle(strNahTlak);
                        }
                    }
                    // Teplota
                    if (sender == SettingsText44) {
                        // Substitute temperature follows the same steps as substitute pressure. It
                        // uses SettingsCombo18, falls back to the system default temperature unit,
                        // and writes AdresaDatTeploty and NahradniTeplota.
                        if ((SettingsText44.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText44, FieldType.Double).Chyba) {
                            byte NahJedn = 0;
                            uint cisTeplota = 0;
                            if (((ComboBoxItem)(SettingsCombo18.SelectedItem)).Tag != null) {
                                NahJedn = (byte)((ANALOGDATA)(((ComboBoxItem)(SettingsCombo18.SelectedItem)).Tag)).TypJednotky;
                                // The address is packed the same way as for pressure: channel
                                // number times 256 plus object type.
                                cisTeplota = ((uint)((((OBJEKTCISLODATA)(((ANALOGDATA)(((ComboBoxItem)(SettingsCombo18.SelectedItem)).Tag)))).Cislo << 8)) + ((uint)(((int)(((OBJEKTDATA)(((ANALOGDATA)(((ComboBoxItem)(SettingsCombo18.SelectedItem)).Tag)))).Typ)))));
                            } else {
                                NahJedn = ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTeplotaDefaultJednotka;
                                cisTeplota = 0;
                            }
                            // The formula is the same as for pressure: subtract the unit offset,
                            // then divide by the unit digit.
                            double nahTeplota = ((((double)(owner.GetZadanouHodnotuSNJP(SettingsText44, FieldType.Double).CoSeViselo)) - KONST.OffsetJednotek[NahJedn]) / KONST.DigitJednotek[NahJedn]);
                            string strNahTlak = nahTeplota.ToString();
                            ((KOEFPREPDATA)(CurrentData)).AdresaDatTeploty = cisTeplota;
                            ((KOEFPREPDATA)(CurrentData)).NahradniTeplota = System.Convert.ToSingle(strNahTlak);
                        }
                    }
                    // The substitute compressibility is stored as a plain float, with no unit
                    // table involved.
                    if (sender == ModeValueBox) {
                        if ((ModeValueBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(ModeValueBox, FieldType.Float).Chyba) {
                            ((KOEFPREPDATA)(CurrentData)).NahradniKompresibilita = ((float)(owner.GetZadanouHodnotuSNJP(ModeValueBox, FieldType.Float).CoSeViselo));
                        }
                    }
                    // The modem text fields below each copy their box into a separate MODEMDATA
                    // array, using the window language. Most store the raw text.
                    if (sender == SettingsText74) {
                        if (SettingsText74.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).PIN, SettingsText74.Text, owner.Language);
                        }
                    }
                    if (sender == SettingsText76) {
                        if (SettingsText76.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).Heslo, SettingsText76.Text, owner.Language);
                        }
                    }
                    if (sender == SettingsText75) {
                        if (SettingsText75.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).UzivatelskeJmeno, SettingsText75.Text, owner.Language);
                        }
                    }
                    if (sender == SettingsText70) {
                        if (SettingsText70.Text != string.Empty) {
                            // The init string is passed through PrevediTextNaASCOKONCENY first,
                            // and the converted result is what gets stored.
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).SpecialInicializace, PrevediTextNaASCOKONCENY(SettingsText70.Text), owner.Language);
                        }
                    }
                    if (sender == SettingsText77) {
                        if (SettingsText77.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).ModemInicializace, SettingsText77.Text, owner.Language);
                        }
                    }
                    if (sender == SettingsText72) {
                        if (SettingsText72.Text != string.Empty) {
                            // The dial string is likewise stored only after conversion by
                            // PrevediTextVytoceni.
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).ModemVytoceni, PrevediTextVytoceni(SettingsText72.Text), owner.Language);
                        }
                    }
                    if (sender == SettingsText78) {
                        if (SettingsText78.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).ModemZaveseni, SettingsText78.Text, owner.Language);
                        }
                    }
                    if (sender == SettingsText79) {
                        if (SettingsText79.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).ModemPrikazovyRezim, SettingsText79.Text, owner.Language);
                        }
                    }
                    if (sender == SettingsText85) {
                        if (SettingsText85.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).ModemCisloSIM, SettingsText85.Text, owner.Language);
                        }
                    }
                    if (sender == SettingsText73) {
                        if (SettingsText73.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((MODEMDATA)(CurrentData)).CislaSMS, SettingsText73.Text, owner.Language);
                        }
                    }
                    // Address and port are parsed together. Any exception from parsing is
                    // swallowed here, so half-typed input raises no message box. The port is
                    // written back only if TextNaIPaPORT returns without throwing.
                    if (sender == SettingsText71) {
                        if (SettingsText71.Text != string.Empty) {
                            try {
                                // A ref argument needs an initialized local. Seeding it with the
                                // stored port means that port stays the same whenever
                                // TextNaIPaPORT does not assign the ref.
                                ushort port = ((MODEMDATA)(CurrentData)).SWPortAlarm;
                                SettingsText71.Text.TextNaIPaPORT(((MODEMDATA)(CurrentData)).IPAdresaAlarm, ref port);
                                ((MODEMDATA)(CurrentData)).SWPortAlarm = port;
                            }
                            catch {
                            }
                        }
                    }
                    // This is the same address-and-port handling, applied to the registration
                    // target, with its own swallowed exceptions.
                    if (sender == SettingsText80) {
                        if (SettingsText80.Text != string.Empty) {
                            try {
                                ushort port = ((MODEMDATA)(CurrentData)).SWPortRegistrace;
                                SettingsText80.Text.TextNaIPaPORT(((MODEMDATA)(CurrentData)).IPAdresaRegistrace, ref port);
                                ((MODEMDATA)(CurrentData)).SWPortRegistrace = port;
                            }
                            catch {
                            }
                        }
                    }
                    // The ping target takes only an address, with no port, and parse exceptions
                    // are swallowed in the same way.
                    if (sender == SettingsText84) {
                        if (SettingsText84.Text != string.Empty) {
                            try {
                                SettingsText84.Text.TextNaIP(((MODEMDATA)(CurrentData)).IPAdresaPing);
                            }
                            catch {
                            }
                        }
                    }
                    // barometricky tlak Z
                    if ((sender == SettingsText39) && !owner.GetZadanouHodnotuSNJP(SettingsText39, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).BarometrickyTlak = System.Convert.ToSingle((((float)(owner.GetZadanouHodnotuSNJP(SettingsText39, FieldType.Float).CoSeViselo)) - KONST.OffsetJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTlakDefaultJednotka]) / KONST.DigitJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTlakDefaultJednotka]);
                    }
                    // nadmořská výška
                    if ((sender == SettingsText40) && !owner.GetZadanouHodnotuSNJP(SettingsText40, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).Vyska = System.Convert.ToSingle((((float)(owner.GetZadanouHodnotuSNJP(SettingsText40, FieldType.Float).CoSeViselo)) - KONST.OffsetJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypVyskaDefaultJednotka]) / KONST.DigitJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypVyskaDefaultJednotka]);
                    }
                    // spalné teplo
                    if ((sender == ExpressionTextBox) && !owner.GetZadanouHodnotuSNJP(ExpressionTextBox, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).SpalneTeplo = System.Convert.ToSingle((((float)(owner.GetZadanouHodnotuSNJP(ExpressionTextBox, FieldType.Float).CoSeViselo)) - KONST.OffsetJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypSpalneTeploDefaultJednotka]) / KONST.DigitJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypSpalneTeploDefaultJednotka]);
                    }
                    // hutnota
                    if ((sender == NameTextBox) && !owner.GetZadanouHodnotuSNJP(NameTextBox, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).Hutnota = System.Convert.ToSingle((((float)(owner.GetZadanouHodnotuSNJP(NameTextBox, FieldType.Float).CoSeViselo)) / KONST.DigitJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypHutnotaDefaultJednotka]) + KONST.OffsetJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypHutnotaDefaultJednotka]);
                    }
                    // C1H4
                    if ((sender == SettingsText15) && !owner.GetZadanouHodnotuSNJP(SettingsText15, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C1H4 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText15, FieldType.Float).CoSeViselo));
                        // Each gas component box, from here through Ar, stores its parsed float
                        // straight into the system record with no unit conversion. CRevizeSumy
                        // runs right after the store, so it always sees the component that was
                        // just entered.
                        CRevizeSumy();
                    }
                    //N2_H2
                    if ((sender == SettingsText16) && !owner.GetZadanouHodnotuSNJP(SettingsText16, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).N2_H2 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText16, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // CO2
                    if ((sender == SettingsText17) && !owner.GetZadanouHodnotuSNJP(SettingsText17, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).CO2 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText17, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // C2H6
                    if ((sender == SettingsText18) && !owner.GetZadanouHodnotuSNJP(SettingsText18, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C2H6 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText18, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // C3H8
                    if ((sender == SettingsText19) && !owner.GetZadanouHodnotuSNJP(SettingsText19, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C3H8 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText19, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // H2O
                    if ((sender == SettingsText20) && !owner.GetZadanouHodnotuSNJP(SettingsText20, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).H2O = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText20, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // H2S
                    if ((sender == SettingsText21) && !owner.GetZadanouHodnotuSNJP(SettingsText21, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).H2S = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText21, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // H2
                    if ((sender == SettingsText22) && !owner.GetZadanouHodnotuSNJP(SettingsText22, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).H2 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText22, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // CO
                    if ((sender == SettingsText23) && !owner.GetZadanouHodnotuSNJP(SettingsText23, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).CO = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText23, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // O2
                    if ((sender == SettingsText24) && !owner.GetZadanouHodnotuSNJP(SettingsText24, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).O2 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText24, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // iC4H10
                    if ((sender == SettingsText25) && !owner.GetZadanouHodnotuSNJP(SettingsText25, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).iC4H10 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText25, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // nC4H10
                    if ((sender == SettingsText26) && !owner.GetZadanouHodnotuSNJP(SettingsText26, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).nC4H10 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText26, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // iC5H12
                    if ((sender == SettingsText27) && !owner.GetZadanouHodnotuSNJP(SettingsText27, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).iC5H12 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText27, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // nC5H12
                    if ((sender == SettingsText28) && !owner.GetZadanouHodnotuSNJP(SettingsText28, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).nC5H12 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText28, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // C6H14
                    if ((sender == SettingsText29) && !owner.GetZadanouHodnotuSNJP(SettingsText29, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C6H14 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText29, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // C7H16
                    if ((sender == SettingsText30) && !owner.GetZadanouHodnotuSNJP(SettingsText30, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C7H16 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText30, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // C8H18
                    if ((sender == SettingsText31) && !owner.GetZadanouHodnotuSNJP(SettingsText31, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C8H18 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText31, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // C9H20
                    if ((sender == SettingsText32) && !owner.GetZadanouHodnotuSNJP(SettingsText32, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C9H20 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText32, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // C10H22
                    if ((sender == SettingsText33) && !owner.GetZadanouHodnotuSNJP(SettingsText33, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).C10H22 = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText33, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // He
                    if ((sender == SettingsText34) && !owner.GetZadanouHodnotuSNJP(SettingsText34, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).He = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText34, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // Ar
                    if ((sender == SettingsText35) && !owner.GetZadanouHodnotuSNJP(SettingsText35, FieldType.Float).Chyba) {
                        ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).Ar = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText35, FieldType.Float).CoSeViselo));
                        CRevizeSumy();
                    }
                    // The station name is written into the system record, not into CurrentData.
                    if (sender == SettingsText54) {
                        if (SettingsText54.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).NazevStanice, SettingsText54.Text, owner.Language);
                        }
                    }
                    //Nastavení hodnota prutoku
                    if (sender == SettingsText66) {
                        // ZadatDataVPomocneProm runs before Hodnota is overwritten, so anything it
                        // reads from the SETPOINTDATA record still holds the previous value.
                        if ((SettingsText66.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText66, FieldType.Float).Chyba) {
                            ZadatDataVPomocneProm();
                            ((SETPOINTDATA)(CurrentData)).Hodnota = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText66, FieldType.Float).CoSeViselo));
                        }
                    }
                    // Nastaveni doby odezvy
                    if (sender == DurationBox) {
                        // Convert.ToByte on a float rounds to the nearest integer, with halves
                        // going to the even value: 2.5 becomes 2 and 3.5 becomes 4. Values outside
                        // the byte range throw OverflowException, which the outer catch shows to
                        // the user.
                        if ((DurationBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(DurationBox, FieldType.Float).Chyba) {
                            ((SETPOINTDATA)(CurrentData)).CasTrvani = System.Convert.ToByte(((float)(owner.GetZadanouHodnotuSNJP(DurationBox, FieldType.Float).CoSeViselo)));
                        }
                    }
                    // Setpoint povolen od
                    if (sender == SettingsText68) {
                        // Text equal to a particular localized string is not treated as a range
                        // bound. WriteMatrixRange always receives both ends, freshly parsed from
                        // SettingsText68 and SettingsText69, so editing either box rewrites the
                        // whole range.
                        if ((SettingsText68.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText68, FieldType.Int).Chyba && (SettingsText68.Text != Localizer.GetString(857958376))) {
                            WriteMatrixRange(((int)(owner.GetZadanouHodnotuSNJP(SettingsText68, FieldType.Int).CoSeViselo)), ((int)(owner.GetZadanouHodnotuSNJP(SettingsText69, FieldType.Int).CoSeViselo)));
                        }
                    }
                    // Setpoint povolen do
                    if (sender == SettingsText69) {
                        // This mirrors the start-bound branch: the end box triggers the same call,
                        // with the same two arguments in the same order.
                        if ((SettingsText69.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText69, FieldType.Int).Chyba && (SettingsText69.Text != Localizer.GetString(857958376))) {
                            WriteMatrixRange(((int)(owner.GetZadanouHodnotuSNJP(SettingsText68, FieldType.Int).CoSeViselo)), ((int)(owner.GetZadanouHodnotuSNJP(SettingsText69, FieldType.Int).CoSeViselo)));
                        }
                    }
                    // Cislo MTR
                    if (sender == AliasText) {
                        // The label text is stored first, so ApplySelectionEdits works with the
                        // updated Oznaceni.
                        if (AliasText.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((OBJEKTCISLODATA)(CurrentData)).Oznaceni, AliasText.Text, owner.Language);
                            ApplySelectionEdits();
                        }
                    }
                    // Nazev MTR
                    if (sender == NameBox) {
                        // The name is likewise stored before ApplySelectionEdits is called.
                        if (NameBox.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((OBJEKTCISLODATA)(CurrentData)).Nazev, NameBox.Text, owner.Language);
                            ApplySelectionEdits();
                        }
                    }
                    //Nastaveni posunu GMT
                    if (sender == SettingsText65) {
                        // The time-zone offset is parsed as SByte and stored in the system record.
                        if ((SettingsText65.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText65, FieldType.SByte).Chyba) {
                            ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).PosunGMT = ((sbyte)(owner.GetZadanouHodnotuSNJP(SettingsText65, FieldType.SByte).CoSeViselo));
                        }
                    }
                    if (sender == SettingsText12) {
                        // The reference pressure uses the opposite arrangement to substitute
                        // pressure: the entered value is divided by DigitJednotek first and
                        // OffsetJednotek is added after. For example, with digit 2 and offset 1,
                        // entering 4 stores 3.
                        if ((SettingsText12.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText12, FieldType.Float).Chyba) {
                            ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).VztaznyTlak = System.Convert.ToSingle((((float)(owner.GetZadanouHodnotuSNJP(SettingsText12, FieldType.Float).CoSeViselo)) / KONST.DigitJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTlakDefaultJednotka]) + KONST.OffsetJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTlakDefaultJednotka]);
                        }
                    }
                    if (sender == SettingsText13) {
                        // The reference temperature uses the same divide-then-add form, with the
                        // default temperature unit.
                        if ((SettingsText13.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText13, FieldType.Float).Chyba) {
                            ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).VztaznaTeplota = System.Convert.ToSingle((((float)(owner.GetZadanouHodnotuSNJP(SettingsText13, FieldType.Float).CoSeViselo)) / KONST.DigitJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTeplotaDefaultJednotka]) + KONST.OffsetJednotek[((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).TypTeplotaDefaultJednotka]);
                        }
                    }
                    if (sender == SettingsText14) {
                        // The minimum temperature limit is stored as entered, with no unit
                        // conversion.
                        if ((SettingsText14.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText14, FieldType.Float).Chyba) {
                            ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).MinMezTeploty = ((float)(owner.GetZadanouHodnotuSNJP(SettingsText14, FieldType.Float).CoSeViselo));
                        }
                    }
                    if (sender == CutOutTimeBox) {
                        // The cut-out time has two behaviours, chosen by bit 0 of BitControl0 on
                        // the IMPVYSTUPDATA record.
                        if ((CutOutTimeBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(CutOutTimeBox, FieldType.Byte).Chyba) {
                            // With bit 0 set, the stored value is twice the entered one. For
                            // example, entering 40 stores 80.
                            if ((((IMPVYSTUPDATA)(CurrentData)).BitControl0 & 1) > 0) {
                                // Inputs above 100 trigger a message and replace the box text. The
                                // value is stored after the replacement and is parsed again from
                                // the box, so the product comes from the replacement text. Capped
                                // inputs of 100 or less give at most 200, which fits a byte.
                                if (((byte)(owner.GetZadanouHodnotuSNJP(CutOutTimeBox, FieldType.Byte).CoSeViselo)) > 100) {
                                    // The message is built from the DeviceCommands caption and
                                    // limit, with localized text around them.
                                    owner.InfoMsgBox(DeviceCommands.CutOutCaption + Localizer.GetString(857959509) + DeviceCommands.CutOutLimit + Localizer.GetString(857947510));
                                    CutOutTimeBox.Text = Localizer.GetString(857947498);
                                }
                                ((IMPVYSTUPDATA)(CurrentData)).CasSepnuti = System.Convert.ToByte(((byte)(owner.GetZadanouHodnotuSNJP(CutOutTimeBox, FieldType.Byte).CoSeViselo)) * 2);
                                // vose se prenasobi dva
                            }
                            else {
                                ((IMPVYSTUPDATA)(CurrentData)).CasSepnuti = ((byte)(owner.GetZadanouHodnotuSNJP(CutOutTimeBox, FieldType.Byte).CoSeViselo));
                            }
                        }
                    }
                    if (sender == ReleaseTimeBox) {
                        // The release time is stored unscaled, whatever the state of BitControl0.
                        if ((ReleaseTimeBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(ReleaseTimeBox, FieldType.Byte).Chyba) {
                            ((IMPVYSTUPDATA)(CurrentData)).CasRozepnuti = ((byte)(owner.GetZadanouHodnotuSNJP(ReleaseTimeBox, FieldType.Byte).CoSeViselo));
                        }
                    }
                    // ID
                    if (sender == SettingsText1) {
                        // The database ID is stored before ApplySelectionEdits runs, so that call
                        // sees the new value.
                        if ((SettingsText1.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText1, FieldType.UShort).Chyba) {
                            ((VELICINADATA)(CurrentData)).IDVDatabazi = ((ushort)(owner.GetZadanouHodnotuSNJP(SettingsText1, FieldType.UShort).CoSeViselo));
                            ApplySelectionEdits();
                        }
                    }
                    if (sender == SettingsText63) {
                        // The first address part is a ushort, while the second part below is a
                        // single byte.
                        if ((SettingsText63.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText63, FieldType.UShort).Chyba) {
                            ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).Adresa1 = ((ushort)(owner.GetZadanouHodnotuSNJP(SettingsText63, FieldType.UShort).CoSeViselo));
                        }
                    }
                    if (sender == SettingsText64) {
                        // The second address part is parsed as Byte, so this field is narrower
                        // than the first.
                        if ((SettingsText64.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText64, FieldType.Byte).Chyba) {
                            ((SYSTEMDATA)(object)(DeviceTree.Nodes[0].Tag)).Adresa2 = ((byte)(owner.GetZadanouHodnotuSNJP(SettingsText64, FieldType.Byte).CoSeViselo));
                        }
                    }
                    //formuzka vypoctu
                    if (sender == MathExpressionText) {
                        if (MathExpressionText.Text != string.Empty) {
                            // This writes into currentRecord rather than CurrentData, then calls
                            // ApplySelectionEdits with the new expression in place.
                            ArrayStringJazykFromTo.getArray(currentRecord.MatVyraz, MathExpressionText.Text, owner.Language);
                            ApplySelectionEdits();
                        }
                    }
                    if (sender == LogOffText) {
                        if (LogOffText.Text != string.Empty) {
                            // LogOffText feeds TextProLog0, and LogOnText below feeds TextProLog1.
                            ArrayStringJazykFromTo.getArray(((VELICINABINDATA)(CurrentData)).TextProLog0, LogOffText.Text, owner.Language);
                        }
                    }
                    if (sender == LogOnText) {
                        if (LogOnText.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((VELICINABINDATA)(CurrentData)).TextProLog1, LogOnText.Text, owner.Language);
                        }
                    }
                    //Doba trvani Impulzu
                    if (sender == DurationText) {
                        // The pulse duration is stored as a byte on the VELICINABINDATA record.
                        if ((DurationText.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(DurationText, FieldType.Byte).Chyba) {
                            ((VELICINABINDATA)(CurrentData)).CasTrvani = ((byte)(owner.GetZadanouHodnotuSNJP(DurationText, FieldType.Byte).CoSeViselo));
                        }
                    }
                    if (sender == ErrorTextBox) {
                        // The alarm retry timeout is a ushort on MODEMDATA.
                        if ((ErrorTextBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(ErrorTextBox, FieldType.UShort).Chyba) {
                            ((MODEMDATA)(CurrentData)).TimeoutOpakovaniAlarmu = ((ushort)(owner.GetZadanouHodnotuSNJP(ErrorTextBox, FieldType.UShort).CoSeViselo));
                        }
                    }
                    if (sender == ErrorMessageTextBox) {
                        // The alarm retry count is a single byte on MODEMDATA.
                        if ((ErrorMessageTextBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(ErrorMessageTextBox, FieldType.Byte).Chyba) {
                            ((MODEMDATA)(CurrentData)).PocetOpakovaniAlarmu = ((byte)(owner.GetZadanouHodnotuSNJP(ErrorMessageTextBox, FieldType.Byte).CoSeViselo));
                        }
                    }
                    if (sender == SettingsText83) {
                        // The ping period is a ushort on MODEMDATA.
                        if ((SettingsText83.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(SettingsText83, FieldType.UShort).Chyba) {
                            ((MODEMDATA)(CurrentData)).PeriodaPing = ((ushort)(owner.GetZadanouHodnotuSNJP(SettingsText83, FieldType.UShort).CoSeViselo));
                        }
                    }
                    //Minimalni rozsah meridla
                    if (sender == MinRangeBox) {
                        // The measuring-range bounds are stored as floats on ANALOGDATA, with no
                        // unit conversion.
                        if ((MinRangeBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(MinRangeBox, FieldType.Float).Chyba) {
                            ((ANALOGDATA)(CurrentData)).MinMericiRozsah = ((float)(owner.GetZadanouHodnotuSNJP(MinRangeBox, FieldType.Float).CoSeViselo));
                        }
                    }
                    //Maximalni nozsah meridla
                    if (sender == MaxRangeBox) {
                        if ((MaxRangeBox.Text != string.Empty) && !owner.GetZadanouHodnotuSNJP(MaxRangeBox, FieldType.Float).Chyba) {
                            ((ANALOGDATA)(CurrentData)).MaxMericiRozsah = ((float)(owner.GetZadanouHodnotuSNJP(MaxRangeBox, FieldType.Float).CoSeViselo));
                        }
                    }
                    //FTP upload
                    if (sender == AddressText) {
                        if (AddressText.Text != string.Empty) {
                            // Unlike the modem address fields, this parse has no local catch. An
                            // exception from TextNaIPaPORT reaches the outer catch and is shown by
                            // owner.ErrMsgBox, and the port is not written back.
                            ushort port = ((FTPKLIENTDATA)(CurrentData)).IPPort;
                            AddressText.Text.TextNaIPaPORT(((FTPKLIENTDATA)(CurrentData)).IPAdresa, ref port);
                            ((FTPKLIENTDATA)(CurrentData)).IPPort = port;
                        }
                    }
                    if (sender == SettingsText88) {
                        if (SettingsText88.Text != string.Empty) {
                            // The FTP user name, password, path and file name each copy their box
                            // into the matching FTPKLIENTDATA array, using the window language.
                            ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)(CurrentData)).UzivatelskeJmeno, SettingsText88.Text, owner.Language);
                        }
                    }
                    if (sender == PasswordText) {
                        if (PasswordText.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)(CurrentData)).UzivatelskeHeslo, PasswordText.Text, owner.Language);
                        }
                    }
                    if (sender == PathText) {
                        if (PathText.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)(CurrentData)).Cesta, PathText.Text, owner.Language);
                        }
                        // Inside the guarded block this call comes after the path has been stored,
                        // so HOTOVOAZAPISATDOSOUBOR sees the new Cesta.
                        HOTOVOAZAPISATDOSOUBOR();
                    }
                    if (sender == FileNameText) {
                        if (FileNameText.Text != string.Empty) {
                            ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)(CurrentData)).NazevSouboru, FileNameText.Text, owner.Language);
                        }
                    }
                    //Synchonizace casu
                    if (sender == PhoneBox) {
                        if (PhoneBox.Text != string.Empty) {
                            // The time-sync phone number is stored as text on SYNCHRCASUDATA.
                            ArrayStringJazykFromTo.getArray(((SYNCHRCASUDATA)(CurrentData)).TelefonniCislo, PhoneBox.Text, owner.Language);
                        }
                    }
                    if (sender == Address1Box) {
                        if (Address1Box.Text != string.Empty) {
                            try {
                                // The two time-sync addresses are parsed separately. Each swallows
                                // its own parse exception, so a half-typed address shows no
                                // message.
                                Address1Box.Text.TextNaIP(((SYNCHRCASUDATA)(CurrentData)).IPAdresa1);
                            }
                            catch {
                            }
                        }
                    }
                    if (sender == Address2Box) {
                        if (Address2Box.Text != string.Empty) {
                            try {
                                Address2Box.Text.TextNaIP(((SYNCHRCASUDATA)(CurrentData)).IPAdresa2);
                            }
                            catch {
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                // Only the exception message is shown. Execution then continues to the PathText
                // check below.
                owner.ErrMsgBox(ex.Message);
            }
            // vzdy nakonec:
            if (sender == PathText) {
                // This sits outside the try. A PathText change therefore reaches
                // HOTOVOAZAPISATDOSOUBOR even when the box was unfocused or empty, and even when
                // the block above threw.
                HOTOVOAZAPISATDOSOUBOR();
            }
        }
    }
}
