/*
 * Fills the parameter editor's detail controls from the selected data object, which can be a
 * Modbus device, a diagnostic or an object with statistics. Each Show method stores the object in
 * CurrentObject and calls VypniChangedSvetla. It then copies the object's fields into text boxes,
 * combos and radio buttons. Stored link addresses hold an object type in the low byte and an
 * object number in the next byte, so a combo entry is chosen by comparing both against the
 * OBJEKTDATA held in its Tag. FillAddressCombo rebuilds a combo from the shared ItemList, which
 * TelvesKonstanty.NaplnNastavComboVazby fills.
 */
#region Using directives
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

#endregion

namespace ParameterEditor
{
   public sealed partial class ParameterEditorWindow : Window
   {
      #region Funkce

      #region Plneni vlastnosti

      private void ShowModbusDevice(PRISTROJMODBUSDATA Pristroj)
      {
         CurrentObject = Pristroj;
         VypniChangedSvetla();
         // Adresa is used directly as the combo index, so address 5 selects the sixth entry, and
         // the combo's item order must follow address order.
         ComboBox62.SelectedIndex = (int)((DISPLAYDATA)Pristroj).Adresa;

         // Entries without a Tag are skipped, and if no Tag equals RychlostRS232 the previous
         // speed selection stays.
         for(int i = 0; i < bar.Items.Count; i++)
         {
            if(((ComboBoxItem)bar.Items[i]).Tag != null && (int)((ComboBoxItem)bar.Items[i]).Tag == Pristroj.RychlostRS232)
            {
               bar.SelectedIndex = i;
               break;
            }
         }

         // The StopBits and Parity enum values are used as indices, so the order of the combo
         // items must match the enum order.
         ComboBox64.SelectedIndex = (int)Pristroj.StopBits;
         ComboBox65.SelectedIndex = (int)Pristroj.Parity;
         InfoLabel2.Content = MessageTexts.dje_qDBNDVFD2U2Z4QC8SNTE3XZXKRW_ejd + StringTable.mv(228634909);
         TextBox102.Text = Pristroj.Timeout.ToString();
      }
      /// <summary>
      /// Link addresses are read from Tree.SelectedNode.Tag rather than from the parameter, so the
      /// selected tree node must hold this same diagnostic.
      /// </summary>
      private void ShowDiagnostic(DIAGNOSTIKADATA Diagnostika)
      {
         CurrentObject = Diagnostika;
         VypniChangedSvetla();

         NameTextBox.Text = ((OBJEKTCISLODATA)Diagnostika).Nazev;
         DesignationTextBox.Text = ((OBJEKTCISLODATA)Diagnostika).Oznaceni;

         DetailsGroup.Header = ((OBJEKTCISLODATA)Diagnostika).Nazev + StringTable.mv(228642830) + ((OBJEKTCISLODATA)Diagnostika).Oznaceni;
         PopulateBitLists(false);

         ChannelComboBox.Tag = TYP.COUNT;
         FillAddressCombo(0, (DIAGNOSTIKADATA)Tree.SelectedNode.Tag, ChannelComboBox);
            
         ComboBox03.Tag = TYP.COUNT;
         FillAddressCombo(1, (DIAGNOSTIKADATA)Tree.SelectedNode.Tag, ComboBox03);
            
         // AdresaDatVelicinyBin1 0x0305 gives type 5 and number 3. An entry with a null Tag sets
         // index 0 but does not stop the loop, so a later match still overrides it.
         for (int i = 0; i < ChannelComboBox.Items.Count; i++)
         {
                if (((ComboBoxItem)ChannelComboBox.Items[i]).Tag != null)
                {
                   if ((uint)((OBJEKTDATA)((ComboBoxItem)ChannelComboBox.Items[i]).Tag).Typ == (((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).AdresaDatVelicinyBin1 & 255) && ((OBJEKTCISLODATA)((ComboBoxItem)ChannelComboBox.Items[i]).Tag).Cislo == ((((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).AdresaDatVelicinyBin1 >> 8) & 255))
                   {
                      ChannelComboBox.SelectedIndex = i;
                      break;
                   }
                }
                else
                {
                   ChannelComboBox.SelectedIndex = 0;
                }
         }

         // Same search for the second link, decoded from AdresaDatVelicinyBin2.
         for (int i = 0; i < ComboBox03.Items.Count; i++)
         {
                if (((ComboBoxItem)ComboBox03.Items[i]).Tag != null)
                {
                   if ((uint)((OBJEKTDATA)((ComboBoxItem)ComboBox03.Items[i]).Tag).Typ == (((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).AdresaDatVelicinyBin2 & 255) && ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox03.Items[i]).Tag).Cislo == ((((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).AdresaDatVelicinyBin2 >> 8) & 255))
                   {
                      ComboBox03.SelectedIndex = i;
                      break;
                   }
                }
                else
                {
                   ComboBox03.SelectedIndex = 0;
                }
            }
         // Only bit 64 of AkcePriZmene drives this check box.
         ActionOnChangeCheck.IsChecked = (((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).AkcePriZmene & 64) > 0;

         // Runs after both selections are made, so it sees the final selected entries.
         UpdateComboBox(ChannelComboBox);
         UpdateComboBox(ComboBox03);
      }
      private void ShowObject(OBJEKTDATA prvek)
      {
         CurrentObject = prvek;

         VypniChangedSvetla();

         NameTextBox.Text = ((OBJEKTCISLODATA)prvek).Nazev;
         DesignationTextBox.Text = ((OBJEKTCISLODATA)prvek).Oznaceni;

         DetailsGroup.Header = ((OBJEKTCISLODATA)prvek).Nazev + StringTable.mv(228642830) + ((OBJEKTCISLODATA)prvek).Oznaceni;

         // Stays 0 for types outside the two statistics cases, so the search below then matches
         // only an entry whose type and number are both 0.
         uint adVel = 0;

         switch (prvek.Typ)
         {
                case TYP.ANALOGTIMESTAT:
                case TYP.DIGITIMESTAT:
                   {
                      AnalogStatPanel.Visibility = Visibility.Visible;
                      ANALOGTIMESTATDATA c = (ANALOGTIMESTATDATA)prvek;

                      adVel = c.AdresaDatVeliciny;

                      // The low three bits of TypStatistiky pick the statistic kind: 1 or 2 here.
                      // Any other value leaves both radios unchecked.
                      FirstStatRadio.IsChecked = ((c.TypStatistiky & 7) == 1);
                      Radio13.IsChecked = ((c.TypStatistiky & 7) == 2);
                      StatTypeLabel.Text = MessageTexts.dje_qN2G5BFWHYDBL7JN4UTDXVDH4GX_ejd;
                      FirstStatRadio.Content = MessageTexts.dje_q6JF5EPC4FEY44VDC7N3AYBY972_ejd;
                      Radio13.Content = MessageTexts.dje_qA83EDM3X25FZQAHH3AENCKJU2W_ejd;
                   }
                   break;

                case TYP.LP_IMP_STAT:
                case TYP.LP_IMP_QMAX_STAT:
                   {
                      CounterStatPanel.Visibility = Visibility.Visible;
                      CITACSTATDATA c = (CITACSTATDATA)prvek;

                      adVel = c.AdresaDatVeliciny;

                      // Counter statistics use kinds 3 and 4 in the same three bits.
                      FirstStatRadio.IsChecked = ((c.TypStatistiky & 7) == 3);
                      Radio13.IsChecked = ((c.TypStatistiky & 7) == 4);
                      StatTypeLabel.Text = MessageTexts.imk();
                      FirstStatRadio.Content = MessageTexts.hue();
                      Radio13.Content = MessageTexts.hpg();

                      // Mask 24 covers bits 3 and 4. The value 16, 8 or 0 checks one count mode
                      // radio, and 24 checks none.
                      CountModeRadio1.IsChecked = ((c.TypStatistiky & 24) == 16);
                      CountModeRadio2.IsChecked = ((c.TypStatistiky & 24) == 8);
                      CountModeRadio3.IsChecked = ((c.TypStatistiky & 24) == 0);
                   }
                   break;

                default:
                   {
                   }
                   break;
         }
         ChannelComboBox.Tag = prvek.Typ;

         FillAddressCombo(0, prvek, ChannelComboBox);

         int i;

         // adVel 0x0207 gives type 7 (adVel % 256) and number 2. Unlike ShowDiagnostic, nothing is
         // selected when no entry matches.
         for (i = 0; i < ChannelComboBox.Items.Count; i++)
         {
                if (((ComboBoxItem)ChannelComboBox.Items[i]).Tag != null && (uint)((OBJEKTDATA)((ComboBoxItem)ChannelComboBox.Items[i]).Tag).Typ == adVel % 256 && ((OBJEKTCISLODATA)((ComboBoxItem)ChannelComboBox.Items[i]).Tag).Cislo == ((adVel >> 8) % 256))
                {
                  ChannelComboBox.SelectedIndex = i;
                  break;
                }
         }
      }

      /// <summary>
      /// ItemList is shared, so it is cleared together with the target combo. The index and the
      /// object select which links NaplnNastavComboVazby lists.
      /// </summary>
      private void FillAddressCombo(int index, object obj, ComboBox comboBox)
      {
         ItemList.Items.Clear();
         comboBox.Items.Clear();

         TelvesKonstanty.NaplnNastavComboVazby(ItemList, index, (OBJEKTDATA)obj, false);

         // For these five combos, PlnPrazdnouPolozku adds its entry before any copied items.
         if (comboBox == ChannelComboBox || comboBox == ComboBox03 || comboBox == ComboBox49 || comboBox == ComboBox50 || comboBox == ComboBox36)
            PlnPrazdnouPolozku(comboBox);

         // Only these two setpoint combos are filled from ItemList here, so obj must then be a
         // SETPOINTDATA.
         if (comboBox == ComboBox40 || comboBox == ComboBox41)
         {
                for (int i = 0; i < ItemList.Items.Count; i++)
                {
                   ComboBoxItem cbi = new ComboBoxItem();
                   // Each label is the name and the designation joined by the same separator used
                   // for the DetailsGroup header.
                   cbi.Content = ((OBJEKTCISLODATA)ItemList.Items[i].Tag).Nazev + StringTable.mv(228642830) + ((OBJEKTCISLODATA)ItemList.Items[i].Tag).Oznaceni;
                   cbi.Tag = ItemList.Items[i].Tag;
                   comboBox.Items.Add(cbi);
                }
                uint adVel;
                // ComboBox40 shows the first setpoint link and ComboBox41 the second.
                if (comboBox == ComboBox40)
                {
                   adVel = ((SETPOINTDATA)obj).AdresaDatVeliciny;
                }
                else
                {
                   adVel = ((SETPOINTDATA)obj).AdresaDatVeliciny2;
                }

                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                   // Zero means no stored link, so the empty link is filled instead of searching,
                   // for the first combo only; a second combo without a link stays unset.
                   if (adVel == 0)
                   {
                      if (comboBox == ComboBox40)
                         FillEmptyLink((OBJEKTDATA)obj, comboBox);
                      break;
                   }
                   // The address is decoded as in ShowObject. The first entry whose type and
                   // number both match is selected.
                   if ((uint)((OBJEKTDATA)((ComboBoxItem)comboBox.Items[i]).Tag).Typ == adVel % 256 && ((OBJEKTCISLODATA)((ComboBoxItem)comboBox.Items[i]).Tag).Cislo == ((adVel >> 8) % 256))
                   {
                      comboBox.SelectedIndex = i;
                      break;
                   }
                }
         }   
      }

      #endregion

      #endregion

   }
}
