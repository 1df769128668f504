/*
 * Fills the window and ParamTree.SystemData with a preset gas setup and then relabels the units.
 * It also names the detected input type of a counter from its parent device tag and encoder
 * settings. It derives 4 mA and 20 mA scaling from the last three decimal numbers of an equation's
 * expression. Finally it rebuilds the port combo box from the modem connection type, enabling each
 * entry by how many items already sit on that port. Port entries carry their ZARIZENIPORT in the
 * ComboBoxItem Tag, and the selection code reads the port back from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CommonCore;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core;


namespace App
{
    public sealed partial class ParameterWindow
    {
        //
        // Nastaveni predvyplnenych hodnot (pri prvnim spusteni Setup Wizardu)
        //
        private void OnPresetClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Priklad zemniho plynu
            GasTypeComboBox.SelectedIndex = 2;
            // The refresh follows the gas-type change and comes before every field write below, so
            // the CO2, H2, unit and value fields are set after it.
            RefreshFields();
            // co2
            Co2Text.Text = "0" + "," + "8";
            // The text is built with a comma as the decimal separator, read back through
            // ParseInput, and its Value is converted to float before it goes into SystemData.
            ParamTree.SystemData.CO2 = Convert.ToSingle(host.ValidateTextBox(Co2Text, DisplayMode.FieldIndex.Decimal).Value);
            // h2
            H2Text.Text = "0" + "," + "5";
            ParamTree.SystemData.H2 = Convert.ToSingle(host.ValidateTextBox(H2Text, DisplayMode.FieldIndex.Decimal).Value);
            // Spalne teplo
            FillUnitComboBoxFrom(FlueUnitCombo, UNIT._kWp3, ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
            // Hutnota
            FillUnitComboBoxFrom(DensityUnitCombo, UNIT._2, ParamTree.SystemData.TypHutnotaDefaultJednotka);
            // spalne teplo
            FlueUnitCombo.SelectedIndex = 1; // MJ/m3
            // hutnota
            DensityUnitCombo.SelectedIndex = 0;


            // ApplyDefaultUnits runs after the unit combos are filled and selected, and before
            // the heating value and density are converted into SystemData.
            ApplyDefaultUnits();


            // If the sender is neither option button, density stays 0, so DensityText shows a zero
            // to two decimals and HeatingValueText keeps its earlier text. Density is scaled by
            // the ratio of the PrepocetHustotyPlynu and HustotaVzduchu entries at index _kg3 and
            // formatted to two decimals. SystemData.Hutnota is then parsed back from that text, so
            // it carries the two-decimal rounding.
            float density = 0;
            if (sender == GasOptionButton)
            {
                // 10.000 is the double 10.0, so the box receives "10" and not "10.000".
                HeatingValueText.Text = 10.000.ToString();    // MJ/m3
                density = 0.7865f;
            }

            if (sender == AirOptionButton)
            {
                // 11.500 is the double 11.5, written with the current culture's decimal separator.
                // The stored SpalneTeplo is the parsed text less OffsetJednotek, divided by
                // DigitJednotek, both taken for the default heating unit. For example, with a
                // digit of 1000 and an offset of 0, 11.5 is stored as 0.0115.
                HeatingValueText.Text = 11.500.ToString();     // MJ/m3
                density = 0.774f;
            }
            // Relativni hustota (vypocteme primo, jelikoz se v Setup Wizardu nezadava)
            DensityText.Text = string.Format("{0:0.00}", density * (Constants.PrepocetHustotyPlynu[(int)UNIT._kg3] / Constants.HustotaVzduchu[(int)UNIT._kg3]));
            // Spalne teplo
            ParamTree.SystemData.SpalneTeplo = Convert.ToSingle((Convert.ToDouble(host.ValidateTextBox(HeatingValueText, DisplayMode.FieldIndex.Decimal).Value) - (double)Constants.OffsetJednotek[(int)ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[(int)ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
            // Hustota
            ParamTree.SystemData.Hutnota = Convert.ToSingle((Convert.ToDouble(host.ValidateTextBox(DensityText, DisplayMode.FieldIndex.Decimal).Value)));

            // Labels are refreshed after the unit types have been set, so they show the preset's
            // units.
            UpdateUnitLabels();

            // The confirmation appears only after every field and SystemData value has been
            // written.
            host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }


        /// <summary>
        /// The pressure label is the text "kPa", then the unit name of its default unit type, then
        /// "g". The height and heating labels show only the unit name of their default unit type.
        /// </summary>
        internal void UpdateUnitLabels()
        {
            PressureLabel.Content = "kPa" + ResourceString.GetJednotky(ParamTree.SystemData.TypTlakDefaultJednotka) + "g";
            HeightLabel.Content = ResourceString.GetJednotky(ParamTree.SystemData.TypVyskaDefaultJednotka);
            HeatingLabel.Content = ResourceString.GetJednotky(ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
        }

        /// <summary>
        /// The parent tag's Typ is tested in a fixed order: fuel/water counter, ABU, PRUTOCOMER,
        /// then any E3 hardware other than the two TDB types, then OBJEmtc. Any other parent
        /// returns sNenalezeno. Because of this order, an OBJEmtc parent that jeZarizeniTypHW_E3
        /// accepts gets sNF from the earlier branch and never reaches its own checks. Within a
        /// branch, the encoder test comes before the VF bit, so a counter that has both reports
        /// sEnkoder.
        /// </summary>
        internal string GetStatusText(CITACDATA counter)
        {
            if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.CITAC_PALIVA_VODY)
            {
                if (counter.TypEncoderu == TYPENKODERU.Enkoder)
                {
                    return CommonCore.Properties.Resources.sEnkoder;
                }
                else if (((VELICINADATA)counter).Bit_VFVstup)
                {
                    return CommonCore.Properties.Resources.sVF;
                }
                else
                {
                    return CommonCore.Properties.Resources.sNenalezeno;
                }
            }
            else if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ABU)
            {
                if (counter.TypEncoderu == TYPENKODERU.Indexer)
                {
                    return CommonCore.Properties.Resources.sIndexer;
                }
                else
                {
                    return CommonCore.Properties.Resources.sNenalezeno;
                }
            }
            else if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.PRUTOCOMER)
            {
                if (counter.TypEncoderu == TYPENKODERU.Enkoder)
                {
                    return CommonCore.Properties.Resources.sEnkoder;
                }
                else
                {
                    return CommonCore.Properties.Resources.sNenalezeno;
                }
            }
            else if ((counter.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.TDBmeric &&
                    counter.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.TDBip) &&
                    CommonParam.jeZarizeniTypHW_E3(counter.OwnerTreeNodeStructure.Parent.Tag))
            {
                return CommonCore.Properties.Resources.sNF;
            }
            else if (counter.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.OBJEmtc)
            {
                // Only pulse-signal inputs on the fuel or water input get the encoder/VF/not-found
                // check. Every other input of an OBJEmtc parent reports sNF.
                if (counter.Typ == TYP.TYP_PULZNI_SIGNAL
                    && (((VELICINADATA)counter).Vstup == VSTUP.VSTUP_SIGNAL_PALIVO || ((VELICINADATA)counter).Vstup == VSTUP.VSTUP_SIGNAL_VODA))
                {
                    if (counter.TypEncoderu == TYPENKODERU.Enkoder)
                    {
                        return CommonCore.Properties.Resources.sEnkoder;
                    }
                    else if (((VELICINADATA)counter).Bit_VFVstup)
                    {
                        return CommonCore.Properties.Resources.sVF;
                    }
                    else
                    {
                        return CommonCore.Properties.Resources.sNenalezeno;
                    }
                }
                else
                {
                    return CommonCore.Properties.Resources.sNF;
                }
            }
            else
            {
                return CommonCore.Properties.Resources.sNenalezeno;
            }
        }

        /// <summary>
        /// Only CALCULATED quantities are parsed. The matched numbers must have digits on both
        /// sides of the culture's separator, so plain integers such as "4" are skipped. With the
        /// last three matches a, b, c, At4mA = (4c - b)/a and At20mA = (20c - b)/a. For example,
        /// 2.0, 8.0, 1.5 gives (6 - 8)/2 = -1 and (30 - 8)/2 = 11. If a is 0, double division
        /// yields infinity or NaN.
        /// </summary>
        internal DisplayMode.Coefficients ParseCoefficients(ROVNICEDATA equation)
        {
            DisplayMode.Coefficients result = new DisplayMode.Coefficients();

            if (equation.AdresaDatVeliciny.Typ == TYP.CALCULATED)
            {
                ExpressionBox.Text = equation.MatVyraz;
                double[] numbers;

                double[] lastThree = new double[3];

                // zjistime aktualni znak pro oddeleni desetinnych mist - "." nebo "," (aby se spravne zparsovaly parametry z textu v textboxu)
                if (CultureHelper.zvolenyCulture.NumberFormat.NumberDecimalSeparator == ",")
                {
                    // The comma is swapped for a dot and parsed with the invariant culture, so the
                    // result does not depend on the thread culture. Numbers written with a dot are
                    // not matched in this branch.
                    numbers =
                        System.Text.RegularExpressions.Regex.Matches(ExpressionBox.Text, @"[0-9]+,[0-9]+").OfType<System.Text.RegularExpressions.Match>()
                            .Select(match => Convert.ToDouble(match.Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                }
                else
                {
                    numbers =
                        System.Text.RegularExpressions.Regex.Matches(ExpressionBox.Text, @"[0-9]+\.[0-9]+").OfType<System.Text.RegularExpressions.Match>()
                            .Select(match => Convert.ToDouble(match.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                }

                // With fewer than three decimal numbers, At4mA and At20mA keep the values the new
                // Coefficients object starts with.
                if (numbers.Length > 2)
                {
                    Array.Copy(numbers, numbers.Length - 3, lastThree, 0, 3);
                    if (lastThree.Length == 3)
                    {
                        result.At4mA = (4 * lastThree[2] - lastThree[1]) / lastThree[0];
                        result.At20mA = (20 * lastThree[2] - lastThree[1]) / lastThree[0];
                    }
                }
            }


            // doplneni URI veliciny, kterou pouziji jako vyslednou pro vytvoreni matematicke rovnice
            List<VELICINADATA> quantities = GetQuantitiesForTag(equation.OwnerTreeNodeStructure);
            // Quantity is set only when exactly one quantity belongs to the node; with none or
            // several, it stays unset.
            if (quantities.Count == 1)
            {
                result.Quantity = quantities[0];
            }

            return result;
        }


        /// <summary>
        /// The port rides in Tag, so selection and enabling code compare ports rather than display
        /// texts, and several items may share a text.
        /// </summary>
        internal void AddPortItem(string text, ZARIZENIPORT port)
        {
            ComboBoxItem item = new ComboBoxItem();
            item.Content = text;
            item.Tag = port;
            ModeComboBox.Items.Add(item);
        }


        /// <summary>
        /// The list is cleared and rebuilt on every call. DetailPanel3 is enabled only for modems
        /// and is collapsed whenever jeKosnt_E3 rejects the device's constants. A modem connection
        /// type not listed in the switch adds no items, and a sensor always gets IB0 alone.
        /// </summary>
        internal void RefreshPortList(bool isModem, DisplayMode.ConnectionType connectionType, OBJEKTDATA device)
        {
            ModeComboBox.Items.Clear();
            DetailPanel3.Visibility = System.Windows.Visibility.Visible;
            DetailPanel3.IsEnabled = (bool)isModem;
            if (!CommonParam.jeKosnt_E3(device.GetSYSTEMDATAKONST()))
            {
                DetailPanel3.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Dynamicke namapovani tag property u polozek v COM Port comboboxu, v zavislosti na aktualnim typu modemu
            if (isModem == true)  // jedna se o modem
            {
                switch ((DisplayMode.TYPYPRIPOJENI_MODEM)connectionType)
                {
                    // RS232 a RS485
                    case DisplayMode.TYPYPRIPOJENI_MODEM.RS232RS485:
                        AddPortItem("IB0 (COM1)", ZARIZENIPORT.TG_IB0);
                        AddPortItem("IB1 (COM2)", ZARIZENIPORT.TG_IB1);
                        break;
                    // XBEE
                    case DisplayMode.TYPYPRIPOJENI_MODEM.XBEE:
                        AddPortItem("IB0 (COM3)", ZARIZENIPORT.TG_IB0_XBEE);
                        AddPortItem("IB1 (COM4)", ZARIZENIPORT.TG_IB1_XBEE);
                        break;
                    // RS485 a XBEE
                    case DisplayMode.TYPYPRIPOJENI_MODEM.RS232RS485_XBEE:
                        AddPortItem("IB0 (COM1)", ZARIZENIPORT.TG_IB0);
                        AddPortItem("IB1 (COM2)", ZARIZENIPORT.TG_IB1);
                        AddPortItem("IB0 (COM3)", ZARIZENIPORT.TG_IB0_XBEE);
                        AddPortItem("IB1 (COM4)", ZARIZENIPORT.TG_IB1_XBEE);
                        break;
                }
            }
            else    // jedna se o senzor
            {
                AddPortItem("IB0 (COM1)", ZARIZENIPORT.TG_IB0);
            }

            // Vybrani adekvatni polozky v COM Portu comboboxu (pokud je nekde ulozena), u zarizeni - senzory
            for (int i = 0; i < ModeComboBox.Items.Count; i++)
            {
                // Every item is checked, so if several items match the stored port, the last one
                // wins. If none match, the freshly cleared list stays unselected.
                if ((ZARIZENIPORT)((ComboBoxItem)ModeComboBox.Items[i]).Tag == ((ZARIZENIDATA)device).Bit_PORT)
                {
                    ModeComboBox.SelectedIndex = i;
                }

                switch ((ZARIZENIPORT)((ComboBoxItem)ModeComboBox.Items[i]).Tag)
                {
                    case ZARIZENIPORT.TG_IB0:
                        // IB0 stays enabled while fewer than 2 items are counted on it, and IB1
                        // while fewer than 6. A TYP_INA device re-enables either one regardless of
                        // the count. The XBEE ports are disabled whenever ParamTree flags a device
                        // on COM1 or COM2.
                        if (ParamTree.PocetCidelIB0 < 2)
                            ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = true;
                        else
                            ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = false;

                        // zarizeni je uz pripojeno, protoze jsem v okne existujicich zarizeni, ktere je online (VIDITELNE)
                        if (device.Typ == TYP.TYP_INA)
                            ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = true;

                        break;
                    case ZARIZENIPORT.TG_IB1:
                        if (ParamTree.PocetCidelIB1 < 6)
                            ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = true;
                        else
                            ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = false;

                        // zarizeni je uz pripojeno, protoze jsem v okne existujicich zarizeni, ktere je online (VIDITELNE)
                        if (device.Typ == TYP.TYP_INA)
                            ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = true;

                        break;
                    case ZARIZENIPORT.TG_IB0_XBEE:
                        ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = !ParamTree.JeZarizeniNaCOM1;
                        break;
                    case ZARIZENIPORT.TG_IB1_XBEE:
                        ((ComboBoxItem)ModeComboBox.Items[i]).IsEnabled = !ParamTree.JeZarizeniNaCOM2;
                        break;
                }

            }
        }

        /// <summary>
        /// Searches ModelBox, not ModeComboBox, comparing each item's DisplayItem value with the modem's
        /// integer value and returning the first match. When nothing matches it returns 0, the same
        /// result as a match on the first item.
        /// </summary>
        internal int FindPortIndex(BitControl_Modem modem)
        {
            for (int i = 0; i < ModelBox.Items.Count; i++)
            {
                if (((DisplayItem)((ComboBoxItem)ModelBox.Items[i]).Tag).GetOrder() == (int)modem)
                {
                    return i;
                }
            }

            return 0;
        }
    }
}
