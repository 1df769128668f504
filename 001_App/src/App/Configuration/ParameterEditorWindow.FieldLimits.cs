/*
 * Sets the maximum input length of the parameter editor's text boxes and writes text into those
 * boxes within that limit. ApplyFieldLimits takes most text limits from the length of a matching
 * Raw field on a freshly constructed parameter record, and uses fixed widths for codes and numeric
 * fields. SetTextWithLimit cuts a value to a box's MaxLength before assigning it, and
 * SetNameFromObject uses it for object names. OnEditFormulaClick runs the equation wizard, stores
 * its result as the selected object's formula and then calls ShowNodeDetails.
 */
#pragma warning disable 1591

namespace App.Configuration {
    
    
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Each record is constructed only to read the Length of its Raw fields, so a box's limit
        /// follows the record layout. The call must run before any user typing for the limits to
        /// apply.
        /// </summary>
        internal void ApplyFieldLimits() {
            // These two values are subtracted from a Raw field's Length: terminator takes away one
            // slot, none keeps the full length. terminator is also used directly as a
            // one-character limit and none as array index 0.
            int none = 0;
            int terminator = 1;
            int fieldLength = 21;
            int codeLength3 = 3;
            int codeLength5 = 5;
            int codeLength10 = 10;
            int numberLength = 15;
            int longNumberLength = 25;
            int length;
            // A Raw field whose Length is 21 gives StationNameBox a MaxLength of 20.
            length = new Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA().NazevStaniceRaw.Length - terminator;
            this.StationNameBox.MaxLength = length;
            length = new Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA().JednotkyRaw.Length;
            this.UnitsBox.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.CITACDATA().VyrobniCisloPlynomeruTextRaw.Length;
            this.MeterSerialBox.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.ELCOR2DATA().HesloRaw.Length;
            this.PasswordBox.MaxLength = length - terminator;
            Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem = new Telves.Comms.Core.DataFabric.PARAM.MODEMDATA();
            length = modem.PINRaw.Length;
            this.PinBox.MaxLength = length - terminator;
            length = modem.HesloRaw.Length;
            this.CodeTextBox.MaxLength = length - terminator;
            length = modem.UzivatelskeJmenoRaw.Length;
            this.LabelTextBox.MaxLength = length - terminator;
            length = modem.SpecialInicializaceRaw.Length;
            // The five modem string fields from here on, and CislaSMSRaw below, subtract none, so
            // their boxes accept the Raw field's full Length.
            this.InitTextBox.MaxLength = length - none;
            length = modem.ModemInicializaceRaw.Length;
            this.ModemInitBox.MaxLength = length - none;
            length = modem.ModemVytoceniRaw.Length;
            this.ModemDialBox.MaxLength = length - none;
            length = modem.ModemZaveseniRaw.Length;
            this.ModemHangupBox.MaxLength = length - none;
            length = modem.ModemPrikazovyRezimRaw.Length;
            this.ModemCommandBox.MaxLength = length - none;
            length = modem.ModemCisloSIMRaw.Length;
            this.SimNumberBox.MaxLength = length - terminator;
            length = modem.CislaSMSRaw.Length;
            this.SmsNumbersBox.MaxLength = length - none;
            // The Field21 boxes get the fixed 21 from fieldLength rather than a Raw field length,
            // so a change in any record does not affect them.
            this.Field21ABox.MaxLength = fieldLength;
            this.Field21BBox.MaxLength = fieldLength;
            // Only LGUSerialRaw is read from this record; the Field21 assignments placed between
            // the lines do not depend on it.
            Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesung = new Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA();
            this.Field21DBox.MaxLength = fieldLength;
            this.Field21EBox.MaxLength = fieldLength;
            this.Field21FBox.MaxLength = fieldLength;
            length = daesung.LGUSerialRaw.Length;
            this.LguSerialBox.MaxLength = length - terminator;
            this.Field21CBox.MaxLength = fieldLength;
            Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftp = new Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA();
            this.Field21CBox.MaxLength = fieldLength;
            length = ftp.UzivatelskeJmenoRaw.Length;
            this.FtpUserBox.MaxLength = length - terminator;
            length = ftp.UzivatelskeHesloRaw.Length;
            this.FtpPasswordBox.MaxLength = length - terminator;
            length = ftp.CestaRaw.Length;
            this.FtpPathBox.MaxLength = length - terminator;
            length = ftp.NazevSouboruRaw.Length;
            this.FtpFileBox.MaxLength = length - terminator;
            Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA http = new Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA();
            this.Field21CBox.MaxLength = fieldLength;
            length = http.UzivatelskeJmenoRaw.Length;
            this.FtpUserBox.MaxLength = length - terminator;
            length = http.UzivatelskeHesloRaw.Length;
            this.FtpPasswordBox.MaxLength = length - terminator;
            length = http.UzivatelskaAplikaceRaw.Length;
            this.FtpPathBox.MaxLength = length - terminator;
            Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA timeSync = new Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA();
            length = timeSync.TelefonniCisloRaw.Length;
            this.PhoneNumberBox.MaxLength = length - terminator;
            this.Field21GBox.MaxLength = fieldLength;
            this.Field21HBox.MaxLength = fieldLength;
            Telves.Comms.Core.DataFabric.PARAM.DSFGKLIENTDATA dsfg = new Telves.Comms.Core.DataFabric.PARAM.DSFGKLIENTDATA();
            // ZentraleIDRaw is indexed with none, which is 0, so the limit comes from its first
            // element.
            length = dsfg.ZentraleIDRaw[none].Length;
            this.CentralIdBox.MaxLength = length - terminator;
            // The second to fourth central-ID boxes copy the first box's computed limit instead of
            // reading their own elements.
            this.CentralId2Box.MaxLength = this.CentralIdBox.MaxLength;
            this.CentralId3Box.MaxLength = this.CentralIdBox.MaxLength;
            this.CentralId4Box.MaxLength = this.CentralIdBox.MaxLength;
            length = dsfg.busIdentificationRaw.Length;
            this.BusIdBox.MaxLength = length - terminator;
            // As with the central IDs, archGroupNamesRaw[0] sets the limit and ArchGroupName2Box
            // copies it.
            length = dsfg.archGroupNamesRaw[none].Length;
            this.ArchGroupNameBox.MaxLength = length - terminator;
            this.ArchGroupName2Box.MaxLength = this.ArchGroupNameBox.MaxLength;
            length = dsfg.Codeword1Raw.Length;
            this.Codeword1Box.MaxLength = length - terminator;
            length = dsfg.Codeword2Raw.Length;
            this.Codeword2Box.MaxLength = length - terminator;
            // terminator is 1 here, so each flag box accepts a single character.
            this.FlagBox1.MaxLength = terminator;
            this.FlagBox2.MaxLength = terminator;
            this.FlagBox3.MaxLength = terminator;
            this.FlagBox4.MaxLength = terminator;
            // These fixed widths are written as literals, unlike the named width variables used
            // elsewhere in this method.
            this.Code4Box1.MaxLength = 4;
            this.Code4Box2.MaxLength = 4;
            this.Field21IBox.MaxLength = fieldLength;
            // A new record is constructed for each of the two OBJEKTCISLODATA lengths; both values
            // come from default instances.
            length = new Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA().NazevRaw.Length;
            this.FirstValueBox.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA().OznaceniRaw.Length;
            this.DesignationBox.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA().TextProLog0Raw.Length;
            this.Log0TextBox.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA().TextProLog1Raw.Length;
            this.FourthValueBox.MaxLength = length - terminator;
            this.Code2Box.MaxLength = 2;
            this.CodeBox4.MaxLength = 4;
            // Fixed code widths follow: 3, 10 or 5 characters depending on the box.
            this.CodeBox3H.MaxLength = codeLength3;
            this.CodeBox3G.MaxLength = codeLength3;
            this.CodeBox3I.MaxLength = codeLength3;
            this.CodeBox3E.MaxLength = codeLength3;
            this.CodeBox3A.MaxLength = codeLength3;
            this.CodeBox3J.MaxLength = codeLength3;
            this.Address2Box.MaxLength = codeLength3;
            this.CodeBox3C.MaxLength = codeLength3;
            this.ActiveTimeBox.MaxLength = codeLength3;
            this.CodeBox3F.MaxLength = codeLength3;
            this.CodeBox10C.MaxLength = codeLength10;
            this.CodeBox10B.MaxLength = codeLength10;
            this.CodeBox10A.MaxLength = codeLength10;
            this.CodeBox.MaxLength = codeLength5;
            this.CodeBox5I.MaxLength = codeLength5;
            this.CodeBox5H.MaxLength = codeLength5;
            this.CodeBox5G.MaxLength = codeLength5;
            this.CodeBox5E.MaxLength = codeLength5;
            this.CodeBox5D.MaxLength = codeLength5;
            this.CodeBox5J.MaxLength = codeLength5;
            this.Address1Box.MaxLength = codeLength5;
            this.CodeBox5F.MaxLength = codeLength5;
            this.CodeBox5B.MaxLength = codeLength5;
            // Numeric entry boxes, including the gas component fields, allow up to 15 characters.
            this.MaxRangeBox.MaxLength = numberLength;
            this.MinRangeBox.MaxLength = numberLength;
            this.MinTempBox.MaxLength = numberLength;
            this.ReferenceTempBox.MaxLength = numberLength;
            this.ReferencePressureBox.MaxLength = numberLength;
            this.ValueBox15AL.MaxLength = numberLength;
            this.ValueBox15AK.MaxLength = numberLength;
            this.ValueBox15AI.MaxLength = numberLength;
            this.ValueBox15AH.MaxLength = numberLength;
            this.MethaneBox.MaxLength = numberLength;
            this.NitrogenBox.MaxLength = numberLength;
            this.CarbonDioxideBox.MaxLength = numberLength;
            this.EthaneBox.MaxLength = numberLength;
            this.PropaneBox.MaxLength = numberLength;
            this.ValueBox15L.MaxLength = numberLength;
            this.HydrogenSulfideBox.MaxLength = numberLength;
            this.HydrogenBox.MaxLength = numberLength;
            this.CarbonMonoxideBox.MaxLength = numberLength;
            this.OxygenBox.MaxLength = numberLength;
            this.IsobutaneBox.MaxLength = numberLength;
            this.ButaneBox.MaxLength = numberLength;
            this.IsopentaneBox.MaxLength = numberLength;
            this.PentaneBox.MaxLength = numberLength;
            this.HexaneBox.MaxLength = numberLength;
            this.HeptaneBox.MaxLength = numberLength;
            this.OctaneBox.MaxLength = numberLength;
            this.NonaneBox.MaxLength = numberLength;
            this.DecaneBox.MaxLength = numberLength;
            this.HeliumBox.MaxLength = numberLength;
            this.ArgonBox.MaxLength = numberLength;
            this.CalorificValueBox.MaxLength = numberLength;
            this.CalorificHeatBox.MaxLength = numberLength;
            this.ValueBox15AE.MaxLength = numberLength;
            this.ValueBox15AD.MaxLength = numberLength;
            this.CompressReplacementBox.MaxLength = numberLength;
            this.MinFlowTextBox.MaxLength = numberLength;
            this.MaxFlowTextBox.MaxLength = numberLength;
            this.UnitInput.MaxLength = numberLength;
            // The coefficient, replacement and digit boxes allow up to 25 characters, which is
            // more than the other numeric boxes.
            this.CoefficientBBox.MaxLength = longNumberLength;
            this.CoefficientABox.MaxLength = longNumberLength;
            this.TempReplacementBox.MaxLength = longNumberLength;
            this.PressureReplacementBox.MaxLength = longNumberLength;
            this.BaseDigitBox.MaxLength = longNumberLength;
            this.InverseDigitBox.MaxLength = longNumberLength;
        }
        
