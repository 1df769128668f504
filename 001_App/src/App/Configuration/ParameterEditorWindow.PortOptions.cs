/*
 * Helpers for a WPF parameter editor window that turn objects from the configuration tree into
 * control state, and write user choices back into those objects. Labels and calibration values
 * come from the type of a node's parent, its encoder type and the numbers in an equation's text.
 * The port list is filled and then each item is enabled or disabled from device counts and flags
 * held on Tree. Event handlers make toggles and expanders behave as one-of-many groups, filter the
 * detail list and refresh combo boxes on key presses. BuildInputEditors rebuilds the
 * archive-period rows, keeping ChoiceBoxes and SavedSelections the same length and in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Windows.Media;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Chooses a resource label by walking a fixed decision tree. The type of the counter's
        /// parent node is tested first, then the counter's encoder type and its VF flag. Parents of
        /// type RS232_CITAC and CT_VSTUPU_8012 can yield sEnkoder or sVF, MEASBUS_CITAC only
        /// sIndexer, and F017_CITAC only sEnkoder. Any branch that matches nothing yields
        /// sNenalezeno.
        /// </summary>
        internal string ResolveValueLabel(Telves.Comms.Core.DataFabric.PARAM.CITACDATA counter)
        {
            // The counter must sit in the tree under a parent node, since the owner node, its
            // parent and that parent's Tag are read with no checks.
            bool isSerialCounter = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.RS232_CITAC;
            string label;
            if (isSerialCounter)
            {
                // Encoder type is tested before the VF flag, so a counter with ENKO_AB and
                // Bit_VFVstup both set is labelled sEnkoder.
                bool isEncoder = counter.TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ENKO_AB;
                if (isEncoder)
                {
                    label = CommonCore.Properties.Resources.sEnkoder;
                }
                else
                {
                    // The VF flag is read by viewing the same counter object as VELICINADATA.
                    bool isVfInput = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Bit_VFVstup;
                    if (isVfInput)
                    {
                        label = CommonCore.Properties.Resources.sVF;
                    }
                    else
                    {
                        label = CommonCore.Properties.Resources.sNenalezeno;
                    }
                }
            }
            else
            {
                bool isBusCounter = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.MEASBUS_CITAC;
                if (isBusCounter)
                {
                    // Under a bus counter only INDEXER is recognised; an ENKO_AB counter here gets
                    // sNenalezeno.
                    bool isIndexer = counter.TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.INDEXER;
                    if (isIndexer)
                    {
                        label = CommonCore.Properties.Resources.sIndexer;
                    }
                    else
                    {
                        label = CommonCore.Properties.Resources.sNenalezeno;
                    }
                }
                else
                {
                    bool isF017Counter = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.F017_CITAC;
                    if (isF017Counter)
                    {
                        // Under F017_CITAC the VF flag is never consulted, so a VF input without
                        // an encoder gets sNenalezeno.
                        bool isEncoder = counter.TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ENKO_AB;
                        if (isEncoder)
                        {
                            label = CommonCore.Properties.Resources.sEnkoder;
                        }
                        else
                        {
                            label = CommonCore.Properties.Resources.sNenalezeno;
                        }
                    }
                    else
                    {
                        // The HW E3 test is skipped when the parent is AVRIDLO_HW_E3 or
                        // P0017_DESKA. Such parents then fail the CT_VSTUPU_8012 test below and
                        // end with sNenalezeno.
                        bool isNotBoard = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ != Telves.Comms.Core.Enums.TYP.AVRIDLO_HW_E3 && !(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.P0017_DESKA);
                        bool isHwE3;
                        if (isNotBoard)
                        {
                            isHwE3 = CommonCore.CommonParam.jeZarizeniTypHW_E3(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag);
                            if (isHwE3)
                            {
                                label = CommonCore.Properties.Resources.sNF;
                                // Early return, so an HW E3 parent never reaches the
                                // CT_VSTUPU_8012 branch.
                                return label;
                            }
                        }
                        bool isCounterInputs = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.CT_VSTUPU_8012;
                        if (isCounterInputs)
                        {
                            // Only VELICINA_CT8012 channels with Vstup 0 or 1 get the encoder/VF
                            // check. For example Vstup 2, or a different node type under the same
                            // parent, yields sNF.
                            bool isCounterChannel = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).Typ == Telves.Comms.Core.Enums.TYP.VELICINA_CT8012 && (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Vstup == 0 || ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Vstup == 1);
                            if (isCounterChannel)
                            {
                                bool isEncoder = counter.TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ENKO_AB;
                                if (isEncoder)
                                {
                                    label = CommonCore.Properties.Resources.sEnkoder;
                                }
                                else
                                {
                                    bool isVfInput = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Bit_VFVstup;
                                    if (isVfInput)
                                    {
                                        label = CommonCore.Properties.Resources.sVF;
                                    }
                                    else
                                    {
                                        label = CommonCore.Properties.Resources.sNenalezeno;
                                    }
                                }
                            }
                            else
                            {
                                label = CommonCore.Properties.Resources.sNF;
                            }
                        }
                        else
                        {
                            label = CommonCore.Properties.Resources.sNenalezeno;
                        }
                    }
                }
            }
            return label;
        }
        /// <summary>
        /// Builds a CalibrationResult from an equation object. Min and Max are derived from numbers
        /// found in the equation text, and only when the address type is ROVNICE. Quantity is
        /// filled from GetRelatedQuantities for any address type.
        /// </summary>
        internal ViewModes.CalibrationResult ComputeCalibration(Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA equation)
        {
            double[] coefficients, numbers;
            List<Telves.Comms.Core.DataFabric.PARAM.VELICINADATA> quantities;
            ViewModes.CalibrationResult result;
            result = default(ViewModes.CalibrationResult);
            _ = equation.AdresaDatVeliciny;
            // Only an equation address fills the text box and the Min and Max values.
            bool isEquation = equation.AdresaDatVeliciny.Typ == Telves.Comms.Core.Enums.TYP.ROVNICE;
            if (isEquation)
            {
                // The equation text is written into ValueBox687 first, and the numbers are then
                // parsed from the box. Writing the box is therefore both a display step and the
                // parse input.
                ValueBox687.Text = equation.MatVyraz;
                coefficients = new double[3];
                // Which regex to use depends on the decimal separator of the UI culture. Comma
                // cultures match "2,5", swap the comma for a dot and parse invariantly, giving
                // 2.5.
                bool usesDecimalComma = CalculatorApp.GetUiCulture().NumberFormat.NumberDecimalSeparator == ",";
                if (usesDecimalComma)
                {
                    // Signs and exponents are not part of the pattern. "-3" is read as 3, and
                    // "1e5" is read as the two numbers 1 and 5.
                    numbers = Regex.Matches(ValueBox687.Text, @"(\d+\,\d+)|(\d+)").OfType<Match>().Select(match => double.Parse(match.Value.Replace(",", "."), CultureInfo.InvariantCulture)).ToArray();
                }
                else
                {
                    // Dot form, for example "2*x+1.5" gives {2, 1.5}. double.Parse without a
                    // provider uses the current thread culture, not the UI culture checked above.
                    numbers = (Regex.Matches(ValueBox687.Text, @"(\d+\.\d+)|(\d+)").OfType<Match>().Select(match => double.Parse(match.Value))).ToArray();
                }
                // With fewer than three numbers, Min and Max keep their default values.
                bool hasCoefficients = numbers.Length > 2;
                if (hasCoefficients)
                {
                    // Takes the last three numbers found. Text containing 7, 2, 1 and 3 in that
                    // order gives coefficients {2, 1, 3}, and the leading 7 is ignored.
                    Array.Copy(numbers, numbers.Length - 3, coefficients, 0, 3);
                    bool hasThree = coefficients.Length == 3;
                    if (hasThree)
                    {
                        // With the last three numbers taken as c0, c1, c2, Min = (4*c2 - c1) / c0.
                        // For c = {2, 1, 3} that gives (12 - 1) / 2 = 5.5. A zero c0 does not
                        // throw; this is double division, so it yields infinity or NaN.
                        result.Min = (4 * coefficients[2] - coefficients[1]) / coefficients[0];
                        // Same form with 20 in place of 4. For c = {2, 1, 3}, Max = (60 - 1) / 2 =
                        // 29.5.
                        result.Max = (20 * coefficients[2] - coefficients[1]) / coefficients[0];
                    }
                }
            }
            // Looks up quantities from the equation's own tree node.
            quantities = GetRelatedQuantities(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)equation).OwnerTreeNodeStructure);
            // Quantity is set only when exactly one related quantity is found. None or several leave it
            // at its default. This step runs whether or not the address is an equation.
            bool hasSingleQuantity = quantities.Count == 1;
            if (hasSingleQuantity)
            {
                result.Quantity = quantities[0];
            }
            return result;
        }
        /// <summary>
        /// Adds one entry to the port combo, with the display text as content and the port value in
        /// Tag. LoadPortOptions casts every item's Tag back to ZARIZENIPORT, so every item in
        /// ChoiceBox378 must carry one.
        /// </summary>
        internal void AddPortItem(string text, Telves.Comms.Core.Enums.ZARIZENIPORT port)
        {
            System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
            item.Content = text;
            item.Tag = port;
            ChoiceBox378.Items.Add(item);
        }
        /// <summary>
        /// Fills the port combo for a device. It adds items for the requested group, selects the
        /// item matching the device's current port, and enables each item from the occupancy
        /// counters and flags on Tree. The device must be ZARIZENIDATA, since Bit_PORT is read
        /// through that type.
        /// </summary>
        internal void LoadPortOptions(bool enabled, ViewModes.PortGroup group, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA device)
        {
            // Clearing first keeps repeated calls from stacking up duplicate items.
            ChoiceBox378.Items.Clear();
            Panel377.Visibility = System.Windows.Visibility.Visible;
            Panel377.IsEnabled = enabled;
            // The panel is shown and enabled first, then collapsed when jeKosnt_E3 is false for
            // the device's system constants. Items are still filled and selected while the panel
            // is collapsed.
            bool notConstant = !CommonCore.CommonParam.jeKosnt_E3(device.GetSYSTEMDATAKONST());
            if (notConstant)
            {
                Panel377.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (enabled)
            {
                // Serial adds COM1 and COM2, Bus adds BusC1 and BusC2, and All adds all four. A
                // group value not listed here leaves the combo empty.
                switch (group)
                {
                    case ViewModes.PortGroup.Serial: { AddPortItem(Telves.Comms.Core.Constants.STR_COM1, Telves.Comms.Core.Enums.ZARIZENIPORT.COM1); AddPortItem(Telves.Comms.Core.Constants.STR_COM2, Telves.Comms.Core.Enums.ZARIZENIPORT.COM2); break; }
                    case ViewModes.PortGroup.Bus: { AddPortItem(Telves.Comms.Core.Constants.STR_BUSC1, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC1); AddPortItem(Telves.Comms.Core.Constants.STR_BUSC2, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC2); break; }
                    case ViewModes.PortGroup.All: { AddPortItem(Telves.Comms.Core.Constants.STR_COM1, Telves.Comms.Core.Enums.ZARIZENIPORT.COM1); AddPortItem(Telves.Comms.Core.Constants.STR_COM2, Telves.Comms.Core.Enums.ZARIZENIPORT.COM2); AddPortItem(Telves.Comms.Core.Constants.STR_BUSC1, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC1); AddPortItem(Telves.Comms.Core.Constants.STR_BUSC2, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC2); break; }
                }
            }
            else
            {
                // A disabled panel shows a single sZadny entry tagged COM1. It therefore takes
                // part in selection when the device port is COM1, and it is subject to the COM1
                // enable rule below.
                AddPortItem(CommonCore.Properties.Resources.sZadny, Telves.Comms.Core.Enums.ZARIZENIPORT.COM1);
            }
            // Each item is matched against the device's port. When nothing matches, SelectedIndex
            // is left unchanged. Each port appears at most once, so at most one item is selected.
            for (int index = 0; index < ChoiceBox378.Items.Count; index++)
            {
                bool isCurrentPort = (Telves.Comms.Core.Enums.ZARIZENIPORT)((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).Tag == ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)device).Bit_PORT;
                if (isCurrentPort)
                {
                    ChoiceBox378.SelectedIndex = index;
                }
                Telves.Comms.Core.Enums.ZARIZENIPORT port = (Telves.Comms.Core.Enums.ZARIZENIPORT)((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).Tag;
                switch (port)
                {
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.COM1:
                        // COM1 stays selectable while fewer than two devices are counted on it. A
                        // count of 2 or more disables it.
                        bool hasRoomOnCom1 = Tree.PocetCidelIB0 < 2;
                        if (hasRoomOnCom1)
                        {
                            ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = true;
                        }
                        else
                        {
                            ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = false;
                        }
                        // An IP_KONVERTOR device overrides the count, so COM1 is enabled for it
                        // even when full.
                        bool isConverterOnCom1 = device.Typ == Telves.Comms.Core.Enums.TYP.IP_KONVERTOR;
                        if (isConverterOnCom1)
                        {
                            ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = true;
                        }
                        break;
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.COM2:
                        // Same rule as COM1, with a limit of 6. A count of 5 enables the item and
                        // 6 disables it.
                        bool hasRoomOnCom2 = Tree.PocetCidelIB1 < 6;
                        if (hasRoomOnCom2)
                        {
                            ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = true;
                        }
                        else
                        {
                            ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = false;
                        }
                        bool isConverterOnCom2 = device.Typ == Telves.Comms.Core.Enums.TYP.IP_KONVERTOR;
                        if (isConverterOnCom2)
                        {
                            ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = true;
                        }
                        break;
                    // A bus channel is disabled while Tree reports a device on the matching COM
                    // port: BusC1 pairs with COM1 and BusC2 with COM2.
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.BusC1:
                        ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = !Tree.JeZarizeniNaCOM1;
                        break;
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.BusC2:
                        ((System.Windows.Controls.ComboBoxItem)ChoiceBox378.Items[index]).IsEnabled = !Tree.JeZarizeniNaCOM2;
                        break;
                }
            }
        }
        /// <summary>
        /// Linear scan for the first modem item whose ListItemModel order equals the enum's integer
        /// value. Returns 0 both when no item matches and when the box is empty, which cannot be
        /// told apart from a match at index 0. Every item's Tag must be a ListItemModel.
        /// </summary>
        internal int FindModemIndex(Telves.Comms.Core.Enums.BitControl_Modem modem)
        {
            for (int index = 0; index < ChoiceBox599.Items.Count; index++)
            {
                bool isMatch = ((ListItemModel)((System.Windows.Controls.ComboBoxItem)ChoiceBox599.Items[index]).Tag).GetOrder() == (int)modem;
                if (isMatch)
                {
                    return index;
                }
            }
            return 0;
        }
        /// <summary>
        /// Makes the five mode toggles act as a one-of-many group. It records the sender in
        /// ActiveToggle, collapses all panels and unchecks every toggle, then re-checks only the
        /// sender and opens its view. A sender that is none of the five leaves all toggles
        /// unchecked and all panels collapsed.
        /// </summary>
        private void OnModeChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ActiveToggle = sender;
            CollapseAllPanels();
            ExpandAllToggle.IsChecked = false;
            FilterToggle190.IsChecked = false;
            ExpandToggle.IsChecked = false;
            FilterToggle192.IsChecked = false;
            FilterToggle193.IsChecked = false;
            bool isSetup = sender == ExpandAllToggle;
            if (isSetup)
            {
                ExpandAllToggle.IsChecked = true;
                // Opens the setup view through the item-click handler, passing ActionButton465 as
                // sender and null event args.
                OnSetupItemClick(ActionButton465, null);
            }
            bool isTemperature = sender == FilterToggle190;
            if (isTemperature)
            {
                FilterToggle190.IsChecked = true;
                ShowTemperatureSettings();
            }
            bool isCalorific = sender == ExpandToggle;
            if (isCalorific)
            {
                ExpandToggle.IsChecked = true;
                ShowCalorificSettings();
            }
            bool isPressure = sender == FilterToggle192;
            if (isPressure)
            {
                FilterToggle192.IsChecked = true;
                ShowPressureSettings();
            }
            bool isInputs = sender == FilterToggle193;
            if (isInputs)
            {
                FilterToggle193.IsChecked = true;
                BuildInputEditors();
            }
        }
        /// <summary>
        /// Any key other than Escape rebuilds the combo's items through RefreshControl and then
        /// forces its drop-down open. The sender must be a ComboBox.
        /// </summary>
        private void OnComboPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            bool isNotEscape = !(e.Key == System.Windows.Input.Key.Escape);
            if (isNotEscape)
            {
                RefreshControl(sender);
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
            }
        }
        /// <summary>
        /// Compares the control by reference against three specific combos and refreshes the
        /// content that belongs to each. Any other control does nothing. The checks are independent
        /// ifs, not a chain.
        /// </summary>
        internal void RefreshControl(object control)
        {
            bool isInputCombo = control == InputCombo;
            if (isInputCombo)
            {
                UpdateInputSelection();
            }
            bool isChannelCombo = control == ChannelCombo;
            if (isChannelCombo)
            {
                UpdateAvailableNumbers();
            }
            bool isModemCombo = control == ChoiceBox599;
            if (isModemCombo)
            {
                UpdateModemOptions();
            }
        }
        /// <summary>
        /// Makes the four section expanders behave as an accordion. The handler is detached first
        /// because the sender may be one of the four just collapsed. Setting it back to expanded
        /// raises Expanded again, and with the handler still attached this method would re-enter.
        /// The handler is reattached at the end.
        /// </summary>
        private void OnExpanderExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.Expander expander = (System.Windows.Controls.Expander)sender;
            expander.Expanded -= new System.Windows.RoutedEventHandler(OnExpanderExpanded);
            this.SectionExpander53.IsExpanded = false;
            this.SectionExpander57.IsExpanded = false;
            this.AdvancedExpander.IsExpanded = false;
            this.SectionExpander65.IsExpanded = false;
            (sender as System.Windows.Controls.Expander).IsExpanded = true;
            (sender as System.Windows.Controls.Expander).Expanded += new System.Windows.RoutedEventHandler(OnExpanderExpanded);
        }
        /// <summary>
        /// Installs a new filter predicate on every text change. The predicate reads
        /// ValueBox180.Text when it runs, not when it is created. An empty box shows every item.
        /// Otherwise the item's Name must contain the text, ignoring case, so "temp" matches
        /// "Outlet Temperature".
        /// </summary>
        private void OnFilterTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(DetailList.Items);
            view.Filter = new Predicate<object>(item =>
            {
                bool noFilter = string.IsNullOrEmpty(ValueBox180.Text);
                bool matches;
                if (noFilter)
                {
                    matches = true;
                }
                else
                {
                    // Items that are not ListItemModel give a null result, and null compared with
                    // 0 is false, so they are hidden while a filter is active.
                    matches = (item as ListItemModel)?.Name.IndexOf(ValueBox180.Text, StringComparison.OrdinalIgnoreCase) >= 0;
                }
                return matches;
            });
            CollectionViewSource.GetDefaultView(DetailList.Items).Refresh();
        }
        /// <summary>
        /// Shows modem details only when the selected item's ListItemModel carries a non-null Tag,
        /// which is then read as MODEMDATA. An empty selection, or an entry without data, collapses
        /// Panel607 instead.
        /// </summary>
        private void ApplySelectedModem()
        {
            bool hasModem = ChoiceBox599.SelectedItem != null && ((ListItemModel)((System.Windows.Controls.ComboBoxItem)ChoiceBox599.SelectedItem).Tag).Tag != null;
            if (hasModem)
            {
                ShowModemData((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)((ListItemModel)((System.Windows.Controls.ComboBoxItem)ChoiceBox599.SelectedItem).Tag).Tag);
                UpdateModemVisibility();
            }
            else
            {
                Panel607.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Writes the pressure or temperature source choice into the selected compensation object
        /// and refreshes the substitute-value box and its unit label. The comboBox argument decides
        /// which of the two blocks runs. SelectedObject must be a KOEFPREPDATA.
        /// </summary>
        private void UpdateCompensationFields(System.Windows.Controls.ComboBox comboBox)
        {
            bool isPressureBox = (object)comboBox == ChoiceBox420 && ChoiceBox420.SelectedItem != null;
            if (isPressureBox)
            {
                Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA coefficients = (Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject;
                // Index 0 means a fixed substitute value. The calculation mode is turned off, the
                // data address is cleared, and the value is shown in the system's default pressure
                // unit.
                bool usesSubstitute = ChoiceBox420.SelectedIndex == 0;
                if (usesSubstitute)
                {
                    coefficients.ModVypoctuTlaku = false;
                    coefficients.AdresaDatTlaku.Update((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)null);
                    // The displayed value is the stored substitute times the unit factor plus the
                    // unit offset. With a factor of 0.5 and an offset of 10, a stored 100 shows as
                    // 60. string.Format uses the current culture for the decimal separator.
                    PressureReplacementBox.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTlak) * Telves.Comms.Core.Constants.DigitJednotek[Tree.SystemData.TypTlakDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[Tree.SystemData.TypTlakDefaultJednotka]);
                    FieldLabel422.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(Tree.SystemData.TypTlakDefaultJednotka) + "]";
                }
                else
                {
                    // Any other index means a measured source. The item's Tag must be ANALOGDATA,
                    // which becomes the data address, and its own unit is used for both the
                    // conversion and the label.
                    coefficients.ModVypoctuTlaku = true;
                    coefficients.AdresaDatTlaku.Update((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox420.SelectedItem).Tag);
                    PressureReplacementBox.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTlak) * Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox420.SelectedItem).Tag).TypJednotky] + Telves.Comms.Core.Constants.OffsetJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox420.SelectedItem).Tag).TypJednotky]);
                    FieldLabel422.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox420.SelectedItem).Tag).TypJednotky) + "]";
                }
            }
            bool isTemperatureBox = (object)comboBox == ChoiceBox424 && ChoiceBox424.SelectedItem != null;
            if (isTemperatureBox)
            {
                Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA coefficients = (Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject;
                // Same rule as pressure: index 0 switches temperature to the fixed substitute
                // value in the default temperature unit.
                bool usesSubstitute = ChoiceBox424.SelectedIndex == 0;
                if (usesSubstitute)
                {
                    coefficients.ModVypoctuTeploty = false;
                    coefficients.AdresaDatTeploty.Update((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)null);
                    TempReplacementBox.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTeplota) * Telves.Comms.Core.Constants.DigitJednotek[Tree.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[Tree.SystemData.TypTeplotaDefaultJednotka]);
                    FieldLabel426.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(Tree.SystemData.TypTeplotaDefaultJednotka) + "]";
                }
                else
                {
                    // A measured temperature source takes its address and its display unit from
                    // the selected ANALOGDATA.
                    coefficients.ModVypoctuTeploty = true;
                    coefficients.AdresaDatTeploty.Update((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox424.SelectedItem).Tag);
                    TempReplacementBox.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTeplota) * Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox424.SelectedItem).Tag).TypJednotky] + Telves.Comms.Core.Constants.OffsetJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox424.SelectedItem).Tag).TypJednotky]);
                    FieldLabel426.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)ChoiceBox424.SelectedItem).Tag).TypJednotky) + "]";
                }
            }
        }
        /// <summary>
        /// Rebuilds the archive-period editor from scratch. ChoiceBoxes ends up ordered as follows:
        /// the two fixed boxes tagged with SystemData, then one new combo per measured input
        /// device, then ChoiceBox713 and ChoiceBox716. SavedSelections gets one entry per box, in
        /// the same order.
        /// </summary>
        private void BuildInputEditors()
        {
            LoadMeasurementBindings();
            editState.Object7 = ComponentToggleEleven;
            ComponentToggleEleven.IsChecked = true;
            CollapseAllPanels();
            LayoutGrid141.Visibility = System.Windows.Visibility.Visible;
            DetailGroup.Header = CommonCore.Properties.Resources.sMericiPeriody;
            ScrollArea.Visibility = System.Windows.Visibility.Visible;
            ScrollArea.IsEnabled = true;
            Panel705.Visibility = System.Windows.Visibility.Visible;
            Panel711.Visibility = System.Windows.Visibility.Collapsed;
            Panel714.Visibility = System.Windows.Visibility.Collapsed;
            InfoText710.Visibility = System.Windows.Visibility.Collapsed;
            // Clearing the rows and replacing both lists keeps a second call from duplicating rows
            // or keeping stale combo references.
            Panel709.Children.Clear();
            SavedSelections = new List<int>();
            ChoiceBoxes = new List<System.Windows.Controls.ComboBox>();
            ChoiceBoxes.Add(ChoiceBox706);
            ChoiceBoxes.Add(ArchivePeriodCombo);
            ChoiceBoxes[0].Tag = hostWindow.MainDetail.Tree.SystemData;
            ChoiceBoxes[1].Tag = hostWindow.MainDetail.Tree.SystemData;
            ChoiceBoxes[0].Foreground = System.Windows.Media.Brushes.Black;
            ChoiceBoxes[1].Foreground = System.Windows.Media.Brushes.Black;
            ChoiceBox706.Tag = ChoiceBoxes[0].Tag;
            ArchivePeriodCombo.Tag = ChoiceBoxes[1].Tag;
            // Both fixed combos are emptied before FillArchivePeriodCombo refills them, so
            // repeated builds do not stack items.
            ChoiceBox706.Items.Clear();
            ArchivePeriodCombo.Items.Clear();
            for (int boxIndex = 0; boxIndex < ChoiceBoxes.Count; boxIndex++)
            {
                FillArchivePeriodCombo(ChoiceBoxes[boxIndex]);
            }
            List<object> inputDevices = new List<object>();
            // Only direct children of the first root node are considered, and AVRIDLO_HW_E3 and
            // P0017_DESKA nodes are skipped.
            for (int nodeIndex = 0; nodeIndex < hostWindow.MainDetail.Tree.Nodes[0].Nodes.Count; nodeIndex++)
            {
                bool isInputDevice = hostWindow.MainDetail.Tree.Nodes[0].Nodes[nodeIndex].Tag.Typ != Telves.Comms.Core.Enums.TYP.AVRIDLO_HW_E3 && !(hostWindow.MainDetail.Tree.Nodes[0].Nodes[nodeIndex].Tag.Typ == Telves.Comms.Core.Enums.TYP.P0017_DESKA);
                if (isInputDevice)
                {
                    inputDevices.Add(hostWindow.MainDetail.Tree.Nodes[0].Nodes[nodeIndex].Tag);
                }
            }
            for (int deviceIndex = 0; deviceIndex < inputDevices.Count; deviceIndex++)
            {
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA device = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(inputDevices[deviceIndex]);
                // Switch-input and counter-input device types get no period row.
                bool isMeasuredInput = device.Typ != Telves.Comms.Core.Enums.TYP.BITY_SPINAC_VSTUPU && !(device.Typ == Telves.Comms.Core.Enums.TYP.P0241_VSTUP_POCITADLA);
                if (isMeasuredInput)
                {
                    System.Windows.Controls.StackPanel row = new System.Windows.Controls.StackPanel();
                    row.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    System.Windows.Controls.Label nameLabel = new System.Windows.Controls.Label();
                    nameLabel.Content = device.OwnerTreeNodeStructure.Text;
                    bool isHwE3 = CommonCore.CommonParam.jeZarizeniTypHW_E3(device);
                    if (isHwE3)
                    {
                        // HW E3 devices show a fixed resource text instead of their tree node
                        // text.
                        nameLabel.Content = CommonCore.Properties.Resources.sVstupovaDeska + " - " + Telves.Comms.Core.ResourceString.GetString(@"CPUObjektTextObjektVzorek") + ")";
                    }
                    nameLabel.MinWidth = 200;
                    System.Windows.Controls.ComboBox periodCombo = new System.Windows.Controls.ComboBox();
                    // The combo carries its device in Tag, and it is appended to ChoiceBoxes
                    // before being filled, so its position there matches its SavedSelections slot.
                    periodCombo.Tag = inputDevices[deviceIndex];
                    ChoiceBoxes.Add(periodCombo);
                    periodCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnPeriodSelectionChanged);
                    periodCombo.DropDownClosed += new System.EventHandler(HighlightChangedSelections);
                    periodCombo.DropDownOpened += new System.EventHandler(SaveSelectionIndexes);
                    periodCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(OnComboPreviewKeyDown);
                    FillArchivePeriodCombo(periodCombo);
                    System.Windows.Controls.Label portLabel = null;
                    // A label is created for every box so far, but only the one from the last pass
                    // is kept. The box appended last is periodCombo, so the title is built from
                    // this row's device. Every Tag must be castable to EntityFabric.
                    for (int boxIndex = 0; boxIndex < ChoiceBoxes.Count; boxIndex++)
                    {
                        portLabel = new System.Windows.Controls.Label();
                        portLabel.Margin = new System.Windows.Thickness(20, 0, 0, 0);
                        portLabel.Content = BuildChannelTitle((Telves.Comms.Core.DataFabric.EntityFabric)ChoiceBoxes[boxIndex].Tag);
                    }
                    row.Children.Add(nameLabel);
                    row.Children.Add(periodCombo);
                    row.Children.Add(portLabel);
                    Panel709.Children.Add(row);
                }
            }
            // Scans each box whose Tag is a CT_VSTUPU_8012 device for child counters of type
            // ENKO_AB. Every Tag, including the SystemData on the first two boxes, is read as
            // OBJEKTDATA here.
            for (int i = 0; i < ChoiceBoxes.Count; i++)
            {
                bool isCounterInputs = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(ChoiceBoxes[i].Tag)).Typ == Telves.Comms.Core.Enums.TYP.CT_VSTUPU_8012;
                if (isCounterInputs)
                {
                    for (int childIndex = 0; childIndex < ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(ChoiceBoxes[i].Tag)).OwnerTreeNodeStructure.Nodes.Count; childIndex++)
                    {
                        bool isEncoder = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(ChoiceBoxes[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag is Telves.Comms.Core.DataFabric.PARAM.CITACDATA && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(ChoiceBoxes[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag)).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ENKO_AB;
                        if (isEncoder)
                        {
                            InfoText710.Visibility = System.Windows.Visibility.Visible;
                            // Vstup is zero-based, and adding 1 gives the shown input number.
                            // Vstup 0 fills the first encoder row and ChoiceBox713, Vstup 1 fills
                            // the second row and ChoiceBox716. Other inputs only reveal the info
                            // text. When several counters match, the last one wins.
                            int inputNumber = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(ChoiceBoxes[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag)).Vstup) + 1;
                            bool isFirstInput = inputNumber == 1;
                            if (isFirstInput)
                            {
                                Panel711.Visibility = System.Windows.Visibility.Visible;
                                ChoiceBox713.Tag = (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(ChoiceBoxes[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag);
                                FieldLabel712.Content = CommonCore.Properties.Resources.sEnkoder + " - " + CommonCore.Properties.Resources.sVstup + " " + inputNumber.ToString() + ")";
                            }
                            bool isSecondInput = inputNumber == 2;
                            if (isSecondInput)
                            {
                                Panel714.Visibility = System.Windows.Visibility.Visible;
                                ChoiceBox716.Tag = (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(ChoiceBoxes[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag);
                                FieldLabel715.Content = CommonCore.Properties.Resources.sEnkoder + " - " + CommonCore.Properties.Resources.sVstup + " " + inputNumber.ToString() + ")";
                            }
                        }
                    }
                }
            }
            // The two encoder combos are appended after the scan, so the scan never reads their
            // Tags. They are added and filled even when their panels stay collapsed.
            ChoiceBoxes.Add(ChoiceBox713);
            ChoiceBoxes.Add(ChoiceBox716);
            ChoiceBox713.Items.Clear();
            ChoiceBox716.Items.Clear();
            FillArchivePeriodCombo(ChoiceBox713);
            FillArchivePeriodCombo(ChoiceBox716);
            // One zero per box keeps SavedSelections the same length as ChoiceBoxes, so both lists
            // can be read with the same index.
            for (int selectionIndex = 0; selectionIndex < ChoiceBoxes.Count; selectionIndex++)
            {
                SavedSelections.Add(0);
            }
            RefreshPeriodComboBoxes();
        }
    }
}
