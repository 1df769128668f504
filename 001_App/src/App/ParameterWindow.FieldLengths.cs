/*
 * Partial window code that fills pick lists of measured quantities from ParamTree, caps each text
 * box at the size of the device record field it edits, and writes texts into boxes cut to those
 * caps. ApplyMaxLengths should run before SetTruncatedText or SetNameText, because truncation
 * reads MaxLength and a box left at 0 takes the full text. The equation handler writes the
 * expression back into currentObject and then refreshes the detail view. Both middle-click
 * handlers do nothing until lastFilePath is set; one reloads ParamTree from that file and the
 * other replaces the whole window through host.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Returns a new list on each call, filled by PARAM.NaplnNastavComboVazby for the given
        /// bindingKind and objectData; the trailing false argument is passed through unchanged.
        /// </summary>
        internal PARAM.ListStructure CreateBindingList(int bindingKind, PARAM.OBJEKTDATA objectData)
        {
            PARAM.ListStructure list = new PARAM.ListStructure();
            PARAM.NaplnNastavComboVazby(list, bindingKind, objectData, false);
            return list;
        }

        /// <summary>
        /// Asks ParamTree for every quantity (null filter) and keeps only VELICINADATA entries
        /// whose Typ is outside the three listed codes.
        /// </summary>
        internal PARAM.ListStructure BuildFilteredQuantityNodes()
        {
            PARAM.ListStructure list = new PARAM.ListStructure();
            List<PARAM.OBJEKTCISLODATA> quantities = ParamTree.ListOfVeliciny(null);
            foreach (PARAM.OBJEKTCISLODATA quantity in quantities)
            {
                // The list is typed as the base OBJEKTCISLODATA, so the is-check drops entries of
                // other types before the Typ test is made.
                if (quantity is PARAM.VELICINADATA
                    && !Enums.In(quantity.Typ, new Enums.TYP[] { (Enums.TYP)59, (Enums.TYP)48, (Enums.TYP)67 }))
                {
                    // Text is the label shown in the list, and Tag keeps the source object so a
                    // chosen node maps straight back to its quantity.
                    PARAM.ListNodeStructure node = new PARAM.ListNodeStructure();
                    node.Text = CommonParam.dejNazevOznaceni(quantity);
                    node.Tag = quantity;
                    list.Items.Add(node);
                }
            }
            return list;
        }

        /// <summary>
        /// Filtering is left to ListOfVeliciny through the IsTypeIn51 predicate. The foreach
        /// casts every result to VELICINADATA, so an entry of any other type would throw
        /// InvalidCastException.
        /// </summary>
        internal PARAM.ListStructure BuildQuantityNodes()
        {
            PARAM.ListStructure list = new PARAM.ListStructure();
            foreach (PARAM.VELICINADATA quantity in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsTypeIn51))
            {
                PARAM.ListNodeStructure node = new PARAM.ListNodeStructure();
                node.Text = CommonParam.dejNazevOznaceni(quantity);
                node.Tag = quantity;
                list.Items.Add(node);
            }
            return list;
        }

        /// <summary>
        /// Acts only for PrimaryCombo and SecondaryCombo and ignores any other combo. For those
        /// two, currentObject must be a SETPOINTDATA, or the cast throws.
        /// </summary>
        internal void SelectAddressTypeForCombo(ComboBox combo)
        {
            if (combo == PrimaryCombo || combo == SecondaryCombo)
            {
                PARAM.ADRESATYPCISLO address;
                // The primary combo follows AdresaDatVeliciny and the secondary follows
                // AdresaDatVeliciny2.
                if (combo == PrimaryCombo)
                {
                    address = ((PARAM.SETPOINTDATA)currentObject).AdresaDatVeliciny;
                }
                else
                {
                    address = ((PARAM.SETPOINTDATA)currentObject).AdresaDatVeliciny2;
                }
                SelectAddressTypeIfFound(combo, address);
            }
        }

        /// <summary>
        /// Most limits come from the length of a raw buffer in a freshly built record, so they
        /// follow the record layout without separate constants.
        /// </summary>
        internal void ApplyMaxLengths()
        {
            // With terminator, one slot stays free: a 16-element raw buffer gives MaxLength 15.
            // With noTerminator, as for the modem command strings, the text may fill the whole
            // buffer.
            int noTerminator = 0;
            int terminator = 1;
            int addressLength = 21;
            int threeChars = 3;
            int fiveChars = 5;
            int tenChars = 10;
            int numberChars = 15;
            int wideChars = 25;

            // The record is built only to measure its buffer and is discarded afterwards.
            stationNameTextBox.MaxLength = new PARAM.SYSTEMDATA().NazevStaniceRaw.Length - terminator;
            UnitText.MaxLength = new PARAM.VELICINAJEDNDESETINYDATA().JednotkyRaw.Length - terminator;
            meterSerialTextBox.MaxLength = new PARAM.CITACDATA().VyrobniCisloPlynomeruTextRaw.Length - terminator;
            PasswordBox.MaxLength = new PARAM.ELCOR2DATA().HesloRaw.Length - terminator;

            PARAM.MODEMDATA modem = new PARAM.MODEMDATA();
            pinTextBox.MaxLength = modem.PINRaw.Length - terminator;
            CodeBox.MaxLength = modem.HesloRaw.Length - terminator;
            DescriptionBox.MaxLength = modem.UzivatelskeJmenoRaw.Length - terminator;
            NameBox.MaxLength = modem.SpecialInicializaceRaw.Length - noTerminator;
            modemInitTextBox.MaxLength = modem.ModemInicializaceRaw.Length - noTerminator;
            modemDialTextBox.MaxLength = modem.ModemVytoceniRaw.Length - noTerminator;
            modemHangUpTextBox.MaxLength = modem.ModemZaveseniRaw.Length - noTerminator;
            modemCommandModeTextBox.MaxLength = modem.ModemPrikazovyRezimRaw.Length - noTerminator;
            simNumberTextBox.MaxLength = modem.ModemCisloSIMRaw.Length - terminator;
            smsNumbersTextBox.MaxLength = modem.CislaSMSRaw.Length - noTerminator;
            // Address boxes use the fixed addressLength of 21 rather than a measured buffer.
            AddressBox.MaxLength = addressLength;
            serverAddressTextBox.MaxLength = addressLength;

            PARAM.DAESUNGKLIENTDATA daesungClient = new PARAM.DAESUNGKLIENTDATA();
            qdtIpAddressTextBox.MaxLength = addressLength;
            bsIpAddressTextBox.MaxLength = addressLength;
            lwm2mIpAddressTextBox.MaxLength = addressLength;
            lgSerialTextBox.MaxLength = daesungClient.LGUSerialRaw.Length - terminator;
            ipAddressTextBox.MaxLength = addressLength;

            PARAM.FTPKLIENTDATA ftpClient = new PARAM.FTPKLIENTDATA();
            ipAddressTextBox.MaxLength = addressLength;
            userNameTextBox.MaxLength = ftpClient.UzivatelskeJmenoRaw.Length - terminator;
            userPasswordTextBox.MaxLength = ftpClient.UzivatelskeHesloRaw.Length - terminator;
            pathTextBox.MaxLength = ftpClient.CestaRaw.Length - terminator;
            fileNameTextBox.MaxLength = ftpClient.NazevSouboruRaw.Length - terminator;

            // ipAddressTextBox, userNameTextBox, userPasswordTextBox and pathTextBox are also set
            // in the FTP block, so the HTTP lengths set here are the ones that remain.
            // fileNameTextBox keeps its FTP length.
            PARAM.HTTPKLIENTDATA httpClient = new PARAM.HTTPKLIENTDATA();
            ipAddressTextBox.MaxLength = addressLength;
            userNameTextBox.MaxLength = httpClient.UzivatelskeJmenoRaw.Length - terminator;
            userPasswordTextBox.MaxLength = httpClient.UzivatelskeHesloRaw.Length - terminator;
            pathTextBox.MaxLength = httpClient.UzivatelskaAplikaceRaw.Length - terminator;

            PARAM.SYNCHRCASUDATA timeSync = new PARAM.SYNCHRCASUDATA();
            phoneNumberTextBox.MaxLength = timeSync.TelefonniCisloRaw.Length - terminator;
            address1TextBox.MaxLength = addressLength;
            address2TextBox.MaxLength = addressLength;

            PARAM.DSFGKLIENTDATA dsfgClient = new PARAM.DSFGKLIENTDATA();
            // Only element 0 of ZentraleIDRaw is measured, and the other three boxes copy its
            // limit, so all entries are taken to be the same length. archGroupNamesRaw is handled
            // the same way below.
            centralId1TextBox.MaxLength = dsfgClient.ZentraleIDRaw[0].Length - terminator;
            centralId2TextBox.MaxLength = centralId1TextBox.MaxLength;
            centralId3TextBox.MaxLength = centralId1TextBox.MaxLength;
            centralId4TextBox.MaxLength = centralId1TextBox.MaxLength;
            busIdentificationTextBox.MaxLength = dsfgClient.busIdentificationRaw.Length - terminator;
            archiveGroupName1TextBox.MaxLength = dsfgClient.archGroupNamesRaw[0].Length - terminator;
            archiveGroupName2TextBox.MaxLength = archiveGroupName1TextBox.MaxLength;
            codeword1TextBox.MaxLength = dsfgClient.Codeword1Raw.Length - terminator;
            codeword2TextBox.MaxLength = dsfgClient.Codeword2Raw.Length - terminator;

            // From here on the limits are fixed literal counts that are not tied to any record
            // buffer.
            oneCharTextBox1.MaxLength = 1;
            oneCharTextBox2.MaxLength = 1;
            oneCharTextBox3.MaxLength = 1;
            oneCharTextBox4.MaxLength = 1;
            fourCharTextBox1.MaxLength = 4;
            fourCharTextBox2.MaxLength = 4;
            hostAddressTextBox.MaxLength = addressLength;
            objectNameTextBox.MaxLength = new PARAM.OBJEKTCISLODATA().NazevRaw.Length - terminator;
            objectLabelTextBox.MaxLength = new PARAM.OBJEKTCISLODATA().OznaceniRaw.Length - terminator;
            TextProLog0Box.MaxLength = new PARAM.VELICINABINDATA().TextProLog0Raw.Length - terminator;
            TextProLog1Box.MaxLength = new PARAM.VELICINABINDATA().TextProLog1Raw.Length - terminator;
            twoDigitTextBox.MaxLength = 2;
            fourDigitTextBox.MaxLength = 4;

            threeCharTextBox1.MaxLength = threeChars;
            threeCharTextBox2.MaxLength = threeChars;
            threeCharTextBox3.MaxLength = threeChars;
            threeCharTextBox4.MaxLength = threeChars;
            threeCharTextBox5.MaxLength = threeChars;
            DisplayAddressBox.MaxLength = threeChars;
            threeCharTextBox6.MaxLength = threeChars;
            threeCharTextBox7.MaxLength = threeChars;
            threeCharTextBox8.MaxLength = threeChars;
            threeCharTextBox9.MaxLength = threeChars;

            tenCharTextBox1.MaxLength = tenChars;
            tenCharTextBox2.MaxLength = tenChars;
            tenCharTextBox3.MaxLength = tenChars;

            fiveCharTextBox1.MaxLength = fiveChars;
            fiveCharTextBox2.MaxLength = fiveChars;
            fiveCharTextBox3.MaxLength = fiveChars;
            fiveCharTextBox4.MaxLength = fiveChars;
            fiveCharTextBox5.MaxLength = fiveChars;
            fiveCharTextBox6.MaxLength = fiveChars;
            AddressTextBox.MaxLength = fiveChars;
            fiveCharTextBox7.MaxLength = fiveChars;
            fiveCharTextBox8.MaxLength = fiveChars;
            fiveCharTextBox9.MaxLength = fiveChars;

            // Numeric entries, including every gas component box, accept up to 15 characters.
            numberTextBox1.MaxLength = numberChars;
            numberTextBox2.MaxLength = numberChars;
            minTemperatureBox.MaxLength = numberChars;
            referenceTemperatureBox.MaxLength = numberChars;
            referencePressureBox.MaxLength = numberChars;
            DurationBox.MaxLength = numberChars;
            CommentTextBox.MaxLength = numberChars;
            numberTextBox3.MaxLength = numberChars;
            numberTextBox4.MaxLength = numberChars;
            methaneBox.MaxLength = numberChars;
            nitrogenBox.MaxLength = numberChars;
            Co2Text.MaxLength = numberChars;
            ethaneBox.MaxLength = numberChars;
            propaneBox.MaxLength = numberChars;
            waterVaporBox.MaxLength = numberChars;
            hydrogenSulfideBox.MaxLength = numberChars;
            H2Text.MaxLength = numberChars;
            carbonMonoxideBox.MaxLength = numberChars;
            oxygenBox.MaxLength = numberChars;
            isobutaneBox.MaxLength = numberChars;
            nButaneBox.MaxLength = numberChars;
            isopentaneBox.MaxLength = numberChars;
            nPentaneBox.MaxLength = numberChars;
            hexaneBox.MaxLength = numberChars;
            heptaneBox.MaxLength = numberChars;
            octaneBox.MaxLength = numberChars;
            nonaneBox.MaxLength = numberChars;
            decaneBox.MaxLength = numberChars;
            heliumBox.MaxLength = numberChars;
            argonBox.MaxLength = numberChars;
            DensityText.MaxLength = numberChars;
            HeatingValueText.MaxLength = numberChars;
            numberTextBox5.MaxLength = numberChars;
            numberTextBox6.MaxLength = numberChars;
            numberTextBox7.MaxLength = numberChars;
            numberTextBox8.MaxLength = numberChars;
            numberTextBox9.MaxLength = numberChars;
            DigitsTextBox.MaxLength = numberChars;

            // The temperature and pressure text and the wide number boxes get the larger limit of
            // 25.
            wideNumberTextBox1.MaxLength = wideChars;
            wideNumberTextBox2.MaxLength = wideChars;
            TemperatureText.MaxLength = wideChars;
            PressureText.MaxLength = wideChars;
            wideNumberTextBox3.MaxLength = wideChars;
            wideNumberTextBox4.MaxLength = wideChars;
        }

        /// <summary>
        /// WPF enforces MaxLength only on typed input, not on Text set in code, so this method does
        /// the cut itself. With MaxLength 20, a 25-character text keeps its first 20 characters. A
        /// MaxLength of 0 means no limit and passes the text whole. A null text throws when its
        /// Length is read.
        /// </summary>
        public void SetTruncatedText(TextBox textBox, string text)
        {
            int maxLength = textBox.MaxLength;
            if (maxLength > 0 && text.Length > maxLength)
            {
                textBox.Text = text.Substring(0, maxLength);
            }
            else
            {
                textBox.Text = text;
            }
        }

        /// <summary>
        /// When NazevJeDefault is true, nothing is written and the box keeps its previous content,
        /// which is not cleared.
        /// </summary>
        public void SetNameText(TextBox textBox, PARAM.OBJEKTCISLODATA objectData)
        {
            if (!objectData.NazevJeDefault)
            {
                SetTruncatedText(textBox, objectData.Nazev);
            }
        }

        /// <summary>
        /// Opens the equation editor modally. A null dialog result counts as cancel through
        /// GetValueOrDefault. MatVyraz is written in both cases: the edited ResultText on OK and
        /// OriginalExpression otherwise. currentObject must be a ROVNICEDATA.
        /// </summary>
        private void OnEditEquationClick(object sender, RoutedEventArgs e)
        {
            // The plain view shows this button for every node: without an equation selected (the
            // node the editor opens on) the click does nothing.
            if (!(currentObject is PARAM.ROVNICEDATA))
                return;
            EquationEditor editor = new EquationEditor(host);
            if (editor.ShowDialog().GetValueOrDefault())
            {
                ((PARAM.ROVNICEDATA)currentObject).MatVyraz = editor.ResultText.Text;
            }
            else
            {
                ((PARAM.ROVNICEDATA)currentObject).MatVyraz = editor.OriginalExpression;
            }
            // Refreshes the details so they show the expression that was just stored.
            UpdateDetailsForSelectedNode();
        }

        /// <summary>
        /// The live state of the middle button is checked, so presses of other buttons reaching
        /// this handler have no effect. ParamTree is written back to the file it was last opened from
        /// (the host's ImportParameters: factory key and a valid tree only).
        /// </summary>
        private void OnMiddleButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (lastFilePath != null)
            {
                if (Mouse.MiddleButton == MouseButtonState.Pressed)
                {
                    host.ImportParameters(ParamTree, lastFilePath);
                }
            }
        }

        /// <summary>
        /// The window registered for ParameterEditor is looked up and closed before
        /// host.DetailView is replaced. A new window is then built for lastFilePath and
        /// shown under the same mode, and a status text is set last.
        /// </summary>
        private void OnMiddleButtonReplace(object sender, MouseButtonEventArgs e)
        {
            if (lastFilePath != null)
            {
                if (Mouse.MiddleButton == MouseButtonState.Pressed)
                {
                    host.CloseTab(host.GetTabTitle(DisplayMode.ConfigMode.ParameterEditor));
                    host.DetailView = new ParameterWindow(host, lastFilePath);
                    host.OpenTab(DisplayMode.ConfigMode.ParameterEditor, host.DetailView);
                    host.AppendStatus(StringTable.Get(-434648422));
                }
            }
        }
    }
}
