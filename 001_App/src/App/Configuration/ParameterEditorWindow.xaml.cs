/*
 * Event handlers for the parameter editor window. They react to clicks on setup buttons,
 * communication-port toggles and channel tabs, and fill the window's controls from the loaded
 * parameter tree. Each handler follows the same order: reset panel visibility, compare sender with
 * the known controls, record the choice in editState, then copy values from Tree.SystemData and
 * Tree.ConstParam into combos, boxes and check boxes, mostly through hostWindow helpers.
 * ModeRadio183 decides whether the first or the second set of Filter objects is loaded. Private
 * Show* helpers fill the temperature, calorific and pressure detail panels. UpdateProtocolPanel
 * shows or hides the option panel that depends on the selected protocol.
 */
#pragma warning disable 1591

namespace App.Configuration {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    
    
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Handles a click on any setup button. The sender checks are separate ifs, not else-ifs,
        /// so every branch is tested and the one whose control equals sender runs. A sender that
        /// matches none of them still gets the common reset and the visible scroll area.
        /// editState.SelectedIndex1 and Object1 record which button was clicked.
        /// </summary>
        public void OnSetupItemClick(object sender, RoutedEventArgs e) {
            // Every panel is collapsed before the branch for the clicked button makes its own
            // panels visible again, so panels from an earlier selection never stay shown.
            this.CollapseAllPanels();
            this.ScrollArea.Visibility = System.Windows.Visibility.Visible;
            this.ScrollArea.IsEnabled = true;
            this.Panel220.IsEnabled = true;
            // Runs before the branch-specific code, so summary visibility is set from the state
            // the reset left behind, not from the panels the branch opens afterwards.
            this.UpdateSummaryVisibility();
            if ((sender == this.ActionButton54)) {
                this.editState.SelectedIndex1 = 1;
                this.editState.Object1 = this.ActionButton54;
                this.ShowBasicPanels();
                // Both operands are bool and the single & evaluates both. The result is true only
                // when IsChecked is true. Null and false both fall to the else branch, which loads
                // the second counter.
                if (this.ModeRadio183.IsChecked.GetValueOrDefault() == true & this.ModeRadio183.IsChecked.HasValue) {
                    this.LoadMeter(this.Filter.Counter1);
                }
                else {
                    this.LoadMeter(this.Filter.Counter2);
                }
            }
            if ((sender == this.ActionButton55)) {
                this.editState.SelectedIndex1 = 2;
                this.editState.Object1 = this.ActionButton55;
                this.ShowStatusPanels();
                if (this.ModeRadio183.IsChecked.GetValueOrDefault() == true & this.ModeRadio183.IsChecked.HasValue) {
                    // Same radio rule as for the meter: a checked ModeRadio183 picks
                    // CounterConverter1, and an unchecked or null radio picks CounterConverter2.
                    this.LoadConversionCounter(this.Filter.CounterConverter1);
                }
                else {
                    this.LoadConversionCounter(this.Filter.CounterConverter2);
                }
            }
            if ((sender == this.ActionButton58)) {
                this.editState.SelectedIndex1 = 5;
                this.editState.Object1 = this.ActionButton58;
                // Reads the header text out of the clicked button's visual content. The button's
                // Content must be a StackPanel whose second child is a Button whose Content is a
                // TextBlock. A different layout throws InvalidCastException, and fewer than two
                // children throws ArgumentOutOfRangeException.
                this.DetailGroup.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Text;
                this.ShowTemperatureSettings();
            }
            if ((sender == this.ActionButton)) {
                this.editState.SelectedIndex1 = 7;
                this.editState.Object1 = this.ActionButton;
                this.DetailGroup.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Text;
                this.ShowCalorificSettings();
            }
            if ((sender == this.ActionButton61)) {
                this.editState.SelectedIndex1 = 6;
                this.editState.Object1 = this.ActionButton61;
                // Same header lookup as for the temperature button, except that here the inner
                // button's Content is a Viewbox and the TextBlock is that Viewbox's Child.
                this.DetailGroup.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Viewbox)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Child)).Text;
                this.ShowPressureSettings();
            }
            if ((sender == this.ActionButton63)) {
                this.editState.SelectedIndex1 = 3;
                this.editState.Object1 = this.ActionButton63;
                // Unlike most branches, this one has no Show* call and sets no header. Its only
                // work is loading Analog1 or Analog2 according to the radio.
                if (this.ModeRadio183.IsChecked.GetValueOrDefault() == true & this.ModeRadio183.IsChecked.HasValue) {
                    this.LoadAnalogInput(this.Filter.Analog1);
                }
                else {
                    this.LoadAnalogInput(this.Filter.Analog2);
                }
            }
            if ((sender == this.ActionButton64)) {
                this.editState.SelectedIndex1 = 4;
                this.editState.Object1 = this.ActionButton64;
                // On devices where HasFixedAnalogInputs is true, Analog3 is loaded whatever the
                // radio says, and Panel375 is hidden. Otherwise the radio chooses between Analog3
                // and Analog4.
                if (this.hostWindow.HasFixedAnalogInputs(this.Tree)) {
                    this.LoadAnalogInput(this.Filter.Analog3);
                    this.Panel375.Visibility = System.Windows.Visibility.Collapsed;
                }
                else {
                    if (this.ModeRadio183.IsChecked.GetValueOrDefault() == true & this.ModeRadio183.IsChecked.HasValue) {
                        this.LoadAnalogInput(this.Filter.Analog3);
                    }
                    else {
                        this.LoadAnalogInput(this.Filter.Analog4);
                    }
                }
            }
            if ((sender == this.ActionButton66)) {
                this.editState.SelectedIndex1 = 8;
                this.editState.Object1 = this.ActionButton66;
                // Panel242 is made visible here, after the reset, and only for this button.
                this.Panel242.Visibility = System.Windows.Visibility.Visible;
                this.DetailGroup.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Viewbox)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Child)).Text;
                this.ShowDetailPanels();
                if (this.ModeRadio183.IsChecked.GetValueOrDefault() == true & this.ModeRadio183.IsChecked.HasValue) {
                    this.LoadCoefficientEditor(this.Filter.CoefficientConverter1);
                }
                else {
                    this.LoadCoefficientEditor(this.Filter.CoefficientConverter2);
                }
            }
            // The system button fills the largest group of controls. It sets SelectedObject to the
            // tree's SystemData and copies billing, time, unit, display and device-information
            // values into their controls.
            if ((sender == this.ActionButton465)) {
                this.SelectedObject = this.Tree.SystemData;
                // The description text is replaced only when the JeNemcina flag is true. Otherwise
                // InfoText466 keeps whatever text it already had.
                if (CommonCore.CultureHelper.JeNemcina) {
                    this.InfoText466.Text = CommonCore.Properties.Resources.sPopisSystem;
                }
                this.CollapseUnusedPanels();
                this.Panel463.Visibility = System.Windows.Visibility.Visible;
                this.Panel488.Visibility = System.Windows.Visibility.Visible;
                this.Panel490.Visibility = System.Windows.Visibility.Visible;
                this.Panel182.Visibility = System.Windows.Visibility.Collapsed;
                // These panels appear only at Expert access. Panel531 is additionally held back on
                // devices that IsRestrictedDevice reports as restricted.
                if ((this.hostWindow.CurrentAccess == ViewModes.AccessLevel.Expert)) {
                    if (!this.hostWindow.IsRestrictedDevice(this.Tree)) {
                        this.Panel531.Visibility = System.Windows.Visibility.Visible;
                    }
                    this.Panel533.Visibility = System.Windows.Visibility.Visible;
                    this.Panel535.Visibility = System.Windows.Visibility.Visible;
                    this.Panel537.Visibility = System.Windows.Visibility.Visible;
                }
                this.StationNameBox.Text = this.Tree.SystemData.NazevStanice;
                // The serial number goes through a looked-up format string. The header on the next
                // line is then built from the station name and this already formatted serial text,
                // so it has to be set after DeskSerialText.
                this.DeskSerialText.Text = string.Format(ResourceStrings.Get(-103229824), this.Tree.ConstParam.VyrobniCisloPristroje);
                this.DetailGroup.Header = (this.StationNameBox.Text + (ResourceStrings.Get(-103267996) + (this.DeskSerialText.Text + ResourceStrings.Get(-103279167))));
                // Both images get the same tooltip, built from resource text around sVyrobniC.
                // Each call to CreateErrorBanner produces its own banner object.
                this.DeskSerialImage.ToolTip = this.hostWindow.CreateErrorBanner((ResourceStrings.Get(-103229801) + (CommonCore.Properties.Resources.sVyrobniC + ResourceStrings.Get(-103266764))));
                this.DeskCodeImage.ToolTip = this.hostWindow.CreateErrorBanner((ResourceStrings.Get(-103229801) + (CommonCore.Properties.Resources.sVyrobniC + ResourceStrings.Get(-103266764))));
                // Each stored billing value selects the combo item whose Tag matches it, through
                // SelectComboItemByTag. PricinaPrepnutiFakturace is cast to byte first so it is
                // compared as a byte value.
                this.SelectComboItemByTag(this.ChoiceBox520, this.Tree.SystemData.ArchivFakturaceDen);
                this.SelectComboItemByTag(this.ChoiceBox521, this.Tree.SystemData.ArchivFakturaceMesic);
                this.SelectComboItemByTag(this.BillingPeriodCombo, this.Tree.SystemData.ArchivFakturacePerioda);
                this.SelectComboItemByTag(this.ChoiceBox523, this.Tree.SystemData._CasPrepnutiFakturaceMin);
                this.SelectComboItemByTag(this.ChoiceBox524, this.Tree.SystemData._CasPrepnutiFakturaceHod);
                this.SelectComboItemByTag(this.ChoiceBox525, this.Tree.SystemData._CasPrepnutiFakturaceDen);
                this.SelectComboItemByTag(this.ChoiceBox526, this.Tree.SystemData._CasPrepnutiFakturaceMes);
                this.SelectComboItemByTag(this.ChoiceBox527, this.Tree.SystemData._CasPrepnutiFakturaceRok);
                this.SelectComboItemByTag(this.ChoiceBox528, ((byte)(this.Tree.SystemData.PricinaPrepnutiFakturace)));
                // FindObject is asked for the modem-data object with index 0 and then with index
                // 1. Either one may be absent, in which case the cast yields null.
                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA firstModem = ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.FindObject(this.Tree, Telves.Comms.Core.Enums.TYP.TYP_0x8D_MODEMDATA, 0)));
                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA secondModem = ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.FindObject(this.Tree, Telves.Comms.Core.Enums.TYP.TYP_0x8D_MODEMDATA, 1)));
                if ((firstModem != null)) {
                    this.OptionCheck529.IsChecked = firstModem.Bit_PosilatFaktArchiv;
                }
                else {
                    // When no modem exists, the check box is only disabled. IsChecked is not
                    // reset, so it keeps the value it had before.
                    this.OptionCheck529.IsEnabled = false;
                }
                if ((secondModem != null)) {
                    this.OptionCheck530.IsChecked = secondModem.Bit_PosilatFaktArchiv;
                }
                else {
                    this.OptionCheck530.IsEnabled = false;
                }
                this.UpdateAdvancedPanel();
                this.hostWindow.SelectMatchingItem(this.ChoiceBox512, this.Tree.SystemData.PlynarenskaHodina);
                this.StatusIcon513.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sHelpPlynHodina);
                this.hostWindow.SelectMatchingItem(this.ChoiceBox508, ((int)(this.Tree.SystemData.RegionDST)));
                // Panel510 and Panel548 are collapsed first and shown again only when
                // UmiUpravyUS_JednoTlacitko is set, which also fills the date-format combo.
                this.Panel510.Visibility = System.Windows.Visibility.Collapsed;
                this.Panel548.Visibility = System.Windows.Visibility.Collapsed;
                if (this.Tree.ConstParam.UmiUpravyUS_JednoTlacitko) {
                    this.Panel510.Visibility = System.Windows.Visibility.Visible;
                    this.Panel548.Visibility = System.Windows.Visibility.Visible;
                    this.hostWindow.SelectMatchingItem(this.ChoiceBox511, ((int)(this.Tree.SystemData.DateFormat)));
                }
                this.CodeBox4.Text = this.Tree.SystemData.PosunGMT.ToString();
                // The label is assembled from the time-shift format text, a looked-up separator,
                // and sPlynHodina converted to lower case.
                this.InfoText507.Text = (CommonCore.Properties.Resources.sPosunCasuFormat + (ResourceStrings.Get(-103266925) + CommonCore.Properties.Resources.sPlynHodina.ToLower()));
                this.hostWindow.SelectMatchingItem(this.ChoiceBox487, this.Tree.SystemData.JazykPristroje);
                this.hostWindow.SelectMatchingItem(this.ChoiceBox485, ((int)(this.Tree.SystemData.RegionPouziti)));
                // Each unit combo is filled for one unit type and preselects that type's stored
                // default unit. The same defaults drive the conversions in ShowCalorificSettings
                // and ShowPressureSettings.
                this.FillUnitCombo(this.ChoiceBox497, Telves.Comms.Core.Enums.UNIT.TYP_0x02_TLAK, this.Tree.SystemData.TypTlakDefaultJednotka);
                this.FillUnitCombo(this.ChoiceBox499, Telves.Comms.Core.Enums.UNIT.TYP_0x20_TEPLOTA, this.Tree.SystemData.TypTeplotaDefaultJednotka);
                this.FillUnitCombo(this.CalorificUnitCombo, Telves.Comms.Core.Enums.UNIT.TYP_0x90_SPALNE_TEPLO, this.Tree.SystemData.TypSpalneTeploDefaultJednotka);
                this.FillUnitCombo(this.DensityUnitCombo, Telves.Comms.Core.Enums.UNIT.TYP_0xC0_HUTNOTA, this.Tree.SystemData.TypHutnotaDefaultJednotka);
                this.FillUnitCombo(this.ChoiceBox505, Telves.Comms.Core.Enums.UNIT.TYP_0xA1_VYSKA, this.Tree.SystemData.TypVyskaDefaultJednotka);
                // WriteTitleRuns takes a title, a value and an optional second title and value.
                // Empty strings are passed when only one pair is needed.
                this.WriteTitleRuns(this.InfoText550, CommonCore.Properties.Resources.sEnergieBaterie, string.Format(ResourceStrings.Get(-103229722), this.Tree.ConstParam.ZbyvaKapacitaBaterie), string.Empty, string.Empty);
                this.WriteTitleRuns(this.InfoText551, CommonCore.Properties.Resources.sPocetZaznamuDenni, this.Tree.SystemData.PocetZaznamuArchivuDen.ToString(), string.Empty, string.Empty);
                // Build and hardware details are shown only when jeTovarniKlic is true and
                // CurrentAccess is not the enum's zero value. In every other case Panel552 is
                // collapsed and its texts are left untouched.
                if ((AHoHASP.HASP.HaspInfo.jeTovarniKlic && (0 != ((int)(this.hostWindow.CurrentAccess))))) {
                    this.Panel552.Visibility = System.Windows.Visibility.Visible;
                    System.DateTime loaderBuild = this.Tree.ConstParam.BuildLOADER.GetDateTime();
                    System.DateTime softwareBuild = this.Tree.ConstParam.BuildSW.GetDateTime();
                    System.DateTime metrologyBuild = this.Tree.ConstParam.BuildMetrolog.GetDateTime();
                    this.WriteTitleRuns(this.InfoText553, ResourceStrings.Get(-103229708), this.GetTelvesVersionText(), string.Empty, string.Empty);
                    // Guards the lookup in OEM_Description. When the oem number is greater than
                    // the count of names in OEM_Version, a fixed looked-up text is shown instead
                    // of indexing the table. For example, with five enum names an oem of 6 takes
                    // the fallback.
                    if ((System.Convert.ToInt32(this.Tree.ConstParam.oem) > System.Enum.GetNames(typeof(Telves.Comms.Core.Enums.OEM_Version)).Length)) {
                        this.WriteTitleRuns(this.InfoText554, ResourceStrings.Get(-103229895), ResourceStrings.Get(-103229943), string.Empty, string.Empty);
                    }
                    else {
                        this.WriteTitleRuns(this.InfoText554, ResourceStrings.Get(-103229895), Telves.Comms.Core.Constants.OEM_Description[this.Tree.ConstParam.oem], string.Empty, string.Empty);
                    }
                    this.WriteTitleRuns(this.InfoText555, ResourceStrings.Get(-103229950), string.Format(ResourceStrings.Get(-103229824), this.Tree.ConstParam.VyrobniCisloDesky), ResourceStrings.Get(-103229841), this.Tree.ConstParam.VerzeHW.ToString());
                    this.WriteTitleRuns(this.InfoText558, ResourceStrings.Get(-103229828), string.Format(ResourceStrings.Get(-103254918), this.Tree.ConstParam.Periferie), ResourceStrings.Get(-103229876), this.Tree.ConstParam.Modifikace.ToString());
                    this.WriteTitleRuns(this.InfoText559, ResourceStrings.Get(-103229857), string.Format(ResourceStrings.Get(-103229824), this.Tree.ConstParam.VyrobniCisloBaterie), ResourceStrings.Get(-103229568), string.Format(ResourceStrings.Get(-103229453), this.Tree.ConstParam.TypBaterie));
                    this.WriteTitleRuns(this.InfoText560, ResourceStrings.Get(-103229489), string.Format(ResourceStrings.Get(-103229824), this.Tree.ConstParam.VyrobniCisloBaterieModemu), ResourceStrings.Get(-103229638), string.Format(ResourceStrings.Get(-103229453), this.Tree.ConstParam.TypBaterieModemu));
                    this.WriteTitleRuns(this.InfoText561, ResourceStrings.Get(-103264768), this.Tree.ConstParam.VariantaPristroje.ToString(), string.Empty, string.Empty);
                    this.WriteTitleRuns(this.InfoText562, ResourceStrings.Get(-103229691), this.Tree.ConstParam.display.ToString(), string.Empty, string.Empty);
                    // The three build dates are read before any text is written, then formatted
                    // with the same looked-up date format.
                    this.WriteTitleRuns(this.InfoText563, ResourceStrings.Get(-103229673), string.Format(ResourceStrings.Get(-103229572), loaderBuild), string.Empty, string.Empty);
                    this.WriteTitleRuns(this.InfoText564, ResourceStrings.Get(-103229629), string.Format(ResourceStrings.Get(-103229572), softwareBuild), string.Empty, string.Empty);
                    this.WriteTitleRuns(this.InfoText565, ResourceStrings.Get(-103230284), string.Format(ResourceStrings.Get(-103229572), metrologyBuild), string.Empty, string.Empty);
                    // Two CRCs are shown with one shared format: the one on the parameter
                    // structure and the one held in ConstParam.
                    this.WriteTitleRuns(this.InfoText566, ResourceStrings.Get(-103230317), string.Format(ResourceStrings.Get(-103230239), this.Tree.StrktParametru.CRC), string.Empty, string.Empty);
                    this.WriteTitleRuns(this.InfoText567, ResourceStrings.Get(-103230212), string.Format(ResourceStrings.Get(-103230239), this.Tree.ConstParam.CRCPARAMETRU), string.Empty, string.Empty);
                }
                else {
                    this.Panel552.Visibility = System.Windows.Visibility.Collapsed;
                }
                // Devices for which jeGalrivanFW is true never show the menu-password panel.
                if (CommonCore.CommonParam.jeGalrivanFW(this.Tree)) {
                    this.Panel539.Visibility = System.Windows.Visibility.Collapsed;
                }
                else {
                    this.StatusIcon541.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sHelpMenuHeslo);
                    this.Panel539.Visibility = System.Windows.Visibility.Visible;
                    this.OptionCheck540.IsChecked = this.Tree.SystemData.Bit_ChranitMenuHeslem;
                }
                // The plain-gas-hour check box appears when UmiSpinPlynTarif is set, or when
                // ConstParam, read as OBJEKTDATA, has the type TYP_0x90_SPALNE_TEPLO. Otherwise
                // the label and the box are both collapsed and the box is not loaded.
                if ((this.Tree.ConstParam.UmiSpinPlynTarif || (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.Tree.ConstParam)).Typ == Telves.Comms.Core.Enums.TYP.TYP_0x90_SPALNE_TEPLO))) {
                    this.FieldLabel514.Visibility = System.Windows.Visibility.Visible;
                    this.OptionCheck515.Visibility = System.Windows.Visibility.Visible;
                    this.OptionCheck515.IsChecked = this.Tree.SystemData.Bit_PlynarenskaHodinaBezLC;
                }
                else {
                    this.FieldLabel514.Visibility = System.Windows.Visibility.Collapsed;
                    this.OptionCheck515.Visibility = System.Windows.Visibility.Collapsed;
                }
                // Linear search: the first item whose Tag converts to the stored number becomes
                // selected. If no item matches, SelectedIndex stays as it was. Convert.ToInt32
                // accepts string tags such as "5" and turns a null tag into 0.
                for (int index = 0; (index < this.ChoiceBox534.Items.Count); index = (index + 1)) {
                    if ((System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)(this.ChoiceBox534.Items[index])).Tag) == this.Tree.SystemData.CasHlavnihoMenu)) {
                        this.ChoiceBox534.SelectedIndex = index;
                        break;
                    }
                }
                for (int index = 0; (index < this.ChoiceBox536.Items.Count); index = (index + 1)) {
                    if ((System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)(this.ChoiceBox536.Items[index])).Tag) == this.Tree.SystemData.CasIRHlavice)) {
                        this.ChoiceBox536.SelectedIndex = index;
                        break;
                    }
                }
                for (int index = 0; (index < this.ChoiceBox538.Items.Count); index = (index + 1)) {
                    // Here the Tag is unboxed straight to PREPINAC, so it must hold a boxed
                    // PREPINAC or its underlying integer type, or the cast throws
                    // InvalidCastException.
                    if ((((Telves.Comms.Core.Enums.PREPINAC)(((System.Windows.Controls.ComboBoxItem)(this.ChoiceBox538.Items[index])).Tag)) 
                                == this.Tree.SystemData.Bit_VyznamPrepinace)) {
                        this.ChoiceBox538.SelectedIndex = index;
                        break;
                    }
                }
                // The combo is refilled with the link entries built from SystemData before the
                // loop picks a selection.
                this.hostWindow.FillComboBox(this.ChoiceBox532, CommonCore.CommonParam.Dict_Vazby(this.CreateComboItems(0, this.Tree.SystemData)));
                for (int index = 0; (index < this.ChoiceBox532.Items.Count); index = (index + 1)) {
                    // When the device supports display scrolling, the combo is treated as off/on
                    // and the first pass selects 1 if Bit_RolovatDisplay is set, 0 otherwise, then
                    // leaves the loop. Otherwise the item is found by the stored
                    // AdresaBituChybaSite address. If the combo is empty, the loop body never runs
                    // and neither happens.
                    if (this.Tree.SystemData.Umi_RolovatDisplay) {
                        this.ChoiceBox532.SelectedIndex = (this.Tree.SystemData.Bit_RolovatDisplay ? 1 : 0);
                        break;
                    }
                    this.FindAddressItem(this.ChoiceBox532, this.Tree.SystemData.AdresaBituChybaSite);
                }
                this.UpdateSchemaVisibility();
                this.Panel545.Visibility = System.Windows.Visibility.Collapsed;
                // The version test is numeric. With iVerzeSW at 1.15 the panel stays hidden, and
                // at 1.16 or 1.2 it is shown, provided the window is compact.
                if ((this.IsCompact && (this.Tree.ConstParam.iVerzeSW >= 1.16))) {
                    this.StatusIcon547.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sNapovedaRozsireneZobrazeni);
                    this.Panel545.Visibility = System.Windows.Visibility.Visible;
                    this.OptionCheck546.IsChecked = this.Tree.SystemData.Bit1_RozsireneHlavniZobrazeni;
                }
                // Panel548 is collapsed again and shown under the same capability flag, this time
                // with OptionCheck549 loaded. Whether that box can be changed comes from
                // CanUseSingleButtonControl.
                this.Panel548.Visibility = System.Windows.Visibility.Collapsed;
                if (this.Tree.ConstParam.UmiUpravyUS_JednoTlacitko) {
                    this.Panel548.Visibility = System.Windows.Visibility.Visible;
                    this.OptionCheck549.IsChecked = this.Tree.SystemData.Bit1_OvladaniJednimTlacitkem;
                    this.OptionCheck549.IsEnabled = this.CanUseSingleButtonControl();
                }
                // Panel502 follows Umi_ELCOR3 in both directions. Panel480, further down, is only
                // ever made visible here and never collapsed by this handler.
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.Tree.SystemData)).Umi_ELCOR3) {
                    this.Panel502.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    this.Panel502.Visibility = System.Windows.Visibility.Collapsed;
                }
                // Called after all system values are loaded, so the name update sees the filled
                // controls.
                this.UpdateSystemName();
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.Tree.SystemData)).Umi_ELCOR3) {
                    this.Panel480.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        
        /// <summary>
        /// Shows the temperature detail panel. The two reference-temperature boxes appear only when
        /// the tree holds a DLMS server object with index 0. The method then loads reference values
        /// and refreshes the mixture-type and general visibility, in that order.
        /// </summary>
        private void ShowTemperatureSettings() {
            float temperature = default(float);
            this.Panel271.Visibility = System.Windows.Visibility.Visible;
            // FindObjectTypCislo with index 0 is only a presence test. A null result keeps
            // Panel411 in its collapsed state from the earlier reset.
            if ((((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)(this.Tree.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.TYP_0x9C_DLMSSERVERDATA, 0))) != null)) {
                this.Panel411.Visibility = System.Windows.Visibility.Visible;
                this.InfoText412.Text = (CommonCore.Properties.Resources.sTemperature + ResourceStrings.Get(-103230269));
                // Each float is written with the current culture's ToString, so the decimal
                // separator follows the user's locale.
                temperature = this.Tree.SystemData.VztaznaTeplota1;
                this.ValueBox15AH.Text = temperature.ToString();
                temperature = this.Tree.SystemData.VztaznaTeplota2;
                this.ValueBox15AI.Text = temperature.ToString();
            }
            this.Panel182.Visibility = System.Windows.Visibility.Collapsed;
            this.LoadReferenceValues();
            this.UpdateMixtureTypeVisibility();
            this.UpdateVisibility();
        }
        
        /// <summary>
        /// Shows the calorific-value note and converts the stored SpalneTeplo into the default
        /// calorific unit for display.
        /// </summary>
        private void ShowCalorificSettings() {
            float calorificValue = default(float);
            this.Panel182.Visibility = System.Windows.Visibility.Collapsed;
            this.NotePanel.Visibility = System.Windows.Visibility.Visible;
            calorificValue = this.Tree.SystemData.SpalneTeplo;
            // The float is widened through its string form. 0.1f gives "0.1" and then exactly 0.1,
            // not the 0.100000001490116 a direct float-to-double cast gives. The display value is
            // value times DigitJednotek plus OffsetJednotek for the default unit; with a factor of
            // 2 and an offset of 10, a stored 5 shows as 20.
            this.CalorificHeatBox.Text = string.Format(ResourceStrings.Get(-103253357), ((System.Convert.ToDouble(calorificValue.ToString()) 
                            * Telves.Comms.Core.Constants.DigitJednotek[this.Tree.SystemData.TypSpalneTeploDefaultJednotka]) 
                            + Telves.Comms.Core.Constants.OffsetJednotek[this.Tree.SystemData.TypSpalneTeploDefaultJednotka]));
            // The combo index is the numeric value of PodminkyProSpalneTeplo, so item order in the
            // combo must follow that enum's order.
            this.CalorificConversionCombo.SelectedIndex = ((int)(this.Tree.SystemData.PodminkyProSpalneTeplo));
        }
        
        /// <summary>
        /// Shows the pressure and height panels. Barometric pressure and height are each converted
        /// with the factor and offset of their own default unit before formatting.
        /// </summary>
        private void ShowPressureSettings() {
            double pressure = default(double);
            this.Panel388.Visibility = System.Windows.Visibility.Visible;
            this.Panel391.Visibility = System.Windows.Visibility.Visible;
            this.Panel182.Visibility = System.Windows.Visibility.Collapsed;
            // Same linear conversion as for calorific value. Here the inputs are multiplied and
            // added directly and the result is then converted to double.
            pressure = System.Convert.ToDouble(((this.Tree.SystemData.BarometrickyTlak 
                            * Telves.Comms.Core.Constants.DigitJednotek[this.Tree.SystemData.TypTlakDefaultJednotka]) 
                            + Telves.Comms.Core.Constants.OffsetJednotek[this.Tree.SystemData.TypTlakDefaultJednotka]));
            this.ValueBox15AD.Text = pressure.ToString(ResourceStrings.Get(-103230241));
            this.ValueBox15AE.Text = string.Format(ResourceStrings.Get(-103230250), ((this.Tree.SystemData.Vyska 
                            * Telves.Comms.Core.Constants.DigitJednotek[this.Tree.SystemData.TypVyskaDefaultJednotka]) 
                            + Telves.Comms.Core.Constants.OffsetJednotek[this.Tree.SystemData.TypVyskaDefaultJednotka]));
            // The analog panel is updated from the hardware input that hostWindow finds in the
            // tree, after the pressure texts are set.
            this.UpdateAnalogPanel(this.hostWindow.FindHardwareInput(this.Tree));
        }
        
        /// <summary>
        /// Handles the toggles for the IR head and the three ports. All four toggles are unchecked
        /// first and only the clicked one is checked again, so they behave as a single choice.
        /// editState.SelectedIndex3 holds 1 to 4 for the chosen port.
        /// </summary>
        public void OnCommPortClick(object sender, RoutedEventArgs e) {
            this.CollapseAllPanels();
            this.ScrollArea.Visibility = System.Windows.Visibility.Visible;
            this.ScrollArea.IsEnabled = true;
            this.Panel591.Visibility = System.Windows.Visibility.Visible;
            this.FilterToggle102.IsChecked = false;
            this.FilterToggle103.IsChecked = false;
            this.FilterToggle104.IsChecked = false;
            this.FilterToggle105.IsChecked = false;
            this.Panel598.Visibility = System.Windows.Visibility.Visible;
            // Panel600 follows Umi_ELCOR3. It is set before the branches, which can still collapse
            // all panels afterwards.
            if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.Tree.SystemData)).Umi_ELCOR3) {
                this.Panel600.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                this.Panel600.Visibility = System.Windows.Visibility.Collapsed;
            }
            // These sections are collapsed for every port. Panels 594 and 596 start visible and
            // may be hidden again by a branch.
            this.WrapPanel640.Visibility = System.Windows.Visibility.Collapsed;
            this.Panel641.Visibility = System.Windows.Visibility.Collapsed;
            this.Panel643.Visibility = System.Windows.Visibility.Collapsed;
            this.WrapPanel604.Visibility = System.Windows.Visibility.Collapsed;
            this.Panel594.Visibility = System.Windows.Visibility.Visible;
            this.Panel596.Visibility = System.Windows.Visibility.Visible;
            if ((sender == this.FilterToggle102)) {
                this.ActionButton606.Visibility = System.Windows.Visibility.Collapsed;
                this.editState.SelectedIndex3 = 1;
                this.editState.Object3 = this.FilterToggle102;
                this.FilterToggle102.IsChecked = true;
                this.Panel598.Visibility = System.Windows.Visibility.Collapsed;
                // The IR head branch passes true to Dict_Rychlosti, while the port branches pass
                // false, so the IR head gets its own list of speeds.
                this.hostWindow.FillComboBox(this.ChoiceBox593, CommonCore.CommonParam.Dict_Rychlosti(this.Tree, true));
                this.hostWindow.SelectMatchingItem(this.ChoiceBox593, this.Tree.SystemData.Rychlost_IRHlavice);
                Telves.Comms.Core.Enums.PROTOCOLS protocol;
                // With Umi_ELCOR3 the IR head has its own protocol field. Otherwise the general
                // Protokol value is shown.
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.Tree.SystemData)).Umi_ELCOR3) {
                    protocol = this.Tree.SystemData.Protokol_IRHlavice;
                }
                else {
                    protocol = this.Tree.SystemData.Protokol;
                }
                this.hostWindow.SelectMatchingItem(this.ChoiceBox595, ((int)(protocol)));
                this.OptionCheck597.IsChecked = this.Tree.SystemData.BitIR_Kryptovat;
                this.OptionCheck601.IsChecked = this.Tree.SystemData.BitIR_Logovat;
                this.OptionCheck603.IsChecked = this.Tree.SystemData.BitIR_Nerozoznavat_Adresu;
                this.DetailGroup.Header = CommonCore.Properties.Resources.sNastaveni;
            }
            if ((sender == this.FilterToggle103)) {
                // FillObjectList runs before the combos are loaded. The boolean and index passed
                // here differ for each port: true with 0, true with 1, and false with 1.
                this.FillObjectList(true, 0);
                this.editState.SelectedIndex3 = 2;
                this.editState.Object3 = this.FilterToggle103;
                this.FilterToggle103.IsChecked = true;
                this.hostWindow.FillComboBox(this.ChoiceBox593, CommonCore.CommonParam.Dict_Rychlosti(this.Tree, false));
                this.hostWindow.SelectMatchingItem(this.ChoiceBox593, this.Tree.SystemData.Rychlost_0);
                this.hostWindow.SelectMatchingItem(this.ChoiceBox595, ((int)(this.Tree.SystemData.Protokol_0)));
                this.OptionCheck597.IsChecked = this.Tree.SystemData.Bit_0_Kryptovat;
                this.OptionCheck601.IsChecked = this.Tree.SystemData.Bit_0_Logovat;
                this.OptionCheck603.IsChecked = this.Tree.SystemData.Bit_0_Nerozoznavat_Adresu;
                // The stored modem value is turned into a combo index by FindModemIndex.
                // ApplySelectedModem then acts on that selection, so the index must be set first.
                this.ChoiceBox599.SelectedIndex = this.FindModemIndex(this.Tree.SystemData.Bit_0_Modem);
                this.ApplySelectedModem();
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.Tree.SystemData)).Umi_ELCOR3) {
                    // Only ELCOR3-capable devices show the restriction summary. Others hide the
                    // two restriction panels for this port.
                    this.ShowRestrictionSummary();
                }
                else {
                    this.Panel594.Visibility = System.Windows.Visibility.Collapsed;
                    this.Panel596.Visibility = System.Windows.Visibility.Collapsed;
                }
                this.DetailGroup.Header = CommonCore.Properties.Resources.sNastaveni;
            }
            if ((sender == this.FilterToggle104)) {
                this.FilterToggle104.IsChecked = true;
                // When a device is attached on COM1, the port is shown as master and every panel
                // is collapsed. editState is not updated in that case, so the previous port choice
                // stays recorded.
                if (this.Tree.JeZarizeniNaCOM1) {
                    this.DetailGroup.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.CollapseAllPanels();
                }
                else {
                    this.FillObjectList(true, 1);
                    this.editState.SelectedIndex3 = 3;
                    this.editState.Object3 = this.FilterToggle104;
                    this.hostWindow.FillComboBox(this.ChoiceBox593, CommonCore.CommonParam.Dict_Rychlosti(this.Tree, false));
                    this.hostWindow.SelectMatchingItem(this.ChoiceBox593, this.Tree.SystemData.Rychlost_1);
                    this.hostWindow.SelectMatchingItem(this.ChoiceBox595, ((int)(this.Tree.SystemData.Protokol_1)));
                    this.OptionCheck597.IsChecked = this.Tree.SystemData.Bit_1_Kryptovat;
                    this.OptionCheck601.IsChecked = this.Tree.SystemData.Bit_1_Logovat;
                    this.OptionCheck603.IsChecked = this.Tree.SystemData.Bit_1_Nerozoznavat_Adresu;
                    this.ChoiceBox599.SelectedIndex = this.FindModemIndex(this.Tree.SystemData.Bit_1_Modem);
                    this.ApplySelectedModem();
                    this.DetailGroup.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }
            if ((sender == this.FilterToggle105)) {
                this.FilterToggle105.IsChecked = true;
                // Same master check for COM2. Otherwise the branch loads the second port's speed,
                // protocol, flags and modem index.
                if (this.Tree.JeZarizeniNaCOM2) {
                    this.DetailGroup.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.CollapseAllPanels();
                }
                else {
                    this.FillObjectList(false, 1);
                    this.editState.SelectedIndex3 = 4;
                    this.editState.Object3 = this.FilterToggle105;
                    this.ActionButton606.Visibility = System.Windows.Visibility.Collapsed;
                    this.hostWindow.FillComboBox(this.ChoiceBox593, CommonCore.CommonParam.Dict_Rychlosti(this.Tree, false));
                    this.hostWindow.SelectMatchingItem(this.ChoiceBox593, this.Tree.SystemData.Rychlost_2);
                    this.hostWindow.SelectMatchingItem(this.ChoiceBox595, ((int)(this.Tree.SystemData.Protokol_2)));
                    this.OptionCheck597.IsChecked = this.Tree.SystemData.Bit_2_Kryptovat;
                    this.OptionCheck601.IsChecked = this.Tree.SystemData.Bit_2_Logovat;
                    this.OptionCheck603.IsChecked = this.Tree.SystemData.Bit_2_Nerozoznavat_Adresu;
                    this.ChoiceBox599.SelectedIndex = this.FindModemIndex(this.Tree.SystemData.Bit_2_Modem);
                    this.DetailGroup.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }
            // Runs after whichever branch ran, or none, so the protocol option panel always
            // matches the protocol combo's current selection.
            this.UpdateProtocolPanel();
        }

		#pragma warning restore 1591

		/// <summary>
		/// The protocol value whose selection reveals Panel602.
		/// </summary>
		private const Telves.Comms.Core.Enums.PROTOCOLS ProtocolWithOptions = ((Telves.Comms.Core.Enums.PROTOCOLS)(3));

		/// <summary>
		/// Collapses Panel602, then shows it only when the protocol combo has a selection whose Tag
		/// unboxes to ProtocolWithOptions. With no selection the panel stays collapsed. A Tag that
		/// does not hold a boxed PROTOCOLS value or its underlying integer type throws
		/// InvalidCastException.
		/// </summary>
		internal void UpdateProtocolPanel() {
			this.Panel602.Visibility = System.Windows.Visibility.Collapsed;
			if (((this.ChoiceBox595.SelectedItem != null) 
				&& (ProtocolWithOptions 
                        == ((Telves.Comms.Core.Enums.PROTOCOLS)(((System.Windows.Controls.ComboBoxItem)(this.ChoiceBox595.SelectedItem)).Tag))))) {
				this.Panel602.Visibility = System.Windows.Visibility.Visible;
			}
		}
		
		#pragma warning disable 1591

        /// <summary>
        /// Handles the six channel tabs. It resets the buttons, labels and lists, checks only the
        /// clicked tab, loads ChannelList with the matching loader, and restores that tab's own
        /// remembered selection from editState.SelectedIndex9 to SelectedIndex14.
        /// editState.SelectedIndex5 records the tab as 1 to 6.
        /// </summary>
        public void OnSubMenuClick(object sender, RoutedEventArgs e) {
            // The two action buttons start visible on every tab. Only tabs two and three hide them
            // again, and only on restricted devices.
            this.ActionButton95.Visibility = System.Windows.Visibility.Visible;
            this.ActionButton96.Visibility = System.Windows.Visibility.Visible;
            this.InfoText89.Visibility = System.Windows.Visibility.Collapsed;
            this.ChannelList.Visibility = System.Windows.Visibility.Visible;
            this.Panel90.Visibility = System.Windows.Visibility.Visible;
            this.FieldLabel97.Visibility = System.Windows.Visibility.Collapsed;
            this.ItemList98.Visibility = System.Windows.Visibility.Collapsed;
            this.EmptyLabel.Visibility = System.Windows.Visibility.Collapsed;
            // All tabs are unchecked first, so only the tab matched below ends up checked. A
            // sender that is none of them leaves every tab unchecked.
            this.ChannelTabOne.IsChecked = false;
            this.ChannelTabTwo.IsChecked = false;
            this.ChannelTabThree.IsChecked = false;
            this.ChannelTabFour.IsChecked = false;
            this.ChannelTabFive.IsChecked = false;
            this.ChannelTabSix.IsChecked = false;
            if ((sender == this.ChannelTabOne)) {
                this.editState.SelectedIndex5 = 1;
                this.editState.Object5 = this.ChannelTabOne;
                this.ChannelTabOne.IsChecked = true;
                // Each tab restores its own saved index after the list is loaded. If the saved
                // index is beyond the new item count, setting it has no matching item to select.
                this.LoadQuantityList(this.ChannelList);
                this.ChannelList.SelectedIndex = this.editState.SelectedIndex9;
            }
            if ((sender == this.ChannelTabTwo)) {
                this.editState.SelectedIndex5 = 2;
                this.editState.Object5 = this.ChannelTabTwo;
                this.ChannelTabTwo.IsChecked = true;
                this.LoadParentFilteredItems(this.ChannelList);
                this.ChannelList.SelectedIndex = this.editState.SelectedIndex10;
                if (this.hostWindow.IsRestrictedDevice(this.Tree)) {
                    this.ActionButton95.Visibility = System.Windows.Visibility.Collapsed;
                    this.ActionButton96.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            if ((sender == this.ChannelTabThree)) {
                this.editState.SelectedIndex5 = 3;
                this.editState.Object5 = this.ChannelTabThree;
                this.ChannelTabThree.IsChecked = true;
                this.LoadFilteredByType(this.ChannelList);
                this.ChannelList.SelectedIndex = this.editState.SelectedIndex11;
                if (this.hostWindow.IsRestrictedDevice(this.Tree)) {
                    this.ActionButton95.Visibility = System.Windows.Visibility.Collapsed;
                    this.ActionButton96.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            if ((sender == this.ChannelTabFour)) {
                this.editState.SelectedIndex5 = 4;
                this.editState.Object5 = this.ChannelTabFour;
                this.ChannelTabFour.IsChecked = true;
                this.LoadSubtypeItems(this.ChannelList);
                this.ChannelList.SelectedIndex = this.editState.SelectedIndex12;
            }
            if ((sender == this.ChannelTabFive)) {
                this.editState.SelectedIndex5 = 5;
                this.editState.Object5 = this.ChannelTabFive;
                this.ChannelTabFive.IsChecked = true;
                this.LoadVelicinaItems(this.ChannelList);
                this.ChannelList.SelectedIndex = this.editState.SelectedIndex13;
            }
            if ((sender == this.ChannelTabSix)) {
                this.editState.SelectedIndex5 = 6;
                this.editState.Object5 = this.ChannelTabSix;
                this.ChannelTabSix.IsChecked = true;
                this.FillValueList(this.ChannelList);
                this.ChannelList.SelectedIndex = this.editState.SelectedIndex14;
            }
            // The list was made visible during the reset. If the chosen loader added no items, the
            // empty-list text takes its place.
            if ((this.ChannelList.Items.Count == 0)) {
                this.InfoText89.Visibility = System.Windows.Visibility.Visible;
                this.ChannelList.Visibility = System.Windows.Visibility.Collapsed;
            }
            else {
                this.ChannelList.Visibility = System.Windows.Visibility.Visible;
            }
            // The selection handler is called directly, with null event arguments, so the detail
            // area refreshes for the restored selection even when SelectedIndex did not change.
            this.OnObjectListSelectionChanged(this.ChannelList, null);
        }
    }
}

#pragma warning restore 1591
