/*
 * Builds the description text for the selected parameter node and copies several window choices
 * into the parameter tree's system data. BuildDescription reads the selected node and the device
 * stored in its parent tree node. It refreshes control states and then joins text pieces chosen by
 * the device type and by the node's Typ and Vstup. ApplyModemBits, ApplyDefaultUnits and
 * OnSplitRadioChanged write combo and radio choices into ParamTree.SystemData or into the selected
 * node. OnMoveButtonClick moves the selected OrderGrid row up or down through the host and reapplies the display order.
 * BuildDisplayOrder packs the grid rows into a display-order object.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using CommonCore;

namespace App
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Returns an empty string when the selected node is not a VELICINADATA. Otherwise it also
        /// changes the UI before building the text: it refreshes control states and collapses
        /// DetailPanel3.
        /// </summary>
        internal string BuildDescription()
        {
            string e = string.Empty;

            if (!(this.currentObject is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA))
            {
                return e;
            }

            // The parent tree node's Tag is cast directly to ZARIZENIDATA, so a node without an
            // owner or parent, or with another Tag type, throws here.
            Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA g = (ZARIZENIDATA)this.currentObject.OwnerTreeNodeStructure.Parent.Tag;
            this.RefreshControlStates(g);
            this.DetailPanel3.Visibility = Visibility.Collapsed;

            if (this.ModeComboBox.SelectedItem != null)
            {
                // The mode text comes first, followed by a separator. If Content is null, the
                // null-conditional call yields null and the concatenation adds nothing for it.
                e = e + ((ComboBoxItem)this.ModeComboBox.SelectedItem).Content?.ToString() + StringTable.dje_zR4969SHZ_ejd(-434671531);
            }

            // For these devices the mode text is thrown away and only the node's Typ decides the
            // result. A Typ in neither set below returns an empty string.
            if (CommonCore.CommonParam.jeZarizeniTypHW_E3((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)g))
            {
                e = string.Empty;

                if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(this.currentObject.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)53, (Telves.Comms.Core.Enums.TYP)31 }))
                {
                    // Vstup counts from zero and the text counts from one, so Vstup 2 is shown as
                    // 3.
                    int input = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.currentObject).Vstup + 1;
                    e = StringTable.dje_zR4969SHZ_ejd(-434644246) + StringTable.dje_zR4969SHZ_ejd(-434644255) + input.ToString() + StringTable.dje_zR4969SHZ_ejd(-434644321);
                }

                if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(this.currentObject.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)52, (Telves.Comms.Core.Enums.TYP)51, (Telves.Comms.Core.Enums.TYP)50 }))
                {
                    int input = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.currentObject).Vstup + 1;
                    e = StringTable.dje_zR4969SHZ_ejd(-434644344) + StringTable.dje_zR4969SHZ_ejd(-434644348) + input.ToString() + StringTable.dje_zR4969SHZ_ejd(-434644321);
                }

                return e;
            }

            e += StringTable.dje_zR4969SHZ_ejd(-434671496);
            // terminal is the resource word followed by the same separator that follows the mode
            // text.
            string terminal = CommonCore.Properties.Resources.sTerminal + StringTable.dje_zR4969SHZ_ejd(-434671531);

            // The switch uses the parent device's type. An unlisted type returns only the mode
            // text and the fixed piece added above.
            switch (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)g).Typ)
            {
                case (Telves.Comms.Core.Enums.TYP)37:
                case (Telves.Comms.Core.Enums.TYP)38:
                case (Telves.Comms.Core.Enums.TYP)149:
                    // The check looks at the text built so far, which includes the mode text. The
                    // chosen combo item therefore decides which of the two suffixes is used.
                    if (e.Contains(StringTable.dje_zR4969SHZ_ejd(-434644302)))
                    {
                        e += StringTable.dje_zR4969SHZ_ejd(-434644309);
                    }
                    else
                    {
                        e = e + terminal + StringTable.dje_zR4969SHZ_ejd(-434644131);
                    }
                    break;

                case (Telves.Comms.Core.Enums.TYP)97:
                    e = e + terminal + StringTable.dje_zR4969SHZ_ejd(-434644099);
                    break;

                case (Telves.Comms.Core.Enums.TYP)150:
                    e += StringTable.dje_zR4969SHZ_ejd(-434644309);
                    break;

                case (Telves.Comms.Core.Enums.TYP)140:
                    // For a node of Typ 30 the whole string is replaced, dropping the mode text.
                    // The last piece depends only on whether Vstup is zero.
                    if (this.currentObject.Typ == (Telves.Comms.Core.Enums.TYP)30)
                    {
                        e = StringTable.dje_zR4969SHZ_ejd(-434644203) + StringTable.dje_zR4969SHZ_ejd(-434644219);
                        e += ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.currentObject).Vstup == 0 ? StringTable.dje_zR4969SHZ_ejd(-434644192) : StringTable.dje_zR4969SHZ_ejd(-434644175);
                    }
                    else
                    {
                        byte j = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.currentObject).Vstup;

                        // Vstup 0 or 1 adds a terminal suffix. Vstup 2 to 7 replaces the whole
                        // text with a one-based input number, so j=4 gives 5. Values above 7 leave
                        // e unchanged.
                        if (j <= 1)
                        {
                            e = e + terminal + (j == 0 ? StringTable.dje_zR4969SHZ_ejd(-434643974) : StringTable.dje_zR4969SHZ_ejd(-434644013));
                        }
                        else if (j <= 7)
                        {
                            int input = j + 1;
                            e = StringTable.dje_zR4969SHZ_ejd(-434644203) + StringTable.dje_zR4969SHZ_ejd(-434643987) + StringTable.dje_zR4969SHZ_ejd(-434644071) + input.ToString() + StringTable.dje_zR4969SHZ_ejd(-434644074);
                        }
                    }
                    break;

                case (Telves.Comms.Core.Enums.TYP)99:
                    e = e + terminal + StringTable.dje_zR4969SHZ_ejd(-434644094);
                    break;

                case (Telves.Comms.Core.Enums.TYP)98:
                    e = e + terminal + StringTable.dje_zR4969SHZ_ejd(-434644045);
                    break;

                case (Telves.Comms.Core.Enums.TYP)152:
                    e = e + terminal + (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.currentObject).Vstup == 0 ? StringTable.dje_zR4969SHZ_ejd(-434643889) : StringTable.dje_zR4969SHZ_ejd(-434643878));
                    break;

                case (Telves.Comms.Core.Enums.TYP)147:
                    // h is true only when the host has a current test that contains the FTLR002
                    // module code. It picks between two texts for inputs 0 and 1.
                    bool h = this.host.CurrentTest != null && this.host.CurrentTest.ContainsModuleCode(ModuleDirectory.ModuleCode.FTLR002);

                    switch (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.currentObject).Vstup)
                    {
                        case 0:
                            e = e + terminal + (h ? StringTable.dje_zR4969SHZ_ejd(-434643867) : StringTable.dje_zR4969SHZ_ejd(-434643856));
                            break;
                        case 1:
                            e = e + terminal + (h ? StringTable.dje_zR4969SHZ_ejd(-434643917) : StringTable.dje_zR4969SHZ_ejd(-434643954));
                            break;
                        case 2:
                            // Inputs 2 and 3 add the resource word without the separator that
                            // terminal carries. A Vstup above 3 adds nothing.
                            e = e + CommonCore.Properties.Resources.sTerminal + StringTable.dje_zR4969SHZ_ejd(-434643932);
                            break;
                        case 3:
                            e = e + CommonCore.Properties.Resources.sTerminal + StringTable.dje_zR4969SHZ_ejd(-434643762);
                            break;
                    }
                    break;

                case (Telves.Comms.Core.Enums.TYP)148:
                    e = e + terminal + (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.currentObject).Vstup == 0 ? StringTable.dje_zR4969SHZ_ejd(-434643813) : StringTable.dje_zR4969SHZ_ejd(-434643728));
                    break;
            }

            return e;
        }

        /// <summary>
        /// Does nothing when no model is selected. RefreshSelectedModel runs before the mask is
        /// read from the selected item's DisplayItem.
        /// </summary>
        internal void ApplyModemBits()
        {
            if (this.ModelBox.SelectedItem == null)
            {
                return;
            }

            RefreshSelectedModel();
            Telves.Comms.Core.Enums.BitControl_Modem f = CommonCore.CommonParam.dejMaskaModem(((DisplayItem)((ComboBoxItem)this.ModelBox.SelectedItem).Tag).GetOrder());
            // The index picks the slot that receives the mask: 2 goes to Bit_0, 3 to Bit_1 and 4
            // to Bit_2. Any other index stores nothing.
            var index = this.selection.Index3;

            if (index == 2)
            {
                this.ParamTree.SystemData.Bit_0_Modem = f;
            }

            if (index == 3)
            {
                this.ParamTree.SystemData.Bit_1_Modem = f;
            }

            if (index == 4)
            {
                this.ParamTree.SystemData.Bit_2_Modem = f;
            }

            // other is the paired slot. Editing index 3 reads Bit_0 and editing index 2 reads
            // Bit_1. For any other index it stays null, and no combo item is touched.
            Telves.Comms.Core.Enums.BitControl_Modem? other = null;

            if (index == 3)
            {
                other = this.ParamTree.SystemData.Bit_0_Modem;
            }

            if (index == 2)
            {
                other = this.ParamTree.SystemData.Bit_1_Modem;
            }

            if (other == Telves.Comms.Core.Enums.BitControl_Modem.RozhrSDovol
                || other == Telves.Comms.Core.Enums.BitControl_Modem.HayesRozhrSDovol
                || other == Telves.Comms.Core.Enums.BitControl_Modem.SIMGSMRozhrSDovol)
            {
                // If the paired slot holds the Hayes value, item 1 is disabled. If it holds the
                // SIM GSM value, item 2 is disabled. The plain value enables both. The count
                // checks keep the indexes inside the item list.
                bool firstEnabled = other != Telves.Comms.Core.Enums.BitControl_Modem.HayesRozhrSDovol;
                bool secondEnabled = other != Telves.Comms.Core.Enums.BitControl_Modem.SIMGSMRozhrSDovol;

                if (this.ModelBox.Items.Count > 1)
                {
                    ((ComboBoxItem)this.ModelBox.Items[1]).IsEnabled = firstEnabled;
                }

                if (this.ModelBox.Items.Count > 2)
                {
                    ((ComboBoxItem)this.ModelBox.Items[2]).IsEnabled = secondEnabled;
                }
            }
        }

        /// <summary>
        /// Each combo is handled on its own. Convert.ToByte throws when the Tag is not numeric or
        /// lies outside 0 to 255. The unit code and its display text are stored together, and the
        /// refresh method runs once for each combo that has a selection.
        /// </summary>
        internal void ApplyDefaultUnits()
        {
            if (this.FlueUnitCombo.SelectedItem != null)
            {
                this.ParamTree.SystemData.TypSpalneTeploDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(int)System.Convert.ToByte(((ComboBoxItem)this.FlueUnitCombo.SelectedItem).Tag);
                this.ParamTree.SystemData.SpalneTeploDefaultJednotka = ((ComboBoxItem)this.FlueUnitCombo.SelectedItem).Content.ToString();
                this.UpdateUnitLabels();
            }

            if (this.DensityUnitCombo.SelectedItem != null)
            {
                this.ParamTree.SystemData.TypHutnotaDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(int)System.Convert.ToByte(((ComboBoxItem)this.DensityUnitCombo.SelectedItem).Tag);
                this.ParamTree.SystemData.HutnotaDefaultJednotka = ((ComboBoxItem)this.DensityUnitCombo.SelectedItem).Content.ToString();
                this.UpdateUnitLabels();
            }
        }

        /// <summary>
        /// Reacts only while the sender has focus, so a change to IsChecked on an unfocused radio
        /// writes nothing. The cast assumes the selected node is a CITACROZDILDATA and throws
        /// otherwise.
        /// </summary>
        private void OnSplitRadioChanged(object sender, System.Windows.RoutedEventArgs args)
        {
            if (!((System.Windows.Controls.RadioButton)sender).IsFocused)
            {
                return;
            }

            // The mapping is None to 0, One to 1 and Two to 2. A null IsChecked counts as false,
            // so unchecked events are ignored.
            if (sender == (object)this.SplitNoneRadio && this.SplitNoneRadio.IsChecked.GetValueOrDefault())
            {
                ((Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)this.currentObject).Rozdil = (Telves.Comms.Core.Enums.Rozdil)0;
            }

            if (sender == (object)this.SplitTwoRadio && this.SplitTwoRadio.IsChecked.GetValueOrDefault())
            {
                ((Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)this.currentObject).Rozdil = (Telves.Comms.Core.Enums.Rozdil)2;
            }

            if (sender == (object)this.SplitOneRadio && this.SplitOneRadio.IsChecked.GetValueOrDefault())
            {
                ((Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)this.currentObject).Rozdil = (Telves.Comms.Core.Enums.Rozdil)1;
            }
        }

        /// <summary>
        /// MoveUpButton passes true (up) and MoveDownButton passes false (down) for OrderGrid.
        /// ApplyDisplayOrder runs for every sender.
        /// </summary>
        private void OnMoveButtonClick(object sender, System.Windows.RoutedEventArgs args)
        {
            if (sender == (object)this.MoveUpButton)
            {
                this.host.DataGridSortRow(this.OrderGrid, true);
            }

            if (sender == (object)this.MoveDownButton)
            {
                this.host.DataGridSortRow(this.OrderGrid, false);
            }

            this.ApplyDisplayOrder(this.ParamTree);
        }

        /// <summary>
        /// Makes one entry per grid row, in grid order, so an empty grid gives an empty array.
        /// Column 0 holds a 16-bit key whose low byte is the type and whose high byte is the
        /// number: 773 (0x0305) gives Typ 5 and Cislo 3. Column 1 must parse as a byte, and column
        /// 2 is the label.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI BuildDisplayOrder()
        {
            Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI e = new Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI();
            e.PolePoradiZobrazeni = new Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI.PORADIZOBRAZENINODE[this.OrderGrid.Items.Count];

            for (int f = 0; f < this.OrderGrid.Items.Count; f++)
            {
                System.Data.DataRow row = ((System.Data.DataRowView)this.OrderGrid.Items[f]).Row;
                ushort key = ushort.Parse(row.ItemArray[0].ToString());

                e.PolePoradiZobrazeni[f].Typ = (Telves.Comms.Core.Enums.TYP)(key & 255);
                e.PolePoradiZobrazeni[f].Cislo = (byte)(key >> 8);
                e.PolePoradiZobrazeni[f].Poradi = byte.Parse(row.ItemArray[1].ToString());
                e.PolePoradiZobrazeni[f].Oznaceni = row.ItemArray[2].ToString();
            }

            return e;
        }
    }
}
