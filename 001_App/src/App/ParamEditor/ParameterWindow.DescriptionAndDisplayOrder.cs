/*
 * Builds the descriptive texts and control states of the parameter editor window for the object
 * selected in the tree, and writes the user's choices back into ParamTree.SystemData or the
 * selected object. BuildTypeDescription composes a description from the source-type combo box and
 * the owning device's type, and the modem, unit and section-radio handlers copy combo box or radio
 * selections into shared settings. ReadDisplayOrder and FillDisplayOrderGrid convert the
 * display-order array to and from a three-column grid, packing type and number into one column.
 * The move buttons reorder that grid and store the order back at once. Most members read
 * SelectedObject and cast it to a specific data type, so the caller must select a matching object
 * first.
 */
using System;
using System.Linq;
using System.Data;
//
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
//
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window
    {
        //Modflex XMERO
        private const Telves.Comms.Core.Enums.TYP ModflexXmeroType = (Telves.Comms.Core.Enums.TYP)149;
        //Modflex M001
        private const Telves.Comms.Core.Enums.TYP ModflexM001Type = (Telves.Comms.Core.Enums.TYP)150;
        /// <summary>
        /// Device type values given only as numbers; BuildTypeDescription compares them with the
        /// owning device's Typ in its switch.
        /// </summary>
        private const Telves.Comms.Core.Enums.TYP DeviceType97 = (Telves.Comms.Core.Enums.TYP)97;
        private const Telves.Comms.Core.Enums.TYP DeviceType98 = (Telves.Comms.Core.Enums.TYP)98;
        private const Telves.Comms.Core.Enums.TYP DeviceType99 = (Telves.Comms.Core.Enums.TYP)99;
        private const Telves.Comms.Core.Enums.TYP DeviceType147 = (Telves.Comms.Core.Enums.TYP)147;
        private const Telves.Comms.Core.Enums.TYP DeviceType148 = (Telves.Comms.Core.Enums.TYP)148;
        private const Telves.Comms.Core.Enums.TYP DeviceType152 = (Telves.Comms.Core.Enums.TYP)152;

        //
        // Vraci kompletni string obsahujici jak samotny text, tak pokyny pro e-lektor
        //
        internal string BuildTypeDescription()
        {
            // The description is built up step by step; when no branch below adds anything, the
            // empty string is returned.
            string out_tS = String.Empty;

            // Only quantity objects get a description; any other selection returns an empty
            // string.
            bool isQuantity = SelectedObject is VELICINADATA;
            if (isQuantity)
            {
                // The owning device is the Tag of the parent tree node, so the selected quantity
                // must have a parent node whose Tag is ZARIZENIDATA, or the cast throws.
                ZARIZENIDATA z = (ZARIZENIDATA)SelectedObject.OwnerTreeNodeStructure.Parent.Tag;

                // Inputs are configured for the owning device before the description is read from
                // SourceTypeComboBox, so the combo box reflects that device.
                ConfigureInputs(z);
                {
                    // The panel is collapsed, but the text of its current item still becomes the
                    // first word of the description.
                    SourceTypePanel.Visibility = Visibility.Collapsed;
                    if (SourceTypeComboBox.SelectedItem != null)
                    {
                        out_tS += ((ComboBoxItem)SourceTypeComboBox.SelectedItem).Content?.ToString() + " ";
                    }
                }
                {
                    // For HW_E3 devices the text is rebuilt from scratch, so the source-type
                    // prefix added above is discarded.
                    bool isHwE3 = CommonCore.CommonParam.jeZarizeniTypHW_E3(z);
                    if (isHwE3)
                    {
                        out_tS = String.Empty;
                        // The input number is shown one-based, e.g. Vstup 0 gives "Vstup IB1 ". If
                        // the object's type matches neither list, the result stays empty.
                        if (SelectedObject.Typ.In(Telves.Comms.Core.Enums.TYP.VSTUP, Telves.Comms.Core.Enums.TYP.VYPOCET))
                        {
                            out_tS = String.Empty;
                            out_tS += "Vstup ";
                            out_tS += "IB" + (((VELICINADATA)SelectedObject).Vstup + 1).ToString() + " ";
                        }
                        if (SelectedObject.Typ.In(Telves.Comms.Core.Enums.TYP.INFORMACE, Telves.Comms.Core.Enums.TYP.MANINFORMACE, Telves.Comms.Core.Enums.TYP.CYKLINFORMACE))
                        {
                            out_tS = String.Empty;
                            out_tS += "Výstup ";
                            out_tS += "NP" + (((VELICINADATA)SelectedObject).Vstup + 1).ToString() + " ";
                        }
                    }
                    else
                    {
                        // For other devices a fixed StringLookup.ws value is appended after the
                        // source-type prefix, and the owner's type then picks what comes next.
                        out_tS += StringLookup.ws(-787202185);

                        Telves.Comms.Core.Enums.TYP out1 = ((OBJEKTDATA)z).Typ;
                        switch (out1)
                        {
                            case Telves.Comms.Core.Enums.TYP.RS232_KAMSTRUP:
                            case Telves.Comms.Core.Enums.TYP.EKV_AXIS:
                            case ModflexXmeroType:
                                // The test checks the text built so far (combo box item plus the
                                // value appended above), not the device type, to pick the suffix.
                                bool out_s_t = out_tS.Contains("Kamstrup");
                                if (out_s_t)
                                {
                                    out_tS += StringLookup.ws(-787173962);
                                }
                                else
                                {
                                    out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " ";
                                    out_tS += StringLookup.ws(-787173976);
                                }
                                break;

                            case DeviceType97:
                                out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " ";
                                out_tS += StringLookup.ws(-787174008);
                                break;

                            case ModflexM001Type:      //Modul M001
                                out_tS += StringLookup.ws(-787173962);
                                break;

                            // Here the case depends on the owner's type, while the check below
                            // uses the selected quantity's own type.
                            case Telves.Comms.Core.Enums.TYP.CYKLIRS485_VSTUP:
                                {
                                    bool ok_c_i = SelectedObject.Typ == Telves.Comms.Core.Enums.TYP.CYKLIRS485_1;
                                    if (ok_c_i)
                                    {
                                        // The prefix text is replaced, not extended; Vstup 0 gives
                                        // EK1 and any other value gives EK2.
                                        out_tS = "Cyklické lineární čtení ";
                                        out_tS += "registrů modulu ";
                                        out_tS += ((VELICINADATA)SelectedObject).Vstup == 0 ? "EK1" : "EK2";
                                    }
                                    else
                                    {
                                        // A Vstup above 7 matches no case and leaves the text
                                        // unchanged.
                                        switch (((VELICINADATA)SelectedObject).Vstup)
                                        {
                                            case 0:
                                            case 1:
                                                out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " ";
                                                out_tS += ((VELICINADATA)SelectedObject).Vstup == 0 ? "Cyklické_čtení_+1_REG_EK1" : "Cyklické_čtení_+1_REG_EK2";
                                                break;
                                            case 2:
                                            case 3:
                                            case 4:
                                            case 5:
                                            case 6:
                                            case 7:
                                                // Vstup is shown one-based, e.g. Vstup 2 gives "EK3
                                                // ". The earlier prefix is dropped.
                                                out_tS = "Cyklické lineární čtení ";
                                                out_tS += "standardní ";
                                                out_tS += "EK" + (((VELICINADATA)SelectedObject).Vstup + 1).ToString() + " ";
                                                break;
                                        }
                                    }
                                    out_tS = out_tS ?? String.Empty;
                                }
                                break;

                            case DeviceType99:
                                out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " ";
                                out_tS += StringLookup.ws(-787174177);
                                break;

                            case DeviceType98:
                                out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " ";
                                out_tS += StringLookup.ws(-787174194);
                                break;

                            case DeviceType152:
                                out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " ";
                                // Vstup 0 selects one value and any other Vstup the other.
                                out_tS += ((VELICINADATA)SelectedObject).Vstup == 0 ? StringLookup.ws(-787174246) : StringLookup.ws(-787174233);
                                break;

                            case DeviceType147:
                                {
                                    // The extended variant is chosen only when the host has a
                                    // parameter table that contains the EXTENDED module; with no
                                    // table the standard texts are used.
                                    bool extended = hostWindow.ParameterTable != null && hostWindow.ParameterTable.ContainsModuleId(ModuleList.ModuleId.EXTENDED);
                                    switch (((VELICINADATA)SelectedObject).Vstup)
                                    {
                                        case 0:
                                            out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " " + (extended ? StringLookup.ws(-787174560) : StringLookup.ws(-787174259));
                                            break;
                                        case 1:
                                            out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " " + (extended ? StringLookup.ws(-787174578) : StringLookup.ws(-787174565));
                                            break;
                                        case 2:
                                            // Unlike cases 0 and 1, no space is put between
                                            // sTerminal and the appended value.
                                            out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + StringLookup.ws(-787174623);
                                            break;
                                        case 3:
                                            out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + StringLookup.ws(-787174629);
                                            break;
                                    }
                                }
                                break;

                            case DeviceType148:
                                out_tS = out_tS + CommonCore.Properties.Resources.sTerminal + " ";
                                out_tS += ((VELICINADATA)SelectedObject).Vstup == 0 ? StringLookup.ws(-787174426) : StringLookup.ws(-787174643);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            return out_tS;
        }



        /// <summary>
        /// Vyber modemu pro GSM/GPRS komunikaci
        /// </summary>
        internal void ApplyModemBits()
        {
            // With no item selected nothing is stored and the item states are left unchanged.
            if (ModemBitComboBox.SelectedItem != null)
            {
                // ApplyModemSelection runs before the selected index is mapped and stored.
                ApplyModemSelection();
                BitControl_Modem new_brb = Telves.Comms.Core.Enums.BitControl_Modem.DISABLE;
                // The combo box index maps to the mode: 0 DISABLE, 1 SMS_DIAL, 2 RELAY, 3
                // RELAY_AUTO; any other index keeps DISABLE.
                switch (((DisplayItem)((ComboBoxItem)ModemBitComboBox.SelectedItem).Tag).GetIndex())
                {
                    default:
                        break;
                    case 0:
                        new_brb = Telves.Comms.Core.Enums.BitControl_Modem.DISABLE;
                        break;
                    case 1:
                        //SMS_řízení
                        new_brb = Telves.Comms.Core.Enums.BitControl_Modem.SMS_DIAL;
                        break;
                    case 2:
                        //Přenosová_cesta
                        new_brb = Telves.Comms.Core.Enums.BitControl_Modem.RELAY;
                        break;
                    case 3:
                        //Automatická_přenosová_cesta
                        new_brb = Telves.Comms.Core.Enums.BitControl_Modem.RELAY_AUTO;
                        break;
                }



                // State.IndexK picks the setting that receives the mode: 2 for Bit_0_Modem, 3 for
                // Bit_1_Modem, 4 for Bit_2_Modem; other values store nothing.
                if (State.IndexK == 2)
                {
                    ParamTree.SystemData.Bit_0_Modem = new_brb;
                }
                if (State.IndexK == 3)
                {
                    ParamTree.SystemData.Bit_1_Modem = new_brb;
                }
                if (State.IndexK == 4)
                {
                    ParamTree.SystemData.Bit_2_Modem = new_brb;
                }
                //---------------------------------------------------------
                //Úprava zobrazení
                if (State.IndexK == 3)
                {
                    {
                        // While Bit_1 is edited, the items matching Bit_0's mode are disabled: if
                        // Bit_0 is SMS_DIAL, item 1 (SMS_DIAL) is disabled, and if it is RELAY,
                        // item 2 (RELAY) is. RELAY_AUTO on Bit_0 leaves the enabled states
                        // unchanged.
                        if (ParamTree.SystemData.Bit_0_Modem == Telves.Comms.Core.Enums.BitControl_Modem.DISABLE)
                        {
                            // The count checks skip items missing from a shorter combo box list
                            // instead of throwing.
                            if (ModemBitComboBox.Items.Count > 1)
                                ((ComboBoxItem)ModemBitComboBox.Items[1]).IsEnabled = true;
                            if (ModemBitComboBox.Items.Count > 2)
                                ((ComboBoxItem)ModemBitComboBox.Items[2]).IsEnabled = true;
                        }
                        if (ParamTree.SystemData.Bit_0_Modem == Telves.Comms.Core.Enums.BitControl_Modem.SMS_DIAL)
                        {
                            if (ModemBitComboBox.Items.Count > 1)
                                ((ComboBoxItem)ModemBitComboBox.Items[1]).IsEnabled = false;
                            if (ModemBitComboBox.Items.Count > 2)
                                ((ComboBoxItem)ModemBitComboBox.Items[2]).IsEnabled = true;
                        }
                        if (ParamTree.SystemData.Bit_0_Modem == Telves.Comms.Core.Enums.BitControl_Modem.RELAY)
                        {
                            if (ModemBitComboBox.Items.Count > 1)
                                ((ComboBoxItem)ModemBitComboBox.Items[1]).IsEnabled = true;
                            if (ModemBitComboBox.Items.Count > 2)
                                ((ComboBoxItem)ModemBitComboBox.Items[2]).IsEnabled = false;
                        }
                    }
                }
                // The mirror of the rule above: while Bit_0 is edited, the items follow Bit_1's
                // mode. No such adjustment is made when IndexK is 4.
                if (State.IndexK == 2)
                {
                    {
                        if (ParamTree.SystemData.Bit_1_Modem == Telves.Comms.Core.Enums.BitControl_Modem.DISABLE)
                        {
                            if (ModemBitComboBox.Items.Count > 1)
                                ((ComboBoxItem)ModemBitComboBox.Items[1]).IsEnabled = true;
                            if (ModemBitComboBox.Items.Count > 2)
                                ((ComboBoxItem)ModemBitComboBox.Items[2]).IsEnabled = true;
                        }
                        if (ParamTree.SystemData.Bit_1_Modem == Telves.Comms.Core.Enums.BitControl_Modem.SMS_DIAL)
                        {
                            if (ModemBitComboBox.Items.Count > 1)
                                ((ComboBoxItem)ModemBitComboBox.Items[1]).IsEnabled = false;
                            if (ModemBitComboBox.Items.Count > 2)
                                ((ComboBoxItem)ModemBitComboBox.Items[2]).IsEnabled = true;
                        }
                        if (ParamTree.SystemData.Bit_1_Modem == Telves.Comms.Core.Enums.BitControl_Modem.RELAY)
                        {
                            if (ModemBitComboBox.Items.Count > 1)
                                ((ComboBoxItem)ModemBitComboBox.Items[1]).IsEnabled = true;
                            if (ModemBitComboBox.Items.Count > 2)
                                ((ComboBoxItem)ModemBitComboBox.Items[2]).IsEnabled = false;
                        }
                    }
                }
            }
        }//ApplyModemBits()




        // Event Trigery

        /// <summary>
        /// Vyber pozadovane jednotky tepla a hutnot vcetne jejich propojeni
        /// </summary>
        internal void ApplyUnitSelections()
        {
            // Each unit combo box is handled on its own, so one with no selection does not stop
            // the other from being stored.
            if (CombustionHeatUnitComboBox.SelectedItem != null)
            {
                // The item Tag must convert to a byte (0 to 255) or Convert.ToByte throws; that
                // number is cast to UNIT, and the item's text is stored as the display name.
                ParamTree.SystemData.TypSpalneTeploDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(Int32)System.Convert.ToByte(((ComboBoxItem)CombustionHeatUnitComboBox.SelectedItem).Tag);
                ParamTree.SystemData.SpalneTeploDefaultJednotka = ((ComboBoxItem)CombustionHeatUnitComboBox.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }

            // RefreshUnitLabels is called after each stored unit, so it runs twice when both combo
            // boxes have a selection.
            if (BoilerWaterUnitComboBox.SelectedItem != null)
            {
                ParamTree.SystemData.TypHutnotaDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(Int32)System.Convert.ToByte(((ComboBoxItem)BoilerWaterUnitComboBox.SelectedItem).Tag);
                ParamTree.SystemData.HutnotaDefaultJednotka = ((ComboBoxItem)BoilerWaterUnitComboBox.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }
        }//ApplyUnitSelections()




        /// <summary>
        /// The sender must be a RadioButton, and the selected object must be CITACROZDILDATA when
        /// one of the three buttons is checked.
        /// </summary>
        private void OnSectionRadioChanged(Object k, RoutedEventArgs q)
        {

            // Changes are acted on only while the button has focus, so a button whose IsChecked
            // changes while it lacks focus does not alter the selected object.
            if (((RadioButton)k).IsFocused)
            {
                if (k == SectionZeroRadioButton && SectionZeroRadioButton.IsChecked == true)
                {
                    ((CITACROZDILDATA)SelectedObject).Rozdil = Telves.Comms.Core.Enums.Rozdil.IM;
                }
                if (k == SectionTwoRadioButton && SectionTwoRadioButton.IsChecked == true)
                {
                    ((CITACROZDILDATA)SelectedObject).Rozdil = Telves.Comms.Core.Enums.Rozdil.HU;
                }
                if (k == SectionOneRadioButton && SectionOneRadioButton.IsChecked == true)
                {
                    ((CITACROZDILDATA)SelectedObject).Rozdil = Telves.Comms.Core.Enums.Rozdil.TE;
                }
            }
        }



        /// <summary>
        /// The sender is compared with the two move buttons to set the direction: true for up,
        /// false for down.
        /// </summary>
        private void OnMoveButtonClick(Object k, RoutedEventArgs q)
        {
            if (k == MoveUpButton)
                hostWindow.MoveSelectedRow(DisplayOrderGrid, true);
            if (k == MoveDownButton)
                hostWindow.MoveSelectedRow(DisplayOrderGrid, false);

            // The order is stored after every click, so the grid's row order and the parameter
            // tree stay in step.
            StoreDisplayOrder(ParamTree);
        }



        //
        // Vystup
        //
        internal PORADIZOBRAZENI ReadDisplayOrder()
        {
            // The result mirrors the grid's current row order, including any moves, with one node
            // per row.
            PORADIZOBRAZENI out_polePsachovychKonstant = new PORADIZOBRAZENI();
            out_polePsachovychKonstant.PolePoradiZobrazeni = new PORADIZOBRAZENI.PORADIZOBRAZENINODE[DisplayOrderGrid.Items.Count];
            for (Int32 i = 0; i < DisplayOrderGrid.Items.Count; i++)
            {
                // Column 0 holds type and number packed as Typ + 256 * Cislo, so the low byte
                // gives the type and the high byte the number, e.g. 517 gives Typ 5 and Cislo 2. A
                // cell that does not parse as ushort throws.
                out_polePsachovychKonstant.PolePoradiZobrazeni[i].Typ = (Telves.Comms.Core.Enums.TYP)(ushort.Parse(((DataRowView)DisplayOrderGrid.Items[i]).Row.ItemArray[0].ToString()) & 0xff);
                out_polePsachovychKonstant.PolePoradiZobrazeni[i].Cislo = (byte)(ushort.Parse(((DataRowView)DisplayOrderGrid.Items[i]).Row.ItemArray[0].ToString()) >> 8);
                // The order column must parse as a byte (0 to 255), or this throws.
                out_polePsachovychKonstant.PolePoradiZobrazeni[i].Poradi = byte.Parse(((DataRowView)DisplayOrderGrid.Items[i]).Row.ItemArray[1].ToString());
                out_polePsachovychKonstant.PolePoradiZobrazeni[i].Oznaceni = ((DataRowView)DisplayOrderGrid.Items[i]).Row.ItemArray[2].ToString();
            }

            return out_polePsachovychKonstant;
        }

        //
        // Nacteni
        //
        internal void FillDisplayOrderGrid()
        {
            try
            {
                // The columns are added with no type, so every cell is stored as text and
                // ReadDisplayOrder parses it back.
                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add("Typ_Č");
                dt.Columns.Add("Pořadí");
                dt.Columns.Add("Značení");

                for (Int32 i = 0; i < ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni.Length; i++)
                {
                    // Type and number are packed into one value, e.g. Typ 5 with Cislo 2 gives 5 +
                    // 512 = 517; ReadDisplayOrder reverses this.
                    UInt16 apos_4 = Convert.ToUInt16(ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Typ + (256 * ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Cislo));
                    Byte poradi_4 = ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Poradi;
                    string pozn_4 = ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Oznaceni;

                    DataRow drw = dt.NewRow();
                    drw["Typ_Č"] = apos_4.ToString();
                    drw["Pořadí"] = poradi_4.ToString();
                    drw["Značení"] = pozn_4;
                    dt.Rows.Add(drw);
                }

                // Setting a new DataView replaces the previous rows; the first row is then
                // selected and the grid takes focus.
                DisplayOrderGrid.ItemsSource = new DataView(dt);
                DisplayOrderGrid.SelectedIndex = 0;
                DisplayOrderGrid.Focus();
            }
            catch
            {
            }
        }




        internal void RefreshForObject(OBJEKTDATA k)
        {
            // Views are rebuilt and the object reselected only in tree view mode; in other modes
            // the call does nothing.
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.Tree)
            {
                RebuildViews();
                SelectTreeItem(k);
            }
        }



        internal void UpdateModemBitsForNode(TreeNodeStructure k)
        {
            // Only nodes of type CITAC_OKHFER change the modem settings; other nodes leave them as
            // they are.
            if (k.Tag.Typ == Telves.Comms.Core.Enums.TYP.CITAC_OKHFER)
            {
                // If a CITAC_OKHFER object with number 0 exists, any modem bit set to RELAY is
                // reset to DISABLE; if none exists, any bit set to SMS_DIAL is reset instead.
                // Bit_2_Modem is not touched.
                OBJEKTCISLODATA out_oc = ParamTree.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.CITAC_OKHFER, 0);
                if (out_oc != null)
                {
                    if (ParamTree.SystemData.Bit_1_Modem == BitControl_Modem.RELAY)
                    {
                        ParamTree.SystemData.Bit_1_Modem = Telves.Comms.Core.Enums.BitControl_Modem.DISABLE;
                    }
                    if (ParamTree.SystemData.Bit_0_Modem == BitControl_Modem.RELAY)
                    {
                        ParamTree.SystemData.Bit_0_Modem = Telves.Comms.Core.Enums.BitControl_Modem.DISABLE;
                    }
                }
                else
                {
                    if (ParamTree.SystemData.Bit_1_Modem == BitControl_Modem.SMS_DIAL)
                    {
                        ParamTree.SystemData.Bit_1_Modem = Telves.Comms.Core.Enums.BitControl_Modem.DISABLE;
                    }
                    if (ParamTree.SystemData.Bit_0_Modem == BitControl_Modem.SMS_DIAL)
                    {
                        ParamTree.SystemData.Bit_0_Modem = Telves.Comms.Core.Enums.BitControl_Modem.DISABLE;
                    }
                }
            }
        }





        internal void UpdateDefaultIndicators()
        {

            // A name or designation still at its default is shown dark blue with its reset button
            // hidden; an edited one is shown black with the button visible.
            if (SelectedObject is OBJEKTCISLODATA oc)
            {
                if (oc.NazevJeDefault)
                {
                    NameTextBox.Foreground = Brushes.DarkBlue;
                    NameDefaultButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    NameTextBox.Foreground = Brushes.Black;
                    NameDefaultButton.Visibility = Visibility.Visible;
                }
                if (oc.OznaceniJeDefault)
                {
                    DesignationTextBox.Foreground = Brushes.DarkBlue;
                    DesignationDefaultButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    DesignationTextBox.Foreground = Brushes.Black;
                    DesignationDefaultButton.Visibility = Visibility.Visible;
                }
            }

            // This check is separate from the one above, so an object that matches both types
            // updates both sets of fields.
            if (SelectedObject is VELICINABINDATA vd)
            {
                if (vd.TextProLog0JeDefault)
                {
                    TextProLog0TextBox.Foreground = Brushes.DarkBlue;
                    TextProLog0DefaultButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    TextProLog0TextBox.Foreground = Brushes.Black;
                    TextProLog0DefaultButton.Visibility = Visibility.Visible;
                }
                if (vd.TextProLog1JeDefault)
                {
                    TextProLog1TextBox.Foreground = Brushes.DarkBlue;
                    TextProLog1DefaultButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    TextProLog1TextBox.Foreground = Brushes.Black;
                    TextProLog1DefaultButton.Visibility = Visibility.Visible;
                }
            }

            // Validation markers are hidden after every call, whatever the type of the selected
            // object.
            HideValidationMarkers();
        }



        internal void UpdateAnswerPanel(Object k)
        {
            // The panel is hidden first, so it stays hidden for a null argument and for any object
            // that does not match the condition below.
            AnswerPanel.Visibility = Visibility.Collapsed;
            if (k != null)
            {
                // A non-null argument must be ANALOGDATA or the cast throws; the panel is shown
                // only for Vstup 3 of an object whose parent node's Tag is an HW_E3 device.
                ANALOGDATA ad = (ANALOGDATA)k;
                if (CommonCore.CommonParam.jeZarizeniTypHW_E3(ad.OwnerTreeNodeStructure.Parent.Tag) &&
                    ad.Vstup == 3)
                {
                    AnswerPanel.Visibility = Visibility.Visible;
                    // The answer shows sAno when the parameter table contains the MANUAL module,
                    // sNe_nesouhlas when it does not, and sNedostupne when the host has no table.
                    if (hostWindow.ParameterTable != null)
                        AnswerTextBox.Text = hostWindow.ParameterTable.ContainsModuleId(ModuleList.ModuleId.MANUAL) ?
                            CommonCore.Properties.Resources.sAno :
                            CommonCore.Properties.Resources.sNe_nesouhlas;
                    else
                        AnswerTextBox.Text = CommonCore.Properties.Resources.sNedostupne;
                }
            }

        }


        internal bool IsConfigurationInvalid()
        {
            // The configuration is invalid when the system type lacks enough sensors or Umi_ELCOR3
            // is false, e.g. CT01 with 1 sensor on IB0 and 0 on IB1 gives 1 < 2, so true. CT01
            // counts both IB0 and IB1 and needs 2, CTA01 counts both and needs 8, and CXMERO
            // counts only IB0 and needs 1.
            bool out_prostor_pro_vstupy =
                (ParamTree.SystemData.Typ == Telves.Comms.Core.Enums.TYP.CT01 && ParamTree.PocetCidelIB0 + ParamTree.PocetCidelIB1 < 2) ||
                (ParamTree.SystemData.Typ == Telves.Comms.Core.Enums.TYP.CTA01 && ParamTree.PocetCidelIB0 + ParamTree.PocetCidelIB1 < 8) ||
                (ParamTree.SystemData.Typ == Telves.Comms.Core.Enums.TYP.CXMERO && ParamTree.PocetCidelIB0 < 1) ||
                !ParamTree.SystemData.Umi_ELCOR3
                ;
            return out_prostor_pro_vstupy ? true : false;
        }




        internal void ShowTextProLogs(VELICINABINDATA k)
        {
            TextProLog0TextBox.Text = k.TextProLog0;
            TextProLog1TextBox.Text = k.TextProLog1;

            //Omezeni na textfields
            TextProLog0TextBox.MaxLength = k.TextProLog0Raw.Length - 1;
            // Each text box allows one character fewer than its raw field, e.g. a raw length of 16
            // gives at most 15 characters.
            TextProLog1TextBox.MaxLength = k.TextProLog1Raw.Length - 1;
        }


        /// <summary>
        /// The bit is set only when s is true; passing false does nothing and does not clear a bit
        /// that is already set.
        /// </summary>
        internal void SetBitIfRequested(VELICINADATA k, CommonCore.CommonParam.TYP_DS q, Boolean s)
        {
            if (s)
            {
                CommonCore.CommonParam.nastavBit(k, q, s);
            }
        }






        //
        // Funkce pro vlozeni a konfiguraci do nove stranky
        //
        internal OKNODATA CreateWindowData(TYPOKNA k)
        {
            // A new OKNO object is added to Vypocty at the index returned by JeVolnyVstup for
            // OKNO, cast to byte.
            OKNODATA out_oda = (OKNODATA)ParamTree.Vypocty.Add(Telves.Comms.Core.Enums.TYP.OKNO, (byte)ParamTree.Vypocty.OwnerTreeNodeStructure.JeVolnyVstup(Telves.Comms.Core.Enums.TYP.OKNO, -1));
            out_oda.TypOkna = k;
            // The window type is set before the user is asked whether to archive the new quantity;
            // only the answer Ano sets the ARCH bit.
            if (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Ano)
                SetBitIfRequested(out_oda, CommonCore.CommonParam.TYP_DS.ARCH, true);
            // Validation is refreshed after the object is added and its archive bit is settled, so
            // it sees the final state.
            RefreshValidation();

            return out_oda;
        }



    }//Main
}//NS
