/*
 * Fills the window's content area from the loaded ParamTree when the user clicks a communication
 * port toggle or a view button. LoadCommunicationSettings and LoadSelectedView both start with
 * HideAllPanels and make ContentScroller visible. Each then branches on which control raised the
 * event, comparing sender by reference. The matching branch records its index and control in the
 * shared State object: IndexK and ThirdRef for ports, IndexI and FirstRef for views. It copies
 * values from ParamTree.SystemData and ParamTree.ConstParam into controls and shows only the
 * panels that apply, with the private Show* helpers building the temperature, calorific and
 * pressure views.
 */
namespace App.ParamEditor
{
    using static AHoHASP.HASP;
    using CommonCore;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Telves.Comms.Core;
    using static Telves.Comms.Core.Enums;

    public sealed partial class ParameterWindow : Window, IComponentConnector
    {
        /// <summary>
        /// Type code passed to FindObject with instance numbers 0 and 1 in the KeyButton branch;
        /// each result is cast directly to MODEMDATA.
        /// </summary>
        private const TYP ModemObjectType = (TYP) 141;
        /// <summary>
        /// Compared with ConstParam.Typ in the KeyButton branch; a match is one of two conditions
        /// that make SyncCheck visible.
        /// </summary>
        private const TYP SpinDeviceType = (TYP) 144;
        /// <summary>
        /// Type code passed to FindObjectTypCislo in ShowTemperatureSettings; the reference
        /// temperature row is shown only when that lookup finds an object with number 0.
        /// </summary>
        private const TYP ReferenceTemperatureObjectType = (TYP) 156;
        /// <summary>
        /// Selecting this protocol reveals OutputPanel.
        /// </summary>
        private const PROTOCOLS ExtendedProtocol = (PROTOCOLS) 3;
        /// <summary>
        /// Unit group codes passed to FillUnitComboWithSelection in the KeyButton branch. Each unit
        /// combo gets one of these codes together with the unit currently stored in SystemData for
        /// that quantity.
        /// </summary>
        private const UNIT PressureUnit = (UNIT) 2;
        private const UNIT TemperatureUnit = (UNIT) 32;
        private const UNIT EnergyUnit = (UNIT) 144;
        private const UNIT DensityUnit = (UNIT) 192;
        /// <summary>
        /// Used only for EnergyUnitComboBox, together with SystemData.TypVyskaDefaultJednotka; the
        /// pairing comes only from the call order in the KeyButton branch.
        /// </summary>
        private const UNIT DistanceUnit = (UNIT) 161;