        /// <summary>
        /// zapis retezce do textboxu, oriznuty na povolenou delku
        /// </summary>
        public void SetTextWithLimit(System.Windows.Controls.TextBox tb, string s) {
            // In WPF, MaxLength limits only what the user types; assigning Text in code is not
            // checked, so the truncation below keeps stored values within the box's limit.
            int maxLength = tb.MaxLength;
            // A MaxLength of 0 means no limit in WPF, so the text is assigned unchanged. With
            // MaxLength 5, "ABCDEFG" becomes "ABCDE". s must not be null, because s.Length is
            // read.
            if (maxLength > 0 && s.Length > maxLength)
                tb.Text = s.Substring(0, maxLength);
            else
                tb.Text = s;
        }
        
        /// <summary>
        /// Writes the object's Nazev into the box, truncated to the box's limit.
        /// </summary>
        public void SetNameFromObject(System.Windows.Controls.TextBox tb, Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA objcislo) {
            // When NazevJeDefault is true, the box is left as it was, including any text it
            // already shows.
            if (!objcislo.NazevJeDefault)
                this.SetTextWithLimit(tb, objcislo.Nazev);
        }
        
        /// <summary>
        /// SelectedObject must be a ROVNICEDATA; the direct casts below throw InvalidCastException
        /// for any other type.
        /// </summary>
        private void OnEditFormulaClick(object sender, System.Windows.RoutedEventArgs e) {
            EquationWizardWindow dialog = new EquationWizardWindow(this.hostWindow);
            // ShowDialog returns a nullable bool, so only an explicit true takes resultText.Text.
            // A false or null result stores dialog.expression instead, so MatVyraz is assigned in
            // both cases.
            if (dialog.ShowDialog() == true)
                ((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)(this.SelectedObject)).MatVyraz = dialog.resultText.Text;
            else
                ((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)(this.SelectedObject)).MatVyraz = dialog.expression;
            // Runs after MatVyraz is written on either path, so the details display reads the
            // stored formula.
            this.ShowNodeDetails();
        }
    }
}

#pragma warning restore 1591
