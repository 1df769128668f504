/*
 * Part of the parameter editor window that moves data between the parameter tree's system data and
 * the window's controls, and reacts to the user editing them. Values are stored in base form and
 * shown in the user's chosen units: each shown value is stored × DigitJednotek[unit] +
 * OffsetJednotek[unit], and the reverse is applied on the way back. Period combo changes are
 * passed to PARAM.PeriodMeasureChange or written to the archive period, and the period combos are
 * then re-synced and checks reloaded. A snapshot of combo indices taken by SavePortSelections lets
 * HighlightChangedPorts colour the combos the user has changed since then. Other handlers switch
 * the tree/list layout, fill preset composition values, describe a counter's encoder, derive 4 mA
 * and 20 mA values from a formula, and build the port choices for a device.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using System.Text.RegularExpressions;
using CommonCore;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor {
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Switches among three layouts of ErrorTree and ObjectList in the grid. The splitter is
        /// made visible first and only mode 2 hides it again, so modes 1 and 3 always end with it
        /// shown.
        /// </summary>
        private void ApplyViewLayout(object sender, System.Windows.RoutedEventArgs e) {
            TreeSplitter.Visibility = System.Windows.Visibility.Visible;
            // Mode 1 stacks both panes, with the tree in row 0 and the list in row 1, each
            // spanning one row.
            if (sender == ViewModeRadio1) {
                ErrorTree.Visibility = System.Windows.Visibility.Visible;
                ObjectList.Visibility = System.Windows.Visibility.Visible;
                System.Windows.Controls.Grid.SetRowSpan(ErrorTree, 1);
                System.Windows.Controls.Grid.SetRowSpan(ObjectList, 1);
                System.Windows.Controls.Grid.SetRow(ErrorTree, 0);
                System.Windows.Controls.Grid.SetRow(ObjectList, 1);
            }

            // Mode 2 shows the tree alone across both rows. ObjectList keeps its old row because
            // it is collapsed.
            if (sender == ViewModeRadio2) {
                ErrorTree.Visibility = System.Windows.Visibility.Visible;
                ObjectList.Visibility = System.Windows.Visibility.Collapsed;
                System.Windows.Controls.Grid.SetRowSpan(ErrorTree, 2);
                System.Windows.Controls.Grid.SetRowSpan(ObjectList, 1);
                System.Windows.Controls.Grid.SetRow(ErrorTree, 0);
                TreeSplitter.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Mode 3 shows the list alone from row 0 across both rows. ErrorTree's row is left
            // untouched while it is collapsed.
            if (sender == ViewModeRadio3) {
                ErrorTree.Visibility = System.Windows.Visibility.Collapsed;
                ObjectList.Visibility = System.Windows.Visibility.Visible;
                System.Windows.Controls.Grid.SetRowSpan(ErrorTree, 1);
                System.Windows.Controls.Grid.SetRowSpan(ObjectList, 2);
                System.Windows.Controls.Grid.SetRow(ObjectList, 0);
            }

            // Persists the check states after every layout change, including a sender that matched
            // none of the three radios and changed only the splitter.
            SaveCheckStatesToXml();
        }
        /// <summary>
        /// Copies 21 gas components from SystemData into text boxes using default ToString
        /// formatting. Each box receives the component on its line, for example AshTextBox shows
        /// CO2 and SulphurTextBox shows H2. OnCalculateClick relies on that same pairing when it
        /// reads those boxes back.
        /// </summary>
        internal void ShowGasFractions() {
            HeaderRowTextBox.Text = ParamTree.SystemData.C1H4.ToString();
            MoistureTextBox.Text = ParamTree.SystemData.N2_H2.ToString();
            AshTextBox.Text = ParamTree.SystemData.CO2.ToString();
            VolatileTextBox.Text = ParamTree.SystemData.C2H6.ToString();
            CarbonTextBox.Text = ParamTree.SystemData.C3H8.ToString();
            HydrogenTextBox.Text = ParamTree.SystemData.H2O.ToString();
            NitrogenTextBox.Text = ParamTree.SystemData.H2S.ToString();
            SulphurTextBox.Text = ParamTree.SystemData.H2.ToString();
            OxygenTextBox.Text = ParamTree.SystemData.CO.ToString();
            ChlorineTextBox.Text = ParamTree.SystemData.O2.ToString();
            WaterTextBox.Text = ParamTree.SystemData.iC4H10.ToString();
            ValueRowTextBox.Text = ParamTree.SystemData.nC4H10.ToString();
            FactorTextBox.Text = ParamTree.SystemData.iC5H12.ToString();
            CorrectionRowTextBox.Text = ParamTree.SystemData.nC5H12.ToString();
            LimitRowTextBox.Text = ParamTree.SystemData.C6H14.ToString();
            TemperatureTextBox.Text = ParamTree.SystemData.C7H16.ToString();
            PressureTextBox.Text = ParamTree.SystemData.C8H18.ToString();
            DensityTextBox.Text = ParamTree.SystemData.C9H20.ToString();
            RatioTextBox.Text = ParamTree.SystemData.C10H22.ToString();
            HeTextBox.Text = ParamTree.SystemData.He.ToString();
            ArTextBox.Text = ParamTree.SystemData.Ar.ToString();
        }
        /// <summary>
        /// Refreshes the composition boxes, then the pressure and temperature unit labels and the
        /// reference and limit values in display units.
        /// </summary>
        internal void RefreshDisplay() {
            float value;
            ShowGasFractions();
            // Each unit label wraps the unit name from ResourceString.GetJednotky between two
            // fixed lookup strings. RefreshUnitLabels uses the same pattern.
            PressureUnitLabel.Content = StringLookup.Get(-787203213) + ResourceString.GetJednotky(ParamTree.SystemData.TypTlakDefaultJednotka) + StringLookup.Get(-787202739);
            TemperatureUnitLabel.Content = StringLookup.Get(-787203213) + ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.Get(-787202739);
            value = ParamTree.SystemData.VztaznyTlak;
            // The float is turned into text and parsed back as a double, then scaled and offset by
            // the pressure unit. For example, with a digit of 2 and an offset of 1, a stored 5
            // shows as 11.
            double pressure = Convert.ToDouble(value.ToString()) * Constants.DigitJednotek[ParamTree.SystemData.TypTlakDefaultJednotka] + Constants.OffsetJednotek[ParamTree.SystemData.TypTlakDefaultJednotka];
            ReferencePressureTextBox.Text = pressure.ToString(StringLookup.Get(-787171808));
            value = ParamTree.SystemData.VztaznaTeplota;
            // Temperatures use the temperature unit's digit and offset and a shared format string.
            // MinMezTeploty below is converted the same way.
            ReferenceTemperatureTextBox.Text = string.Format(StringLookup.Get(-787173357), Convert.ToDouble(value.ToString()) * Constants.DigitJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka] + Constants.OffsetJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]);
            value = ParamTree.SystemData.MinMezTeploty;
            MinTemperatureTextBox.Text = string.Format(StringLookup.Get(-787173357), Convert.ToDouble(value.ToString()) * Constants.DigitJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka] + Constants.OffsetJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]);
        }
        /// <summary>
        /// Routes a period choice to the object it belongs to. Every branch indexes
        /// Constants.PeriodaCas with the combo's SelectedIndex, so the combo items must follow that
        /// table's order.
        /// </summary>
        private void OnPeriodSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            var comboBox = (System.Windows.Controls.ComboBox)sender;
            // A null selection, such as while items are being replaced, is ignored entirely, so no
            // sync or reload happens.
            if (comboBox.SelectedItem != null) {
                if (sender == PortComboA || sender == PortComboB || sender == PortComboC || sender == PortComboD) {
                    if (sender == PortComboA) {
                        // Each branch acts only when the chosen period differs from the stored
                        // one, so selecting the current value again changes nothing. PortComboA
                        // applies the change through the root tree node's Tag.
                        if (ParamTree.SystemData.NejmensiPeriodaSekund != Constants.PeriodaCas[PortComboA.SelectedIndex]) {
                            PARAM.PeriodMeasureChange(ParamTree.Nodes[0].Tag, Constants.PeriodaCas[PortComboA.SelectedIndex]);
                        }
                    }

                    if (sender == PortComboB) {
                        // The archive period is written directly rather than through
                        // PeriodMeasureChange, and the archive lengths are rebuilt for every node
                        // (null argument).
                        if (ParamTree.SystemData.PeriodaArchivuSekund != Constants.PeriodaCas[PortComboB.SelectedIndex]) {
                            ParamTree.SystemData.PeriodaArchivuSekund = Constants.PeriodaCas[PortComboB.SelectedIndex];
                            ParamTree.RebuildDelkyArchivu(null);
                        }
                    }

                    if (sender == PortComboC) {
                        // PortComboC and PortComboD carry their counter in Tag. The cast throws if
                        // Tag holds anything else.
                        var counter = (CITACDATA)comboBox.Tag;
                        if (counter.PeriodaMereniSekund != Constants.PeriodaCas[PortComboC.SelectedIndex]) {
                            PARAM.PeriodMeasureChange(counter, Constants.PeriodaCas[comboBox.SelectedIndex]);
                        }
                    }

                    if (sender == PortComboD) {
                        var counter = (CITACDATA)comboBox.Tag;
                        if (counter.PeriodaMereniSekund != Constants.PeriodaCas[PortComboD.SelectedIndex]) {
                            PARAM.PeriodMeasureChange(counter, Constants.PeriodaCas[comboBox.SelectedIndex]);
                        }
                    }
                } else {
                    // Any other combo wired to this handler must carry a ZARIZENIDATA in Tag,
                    // whose smallest measuring period is compared and changed.
                    var device = (ZARIZENIDATA)comboBox.Tag;
                    if (device.NejmensiPeriodaSekund != Constants.PeriodaCas[comboBox.SelectedIndex]) {
                        PARAM.PeriodMeasureChange(device, Constants.PeriodaCas[comboBox.SelectedIndex]);
                    }
                }

                // Runs after any branch so the other period combos reflect the change, then
                // reloads the checks.
                SyncPeriodCombos();
                ReloadChecks();
            }
        }
        /// <summary>
        /// Colours each period combo green when its index differs from the snapshot taken by
        /// SavePortSelections, and black otherwise. It iterates over selectedIndices.Count, so
        /// PeriodComboBoxes must have at least that many entries.
        /// </summary>
        private void HighlightChangedPorts(object sender, System.EventArgs e) {
            for (var i = 0; i < selectedIndices.Count; i++) {
                if (selectedIndices[i] != PeriodComboBoxes[i].SelectedIndex) {
                    PeriodComboBoxes[i].Foreground = Brushes.Green;
                } else {
                    PeriodComboBoxes[i].Foreground = Brushes.Black;
                }
            }
        }
        /// <summary>
        /// Takes the snapshot of every period combo's index that HighlightChangedPorts compares
        /// against. selectedIndices must already hold as many slots as there are combos.
        /// </summary>
        private void SavePortSelections(object sender, System.EventArgs e) {
            for (var i = 0; i < PeriodComboBoxes.Count; i++) {
                selectedIndices[i] = PeriodComboBoxes[i].SelectedIndex;
            }
        }
        /// <summary>
        /// Fills a preset composition and properties in a fixed order: composition mode, two gas
        /// values, units, then calorific value and density. The result is reported with a message.
        /// </summary>
        private void OnCalculateClick(object sender, System.Windows.RoutedEventArgs e) {
            CompositionCombo.SelectedIndex = 2;
            ApplyNormMode();
            // The same lookup string is written into the CO2 and H2 boxes and validated back into
            // SystemData, so the stored value is whatever ValidateTextBox parses from it.
            AshTextBox.Text = StringLookup.Get(-787194218);
            ParamTree.SystemData.CO2 = (float)hostWindow.ValidateTextBox(AshTextBox, AppConstants.FieldRole.Decimal).Value;
            SulphurTextBox.Text = StringLookup.Get(-787194218);
            ParamTree.SystemData.H2 = (float)hostWindow.ValidateTextBox(SulphurTextBox, AppConstants.FieldRole.Decimal).Value;
            // The unit combos are filled and forced to indices 1 and 0, then applied before any
            // conversion. The SpalneTeplo conversion below reads TypSpalneTeploDefaultJednotka
            // after this step.
            FillUnitComboWithSelection(CombustionHeatUnitComboBox, UNIT.SpalneTeplo, ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
            FillUnitComboWithSelection(BoilerWaterUnitComboBox, UNIT.Hustota, ParamTree.SystemData.TypHutnotaDefaultJednotka);
            CombustionHeatUnitComboBox.SelectedIndex = 1;
            BoilerWaterUnitComboBox.SelectedIndex = 0;
            ApplyUnitSelections();
            var relativeDensity = 0f;
            // The two buttons choose different calorific value and relative density presets. Any
            // other sender leaves relativeDensity at 0 and CalorificTextBox unchanged.
            if (sender == CalculateButton) {
                CalorificTextBox.Text = 10d.ToString();
                relativeDensity = 0.7865f;
            }

            if (sender == CalculateButton2) {
                CalorificTextBox.Text = 11.5.ToString();
                relativeDensity = 0.774f;
            }

            // The shown density is the relative density scaled by PrepocetHustotyPlynu[1] /
            // HustotaVzduchu[1], formatted with a lookup format string.
            HutnotaTextBox.Text = string.Format(StringLookup.Get(-787214132), relativeDensity * (Constants.PrepocetHustotyPlynu[1] / Constants.HustotaVzduchu[1]));
            // Reverses the display conversion: stored = (shown − offset) / digit. With a digit of
            // 2 and an offset of 1, a shown 11 is stored as 5.
            ParamTree.SystemData.SpalneTeplo = Convert.ToSingle(((float)hostWindow.ValidateTextBox(CalorificTextBox, AppConstants.FieldRole.Decimal).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
            // Hutnota is stored exactly as parsed from the box, without any unit conversion.
            ParamTree.SystemData.Hutnota = Convert.ToSingle((float)hostWindow.ValidateTextBox(HutnotaTextBox, AppConstants.FieldRole.Decimal).Value);
            RefreshUnitLabels();
            hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }
        /// <summary>
        /// Rebuilds three unit labels from the current default pressure, Vyska and SpalneTeplo
        /// units.
        /// </summary>
        internal void RefreshUnitLabels() {
            this.DifferentialPressureLabel.Content = StringLookup.Get(-787203213) + ResourceString.GetJednotky(ParamTree.SystemData.TypTlakDefaultJednotka) + StringLookup.Get(-787202739);
            valueUnitLabelB.Content = StringLookup.Get(-787203213) + ResourceString.GetJednotky(ParamTree.SystemData.TypVyskaDefaultJednotka) + StringLookup.Get(-787202739);
            calorificUnitLabel.Content = StringLookup.Get(-787203213) + ResourceString.GetJednotky(ParamTree.SystemData.TypSpalneTeploDefaultJednotka) + StringLookup.Get(-787202739);
        }
        /// <summary>
        /// Picks a description resource from the type of the counter's parent node and the
        /// counter's encoder settings. Wherever both apply, ENKODER is tested before Bit_VFVstup,
        /// so the encoder description takes precedence.
        /// </summary>
        internal string GetEncoderDescription(CITACDATA counter) {
            string description;
            // COUNTER_HAVF parents: encoder, then VF input, otherwise sNenalezeno.
            if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.COUNTER_HAVF) {
                if (counter.TypEncoderu == TYPENKODERU.ENKODER)
                    description = CommonCore.Properties.Resources.sEnkoder;
                else if (counter.Bit_VFVstup)
                    description = CommonCore.Properties.Resources.sVF;
                else
                    description = CommonCore.Properties.Resources.sNenalezeno;
            } else if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.COUNTER_TH) {
                // COUNTER_TH parents accept only the TH encoder type.
                if (counter.TypEncoderu == TYPENKODERU.TH)
                    description = CommonCore.Properties.Resources.sIndexer;
                else
                    description = CommonCore.Properties.Resources.sNenalezeno;
            } else if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ULTRASONIC_HW) {
                if (counter.TypEncoderu == TYPENKODERU.ENKODER)
                    description = CommonCore.Properties.Resources.sEnkoder;
                else
                    description = CommonCore.Properties.Resources.sNenalezeno;
            } else {
                // For other parents, except ELKOMP_HW and CD_HW, an E3 hardware device returns sNF
                // at once, skipping the checks below.
                if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ELKOMP_HW && counter.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.CD_HW) {
                    if (CommonParam.jeZarizeniTypHW_E3(counter.OwnerTreeNodeStructure.Parent.Tag)) {
                        return CommonCore.Properties.Resources.sNF;
                    }
                }

                // Under KOMPOZICE, only a VELICINA counter on input 0 or 1 gets an encoder or VF
                // description; every other counter there gets sNF.
                if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.KOMPOZICE) {
                    if (counter.Typ == TYP.VELICINA && (counter.Vstup == 0 || counter.Vstup == 1)) {
                        if (counter.TypEncoderu == TYPENKODERU.ENKODER)
                            description = CommonCore.Properties.Resources.sEnkoder;
                        else if (counter.Bit_VFVstup)
                            description = CommonCore.Properties.Resources.sVF;
                        else
                            description = CommonCore.Properties.Resources.sNenalezeno;
                    }
                    else
                        description = CommonCore.Properties.Resources.sNF;
                } else {
                    description = CommonCore.Properties.Resources.sNenalezeno;
                }
            }

            return description;
        }
        /// <summary>
        /// Builds a CalculationResult for an equation. The current values are filled only for
        /// SYSTEMDATAKONST equations, and Quantity only when exactly one linked quantity exists;
        /// otherwise these stay at their defaults.
        /// </summary>
        internal AppConstants.CalculationResult ParseFormulaCoefficients(ROVNICEDATA equation) {
            var result = new AppConstants.CalculationResult();
            if (equation.AdresaDatVeliciny.Typ == TYP.SYSTEMDATAKONST) {
                ExpressionText.Text = equation.MatVyraz;
                var coefficients = new double[3];
                double[] numbers;
                // The regex used to pick numbers out of the expression is chosen by the UI
                // culture's decimal separator. double.Parse then parses each match with the
                // current culture.
                if (MainApplication.GetUiCulture().NumberFormat.NumberDecimalSeparator == StringLookup.Get(-787203266)) {
                    numbers = Regex.Matches(ExpressionText.Text, StringLookup.Get(-787173786)).OfType<Match>().Select(match => double.Parse(match.Value)).ToArray();
                } else {
                    numbers = Regex.Matches(ExpressionText.Text, StringLookup.Get(-787173823)).OfType<Match>().Select(match => double.Parse(match.Value)).ToArray();
                }

                // The last three numbers found are c0, c1 and c2, and fewer than three leaves the
                // results unset. For example, for 2, 4, 1: at 4 mA, (4·1 − 4)/2 = 0; at 20 mA,
                // (20·1 − 4)/2 = 8.
                if (numbers.Length > 2) {
                    Array.Copy(numbers, numbers.Length - 3, coefficients, 0, 3);
                    // Double division means c0 = 0 produces an infinity or NaN rather than an
                    // exception.
                    result.ValueAt4mA = (4.0 * coefficients[2] - coefficients[1]) / coefficients[0];
                    result.ValueAt20mA = (20.0 * coefficients[2] - coefficients[1]) / coefficients[0];
                }
            }

            // Quantity is looked up for every equation type, independently of the coefficient
            // parsing.
            var quantities = GetLinkedQuantities(equation.OwnerTreeNodeStructure);
            if (quantities.Count == 1) {
                result.Quantity = quantities[0];
            }

            return result;
        }
        /// <summary>
        /// Adds one choice to SourceTypeComboBox, keeping the port enum in Tag for the selection
        /// and enabling logic in LoadPortOptions.
        /// </summary>
        internal void AddPortItem(string text, ZARIZENIPORT port) {
            var item = new ComboBoxItem();
            item.Content = text;
            item.Tag = port;
            SourceTypeComboBox.Items.Add(item);
        }
        /// <summary>
        /// Rebuilds the source port choices for a device, selects its current port, and enables or
        /// disables each item.
        /// </summary>
        internal void LoadPortOptions(bool isLocal, AppConstants.PortGroup group, OBJEKTDATA device) {
            SourceTypeComboBox.Items.Clear();
            SourceTypePanel.Visibility = System.Windows.Visibility.Visible;
            // The panel is shown but can be edited only for a local connection. It is hidden
            // entirely when jeKosnt_E3 is false for the device's SYSTEMDATAKONST.
            SourceTypePanel.IsEnabled = isLocal;
            if (!CommonParam.jeKosnt_E3(device.GetSYSTEMDATAKONST()))
                SourceTypePanel.Visibility = System.Windows.Visibility.Collapsed;
            // The port group decides which items are added locally. A group matching no case adds
            // nothing, which leaves the combo empty.
            if (isLocal) {
                switch (group) {
                    case AppConstants.PortGroup.FiB:
                        AddPortItem(StringLookup.Get(-787172120), ZARIZENIPORT.COM1);
                        AddPortItem(StringLookup.Get(-787172152), ZARIZENIPORT.COM2);
                        break;
                    case AppConstants.PortGroup.IB_USB:
                        AddPortItem(StringLookup.Get(-787198746), ZARIZENIPORT.USB);
                        AddPortItem(StringLookup.Get(-787198766), ZARIZENIPORT.USBSERVER);
                        break;
                    case AppConstants.PortGroup.All:
                        AddPortItem(StringLookup.Get(-787172120), ZARIZENIPORT.COM1);
                        AddPortItem(StringLookup.Get(-787172152), ZARIZENIPORT.COM2);
                        AddPortItem(StringLookup.Get(-787198746), ZARIZENIPORT.USB);
                        AddPortItem(StringLookup.Get(-787198766), ZARIZENIPORT.USBSERVER);
                        break;
                }
            } else {
                // A non-local device gets a single item, with its own text, that maps to COM1.
                AddPortItem(StringLookup.Get(-787198726), ZARIZENIPORT.COM1);
            }

            for (var i = 0; i < SourceTypeComboBox.Items.Count; i++) {
                var item = (ComboBoxItem)SourceTypeComboBox.Items[i];
                // Selects the item whose port equals the device's Bit_PORT; if none match, the
                // combo stays unselected. The cast through object throws unless the device is a
                // ZARIZENIDATA.
                if ((ZARIZENIPORT)item.Tag == ((ZARIZENIDATA)(object)device).Bit_PORT)
                    SourceTypeComboBox.SelectedIndex = i;

                // Enabling depends on tree-wide counts and flags. COM1 allows fewer than 2 IB0
                // sensors and COM2 fewer than 6 IB1 sensors, and a PARENT_IB device always keeps
                // both enabled.
                switch ((ZARIZENIPORT)item.Tag) {
                    case ZARIZENIPORT.COM1:
                        item.IsEnabled = ParamTree.PocetCidelIB0 < 2;
                        if (device.Typ == TYP.PARENT_IB)
                            item.IsEnabled = true;
                        break;
                    case ZARIZENIPORT.COM2:
                        item.IsEnabled = ParamTree.PocetCidelIB1 < 6;
                        if (device.Typ == TYP.PARENT_IB)
                            item.IsEnabled = true;
                        break;
                    // USB is disabled when JeZarizeniNaCOM1 is set, and USBSERVER when
                    // JeZarizeniNaCOM2 is set.
                    case ZARIZENIPORT.USB:
                        item.IsEnabled = !ParamTree.JeZarizeniNaCOM1;
                        break;
                    case ZARIZENIPORT.USBSERVER:
                        item.IsEnabled = !ParamTree.JeZarizeniNaCOM2;
                        break;
                }
            }
        }
        /// <summary>
        /// Maps a modem bit value to the ModemBitComboBox position whose DisplayItem index equals
        /// its integer value.
        /// </summary>
        internal int FindModemIndex(BitControl_Modem modemBit) {
            for (var i = 0; i < ModemBitComboBox.Items.Count; i++) {
                if (((DisplayItem)((ComboBoxItem)ModemBitComboBox.Items[i]).Tag).GetIndex() == (int)modemBit)
                    return i;
            }

            // No match, including an empty combo, yields 0, so callers select the first position.
            return 0;
        }
        /// <summary>
        /// Records the sender in activeModeSender and hides all panels before showing the panel for
        /// the chosen mode.
        /// </summary>
        private void OnModeRadioChecked(object sender, System.Windows.RoutedEventArgs e) {
            activeModeSender = sender;
            HideAllPanels();
            // Clearing all five toggles and then re-checking only the sender makes them mutually
            // exclusive. A sender that is none of them leaves all five unchecked and every panel
            // hidden.
            ExpandToggle2.IsChecked = false;
            ModeToggle2.IsChecked = false;
            ResultToggle.IsChecked = false;
            ModeToggle4.IsChecked = false;
            ModeToggle5.IsChecked = false;
            if (sender == ExpandToggle2) {
                ExpandToggle2.IsChecked = true;
                LoadSelectedView(KeyButton, null);
            }

            if (sender == ModeToggle2) {
                ModeToggle2.IsChecked = true;
                ShowTemperatureSettings();
            }

            if (sender == ResultToggle) {
                ResultToggle.IsChecked = true;
                ShowCalorificSettings();
            }

            if (sender == ModeToggle4) {
                ModeToggle4.IsChecked = true;
                ShowPressureSettings();
            }

            if (sender == ModeToggle5) {
                ModeToggle5.IsChecked = true;
                InitializeChannelPanels();
            }
        }
        /// <summary>
        /// Any key except Escape runs the menu action for the combo and opens its drop-down, while
        /// Escape is left to the combo's default handling.
        /// </summary>
        private void OnComboKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key != Key.Escape) {
                HandleMenuClick(sender);
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
            }
        }
    }
}