        /// <summary>
        /// Click handler shared by the four CommToggle buttons. It unchecks all four toggles and
        /// restores the default row visibility, so only the branch matching sender re-checks one
        /// toggle and adjusts rows. CommToggle1 reads the IR fields; toggles 2 to 4 read the fields
        /// suffixed _0, _1 and _2. All branches write into the same ProtocolModeCombo,
        /// ProtocolCombo and check boxes. If sender matches no toggle, the panel stays in its reset
        /// state and only UpdateIrVisibility runs.
        /// </summary>
        public void LoadCommunicationSettings(object sender, RoutedEventArgs e)
        {
            // HideAllPanels must come before the visibility settings below; calling it afterwards
            // would blank the panel being set up, as happens on purpose when a port is occupied.
            this.HideAllPanels();
            this.ContentScroller.Visibility = Visibility.Visible;
            this.ContentScroller.IsEnabled = true;
            this.CommunicationPanel.Visibility = Visibility.Visible;
            // All toggles are cleared so that the previously chosen port is never left checked
            // next to the new one.
            this.CommToggle1.IsChecked = false;
            this.CommToggle2.IsChecked = false;
            this.CommToggle3.IsChecked = false;
            this.CommToggle4.IsChecked = false;
            this.ModemRow.Visibility = Visibility.Visible;
            // PortOptionsRow depends only on the Umi_ELCOR3 flag of the loaded tree, not on which
            // port was clicked.
            if (this.ParamTree.SystemData.Umi_ELCOR3)
            {
                this.PortOptionsRow.Visibility = Visibility.Visible;
            }
            else
            {
                this.PortOptionsRow.Visibility = Visibility.Collapsed;
            }
            this.AuxiliaryRow1.Visibility = Visibility.Collapsed;
            this.AuxiliaryRow2.Visibility = Visibility.Collapsed;
            this.AuxiliaryRow3.Visibility = Visibility.Collapsed;
            this.restrictionPanel.Visibility = Visibility.Collapsed;
            // The protocol label and row start visible. Only the CommToggle2 branch hides them
            // again, and only when Umi_ELCOR3 is false.
            this.ProtocolLabel.Visibility = Visibility.Visible;
            this.ProtocolOptionsRow.Visibility = Visibility.Visible;
            // The four sender checks are separate if statements, but sender can be only one
            // object, so at most one branch runs.
            if (sender == this.CommToggle1)
            {
                this.ReadButton2.Visibility = Visibility.Collapsed;
                // IndexK (1 to 4) and ThirdRef record the active port in the shared State. The
                // CommToggle3 and CommToggle4 branches set them only when their port is not
                // occupied.
                this.State.IndexK = 1;
                this.State.ThirdRef = this.CommToggle1;
                this.CommToggle1.IsChecked = true;
                // This port hides the modem row. It also builds the speed list with the second
                // Dict_Rychlosti argument true, while the other three ports pass false.
                this.ModemRow.Visibility = Visibility.Collapsed;
                this.hostWindow.FillComboBox(this.ProtocolModeCombo, CommonCore.CommonParam.Dict_Rychlosti(this.ParamTree, true));
                this.hostWindow.SelectItemByTag(this.ProtocolModeCombo, this.ParamTree.SystemData.Rychlost_IRHlavice);
                // The protocol source depends on Umi_ELCOR3: Protokol_IRHlavice when the flag is
                // set, the general Protokol field otherwise. The enum is cast to int before being
                // matched against the ProtocolCombo item tags.
                PROTOCOLS result = this.ParamTree.SystemData.Umi_ELCOR3 ? this.ParamTree.SystemData.Protokol_IRHlavice : this.ParamTree.SystemData.Protokol;
                this.hostWindow.SelectItemByTag(this.ProtocolCombo, (int) result);
                // The three check boxes are shared by all ports, so each branch overwrites them
                // with its own bit fields and nothing from a previously shown port remains.
                this.ProtocolOptionCheck.IsChecked = new bool?(this.ParamTree.SystemData.BitIR_Kryptovat);
                this.ModemOptionCheck1.IsChecked = new bool?(this.ParamTree.SystemData.BitIR_Logovat);
                this.ModemOptionCheck2.IsChecked = new bool?(this.ParamTree.SystemData.BitIR_Nerozoznavat_Adresu);
                this.OutputGroup.Header = CommonCore.Properties.Resources.sNastaveni;
            }
            if (sender == this.CommToggle2)
            {
                // PopulateObjectCombo receives (true, 0) here, (true, 1) for CommToggle3 and
                // (false, 1) for CommToggle4.
                this.PopulateObjectCombo(true, 0);
                this.State.IndexK = 2;
                this.State.ThirdRef = this.CommToggle2;
                this.CommToggle2.IsChecked = true;
                this.hostWindow.FillComboBox(this.ProtocolModeCombo, CommonCore.CommonParam.Dict_Rychlosti(this.ParamTree, false));
                this.hostWindow.SelectItemByTag(this.ProtocolModeCombo, this.ParamTree.SystemData.Rychlost_0);
                this.hostWindow.SelectItemByTag(this.ProtocolCombo, (int) this.ParamTree.SystemData.Protokol_0);
                this.ProtocolOptionCheck.IsChecked = new bool?(this.ParamTree.SystemData.Bit_0_Kryptovat);
                this.ModemOptionCheck1.IsChecked = new bool?(this.ParamTree.SystemData.Bit_0_Logovat);
                this.ModemOptionCheck2.IsChecked = new bool?(this.ParamTree.SystemData.Bit_0_Nerozoznavat_Adresu);
                // FindModemIndex turns the stored Bit_0_Modem value into a combo position.
                // ApplyModemSelection then runs with that selection already in place, so these two
                // lines must stay in this order.
                this.ModemBitComboBox.SelectedIndex = this.FindModemIndex(this.ParamTree.SystemData.Bit_0_Modem);
                this.ApplyModemSelection();
                // With Umi_ELCOR3 the restriction text is refreshed. Without it, the protocol
                // label and row made visible above are collapsed again for this port.
                if (this.ParamTree.SystemData.Umi_ELCOR3)
                {
                    this.UpdateRestrictionText();
                }
                else
                {
                    this.ProtocolLabel.Visibility = Visibility.Collapsed;
                    this.ProtocolOptionsRow.Visibility = Visibility.Collapsed;
                }
                this.OutputGroup.Header = CommonCore.Properties.Resources.sNastaveni;
            }
            if (sender == this.CommToggle3)
            {
                this.CommToggle3.IsChecked = true;
                // When JeZarizeniNaCOM1 is set, the OutputGroup header reports the port and
                // HideAllPanels blanks the content again. State is not written in that case, so
                // IndexK and ThirdRef keep their previous values.
                if (this.ParamTree.JeZarizeniNaCOM1)
                {
                    this.OutputGroup.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.HideAllPanels();
                }
                else
                {
                    this.PopulateObjectCombo(true, 1);
                    this.State.IndexK = 3;
                    this.State.ThirdRef = this.CommToggle3;
                    this.hostWindow.FillComboBox(this.ProtocolModeCombo, CommonCore.CommonParam.Dict_Rychlosti(this.ParamTree, false));
                    this.hostWindow.SelectItemByTag(this.ProtocolModeCombo, this.ParamTree.SystemData.Rychlost_1);
                    this.hostWindow.SelectItemByTag(this.ProtocolCombo, (int) this.ParamTree.SystemData.Protokol_1);
                    this.ProtocolOptionCheck.IsChecked = new bool?(this.ParamTree.SystemData.Bit_1_Kryptovat);
                    this.ModemOptionCheck1.IsChecked = new bool?(this.ParamTree.SystemData.Bit_1_Logovat);
                    this.ModemOptionCheck2.IsChecked = new bool?(this.ParamTree.SystemData.Bit_1_Nerozoznavat_Adresu);
                    this.ModemBitComboBox.SelectedIndex = this.FindModemIndex(this.ParamTree.SystemData.Bit_1_Modem);
                    this.ApplyModemSelection();
                    this.OutputGroup.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }
            // Same flow as CommToggle3, but with JeZarizeniNaCOM2 and the _2 fields; this branch
            // also collapses ReadButton2.
            if (sender == this.CommToggle4)
            {
                this.CommToggle4.IsChecked = true;
                if (this.ParamTree.JeZarizeniNaCOM2)
                {
                    this.OutputGroup.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.HideAllPanels();
                }
                else
                {
                    this.PopulateObjectCombo(false, 1);
                    this.State.IndexK = 4;
                    this.State.ThirdRef = this.CommToggle4;
                    this.ReadButton2.Visibility = Visibility.Collapsed;
                    this.hostWindow.FillComboBox(this.ProtocolModeCombo, CommonCore.CommonParam.Dict_Rychlosti(this.ParamTree, false));
                    this.hostWindow.SelectItemByTag(this.ProtocolModeCombo, this.ParamTree.SystemData.Rychlost_2);
                    this.hostWindow.SelectItemByTag(this.ProtocolCombo, (int) this.ParamTree.SystemData.Protokol_2);
                    this.ProtocolOptionCheck.IsChecked = new bool?(this.ParamTree.SystemData.Bit_2_Kryptovat);
                    this.ModemOptionCheck1.IsChecked = new bool?(this.ParamTree.SystemData.Bit_2_Logovat);
                    this.ModemOptionCheck2.IsChecked = new bool?(this.ParamTree.SystemData.Bit_2_Nerozoznavat_Adresu);
                    this.ModemBitComboBox.SelectedIndex = this.FindModemIndex(this.ParamTree.SystemData.Bit_2_Modem);
                    this.OutputGroup.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }
            // Runs for every sender after the branch has selected a protocol, so OutputPanel
            // follows the protocol just loaded. When no branch set one, it follows the combo's
            // existing selection.
            this.UpdateIrVisibility();
        }
        /// <summary>
        /// Collapses OutputPanel, then shows it again only when ProtocolCombo has a selected item
        /// whose Tag, cast to PROTOCOLS, equals ExtendedProtocol. With no selection the panel stays
        /// collapsed. The cast expects every item to be a ComboBoxItem.
        /// </summary>
        internal void UpdateIrVisibility()
        {
            this.OutputPanel.Visibility = Visibility.Collapsed;
            if ((this.ProtocolCombo.SelectedItem != null) && (ExtendedProtocol == ((PROTOCOLS) ((ComboBoxItem) this.ProtocolCombo.SelectedItem).Tag)))
            {
                this.OutputPanel.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Click handler shared by the view buttons and KeyButton. After the common reset it
        /// compares sender with each button in turn. The matching view branch stores a view number
        /// in State.IndexI and the button in State.FirstRef, then loads the matching object. Most
        /// data branches choose between a pair of Fabric objects by DisableRadio, taking the first
        /// of the pair when it is checked. The KeyButton branch leaves State alone and fills the
        /// system settings panels from SystemData and ConstParam.
        /// </summary>
        public void LoadSelectedView(object sender, RoutedEventArgs e)
        {
            this.HideAllPanels();
            this.ContentScroller.Visibility = Visibility.Visible;
            this.ContentScroller.IsEnabled = true;
            this.ValuePanel.IsEnabled = true;
            // UpdateAccessState runs before any branch, so every view is built on the current
            // access state.
            this.UpdateAccessState();
            if (sender == this.GasViewButton1)
            {
                // The view numbers do not follow button order: gas views 1 and 2, detail views 3
                // and 4, DeviceViewButton1 is 5, DeviceViewButton3 is 6, ApplyButton is 7 and
                // ToolsViewButton is 8.
                this.State.IndexI = 1;
                this.State.FirstRef = this.GasViewButton1;
                this.ShowBaseAndAzcPanels();
                // IsChecked is a bool?, so the comparison with true treats null like unchecked and
                // falls through to CitacSecond.
                if (this.DisableRadio.IsChecked == true)
                {
                    this.LoadMeterSettings(this.Fabric.CitacFirst);
                }
                else
                {
                    this.LoadMeterSettings(this.Fabric.CitacSecond);
                }
            }
            if (sender == this.GasViewButton2)
            {
                this.State.IndexI = 2;
                this.State.FirstRef = this.GasViewButton2;
                this.ShowResultPanels();
                if (this.DisableRadio.IsChecked == true)
                {
                    this.LoadPrepCalculator(this.Fabric.CitacPrepFirst);
                }
                else
                {
                    this.LoadPrepCalculator(this.Fabric.CitacPrepSecond);
                }
            }
            if (sender == this.DeviceViewButton1)
            {
                this.State.IndexI = 5;
                this.State.FirstRef = this.DeviceViewButton1;
                // The header text comes from the clicked button's own content. That content must
                // be a StackPanel whose second child is a Button with a TextBlock as its Content;
                // any other layout makes these casts throw.
                this.OutputGroup.Header = ((TextBlock) ((Button) ((StackPanel) ((Button) sender).Content).Children[1]).Content).Text;
                this.ShowTemperatureSettings();
            }
            if (sender == this.ApplyButton)
            {
                this.State.IndexI = 7;
                this.State.FirstRef = this.ApplyButton;
                this.OutputGroup.Header = ((TextBlock) ((Button) ((StackPanel) ((Button) sender).Content).Children[1]).Content).Text;
                this.ShowCalorificSettings();
            }
            if (sender == this.DeviceViewButton3)
            {
                this.State.IndexI = 6;
                this.State.FirstRef = this.DeviceViewButton3;
                // Here the TextBlock sits inside a Viewbox, so this cast chain differs from the
                // DeviceViewButton1 and ApplyButton branches; ToolsViewButton uses the same
                // Viewbox form.
                this.OutputGroup.Header = ((TextBlock) ((Viewbox) ((Button) ((StackPanel) ((Button) sender).Content).Children[1]).Content).Child).Text;
                this.ShowPressureSettings();
            }
            if (sender == this.DetailsViewButton1)
            {
                this.State.IndexI = 3;
                this.State.FirstRef = this.DetailsViewButton1;
                if (this.DisableRadio.IsChecked == true)
                {
                    this.LoadAnalogHeader(this.Fabric.AnalogFirst);
                }
                else
                {
                    this.LoadAnalogHeader(this.Fabric.AnalogSecond);
                }
            }
            if (sender == this.DetailsViewButton2)
            {
                this.State.IndexI = 4;
                this.State.FirstRef = this.DetailsViewButton2;
                // When the host reports a single analog channel, AnalogThird is shown whatever
                // DisableRadio says and the second analog row is collapsed. Otherwise DisableRadio
                // chooses between AnalogThird and AnalogFourth.
                if (this.hostWindow.UsesSingleAnalogChannel(this.ParamTree))
                {
                    this.LoadAnalogHeader(this.Fabric.AnalogThird);
                    this.AnalogSecondRow.Visibility = Visibility.Collapsed;
                }
                else if (this.DisableRadio.IsChecked == true)
                {
                    this.LoadAnalogHeader(this.Fabric.AnalogThird);
                }
                else
                {
                    this.LoadAnalogHeader(this.Fabric.AnalogFourth);
                }
            }
            if (sender == this.ToolsViewButton)
            {
                this.State.IndexI = 8;
                this.State.FirstRef = this.ToolsViewButton;
                this.DecimalsPanel.Visibility = Visibility.Visible;
                this.OutputGroup.Header = ((TextBlock) ((Viewbox) ((Button) ((StackPanel) ((Button) sender).Content).Children[1]).Content).Child).Text;
                this.ShowStatusPanels();
                if (this.DisableRadio.IsChecked == true)
                {
                    this.LoadCoefficientData(this.Fabric.CoefficientPrepFirst);
                }
                else
                {
                    this.LoadCoefficientData(this.Fabric.CoefficientPrepSecond);
                }
            }
            if (sender == this.KeyButton)
            {
                // SelectedObject is set to the system data object in this branch only.
                this.SelectedObject = this.ParamTree.SystemData;
                // keyText is overwritten only when CultureHelper.JeNemcina is true; otherwise it
                // keeps the text it already has.
                if (CultureHelper.JeNemcina)
                {
                    this.keyText.Text = CommonCore.Properties.Resources.sPopisSystem;
                }
                this.HideTypePanels();
                this.keyPanel.Visibility = Visibility.Visible;
                this.inputTypePanel.Visibility = Visibility.Visible;
                this.flowTypePanel.Visibility = Visibility.Visible;
                this.StatusPanel.Visibility = Visibility.Collapsed;
                // The encoder, wiegand and namur panels appear only in Service view. The counter
                // type panel also needs the host to report that the counter type is not fixed.
                if (this.hostWindow.CurrentViewState == AppConstants.ViewMode.Service)
                {
                    if (!this.hostWindow.IsCounterTypeFixed(this.ParamTree))
                    {
                        this.counterTypePanel.Visibility = Visibility.Visible;
                    }
                    this.encoderPanel.Visibility = Visibility.Visible;
                    this.wiegandPanel.Visibility = Visibility.Visible;
                    this.namurPanel.Visibility = Visibility.Visible;
                }
                this.KeyTextBox.Text = this.ParamTree.SystemData.NazevStanice;
                // KeyValueTextBox must be filled before the next line, which builds the header
                // from the current contents of both text boxes.
                this.KeyValueTextBox.Text = string.Format(StringLookup.Get(-787171211), this.ParamTree.ConstParam.VyrobniCisloPristroje);
                this.OutputGroup.Header = this.KeyTextBox.Text + StringLookup.Get(-787202882) + this.KeyValueTextBox.Text + StringLookup.Get(-787188641);
                this.copyKeyImage.ToolTip = this.hostWindow.BuildErrorPanel(StringLookup.Get(-787171224) + CommonCore.Properties.Resources.sVyrobniC + StringLookup.Get(-787203483));
                this.copyInfoImage.ToolTip = this.hostWindow.BuildErrorPanel(StringLookup.Get(-787171224) + CommonCore.Properties.Resources.sVyrobniC + StringLookup.Get(-787203483));
                // Each billing archive and switch-time combo is set from its stored SystemData
                // value through SelectComboItemByTag; the switch cause enum is cast to byte before
                // the lookup.
                this.SelectComboItemByTag(this.ConstantACombo, this.ParamTree.SystemData.ArchivFakturaceDen);
                this.SelectComboItemByTag(this.ConstantBCombo, this.ParamTree.SystemData.ArchivFakturaceMesic);
                this.SelectComboItemByTag(this.BillingPeriodCombo, this.ParamTree.SystemData.ArchivFakturacePerioda);
                this.SelectComboItemByTag(this.MinuteCombo, this.ParamTree.SystemData._CasPrepnutiFakturaceMin);
                this.SelectComboItemByTag(this.DayCombo, this.ParamTree.SystemData._CasPrepnutiFakturaceHod);
                this.SelectComboItemByTag(this.ConstantCCombo, this.ParamTree.SystemData._CasPrepnutiFakturaceDen);
                this.SelectComboItemByTag(this.ConstantDCombo, this.ParamTree.SystemData._CasPrepnutiFakturaceMes);
                this.SelectComboItemByTag(this.YearCombo, this.ParamTree.SystemData._CasPrepnutiFakturaceRok);
                this.SelectComboItemByTag(this.DateTimeTypeCombo, (byte) this.ParamTree.SystemData.PricinaPrepnutiFakturace);
                // Two objects of ModemObjectType, numbers 0 and 1, are looked up, and each one
                // drives one DateOptionCheck box. The direct cast means any object found must be
                // MODEMDATA.
                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modemdata = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) this.FindObject(this.ParamTree, ModemObjectType, 0);
                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modemdata2 = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) this.FindObject(this.ParamTree, ModemObjectType, 1);
                // A missing object disables its check box instead of unchecking it, so IsChecked
                // keeps whatever value it had before.
                if (modemdata != null)
                {
                    this.DateOptionCheck1.IsChecked = new bool?(modemdata.Bit_PosilatFaktArchiv);
                }
                else
                {
                    this.DateOptionCheck1.IsEnabled = false;
                }
                if (modemdata2 != null)
                {
                    this.DateOptionCheck2.IsChecked = new bool?(modemdata2.Bit_PosilatFaktArchiv);
                }
                else
                {
                    this.DateOptionCheck2.IsEnabled = false;
                }
                this.UpdateDetailsVisibility();
                // Linear search for the HourCombo item whose tag equals PlynarenskaHodina.
                // Convert.ToInt32 lets tags of any numeric type match. With no match,
                // SelectedIndex is left unchanged. The DST, date format, seconds, period and
                // switch-meaning loops below follow the same pattern with their own tag types.
                for (int i = 0; i < this.HourCombo.Items.Count; i++)
                {
                    if (Convert.ToInt32(((ComboBoxItem) this.HourCombo.Items[i]).Tag) == this.ParamTree.SystemData.PlynarenskaHodina)
                    {
                        this.HourCombo.SelectedIndex = i;
                        break;
                    }
                }
                this.hourInfoImage.ToolTip = this.hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sHelpPlynHodina);
                for (int i = 0; i < this.DstCombo.Items.Count; i++)
                {
                    if (((REGIONDST) ((ComboBoxItem) this.DstCombo.Items[i]).Tag) == this.ParamTree.SystemData.RegionDST)
                    {
                        this.DstCombo.SelectedIndex = i;
                        break;
                    }
                }
                // Both panels are collapsed first and reopened only when UmiUpravyUS_JednoTlacitko
                // is set, so a tree without that flag never shows them.
                this.dateFormatPanel.Visibility = Visibility.Collapsed;
                this.inputOptionPanel4.Visibility = Visibility.Collapsed;
                if (this.ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                {
                    this.dateFormatPanel.Visibility = Visibility.Visible;
                    this.inputOptionPanel4.Visibility = Visibility.Visible;
                    for (int i = 0; i < this.DateFormatCombo.Items.Count; i++)
                    {
                        if (((FORMATDST) ((ComboBoxItem) this.DateFormatCombo.Items[i]).Tag) == this.ParamTree.SystemData.DateFormat)
                        {
                            this.DateFormatCombo.SelectedIndex = i;
                            break;
                        }
                    }
                }
                this.TimeZoneTextBox.Text = this.ParamTree.SystemData.PosunGMT.ToString();
                this.dstText.Text = CommonCore.Properties.Resources.sPosunCasuFormat + StringLookup.Get(-787203904) + CommonCore.Properties.Resources.sPlynHodina.ToLower();
                this.hostWindow.SelectItemByTag(this.LanguageCombo, this.ParamTree.SystemData.JazykPristroje);
                this.hostWindow.SelectItemByTag(this.RegionCombo, (int) this.ParamTree.SystemData.RegionPouziti);
                // Each unit combo receives its unit group constant and the default unit currently
                // stored for that quantity.
                this.FillUnitComboWithSelection(this.PressureUnitComboBox, PressureUnit, this.ParamTree.SystemData.TypTlakDefaultJednotka);
                this.FillUnitComboWithSelection(this.TemperatureUnitComboBox, TemperatureUnit, this.ParamTree.SystemData.TypTeplotaDefaultJednotka);
                this.FillUnitComboWithSelection(this.CombustionHeatUnitComboBox, EnergyUnit, this.ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
                this.FillUnitComboWithSelection(this.BoilerWaterUnitComboBox, DensityUnit, this.ParamTree.SystemData.TypHutnotaDefaultJednotka);
                this.FillUnitComboWithSelection(this.EnergyUnitComboBox, DistanceUnit, this.ParamTree.SystemData.TypVyskaDefaultJednotka);
                // WriteStatusInlines takes a target text block and two label/value pairs. Lines
                // that carry only one value pass empty strings for the second pair.
                this.WriteStatusInlines(this.infoTextA, CommonCore.Properties.Resources.sEnergieBaterie, string.Format(StringLookup.Get(-787171233), this.ParamTree.ConstParam.ZbyvaKapacitaBaterie), "", "");
                this.WriteStatusInlines(this.infoTextB, CommonCore.Properties.Resources.sPocetZaznamuDenni, this.ParamTree.SystemData.PocetZaznamuArchivuDen.ToString(), "", "");
                // Device details appear only when HaspInfo.jeTovarniKlic is set and the view state
                // is not Basic. Otherwise infoPanel2 is collapsed and its text blocks are not
                // refreshed.
                if (HaspInfo.jeTovarniKlic && (this.hostWindow.CurrentViewState != AppConstants.ViewMode.Basic))
                {
                    this.infoPanel2.Visibility = Visibility.Visible;
                    // The three build stamps are converted to DateTime once and formatted into
                    // detailText6 to detailText8 below.
                    DateTime time = this.ParamTree.ConstParam.BuildLOADER.GetDateTime();
                    DateTime time2 = this.ParamTree.ConstParam.BuildSW.GetDateTime();
                    DateTime time3 = this.ParamTree.ConstParam.BuildMetrolog.GetDateTime();
                    this.WriteStatusInlines(this.infoTextC, StringLookup.Get(-787171255), this.GetVersionText(), "", "");
                    // The oem value is compared with the number of OEM_Version names. Above that
                    // count a fixed lookup string is shown instead of reading
                    // AppConstants.OemNames. For example, with 5 names, an oem of 6 takes this
                    // branch and an oem of 2 reads OemNames[2].
                    if (Convert.ToInt32(this.ParamTree.ConstParam.oem) > Enum.GetNames(typeof(OEM_Version)).Length)
                    {
                        this.WriteStatusInlines(this.infoTextD, StringLookup.Get(-787171298), StringLookup.Get(-787171314), "", "");
                    }
                    else
                    {
                        this.WriteStatusInlines(this.infoTextD, StringLookup.Get(-787171298), AppConstants.OemNames[(int) this.ParamTree.ConstParam.oem], "", "");
                    }
                    this.WriteStatusInlines(this.infoTextE, StringLookup.Get(-787171077), string.Format(StringLookup.Get(-787171211), this.ParamTree.ConstParam.VyrobniCisloDesky), StringLookup.Get(-787171120), this.ParamTree.ConstParam.VerzeHW.ToString());
                    this.WriteStatusInlines(this.detailText1, StringLookup.Get(-787171135), string.Format(StringLookup.Get(-787214037), this.ParamTree.ConstParam.Periferie), StringLookup.Get(-787171151), this.ParamTree.ConstParam.Modifikace.ToString());
                    this.WriteStatusInlines(this.detailText2, StringLookup.Get(-787171168), string.Format(StringLookup.Get(-787171211), this.ParamTree.ConstParam.VyrobniCisloBaterie), StringLookup.Get(-787171467), string.Format(StringLookup.Get(-787171516), this.ParamTree.ConstParam.TypBaterie));
                    this.WriteStatusInlines(this.detailText3, StringLookup.Get(-787171536), string.Format(StringLookup.Get(-787171211), this.ParamTree.ConstParam.VyrobniCisloBaterieModemu), StringLookup.Get(-787171581), string.Format(StringLookup.Get(-787171516), this.ParamTree.ConstParam.TypBaterieModemu));
                    this.WriteStatusInlines(this.detailText4, StringLookup.Get(-787204421), this.ParamTree.ConstParam.VariantaPristroje.ToString(), "", "");
                    this.WriteStatusInlines(this.detailText5, StringLookup.Get(-787171334), this.ParamTree.ConstParam.display.ToString(), "", "");
                    this.WriteStatusInlines(this.detailText6, StringLookup.Get(-787171352), string.Format(StringLookup.Get(-787171391), time), "", "");
                    this.WriteStatusInlines(this.detailText7, StringLookup.Get(-787171404), string.Format(StringLookup.Get(-787171391), time2), "", "");
                    this.WriteStatusInlines(this.detailText8, StringLookup.Get(-787171447), string.Format(StringLookup.Get(-787171391), time3), "", "");
                    this.WriteStatusInlines(this.detailText9, StringLookup.Get(-787171740), string.Format(StringLookup.Get(-787171754), this.ParamTree.StrktParametru.CRC), "", "");
                    this.WriteStatusInlines(this.detailText10, StringLookup.Get(-787171775), string.Format(StringLookup.Get(-787171754), this.ParamTree.ConstParam.CRCPARAMETRU), "", "");
                }
                else
                {
                    this.infoPanel2.Visibility = Visibility.Collapsed;
                }
                // When jeGalrivanFW returns true, the menu password option is hidden and its check
                // box is not loaded.
                if (CommonCore.CommonParam.jeGalrivanFW(this.ParamTree))
                {
                    this.inputOptionPanel1.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.inputOptionImage1.ToolTip = this.hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sHelpMenuHeslo);
                    this.inputOptionPanel1.Visibility = Visibility.Visible;
                    this.InputOptionCheck1.IsChecked = new bool?(this.ParamTree.SystemData.Bit_ChranitMenuHeslem);
                }
                // SyncCheck is offered when the tree has UmiSpinPlynTarif or when its Typ equals
                // SpinDeviceType; either condition alone is enough.
                if (this.ParamTree.ConstParam.UmiSpinPlynTarif || (this.ParamTree.ConstParam.Typ == SpinDeviceType))
                {
                    this.syncLabel.Visibility = Visibility.Visible;
                    this.SyncCheck.Visibility = Visibility.Visible;
                    this.SyncCheck.IsChecked = new bool?(this.ParamTree.SystemData.Bit_PlynarenskaHodinaBezLC);
                }
                else
                {
                    this.syncLabel.Visibility = Visibility.Collapsed;
                    this.SyncCheck.Visibility = Visibility.Collapsed;
                }
                for (int i = 0; i < this.SecondsCombo.Items.Count; i++)
                {
                    if (Convert.ToInt32(((ComboBoxItem) this.SecondsCombo.Items[i]).Tag) == this.ParamTree.SystemData.CasHlavnihoMenu)
                    {
                        this.SecondsCombo.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < this.NeverPeriodCombo.Items.Count; i++)
                {
                    if (Convert.ToInt32(((ComboBoxItem) this.NeverPeriodCombo.Items[i]).Tag) == this.ParamTree.SystemData.CasIRHlavice)
                    {
                        this.NeverPeriodCombo.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < this.SwitchMeaningCombo.Items.Count; i++)
                {
                    if (((PREPINAC) ((ComboBoxItem) this.SwitchMeaningCombo.Items[i]).Tag) == this.ParamTree.SystemData.Bit_VyznamPrepinace)
                    {
                        this.SwitchMeaningCombo.SelectedIndex = i;
                        break;
                    }
                }
                // CounterTypeCombo is repopulated before any selection. If Umi_RolovatDisplay is
                // set, the first loop pass selects index 1 or 0 from Bit_RolovatDisplay and exits.
                // Otherwise SelectMatchingAddressType runs once per item with AdresaBituChybaSite.
                // An empty combo skips both.
                this.PopulateComboBox(0, this.ParamTree.SystemData, this.CounterTypeCombo);
                for (int i = 0; i < this.CounterTypeCombo.Items.Count; i++)
                {
                    if (this.ParamTree.SystemData.Umi_RolovatDisplay)
                    {
                        this.CounterTypeCombo.SelectedIndex = this.ParamTree.SystemData.Bit_RolovatDisplay ? 1 : 0;
                        break;
                    }
                    this.SelectMatchingAddressType(this.CounterTypeCombo, this.ParamTree.SystemData.AdresaBituChybaSite);
                }
                this.UpdateSchemaButtons();
                this.inputOptionPanel3.Visibility = Visibility.Collapsed;
                // The extended display option needs IsExtended, which BindData sets when display
                // is 0, and an iVerzeSW of at least 1.16; a tree reporting 1.15 keeps the panel
                // collapsed.
                if (this.IsExtended && (this.ParamTree.ConstParam.iVerzeSW >= 1.16))
                {
                    this.inputOptionImage3.ToolTip = this.hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sNapovedaRozsireneZobrazeni);
                    this.inputOptionPanel3.Visibility = Visibility.Visible;
                    this.InputOptionCheck3.IsChecked = new bool?(this.ParamTree.SystemData.Bit1_RozsireneHlavniZobrazeni);
                }
                // inputOptionPanel4 is collapsed again and reopened under the same
                // UmiUpravyUS_JednoTlacitko condition as above. This time InputOptionCheck4 is
                // also loaded and enabled only when CanUseSingleButton allows it.
                this.inputOptionPanel4.Visibility = Visibility.Collapsed;
                if (this.ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
                {
                    this.inputOptionPanel4.Visibility = Visibility.Visible;
                    this.InputOptionCheck4.IsChecked = new bool?(this.ParamTree.SystemData.Bit1_OvladaniJednimTlacitkem);
                    this.InputOptionCheck4.IsEnabled = this.CanUseSingleButton();
                }
                if (this.ParamTree.SystemData.Umi_ELCOR3)
                {
                    this.ExtraUnitRow.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ExtraUnitRow.Visibility = Visibility.Collapsed;
                }
                this.UpdateSystemNameVisibility();
                // This method only ever makes ExtendedSystemRow visible; it does not collapse the
                // row when Umi_ELCOR3 is false.
                if (this.ParamTree.SystemData.Umi_ELCOR3)
                {
                    this.ExtendedSystemRow.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Shows the temperature panel. When an object of ReferenceTemperatureObjectType with
        /// number 0 exists, it also shows the reference row with VztaznaTeplota1 and
        /// VztaznaTeplota2. It then runs RefreshDisplay, UpdateCompositionItems and ApplyNormMode
        /// in that order, so the norm mode is applied after the composition items are updated.
        /// </summary>
        private void ShowTemperatureSettings()
        {
            this.TemperaturePanel.Visibility = Visibility.Visible;
            if (this.ParamTree.FindObjectTypCislo(ReferenceTemperatureObjectType, 0) != null)
            {
                this.ReferenceTemperatureRow.Visibility = Visibility.Visible;
                this.correctionText.Text = CommonCore.Properties.Resources.sTemperature + StringLookup.Get(-787171788);
                this.CorrectionTextBox1.Text = this.ParamTree.SystemData.VztaznaTeplota1.ToString();
                this.CorrectionTextBox2.Text = this.ParamTree.SystemData.VztaznaTeplota2.ToString();
            }
            this.StatusPanel.Visibility = Visibility.Collapsed;
            this.RefreshDisplay();
            this.UpdateCompositionItems();
            this.ApplyNormMode();
        }

        private void ShowCalorificSettings()
        {
            this.StatusPanel.Visibility = Visibility.Collapsed;
            this.MidRow.Visibility = Visibility.Visible;
            this.CalorificTextBox.Text = string.Format(StringLookup.Get(-787214132), (Convert.ToDouble(this.ParamTree.SystemData.SpalneTeplo.ToString()) * Constants.DigitJednotek[this.ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) + Constants.OffsetJednotek[this.ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
            this.CalorificConditionBox.SelectedIndex = (int) this.ParamTree.SystemData.PodminkyProSpalneTeplo;
        }

        /// <summary>
        /// Shows barometric pressure and altitude in their default units, each converted by value ×
        /// DigitJednotek[unit] + OffsetJednotek[unit]. For example, a stored pressure of 1013 with
        /// factor 1 and offset 0 shows as 1013, formatted with the lookup format string. Finally
        /// UpdateAnswerPanel receives whatever input FindInputWithVstup3 returns for the tree.
        /// </summary>
        private void ShowPressureSettings()
        {
            double num = Convert.ToDouble((this.ParamTree.SystemData.BarometrickyTlak * Constants.DigitJednotek[this.ParamTree.SystemData.TypTlakDefaultJednotka]) + Constants.OffsetJednotek[this.ParamTree.SystemData.TypTlakDefaultJednotka]);
            this.BarometricPressureRow.Visibility = Visibility.Visible;
            this.AltitudeRow.Visibility = Visibility.Visible;
            this.StatusPanel.Visibility = Visibility.Collapsed;
            this.BarometricPressureBox.Text = num.ToString(StringLookup.Get(-787171808));
            this.ValueTextBoxB.Text = string.Format(StringLookup.Get(-787171793), (this.ParamTree.SystemData.Vyska * Constants.DigitJednotek[this.ParamTree.SystemData.TypVyskaDefaultJednotka]) + Constants.OffsetJednotek[this.ParamTree.SystemData.TypVyskaDefaultJednotka]);
            this.UpdateAnswerPanel(this.hostWindow.FindInputWithVstup3(this.ParamTree));
        }
    }
}
