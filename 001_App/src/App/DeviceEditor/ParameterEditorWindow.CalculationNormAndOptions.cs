/*
 * Part of ParameterEditorWindow that keeps the calculation-norm panels and the option checkboxes
 * in step with the device data. RefreshFromSettings writes the norm picked in CalculationNormCombo
 * into the SYSTEMDATA held in the Tag of DeviceTree's first node. It then hides every
 * norm-dependent panel and shows the ones that norm uses. Next it calls SetPanelsVisibility with a
 * mode chosen from which table objects exist, and fills the density and heat fields with
 * unit-converted values. OnOptionChecked is a shared checkbox handler that acts only for the
 * focused box: it sets isDirty2 and flips single bits or values in EditedObject, the root
 * SYSTEMDATA or the parameter header, depending on which box fired.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// The combo's SelectedIndex is used directly as the enum value, here cast to
        /// PREPOCETPODLENORMY and below to AccessMode.HeatingMode, so the combo's item order must
        /// match both enums.
        /// </summary>
        private void RefreshFromSettings()
        {
            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PrepocetPodleNormy = (PREPOCETPODLENORMY)(byte)CalculationNormCombo.SelectedIndex;

            // All 21 norm panels (291 to 351 in steps of 3) are collapsed first so that only the
            // ones the switch below turns on stay visible; without this reset, panels from the
            // previously selected norm would remain shown.
            StackPanel291.Visibility = Visibility.Collapsed;
            StackPanel294.Visibility = Visibility.Collapsed;
            StackPanel297.Visibility = Visibility.Collapsed;
            StackPanel300.Visibility = Visibility.Collapsed;
            StackPanel303.Visibility = Visibility.Collapsed;
            StackPanel306.Visibility = Visibility.Collapsed;
            StackPanel309.Visibility = Visibility.Collapsed;
            StackPanel312.Visibility = Visibility.Collapsed;
            StackPanel315.Visibility = Visibility.Collapsed;
            StackPanel318.Visibility = Visibility.Collapsed;
            StackPanel321.Visibility = Visibility.Collapsed;
            StackPanel324.Visibility = Visibility.Collapsed;
            StackPanel327.Visibility = Visibility.Collapsed;
            StackPanel330.Visibility = Visibility.Collapsed;
            StackPanel333.Visibility = Visibility.Collapsed;
            StackPanel336.Visibility = Visibility.Collapsed;
            StackPanel339.Visibility = Visibility.Collapsed;
            StackPanel342.Visibility = Visibility.Collapsed;
            StackPanel345.Visibility = Visibility.Collapsed;
            StackPanel348.Visibility = Visibility.Collapsed;
            StackPanel351.Visibility = Visibility.Collapsed;

            // Defaults before the switch: the state hint is shown and ExtraPanel2 is disabled.
            // Only NotCalculated hides the hint, and only Norm2 enables the panel.
            TextBlock290.Visibility = Visibility.Visible;
            TextBlock290.Text = ResourceStrings.StateHint;
            ExtraPanel2.IsEnabled = false;

            // An index that matches no case leaves all norm panels collapsed, with the hint shown
            // and ExtraPanel2 disabled.
            switch ((AccessMode.HeatingMode)CalculationNormCombo.SelectedIndex)
            {
                case AccessMode.HeatingMode.NotCalculated:
                    {
                        // SetPanelsVisibility runs after the switch and assigns StackPanel381
                        // again, so its final state comes from AccessMode.GetPanelVisibility.
                        StackPanel381.Visibility = Visibility.Collapsed;
                        TextBlock290.Visibility = Visibility.Collapsed;
                        break;
                    }
                case AccessMode.HeatingMode.Norm1:
                    {
                        // Norm1 shows none of the norm panels and keeps the default hint.
                        break;
                    }
                case AccessMode.HeatingMode.Norm2:
                    {
                        // Norm2 is the only case that shows StackPanel312 without the full tables,
                        // and the only one that enables ExtraPanel2.
                        StackPanel297.Visibility = Visibility.Visible;
                        StackPanel312.Visibility = Visibility.Visible;
                        ExtraPanel2.IsEnabled = true;
                        break;
                    }
                case AccessMode.HeatingMode.Norm3:
                    {
                        // Norm3, Norm5, Norm7 and Norm8 all end with the same pair, 294 and 297,
                        // visible; only the order of the assignments differs.
                        StackPanel297.Visibility = Visibility.Visible;
                        StackPanel294.Visibility = Visibility.Visible;
                        break;
                    }
                case AccessMode.HeatingMode.Norm4:
                    {
                        // Norm4 shows StackPanel297 alone.
                        StackPanel297.Visibility = Visibility.Visible;
                        break;
                    }
                case AccessMode.HeatingMode.Norm5:
                    {
                        StackPanel297.Visibility = Visibility.Visible;
                        StackPanel294.Visibility = Visibility.Visible;
                        break;
                    }
                case AccessMode.HeatingMode.Norm6:
                    {
                        // Norm6 shows all 21 panels, and only after that calls UpdateTableRows to
                        // refresh the rows inside them.
                        StackPanel291.Visibility = Visibility.Visible;
                        StackPanel294.Visibility = Visibility.Visible;
                        StackPanel297.Visibility = Visibility.Visible;
                        StackPanel300.Visibility = Visibility.Visible;
                        StackPanel303.Visibility = Visibility.Visible;
                        StackPanel306.Visibility = Visibility.Visible;
                        StackPanel309.Visibility = Visibility.Visible;
                        StackPanel312.Visibility = Visibility.Visible;
                        StackPanel315.Visibility = Visibility.Visible;
                        StackPanel318.Visibility = Visibility.Visible;
                        StackPanel321.Visibility = Visibility.Visible;
                        StackPanel324.Visibility = Visibility.Visible;
                        StackPanel327.Visibility = Visibility.Visible;
                        StackPanel330.Visibility = Visibility.Visible;
                        StackPanel333.Visibility = Visibility.Visible;
                        StackPanel336.Visibility = Visibility.Visible;
                        StackPanel339.Visibility = Visibility.Visible;
                        StackPanel342.Visibility = Visibility.Visible;
                        StackPanel345.Visibility = Visibility.Visible;
                        StackPanel348.Visibility = Visibility.Visible;
                        StackPanel351.Visibility = Visibility.Visible;
                        UpdateTableRows();
                        break;
                    }
                case AccessMode.HeatingMode.Norm7:
                    {
                        StackPanel297.Visibility = Visibility.Visible;
                        StackPanel294.Visibility = Visibility.Visible;
                        break;
                    }
                case AccessMode.HeatingMode.Norm8:
                    {
                        StackPanel294.Visibility = Visibility.Visible;
                        StackPanel297.Visibility = Visibility.Visible;
                        break;
                    }
                case AccessMode.HeatingMode.Norm9:
                    {
                        // Norm9 shows a subset of 12 panels (291, 294, 297, 300, 303, 312, 321,
                        // 324, 327, 330, 333, 348) and then refreshes the table rows the same way
                        // Norm6 does.
                        StackPanel291.Visibility = Visibility.Visible;
                        StackPanel294.Visibility = Visibility.Visible;
                        StackPanel297.Visibility = Visibility.Visible;
                        StackPanel300.Visibility = Visibility.Visible;
                        StackPanel303.Visibility = Visibility.Visible;
                        StackPanel312.Visibility = Visibility.Visible;
                        StackPanel321.Visibility = Visibility.Visible;
                        StackPanel324.Visibility = Visibility.Visible;
                        StackPanel327.Visibility = Visibility.Visible;
                        StackPanel330.Visibility = Visibility.Visible;
                        StackPanel333.Visibility = Visibility.Visible;
                        StackPanel348.Visibility = Visibility.Visible;
                        UpdateTableRows();
                        break;
                    }
            }

            // The first argument of SetPanelsVisibility comes from which table objects exist. Both
            // tabulka_cadence_vstup_plyn and tabulka_teplotni give 0. Only tabulka_teplotni gives
            // 1. Neither gives 2. Only tabulka_cadence_vstup_plyn gives 3.
            bool TabelaHodnot = (HasObject(Telves.Comms.Core.Enums.TYP.tabulka_cadence_vstup_plyn) && HasObject(Telves.Comms.Core.Enums.TYP.tabulka_teplotni));
            if (TabelaHodnot)
                SetPanelsVisibility(0, (byte)CalculationNormCombo.SelectedIndex);
            else
            {
                // Reached only when the two tables are not both present, so this test is true
                // exactly when tabulka_teplotni exists alone.
                bool Tlakova = (!HasObject(Telves.Comms.Core.Enums.TYP.tabulka_cadence_vstup_plyn) && HasObject(Telves.Comms.Core.Enums.TYP.tabulka_teplotni));

                if (Tlakova)
                    SetPanelsVisibility(1, (byte)CalculationNormCombo.SelectedIndex);
                else
                {
                    // Reached when tabulka_teplotni is absent; the else branch below is the case
                    // where only tabulka_cadence_vstup_plyn exists.
                    bool BezTabulek = (!HasObject(Telves.Comms.Core.Enums.TYP.tabulka_cadence_vstup_plyn) && !HasObject(Telves.Comms.Core.Enums.TYP.tabulka_teplotni));

                    if (BezTabulek)
                        SetPanelsVisibility(2, (byte)CalculationNormCombo.SelectedIndex);
                    else
                        SetPanelsVisibility(3, (byte)CalculationNormCombo.SelectedIndex);
                }
            }

            // Shown value is the stored Hutnota times DigitJednotek[unit] plus
            // OffsetJednotek[unit], where the unit is TypHutnotaDefaultJednotka used as an array
            // index. For example, with a stored value of 10, a factor of 2 and an offset of 5, the
            // box shows 25, formatted with the looked-up format string.
            TextBox384.Text = string.Format(StringLookup.Lookup(-1721603885),
                    System.Convert.ToDouble(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Hutnota.ToString()) * Telves.Comms.Core.DataFabric.PARAM.KONST.DigitJednotek[(int)
                    (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypHutnotaDefaultJednotka)] + Telves.Comms.Core.DataFabric.PARAM.KONST.OffsetJednotek[(int)
                    (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypHutnotaDefaultJednotka)]);

            // The combo index is taken straight from the PodminkyProHutnotu enum value, so the
            // combo items must follow the enum order.
            ComboBox388.SelectedIndex = (int)(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PodminkyProHutnotu);

            // Same conversion as the density field: SpalneTeplo times DigitJednotek plus
            // OffsetJednotek, both indexed by TypSpalneTeploDefaultJednotka.
            TextBox392.Text = string.Format(StringLookup.Lookup(-1721603885),
                    System.Convert.ToDouble(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).SpalneTeplo.ToString()) * Telves.Comms.Core.DataFabric.PARAM.KONST.DigitJednotek[(int)
                    (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka)] + Telves.Comms.Core.DataFabric.PARAM.KONST.OffsetJednotek[(int)
                    (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka)]);

            // Like the density conditions, the enum value is used directly as the combo index.
            ComboBox397.SelectedIndex = (int)(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PodminkyProSpalneTeplo);
        }
        /// <summary>
        /// Sets the visibility of six rows, a button and a toggle from
        /// AccessMode.GetPanelVisibility. The result depends on the table mode zaznam (0 to 3, as
        /// chosen in RefreshFromSettings), the norm index prepocet and the current access level.
        /// GetPanelVisibility is called once per control with the same arguments, and each call
        /// reads a different property.
        /// </summary>
        private void SetPanelsVisibility(byte zaznam, byte prepocet)
        {
            StackPanel381.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).FirstRow;
            StackPanel382.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).SecondRow;
            StackPanel386.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).ThirdRow;
            StackPanel389.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).FourthRow;
            StackPanel390.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).FifthRow;
            StackPanel395.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).SixthRow;
            Button022.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).ButtonVisibility;
            ToggleButton223.Visibility = AccessMode.GetPanelVisibility(zaznam, prepocet, InputValidator.CurrentAccessLevel).ToggleVisibility;
        }
        /// <summary>
        /// Zmena argumentu obecneho vstupu
        /// </summary>
        private void OnOptionChecked(object sender, RoutedEventArgs e)
        {
            // The direct cast means this handler must only be attached to CheckBox controls; any
            // other sender throws InvalidCastException.
            CheckBox predmet = (CheckBox)sender;
            // Only a change on the box that has keyboard focus is processed. IsChecked changes
            // made while the box is not focused, such as when values are loaded from code, neither
            // mark the editor dirty nor rewrite any bits.
            bool fokus = predmet.IsFocused;
            if (fokus == true)
            {
                // The dirty flag is set for every focused checkbox, including ones none of the
                // blocks below handle.
                isDirty2 = true;

                // Only the modem block checks EditedObject for null and type. The later blocks
                // cast EditedObject directly, so each of those checkboxes must only be reachable
                // while an object of the matching type is edited, otherwise the cast throws.
                if ((EditedObject != null) && (((OBJEKTDATA)EditedObject).Typ == TYP.modem))
                {
                    if (sender == CheckBox551)
                    {
                        // Sets or clears bit 0x04 only; 0xFB is its complement, so for example
                        // 0x07 becomes 0x03 and all other bits are kept.
                        if (CheckBox551.IsChecked == true)
                            ((MODEMDATA)EditedObject).BitControl0 |= 0x04;
                        else
                            ((MODEMDATA)EditedObject).BitControl0 &= 0xFB;
                    }
                    if (sender == CheckBox557)
                    {
                        // CheckBox557 changes no stored data here; it only enables or disables the
                        // delay controls and refreshes the modem view. The view is refreshed again
                        // after the modem block.
                        if (CheckBox557.IsChecked == true)
                            SetDelayEnabled(true);
                        else
                            SetDelayEnabled(false);
                        RefreshModemView();
                    }
                    if (sender == CheckBox547)
                    {
                        // Bit 0x10 of BitControl0, cleared with its complement 0xEF.
                        if (CheckBox547.IsChecked.Value == true)
                            ((MODEMDATA)EditedObject).BitControl0 |= 0x10;
                        else
                            ((MODEMDATA)EditedObject).BitControl0 &= 0xEF;
                    }
                    if (sender == CheckBox584)
                    {
                        // The check state maps to TimeoutOpakovaniAlarmu 1 or 0, and TextBox585
                        // gets a matching looked-up text so the field agrees with the stored
                        // value.
                        if (CheckBox584.IsChecked.Value == true)
                        {
                            ((MODEMDATA)EditedObject).TimeoutOpakovaniAlarmu = 1;
                            TextBox585.Text = StringLookup.Lookup(-1721629277);
                        }
                        else
                        {
                            ((MODEMDATA)EditedObject).TimeoutOpakovaniAlarmu = 0;
                            TextBox585.Text = StringLookup.Lookup(-1721603563);
                        }
                    }
                    // Runs for any focused checkbox while a modem is edited, even one not handled
                    // above.
                    RefreshModemView();
                }

                // CheckBox535 sets bit 0x01 in a field of the root SYSTEMDATA chosen by
                // ChannelIndex. 1 selects BitControl_IRHlavice, 2 selects BitControl_0, 3 selects
                // BitControl_1 and 4 selects BitControl_2. Any other index changes nothing.
                if (sender == CheckBox535)
                {
                    if (displayContext.ChannelIndex == 1)
                    {
                        if (CheckBox535.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_IRHlavice |= 0x01;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_IRHlavice &= 0xFE;
                    }
                    if (displayContext.ChannelIndex == 2)
                    {
                        if (CheckBox535.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 |= 0x01;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 &= 0xFE;
                    }
                    if (displayContext.ChannelIndex == 3)
                    {
                        if (CheckBox535.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 |= 0x01;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 &= 0xFE;
                    }
                    if (displayContext.ChannelIndex == 4)
                    {
                        if (CheckBox535.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_2 |= 0x01;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_2 &= 0xFE;
                    }
                }

                // CheckBox539 uses the same channel-to-field mapping as CheckBox535, but works on
                // bit 0x10, cleared with 0xEF.
                if (sender == CheckBox539)
                {
                    if (displayContext.ChannelIndex == 1)
                    {
                        if (CheckBox539.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_IRHlavice |= 0x10;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_IRHlavice &= 0xEF;
                    }
                    if (displayContext.ChannelIndex == 2)
                    {
                        if (CheckBox539.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 |= 0x10;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 &= 0xEF;
                    }
                    if (displayContext.ChannelIndex == 3)
                    {
                        if (CheckBox539.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 |= 0x10;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 &= 0xEF;
                    }
                    if (displayContext.ChannelIndex == 4)
                    {
                        if (CheckBox539.IsChecked.Value == true)
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_2 |= 0x10;
                        else
                            ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_2 &= 0xEF;
                    }
                }

                // Checked sets Kriterium to 1, shows StackPanel512, hides StackPanel514 and fills
                // both link combos in mode 1. Unchecked sets Kriterium to 0, swaps the panels and
                // refills only ComboBox511 in mode 0; ComboBox513 is left as it was.
                if (sender == CheckBox509)
                {
                    if (CheckBox509.IsChecked == true)
                    {
                        StackPanel512.Visibility = Visibility.Visible;
                        ((SETPOINTDATA)EditedObject).Kriterium = 1;
                        FillLinkCombo(1, EditedObject, ComboBox511);
                        FillLinkCombo(1, EditedObject, ComboBox513);
                        StackPanel514.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        StackPanel512.Visibility = Visibility.Collapsed;
                        ((SETPOINTDATA)EditedObject).Kriterium = 0;
                        FillLinkCombo(0, EditedObject, ComboBox511);
                        StackPanel514.Visibility = Visibility.Visible;
                    }
                }

                // Checking sets bit 0x01, relabels the field and doubles CasSepnuti; unchecking
                // clears the bit and halves it. For example, 30 becomes 60 and then returns to 30,
                // so the two steps must stay paired.
                if (sender == CheckBox429)
                {
                    if (CheckBox429.IsChecked == true)
                    {
                        Label431.Content = ResourceStrings.PulseWidthLabel();
                        ((IMPVYSTUPDATA)EditedObject).BitControl0 |= 0x01;
                        ((IMPVYSTUPDATA)EditedObject).CasSepnuti *= 2;
                    }
                    else
                    {
                        Label431.Content = ResourceStrings.SwitchTimeLabel;
                        ((IMPVYSTUPDATA)EditedObject).BitControl0 &= 0xFE;
                        ((IMPVYSTUPDATA)EditedObject).CasSepnuti /= 2;
                    }
                }

                // Checked sets CasRozepnuti to 0, hides its panel and empties TextBox436.
                // Unchecked sets it to 1, shows the panel and puts a looked-up text in the box.
                if (sender == CheckBox434)
                {
                    if (CheckBox434.IsChecked == true)
                    {
                        ((IMPVYSTUPDATA)EditedObject).CasRozepnuti = 0;

                        StackPanel435.Visibility = Visibility.Collapsed;

                        TextBox436.Text = string.Empty;
                    }
                    else
                    {
                        ((IMPVYSTUPDATA)EditedObject).CasRozepnuti = 1;

                        StackPanel435.Visibility = Visibility.Visible;

                        TextBox436.Text = StringLookup.Lookup(-1721629277);
                    }
                }

                // Bit 0x40 of BitControl is reached through a CITACDATA then VELICINADATA cast, so
                // EditedObject must be a counter. RefreshCounter then redraws from the updated
                // bits.
                if (sender == CheckBox271)
                {
                    if (CheckBox271.IsChecked.Value == true)
                        ((VELICINADATA)(CITACDATA)EditedObject).BitControl |= 0x40;
                    else
                        ((VELICINADATA)(CITACDATA)EditedObject).BitControl &= 0xBF;
                    RefreshCounter((CITACDATA)EditedObject);
                }

                // Bit 0x40 of the diagnostic object's AkcePriZmene, cleared with 0xBF.
                if (sender == ActionOnChangeCheck)
                {
                    if (ActionOnChangeCheck.IsChecked.Value == true)
                        ((DIAGNOSTIKADATA)EditedObject).AkcePriZmene |= 0x40;
                    else
                        ((DIAGNOSTIKADATA)EditedObject).AkcePriZmene &= 0xBF;
                }

                // Unlike the CheckBox492 and CheckBox494 blocks, this writes to EditedObject as
                // SYSTEMDATA, not to the root node's data; it uses bit 0x80.
                if (sender == CheckBox490)
                {
                    if (CheckBox490.IsChecked.Value == true)
                        ((SYSTEMDATA)EditedObject).BitControl |= 0x80;
                    else
                        ((SYSTEMDATA)EditedObject).BitControl &= 0x7F;
                }

                // Bit 0x20 of the edited SYSTEMDATA's BitControl, cleared with 0xDF.
                if (sender == CheckBox457)
                {
                    if (CheckBox457.IsChecked.Value == true)
                        ((SYSTEMDATA)EditedObject).BitControl |= 0x20;
                    else
                        ((SYSTEMDATA)EditedObject).BitControl &= 0xDF;
                }

                // Bit 0x01 of the device object's AkcePriZmene, cleared with 0xFE.
                if (sender == CheckBox369)
                {
                    if (CheckBox369.IsChecked.Value == true)
                        ((ZARIZENIDATA)EditedObject).AkcePriZmene |= 0x01;
                    else
                        ((ZARIZENIDATA)EditedObject).AkcePriZmene &= 0xFE;
                }

                // The check state is not read; every focused toggle applies the device change and
                // shows the changed-object message.
                if (sender == CheckBox371)
                {
                    ApplyDeviceChange(EditedObject);
                    presenter.ShowMessage(ResourceStrings.ObjectChangedText());
                }

                if (sender == CheckBox399)
                {
                    if (CheckBox399.IsChecked.Value == true)
                        ((KOEFPREPDATA)EditedObject).ZpusobVypoctu |= 0x10;
                    else
                        ((KOEFPREPDATA)EditedObject).ZpusobVypoctu &= 0xEF;
                }

                // Inverted logic: an unchecked box sets bit 0x20 and a checked box clears it.
                if (sender == CheckBox601)
                {
                    if (CheckBox601.IsChecked.Value == false)
                        ((ROVNICEDATA)EditedObject).BitControl |= 0x20;
                    else
                        ((ROVNICEDATA)EditedObject).BitControl &= 0xDF;
                }

                // Bit 0x01 of the FTP client's BitControl.
                if (sender == CheckBox650)
                {
                    if (CheckBox650.IsChecked.Value == true)
                        ((FTPKLIENTDATA)EditedObject).BitControl |= 0x01;
                    else
                        ((FTPKLIENTDATA)EditedObject).BitControl &= 0xFE;
                }

                // CheckBox653 through CheckBox658 each own one bit of VyberHodnot, in order 0x01,
                // 0x02, 0x04, 0x08, 0x10 and 0x20. Each clear mask is that bit's complement, so
                // the boxes never disturb each other.
                if (sender == CheckBox653)
                {
                    if (CheckBox653.IsChecked.Value == true)
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot |= 0x01;
                    else
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot &= 0xFE;
                }

                if (sender == CheckBox654)
                {
                    if (CheckBox654.IsChecked.Value == true)
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot |= 0x02;
                    else
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot &= 0xFD;
                }

                if (sender == CheckBox655)
                {
                    if (CheckBox655.IsChecked.Value == true)
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot |= 0x04;
                    else
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot &= 0xFB;
                }

                if (sender == CheckBox656)
                {
                    if (CheckBox656.IsChecked.Value == true)
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot |= 0x08;
                    else
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot &= 0xF7;
                }

                if (sender == CheckBox657)
                {
                    if (CheckBox657.IsChecked.Value == true)
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot |= 0x10;
                    else
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot &= 0xEF;
                }

                if (sender == CheckBox658)
                {
                    if (CheckBox658.IsChecked.Value == true)
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot |= 0x20;
                    else
                        ((FTPKLIENTDATA)EditedObject).VyberHodnot &= 0xDF;
                }

                // CheckBox492 and CheckBox494 write bits 0x01 and 0x02 of BitControl1 in the root
                // SYSTEMDATA, whatever object is being edited.
                if (sender == CheckBox492)
                {
                    if (CheckBox492.IsChecked.Value == true)
                        ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl1 |= 0x01;
                    else
                        ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl1 &= 0xFE;
                }

                if (sender == CheckBox494)
                {
                    if (CheckBox494.IsChecked.Value == true)
                        ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl1 |= 0x02;
                    else
                        ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl1 &= 0xFD;
                }

                // Toggles StackPanel093 together with bit 0x02 of the parameter header's
                // InformaceProTelves. This bit lives in DeviceTree.StrktParametru, not in any
                // node's data.
                if (sender == CheckBox092)
                {
                    if (CheckBox092.IsChecked.Value == true)
                    {
                        StackPanel093.Visibility = Visibility.Visible;
                        DeviceTree.StrktParametru.Hlavicka.InformaceProTelves |= 0x02;
                    }
                    else
                    {
                        StackPanel093.Visibility = Visibility.Collapsed;
                        DeviceTree.StrktParametru.Hlavicka.InformaceProTelves &= 0xFD;
                    }
                }
            }
        }
    }
}
