/*
 * Builds and updates part of the parameter editor for compensation channels and archive periods.
 * ApplyCompensationSelection reacts to the pressure or temperature channel combo by writing a mode
 * bit and a channel address into the coefficient record, then redisplaying the substitute value in
 * the chosen unit. InitializeView fills the ComboBoxes list in a fixed order: two fixed period
 * combos, one generated combo per device row, then the two encoder combos. It then sizes
 * ComboIndices to match and calls SelectComboItems. BuildLocationText gives each row's extra label
 * text from which TreeNodes entry has the row's object as its parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core;
using System.Windows.Threading;
using static Telves.Comms.Core.Enums;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {

        /// <summary>
        /// k is the combo whose selection changed. The pressure and temperature blocks are
        /// independent, so each call touches at most the one matching combo's fields.
        /// </summary>
        private void ApplyCompensationSelection(ComboBox k)
        {
            if (k == ChannelSelector && ChannelSelector.SelectedItem != null)
            {
                // Searches only TreeNodes[0] and TreeNodes[1] for the node that owns CurrentData.
                // The record is then changed through that node's Tag, while the substitute value
                // is read from CurrentData.
                for (int i = 0; i < 2; i++)
                {
                    if (((OBJEKTDATA)CurrentData).OwnerTreeNodeStructure != TreeNodes[i])
                    {
                        continue;
                    }

                    KOEFPREPDATA koef = (KOEFPREPDATA)TreeNodes[i].Tag;
                    if (ChannelSelector.SelectedIndex == 0)
                    {
                        // Index 0 means no measured channel. Within the low eight bits, this
                        // clears only the 4 bit that the other branch sets, and a zero address
                        // goes with it. The display then falls back to the system's default
                        // pressure unit.
                        koef.ZpusobVypoctu &= 251;
                        koef.AdresaDatTlaku = 0u;
                        int jednotka = (int)((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTlakDefaultJednotka;
                        // Converts the stored substitute pressure linearly into the chosen unit.
                        // For example, a stored 250 with a digit factor of 0.1 and an offset of 0
                        // shows 25.
                        ChannelValueBox.Text = string.Format(Localizer.lt(857951819),
                            Convert.ToDouble(((KOEFPREPDATA)CurrentData).NahradniTlak) * KONST.DigitJednotek[jednotka] + KONST.OffsetJednotek[jednotka]);
                        PressureUnitLabel.Content = Localizer.lt(857954418) + resourceManager.GetString(KONST.SJednotky[jednotka]) + Localizer.lt(857951827);
                    }
                    else
                    {
                        ANALOGDATA analog = (ANALOGDATA)((ComboBoxItem)ChannelSelector.SelectedItem).Tag;
                        koef.ZpusobVypoctu |= 4;
                        // Packs the channel into one value as Cislo * 256 + Typ. For example,
                        // Cislo 3 and Typ 5 give 773. The two parts stay separable only while Typ
                        // is below 256.
                        koef.AdresaDatTlaku = ((OBJEKTCISLODATA)analog).Cislo * 256u + (uint)((OBJEKTDATA)analog).Typ;
                        // With a real channel, the displayed unit follows that channel's own unit,
                        // not the system default.
                        int jednotka = (int)analog.TypJednotky;
                        ChannelValueBox.Text = string.Format(Localizer.lt(857951819),
                            Convert.ToDouble(((KOEFPREPDATA)CurrentData).NahradniTlak) * KONST.DigitJednotek[jednotka] + KONST.OffsetJednotek[jednotka]);
                        PressureUnitLabel.Content = Localizer.lt(857954418) + resourceManager.GetString(KONST.SJednotky[jednotka]) + Localizer.lt(857951827);
                    }
                }
            }

            if (k == SettingsCombo18 && SettingsCombo18.SelectedItem != null)
            {
                for (int i = 0; i < 2; i++)
                {
                    if (((OBJEKTDATA)CurrentData).OwnerTreeNodeStructure != TreeNodes[i])
                    {
                        continue;
                    }

                    KOEFPREPDATA koef = (KOEFPREPDATA)TreeNodes[i].Tag;
                    if (SettingsCombo18.SelectedIndex == 0)
                    {
                        // Mirrors the pressure block for temperature, using the 8 bit and
                        // AdresaDatTeploty in place of the 4 bit and AdresaDatTlaku.
                        koef.ZpusobVypoctu &= 247;
                        koef.AdresaDatTeploty = 0u;
                        int jednotka = (int)((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka;
                        SettingsText44.Text = string.Format(Localizer.lt(857951819),
                            Convert.ToDouble(((KOEFPREPDATA)CurrentData).NahradniTeplota) * KONST.DigitJednotek[jednotka] + KONST.OffsetJednotek[jednotka]);
                        SettingsLabel44.Content = Localizer.lt(857954418) + resourceManager.GetString(KONST.SJednotky[jednotka]) + Localizer.lt(857951827);
                    }
                    else
                    {
                        ANALOGDATA analog = (ANALOGDATA)((ComboBoxItem)SettingsCombo18.SelectedItem).Tag;
                        koef.ZpusobVypoctu |= 8;
                        koef.AdresaDatTeploty = ((OBJEKTCISLODATA)analog).Cislo * 256u + (uint)((OBJEKTDATA)analog).Typ;
                        int jednotka = (int)analog.TypJednotky;
                        SettingsText44.Text = string.Format(Localizer.lt(857951819),
                            Convert.ToDouble(((KOEFPREPDATA)CurrentData).NahradniTeplota) * KONST.DigitJednotek[jednotka] + KONST.OffsetJednotek[jednotka]);
                        SettingsLabel44.Content = Localizer.lt(857954418) + resourceManager.GetString(KONST.SJednotky[jednotka]) + Localizer.lt(857951827);
                    }
                }
            }
        }

        private void InitializeView()
        {
            // Hooks EnableToggle into displayState and checks it before ddi runs.
            displayState.dlb = EnableToggle;
            EnableToggle.IsChecked = true;
            ddi();
            DetailSecondGrid.Visibility = Visibility.Visible;

            DetailsGroup.Header = UiLabels.dje_qJDMQ47PX9RT5C22J5SPU9YDA33_ejd;
            ContentScroller.Visibility = Visibility.Visible;
            ContentScroller.IsEnabled = true;

            ContentPanel.Visibility = Visibility.Visible;
            FirstEncoderPanel.Visibility = Visibility.Collapsed;
            SecondEncoderPanel.Visibility = Visibility.Collapsed;
            EncoderNoteText.Visibility = Visibility.Collapsed;

            DevicePanel.Children.Clear();
            // ComboIndices is rebuilt empty here and refilled only at the end, once ComboBoxes
            // holds every combo.
            ComboIndices = new List<int>();

            ComboBoxes = new List<ComboBox>();
            ComboBoxes.Add(FirstPeriodCombo);
            ComboBoxes.Add(SecondPeriodCombo);
            // Both fixed period combos are tagged with the system record of the first root node.
            // The loop at 201 reads these tags, and BuildLocationText receives them.
            ComboBoxes[0].Tag = (SYSTEMDATA)owner.awc.bvr.Nodes[0].Tag;
            ComboBoxes[1].Tag = (SYSTEMDATA)owner.awc.bvr.Nodes[0].Tag;
            FirstPeriodCombo.Tag = ComboBoxes[0].Tag;
            SecondPeriodCombo.Tag = ComboBoxes[1].Tag;

            #region NODE_AC

            for (int i = 0; i < ComboBoxes.Count; i++)
            {
                for (int z = 0; z < KONST.TxtPolePeriodaArchivu.Length; z++)
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = resourceManager.GetString(KONST.TxtPolePeriodaArchivu[z]);
                    // Only the second fixed combo takes its item tags from Common.hk. Every other
                    // period combo in this method uses Common.hl, so the same index can carry a
                    // different tag value.
                    if (ComboBoxes[i] == ComboBoxes[1])
                    {
                        cbi.Tag = Common.hk[z];
                    }
                    else
                    {
                        cbi.Tag = Common.hl[z];
                    }
                    ComboBoxes[i].Items.Add(cbi);
                }
            }

            List<object> lst = new List<object>();
            for (int i = 0; i < owner.awc.bvr.Nodes[0].Nodes.Count; i++)
            {
                // Devices of the types BranaDozimetrVSZ and FTransSpektroH get no period row.
                if (((OBJEKTDATA)owner.awc.bvr.Nodes[0].Nodes[i].Tag).Typ != TYP.BranaDozimetrVSZ
                    && ((OBJEKTDATA)owner.awc.bvr.Nodes[0].Nodes[i].Tag).Typ != (TYP.FTransSpektroH))
                {
                    lst.Add((OBJEKTDATA)owner.awc.bvr.Nodes[0].Nodes[i].Tag);
                }
            }

            #region without parents

            for (int i = 0; i < lst.Count; i++)
            {
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;

                Label lblz = new Label();
                lblz.Content = ((OBJEKTDATA)lst[i]).OwnerTreeNodeStructure.Text;
                // When del reports true for the device, a localized text replaces the tree node
                // name on the row.
                if (del((ZARIZENIDATA)lst[i]))
                {
                    lblz.Content = Localizer.lt(857945274);
                }
                lblz.MinWidth = 200;

                ComboBox cbi = new ComboBox();
                cbi.Tag = lst[i];
                ComboBoxes.Add(cbi);
                // The handlers are attached before the initial selection at 194. That selection
                // therefore already raises SelectionChanged through dgv.
                cbi.SelectionChanged += dgv;
                cbi.DropDownClosed += dgw;
                cbi.DropDownOpened += dgx;
                cbi.PreviewKeyDown += new KeyEventHandler(dhg);

                for (int z = 0; z < KONST.TxtPolePeriodaArchivu.Length; z++)
                {
                    ComboBoxItem cbii = new ComboBoxItem();
                    cbii.Content = resourceManager.GetString(KONST.TxtPolePeriodaArchivu[z]);
                    cbii.Tag = Common.hl[z];

                    cbi.Items.Add(cbii);
                }

                Label lbl = null;
                // Builds a label for each combo registered so far, but only the last one created
                // is added to the row.
                for (int z = 0; z < ComboBoxes.Count; z++)
                {
                    lbl = new Label();
                    lbl.Margin = new Thickness(20, 0, 0, 0);
                    lbl.Content = BuildLocationText(ComboBoxes[z].Tag);
                }

                sp.Children.Add(lblz);
                sp.Children.Add(cbi);
                sp.Children.Add(lbl);

                DevicePanel.Children.Add(sp);

                // Preselects the item whose tag equals the device's NejmensiPerioda. If no tag
                // matches, the combo stays with no selection.
                for (int c = 0; c < cbi.Items.Count; c++)
                {
                    if ((int)((ComboBoxItem)cbi.Items[c]).Tag == ((ZARIZENIDATA)cbi.Tag).NejmensiPerioda)
                    {
                        cbi.SelectedIndex = c;
                        break;
                    }
                }
            }
            #endregion

            for (int i = 0; i < ComboBoxes.Count; i++)
            {
                // Encoder panels are considered only for combos whose tagged object is of type
                // DuoHvezdicka. Each child node of that object is then tested, and its Tag is cast
                // to CITACDATA.
                if (((OBJEKTDATA)ComboBoxes[i].Tag).Typ == TYP.DuoHvezdicka)
                {
                    for (int x = 0; x < ((OBJEKTDATA)ComboBoxes[i].Tag).OwnerTreeNodeStructure.Nodes.Count; x++)
                    {
                        if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(ComboBoxes[i].Tag.GetType(), Localizer.lt(857947352))
                            && (int)((CITACDATA)((OBJEKTDATA)ComboBoxes[i].Tag).OwnerTreeNodeStructure.Nodes[x].Tag).TypEncoderu == 1)
                        {
                            EncoderNoteText.Visibility = Visibility.Visible;
                            // Only the first two child nodes have a panel. A qualifying child at
                            // index 2 or later still shows the note text but gets no combo.
                            if (x == 0)
                            {
                                FirstEncoderPanel.Visibility = Visibility.Visible;
                                FirstEncoderCombo.Tag = ((OBJEKTDATA)ComboBoxes[i].Tag).OwnerTreeNodeStructure.Nodes[x].Tag;
                            }
                            if (x == 1)
                            {
                                SecondEncoderPanel.Visibility = Visibility.Visible;
                                SecondEncoderCombo.Tag = ((OBJEKTDATA)ComboBoxes[i].Tag).OwnerTreeNodeStructure.Nodes[x].Tag;
                            }
                        }
                    }
                }
            }

            // The encoder combos are appended last, after all device rows. This puts them at the
            // end of the list whether or not their panels are visible.
            ComboBoxes.Add(FirstEncoderCombo);
            ComboBoxes.Add(SecondEncoderCombo);
            for (int z = 0; z < KONST.TxtPolePeriodaArchivu.Length; z++)
            {
                ComboBoxItem cbii = new ComboBoxItem();
                cbii.Content = resourceManager.GetString(KONST.TxtPolePeriodaArchivu[z]);
                cbii.Tag = Common.hl[z];

                FirstEncoderCombo.Items.Add(cbii);
            }

            for (int z = 0; z < KONST.TxtPolePeriodaArchivu.Length; z++)
            {
                ComboBoxItem cbii = new ComboBoxItem();
                cbii.Content = resourceManager.GetString(KONST.TxtPolePeriodaArchivu[z]);
                cbii.Tag = Common.hl[z];

                SecondEncoderCombo.Items.Add(cbii);
            }

            // One zero entry per combo keeps ComboIndices the same length as ComboBoxes. This has
            // to come after the last Add and before SelectComboItems.
            for (int i = 0; i < ComboBoxes.Count; i++)
            {
                ComboIndices.Add(0);
            }
            SelectComboItems();
            #endregion
        }

        /// <summary>
        /// Checks TreeNodes entries 4, 6, 8, 5, 7 and 9 in that order and takes the first whose
        /// Tag's Parent is x. If none matches, or x is a fixed combo's system record with no such
        /// match, the result is an empty string.
        /// </summary>
        private string BuildLocationText(object x)
        {
            string lblText = string.Empty;
            // A missing entry is skipped through its null check, so its Tag is never read.
            if (TreeNodes[4] != null && x == ((OBJEKTDATA)TreeNodes[4].Tag).Parent)
            {
                lblText = UiLabels.dje_q5SS4XJ25HA3CFKF5B4YH4JQR92_ejd + Localizer.lt(857960156)
                    + UiLabels.dje_qP3JSBDXZ4TEZPP83V63KP7DVG2_ejd + Localizer.lt(857960147);
            }
            else if (TreeNodes[6] != null && x == ((OBJEKTDATA)TreeNodes[6].Tag).Parent)
            {
                lblText = UiLabels.dje_q5SS4XJ25HA3CFKF5B4YH4JQR92_ejd + Localizer.lt(857960156)
                    + UiLabels.dje_q2T756CVA8TEWQNZJ8KTQZPL7KZ_ejd + Localizer.lt(857960147);
            }
            else if (TreeNodes[8] != null && x == ((OBJEKTDATA)TreeNodes[8].Tag).Parent)
            {
                // When TreeNodes[8] and TreeNodes[9] share a parent, one combined text covers
                // both. Because entry 8 is tested first, the branch for entry 9 alone is reached
                // only when their parents differ.
                if (TreeNodes[9] != null && ((OBJEKTDATA)TreeNodes[8].Tag).Parent ==
                    ((OBJEKTDATA)TreeNodes[9].Tag).Parent)
                {
                    lblText = UiLabels.dje_q5SS4XJ25HA3CFKF5B4YH4JQR92_ejd + Localizer.lt(857959847)
                        + UiLabels.dje_qTE46GQU96ZYDRP6ZDTL2ZJV4NW_ejd + Localizer.lt(857960156)
                        + UiLabels.dje_qDY7CMHBAXZKMMD6PX8DGZBUSSZ_ejd + Localizer.lt(857960147);
                }
                else
                {
                    lblText = UiLabels.dje_q5SS4XJ25HA3CFKF5B4YH4JQR92_ejd + Localizer.lt(857960156)
                        + UiLabels.evs() + Localizer.lt(857960147);
                }
            }
            else if (TreeNodes[5] != null && x == ((OBJEKTDATA)TreeNodes[5].Tag).Parent)
            {
                lblText = UiLabels.dje_qTE46GQU96ZYDRP6ZDTL2ZJV4NW_ejd + Localizer.lt(857960156)
                    + UiLabels.dje_qP3JSBDXZ4TEZPP83V63KP7DVG2_ejd + Localizer.lt(857960147);
            }
            else if (TreeNodes[7] != null && x == ((OBJEKTDATA)TreeNodes[7].Tag).Parent)
            {
                lblText = UiLabels.dje_qTE46GQU96ZYDRP6ZDTL2ZJV4NW_ejd + Localizer.lt(857960156)
                    + UiLabels.dje_q2T756CVA8TEWQNZJ8KTQZPL7KZ_ejd + Localizer.lt(857960147);
            }
            else if (TreeNodes[9] != null && x == ((OBJEKTDATA)TreeNodes[9].Tag).Parent)
            {
                lblText = UiLabels.dje_qTE46GQU96ZYDRP6ZDTL2ZJV4NW_ejd + Localizer.lt(857960156)
                    + UiLabels.evs() + Localizer.lt(857960147);
            }
            // The string is empty when no branch matched.
            return lblText;
        }

    }
}
