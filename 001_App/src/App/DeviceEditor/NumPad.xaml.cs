/*
 * Copies what the user types into the parameter editor's text boxes into the device objects being
 * edited. One TextChanged handler serves many boxes. It acts only while the sending box is focused
 * and non-empty, and it marks the window dirty. It then runs a chain of independent if-blocks that
 * compare the sender by reference, parse the text with InputValidator.Parse, and cast
 * EditedObject, analogData or the SYSTEMDATA tag of DeviceTree's first node to the type that box
 * edits. Some blocks then refresh dependent UI through RecalculateGasComposition,
 * UpdateSelectedItemDetails, UpdateDigitDisplay, BuildFormulaText or RefreshFtpPath. Exceptions
 * are reported through InputValidator.ShowError rather than propagated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Win;
using System.Resources;
using ValueKind = AccessMode.ValueKind;

namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow
    {
        /// <summary>
        /// Shared TextChanged handler for the editor's text boxes. The sender is cast to TextBox,
        /// so any other sender throws into the catch below. Assigning Text to a box from code
        /// raises this same handler synchronously, and several blocks do that. The nested call then
        /// arrives with that other box as sender, and the focus test stops it from writing back
        /// into the model.
        /// </summary>
        internal void OnInputTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {                        
            // Every model write sits inside this try. A wrong EditedObject type, a null parsed
            // Value, a Convert overflow or an out-of-range table index ends the work at the catch,
            // and the remaining blocks are skipped for this event.
            try
            {
                // Only text typed into the focused box counts. Text pushed from code into an
                // unfocused box, such as DigitValueBox filled from BaseDigitBox, reaches this test
                // with an unfocused sender and is ignored. An empty box is ignored as well, so
                // clearing a field leaves the last accepted value in the object until something
                // new is typed.
                if
                      (
                          ((TextBox)sender).IsFocused && (((TextBox)sender).Text != String.Empty)
                      )
                {
                    // Set before any parsing, so the window counts as modified even when the typed
                    // text later proves invalid or a following step throws.
                    this.isDirty2 = true;

                    // TextBox246 edits the Jednotky text, which three object kinds carry. Each
                    // kind is tested by its own JeTridaZdedena check against a type name from
                    // StringLookup. The three blocks are separate ifs, so an object that satisfies
                    // more than one check is written by each matching block in turn.
                    if
                       (
                           sender == (Object)TextBox246
                       )
                    {
                        // The null check comes first because JeTridaZdedena is given
                        // EditedObject.GetType(), which would throw on a null object. A null
                        // EditedObject therefore skips this block entirely.
                        if
                           (
                               EditedObject != null &&
                               PARAM.JeTridaZdedena((Type)EditedObject.GetType(), StringLookup.Lookup(-1721625403))
                           )
                        {
                            if
                               (
                                   TextBox246.Text != String.Empty
                               )
                            {
                                // The typed text is handed to getArray together with the CITACDATA
                                // Jednotky field and the current InputValidator.LanguageIndex.
                                // Afterwards PrepisDoOdvozeneVeliciny is called with DeviceTree,
                                // the object's OwnerTreeNodeStructure and true.
                                PARAM.ArrayStringJazykFromTo.getArray(((CITACDATA)EditedObject).Jednotky, TextBox246.Text, InputValidator.LanguageIndex);
                                PARAM.PrepisDoOdvozeneVeliciny(DeviceTree, ((OBJEKTDATA)(CITACDATA)EditedObject).OwnerTreeNodeStructure, true);

                                // Each of these labels wraps the unit text between a fixed
                                // StringLookup prefix and suffix, so the labels follow the box on
                                // every accepted keystroke. Only this CITACDATA branch updates
                                // labels; the other two kinds update the model alone.
                                Label250.Content = StringLookup.Lookup(-1721625314) + TextBox246.Text + StringLookup.Lookup(-1721610395);
                                FlowLabel.Content = StringLookup.Lookup(-1721610387) + TextBox246.Text + StringLookup.Lookup(-1721625300);
                                Label266.Content = StringLookup.Lookup(-1721603878) + TextBox246.Text + StringLookup.Lookup(-1721625310);
                                // Label269 copies Label266's finished content instead of building
                                // its own string, so both labels always show the same text.
                                Label269.Content = Label266.Content;
                            }
                        }

                        // Same pattern for IMPVYSTUPDATA: it writes Jednotky for the current
                        // language and then calls PrepisDoOdvozeneVeliciny with the object's owner
                        // tree node, with no label updates.
                        if (
                               EditedObject != null &&
                               PARAM.JeTridaZdedena((Type)EditedObject.GetType(), StringLookup.Lookup(-1721625370))
                           )
                        {
                            if (
                                    TextBox246.Text != String.Empty
                                )
                            {
                                // The cast to IMPVYSTUPDATA relies on the JeTridaZdedena test
                                // above; an object that passes the test but is not that type would
                                // throw into the outer catch.
                                PARAM.ArrayStringJazykFromTo.getArray(((IMPVYSTUPDATA)EditedObject).Jednotky, TextBox246.Text, InputValidator.LanguageIndex);
                                PARAM.PrepisDoOdvozeneVeliciny(DeviceTree, ((OBJEKTDATA)(IMPVYSTUPDATA)EditedObject).OwnerTreeNodeStructure, true);
                            }
                        }


                        // Third kind, PRUTOKDATA, handled exactly like the IMPVYSTUPDATA block.
                        // The same StringLookup type name is used again further down, where
                        // BaseValueBox decides whether to store its value.
                        if
                            (
                                EditedObject != null &&
                                PARAM.JeTridaZdedena((Type)EditedObject.GetType(), StringLookup.Lookup(-1721625387))
                            )
                        {
                            if
                                (
                                    TextBox246.Text != String.Empty
                                )
                            {
                                // Writes Jednotky on the PRUTOKDATA object for the current
                                // language before calling PrepisDoOdvozeneVeliciny on its owner
                                // tree node.
                                PARAM.ArrayStringJazykFromTo.getArray(((PRUTOKDATA)EditedObject).Jednotky, TextBox246.Text, InputValidator.LanguageIndex);

                                PARAM.PrepisDoOdvozeneVeliciny(DeviceTree, ((OBJEKTDATA)(PRUTOKDATA)EditedObject).OwnerTreeNodeStructure, true);
                            }
                        }
                    }

                    // BaseDigitBox and DigitValueBox are two views of one quantity: one holds
                    // DigitZakladni, the other holds its reciprocal. Editing either box stores
                    // DigitZakladni and rewrites the other box.
                    if
                        (
                            sender == BaseDigitBox
                        )
                    {
                        // Parse is called again for every use of the value, and each call re-reads
                        // the box text. The IsInvalid test here guards the later (double) casts.
                        // EditedObject is cast through CITACDATA to CITACDIGITYDATA, so any other
                        // object type ends at the catch.
                        if
                           (
                               BaseDigitBox.Text != String.Empty && (!InputValidator.Parse(BaseDigitBox, ValueKind.Double).IsInvalid)
                           )
                        {
                            ((CITACDIGITYDATA)(CITACDATA)EditedObject).DigitZakladni = (double)InputValidator.Parse(BaseDigitBox, ValueKind.Double).Value;
                            // Example: entering 0.01 stores DigitZakladni = 0.01 and shows 100 in
                            // DigitValueBox. Entering 0 divides a double by zero, which yields
                            // infinity rather than an exception, and DigitValueBox shows the
                            // string form of infinity. Writing DigitValueBox.Text re-enters the
                            // handler with an unfocused sender, which returns at the focus test.
                            DigitValueBox.Text = (1 / (double)(InputValidator.Parse(BaseDigitBox, ValueKind.Double).Value)).ToString();

                            // UpdateDigitDisplay receives the base digit as typed, not its
                            // reciprocal.
                            UpdateDigitDisplay((double)InputValidator.Parse(BaseDigitBox, ValueKind.Double).Value);
                        }
                    }

                    // This is the inverse of the BaseDigitBox block. The box holds the reciprocal,
                    // so DigitZakladni is stored as 1/value. Example: entering 100 stores 0.01 and
                    // writes 0.01 back into BaseDigitBox.
                    if
                        (
                            sender == DigitValueBox && !(sender == BaseDigitBox)
                        )
                    {
                        // The same validity guard as above protects the (double) casts. The
                        // reciprocal of 0 is again infinity and is stored as such.
                        if
                           (
                               DigitValueBox.Text != String.Empty && (!InputValidator.Parse(DigitValueBox, ValueKind.Double).IsInvalid)
                           )
                        {
                            ((CITACDIGITYDATA)(CITACDATA)EditedObject).DigitZakladni = 1 / (double)(InputValidator.Parse(DigitValueBox, ValueKind.Double).Value);

                            // BaseDigitBox.Text is set first, because the next line parses that
                            // box to get the value for UpdateDigitDisplay. The display therefore
                            // receives the reciprocal after it has gone through ToString and
                            // Parse. The text assignment re-enters the handler with BaseDigitBox,
                            // which is unfocused, as sender.
                            BaseDigitBox.Text = (1 / (double)(InputValidator.Parse(DigitValueBox, ValueKind.Double).Value)).ToString();
                            // Reads the text just written into BaseDigitBox. If that text ever
                            // failed to parse, the (double) cast of a null Value would throw into
                            // the outer catch.
                            UpdateDigitDisplay((double)InputValidator.Parse(BaseDigitBox, ValueKind.Double).Value);
                        }
                    }
                    
                    // BaseValueBox stores a float DigitZakladni, but only on objects that pass the
                    // same JeTridaZdedena type check the TextBox246 block pairs with PRUTOKDATA.
                    // For other objects the typed text is accepted but never stored.
                    if
                        (
                            sender == BaseValueBox
                        )
                    {
                        // Validity is tested before emptiness here. The outer focus test has
                        // already excluded empty text, so the order makes no difference to what
                        // gets stored.
                        if 
                            (
                                !(InputValidator.Parse(BaseValueBox, ValueKind.Float).IsInvalid)
                            )
                        {
                            if 
                                (
                                    BaseValueBox.Text != String.Empty
                                )
                            {
                                // EditedObject is not null-checked in this block. A null object
                                // makes GetType throw, and the error is reported through
                                // ShowError.
                                if
                                    (
                                        PARAM.JeTridaZdedena((Type)EditedObject.GetType(), StringLookup.Lookup(-1721625387))
                                    )
                                {
                                    ((VELICINADIGITYFLOATDATA)(PRUTOKDATA)EditedObject).DigitZakladni = (float)(InputValidator.Parse(BaseValueBox, ValueKind.Float).Value);
                                }
                            }
                        }
                    }

                    // Serial number text for CITACDATA. Unlike the other getArray calls in this
                    // handler, this one passes no language index.
                    if
                        (
                            sender == SerialNumberBox
                        )
                    {
                        if
                            (
                                SerialNumberBox.Text != string.Empty
                            )
                        {
                            // Any non-empty text is accepted; this handler does no parsing or
                            // validation before passing it to getArray.
                            PARAM.ArrayStringJazykFromTo.getArray(((CITACDATA)EditedObject).VyrobniCisloPlynomeruText, SerialNumberBox.Text);
                        }
                    }

                    // The maximum and minimum flow boxes each store a float on CITACDATA without
                    // unit conversion. Neither block compares MaxPrutok with MinPrutok, so the two
                    // values are stored independently.
                    if
                        (
                            sender == MaxFlowBox
                        )
                    {
                        // The float parse must succeed before the value is cast and stored. Text
                        // that cannot be parsed leaves MaxPrutok at its previous value.
                        if
                           (
                               MaxFlowBox.Text != String.Empty && (!InputValidator.Parse(MaxFlowBox, ValueKind.Float).IsInvalid)
                           )
                        {
                            ((CITACDATA)EditedObject).MaxPrutok = (float)(InputValidator.Parse(MaxFlowBox, ValueKind.Float).Value);
                        }
                    }

                    // Same handling as MaxFlowBox, but for MinPrutok: a valid float is stored as
                    // typed.
                    if
                        (
                            sender == MinFlowBox
                        )
                    {
                        if
                            (
                                MinFlowBox.Text != string.Empty && (!InputValidator.Parse(MinFlowBox, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((CITACDATA)EditedObject).MinPrutok = (float)(InputValidator.Parse(MinFlowBox, ValueKind.Float).Value);
                        }
                    }

                    // TextBox402 holds a pressure value for KOEFPREPDATA. The item selected in
                    // ComboBox401 decides both the unit used to convert the entry and the address
                    // stored in AdresaDatTlaku.
                    if
                        (
                            sender == TextBox402
                        )
                    {
                        if
                            (
                                TextBox402.Text != string.Empty && (!InputValidator.Parse(TextBox402, ValueKind.Double).IsInvalid)
                            )
                        {
                            // Placeholders only; both branches of the following if assign typJed
                            // and adrTlaku before they are used.
                            Byte typJed = 0;
                            UInt32 adrTlaku = 0;
                            // An item whose Tag is null takes its unit from the system default
                            // TypTlakDefaultJednotka and stores address 0. If nothing is selected
                            // at all, the cast yields null and reading Tag throws, which the outer
                            // catch reports.
                            if
                                (
                                    ((ComboBoxItem)ComboBox401.SelectedItem).Tag != null
                                )
                            {
                                // A non-null Tag must be an ANALOGDATA; its TypJednotky becomes
                                // the index into the unit tables below.
                                typJed = (byte)((ANALOGDATA)((ComboBoxItem)ComboBox401.SelectedItem).Tag).TypJednotky;
                                // Cislo is shifted left 8 bits and Typ is added to it. Example:
                                // Cislo 3 and Typ 5 give 0x305, which is 773. Typ is added, not
                                // masked, so it fills only the low byte while it stays below 256.
                                adrTlaku = Convert.ToUInt32((UInt32)(((OBJEKTCISLODATA)(ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ComboBox401.SelectedItem).Tag).Cislo << 8) + (UInt32)((UInt32)((OBJEKTDATA)(ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ComboBox401.SelectedItem).Tag).Typ));
                            }
                            else
                            {
                                // The system defaults live on the SYSTEMDATA stored in the Tag of
                                // DeviceTree's first node, the same object the system-wide boxes
                                // below edit.
                                typJed = (byte)((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTlakDefaultJednotka;
                                // Address 0 is stored whenever the selected item carries no source
                                // object.
                                adrTlaku = 0;
                            }
                            // Converts from the chosen unit by subtracting OffsetJednotek[typJed]
                            // and dividing by DigitJednotek[typJed]. With an offset of 0 and a
                            // factor of 10, an entry of 25 becomes 2.5. A typJed beyond either
                            // table's length throws IndexOutOfRangeException into the catch.
                            double tlak = (((double)InputValidator.Parse(TextBox402, ValueKind.Double).Value - PARAM.KONST.OffsetJednotek[typJed]) / PARAM.KONST.DigitJednotek[typJed]);
                            // The double becomes a float via its string form and Convert.ToSingle.
                            // Both steps use the current culture, so the stored value is the text
                            // value rounded to single precision.
                            String stringTlak = tlak.ToString();
                            ((KOEFPREPDATA)EditedObject).AdresaDatTlaku = adrTlaku;
                            ((KOEFPREPDATA)EditedObject).NahradniTlak = Convert.ToSingle(stringTlak);
                        }
                    }

                    // TextBox405 follows the same scheme as TextBox402, but with ComboBox404, the
                    // default temperature unit, AdresaDatTeploty and NahradniTeplota.
                    if
                        (
                            sender == TextBox405
                        )
                    {
                        if
                            (
                                TextBox405.Text != String.Empty && (!InputValidator.Parse(TextBox405, ValueKind.Double).IsInvalid)
                            )
                        {
                            // Placeholders; the following if assigns both in every path.
                            Byte typJed = 0;
                            UInt32 adrTeploty = 0;
                            // A null Tag on the selected item falls back to the system default
                            // temperature unit and address 0. With no selection, reading Tag
                            // throws into the catch.
                            if
                                (
                                    ((ComboBoxItem)ComboBox404.SelectedItem).Tag != null
                                )
                            {
                                // The selected ANALOGDATA's TypJednotky indexes OffsetJednotek and
                                // DigitJednotek for this conversion.
                                typJed = (byte)((ANALOGDATA)((ComboBoxItem)ComboBox404.SelectedItem).Tag).TypJednotky;
                                // Packs Cislo shifted left 8 bits plus Typ into the address, as
                                // for pressure. Example: Cislo 1 and Typ 2 give 258.
                                adrTeploty = Convert.ToUInt32((UInt32)(((OBJEKTCISLODATA)(ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ComboBox404.SelectedItem).Tag).Cislo << 8) + (UInt32)((UInt32)((OBJEKTDATA)(ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ComboBox404.SelectedItem).Tag).Typ));
                            }
                            else
                            {
                                // The fallback unit comes from TypTeplotaDefaultJednotka on the
                                // root SYSTEMDATA.
                                typJed = (byte)((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka;
                                // Address 0 is stored when the selected item has no source object.
                                adrTeploty = 0;
                            }
                            // Same conversion as for pressure: the typed value minus the offset,
                            // divided by the factor, both taken from the tables at typJed.
                            double tlak = (((double)InputValidator.Parse(TextBox405, ValueKind.Double).Value - PARAM.KONST.OffsetJednotek[typJed]) / PARAM.KONST.DigitJednotek[typJed]);
                            // The string round trip through Convert.ToSingle rounds the result to
                            // float using the current culture.
                            String stringTlak = tlak.ToString();
                            ((KOEFPREPDATA)EditedObject).AdresaDatTeploty = adrTeploty;
                            ((KOEFPREPDATA)EditedObject).NahradniTeplota = Convert.ToSingle(stringTlak);
                        }
                    }

                    // A KOEFPREPDATA float stored exactly as typed. Unlike the two boxes above, it
                    // gets no unit conversion and no address.
                    if
                        (
                            sender == TextBox408
                        )
                    {
                        // The float parse must succeed before the value is stored in
                        // NahradniKompresibilita.
                        if
                            (
                                TextBox408.Text != string.Empty && (!InputValidator.Parse(TextBox408, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((KOEFPREPDATA)EditedObject).NahradniKompresibilita = (float)(InputValidator.Parse(TextBox408, ValueKind.Float).Value);
                        }
                    }
                    
                    // TextBox561 and the following modem boxes each copy their text, for the
                    // current language index, into one text field of the MODEMDATA under edit.
                    if
                        (
                            sender == TextBox561
                        )
                    {
                        if
                            (
                                TextBox561.Text != string.Empty
                            )
                        {
                            // Any non-empty text is passed to getArray; the field is not checked
                            // for length or format here.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).PIN, TextBox561.Text, InputValidator.LanguageIndex);
                        }
                    }
                    
                    if
                        (
                            sender == TextBox565
                        )
                    {
                        if
                            (
                                TextBox565.Text != string.Empty
                            )
                        {
                            // Password text for the modem object, written the same way as the PIN.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).Heslo, TextBox565.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox563
                        )
                    {
                        if
                            (
                                TextBox563.Text != string.Empty
                            )
                        {
                            // User name text for the modem object, written for the current
                            // language index.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).UzivatelskeJmeno, TextBox563.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox549
                        )
                    {
                        if
                            (
                                TextBox549.Text != string.Empty
                            )
                        {
                            // The text is normalised by NormalizeInitString before it is stored.
                            // The box itself keeps showing the raw typed text, so box and model
                            // can differ.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).SpecialInicializace, NormalizeInitString(TextBox549.Text), InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox574
                        )
                    {
                        if
                            (
                                TextBox574.Text != string.Empty
                            )
                        {
                            // Stored as typed, with no normalisation, unlike the
                            // SpecialInicializace box above.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).ModemInicializace, TextBox574.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox555
                        )
                    {
                        if
                            (
                                TextBox555.Text != string.Empty
                            )
                        {
                            // The dial string goes through NormalizeDialString before being
                            // stored; the box keeps the raw text.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).ModemVytoceni, NormalizeDialString(TextBox555.Text), InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox576
                        )
                    {
                        if
                            (
                                TextBox576.Text != string.Empty
                            )
                        {
                            // Stored as typed in ModemZaveseni for the current language.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).ModemZaveseni, TextBox576.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox578
                        )
                    {
                        if
                            (
                                TextBox578.Text != string.Empty
                            )
                        {
                            // Stored as typed in ModemPrikazovyRezim for the current language.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).ModemPrikazovyRezim, TextBox578.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox599
                        )
                    {
                        if
                            (
                                TextBox599.Text != string.Empty
                            )
                        {
                            // SIM number text, stored without format checks.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).ModemCisloSIM, TextBox599.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox559
                        )
                    {
                        if
                            (
                                TextBox559.Text != string.Empty
                            )
                        {
                            // SMS number text, stored as one string without splitting or
                            // validation here.
                            PARAM.ArrayStringJazykFromTo.getArray(((MODEMDATA)EditedObject).CislaSMS, TextBox559.Text, InputValidator.LanguageIndex);
                        }
                    }

                    // TextBox553 holds an IP address with a port, parsed into IPAdresaAlarm and
                    // SWPortAlarm.
                    if
                        (
                            sender == TextBox553
                        )
                    {
                        if
                            (
                                TextBox553.Text != string.Empty
                            )
                        {
                            // This inner try catches parse failures itself. A bad address
                            // therefore only turns the box red and never reaches ShowError in the
                            // outer catch.
                            try
                            {
                                // The current port is passed in by ref, and whatever value the
                                // call leaves in swPort is written back to SWPortAlarm.
                                UInt16 swPort = ((MODEMDATA)EditedObject).SWPortAlarm;
                                PARAM.TextNaIPaPORT(TextBox553.Text, ((MODEMDATA)EditedObject).IPAdresaAlarm, ref swPort);
                                ((MODEMDATA)EditedObject).SWPortAlarm = swPort;
                                // On success any red marking and tooltip from an earlier keystroke
                                // are removed.
                                TextBox553.Background = System.Windows.Media.Brushes.White;
                                TextBox553.ToolTip = null;
                            }
                            catch (Exception)
                            {
                                // On failure the box turns red and its tooltip shows a
                                // StringLookup text followed by ResourceStrings.IpFormatHint().
                                // The marking stays until a later keystroke parses successfully.
                                TextBox553.Background = System.Windows.Media.Brushes.IndianRed;
                                TextBox553.ToolTip = InputValidator.CreateToolTip(StringLookup.Lookup(-1721603203) + ResourceStrings.IpFormatHint());
                            }
                        }
                    }
                    
                    // Same address-and-port handling as TextBox553, but for IPAdresaRegistrace and
                    // SWPortRegistrace.
                    if
                        (
                            sender == TextBox582
                        )
                    {
                        if
                            (
                                TextBox582.Text != string.Empty
                            )
                        {
                            try
                            {
                                // The current registration port goes in by ref, and the returned
                                // value is stored back.
                                UInt16 swPort = ((MODEMDATA)EditedObject).SWPortRegistrace;
                                PARAM.TextNaIPaPORT(TextBox582.Text, ((MODEMDATA)EditedObject).IPAdresaRegistrace, ref swPort);
                                ((MODEMDATA)EditedObject).SWPortRegistrace = swPort;
                                // Clears the error marking once the text parses.
                                TextBox582.Background = System.Windows.Media.Brushes.White;
                                TextBox582.ToolTip = null;
                            }
                            catch (Exception)
                            {
                                // A parse failure marks the box red with the address format hint
                                // and leaves the outer catch untouched.
                                TextBox582.Background = System.Windows.Media.Brushes.IndianRed;
                                TextBox582.ToolTip = InputValidator.CreateToolTip(StringLookup.Lookup(-1721603203) + ResourceStrings.IpFormatHint());
                            }
                        }
                    }

                    // TextBox590 takes an address without a port, so TextNaIP is used and no port
                    // field is involved.
                    if
                        (
                            sender == TextBox590
                        )
                    {
                        if
                            (
                                TextBox590.Text != string.Empty
                            )
                        {
                            try
                            {
                                // Parses the text into IPAdresaPing; any exception is handled by
                                // the catch just below.
                                PARAM.TextNaIP(TextBox590.Text, ((MODEMDATA)EditedObject).IPAdresaPing);
                                TextBox590.Background = System.Windows.Media.Brushes.White;
                                TextBox590.ToolTip = null;
                            }
                            catch (Exception)
                            {
                                // Same red marking and format hint as the other address boxes.
                                TextBox590.Background = System.Windows.Media.Brushes.IndianRed;
                                TextBox590.ToolTip = InputValidator.CreateToolTip(StringLookup.Lookup(-1721603203) + ResourceStrings.IpFormatHint());
                            }
                        }
                    }

                    // This box and the next three store values on the root SYSTEMDATA, each
                    // converted from that quantity's system default unit: value minus
                    // OffsetJednotek, divided by DigitJednotek.
                    if
                        (
                            sender == TextBox376
                        )
                    {
                        // No separate emptiness check is needed, since the outer test already
                        // rejects empty text; only parse validity is checked here.
                        if
                            (
                                (!InputValidator.Parse(TextBox376, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BarometrickyTlak = Convert.ToSingle(((float)InputValidator.Parse(TextBox376, ValueKind.Float).Value - PARAM.KONST.OffsetJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTlakDefaultJednotka]) / PARAM.KONST.DigitJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTlakDefaultJednotka]);
                        }
                    }

                    // Vyska is converted with the default unit TypVyskaDefaultJednotka. With an
                    // offset of 0 and a factor of 1, an entry of 250 is stored as 250.
                    if
                        (
                            sender == TextBox379
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox379, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Vyska = Convert.ToSingle(((float)InputValidator.Parse(TextBox379, ValueKind.Float).Value - PARAM.KONST.OffsetJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypVyskaDefaultJednotka]) / PARAM.KONST.DigitJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypVyskaDefaultJednotka]);
                        }
                    }

                    // SpalneTeplo is converted from TypSpalneTeploDefaultJednotka in the same
                    // subtract-then-divide order.
                    if
                        (
                            sender == TextBox392
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox392, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).SpalneTeplo = Convert.ToSingle(((float)InputValidator.Parse(TextBox392, ValueKind.Float).Value - PARAM.KONST.OffsetJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka]) / PARAM.KONST.DigitJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka]);
                        }
                    }

                    // Hutnota is converted in the opposite order: the value is divided by
                    // DigitJednotek first and OffsetJednotek is added afterwards. With a factor of
                    // 10 and an offset of 2, an entry of 50 is stored as 7.
                    if
                        (
                            sender == TextBox384
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox384, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Hutnota = Convert.ToSingle((float)InputValidator.Parse(TextBox384, ValueKind.Float).Value / PARAM.KONST.DigitJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypHutnotaDefaultJednotka] + PARAM.KONST.OffsetJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypHutnotaDefaultJednotka]);
                        }
                    }

                    // Each gas component box, from TextBox293 through TextBox353, stores its value
                    // on the root SYSTEMDATA as typed and then calls RecalculateGasComposition.
                    // The recalculation therefore follows every accepted keystroke in any of them.
                    if
                        (
                            sender == TextBox293
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox293, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C1H4 = (float)(InputValidator.Parse(TextBox293, ValueKind.Float).Value);
                            // Runs after the new C1H4 value has been stored.
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox296
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox296, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).N2_H2 = (float)(InputValidator.Parse(TextBox296, ValueKind.Float).Value);
                            // Same pattern for N2_H2: the value is stored, then
                            // RecalculateGasComposition is called.
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox299
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox299, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).CO2 = (float)(InputValidator.Parse(TextBox299, ValueKind.Float).Value);
                            // Same pattern for CO2.
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox302
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox302, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C2H6 = (float)(InputValidator.Parse(TextBox302, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox305
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox305, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C3H8 = (float)(InputValidator.Parse(TextBox305, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox308
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox308, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).H2O = (float)(InputValidator.Parse(TextBox308, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox311
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox311, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).H2S = (float)(InputValidator.Parse(TextBox311, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox314
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox314, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).H2 = (float)(InputValidator.Parse(TextBox314, ValueKind.Float).Value);
                            // Same pattern for H2.
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox317
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox317, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).CO = (float)(InputValidator.Parse(TextBox317, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox320
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox320, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).O2 = (float)(InputValidator.Parse(TextBox320, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox323
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox323, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).iC4H10 = (float)(InputValidator.Parse(TextBox323, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox326
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox326, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).nC4H10 = (float)(InputValidator.Parse(TextBox326, ValueKind.Float).Value);
                            // Same pattern for nC4H10.
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox329
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox329, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).iC5H12 = (float)(InputValidator.Parse(TextBox329, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox332
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox332, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).nC5H12 = (float)(InputValidator.Parse(TextBox332, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox335
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox335, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C6H14 = (float)(InputValidator.Parse(TextBox335, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox338
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox338, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C7H16 = (float)(InputValidator.Parse(TextBox338, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox341
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox341, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C8H18 = (float)(InputValidator.Parse(TextBox341, ValueKind.Float).Value);
                            // Same pattern for C8H18.
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox344
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox344, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C9H20 = (float)(InputValidator.Parse(TextBox344, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox347
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox347, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).C10H22 = (float)(InputValidator.Parse(TextBox347, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }

                    if
                        (
                            sender == TextBox350
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox350, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).He = (float)(InputValidator.Parse(TextBox350, ValueKind.Float).Value);
                            RecalculateGasComposition();
                        }
                    }
                    
                    if
                        (
                            sender == TextBox353
                        )
                    {
                        if
                            (
                                (!InputValidator.Parse(TextBox353, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Ar = (float)(InputValidator.Parse(TextBox353, ValueKind.Float).Value);
                            // Ar is the last component in the chain; it is stored and then
                            // followed by RecalculateGasComposition like the others.
                            RecalculateGasComposition();
                        }
                    }
                    
                    if
                        (
                            sender == TextBox441
                        )
                    {
                        if
                            (
                                TextBox441.Text != string.Empty
                            )
                        {
                            // The station name on the root SYSTEMDATA, written for the current
                            // language index.
                            PARAM.ArrayStringJazykFromTo.getArray(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).NazevStanice, TextBox441.Text, InputValidator.LanguageIndex);
                        }
                    }

                    // TextBox517 sets a SETPOINTDATA value.
                    if
                        (
                            sender == TextBox517
                        )
                    {
                        if
                            (
                                TextBox517.Text != string.Empty && (!InputValidator.Parse(TextBox517, ValueKind.Float).IsInvalid)
                            )
                        {
                            // OnSetpointChanging is called before Hodnota is assigned, so it runs
                            // while the object still holds the previous value.
                            OnSetpointChanging();
                            ((SETPOINTDATA)EditedObject).Hodnota = (float)(InputValidator.Parse(TextBox517, ValueKind.Float).Value);
                        }
                    }

                    // TextBox519 sets CasTrvani on SETPOINTDATA.
                    if
                        (
                            sender == TextBox519
                        )
                    {
                        // Convert.ToByte rounds the float to the nearest whole number, with ties
                        // going to the even number, so 2.5 gives 2 and 3.5 gives 4. Values outside
                        // 0 to 255 throw OverflowException, which the outer catch reports.
                        if
                            (
                                TextBox519.Text != string.Empty && (!InputValidator.Parse(TextBox519, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SETPOINTDATA)EditedObject).CasTrvani = Convert.ToByte((float)(InputValidator.Parse(TextBox519, ValueKind.Float).Value));
                        }
                    }
                    
                    // TextBox524 and TextBox526 hold the two numbers passed to BuildFormulaText.
                    // This block runs for either box but only proceeds when TextBox524 parses.
                    if
                        (
                            sender == TextBox524 || sender == TextBox526
                        )
                    {
                        if
                            (
                                TextBox524.Text != string.Empty && (!InputValidator.Parse(TextBox524, ValueKind.Double).IsInvalid)
                            )
                        {
                            // The casts need both parsed Values to be non-null. When either is
                            // null, BuildFormulaText is skipped and the formula text keeps its
                            // previous state.
                            if
                                (
                                    InputValidator.Parse(TextBox524, ValueKind.Double).Value != null && InputValidator.Parse(TextBox526, ValueKind.Double).Value != null
                                )
                            {
                                BuildFormulaText((double)InputValidator.Parse(TextBox524, ValueKind.Double).Value, (double)InputValidator.Parse(TextBox526, ValueKind.Double).Value);
                            }
                        }
                    }

                    // When TextBox526 is the sender, both this block and the one above can run.
                    // BuildFormulaText may then be called twice with the same pair of values.
                    if
                        (
                            sender == TextBox526
                        )
                    {
                        if
                            (
                                TextBox526.Text != string.Empty && (!InputValidator.Parse(TextBox526, ValueKind.Double).IsInvalid)
                            )
                        {
                            // The same null guard protects both casts before BuildFormulaText is
                            // called.
                            if
                                (
                                    InputValidator.Parse(TextBox524, ValueKind.Double).Value != null && InputValidator.Parse(TextBox526, ValueKind.Double).Value != null
                                )
                            {
                                BuildFormulaText((double)InputValidator.Parse(TextBox524, ValueKind.Double).Value, (double)InputValidator.Parse(TextBox526, ValueKind.Double).Value);
                            }
                        }
                    }
                    
                    // AddressBox writes Oznaceni and NameBox writes Nazev on the OBJEKTCISLODATA.
                    // Each then calls UpdateSelectedItemDetails so the rest of the window reflects
                    // the new text.
                    if
                        (
                            sender == AddressBox
                        )
                    {
                        if
                            (
                                AddressBox.Text != string.Empty
                            )
                        {
                            // Written for the current language before UpdateSelectedItemDetails
                            // runs.
                            PARAM.ArrayStringJazykFromTo.getArray(((OBJEKTCISLODATA)EditedObject).Oznaceni, AddressBox.Text, InputValidator.LanguageIndex);
                            UpdateSelectedItemDetails();
                        }
                    }
                    
                    if
                        (
                            sender == NameBox
                        )
                    {
                        if
                            (
                                NameBox.Text != string.Empty
                            )
                        {
                            // Same write-then-refresh order as AddressBox, for Nazev.
                            PARAM.ArrayStringJazykFromTo.getArray(((OBJEKTCISLODATA)EditedObject).Nazev, NameBox.Text, InputValidator.LanguageIndex);
                            UpdateSelectedItemDetails();
                        }
                    }
                    
                    // TextBox480 is parsed as a signed byte, so values from -128 to 127 are
                    // accepted and anything outside fails the IsInvalid test.
                    if
                        (
                            sender == TextBox480
                        )
                    {
                        if
                            (
                                TextBox480.Text != string.Empty && (!InputValidator.Parse(TextBox480, ValueKind.SByte).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PosunGMT = (SByte)(InputValidator.Parse(TextBox480, ValueKind.SByte).Value);
                        }
                    }
                    
                    // VztaznyTlak is divided by the factor first and then has the offset added, in
                    // the same order as Hutnota. It uses the default pressure unit.
                    if
                        (
                            sender == TextBox278
                        )
                    {
                        if
                            (
                                TextBox278.Text != string.Empty && (!InputValidator.Parse(TextBox278, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).VztaznyTlak = Convert.ToSingle((float)InputValidator.Parse(TextBox278, ValueKind.Float).Value / PARAM.KONST.DigitJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTlakDefaultJednotka] + PARAM.KONST.OffsetJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTlakDefaultJednotka]);
                        }
                    }

                    // VztaznaTeplota uses the same divide-then-add order, with the default
                    // temperature unit.
                    if
                        (
                            sender == TextBox282
                        )
                    {
                        if
                            (
                                TextBox282.Text != string.Empty && (!InputValidator.Parse(TextBox282, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).VztaznaTeplota = Convert.ToSingle((float)InputValidator.Parse(TextBox282, ValueKind.Float).Value / PARAM.KONST.DigitJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka] + PARAM.KONST.OffsetJednotek[((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka]);
                        }
                    }

                    // MinMezTeploty is stored as typed, with no unit conversion, unlike the two
                    // reference values above.
                    if
                        (
                            sender == TextBox286
                        )
                    {
                        if
                            (
                                TextBox286.Text != string.Empty && (!InputValidator.Parse(TextBox286, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).MinMezTeploty = (float)(InputValidator.Parse(TextBox286, ValueKind.Float).Value);
                        }
                    }

                    // TextBox432 sets CasSepnuti on IMPVYSTUPDATA from a byte entry.
                    if
                        (
                            sender == TextBox432
                        )
                    {
                        if
                            (
                                TextBox432.Text != string.Empty && (!InputValidator.Parse(TextBox432, ValueKind.Byte).IsInvalid)
                            )
                        {
                            // When bit 0 of BitControl0 is set, the entry is capped and stored
                            // doubled. Entering 40 then stores 80. When the bit is clear, the byte
                            // is stored as typed.
                            if
                                (
                                    (((IMPVYSTUPDATA)EditedObject).BitControl0 & 1) > 0
                                )
                            {

                                // An entry above 100 triggers a warning, and the box text is
                                // replaced before the value is stored.
                                if
                                    (
                                        (byte)(InputValidator.Parse(TextBox432, ValueKind.Byte).Value) > 100
                                    )
                                {
                                    // The warning text is assembled from ResourceStrings and
                                    // StringLookup pieces around the limit.
                                    InputValidator.ShowWarning(ResourceStrings.LimitWarningStart + StringLookup.Lookup(-1721610267) + ResourceStrings.LimitWarningMiddle + StringLookup.Lookup(-1721625575));
                                    // Assigning Text to the focused box raises this handler again
                                    // right away with the replacement text, before the outer call
                                    // goes on. The next line then parses the replaced text.
                                    TextBox432.Text = StringLookup.Lookup(-1721625555);
                                }
                                ((IMPVYSTUPDATA)EditedObject).CasSepnuti = Convert.ToByte((byte)(InputValidator.Parse(TextBox432, ValueKind.Byte).Value) * 2);
                            }
                            else
                            {
                                ((IMPVYSTUPDATA)EditedObject).CasSepnuti = (byte)(InputValidator.Parse(TextBox432, ValueKind.Byte).Value);
                            }
                        }
                    }
                    
                    // CasRozepnuti is stored as typed, whatever the state of bit 0 of BitControl0.
                    if
                        (
                            sender == TextBox436
                        )
                    {
                        if
                            (
                                TextBox436.Text != string.Empty && (!InputValidator.Parse(TextBox436, ValueKind.Byte).IsInvalid)
                            )
                        {
                            ((IMPVYSTUPDATA)EditedObject).CasRozepnuti = (byte)(InputValidator.Parse(TextBox436, ValueKind.Byte).Value);
                        }
                    }
                    
                    // TextBox231 is parsed as UInt16 and stored in IDVDatabazi, after which
                    // UpdateSelectedItemDetails is called.
                    if
                        (
                            sender == TextBox231
                        )
                    {
                        if
                            (
                                TextBox231.Text != string.Empty && (!InputValidator.Parse(TextBox231, ValueKind.UInt16).IsInvalid)
                            )
                        {
                            ((VELICINADATA)EditedObject).IDVDatabazi = (UInt16)(InputValidator.Parse(TextBox231, ValueKind.UInt16).Value);
                            UpdateSelectedItemDetails();
                        }
                    }
                    
                    // Address1Box takes a UInt16 (0 to 65535) and Address2Box takes a byte (0 to
                    // 255). Both are stored on the root SYSTEMDATA.
                    if
                        (
                            sender == Address1Box
                        )
                    {
                        if
                            (
                                Address1Box.Text != string.Empty && (!InputValidator.Parse(Address1Box, ValueKind.UInt16).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Adresa1 = (UInt16)(InputValidator.Parse(Address1Box, ValueKind.UInt16).Value);
                        }
                    }

                    // A byte parse failure, such as 256, leaves Adresa2 unchanged.
                    if
                        (
                            sender == Address2Box
                        )
                    {
                        if
                            (
                                Address2Box.Text != string.Empty && (!InputValidator.Parse(Address2Box, ValueKind.Byte).IsInvalid)
                            )
                        {
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Adresa2 = (Byte)(InputValidator.Parse(Address2Box, ValueKind.Byte).Value);
                        }
                    }
                    
                    // TextBox603 writes into analogData rather than EditedObject, then calls
                    // UpdateSelectedItemDetails.
                    if
                        (
                            sender == TextBox603
                        )
                    {
                        if
                            (
                                TextBox603.Text != string.Empty
                            )
                        {
                            // MatVyraz is stored as plain text for the current language; this
                            // handler does not check the expression.
                            PARAM.ArrayStringJazykFromTo.getArray(analogData.MatVyraz, TextBox603.Text, InputValidator.LanguageIndex);
                            UpdateSelectedItemDetails();
                        }
                    }
                    
                    if
                        (
                            sender == TextBox423
                        )
                    {
                        if
                            (
                                TextBox423.Text != string.Empty
                            )
                        {
                            // The texts TextProLog0 and TextProLog1 on VELICINABINDATA are written
                            // for the current language.
                            PARAM.ArrayStringJazykFromTo.getArray(((VELICINABINDATA)EditedObject).TextProLog0, TextBox423.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox425
                        )
                    {
                        if
                            (
                                TextBox425.Text != string.Empty
                            )
                        {
                            PARAM.ArrayStringJazykFromTo.getArray(((VELICINABINDATA)EditedObject).TextProLog1, TextBox425.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox427
                        )
                    {
                        // CasTrvani on VELICINABINDATA is a byte, so the parse rejects values
                        // above 255.
                        if
                            (
                                TextBox427.Text != string.Empty && (!InputValidator.Parse(TextBox427, ValueKind.Byte).IsInvalid)
                            )
                        {
                            ((VELICINABINDATA)EditedObject).CasTrvani = (Byte)(InputValidator.Parse(TextBox427, ValueKind.Byte).Value);
                        }
                    }
                    
                    // Modem alarm timing values: a UInt16 timeout, a byte retry count and a UInt16
                    // ping period, each stored as typed.
                    if
                        (
                            sender == TextBox585
                        )
                    {
                        if
                            (
                                TextBox585.Text != string.Empty && (!InputValidator.Parse(TextBox585, ValueKind.UInt16).IsInvalid)
                            )
                        {
                            ((MODEMDATA)EditedObject).TimeoutOpakovaniAlarmu = (UInt16)(InputValidator.Parse(TextBox585, ValueKind.UInt16).Value);
                        }
                    }

                    if
                        (
                            sender == TextBox587
                        )
                    {
                        if
                            (
                                TextBox587.Text != string.Empty && (!InputValidator.Parse(TextBox587, ValueKind.Byte).IsInvalid)
                            )
                        {
                            ((MODEMDATA)EditedObject).PocetOpakovaniAlarmu = (Byte)(InputValidator.Parse(TextBox587, ValueKind.Byte).Value);
                        }
                    }

                    if
                        (
                            sender == TextBox589
                        )
                    {
                        if
                            (
                                TextBox589.Text != string.Empty && (!InputValidator.Parse(TextBox589, ValueKind.UInt16).IsInvalid)
                            )
                        {
                            ((MODEMDATA)EditedObject).PeriodaPing = (UInt16)(InputValidator.Parse(TextBox589, ValueKind.UInt16).Value);
                        }
                    }

                    // Minimum and maximum measuring range are stored independently. No check here
                    // keeps the minimum below the maximum.
                    if
                        (
                            sender == TextBox357
                        )
                    {
                        if
                            (
                                TextBox357.Text != string.Empty && (!InputValidator.Parse(TextBox357, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((ANALOGDATA)EditedObject).MinMericiRozsah = (float)(InputValidator.Parse(TextBox357, ValueKind.Float).Value);
                        }
                    }
                    
                    if
                        (
                            sender == TextBox358
                        )
                    {
                        if
                            (
                                TextBox358.Text != string.Empty && (!InputValidator.Parse(TextBox358, ValueKind.Float).IsInvalid)
                            )
                        {
                            ((ANALOGDATA)EditedObject).MaxMericiRozsah = (float)(InputValidator.Parse(TextBox358, ValueKind.Float).Value);
                        }
                    }
                    
                    // TextBox638 holds the address and port for FTPKLIENTDATA. It is handled like
                    // the modem address boxes, with its own inner catch.
                    if
                        (
                            sender == TextBox638
                        )
                    {
                        if
                            (
                                TextBox638.Text != string.Empty
                            )
                        {
                            try
                            {
                                // The current IPPort is passed in by ref, and the result is stored
                                // back.
                                UInt16 swPort = ((FTPKLIENTDATA)EditedObject).IPPort;
                                PARAM.TextNaIPaPORT(TextBox638.Text, ((FTPKLIENTDATA)EditedObject).IPAdresa, ref swPort);
                                ((FTPKLIENTDATA)EditedObject).IPPort = swPort;
                                // A successful parse removes the red marking and the tooltip.
                                TextBox638.Background = System.Windows.Media.Brushes.White;
                                TextBox638.ToolTip = null;
                            }
                            catch (Exception)
                            {
                                // A failed parse turns the box red with the address format hint
                                // and does not reach ShowError.
                                TextBox638.Background = System.Windows.Media.Brushes.IndianRed;
                                TextBox638.ToolTip = InputValidator.CreateToolTip(StringLookup.Lookup(-1721603203) + ResourceStrings.IpFormatHint());
                            }                               
                        }
                    }

                    if
                        (
                            sender == TextBox640
                        )
                    {
                        if
                            (
                                TextBox640.Text != string.Empty
                            )
                        {
                            // The FTP user name and password boxes copy their text for the current
                            // language.
                            PARAM.ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)EditedObject).UzivatelskeJmeno, TextBox640.Text, InputValidator.LanguageIndex);
                        }
                    }
                    
                    if
                        (
                            sender == TextBox642
                        )
                    {
                        if
                            (
                                TextBox642.Text != string.Empty
                            )
                        {
                            PARAM.ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)EditedObject).UzivatelskeHeslo, TextBox642.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == TextBox644
                        )
                    {
                        if
                            (
                                TextBox644.Text != string.Empty
                            )
                        {
                            // Cesta is written only when the text is non-empty.
                            PARAM.ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)EditedObject).Cesta, TextBox644.Text, InputValidator.LanguageIndex);
                        }

                        // This call sits outside the emptiness check, so it also runs when the
                        // text is empty.
                        RefreshFtpPath();
                    }
                    
                    if
                        (
                            sender == TextBox646
                        )
                    {
                        if
                            (
                                TextBox646.Text != string.Empty
                            )
                        {
                            // NazevSouboru is written for the current language.
                            PARAM.ArrayStringJazykFromTo.getArray(((FTPKLIENTDATA)EditedObject).NazevSouboru, TextBox646.Text, InputValidator.LanguageIndex);
                        }
                    }

                    if
                        (
                            sender == PhoneBox
                        )
                    {
                        if
                            (
                                PhoneBox.Text != string.Empty
                            )
                        {
                            // TelefonniCislo on SYNCHRCASUDATA is stored as typed.
                            PARAM.ArrayStringJazykFromTo.getArray(((SYNCHRCASUDATA)EditedObject).TelefonniCislo, PhoneBox.Text, InputValidator.LanguageIndex);
                        }
                    }

                    // Ip1Box and Ip2Box each hold an address without a port, parsed by TextNaIP
                    // into IPAdresa1 or IPAdresa2 on SYNCHRCASUDATA.
                    if
                        (
                            sender == Ip1Box
                        )
                    {
                        if
                            (
                                Ip1Box.Text != string.Empty
                            )
                        {
                            try
                            {
                                PARAM.TextNaIP(Ip1Box.Text, ((SYNCHRCASUDATA)EditedObject).IPAdresa1);
                                Ip1Box.Background = System.Windows.Media.Brushes.White;
                                Ip1Box.ToolTip = null;
                            }
                            catch (Exception)
                            {
                                // A parse failure marks the box red with the format hint.
                                Ip1Box.Background = System.Windows.Media.Brushes.IndianRed;
                                Ip1Box.ToolTip = InputValidator.CreateToolTip(StringLookup.Lookup(-1721603203) + ResourceStrings.IpFormatHint());
                            }
                        }
                    }

                    if
                        (
                            sender == Ip2Box
                        )
                    {
                        if
                            (
                                Ip2Box.Text != string.Empty
                            )
                        {
                            try
                            {
                                PARAM.TextNaIP(Ip2Box.Text, ((SYNCHRCASUDATA)EditedObject).IPAdresa2);
                                Ip2Box.Background = System.Windows.Media.Brushes.White;
                                Ip2Box.ToolTip = null;
                            }
                            catch (Exception)
                            {
                                // Same failure marking for the second address box.
                                Ip2Box.Background = System.Windows.Media.Brushes.IndianRed;
                                Ip2Box.ToolTip = InputValidator.CreateToolTip(StringLookup.Lookup(-1721603203) + ResourceStrings.IpFormatHint());
                            }
                        }
                    }
                    
                    if
                        (
                            sender == TextBox683
                        )
                    {
                        // Timeout on PRISTROJMODBUSDATA is a byte; the result of Parse is cast
                        // directly after the validity check.
                        if
                            (
                                TextBox683.Text != string.Empty && (!InputValidator.Parse(TextBox683, ValueKind.Byte).IsInvalid)
                            )
                        {
                            ((PRISTROJMODBUSDATA)EditedObject).Timeout = (Byte)InputValidator.Parse(TextBox683, ValueKind.Byte).Value;
                        }
                    }
                }
            }
            
            catch (Exception exc)
            {
                // Only the exception message is shown; the exception is not rethrown. isDirty2
                // stays set, and any fields written before the failure keep their new values.
                InputValidator.ShowError(exc.Message);
            }

            // This check is outside the try and outside the focus test. RefreshFtpPath therefore
            // runs for every TextBox644 event, including unfocused, empty or failed ones. On a
            // focused edit it runs in addition to the call inside the block above.
            if
                (
                    sender == TextBox644
                )
            {
                RefreshFtpPath();
            }
        }
    }
}
