/*
 * Builds and drives parts of the parameter editor window. It routes combo changes to their
 * handlers and keeps one of four expanders open at a time. It filters the object list by search
 * text and builds the archive-period panel, with one period combo for system data, one per listed
 * device and one per quadrature-encoder input. It also converts replacement pressure and
 * temperature into display units, saves the display mode to XML, adds missing map entries after
 * the user confirms, and fills bit-status lists. Those lists must be filled with
 * PopulateBitStatusList before RefreshBitStatusList reads them.
 */
using System;
using System.Data;
using System.Windows;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window 
    {
        /// <summary>
        /// Dispatches on the control that raised the event by comparing references. A source that
        /// matches none of the three controls does nothing.
        /// </summary>
        internal void HandleMenuClick(object source)
        {
            if (source == InputCombo)
            {
                UpdateInputSelection();
            }
            if (source == AddressCombo)
            {
                UpdateComboAvailability();
            }
            if (source == ModemBitComboBox)
            {
                ApplyModemBits();
            }
        }
        /// <summary>
        /// Keeps the four expanders exclusive. If the sender is one of the four, the reset
        /// collapses it and the last step expands it again. Detaching the handler first keeps that
        /// re-expansion from re-entering this method.
        /// </summary>
        private void OnExpanderExpanded(object sender, RoutedEventArgs e)
        {
            ((System.Windows.Controls.Expander)sender).Expanded -= OnExpanderExpanded;
            mainExpander.IsExpanded = false;
            optionsExpander.IsExpanded = false;
            detailsExpander.IsExpanded = false;
            extraExpander.IsExpanded = false;
            ((System.Windows.Controls.Expander)sender).IsExpanded = true;
            ((System.Windows.Controls.Expander)sender).Expanded += OnExpanderExpanded;
        }
        /// <summary>
        /// Sets MatchesSearchText as the filter on the list's default view and refreshes it, so
        /// every keystroke filters the list again against the current text.
        /// </summary>
        private void OnSearchTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            var v = (System.Windows.Data.CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(ObjectList.Items);
            v.Filter = MatchesSearchText;
            System.Windows.Data.CollectionViewSource.GetDefaultView(ObjectList.Items).Refresh();
        }
        private bool MatchesSearchText(object item)
        {
            // With empty search text every item is shown.
            if (string.IsNullOrEmpty(searchTextBox.Text))
            {
                return true;
            }
            // Lifted comparison: when the item is not a DisplayItem, null >= 0 is false, so such
            // items are hidden whenever search text is present. The match is a case-insensitive
            // substring test.
            return (item as DisplayItem)?.Name.IndexOf(searchTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
        }
        private void ApplyModemSelection()
        {
            // The selected item must be a ComboBoxItem tagged with a DisplayItem. When its inner
            // Tag is null, or nothing is selected, the modem panel is hidden.
            if (ModemBitComboBox.SelectedItem != null && ((DisplayItem)((System.Windows.Controls.ComboBoxItem)ModemBitComboBox.SelectedItem).Tag).Tag != null)
            {
                // The modem data is loaded before the panel is refreshed, so the panel shows the
                // newly selected modem's values.
                LoadModemSettings((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)((DisplayItem)((System.Windows.Controls.ComboBoxItem)ModemBitComboBox.SelectedItem).Tag).Tag);
                RefreshModemPanel();
            } 
            else
            {
                modemPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Only the branch whose combo matches the argument runs. Any other combo, or one with no
        /// selection, leaves everything unchanged. SelectedObject must be a KOEFPREPDATA, or the
        /// casts throw.
        /// </summary>
        private void UpdateUnitDisplays(System.Windows.Controls.ComboBox combo)
        {
            if (combo == pressureSourceCombo && pressureSourceCombo.SelectedItem != null)
            {
                // Index 0 means no measured source. Calculation mode is switched off, the data
                // address is cleared, and the stored replacement value is shown in the system
                // default pressure unit as value * DigitJednotek[unit] + OffsetJednotek[unit]. For
                // example, a stored 100 with factor 0.01 and offset 0 shows as 1.
                if (pressureSourceCombo.SelectedIndex == 0)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).ModVypoctuTlaku = false;
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).AdresaDatTlaku.Update(null);
                    // The formatted value goes to the text box, and the label is built as prefix +
                    // unit name + suffix from the same unit index.
                    replacementPressureTextBox.Text = string.Format(StringLookup.Get(-787173357), Convert.ToDouble(((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).NahradniTlak) * Telves.Comms.Core.Constants.DigitJednotek[ParamTree.SystemData.TypTlakDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[ParamTree.SystemData.TypTlakDefaultJednotka]);
                    replacementPressureLabel.Content = StringLookup.Get(-787202747) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTlakDefaultJednotka) + StringLookup.Get(-787202739);
                }
                else {
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).ModVypoctuTlaku = true;
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).AdresaDatTlaku.Update((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)pressureSourceCombo.SelectedItem).Tag);
                    replacementPressureTextBox.Text = string.Format(StringLookup.Get(-787173357), Convert.ToDouble(((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).NahradniTlak) * Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)pressureSourceCombo.SelectedItem).Tag).TypJednotky] + Telves.Comms.Core.Constants.OffsetJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)pressureSourceCombo.SelectedItem).Tag).TypJednotky]);
                    replacementPressureLabel.Content = StringLookup.Get(-787202747) + Telves.Comms.Core.ResourceString.GetJednotky(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)pressureSourceCombo.SelectedItem).Tag).TypJednotky) + StringLookup.Get(-787202739);
                }
            }
            // Mirrors the pressure branch for temperature, using NahradniTeplota, the temperature
            // default unit and the temperature address.
            if (combo == temperatureSourceCombo && temperatureSourceCombo.SelectedItem != null)
            {
                if (temperatureSourceCombo.SelectedIndex == 0)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).ModVypoctuTeploty = false;
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).AdresaDatTeploty.Update(null);
                    replacementTemperatureTextBox.Text = string.Format(StringLookup.Get(-787173357), Convert.ToDouble(((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).NahradniTeplota) * Telves.Comms.Core.Constants.DigitJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[ParamTree.SystemData.TypTeplotaDefaultJednotka]);
                    replacementTemperatureLabel.Content = StringLookup.Get(-787202747) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.Get(-787202739);
                }
                else {
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).ModVypoctuTeploty = true;
                    ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).AdresaDatTeploty.Update((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)temperatureSourceCombo.SelectedItem).Tag);
                    replacementTemperatureTextBox.Text = string.Format(StringLookup.Get(-787173357), Convert.ToDouble(((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)SelectedObject).NahradniTeplota) * Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)temperatureSourceCombo.SelectedItem).Tag).TypJednotky] + Telves.Comms.Core.Constants.OffsetJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)temperatureSourceCombo.SelectedItem).Tag).TypJednotky]);
                    replacementTemperatureLabel.Content = StringLookup.Get(-787202747) + Telves.Comms.Core.ResourceString.GetJednotky(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)temperatureSourceCombo.SelectedItem).Tag).TypJednotky) + StringLookup.Get(-787202739);
                }
            }
        }
        /// <summary>
        /// Rebuilds the period panel from scratch. The lists are recreated and portPanelB
        /// is cleared, so repeated calls don't accumulate combos. Order in PeriodComboBoxes: two
        /// system-wide combos, one per listed device, then the two encoder combos.
        /// </summary>
        private void InitializeChannelPanels()
        {
            // Marks AddressSlot2 as State.SeventhRef and checks it before the panels are reset.
            State.SeventhRef = AddressSlot2;
            AddressSlot2.IsChecked = true;
            HideAllPanels();
            SummaryGrid.Visibility = System.Windows.Visibility.Visible;
            OutputGroup.Header = CommonCore.Properties.Resources.sMericiPeriody;
            ContentScroller.Visibility = System.Windows.Visibility.Visible;
            ContentScroller.IsEnabled = true;
            portPanel.Visibility = System.Windows.Visibility.Visible;
            portPanelC.Visibility = System.Windows.Visibility.Collapsed;
            portPanelD.Visibility = System.Windows.Visibility.Collapsed;
            portTextB.Visibility = System.Windows.Visibility.Collapsed;
            // Clearing portPanelB and recreating both lists below is what lets this method run
            // again without leftover rows or indices.
            portPanelB.Children.Clear();
            selectedIndices = new System.Collections.Generic.List<int>();
            PeriodComboBoxes = new System.Collections.Generic.List<System.Windows.Controls.ComboBox>();
            PeriodComboBoxes.Add(PortComboA);
            PeriodComboBoxes.Add(PortComboB);
            PeriodComboBoxes[0].Tag = hostWindow.ActiveReportWindow.ParamTree.SystemData;
            PeriodComboBoxes[1].Tag = hostWindow.ActiveReportWindow.ParamTree.SystemData;
            PeriodComboBoxes[0].Foreground = System.Windows.Media.Brushes.Black;
            PeriodComboBoxes[1].Foreground = System.Windows.Media.Brushes.Black;
            PortComboA.Tag = PeriodComboBoxes[0].Tag;
            PortComboB.Tag = PeriodComboBoxes[1].Tag;
            // FillPeriodComboBox only appends items, so each fixed combo is emptied before it is
            // filled.
            PortComboA.Items.Clear();
            PortComboB.Items.Clear();
            int i;
            for (i = 0; i < PeriodComboBoxes.Count; i++)
            {
                FillPeriodComboBox(PeriodComboBoxes[i]);
            } 
            var list = new System.Collections.Generic.List<object>();
            int ID = 0;
            // Collects the child nodes under the first root node, skipping the two input-board
            // types.
            for (; ID < hostWindow.ActiveReportWindow.ParamTree.Nodes[0].Nodes.Count; ID++)
            {
                if (hostWindow.ActiveReportWindow.ParamTree.Nodes[0].Nodes[ID].Tag.Typ != Telves.Comms.Core.Enums.TYP.VSTUPNI_SIL_ZAR_E3 && hostWindow.ActiveReportWindow.ParamTree.Nodes[0].Nodes[ID].Tag.Typ != Telves.Comms.Core.Enums.TYP.VSTUPNI_DESKA)
                {
                    list.Add(hostWindow.ActiveReportWindow.ParamTree.Nodes[0].Nodes[ID].Tag);
                }
            }
            for (ID = 0; ID < list.Count; ID++)
            {
                var zarizeni = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)list[ID];
                // Volume correctors and periodic archives get no period row. Every other collected
                // device gets a label, a new combo and a channel description in portPanelB.
                if (zarizeni.Typ != Telves.Comms.Core.Enums.TYP.KOREKTOR_OBJEMU && zarizeni.Typ != Telves.Comms.Core.Enums.TYP.ARCHIV_PERIODICKY)
                {
                    var stkP = new System.Windows.Controls.StackPanel();
                    stkP.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    var lblNazev = new System.Windows.Controls.Label();
                    lblNazev.Content = zarizeni.OwnerTreeNodeStructure.Text;
                    // Hardware E3 devices get a composed input-board label instead of their tree
                    // node text.
                    if (CommonCore.CommonParam.jeZarizeniTypHW_E3(zarizeni))
                    {
                        lblNazev.Content = CommonCore.Properties.Resources.sVstupovaDeska + StringLookup.Get(-787202882) + Telves.Comms.Core.ResourceString.GetString(StringLookup.Get(-787173828)) + StringLookup.Get(-787203483);
                    }
                    lblNazev.MinWidth = 200;
                    var cbx = new System.Windows.Controls.ComboBox();
                    cbx.Tag = list[ID];
                    PeriodComboBoxes.Add(cbx);
                    // Each dynamic combo gets the same selection, dropdown and key handlers as the
                    // period logic expects. Its Tag holds the device, which later loops cast to
                    // OBJEKTDATA.
                    cbx.SelectionChanged += OnPeriodSelectionChanged;
                    cbx.DropDownClosed += HighlightChangedPorts;
                    cbx.DropDownOpened += SavePortSelections;
                    cbx.PreviewKeyDown += OnComboKeyDown;
                    FillPeriodComboBox(cbx);
                    System.Windows.Controls.Label lblVelPopis = null;
                    // Each pass overwrites lblVelPopis, so only the label built for the last entry
                    // survives. That entry is cbx, just added, so the description belongs to this
                    // device.
                    for (var j = 0; j < PeriodComboBoxes.Count; j++)
                    {
                        lblVelPopis = new System.Windows.Controls.Label();
                        lblVelPopis.Margin = new System.Windows.Thickness(20, 0, 0, 0);
                        lblVelPopis.Content = GetChannelLabel((Telves.Comms.Core.DataFabric.EntityFabric)PeriodComboBoxes[j].Tag);
                    }
                    stkP.Children.Add(lblNazev);
                    stkP.Children.Add(cbx);
                    stkP.Children.Add(lblVelPopis);
                    portPanelB.Children.Add(stkP);
                }
            }
            for (ID = 0; ID < PeriodComboBoxes.Count; ID++)
            {
                // Scans every combo collected so far, including the two system combos, for
                // counting meters. Their child CITACDATA nodes with a quadrature encoder reveal
                // panel C or D.
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)PeriodComboBoxes[ID].Tag).Typ == Telves.Comms.Core.Enums.TYP.SCITACI_MERIDLO)
                {
                    for (int j = 0; j < ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)PeriodComboBoxes[ID].Tag).OwnerTreeNodeStructure.Nodes.Count; j++)
                    {
                        if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)PeriodComboBoxes[ID].Tag).OwnerTreeNodeStructure.Nodes[j].Tag is Telves.Comms.Core.DataFabric.PARAM.CITACDATA && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)PeriodComboBoxes[ID].Tag).OwnerTreeNodeStructure.Nodes[j].Tag).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.KVADRAT)
                        {
                            portTextB.Visibility = System.Windows.Visibility.Visible;
                            // Vstup is zero-based. Vstup 0 gives indexZac 1, which shows panel C
                            // and tags PortComboC with that counter. Vstup 1 gives indexZac 2,
                            // which uses panel D. Any other value leaves both panels collapsed.
                            int indexZac = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)PeriodComboBoxes[ID].Tag).OwnerTreeNodeStructure.Nodes[j].Tag).Vstup + 1;
                            if (indexZac == 1)
                            {
                                portPanelC.Visibility = System.Windows.Visibility.Visible;
                                PortComboC.Tag = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)PeriodComboBoxes[ID].Tag).OwnerTreeNodeStructure.Nodes[j].Tag;
                                portLabelC.Content = CommonCore.Properties.Resources.sEnkoder + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sVstup + StringLookup.Get(-787202185) + indexZac.ToString() + StringLookup.Get(-787203483);
                            }
                            if (indexZac == 2)
                            {
                                portPanelD.Visibility = System.Windows.Visibility.Visible;
                                PortComboD.Tag = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)PeriodComboBoxes[ID].Tag).OwnerTreeNodeStructure.Nodes[j].Tag;
                                portLabelD.Content = CommonCore.Properties.Resources.sEnkoder + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sVstup + StringLookup.Get(-787202185) + indexZac.ToString() + StringLookup.Get(-787203483);
                            }
                        }
                    }
                }
            }
            // The two encoder combos are always appended and filled, even when their panels stay
            // collapsed. This keeps them at the last two positions of PeriodComboBoxes.
            PeriodComboBoxes.Add(PortComboC);
            PeriodComboBoxes.Add(PortComboD);
            PortComboC.Items.Clear();
            PortComboD.Items.Clear();
            FillPeriodComboBox(PortComboC);
            FillPeriodComboBox(PortComboD);
            // One stored index per combo, all starting at 0. With three listed devices the list
            // holds 2 + 3 + 2 = 7 combos, so seven zeros are added.
            for (int j = 0; j < PeriodComboBoxes.Count; j++)
            {
                selectedIndices.Add(0);
            }
            // Runs after all combos and indices exist, so the sync sees the complete list.
            SyncPeriodCombos();
        }
        /// <summary>
        /// Appends one item per entry of TxtPolePeriodaArchivu, in array order, with text looked up
        /// through ResourceString. It never clears the combo, so callers pass a new or emptied
        /// combo.
        /// </summary>
        internal void FillPeriodComboBox(System.Windows.Controls.ComboBox combo)
        {
            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPolePeriodaArchivu.Length; i++)
            {
                var cbi = new System.Windows.Controls.ComboBoxItem();
                cbi.Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPolePeriodaArchivu[i]);
                combo.Items.Add(cbi);
            }
        }
        /// <summary>
        /// Returns a channel description for the entity that is the parent of one of the fabric's
        /// analog or counter channels. The checks run in a fixed order and the first match wins.
        /// When nothing matches, the result is an empty string.
        /// </summary>
        private string GetChannelLabel(Telves.Comms.Core.DataFabric.EntityFabric entity)
        {
            if (Fabric.AnalogFirst != null && entity == Fabric.AnalogFirst.Parent)
            {
                return CommonCore.Properties.Resources.sPrvniKanal + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sPressure + StringLookup.Get(-787203483);
            }
            if (Fabric.AnalogThird != null && entity == Fabric.AnalogThird.Parent)
            {
                return CommonCore.Properties.Resources.sPrvniKanal + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sTemperature + StringLookup.Get(-787203483);
            }
            if (Fabric.CitacFirst != null && entity == Fabric.CitacFirst.Parent)
            {
                // When both counters share one parent, that parent gets a combined
                // first-and-second-channel volume label. The later check against CitacSecond's
                // parent is then never reached for that entity.
                if (Fabric.CitacSecond != null && Fabric.CitacFirst.Parent == Fabric.CitacSecond.Parent)
                {
                    return CommonCore.Properties.Resources.sPrvniKanal + StringLookup.Get(-787203904) + CommonCore.Properties.Resources.sDruhyKanal + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sVolumes + StringLookup.Get(-787203483);
                }
                return CommonCore.Properties.Resources.sPrvniKanal + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sObjem + StringLookup.Get(-787203483);
            }
            if (Fabric.AnalogSecond != null && entity == Fabric.AnalogSecond.Parent)
            {
                return CommonCore.Properties.Resources.sDruhyKanal + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sPressure + StringLookup.Get(-787203483);
            }
            if (Fabric.AnalogFourth != null && entity == Fabric.AnalogFourth.Parent)
            {
                return CommonCore.Properties.Resources.sDruhyKanal + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sTemperature + StringLookup.Get(-787203483);
            }
            if (Fabric.CitacSecond != null && entity == Fabric.CitacSecond.Parent)
            {
                return CommonCore.Properties.Resources.sDruhyKanal + StringLookup.Get(-787202882) + CommonCore.Properties.Resources.sObjem + StringLookup.Get(-787203483);
            }
            return string.Empty;
        }
        /// <summary>
        /// Writes the chosen display mode (0, 1 or 2) into the same field of every settings row. If
        /// no radio is checked, the rows keep their old value. If more than one is checked, the
        /// last checked one wins.
        /// </summary>
        private void SaveCheckStatesToXml()
        {
            foreach (System.Data.DataRow item in hostWindow.SettingsTable.Rows)
            {
                if (displayModeRadio1.IsChecked == true)
                {
                    item.SetField(StringLookup.Get(-787190804), 0);
                }
                if (displayModeRadio2.IsChecked == true)
                {
                    item.SetField(StringLookup.Get(-787190804), 1);
                }
                if (displayModeRadio3.IsChecked == true)
                {
                    item.SetField(StringLookup.Get(-787190804), 2);
                }
            }
            // DataTable.WriteXml needs a non-empty TableName, so the name is set just before
            // writing.
            hostWindow.SettingsTable.TableName = StringLookup.Get(-787213854);
            // WriteSchema stores the schema with the data, so column types come back when the file
            // is read again.
            hostWindow.SettingsTable.WriteXml(hostWindow.DataFolder + StringLookup.Get(-787213867), System.Data.XmlWriteMode.WriteSchema);
        }
        /// <summary>
        /// Updates target's AdresaDatVeliciny with the selected item's Tag only when SelectedObject
        /// is a SETPOINTDATA and the combo has a selection. Otherwise nothing changes.
        /// </summary>
        private void BindSetpointAddress(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA target, System.Windows.Controls.ComboBox combo)
        {
            if (SelectedObject is Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA && combo.SelectedItem != null)
            {
                ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)target).AdresaDatVeliciny.Update((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)combo.SelectedItem).Tag);
            }
        }
        private void AddMissingMapItem(object source)
        {
            // If source is none of the five slots, typUPS stays 0 and the name stays empty. The
            // prompt below still appears in that case.
            Telves.Comms.Core.Enums.TYP typUPS = 0;
            string sNameUPS = string.Empty;
            if (source == AddressSlot3)
            {
                typUPS = Telves.Comms.Core.Enums.TYP.UPS_SELV_RYCHLA_MAPA;
                sNameUPS = CommonCore.Properties.Resources.sRychlaMapa;
            }
            if (source == AddressSlot4)
            {
                // The Modbus slot picks between two map types based on whether the system data
                // reports Umi_ELCOR3.
                typUPS = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3 ? Telves.Comms.Core.Enums.TYP.UPS_SELEVM3_MODBUS_DATA : Telves.Comms.Core.Enums.TYP.UPS_SELV_MODBUS_MAPA;
                sNameUPS = CommonCore.Properties.Resources.sModbusMapa;
            }
            if (source == AddressSlot5)
            {
                typUPS = Telves.Comms.Core.Enums.TYP.UPS_SELV_MAPA_VOLANI;
                sNameUPS = CommonCore.Properties.Resources.sMapaVolani;
            }
            if (source == AddressSlot6)
            {
                typUPS = Telves.Comms.Core.Enums.TYP.UPS_SELV_MAPA_SMS_CTR;
                sNameUPS = CommonCore.Properties.Resources.sMapaSmsCTR;
            }
            if (source == AddressSlot7)
            {
                typUPS = Telves.Comms.Core.Enums.TYP.UPS_SELV_MAPA_SMS_TXT;
                sNameUPS = CommonCore.Properties.Resources.sMapaSmsTxt;
            }
            // The map is added as typUPS with a second argument of 0, and only after the user
            // answers yes.
            if (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sNenalezeno + StringLookup.Get(-787202185) + sNameUPS + StringLookup.Get(-787202267) + CommonCore.Properties.Resources.sPridat + StringLookup.Get(-787213105)) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
            {
                ((Telves.Comms.Core.DataFabric.PARAM.UPSDATA)ParamTree.Vypocty).Add(typUPS, 0);
                // Validation runs again and the same slot is reselected so the view picks up the
                // map just added. Nothing changes if the answer is not yes.
                RefreshValidation();
                OnTargetSelected(source, null);
            }
        }
        /// <summary>
        /// Keeps the modem's Bit_SMSPosilat and SecureCheck in step. SelectedObject must be a
        /// MODEMDATA, or the cast throws.
        /// </summary>
        internal void SetSmsSendFlag(bool send)
        {
            if (send)
            {
                ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)SelectedObject).Bit_SMSPosilat = true;
                SecureCheck.IsChecked = true;
            }
            else
            {
                ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)SelectedObject).Bit_SMSPosilat = false;
                SecureCheck.IsChecked = false;
            }
        }
        /// <summary>
        /// Replaces the block's inlines with a black label run followed by a green value run. A
        /// second label and value pair, with its own prefix, is added only when both of its strings
        /// are non-empty.
        /// </summary>
        internal void WriteStatusInlines(System.Windows.Controls.TextBlock block, string label, string value, string secondLabel, string secondValue)
        {
            block.Inlines.Clear();
            block.Inlines.Add(new System.Windows.Documents.Run(label + StringLookup.Get(-787202185))
            {
                Foreground = System.Windows.Media.Brushes.Black
            });
            block.Inlines.Add(new System.Windows.Documents.Run(value)
            {
                Foreground = System.Windows.Media.Brushes.Green
            });
            if (secondLabel != string.Empty && secondValue != string.Empty)
            {
                block.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Get(-787202224) + secondLabel + StringLookup.Get(-787202185))
                {
                    Foreground = System.Windows.Media.Brushes.Black
                });
                block.Inlines.Add(new System.Windows.Documents.Run(secondValue) {
                    Foreground = System.Windows.Media.Brushes.Green
                });
            }
            block.Margin = new System.Windows.Thickness(5, 0, 0, 0);
        }
        /// <summary>
        /// Acts only while the radio holds focus, so changes made while it lacks focus do not
        /// update diagnostics.
        /// </summary>
        private void OnRadioFocused(object sender, RoutedEventArgs e)
        {
            if (((System.Windows.Controls.RadioButton)sender).IsFocused)
            {
                UpdateDiagnostics(false);
            }
        }
        /// <summary>
        /// Handles both Checked and Unchecked. The focus test means IsChecked changes made by
        /// RefreshBitStatusList, while the box lacks focus, do not reach UpdateStatusBit.
        /// </summary>
        private void OnBitCheckboxFocused(object sender, RoutedEventArgs e)
        {
            if (((System.Windows.Controls.CheckBox)sender).IsFocused)
            {
                // The bit order stored in the row's DisplayItem identifies the bit, and it is
                // passed to UpdateStatusBit together with the checkbox.
                int id = (int)((DisplayItem)((System.Windows.Controls.ListViewItem)((System.Windows.Controls.CheckBox)sender).Tag).Tag).Tag;
                UpdateStatusBit((System.Windows.Controls.CheckBox)sender, id);
            }
        }
        /// <summary>
        /// Each bit gets a row whose DisplayItem.Tag holds PoradiBitu. RefreshBitStatusList looks
        /// up bits[id] with that value, so every PoradiBitu must also be a key of the dictionary
        /// passed there, or the lookup throws KeyNotFoundException.
        /// </summary>
        internal void PopulateBitStatusList(System.Windows.Controls.ListView list, System.Collections.Generic.Dictionary<int, Telves.Comms.Core.DataFabric.PARAM.INFORMACEBITUSTATUSU> bits)
        {
            // Rows follow the dictionary's enumeration order. The checkbox state and label text
            // stay empty here and are filled by RefreshBitStatusList.
            list.Items.Clear();
            foreach (var item in bits)
            {
                var cbx = new System.Windows.Controls.CheckBox();
                cbx.Margin = new System.Windows.Thickness(0, 0, 10, 0);
                cbx.Checked += OnBitCheckboxFocused;
                cbx.Unchecked += OnBitCheckboxFocused;
                var lblNazev = new System.Windows.Controls.Label();
                lblNazev.Margin = new System.Windows.Thickness(0);
                var stkP = new System.Windows.Controls.StackPanel();
                stkP.Orientation = System.Windows.Controls.Orientation.Horizontal;
                stkP.Children.Add(cbx);
                stkP.Children.Add(lblNazev);
                var lvi = new System.Windows.Controls.ListViewItem();
                lvi.Content = stkP;
                var bdn = new DisplayItem();
                bdn.Name = item.Value.NazevLng;
                bdn.Tag = item.Value.PoradiBitu;
                lvi.Tag = bdn;
                list.Items.Add(lvi);
                // OnBitCheckboxFocused follows this chain: CheckBox.Tag, then ListViewItem, then
                // DisplayItem, then the bit order.
                cbx.Tag = lvi;
            }
        }
        /// <summary>
        /// Walks the rows built by PopulateBitStatusList. Children[0] is the checkbox and
        /// Children[1] the label, as laid out there. For each row it sets the check state, the name
        /// and whether the row is enabled from bits[id].
        /// </summary>
        private void RefreshBitStatusList(System.Windows.Controls.ListView list, System.Collections.Generic.Dictionary<int, Telves.Comms.Core.DataFabric.PARAM.INFORMACEBITUSTATUSU> bits)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                int id = (int)((DisplayItem)((System.Windows.Controls.ListViewItem)list.Items[i]).Tag).Tag;
                ((System.Windows.Controls.CheckBox)((System.Windows.Controls.StackPanel)((System.Windows.Controls.ListViewItem)list.Items[i]).Content).Children[0]).IsChecked = bits[id].Stav;
                ((System.Windows.Controls.Label)((System.Windows.Controls.StackPanel)((System.Windows.Controls.ListViewItem)list.Items[i]).Content).Children[1]).Content = bits[id].NazevLng;
                ((System.Windows.Controls.ListViewItem)list.Items[i]).IsEnabled = bits[id].Enable;
            }
        }
    }
}
