/*
 * Fills the editor's details panel for one record picked in the device tree: a synchronization
 * record, a Modbus device, a diagnostics record, or a statistics object. Each Show method first
 * stores the record in EditedObject and calls ResetDetails, then copies the record's fields into
 * controls. Link combos are filled through FillLinkCombo. It reloads the shared ObjectList from
 * PARAM.NaplnNastavComboVazby before the target combo is filled. A stored link is a packed
 * address: the low byte holds the target object's Typ and the next byte its Cislo, and the combo
 * item whose Tag matches both is selected.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace App.DeviceEditor
{
#region A B
public sealed partial class ParameterEditorWindow
    #endregion A B
:
Window
#region B 
{
        private void ShowSynchronization(Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA k)
        {
            EditedObject = k;
            ResetDetails();
            // The header joins the name, a looked-up separator and the full variable label. The
            // same label is computed again for AddressBox.
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + StringLookup.Lookup(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.CELKOVA, k.OwnerTreeNodeStructure, false);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.CELKOVA, k.OwnerTreeNodeStructure, false);
            // The mode item is chosen by its int Tag, not its position. Items without a Tag are
            // skipped. If nothing equals k.Mod, the loop leaves SelectedIndex as it was.
            for (int i = 0; i < ComboBox661.Items.Count; i++)
            {
                if (((ComboBoxItem)ComboBox661.Items[i]).Tag != null && (int)((ComboBoxItem)ComboBox661.Items[i]).Tag == k.Mod)
                {
                    ComboBox661.SelectedIndex = i;
                    break;
                }
            }
            Ip1Box.Text = k.IPAdresa1;
            Ip2Box.Text = k.IPAdresa2;
            // The phone number is stored per language, and getString returns the entry for the
            // presenter's current LanguageIndex.
            PhoneBox.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(k.TelefonniCislo, (int)presenter.LanguageIndex);
        }

        private void ShowModbusDevice(Telves.Comms.Core.DataFabric.PARAM.PRISTROJMODBUSDATA k)
        {
            EditedObject = k;
            ResetDetails();
            // Address, stop bits and parity are used directly as SelectedIndex, so each combo's
            // item order must follow the numeric values; for example, Adresa 5 selects the sixth
            // item.
            ComboBox678.SelectedIndex = (int)k.Adresa;
            // Baud rate is matched by the item's int Tag, not by position. An unmatched rate
            // leaves the selection unchanged.
            for (int i = 0; i < BaudRateCombo.Items.Count; i++)
            {
                if (((ComboBoxItem)BaudRateCombo.Items[i]).Tag != null && (int)((ComboBoxItem)BaudRateCombo.Items[i]).Tag == k.RychlostRS232)
                {
                    BaudRateCombo.SelectedIndex = i;
                    break;
                }
            }
            ChannelCountCombo.SelectedIndex = (int)k.StopBits;
            ComboBox681.SelectedIndex = (int)k.Parity;


            Label682.Content = ResourceStrings.TimeoutText + StringLookup.Lookup(-1721625257);

            // Timeout is shown with default ToString formatting.
            TextBox683.Text = k.Timeout.ToString();


        }

        /// <summary>
        /// The two link combos are filled with link index 0 and 1. The stored addresses are then
        /// read through DeviceTree.SelectedNode.Tag rather than k, so that node's Tag must be a
        /// DIAGNOSTIKADATA; otherwise the as-cast yields null and the member access throws.
        /// </summary>
        private void ShowDiagnostics(Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA k)
        {
            EditedObject = k;
            ResetDetails();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.CELKOVA, k.OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + StringLookup.Lookup(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.CELKOVA, k.OwnerTreeNodeStructure, false);
            RefreshBits(false);
            AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.OBJEM;
            FillLinkCombo(0, (DeviceTree.SelectedNode.Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA), AddressSelector);
            ComboBox241.Tag = Telves.Comms.Core.Enums.TYP.OBJEM;
            FillLinkCombo(1, (DeviceTree.SelectedNode.Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA), ComboBox241);
            // AdresaDatVelicinyBin1 is unpacked as Typ = low byte and Cislo = bits 8–15; for
            // example, 0x0305 matches Typ 5, Cislo 3. An item without a Tag sets the selection to
            // the first item and the scan goes on, so a later match still wins.
            for (int i = 0; i < AddressSelector.Items.Count; i++)
            {
                if (((ComboBoxItem)AddressSelector.Items[i]).Tag != null)
                {
                    // Both casts apply to the same Tag, so each tagged item must be an
                    // OBJEKTCISLODATA, or an InvalidCastException is thrown.
                    if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[i]).Tag).Typ == ((DeviceTree.SelectedNode.Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA).AdresaDatVelicinyBin1 & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[i]).Tag).Cislo == ((DeviceTree.SelectedNode.Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA).AdresaDatVelicinyBin1 >> 8 & 0xFF))
                    {
                        AddressSelector.SelectedIndex = i;
                        break;
                    }
                }
                else
                    AddressSelector.SelectedIndex = 0;
            }
            // Same matching as above, for the second link, which is packed in
            // AdresaDatVelicinyBin2.
            for (int i = 0; i < ComboBox241.Items.Count; i++)
            {
                if (((ComboBoxItem)ComboBox241.Items[i]).Tag != null)
                {
                    if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)ComboBox241.Items[i]).Tag).Typ == ((DeviceTree.SelectedNode.Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA).AdresaDatVelicinyBin2 & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)ComboBox241.Items[i]).Tag).Cislo == ((DeviceTree.SelectedNode.Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA).AdresaDatVelicinyBin2 >> 8 & 0xFF))
                    {
                        ComboBox241.SelectedIndex = i;
                        break;
                    }
                } else
                    ComboBox241.SelectedIndex = 0;
            }
            // Only bit 64 of AkcePriZmene drives the check box; for example, 0x41 gives checked
            // and 0x01 gives unchecked.
            ActionOnChangeCheck.IsChecked = ((DeviceTree.SelectedNode.Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA).AkcePriZmene & 64) > 0;
            // Link states are updated only after both selections are made.
            UpdateLinkState(AddressSelector);
            UpdateLinkState(ComboBox241);
        }

        private void ShowObject(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA k)
        {
            EditedObject = k;
            ResetDetails();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.CELKOVA, k.OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + StringLookup.Lookup(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.CELKOVA, k.OwnerTreeNodeStructure, false);
            uint adr = 0;
            // Only the four statistics types change anything here. For any other Typ, adr stays 0
            // and the scan below looks for Typ 0, Cislo 0.
            switch (k.Typ)
            {
                case Telves.Comms.Core.Enums.TYP.ANALOGSTAT:
                case Telves.Comms.Core.Enums.TYP.ANALOGTIMESTAT:
                    {
                        
                        AnalogStatPanel.Visibility = Visibility.Visible;
                        
                        adr = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)k).AdresaDatVeliciny;
                        // The low three bits of TypStatistiky pick the statistic: 1 or 2 for
                        // analog. Any other value leaves both radios unchecked; for example, 0x0A
                        // & 7 = 2 checks the second radio.
                        RadioButton671.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)k).TypStatistiky & 7) == 1;
                        RadioButton672.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)k).TypStatistiky & 7) == 2;
                        StatTypeLabel.Text = ResourceStrings.AnalogStatType;
                        RadioButton671.Content = ResourceStrings.AnalogStatOption1;
                        RadioButton672.Content = ResourceStrings.AnalogStatOption2;
                    }
                    break;
                case Telves.Comms.Core.Enums.TYP.CITACSTAT:
                case Telves.Comms.Core.Enums.TYP.CITACTIMESTAT:
                    {
                        CounterStatPanel.Visibility = Visibility.Visible;
                        
                        adr = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)k).AdresaDatVeliciny;
                        // Counters use the same three bits but with values 3 and 4. The same two
                        // radios are reused with counter captions.
                        RadioButton671.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)k).TypStatistiky & 7) == 3;
                        RadioButton672.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)k).TypStatistiky & 7) == 4;

                        StatTypeLabel.Text = ResourceStrings.CounterStatType();
                        RadioButton671.Content = ResourceStrings.CounterStatOption1();
                        RadioButton672.Content = ResourceStrings.CounterStatOption2();
                        // Bits 3–4 (mask 24) select the edge: 16 rising, 8 falling, 0 none. A
                        // value of 24 checks none of the three. For example, 0x13 gives rising
                        // edge with the first statistic option.
                        EdgeRisingRadio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)k).TypStatistiky & 24) == 16;
                        EdgeFallingRadio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)k).TypStatistiky & 24) == 8;
                        EdgeNoneRadio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)k).TypStatistiky & 24) == 0;
                    }
                    break;
            }
            // The combo Tag is set to the object's own Typ before the combo is filled.
            AddressSelector.Tag = k.Typ;

            FillLinkCombo(0, k, AddressSelector);

            for (int i = 0; i < AddressSelector.Items.Count; i++)
            {
                    // Like the diagnostic lists, this loop skips the empty entry, which has no Tag.
                    if (((ComboBoxItem)AddressSelector.Items[i]).Tag != null && (uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[i]).Tag).Typ == (adr & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[i]).Tag).Cislo == (adr >> 8 & 0xFF))
                    {
                        // Unlike the diagnostics loops, a missing match here leaves whatever
                        // selection the filled combo had.
                        AddressSelector.SelectedIndex = i;
                        break;
                    }
            }
        }

        /// <summary>
        /// csd is always cast to OBJEKTDATA, and for ComboBox511 and ComboBox513 also to
        /// SETPOINTDATA, so it must be of that type there. Combos outside both groups are left
        /// empty after the clear. ObjectList is shared scratch space, so its previous contents are
        /// lost on each call.
        /// </summary>
        private void FillLinkCombo(int index, object csd, System.Windows.Controls.ComboBox combo)
        {
            ObjectList.Items.Clear();
            combo.Items.Clear();
            Telves.Comms.Core.DataFabric.PARAM.NaplnNastavComboVazby(ObjectList, index, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)csd, false);

            // For these five combos, copying from ObjectList is done by FillObjectCombo.
            if (combo == AddressSelector || combo == ComboBox241|| combo == ComboBox593 || combo == ComboBox595 || combo == ComboBox482)
            {
                FillObjectCombo(combo);
            }

            if (combo == ComboBox511 || combo == ComboBox513)
            {
                for (int i = 0; i < ObjectList.Items.Count; i++)
                {
                    System.Windows.Controls.ComboBoxItem i1 = new System.Windows.Controls.ComboBoxItem();
                    // Each item shows name, separator and full label, and it keeps the object
                    // itself as Tag so the address match below can read Typ and Cislo.
                    i1.Content = Telves.Comms.Core.DataFabric.PARAM.DejNazev(ObjectList.Items[i].Tag) + StringLookup.Lookup(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(ObjectList.Items[i].Tag, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.CELKOVA, ObjectList.Items[i].Tag.OwnerTreeNodeStructure, false);
                    i1.Tag = ObjectList.Items[i].Tag;
                    combo.Items.Add(i1);
                }

                uint adr = 0;

                // ComboBox511 is paired with the first set-point address and ComboBox513 with the
                // second.
                if (combo == ComboBox511)
                    adr = ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)csd).AdresaDatVeliciny;
                else
                    adr = ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)csd).AdresaDatVeliciny2;

                for (int i = 0; i < combo.Items.Count; i++)
                {
                    // A zero address is taken as no stored link, so a default is chosen instead of
                    // matching, for the first combo only; a second combo without a link stays
                    // unset. This runs only when combo has at least one item.
                    if (adr==0 && adr == 0)
                    {
                        if (combo == ComboBox511)
                            SelectDefaultLink((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)csd, combo);
                        break;
                    }
                    // For example, adr 0x0102 selects the item whose Typ is 2 and Cislo is 1. Here
                    // every item has a Tag, so no null check is made.
                    if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)combo.Items[i]).Tag).Typ == (adr & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)combo.Items[i]).Tag).Cislo == (adr >> 8 & 0xFF))
                    {
                        combo.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
    }
}
#endregion B
