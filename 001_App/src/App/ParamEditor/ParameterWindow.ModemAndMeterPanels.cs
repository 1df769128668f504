/*
 * Fills the parameter window's panels from record objects: a modem record, four kinds of meter
 * record, and lists that link quantities with equations. Each Load method first passes the record
 * to LoadObject, then copies its fields into controls. Combo items are chosen either by matching
 * an item's Tag or Content against a record value, or by using the value directly as the index.
 * Panels are shown, hidden or disabled by hardware type, by HaspInfo.jeTovarniKlic and by host
 * window state. Source combos are filled by PopulateComboBox before SelectMatchingAddressType and
 * UpdateValueLabels run. A null meter record ends in ShowNotFound, which hides every panel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using CommonCore;
using static AHoHASP.HASP;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Shows the modem panels and copies every modem field into its control. Credentials go
        /// into either plain text boxes or password boxes, depending on the key flag. The two
        /// control-bit combos are filled and then given a selection.
        /// </summary>
        void LoadModemSettings(MODEMDATA modem)
        {            
            // port is only an assignment target: each (port = ...) expression yields its value as
            // UInt16, which is then formatted or concatenated.
            UInt16 port;

            LoadObject(modem);

            ListyKonfigForm.Visibility = System.Windows.Visibility.Visible;
            tbColJednotka0.Visibility = System.Windows.Visibility.Visible;
            lvJednotkyZar.Visibility = System.Windows.Visibility.Visible;
            StackPaneUpozorneniNaZarizeni.Visibility = System.Windows.Visibility.Visible;

            // Tag is unboxed as Byte, so each item's Tag must hold a boxed byte or the cast
            // throws. The loop does not break, so the last matching item wins. When nothing
            // matches, the previous selection stays.
            for (int i = 0; i < MeterTypeCombo.Items.Count; i++)
            {
                if ((Byte)((ComboBoxItem)MeterTypeCombo.Items[i]).Tag == (Int32)modem.TypModemu)
                    MeterTypeCombo.SelectedIndex = i;
            }
            MeterOptionCheck1.IsChecked = modem.Bit_InterniModem;
            SecureCheck.IsChecked = modem.Bit_SMSPosilat;
            MeterOptionCheck2.IsChecked = modem.Bit_PoslatAlarm;

            // All four credential boxes are hidden first, so only the pair chosen below is visible
            // afterwards.
            PinTextBox.Visibility = System.Windows.Visibility.Hidden;
            IdTextBox.Visibility = System.Windows.Visibility.Hidden;
            PinBox.Visibility = System.Windows.Visibility.Hidden;
            PasswordBox.Visibility = System.Windows.Visibility.Hidden;

            // The same limits apply to whichever pair is shown: 8 characters for PIN and 32 for
            // Heslo.
            Int32 elseif_MaxLengthPIN = 8;
            Int32 elseif_MaxLengthHeslo = 32;
                        
            // With jeTovarniKlic set, PIN and Heslo appear as readable text; otherwise they go
            // into masked PasswordBox controls.
            if (HaspInfo.jeTovarniKlic)
            {
                PinTextBox.Text = modem.PIN;
                IdTextBox.Text = modem.Heslo;
                PinTextBox.Visibility = System.Windows.Visibility.Visible;
                IdTextBox.Visibility = System.Windows.Visibility.Visible;
                PinTextBox.MaxLength = elseif_MaxLengthPIN;
                IdTextBox.MaxLength = elseif_MaxLengthHeslo;
            }
            else
            {
                PinBox.Password = modem.PIN;
                PasswordBox.Password = modem.Heslo;
                PinBox.Visibility = System.Windows.Visibility.Visible;
                PasswordBox.Visibility = System.Windows.Visibility.Visible;
                PinBox.MaxLength = elseif_MaxLengthPIN;
                PasswordBox.MaxLength = elseif_MaxLengthHeslo;
            }
            DescriptionTextBox.Text = modem.UzivatelskeJmeno;
            NameTextBox2.Text = modem.SpecialInicializace;
            // ParseInitString reads the special init string and writes the three labels back into
            // specialInitState through ref arguments.
            ParseInitString(modem.SpecialInicializace, ref specialInitState.FirstLabel, ref specialInitState.SecondLabel, ref specialInitState.ThirdLabel);
                        
            UserTextBox.Text = modem.CislaSMS;            
            // Built as IP address, IpAddressFormat.Separator, then port, so the box holds a single
            // combined string.
            AddressTextBox.Text = modem.IPAdresaAlarm + IpAddressFormat.Separator + (port = modem.SWPortAlarm);            
            NetworkTextBox1.Text = modem.ModemInicializace;
            NetworkTextBox4.Text = modem.ModemVytoceni;
            NetworkTextBox2.Text = modem.ModemZaveseni;
            NetworkTextBox3.Text = modem.ModemPrikazovyRezim;            
            // The enum value is used directly as the index, so the combo items must be in the
            // enum's order.
            LogPeriodCombo.SelectedIndex = (int)modem.PeriodaPosilaniRegistrDiagn;
            LogPeriodTextBox.Text = modem.IPAdresaRegistrace + IpAddressFormat.Separator + (port = modem.SWPortRegistrace);
            
            // The box is ticked only for a positive timeout. The text below shows the value either
            // way, so a zero timeout shows "0" with the box unticked.
            LogOptionCheck.IsChecked = modem.TimeoutOpakovaniAlarmu > 0;
            LogOptionTextBox.Text = (port = modem.TimeoutOpakovaniAlarmu).ToString();
            LogOptionTextBox2.Text = modem.PocetOpakovaniAlarmu.ToString();
            LogLimitTextBox1.Text = (port = modem.PeriodaPing).ToString();
            LogLimitTextBox2.Text = modem.IPAdresaPing;

            AuthenticationCombo.SelectedIndex = ((byte)modem.ModAutentizace);
            ConnectionTextBox1.Text = modem.ModemCisloSIM;
            PortTextBox.Text = (port = modem.ListeningPort).ToString();
            
            // The combo is filled before the loop below chooses an item; an empty combo skips the
            // loop and leaves no selection.
            PopulateComboBox(0, modem, ConnectionCombo1);

            // The loop index is never used. With no object address stored, the first pass picks
            // item 1 when Bit_VypinatModem is set and item 0 otherwise, then exits. If an address
            // is stored, SelectMatchingAddressType runs on each pass with the same arguments.
            for (int i = 0; i < ConnectionCombo1.Items.Count; i++)
            {                
                if (modem.AdresaVstBituOvlModemu.TypCisloObjekt == null)
                {
                    if (modem.Bit_VypinatModem)
                        ConnectionCombo1.SelectedIndex = 1;
                    else
                        ConnectionCombo1.SelectedIndex = 0;
                    break;
                }
                    
                SelectMatchingAddressType(ConnectionCombo1, modem.AdresaVstBituOvlModemu);
            }

            PopulateComboBox(1, modem, ConnectionCombo2);

            // Same pattern as the first combo, except a missing address always falls back to item
            // 0.
            for (int i = 0; i < ConnectionCombo2.Items.Count; i++)
            {
                if (modem.AdresaVystBituOvlModemu.TypCisloObjekt == null)
                {
                    ConnectionCombo2.SelectedIndex = 0;
                    break;
                }
                
                SelectMatchingAddressType(ConnectionCombo2, modem.AdresaVystBituOvlModemu);
            }
            
            // Value labels are refreshed only for the output-bit combo, after its selection is
            // final.
            UpdateValueLabels(ConnectionCombo2);
            ApplyModemLengthLimits(modem);            

            btnKonfLiniZar.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sPokrocilaKonfigurace);
            btnKonfIpAddrReg.ToolTip = hostWindow.BuildErrorPanel(AppConstants.sEditovatIP);

            // Collapsed by default, so the panel appears only when jeTovarniKlic is set.
            StackPanelPovolZmenitPin.Visibility = System.Windows.Visibility.Collapsed;

            if (HaspInfo.jeTovarniKlic)
            {
                StackPanelPovolZmenitPin.Visibility = System.Windows.Visibility.Visible;
                StackPanelPovolZmenitPin.ToolTip = hostWindow.BuildErrorPanel("Zaškrtnutím povolíte SW Guard s pomocí PIN kódu.");
            }

            // PLMN, EARFCN and band are shown through ToString, with no range or format checks
            // here.
            ConnectionTextBox2.Text = modem.PLMN.ToString();
            ConnectionTextBox3.Text = modem.EARFCN.ToString();
            ConnectionTextBox4.Text = modem.band.ToString();
        }

        /// <summary>
        /// Returns a display text for where a device is connected. The E3 hardware check comes
        /// first and overrides the port. COM1_U and COM2_U also depend on the device type, while
        /// COM3_U and COM4_U return a fixed text whatever the type. Any other port or type gives
        /// sNenalezeno.
        /// </summary>
        String GetDeviceDescription(ZARIZENIDATA zarizeniData)
        {
            if (CommonParam.jeZarizeniTypHW_E3(zarizeniData))
                return CommonCore.Properties.Resources.sVstupovaDeska;

            switch (zarizeniData.Bit_PORT)
            {
                case ZARIZENIPORT.COM1_U:
                    switch (zarizeniData.Typ)
                    {
                        case TYP.M422:
                        case TYP.M422DPP:
                        case TYP.L_GPRS:
                            // The suffix is the port's numeric enum value plus one, so a port
                            // whose value is 0 gets "1" appended.
                            return CommonCore.Properties.Resources.sSeriovaLinka1Modul + ((Byte)(zarizeniData.Bit_PORT) + 1).ToString();

                        case TYP.VPPINT:
                            return CommonCore.Properties.Resources.sSeriovaLinka1Internal;

                        default:
                            return CommonCore.Properties.Resources.sNenalezeno;
                    }

                case ZARIZENIPORT.COM2_U:
                    switch (zarizeniData.Typ)
                    {
                        case TYP.M422:
                        case TYP.M422DPP:
                        case TYP.L_GPRS:
                            return CommonCore.Properties.Resources.sSeriovaLinka1Modul + ((Byte)(zarizeniData.Bit_PORT) + 1).ToString();

                        case TYP.VPPINT:
                            return CommonCore.Properties.Resources.sSeriovaLinka1Internal;

                        default:
                            return CommonCore.Properties.Resources.sNenalezeno;
                    }

                case ZARIZENIPORT.COM3_U:
                    return CommonCore.Properties.Resources.sSeriovaLinka1Metrolog;

                case ZARIZENIPORT.COM4_U:
                    return CommonCore.Properties.Resources.sSeriovaLinka1U;

                default:
                    return CommonCore.Properties.Resources.sNenalezeno;
            }
        }

        /// <summary>
        /// Returns the equations that use this node's quantity. When the tag's
        /// Attrib.MajiOkamzitouHodnotu is false, the result is an empty list. Otherwise every
        /// ROVNICE node in the owner tree is tested, and the tag is cast to VELICINADATA, which
        /// throws for any other tag type.
        /// </summary>
        List<ROVNICEDATA> GetLinkedEquations(TreeNodeStructure zarizeni)
        {
            List<ROVNICEDATA> rovnice = new List<ROVNICEDATA>();

            if (zarizeni.Tag.Attrib.MajiOkamzitouHodnotu)
            {
                foreach (ROVNICEDATA rov in zarizeni.Tag.OwnerTreeStructure.ListOfAll(osCtrl => (osCtrl.Typ == TYP.ROVNICE)))
                {
                    if (rov.JeVelicinaVRovnici((VELICINADATA)zarizeni.Tag))
                        rovnice.Add(rov);
                }
            }

            return rovnice;
        }

        /// <summary>
        /// Works in the other direction from GetLinkedEquations: for an equation node, it collects
        /// the quantities in ParamTree that have MajiOkamzitouHodnotu and appear in that equation.
        /// The node's Tag is cast to ROVNICEDATA only after the first check passes. A tree with no
        /// qualifying quantity returns an empty list without touching the tag.
        /// </summary>
        internal List<VELICINADATA> GetLinkedQuantities(TreeNodeStructure kanal)
        {
            List<VELICINADATA> veliciny = new List<VELICINADATA>();
            foreach (VELICINADATA velicina in ParamTree.ListOfVeliciny(osCtrl => (osCtrl is VELICINADATA)))
            {
                if (!velicina.Attrib.MajiOkamzitouHodnotu)
                    continue;

                if (!((ROVNICEDATA)kanal.Tag).JeVelicinaVRovnici(velicina))
                    continue;

                veliciny.Add((VELICINADATA)velicina);
            }
            return veliciny;
        }

        /// <summary>
        /// Rebuilds the list view with one DisplayItem per non-null object from ListOfVeliciny;
        /// earlier items are cleared first.
        /// </summary>
        void PopulateListView(ListView lvCtvratky)
        {
            lvCtvratky.Items.Clear();

            OBJEKTCISLODATA obcis;

            foreach (OBJEKTCISLODATA objekt in ParamTree.ListOfVeliciny(osCtrl => (osCtrl != null)))
            {
                obcis = objekt;
                DisplayItem itemPro = new DisplayItem();
                PopulateItem(ref itemPro, obcis);

                // SUMACE and ZPRACOVANIRADU parents get fixed resource texts. Any other parent is
                // cast to ZARIZENIDATA for GetDeviceDescription, which throws if the parent is
                // some other type.
                if (obcis.Parent.Typ == TYP.SUMACE)
                    itemPro.VelicinaProUzivatele = CommonCore.Properties.Resources.sPocitana;
                else
                if (obcis.Parent.Typ == TYP.ZPRACOVANIRADU)
                    itemPro.VelicinaProUzivatele = CommonCore.Properties.Resources.sStatisticke;
                else
                    itemPro.VelicinaProUzivatele = GetDeviceDescription((ZARIZENIDATA)obcis.Parent);

                lvCtvratky.Items.Add(itemPro);
            }
        }

        /// <summary>
        /// Shows the panels for a counter record. A null record goes straight to ShowNotFound.
        /// Otherwise the common fields are set first, then one of two branches runs: one for E3
        /// "Glas" hardware, which collapses most input panels, and one for all other hardware.
        /// UpdateDefaultIndicators runs after either branch.
        /// </summary>
        void LoadMeterSettings(CITACDATA citacData)
        {            
            if (citacData != null)
            {
                // Called with the parent's tree node tag before LoadObject and the field copies
                // that follow.
                ParamTree.ZjistiObsazeniVstupu(citacData.Parent.OwnerTreeNodeStructure.Tag);

                gridZakladniNastaveni.IsEnabled = true;
                                
                LoadObject(citacData);
                
                MarkMainMeter(citacData);

                Single ElseifValue;
                Double ElseifDoubleValue;

                UnitsTextBox.Text = citacData.Jednotky;
                DecimalsCombo.SelectedIndex = (Int32)citacData.Desetiny;

                PrimaryLabel.Content = CommonCore.Properties.Resources.sMaxTokJednotkaZaHod + citacData.Jednotky + CommonCore.Properties.Resources.sJednotkaZaHod;
                SecondaryLabel.Content = CommonCore.Properties.Resources.sMinTokJednotkaZaHod + citacData.Jednotky + CommonCore.Properties.Resources.sVodniStlpec;

                // This label reads the units from SelectedObject, not from citacData, so
                // SelectedObject must also be a CITACDATA or the cast throws.
                txtModelJednotkaE1_2.Content = CommonCore.Properties.Resources.sModelUnit + "[" + GetFlowUnits((CITACDATA)SelectedObject) + CommonCore.Properties.Resources.sJednotkaZaHod;
                txtModelJednotkyRevize.Content = txtModelJednotkaE1_2.Content;

                DirectionTextBox.Text = citacData.VyrobniCisloPlynomeru;
                LimitTextBox1.Text = (ElseifValue = citacData.MaxPrutok).ToString();
                LimitTextBox2.Text = (ElseifValue = citacData.MinPrutok).ToString();
                extraImage.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sHelpQMin);
                ExtraTextBox.Text = citacData.CasRozbehDobeh.ToString();
                // citacData is cast to CITACDIGITYDATA here and below, so a counter of another
                // subtype throws InvalidCastException.
                PrimaryTextBox.Text = (ElseifDoubleValue = ((CITACDIGITYDATA)citacData).DigitZakladni).ToString();
                // Shows the reciprocal, e.g. DigitZakladni 0.5 gives 2. A zero value is a double
                // division and yields Infinity rather than an exception.
                SecondaryTextBox.Text = (ElseifDoubleValue = 1.0 / ((CITACDIGITYDATA)citacData).DigitZakladni).ToString();

                extraLabel.Content = CommonCore.Properties.Resources.sMinTokJednotkaZaHod + CommonCore.Properties.Resources.sVteriny.ToLower() + CommonCore.Properties.Resources.sJednotkaZaHod;

                // Item Content is converted to double and compared exactly with DigitZakladni. A
                // match selects the item and ends the loop; each mismatch resets the selection to
                // -1, so no match leaves nothing selected.
                for (int i = 0; i < FirstValueCombo.Items.Count; i++)
                {
                    if (Convert.ToDouble(((ComboBoxItem)FirstValueCombo.Items[i]).Content) == Convert.ToDouble(((CITACDIGITYDATA)citacData).DigitZakladni))
                    {
                        FirstValueCombo.SelectedIndex = i;
                        FirstValueCombo.SelectedItem = FirstValueCombo.Items[i];
                        break;
                    }
                    else
                        FirstValueCombo.SelectedIndex = -1;
                }

                // Same search against the reciprocal, e.g. 0.5 matches an item whose content is 2.
                for (int i = 0; i < SecondValueCombo.Items.Count; i++)
                {
                    if (Convert.ToDouble(((ComboBoxItem)SecondValueCombo.Items[i]).Content) == Convert.ToDouble(1.0 / ((CITACDIGITYDATA)citacData).DigitZakladni))
                    {
                        SecondValueCombo.SelectedIndex = i;
                        SecondValueCombo.SelectedItem = SecondValueCombo.Items[i];
                        break;
                    }
                    else
                        SecondValueCombo.SelectedIndex = -1;
                }
                
                // The loop body ignores i: for a non-empty combo it simply sets the index to
                // TypPlynomeru, which must lie within the item range.
                for (int i =  0; i < PolynomialCombo.Items.Count; i++)
                    PolynomialCombo.SelectedIndex = (int)citacData.TypPlynomeru;
                    
                LoadInputOptions(citacData);

                // For E3 "Glas" hardware, the scale, direction, unit and extra panels are
                // collapsed and the options and filter rows are shown instead.
                if (JeZarizeniTypHWE3_Glas())
                {
                    ScalePanel.Visibility = System.Windows.Visibility.Collapsed;
                    gbVstupniParametry.Visibility = System.Windows.Visibility.Collapsed;
                    DirectionPanel.Visibility = System.Windows.Visibility.Collapsed;
                    gbVystHodnota.Visibility = System.Windows.Visibility.Collapsed;
                    TabPageJednotky.Visibility = System.Windows.Visibility.Collapsed;
                    ExtraPanel.Visibility = System.Windows.Visibility.Collapsed;
                    spPravdePodobnaHodnotaVstupuDat.Visibility = System.Windows.Visibility.Collapsed;
                    PrimaryTextBox.Visibility = System.Windows.Visibility.Collapsed;
                    SecondaryTextBox.Visibility = System.Windows.Visibility.Collapsed;

                    optionsWrap.Visibility = System.Windows.Visibility.Visible;
                    inputRowPanel.Visibility = System.Windows.Visibility.Visible;
                    spFiltrTvoreniStavuDat.Visibility = System.Windows.Visibility.Visible;

                    // The check box shows the inverse of Bit_Nepretacet.
                    averageExtraCheck.IsChecked = !(((VELICINADATA)citacData).Bit_Nepretacet);

                    UpdateEquationLabel();
                }
                else
                {
                    // Selects the item whose Tag equals PocetCelychMist, with the same
                    // reset-to-minus-one pattern as the value combos.
                    for (int i = 0; i < ModeCombo2.Items.Count; i++)
                    {
                        if (Convert.ToInt32(((ComboBoxItem)ModeCombo2.Items[i]).Tag) == citacData.PocetCelychMist)
                        {
                            ModeCombo2.SelectedIndex = i;
                            break;
                        }
                        else
                            ModeCombo2.SelectedIndex = -1;
                    }
                    
                    // These panels are enabled here because the check below may disable two of
                    // them again. Reversing the order would leave them always enabled.
                    DirectionPanel.IsEnabled = true;
                    gbVstupniParametry.IsEnabled = true;
                    DetailPanel2.IsEnabled = true;


                    UpdateModeOptions(citacData);
                    
                    NastavPoziciPripojenehoZarizeni(citacData);
                    
                    // When the owner's ConstParam is not the E3 kind, ModeCombo follows
                    // Bit_VFVstup (1 when set, else 0), and the input parameter panels are locked.
                    if (!CommonParam.jeKosnt_E3(((OBJEKTDATA)citacData).OwnerTreeStructure.ConstParam))
                    {
                        if (((VELICINADATA)citacData).Bit_VFVstup == true)
                            ModeCombo.SelectedIndex = 1;
                        else
                            ModeCombo.SelectedIndex = 0;

                        gbVstupniParametry.IsEnabled = false;
                        DetailPanel2.IsEnabled = false;
                    }

                    UpdateCounterLabel();

                    // The swap button appears only when the parent is E422 or VPP, or is E3
                    // hardware.
                    if (((OBJEKTDATA)citacData).OwnerTreeNodeStructure.Parent.Tag.Typ.In(new TYP[] { TYP.E422, TYP.VPP }) || CommonParam.jeZarizeniTypHW_E3(((OBJEKTDATA)citacData).OwnerTreeNodeStructure.Parent.Tag))
                    {
                        optionsWrap.Visibility = System.Windows.Visibility.Visible;
                        btnVymenljednot.Visibility = System.Windows.Visibility.Visible;
                        btnVymenljednot.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sVymenaDvouProvoznichObjemu);
                    }

                    // The button is always enabled here, but it is only made visible in PROVOZ
                    // view. The check below can disable it again.
                    btnVypocitavacKonstanty.IsEnabled = true;
                    if (hostWindow.CurrentViewState == AppConstants.ViewMode.PROVOZ)
                        btnVypocitavacKonstanty.Visibility = System.Windows.Visibility.Visible;

                    // When jeOvladaniPristroje holds, the button and scale panel are disabled and
                    // the input panels are hidden, overriding the settings above.
                    if (hostWindow.jeOvladaniPristroje(ParamTree))
                    {
                        btnVypocitavacKonstanty.IsEnabled = false;
                        ScalePanel.IsEnabled = false;
                        gbVstupniParametry.Visibility = System.Windows.Visibility.Collapsed;
                        DirectionPanel.Visibility = System.Windows.Visibility.Collapsed;
                        gbVystHodnota.Visibility = System.Windows.Visibility.Collapsed;
                        TabPageJednotky.Visibility = System.Windows.Visibility.Collapsed;
                        PrimaryTextBox.Visibility = System.Windows.Visibility.Collapsed;
                        SecondaryTextBox.Visibility = System.Windows.Visibility.Collapsed;
                        optionsWrap.Visibility = System.Windows.Visibility.Visible;
                    }

                    SetUnitButtons(((OBJEKTDATA)citacData).Typ, citacData.TypJednotky);
                    
                    // ModeCombo is disabled for M882, M882DVOJ and E422DPP parents. It is also
                    // disabled for VPPDVOJ input 1, for KAMDIFPLYN input 3, and for an odd input
                    // that has a paired counter. Finally, it is disabled when the input is not
                    // below PocetVstupuNamurVF or PocetVstupuWiegandVF and the parent is not VPP.
                    // Example: input 5 with counts 4 and 2 on a non-VPP parent disables it.
                    ModeCombo.IsEnabled = !(((OBJEKTDATA)citacData).Parent.Typ == TYP.M882 || ((OBJEKTDATA)citacData).Parent.Typ == TYP.M882DVOJ || ((OBJEKTDATA)citacData).Parent.Typ == TYP.E422DPP || (((OBJEKTDATA)citacData).Parent.Typ == TYP.VPPDVOJ && ((VELICINADATA)citacData).Vstup == 1) || (((OBJEKTDATA)citacData).Parent.Typ == TYP.KAMDIFPLYN && ((VELICINADATA)citacData).Vstup == 3) || ((VELICINADATA.ExistujeParovyCitacSmerCitac(citacData, false)) && ((VELICINADATA)citacData).Vstup % 2 == 1) || !(((VELICINADATA)citacData).Vstup < ((OBJEKTDATA)citacData).Parent.AttribZarizeni.PocetVstupuNamurVF || ((VELICINADATA)citacData).Vstup < ((OBJEKTDATA)citacData).Parent.AttribZarizeni.PocetVstupuWiegandVF || ((OBJEKTDATA)citacData).Parent.Typ == TYP.VPP));
                    ShowUnitInfo(citacData);
                    
                    UpdateFilterVisibility(citacData);
                }

                UpdateDefaultIndicators();
            }
            else
                ShowNotFound();
        }

        /// <summary>
        /// Hides every panel, puts the not-found text into the output group header, and then
        /// refreshes the access state.
        /// </summary>
        internal void ShowNotFound()
        {
            HideAllPanels();
            OutputGroup.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;

            UpdateAccessState();
        }

        /// <summary>
        /// SourceCombo.Tag gets the fixed type C_KORPOCITADLO, while the difference and tariff
        /// loaders use the record's own Typ. Tag is set before the combo is filled and its address
        /// is selected.
        /// </summary>
        void LoadPulseMeterSettings(CITACKORDATA citacKorData)
        {
            Double zakladna;
            LoadObject(citacKorData);
            UnitsTextBox.Text = citacKorData.Jednotky;
            DecimalsCombo.SelectedIndex = (Int32)citacKorData.Desetiny;
            // zakladna is only an assignment target; the digit base is shown through ToString.
            DigitsTextBox.Text = (zakladna = citacKorData.DigitZakladni).ToString();

            SourceCombo.Tag = TYP.C_KORPOCITADLO;
            PopulateComboBox(0, citacKorData, SourceCombo);
            SelectMatchingAddressType(SourceCombo, citacKorData.AdresaDatCitace);
            UpdateValueLabels(SourceCombo);
        }

        void LoadDifferenceMeterSettings(CITACROZDILDATA citacRozdilData)
        {
            LoadObject(citacRozdilData);
            UnitsTextBox.Text = citacRozdilData.Jednotky;
            DecimalsCombo.SelectedIndex = (Int32)citacRozdilData.Desetiny;

            SourceCombo.Tag = ((OBJEKTDATA)citacRozdilData).Typ;
            PopulateComboBox(0, citacRozdilData, SourceCombo);
            SelectMatchingAddressType(SourceCombo, citacRozdilData.AdresaDatCitace);

            UpdateValueLabels(SourceCombo);

            // Set again after UpdateValueLabels, so the box holds the record's Jednotky when the
            // method returns.
            UnitsTextBox.Text = citacRozdilData.Jednotky;

            gbParametryRozdil.Visibility = System.Windows.Visibility.Visible;
            // At most one radio button ends up checked; a Rozdil value outside these three leaves
            // all of them unchecked.
            SectionZeroRadioButton.IsChecked = citacRozdilData.Rozdil == Telves.Comms.Core.Enums.Rozdil.Citac1minusCitac2;
            SectionTwoRadioButton.IsChecked = citacRozdilData.Rozdil == Telves.Comms.Core.Enums.Rozdil.Citac2minusCitac1;
            SectionOneRadioButton.IsChecked = citacRozdilData.Rozdil == Telves.Comms.Core.Enums.Rozdil.AbsCitac1minusCitac2;
        }

        void LoadTariffMeterSettings(CITACTARIFDATA citacTarifData)
        {
            LoadObject(citacTarifData);
            DecimalsCombo.SelectedIndex = (Int32)citacTarifData.Desetiny;
            UnitsTextBox.Text = citacTarifData.Jednotky;

            SourceCombo.Tag = ((OBJEKTDATA)citacTarifData).Typ;
            PopulateComboBox(0, citacTarifData, SourceCombo);
            SelectMatchingAddressType(SourceCombo, citacTarifData.AdresaDatCitace);

            UpdateValueLabels(SourceCombo);

            // Reassigned after UpdateValueLabels, as in the difference loader.
            UnitsTextBox.Text = citacTarifData.Jednotky;

            spTarifniAdresa.Visibility = System.Windows.Visibility.Visible;
            // Tarif is used directly as the index, so the phase items must follow its numeric
            // order.
            PhaseCombo.SelectedIndex = (int)citacTarifData.Tarif;
        }
    }
}
