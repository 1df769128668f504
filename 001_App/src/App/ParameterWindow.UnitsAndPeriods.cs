/*
 * Shows and edits settings held in ParamTree.SystemData. It fills unit combo boxes from the unit
 * texts, shows the gas composition and the reference values, and applies period choices from combo
 * boxes to the device, the archive, meters or devices. It also switches the grid between tree,
 * list or both. unitComboBoxes and savedSelectedIndices are parallel lists of equal length.
 * SaveSelectedIndices takes a snapshot of the selections, and UpdateComboBoxColors then marks each
 * combo that has moved away from it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : System.Windows.Window
    {
        /// <summary>
        /// Returns true at the first non-null quantity from ParamTree.ListOfVeliciny whose Typ
        /// equals the given type. It returns false when the list is empty or nothing matches.
        /// </summary>
        private bool HasObjectOfType(Telves.Comms.Core.Enums.TYP type)
        {
            OBJEKTDATA objekt = null;
            foreach (OBJEKTCISLODATA velicina in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsNotNullValue))
            {
                objekt = velicina;
                if (objekt.Typ == type)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lists one group of units, starting at firstUnit and counting upward until the first unit
        /// whose text is empty. For example, starting at Bar it adds each following unit with a
        /// text and stops at the first gap.
        /// </summary>
        internal void FillUnitComboBoxFrom(System.Windows.Controls.ComboBox comboBox, Telves.Comms.Core.Enums.UNIT firstUnit, Telves.Comms.Core.Enums.UNIT selectedUnit)
        {
            comboBox.Items.Clear();
            for (Telves.Comms.Core.Enums.UNIT unit = firstUnit; (int)unit < 255; unit++)
            {
                // An empty text ends the group, and only at that point is the selection applied.
                // If no empty text appears before 255, the loop ends without selecting anything.
                if (Telves.Comms.Core.ResourceString.GetJednotky(unit) == string.Empty)
                {
                    // If selectedUnit is not in the group, SelectedIndex stays at -1, which is its
                    // value after Items.Clear.
                    for (int i = 0; i < comboBox.Items.Count; i++)
                        if ((Telves.Comms.Core.Enums.UNIT)((System.Windows.Controls.ComboBoxItem)comboBox.Items[i]).Tag == selectedUnit)
                            comboBox.SelectedIndex = i;
                    break;
                }
                System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                item.Content = Telves.Comms.Core.ResourceString.GetJednotky(unit);
                item.Tag = unit;
                comboBox.Items.Add(item);
            }
            // Only when the host check on ParamTree passes and SystemData has Umi_ELCOR3 set, some
            // items are hidden instead of removed. Their indices therefore still match the unit
            // order.
            if (host.dje_zLY49GLPTMRRDHCQ_ejd(ParamTree) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
            {
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    ((System.Windows.Controls.ComboBoxItem)comboBox.Items[i]).Visibility = System.Windows.Visibility.Visible;
                    // Only groups that start at Bar or Celzia are cut down, and for them only the
                    // first two items stay visible. All other groups keep every item.
                    switch (firstUnit)
                    {
                        case (Telves.Comms.Core.Enums.UNIT)(Telves.Comms.Core.Enums.UNIT.Bar):
                            // For example, in a Bar group of five items, the items at indices 2, 3
                            // and 4 are collapsed and 0 and 1 remain.
                            if (i != 0 && i != 1)
                                ((System.Windows.Controls.ComboBoxItem)comboBox.Items[i]).Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        case (Telves.Comms.Core.Enums.UNIT)(Telves.Comms.Core.Enums.UNIT.Celzia):
                            if (i != 0 && i != 1)
                                ((System.Windows.Controls.ComboBoxItem)comboBox.Items[i]).Visibility = System.Windows.Visibility.Collapsed;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike FillUnitComboBoxFrom, this skips every unit with an empty text anywhere in 0 to
        /// 254 instead of stopping at the first gap. The list can therefore span several unit
        /// groups.
        /// </summary>
        private void FillAllUnitsComboBox(System.Windows.Controls.ComboBox comboBox, Telves.Comms.Core.Enums.UNIT selectedUnit)
        {
            comboBox.Items.Clear();
            for (Telves.Comms.Core.Enums.UNIT unit = 0; (int)unit < 255; unit++)
            {
                if (Telves.Comms.Core.ResourceString.GetJednotky(unit) != string.Empty) //Preskakují se nesmysly
                {
                    System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                    item.Content = Telves.Comms.Core.ResourceString.GetJednotky(unit);
                    item.Tag = unit;
                    comboBox.Items.Add(item);
                }
            }
            // Each unit appears at most once, so at most one item matches. With no match, the
            // selection stays at -1.
            for (int i = 0; i < comboBox.Items.Count; i++)
                if ((Telves.Comms.Core.Enums.UNIT)((System.Windows.Controls.ComboBoxItem)comboBox.Items[i]).Tag == selectedUnit)
                    comboBox.SelectedIndex = i;
        }

        /// <summary>
        /// Zobrazeni hlavniho objektu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewModeChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The options panel is shown by default and hidden only in tree-only mode.
            optionsPanel.Visibility = System.Windows.Visibility.Visible;
            // Both views share the grid: the tree takes row 0 and the list takes row 1, each
            // spanning one row.
            if (sender == this.showBothRadio)
            {
                NavigationTree.Visibility = System.Windows.Visibility.Visible;
                detailList.Visibility = System.Windows.Visibility.Visible;
                Grid.SetRowSpan(NavigationTree, 1);
                Grid.SetRowSpan(detailList, 1);
                Grid.SetRow(NavigationTree, 0);
                Grid.SetRow(detailList, 1);
            }
            if (sender == this.showTreeOnlyRadio)
            {
                NavigationTree.Visibility = System.Windows.Visibility.Visible;
                detailList.Visibility = System.Windows.Visibility.Collapsed;
                // The tree spans both rows. The list's span is reset to 1 so that it does not keep
                // a span of 2 from list-only mode.
                Grid.SetRowSpan(NavigationTree, 2);
                Grid.SetRowSpan(detailList, 1);
                Grid.SetRow(NavigationTree, 0);
                optionsPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == this.showListOnlyRadio)
            {
                NavigationTree.Visibility = System.Windows.Visibility.Collapsed;
                detailList.Visibility = System.Windows.Visibility.Visible;
                Grid.SetRowSpan(NavigationTree, 1);
                // The list moves to row 0 and covers both rows, while the hidden tree gets its
                // span reset to 1.
                Grid.SetRowSpan(detailList, 2);
                Grid.SetRow(detailList, 0);
            }
            // Runs after every call, even when sender matched none of the three radios.
            SaveRowFlags();
        }

        /// <summary>
        /// Writes each gas component from SystemData into its box with plain ToString, so the
        /// current culture decides the decimal separator and no fixed precision or unit is applied.
        /// </summary>
        internal void ShowGasComposition()
        {
            float value;
            methaneBox.Text = (ParamTree.SystemData.C1H4).ToString();
            nitrogenBox.Text = (ParamTree.SystemData.N2_H2).ToString();
            Co2Text.Text = (ParamTree.SystemData.CO2).ToString();
            ethaneBox.Text = (ParamTree.SystemData.C2H6).ToString();
            propaneBox.Text = (ParamTree.SystemData.C3H8).ToString();
            waterVaporBox.Text = (ParamTree.SystemData.H2O).ToString();
            value = ParamTree.SystemData.H2S;
            hydrogenSulfideBox.Text = value.ToString();
            value = ParamTree.SystemData.H2;
            H2Text.Text = value.ToString();
            value = ParamTree.SystemData.CO;
            carbonMonoxideBox.Text = value.ToString();
            value = ParamTree.SystemData.O2;
            oxygenBox.Text = value.ToString();
            value = ParamTree.SystemData.iC4H10;
            isobutaneBox.Text = value.ToString();
            value = ParamTree.SystemData.nC4H10;
            txt_nC4H10_KURZY.Text = value.ToString();
            value = ParamTree.SystemData.iC5H12;
            txt_iC5H12_KURZY.Text = value.ToString();
            value = ParamTree.SystemData.nC5H12;
            nPentaneBox.Text = value.ToString();
            value = ParamTree.SystemData.C6H14;
            hexaneBox.Text = value.ToString();
            value = ParamTree.SystemData.C7H16;
            heptaneBox.Text = value.ToString();
            value = ParamTree.SystemData.C8H18;
            octaneBox.Text = value.ToString();
            value = ParamTree.SystemData.C9H20;
            txt_C9H20_KURZY.Text = value.ToString();
            value = ParamTree.SystemData.C10H22;
            txt_C10H22_KURZY.Text = value.ToString();
            value = ParamTree.SystemData.He;
            heliumBox.Text = value.ToString();
            value = ParamTree.SystemData.Ar;
            argonBox.Text = value.ToString();
        }

        /// <summary>
        /// Zobrazení základních proměnných
        /// </summary>
        internal void RefreshSettingsView()
        {
            // The composition is shown first. Each unit label is then built by placing the unit
            // text between two StringTable pieces.
            ShowGasComposition();
            pressureUnitLabel.Content = StringTable.dje_zR4969SHZ_ejd(-434670410) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTlakDefaultJednotka) + StringTable.dje_zR4969SHZ_ejd(-434670774);
            temperatureUnitLabel.Content = StringTable.dje_zR4969SHZ_ejd(-434670410) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringTable.dje_zR4969SHZ_ejd(-434670774);
            // The pressure is formatted in the default pressure unit, and both temperatures use
            // the default temperature unit.
            referencePressureBox.Text = host.FormatValue(ParamTree.SystemData.VztaznyTlak, ParamTree.SystemData.TypTlakDefaultJednotka);
            referenceTemperatureBox.Text = host.FormatValue(ParamTree.SystemData.VztaznaTeplota, ParamTree.SystemData.TypTeplotaDefaultJednotka);
            minTemperatureBox.Text = host.FormatValue(ParamTree.SystemData.MinMezTeploty, ParamTree.SystemData.TypTeplotaDefaultJednotka);
        }

        /// <summary>
        /// A null selection, for example while a combo is being cleared or refilled, is ignored. In
        /// every branch the stored period is compared with Constants.PeriodaCas at the selected
        /// index, so picking the value already stored changes nothing. The index must lie inside
        /// PeriodaCas.
        /// </summary>
        private void OnPeriodSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (((System.Windows.Controls.ComboBox)sender).SelectedItem != null)
            {
                if (sender == this.devicePeriodComboBox || sender == this.archivePeriodComboBox   //Změny základních proměnných
                    || sender == this.meterPeriodComboBox || sender == this.secondaryMeterPeriodComboBox)
                {
                    if (sender == this.devicePeriodComboBox) {
                        if (ParamTree.SystemData.NejmensiPeriodaSekund != Constants.PeriodaCas[this.devicePeriodComboBox.SelectedIndex])
                        {
                            // The device period is not written directly but goes through
                            // PeriodMeasureChange on the tag of the first tree node.
                            Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(ParamTree.Nodes[0].Tag, Constants.PeriodaCas[this.devicePeriodComboBox.SelectedIndex]);
                        }
                    }
                    if (sender == this.archivePeriodComboBox && ParamTree.SystemData.PeriodaArchivuSekund != Constants.PeriodaCas[this.archivePeriodComboBox.SelectedIndex])
                    {
                        // The archive period is assigned directly, and
                        // ParamTree.RebuildDelkyArchivu runs right after so that it sees the new
                        // value.
                        ParamTree.SystemData.PeriodaArchivuSekund = Constants.PeriodaCas[this.archivePeriodComboBox.SelectedIndex];
                        ParamTree.RebuildDelkyArchivu();
                    }
                    // For both meter combos, the Tag must be a CITACDATA that also casts to
                    // CITACPERIODAMERENIDATA, or the cast throws. The meter's own
                    // PeriodaMereniSekund is compared, not the device minimum.
                    if (sender == this.meterPeriodComboBox && ((Telves.Comms.Core.DataFabric.PARAM.CITACPERIODAMERENIDATA)(Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((System.Windows.Controls.ComboBox)sender).Tag).PeriodaMereniSekund != Constants.PeriodaCas[this.meterPeriodComboBox.SelectedIndex])
                        Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange((OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((System.Windows.Controls.ComboBox)sender).Tag, Constants.PeriodaCas[((System.Windows.Controls.ComboBox)sender).SelectedIndex]);
                    if (sender == this.secondaryMeterPeriodComboBox && ((Telves.Comms.Core.DataFabric.PARAM.CITACPERIODAMERENIDATA)(Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((System.Windows.Controls.ComboBox)sender).Tag).PeriodaMereniSekund != Constants.PeriodaCas[this.secondaryMeterPeriodComboBox.SelectedIndex])
                        Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange((OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((System.Windows.Controls.ComboBox)sender).Tag, Constants.PeriodaCas[((System.Windows.Controls.ComboBox)sender).SelectedIndex]);
                }
                else  //Změny čítačů nebo vstupů
                    if (((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)((System.Windows.Controls.ComboBox)sender).Tag).NejmensiPeriodaSekund != Constants.PeriodaCas[((System.Windows.Controls.ComboBox)sender).SelectedIndex])
                    Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange((OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)((System.Windows.Controls.ComboBox)sender).Tag, Constants.PeriodaCas[((System.Windows.Controls.ComboBox)sender).SelectedIndex]);

                // Prenactou se hodnoty do gridu dle nastavene periody
                InitializePeriodCombos();
                // The period combos are rebuilt and the view is refreshed after every non-null
                // selection, whether or not a period was changed.
                RefreshView3();
            }
        }

        /// <summary>
        /// Colours each unit combo green when its index differs from the snapshot and black when it
        /// matches. For example, a saved index of 2 and a current index of 3 give green.
        /// </summary>
        private void UpdateComboBoxColors(object sender, System.EventArgs e)
        {
            for (int i = 0; i < savedSelectedIndices.Count; i++)
            {
                if (savedSelectedIndices[i] != unitComboBoxes[i].SelectedIndex)
                    unitComboBoxes[i].Foreground = System.Windows.Media.Brushes.Green;
                else
                    unitComboBoxes[i].Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// Takes the current indices as the new baseline. savedSelectedIndices must already hold as
        /// many entries as unitComboBoxes, because items are replaced by index and not added.
        /// </summary>
        private void SaveSelectedIndices(object sender, System.EventArgs e)
        {
            for (int i = 0; i < unitComboBoxes.Count; i++)
                savedSelectedIndices[i] = unitComboBoxes[i].SelectedIndex;
        }
    }
}
