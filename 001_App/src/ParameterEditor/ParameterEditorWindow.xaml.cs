/*
 * Writes edits made in the parameter editor's text boxes into a tree of parameter objects, using
 * one TextChanged handler that tells the boxes apart by comparing sender with each named field.
 * Most branches act only while the changed box has keyboard focus, so text that code sets in an
 * unfocused box writes nothing back. A branch checks the text with controller.ParseInput, then
 * casts CurrentObject, or the SYSTEMDATA held in Tree.Nodes[0].Tag, to the type it edits. Some
 * values pass through the KONST.OffsetJednotek and KONST.DigitJednotek tables before storing.
 * Several branches then refresh labels, the summary, the tree node or the FTP path combo box, and
 * any exception goes to controller.ReportError.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
    {
        #region GUI funkce

        /// <summary>
        /// Textové pole s definovaným typem (hodnota se nastaví, jen pokud není prázdná a je platná)
        /// </summary>
        internal void ParameterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // One try covers every branch, so a failed cast, parse or conversion in any of them
            // stops the rest of the work for this change. The exception is reported at the catch
            // below instead of escaping the event. A cast of CurrentObject to a type it does not
            // have throws InvalidCastException and ends up there too.
            try
            {
                // The sender is cast to TextBox, so this handler only works on TextBox controls.
                // The focus test separates typing by the user from text assigned by code, which
                // matters where one branch writes into another box, as the digit pair below does.
                if (((TextBox)sender).IsFocused)
                {
                    // ChceNastavit is set as soon as a focused box changes, before any branch
                    // checks the text, so it is true even when the new text is later rejected.
                    ChceNastavit = true;

                    // zmena jednotek citace, impulsniho vystupu a prutoku
                    if (sender == UnitsTextBox)
                    {
                        // JeTridaZdedena gets the full type name as a string and tests
                        // CurrentObject's runtime type against it. The null test comes first, so a
                        // missing object skips the branch instead of throwing.
                        if (CurrentObject != null && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(CurrentObject.GetType(), (string)"Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA"))
                        {
                            // An empty units box is not written, so clearing the field leaves the
                            // previous Jednotky in the object and the labels unchanged.
                            if (UnitsTextBox.Text != String.Empty)
                            {
                                ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)CurrentObject).Jednotky = UnitsTextBox.Text;

                                // PrepisDoOdvozeneVeliciny runs after Jednotky has been assigned,
                                // with the tree, the node that owns the current object and true,
                                // so whatever it reads from the object already carries the new
                                // unit text.
                                Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny((Telves.Comms.Core.DataFabric.PARAM.TreeStructure)Tree, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, (Boolean)true);

                                // The column headers are rebuilt from the raw box text: typing m3
                                // gives "Hodnota [m3]" and "Minimum [m3]".
                                Label12.Content = (string)"Hodnota [" + UnitsTextBox.Text + "]";
                                Label13.Content = (string)"Minimum [" + UnitsTextBox.Text + "]";
                                Label14.Content = (string)"Hodnota [" + UnitsTextBox.Text + "]";

                                // Label15 gets the same content object as Label14, so both headers
                                // show the same text.
                                Label15.Content = Label14.Content;
                            }
                        }

                        // jednotka impulsniho vystupu
                        if (CurrentObject != null && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(CurrentObject.GetType(), (string)"Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA"))
                        {
                            // Repeats the type test, empty test, assignment and
                            // PrepisDoOdvozeneVeliciny call of the block above, without the label
                            // updates.
                            if (UnitsTextBox.Text != String.Empty)
                            {
                                ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)CurrentObject).Jednotky = UnitsTextBox.Text;

                                Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny((Telves.Comms.Core.DataFabric.PARAM.TreeStructure)Tree, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, (Boolean)true);
                            }
                        }

                        // jednotka prutoku
                        if (CurrentObject != null && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(CurrentObject.GetType(), (string)"Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA"))
                        {
                            // Again the same test, assignment and propagation as the first units
                            // block, with no label changes.
                            if (UnitsTextBox.Text != String.Empty)
                            {
                                ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)CurrentObject).Jednotky = UnitsTextBox.Text;

                                Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny((Telves.Comms.Core.DataFabric.PARAM.TreeStructure)Tree, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, (Boolean)true);
                            }
                        }
                    }

                    // vyhradni digit DO
                    if (sender == DigitTextBox)
                    {
                        // The digit is parsed as a double and used only if the box is non-empty
                        // and ParseInput reports no error. Each later use calls ParseInput again
                        // on the same text rather than keeping the first result.
                        if (DigitTextBox.Text != String.Empty && !controller.ParseInput(DigitTextBox, ObjectTypeChecks.InputType.Double).HasError)
                        {
                            ((CITACDIGITYDATA)CurrentObject).DigitZakladni = (Double)controller.ParseInput(DigitTextBox, ObjectTypeChecks.InputType.Double).Value;

                            // The inverse box shows 1 divided by the digit, so 0.01 gives "100".
                            // That box is not focused while the user types here, so its own
                            // TextChanged call writes nothing, and the two boxes do not keep
                            // updating each other.
                            InverseDigitTextBox.Text = (1d / (Double)controller.ParseInput(DigitTextBox, ObjectTypeChecks.InputType.Double).Value).ToString();
                            // update_digit_info receives the digit itself, not its inverse, and
                            // the inverse branch below passes the same kind of value.
                            update_digit_info((Double)controller.ParseInput(DigitTextBox, ObjectTypeChecks.InputType.Double).Value);
                        }
                    }

                    // vyhradni jednotka DO
                    if (sender == InverseDigitTextBox)
                    {
                        // The inverse entry is stored as its reciprocal: typing 100 sets
                        // DigitZakladni to 0.01.
                        if (InverseDigitTextBox.Text != String.Empty && !controller.ParseInput(InverseDigitTextBox, ObjectTypeChecks.InputType.Double).HasError)
                        {
                            ((CITACDIGITYDATA)CurrentObject).DigitZakladni = 1d / (Double)controller.ParseInput(InverseDigitTextBox, ObjectTypeChecks.InputType.Double).Value;

                            // DigitTextBox is rewritten with the reciprocal while it lacks focus.
                            // Its handler run therefore changes nothing, and the user's text in
                            // the inverse box stays as typed.
                            DigitTextBox.Text = (1d / (Double)controller.ParseInput(InverseDigitTextBox, ObjectTypeChecks.InputType.Double).Value).ToString();
                            // DigitTextBox is parsed again here, after the assignment above.
                            // update_digit_info therefore gets the freshly written digit, 0.01 in
                            // the example, not the inverse value.
                            update_digit_info((Double)controller.ParseInput(DigitTextBox, ObjectTypeChecks.InputType.Double).Value);
                        }
                    }

                    // digit prutoku
                    if (sender == DigitValueTextBox && !controller.ParseInput(DigitValueTextBox, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        // Here the parse test sits in the outer condition and the empty test
                        // inside; both must pass before anything is stored.
                        if (DigitValueTextBox.Text != String.Empty)
                        {
                            // The float is stored only when CurrentObject's type inherits the
                            // named float-digit class. For any other object a valid entry is
                            // ignored without an error.
                            if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(CurrentObject.GetType(), (string)"Telves.Comms.Core.DataFabric.PARAM.VELICINADIGITYFLOATDATA"))
                                ((VELICINADIGITYFLOATDATA)CurrentObject).DigitZakladni = (float)controller.ParseInput(DigitValueTextBox, ObjectTypeChecks.InputType.Float).Value;
                        }
                    }

                    // vyrobni cislo plynomeru
                    if (sender == SerialNumberTextBox)
                    {
                        // As in most branches, empty text is ignored, so clearing the box keeps
                        // the stored value. Non-empty text is stored as typed, with no further
                        // check.
                        if (SerialNumberTextBox.Text != String.Empty)
                        {
                            ((CITACDATA)CurrentObject).VyrobniCisloPlynomeru = SerialNumberTextBox.Text;
                        }
                    }

                    // maximalni prutok
                    if (sender == MaxFlowTextBox)
                    {
                        // MaxPrutok here and MinPrutok below are parsed and stored independently
                        // of each other.
                        if (MaxFlowTextBox.Text != String.Empty && !controller.ParseInput(MaxFlowTextBox, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((CITACDATA)CurrentObject).MaxPrutok = (float)controller.ParseInput(MaxFlowTextBox, ObjectTypeChecks.InputType.Float).Value;
                        }
                    }

                    // minimalni prutok
                    if (sender == MinFlowTextBox)
                    {
                        // Same float parse and empty test as for the maximum; the value goes
                        // straight into MinPrutok without unit conversion.
                        if (MinFlowTextBox.Text != String.Empty && !controller.ParseInput(MinFlowTextBox, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((CITACDATA)CurrentObject).MinPrutok = (float)controller.ParseInput(MinFlowTextBox, ObjectTypeChecks.InputType.Float).Value;
                        }
                    }

                    // nahradni tlak
                    if (sender == TextBox49)
                    {
                        // The entered pressure is read in the unit of its source. The branch first
                        // decides which unit-table index and data address apply, from the item
                        // selected in ComboBox18.
                        if (TextBox49.Text != String.Empty && !controller.ParseInput(TextBox49, ObjectTypeChecks.InputType.Double).HasError)
                        {
                            // Defaults that both arms of the following if overwrite.
                            Byte by = 0;
                            UInt32 adrs = 0;
                            // An ANALOGDATA in the selected item's Tag supplies the unit and
                            // address. An item with no Tag selects the system default pressure
                            // unit and address 0.
                            if (((ComboBoxItem)ComboBox18.SelectedItem).Tag != null)
                            {
                                by = (byte)((ANALOGDATA)((ComboBoxItem)ComboBox18.SelectedItem).Tag).TypJednotky;
                                // The address puts the input's Cislo above the low byte and adds
                                // its Typ: Cislo 3 and Typ 2 give (3 << 8) + 2 = 770, hex 0x302.
                                // Typ is added rather than masked, so it stays within the low byte
                                // only while it is below 256.
                                adrs = (UInt32)(((UInt32)(((OBJEKTCISLODATA)((ANALOGDATA)((ComboBoxItem)ComboBox18.SelectedItem).Tag)).Cislo) << 8) + ((UInt32)(int)((OBJEKTDATA)((ANALOGDATA)((ComboBoxItem)ComboBox18.SelectedItem).Tag)).Typ));
                            }
                            else
                            {
                                by = (byte)((SYSTEMDATA)Tree.Nodes[0].Tag).TypTlakDefaultJednotka;
                                // Address 0 is stored together with the system default unit when
                                // the selected item carries no input.
                                adrs = 0;
                            }

                            // The entry is turned into stored form by subtracting the unit's
                            // offset and dividing by its digit. If the tables held offset 5 and
                            // digit 2 for that index, an entry of 25 would store (25 - 5) / 2 =
                            // 10.
                            Double tlak = ((Double)controller.ParseInput(TextBox49, ObjectTypeChecks.InputType.Double).Value - KONST.OffsetJednotek[by]) / KONST.DigitJednotek[by];
                            // The double reaches the float field by being formatted to a string
                            // and read back with Convert.ToSingle, both in the current culture.
                            string sTlak = tlak.ToString();

                            ((KOEFPREPDATA)CurrentObject).AdresaDatTlaku = (UInt32)adrs;
                            ((KOEFPREPDATA)CurrentObject).NahradniTlak = (float)Convert.ToSingle(sTlak);
                        }
                    }

                    // nahradni teplota
                    if (sender == TextBox50)
                    {
                        // Mirrors the pressure branch: the source comes from ComboBox19, with the
                        // system default temperature unit as the fallback.
                        if (TextBox50.Text != String.Empty && !controller.ParseInput(TextBox50, ObjectTypeChecks.InputType.Double).HasError)
                        {
                            // Overwritten by both arms of the if below.
                            Byte by = 0;
                            UInt32 adrs = 0;
                            // A Tag-less item means the default temperature unit and address 0.
                            // Otherwise the unit and address come from the ANALOGDATA in the Tag.
                            if (((ComboBoxItem)ComboBox19.SelectedItem).Tag != null)
                            {
                                by = (byte)((ANALOGDATA)((ComboBoxItem)ComboBox19.SelectedItem).Tag).TypJednotky;
                                // Same packing as for pressure: Cislo 1 and Typ 5 give (1 << 8) +
                                // 5 = 261.
                                adrs = (UInt32)(((UInt32)(((OBJEKTCISLODATA)((ANALOGDATA)((ComboBoxItem)ComboBox19.SelectedItem).Tag)).Cislo) << 8) + ((UInt32)(int)((OBJEKTDATA)((ANALOGDATA)((ComboBoxItem)ComboBox19.SelectedItem).Tag)).Typ));
                            }
                            else
                            {
                                by = (byte)((SYSTEMDATA)Tree.Nodes[0].Tag).TypTeplotaDefaultJednotka;
                                // A zero address goes with the default temperature unit.
                                adrs = 0;
                            }

                            // Same conversion as for pressure: with offset 10 and digit 0.5, an
                            // entry of 20 stores (20 - 10) / 0.5 = 20.
                            Double teplota = ((Double)controller.ParseInput(TextBox50, ObjectTypeChecks.InputType.Double).Value - KONST.OffsetJednotek[by]) / KONST.DigitJednotek[by];
                            // Formatted and read back in the current culture, as for the pressure.
                            string sTeplota = teplota.ToString();

                            ((KOEFPREPDATA)CurrentObject).AdresaDatTeploty = (UInt32)adrs;
                            ((KOEFPREPDATA)CurrentObject).NahradniTeplota = (float)Convert.ToSingle(sTeplota);
                        }
                    }

                    // nahradni kompresibilita
                    if (sender == TextBox51)
                    {
                        // Compressibility is stored as typed, with no unit conversion, unlike the
                        // pressure and temperature above it.
                        if (TextBox51.Text != String.Empty && !controller.ParseInput(TextBox51, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((KOEFPREPDATA)CurrentObject).NahradniKompresibilita = (float)controller.ParseInput(TextBox51, ObjectTypeChecks.InputType.Float).Value;
                        }
                    }

                    // PIN
                    if (sender == TextBox81)
                        ((MODEMDATA)CurrentObject).PIN = TextBox81.Text;

                    // Heslo
                    if (sender == TextBox83)
                        ((MODEMDATA)CurrentObject).Heslo = TextBox83.Text;

                    // Uzivatelske jmeno
                    if (sender == TextBox82)
                        ((MODEMDATA)CurrentObject).UzivatelskeJmeno = TextBox82.Text;

                    // Specialni inicializace
                    if (sender == TextBox76)
                        ((MODEMDATA)CurrentObject).SpecialInicializace = to_hex_char_string(TextBox76.Text);

                    // Inicializace modemu
                    if (sender == TextBox84)
                        ((MODEMDATA)CurrentObject).ModemInicializace = TextBox84.Text;

                    // Spojeni
                    if (sender == TextBox79)
                        ((MODEMDATA)CurrentObject).ModemVytoceni = to_dial_string(TextBox79.Text);

                    // Odpojeni cislo
                    if (sender == TextBox85)
                        ((MODEMDATA)CurrentObject).ModemZaveseni = TextBox85.Text;

                    // Prikazovy mod
                    if (sender == TextBox86)
                        ((MODEMDATA)CurrentObject).ModemPrikazovyRezim = TextBox86.Text;

                    // Cislo SIM
                    if (sender == TextBox92)
                        ((MODEMDATA)CurrentObject).ModemCisloSIM = TextBox92.Text;

                    // Cisla homeSMS schranek
                    if (sender == TextBox80)
                        ((MODEMDATA)CurrentObject).CislaSMS = TextBox80.Text;

                    // IP adresa a port pro alarmove zpravy
                    if (sender == TextBox77)
                    {
                        // The stored port is passed by ref so TextNaIPaPORT can replace it. The
                        // port is written back only if the call returns, and the IP address object
                        // is handed over as it is.
                        try
                        {
                            // Starting from the stored port means the existing value survives if
                            // TextNaIPaPORT leaves the ref argument untouched.
                            UInt16 port = ((MODEMDATA)CurrentObject).SWPortAlarm;
                            Telves.Comms.Core.DataFabric.PARAM.TextNaIPaPORT(TextBox77.Text, ((MODEMDATA)CurrentObject).IPAdresaAlarm, ref port);
                            ((MODEMDATA)CurrentObject).SWPortAlarm = port;

                            // A successful parse clears any earlier error marking, so the box
                            // turns white again once its text becomes valid.
                            TextBox77.Background = Brushes.White;
                            TextBox77.ToolTip = null;
                        }
                        catch
                        {
                            // Any exception from the parse colours the box and sets a tooltip
                            // built by controller.CreateToolTip. The exception is caught here and
                            // never reaches ReportError.
                            TextBox77.Background = Brushes.IndianRed;
                            TextBox77.ToolTip = controller.CreateToolTip((string)"IP adresa a port pro příjem dat měřidla (ip adresa:port)" + DeviceHelper.IpPortHint());
                        }
                    }

                    // IP adresa a port pro registrace
                    if (sender == TextBox87)
                    {
                        // Same pattern as the alarm address, using IPAdresaRegistrace and
                        // SWPortRegistrace.
                        try
                        {
                            // The same ref round trip as for the alarm port: SWPortRegistrace
                            // changes only when TextNaIPaPORT returns.
                            UInt16 port = ((MODEMDATA)CurrentObject).SWPortRegistrace;
                            Telves.Comms.Core.DataFabric.PARAM.TextNaIPaPORT(TextBox87.Text, ((MODEMDATA)CurrentObject).IPAdresaRegistrace, ref port);
                            ((MODEMDATA)CurrentObject).SWPortRegistrace = port;

                            // Success restores the plain background and removes the hint tooltip.
                            TextBox87.Background = Brushes.White;
                            TextBox87.ToolTip = null;
                        }
                        catch
                        {
                            // Failure marks the box and leaves SWPortRegistrace as it was.
                            TextBox87.Background = Brushes.IndianRed;
                            TextBox87.ToolTip = controller.CreateToolTip((string)"IP adresa a port pro příjem dat měřidla (ip adresa:port)" + DeviceHelper.IpPortHint());
                        }
                    }

                    // PING - IP adresa serveru
                    if (sender == TextBox91)
                    {
                        // Only an address is parsed here; this branch stores no port for the ping
                        // target.
                        try
                        {
                            // A parse error marks the box, as for the alarm and registration fields.
                            Telves.Comms.Core.DataFabric.PARAM.TextNaIP(TextBox91.Text, ((MODEMDATA)CurrentObject).IPAdresaPing);
                            // Cleared only after TextNaIP has returned.
                            TextBox91.Background = Brushes.White;
                            TextBox91.ToolTip = null;
                        }
                        catch
                        {
                            // Colours the box on any exception from TextNaIP.
                            TextBox91.Background = Brushes.IndianRed;
                            TextBox91.ToolTip = controller.CreateToolTip((string)"IP adresa a port pro příjem dat měřidla (ip adresa:port)" + DeviceHelper.IpPortHint());
                        }
                    }

                    // PING - listening port
                    if (sender == TextBox78)
                    {
                        // This branch has no empty test, so an empty box changes the port only if
                        // ParseInput accepts it; otherwise the previous port stays.
                        if (!controller.ParseInput(TextBox78, ObjectTypeChecks.InputType.UInt16).HasError)
                        {
                            ((MODEMDATA)CurrentObject).ListeningPort = (UInt16)controller.ParseInput(TextBox78, ObjectTypeChecks.InputType.UInt16).Value;
                        }
                    }

                    // z barometr. tlaku
                    if (sender == TextBox45 && !controller.ParseInput(TextBox45, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).BarometrickyTlak = System.Convert.ToSingle(((float)controller.ParseInput(TextBox45, ObjectTypeChecks.InputType.Float).Value / KONST.DigitJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTlakDefaultJednotka]) + KONST.OffsetJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTlakDefaultJednotka]);
                    }

                    // z vysky nad morem
                    if (sender == TextBox46 && !controller.ParseInput(TextBox46, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).Vyska = System.Convert.ToSingle(((float)controller.ParseInput(TextBox46, ObjectTypeChecks.InputType.Float).Value / KONST.DigitJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypVyskaDefaultJednotka]) + KONST.OffsetJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypVyskaDefaultJednotka]);
                    }

                    // spalne teplo
                    if (sender == TextBox48 && !controller.ParseInput(TextBox48, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).SpalneTeplo = System.Convert.ToSingle(((float)controller.ParseInput(TextBox48, ObjectTypeChecks.InputType.Float).Value / KONST.DigitJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka]) + KONST.OffsetJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka]);
                    }

                    // hustota
                    if (sender == TextBox47 && !controller.ParseInput(TextBox47, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).Hutnota = System.Convert.ToSingle(((float)controller.ParseInput(TextBox47, ObjectTypeChecks.InputType.Float).Value / KONST.DigitJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypHutnotaDefaultJednotka]) + KONST.OffsetJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypHutnotaDefaultJednotka]);
                    }

                    // metan
                    if (sender == TextBox17 && !controller.ParseInput(TextBox17, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C1H4 = (float)controller.ParseInput(TextBox17, ObjectTypeChecks.InputType.Float).Value;
                        // Every gas-component branch stores the float as typed, with no unit
                        // conversion, and then calls UpdateSummary. The summary is therefore
                        // refreshed after each single component change.
                        UpdateSummary();
                    }

                    // dusik
                    if (sender == TextBox18 && !controller.ParseInput(TextBox18, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).N2_H2 = (float)controller.ParseInput(TextBox18, ObjectTypeChecks.InputType.Float).Value;
                        // N2_H2 is written from this one box and is followed by UpdateSummary, as
                        // for each component.
                        UpdateSummary();
                    }

                    // oxid uhliciy
                    if (sender == TextBox19 && !controller.ParseInput(TextBox19, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).CO2 = (float)controller.ParseInput(TextBox19, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // ethan
                    if (sender == TextBox20 && !controller.ParseInput(TextBox20, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C2H6 = (float)controller.ParseInput(TextBox20, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // propan
                    if (sender == TextBox21 && !controller.ParseInput(TextBox21, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C3H8 = (float)controller.ParseInput(TextBox21, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // voda
                    if (sender == TextBox22 && !controller.ParseInput(TextBox22, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).H2O = (float)controller.ParseInput(TextBox22, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // sirovodik
                    if (sender == TextBox23 && !controller.ParseInput(TextBox23, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).H2S = (float)controller.ParseInput(TextBox23, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // vodik
                    if (sender == TextBox24 && !controller.ParseInput(TextBox24, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).H2 = (float)controller.ParseInput(TextBox24, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // oxid uhelnaty
                    if (sender == TextBox25 && !controller.ParseInput(TextBox25, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).CO = (float)controller.ParseInput(TextBox25, ObjectTypeChecks.InputType.Float).Value;
                        // Only the changed box's component is written; the other components keep
                        // their stored values.
                        UpdateSummary();
                    }

                    // kyslik
                    if (sender == TextBox26 && !controller.ParseInput(TextBox26, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).O2 = (float)controller.ParseInput(TextBox26, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // iso-butan
                    if (sender == TextBox27 && !controller.ParseInput(TextBox27, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).iC4H10 = (float)controller.ParseInput(TextBox27, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // n-butan
                    if (sender == TextBox28 && !controller.ParseInput(TextBox28, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).nC4H10 = (float)controller.ParseInput(TextBox28, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // iso-pentan
                    if (sender == TextBox29 && !controller.ParseInput(TextBox29, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).iC5H12 = (float)controller.ParseInput(TextBox29, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // n-pentan
                    if (sender == TextBox30 && !controller.ParseInput(TextBox30, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).nC5H12 = (float)controller.ParseInput(TextBox30, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // n-hexan
                    if (sender == TextBox31 && !controller.ParseInput(TextBox31, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C6H14 = (float)controller.ParseInput(TextBox31, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // n-heptan
                    if (sender == TextBox32 && !controller.ParseInput(TextBox32, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C7H16 = (float)controller.ParseInput(TextBox32, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // n-oktan
                    if (sender == TextBox33 && !controller.ParseInput(TextBox33, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C8H18 = (float)controller.ParseInput(TextBox33, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // n-nonan
                    if (sender == TextBox34 && !controller.ParseInput(TextBox34, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C9H20 = (float)controller.ParseInput(TextBox34, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // n-dekan
                    if (sender == TextBox35 && !controller.ParseInput(TextBox35, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).C10H22 = (float)controller.ParseInput(TextBox35, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // helium
                    if (sender == TextBox36 && !controller.ParseInput(TextBox36, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).He = (float)controller.ParseInput(TextBox36, ObjectTypeChecks.InputType.Float).Value;
                        UpdateSummary();
                    }

                    // argon
                    if (sender == TextBox37 && !controller.ParseInput(TextBox37, ObjectTypeChecks.InputType.Float).HasError)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).Ar = (float)controller.ParseInput(TextBox37, ObjectTypeChecks.InputType.Float).Value;
                        // The last component branch. Like the others it has no empty test, so an
                        // empty box is stored only if ParseInput accepts it.
                        UpdateSummary();
                    }

                    // nazev stanice
                    if (sender == TextBox60)
                    {
                        // An empty station name is not stored, so this box cannot set NazevStanice
                        // to an empty string.
                        if (TextBox60.Text != String.Empty)
                        {
                            ((SYSTEMDATA)Tree.Nodes[0].Tag).NazevStanice = TextBox60.Text;
                        }
                    }

                    // aktualni pozadovana hodnota
                    if (sender == TextBox72)
                    {
                        if (TextBox72.Text != String.Empty && !controller.ParseInput(TextBox72, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            // UpdateResultText runs before Hodnota is assigned, so anything it
                            // reads from the object still holds the previous value.
                            UpdateResultText();

                            ((SETPOINTDATA)CurrentObject).Hodnota = (float)controller.ParseInput(TextBox72, ObjectTypeChecks.InputType.Float).Value;
                        }
                    }

                    // delka trvani pozadovane hodnoty
                    if (sender == TextBox73)
                    {
                        // Convert.ToByte on a float rounds to the nearest whole number, with
                        // halves going to the even neighbour: 2.5 stores 2 and 3.5 stores 4.
                        // Values outside 0 to 255 throw OverflowException, which the outer catch
                        // reports.
                        if (TextBox73.Text != String.Empty && !controller.ParseInput(TextBox73, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((SETPOINTDATA)CurrentObject).CasTrvani = Convert.ToByte((float)controller.ParseInput(TextBox73, ObjectTypeChecks.InputType.Float).Value);
                        }
                    }

                    // aktualni pozadovana hodnota pro analogovy vystup
                    if (sender == TextBox74 || sender == TextBox75)
                    {
                        // For a change in either box, this block needs TextBox74 to be non-empty
                        // and valid.
                        if (TextBox74.Text != String.Empty && !controller.ParseInput(TextBox74, ObjectTypeChecks.InputType.Double).HasError)
                        {
                            // Both boxes are parsed here and both values must be non-null.
                            // prepocti_prutoky always receives the current text of the pair,
                            // TextBox74's value first.
                            if (controller.ParseInput(TextBox74, ObjectTypeChecks.InputType.Double).Value != null && controller.ParseInput(TextBox75, ObjectTypeChecks.InputType.Double).Value != null)
                                prepocti_prutoky((Double)controller.ParseInput(TextBox74, ObjectTypeChecks.InputType.Double).Value, (Double)controller.ParseInput(TextBox75, ObjectTypeChecks.InputType.Double).Value);
                        }
                    }
                    // A change in TextBox75 also reaches this block, which tests TextBox75's own
                    // text rather than TextBox74's.
                    if (sender == TextBox75)
                    {
                        if (TextBox75.Text != String.Empty && !controller.ParseInput(TextBox75, ObjectTypeChecks.InputType.Double).HasError)
                        {
                            // The same pair of non-null tests and the same call as the block
                            // above.
                            if (controller.ParseInput(TextBox74, ObjectTypeChecks.InputType.Double).Value != null && controller.ParseInput(TextBox75, ObjectTypeChecks.InputType.Double).Value != null)
                                prepocti_prutoky((Double)controller.ParseInput(TextBox74, ObjectTypeChecks.InputType.Double).Value, (Double)controller.ParseInput(TextBox75, ObjectTypeChecks.InputType.Double).Value);
                        }
                    }

                    // GMT
                    if (sender == TextBox71)
                    {
                        // The offset is parsed as a signed byte, so ParseInput decides which
                        // negative and positive values are accepted before the cast.
                        if (TextBox71.Text != String.Empty && !controller.ParseInput(TextBox71, ObjectTypeChecks.InputType.SByte).HasError)
                        {
                            ((SYSTEMDATA)Tree.Nodes[0].Tag).PosunGMT = (SByte)controller.ParseInput(TextBox71, ObjectTypeChecks.InputType.SByte).Value;
                        }
                    }

                    // vyhradni vztazny tlak
                    if (sender == TextBox14)
                    {
                        // The reference pressure uses the system default pressure unit: subtract
                        // its offset, divide by its digit, then Convert.ToSingle. With offset 0
                        // and digit 100, an entry of 101325 stores 1013.25.
                        if (TextBox14.Text != String.Empty && !controller.ParseInput(TextBox14, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((SYSTEMDATA)Tree.Nodes[0].Tag).VztaznyTlak = Convert.ToSingle(((float)controller.ParseInput(TextBox14, ObjectTypeChecks.InputType.Float).Value - KONST.OffsetJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTlakDefaultJednotka]) / KONST.DigitJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTlakDefaultJednotka]);
                        }
                    }

                    // vyhradni vztazna teplota
                    if (sender == TextBox15)
                    {
                        // Same conversion with the default temperature unit: with offset 10 and
                        // digit 0.5, an entry of 20 stores 20.
                        if (TextBox15.Text != String.Empty && !controller.ParseInput(TextBox15, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((SYSTEMDATA)Tree.Nodes[0].Tag).VztaznaTeplota = Convert.ToSingle(((float)controller.ParseInput(TextBox15, ObjectTypeChecks.InputType.Float).Value - KONST.OffsetJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTeplotaDefaultJednotka]) / KONST.DigitJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTeplotaDefaultJednotka]);
                        }
                    }

                    // minimalni provozni teplota okoli snimace
                    if (sender == TextBox16)
                    {
                        // Uses the default temperature unit, with the same subtract-then-divide
                        // conversion as the reference temperature.
                        if (TextBox16.Text != String.Empty && !controller.ParseInput(TextBox16, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((SYSTEMDATA)Tree.Nodes[0].Tag).MinMezTeploty = Convert.ToSingle(((float)controller.ParseInput(TextBox16, ObjectTypeChecks.InputType.Float).Value - KONST.OffsetJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTeplotaDefaultJednotka]) / KONST.DigitJednotek[((SYSTEMDATA)Tree.Nodes[0].Tag).TypTeplotaDefaultJednotka]);
                        }
                    }

                    // cas sepnuti impulsniho vystupu
                    if (sender == TextBox58)
                    {
                        // The byte parse bounds the entry before the bit test decides whether it
                        // is doubled.
                        if (TextBox58.Text != String.Empty && !controller.ParseInput(TextBox58, ObjectTypeChecks.InputType.Byte).HasError)
                        {
                            // Bit 0 of BitControl0 selects the doubled form: an entry of 40 stores
                            // 80. With the bit clear, 40 stores 40.
                            if ((((IMPVYSTUPDATA)CurrentObject).BitControl0 & 0x01) > 0)
                            {
                                // The cap applies only in the doubled form. With the bit clear,
                                // any byte that ParseInput accepts is stored unchanged.
                                if ((Byte)controller.ParseInput(TextBox58, ObjectTypeChecks.InputType.Byte).Value > 100)
                                { // pouze v dekodu se nastavuje hodnota * 2, tedy maximalni hodnota musi byt 100 (jinak by doslo k preteceni)
                                    // The message joins DeviceHelper.VersionText and
                                    // DeviceHelper.DecoderText and gives 100 as the maximum.
                                    controller.ShowError(DeviceHelper.VersionText + (string)": hodnota mimo rozsah " + DeviceHelper.DecoderText + (string)", maximum je 100");
                                    // Setting the text raises TextChanged again while the box
                                    // still has focus, so the handler re-enters with "100" and
                                    // stores 200. Back in this call the box is parsed again, now
                                    // reading 100, and 200 is stored once more.
                                    TextBox58.Text = (string)"100";
                                }

                                ((IMPVYSTUPDATA)CurrentObject).CasSepnuti = Convert.ToByte((Byte)controller.ParseInput(TextBox58, ObjectTypeChecks.InputType.Byte).Value * 2);
                            }
                            else
                            {
                                ((IMPVYSTUPDATA)CurrentObject).CasSepnuti = (Byte)controller.ParseInput(TextBox58, ObjectTypeChecks.InputType.Byte).Value;
                            }
                        }
                    }

                    // cas rozepnuti impulsniho vystupu
                    if (sender == TextBox59)
                    {
                        // The open time is stored as typed and is never doubled, whatever
                        // BitControl0 holds.
                        if (TextBox59.Text != String.Empty && !controller.ParseInput(TextBox59, ObjectTypeChecks.InputType.Byte).HasError)
                        {
                            ((IMPVYSTUPDATA)CurrentObject).CasRozepnuti = (Byte)controller.ParseInput(TextBox59, ObjectTypeChecks.InputType.Byte).Value;
                        }
                    }

                    // ID in database
                    if (sender == TextBox02)
                    {
                        if (TextBox02.Text != String.Empty && !controller.ParseInput(TextBox02, ObjectTypeChecks.InputType.UInt16).HasError)
                        {
                            ((VELICINADATA)CurrentObject).IDVDatabazi = (UInt16)controller.ParseInput(TextBox02, ObjectTypeChecks.InputType.UInt16).Value;
                            // update_treenode runs only after a valid ID has been stored, so the
                            // tree entry is rebuilt from the new IDVDatabazi.
                            update_treenode();
                        }
                    }

                    // client address
                    if (sender == TextBox69)
                    {
                        // Adresa1 is stored on the system record at Tree.Nodes[0], while the title
                        // update below is given CurrentObject.
                        if (TextBox69.Text != String.Empty && !controller.ParseInput(TextBox69, ObjectTypeChecks.InputType.UInt16).HasError)
                        {
                            ((SYSTEMDATA)Tree.Nodes[0].Tag).Adresa1 = (UInt16)controller.ParseInput(TextBox69, ObjectTypeChecks.InputType.UInt16).Value;
                            // Runs after Adresa1 is stored, so the title sees the new value;
                            // CurrentObject is cast to OBJEKTDATA for the call.
                            update_adrese_titulek((OBJEKTDATA)CurrentObject);
                        }
                    }

                    // device address
                    if (sender == TextBox70)
                    {
                        // Adresa2 takes a byte, so text that ParseInput rejects as a byte leaves
                        // it unchanged.
                        if (TextBox70.Text != String.Empty && !controller.ParseInput(TextBox70, ObjectTypeChecks.InputType.Byte).HasError)
                        {
                            ((SYSTEMDATA)Tree.Nodes[0].Tag).Adresa2 = (byte)controller.ParseInput(TextBox70, ObjectTypeChecks.InputType.Byte).Value;
                            // The title is refreshed after Adresa2 changes, as for the client
                            // address.
                            update_adrese_titulek((OBJEKTDATA)CurrentObject);
                        }
                    }

                    // matematicky vyraz
                    if (sender == ExpressionTextBox)
                    {
                        if (ExpressionTextBox.Text != String.Empty)
                        {
                            // The expression is written to the currentEquation field rather than
                            // to CurrentObject, and it is stored as text without being parsed
                            // here.
                            currentEquation.MatVyraz = ExpressionTextBox.Text;
                            // Rebuilds the tree entry so it can show the new expression.
                            update_treenode();
                        }
                    }

                    // doba trvani v sekundach
                    if (sender == DurationBox)
                    {
                        // The duration is parsed as a byte; text that fails ParseInput leaves
                        // CasTrvani unchanged.
                        if (DurationBox.Text != String.Empty && !controller.ParseInput(DurationBox, ObjectTypeChecks.InputType.Byte).HasError)
                        {
                            ((VELICINABINDATA)CurrentObject).CasTrvani = (byte)controller.ParseInput(DurationBox, ObjectTypeChecks.InputType.Byte).Value;
                        }
                    }

                    // timeout opakovani alarmu
                    if (sender == TextBox88)
                    {
                        // The ushort cast unboxes the value ParseInput produced for a UInt16.
                        if (TextBox88.Text != String.Empty && !controller.ParseInput(TextBox88, ObjectTypeChecks.InputType.UInt16).HasError)
                        {
                            ((MODEMDATA)CurrentObject).TimeoutOpakovaniAlarmu = (ushort)controller.ParseInput(TextBox88, ObjectTypeChecks.InputType.UInt16).Value;
                        }
                    }

                    // pocet opakovani alarmu
                    if (sender == TextBox89)
                    {
                        if (TextBox89.Text != String.Empty && !controller.ParseInput(TextBox89, ObjectTypeChecks.InputType.Byte).HasError)
                        {
                            ((MODEMDATA)CurrentObject).PocetOpakovaniAlarmu = (byte)controller.ParseInput(TextBox89, ObjectTypeChecks.InputType.Byte).Value;
                        }
                    }

                    // perioda PING
                    if (sender == TextBox90)
                    {
                        if (TextBox90.Text != String.Empty && !controller.ParseInput(TextBox90, ObjectTypeChecks.InputType.UInt16).HasError)
                        {
                            ((MODEMDATA)CurrentObject).PeriodaPing = (ushort)controller.ParseInput(TextBox90, ObjectTypeChecks.InputType.UInt16).Value;
                        }
                    }

                    // min mer rozsah
                    if (sender == TextBox38)
                    {
                        // MinMericiRozsah here and MaxMericiRozsah below are parsed and stored
                        // independently of each other.
                        if (TextBox38.Text != String.Empty && !controller.ParseInput(TextBox38, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((ANALOGDATA)CurrentObject).MinMericiRozsah = (float)controller.ParseInput(TextBox38, ObjectTypeChecks.InputType.Float).Value;
                        }
                    }

                    // max mer rozsah
                    if (sender == TextBox39)
                    {
                        if (TextBox39.Text != String.Empty && !controller.ParseInput(TextBox39, ObjectTypeChecks.InputType.Float).HasError)
                        {
                            ((ANALOGDATA)CurrentObject).MaxMericiRozsah = (float)controller.ParseInput(TextBox39, ObjectTypeChecks.InputType.Float).Value;
                        }
                    }

                    // FTP - IP adresa FTP serveru
                    if (sender == AddressTextBox)
                    {
                        // Unlike the modem address boxes, empty FTP address text is skipped before
                        // any parse, so it never turns the box red.
                        if (AddressTextBox.Text != String.Empty)
                        {
                            try
                            {
                                // The stored FTP port is passed by ref and written back only if
                                // TextNaIPaPORT returns.
                                UInt16 port = ((FTPKLIENTDATA)CurrentObject).IPPort;
                                Telves.Comms.Core.DataFabric.PARAM.TextNaIPaPORT(AddressTextBox.Text, ((FTPKLIENTDATA)CurrentObject).IPAdresa, ref port);
                                ((FTPKLIENTDATA)CurrentObject).IPPort = port;

                                AddressTextBox.Background = Brushes.White;
                                AddressTextBox.ToolTip = null;
                            }
                            catch
                            {
                                // On failure the box is marked and IPPort keeps its previous
                                // value.
                                AddressTextBox.Background = Brushes.IndianRed;
                                AddressTextBox.ToolTip = controller.CreateToolTip((string)"IP adresa a port pro příjem dat měřidla (ip adresa:port)" + DeviceHelper.IpPortHint());
                            }
                        }
                    }

                    // FTP - uzivatelske jmeno
                    if (sender == TextBox95)
                    {
                        // Empty text is not stored, so this box cannot clear UzivatelskeJmeno.
                        if (TextBox95.Text != String.Empty)
                        {
                            ((FTPKLIENTDATA)CurrentObject).UzivatelskeJmeno = TextBox95.Text;
                        }
                    }

                    // FTP - uzivatelske heslo
                    if (sender == PasswordTextBox)
                    {
                        // Empty password text is ignored in the same way.
                        if (PasswordTextBox.Text != String.Empty)
                        {
                            ((FTPKLIENTDATA)CurrentObject).UzivatelskeHeslo = PasswordTextBox.Text;
                        }
                    }

                    // FTP - cesta FTP serveru
                    if (sender == PathTextBox)
                    {
                        // The combo box refresh below runs even when the path is empty and nothing
                        // was stored.
                        if (PathTextBox.Text != String.Empty)
                        {
                            ((FTPKLIENTDATA)CurrentObject).Cesta = PathTextBox.Text;
                        }
                        update_combobox_ftp_cesta();
                    }

                    // FTP - nazev souboru
                    if (sender == FileNameTextBox)
                    {
                        if (FileNameTextBox.Text != String.Empty)
                        {
                            ((FTPKLIENTDATA)CurrentObject).NazevSouboru = FileNameTextBox.Text;
                        }
                    }

                    // telefonni cislo pro synchronizaci casu
                    if (sender == PhoneTextBox)
                    {
                        if (PhoneTextBox.Text != String.Empty)
                        {
                            ((SYNCHRCASUDATA)CurrentObject).TelefonniCislo = PhoneTextBox.Text;
                        }
                    }

                    // IP adresa prvniho serveru pro synchronizaci casu
                    if (sender == Address1TextBox)
                    {
                        // Empty text skips the parse and leaves both the stored address and the
                        // box colour unchanged.
                        if (Address1TextBox.Text != String.Empty)
                        {
                            // Only an IP address is parsed for each time server. A failure marks
                            // the box and the handler goes on.
                            try
                            {
                                // Parse errors for the time-sync server addresses mark the box.
                                Telves.Comms.Core.DataFabric.PARAM.TextNaIP(Address1TextBox.Text, ((SYNCHRCASUDATA)CurrentObject).IPAdresa1);
                                Address1TextBox.Background = Brushes.White;
                                Address1TextBox.ToolTip = null;
                            }
                            catch
                            {
                                Address1TextBox.Background = Brushes.IndianRed;
                                Address1TextBox.ToolTip = controller.CreateToolTip((string)"IP adresa a port pro příjem dat měřidla (ip adresa:port)" + DeviceHelper.IpPortHint());
                            }
                        }
                    }

                    // IP adresa druheho serveru pro synchronizaci casu
                    if (sender == Address2TextBox)
                    {
                        if (Address2TextBox.Text != String.Empty)
                        {
                            try
                            {
                                // The second server address follows the same pattern, writing into
                                // IPAdresa2.
                                Telves.Comms.Core.DataFabric.PARAM.TextNaIP(Address2TextBox.Text, ((SYNCHRCASUDATA)CurrentObject).IPAdresa2);
                                Address2TextBox.Background = Brushes.White;
                                Address2TextBox.ToolTip = null;
                            }
                            catch
                            {
                                Address2TextBox.Background = Brushes.IndianRed;
                                Address2TextBox.ToolTip = controller.CreateToolTip((string)"IP adresa a port pro příjem dat měřidla (ip adresa:port)" + DeviceHelper.IpPortHint());
                            }
                        }
                    }

                    // TIMEOUT pro SCAN modbus
                    if (sender == TextBox102)
                    {
                        // The cast unboxes the parsed byte for the PRISTROJMODBUSDATA timeout.
                        if (TextBox102.Text != String.Empty && !controller.ParseInput(TextBox102, ObjectTypeChecks.InputType.Byte).HasError)
                        {
                            ((PRISTROJMODBUSDATA)CurrentObject).Timeout = (byte)controller.ParseInput(TextBox102, ObjectTypeChecks.InputType.Byte).Value;
                        }
                    }
                }

                // zmena oznaceni, nazvu a textu stavu, pokud ma komponenta fokus
                if (((TextBox)sender).IsFocused == true)
                {
                    // These four boxes are the ones whose handlers are detached below, and only
                    // they pass through this block.
                    if (sender == DesignationTextBox || sender == NameTextBox || sender == TextBox55 || sender == TextBox56)
                    {
                        // Detaching these four handlers keeps update_treenode and zakazzaporkod
                        // from re-entering this method if they set the text of any of these boxes.
                        DesignationTextBox.TextChanged -= ParameterTextBox_TextChanged;
                        NameTextBox.TextChanged -= ParameterTextBox_TextChanged;
                        TextBox55.TextChanged -= ParameterTextBox_TextChanged;
                        TextBox56.TextChanged -= ParameterTextBox_TextChanged;

                        // The finally below reattaches the handlers whether or not the assignments
                        // or the refresh throw. An exception still reaches the outer catch
                        // afterwards.
                        try
                        {
                            // Oznaceni and Nazev accept any text, including empty text, unlike
                            // most fields above.
                            if (sender == DesignationTextBox)
                                ((OBJEKTCISLODATA)CurrentObject).Oznaceni = DesignationTextBox.Text;

                            if (sender == NameTextBox)
                                ((OBJEKTCISLODATA)CurrentObject).Nazev = NameTextBox.Text;

                            // text spinace 0
                            if (sender == TextBox55)
                                ((VELICINABINDATA)CurrentObject).TextProLog0 = TextBox55.Text;
                            // text spinace 1
                            if (sender == TextBox56)
                                ((VELICINABINDATA)CurrentObject).TextProLog1 = TextBox56.Text;

                            // aktualizace nazvu po zmene
                            update_treenode();
                            // zakazzaporkod runs after update_treenode, while the handlers are
                            // still detached.
                            zakazzaporkod();
                        }
                        finally
                        {
                            // The handler is attached again only after update_treenode and
                            // zakazzaporkod have returned or thrown.
                            DesignationTextBox.TextChanged += ParameterTextBox_TextChanged;
                            NameTextBox.TextChanged += ParameterTextBox_TextChanged;
                            TextBox55.TextChanged += ParameterTextBox_TextChanged;
                            TextBox56.TextChanged += ParameterTextBox_TextChanged;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is reported and no field is reverted, so values stored before
                // the failing step stay in the object. Control then reaches the path refresh after
                // the catch, which runs for PathTextBox whatever its focus.
                controller.ReportError(ex.Message);
            }

            // aktualizace FTP cesty
            if (sender == PathTextBox)
                update_combobox_ftp_cesta();
        }

        #endregion
    }
}
