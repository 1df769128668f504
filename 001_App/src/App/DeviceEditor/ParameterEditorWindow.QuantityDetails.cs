/*
 * Fills the editor's detail panel for one parameter object at a time, one Show method per object
 * kind. Each Show method stores the object in EditedObject and calls cco() before writing any
 * control. It then writes the group header, NameBox and AddressBox, followed by the fields
 * specific to that kind. Many kinds hold a packed link address: its low byte is compared with an
 * item's Typ and its next byte with an item's Cislo, so the method fills a combo through
 * FillLinkCombo, selects the matching item and then calls cbb on that combo. Several fields are
 * read from bit fields of BitControl or AkcePriZmene with masks and shifts, so any item Tag
 * compared with them must hold the shifted-down value. SelectMatchingNode works the other way: it
 * searches the device tree for a node by its control bits and opens it with EditMapItem.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.DeviceEditor {
    public sealed partial class ParameterEditorWindow : Window {

        /// <summary>
        /// Shows an equation object. It is the only method here that also stores the object in app,
        /// besides EditedObject.
        /// </summary>
        private void ShowEquation(Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA k) {

            EditedObject = k;
            app = k;

            // cco() comes before every control write in each Show method, so anything it does to
            // the controls happens before the new values are set.
            cco();
            // The header is the object's name, then a localized separator text, then the same full
            // label that AddressBox receives below.
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);

            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            // MatVyraz is read with the one-argument getString, while the other text fields in
            // this file pass presenter.dtx as a second argument.
            TextBox603.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(k.MatVyraz);

            // The box is checked when bit 0x20 is clear. With BitControl 0x25 the bit is set and
            // the box is unchecked; with 0x05 it is checked.
            CheckBox601.IsChecked = (k.BitControl & 0x20) != 0x20;

            // The link combo's Tag is set before FillLinkCombo receives the same combo.
            AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.DEF_CISLO2_DATA;
            FillLinkCombo(0, k, AddressSelector);
            // Splits the packed address. For AdresaDatVeliciny 0x0312, the low byte 0x12 must
            // equal the item's Typ and (0x0312 >> 8) & 0xFF = 3 must equal its Cislo. The first
            // item matching both wins. If none matches, the loop leaves SelectedIndex as
            // FillLinkCombo left it.
            for (int jz = 0; jz < AddressSelector.Items.Count; jz++) {
                if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Typ == (k.AdresaDatVeliciny & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Cislo == ((k.AdresaDatVeliciny >> 8) & 0xFF)) {
                    AddressSelector.SelectedIndex = jz;
                    break;
                }
            }
            // cbb runs whether or not an item was matched.
            cbb(AddressSelector);
        }
        /// <summary>
        /// When k is null the whole body is skipped, and EditedObject and every control keep their
        /// previous state.
        /// </summary>
        private void ShowWindowData(Telves.Comms.Core.DataFabric.PARAM.OKNODATA k) {
            if ((object)k != null) {
                EditedObject = k;

                cco();
                DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);

                NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
                AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);

                // Each non-matching item sets the selection to -1 and the loop goes on; the first
                // match sets it and stops. So the combo ends at -1 when nothing matches, and an
                // empty combo keeps its old selection.
                for (int jz = 0; jz < BooleanCombo.Items.Count; jz++) {
                    if ((int)((ComboBoxItem)BooleanCombo.Items[jz]).Tag == System.Convert.ToInt32(((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).bitControlAktivniUroven)) {
                        BooleanCombo.SelectedIndex = jz;
                        break;
                    } else {
                        BooleanCombo.SelectedIndex = -1;
                    }
                }
                TextBox423.Text = Telves.Comms.Core.DataFabric.PARAM.DejTextProLog01(false, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k);
                TextBox425.Text = Telves.Comms.Core.DataFabric.PARAM.DejTextProLog01(true, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k);
                TextBox427.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).CasTrvani.ToString();
                // (BitControl & 0x3C) >> 2 takes bits 2–5, giving 0–15. For BitControl 0x14: 0x14
                // & 0x3C = 0x14, shifted right by 2 is 5, which is looked up against the item
                // Tags.
                for (int jz = 0; jz < ComboBox607.Items.Count; jz++) {
                    if ((int)((ComboBoxItem)ComboBox607.Items[jz]).Tag == ((((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)k).BitControl & 0x3C) >> 2)) {
                        ComboBox607.SelectedIndex = jz;
                        break;
                    } else {
                        ComboBox607.SelectedIndex = -1;
                    }
                }
                // Only the item tagged 5 is disabled. This runs after the selection above and does
                // not clear it, so a stored value of 5 still shows as selected.
                for (int jz = 0; jz < ComboBox607.Items.Count; jz++) {
                    if ((int)((ComboBoxItem)ComboBox607.Items[jz]).Tag == 5) {
                        ((ComboBoxItem)ComboBox607.Items[jz]).IsEnabled = false;
                        break;
                    }
                }
                // Bits 3–5 of AkcePriZmene become the index directly, with no Tag lookup: 0x18
                // gives 3 and 0x20 gives 4. The order of the combo's items must therefore follow
                // the bit value.
                ComboBox609.SelectedIndex = (((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).AkcePriZmene & 0x38) >> 3;
            }
        }
        /// <summary>
        /// k is compared with BitControl &amp; 0x3C without the shift used in ShowWindowData. A
        /// caller must pass the bits in place: the value shown as 5 in ComboBox607 corresponds to k
        /// = 0x14.
        /// </summary>
        private void SelectMatchingNode(byte k) {
            Telves.Comms.Core.DataFabric.PARAM.OKNODATA l = null;
            // Walks every node by absolute index, using GetNodeCount(true) for the count. Only
            // nodes with a non-null Tag of type DEF_OKNOVALUESTATUS are considered.
            for (int jz = 0; jz < DeviceTree.GetNodeCount(true); jz++) {
                if (DeviceTree.GetTreeNodeAbsoluteIndex(jz).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(jz).Tag.Typ == Telves.Comms.Core.Enums.TYP.DEF_OKNOVALUESTATUS) {
                    if (((((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(object)DeviceTree.GetTreeNodeAbsoluteIndex(jz).Tag).BitControl & 0x3C)) == k) {
                        // For a valve object the candidate is stored in l before it is tested. It
                        // is accepted at once only if its AkcePriZmene bits 3–5 equal 0x18 while
                        // the edited object's Cislo is 0, or equal 0x20 while Cislo is 1.
                        // Otherwise the search continues, and if no node passes, l still holds the
                        // last node whose control bits matched.
                        if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)EditedObject).Typ == Telves.Comms.Core.Enums.TYP.DEF_VENTIL_DATA) {
                            l = (Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(object)DeviceTree.GetTreeNodeAbsoluteIndex(jz).Tag;
                            if ((((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)l).AkcePriZmene & 0x38) == 0x18 && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)EditedObject).Cislo == 0) {
                                break;
                            } else {
                                if ((((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)l).AkcePriZmene & 0x38) == 0x20 && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)EditedObject).Cislo == 1) {
                                    break;
                                }
                            }
                        } else {
                            // For any other edited object type, the first node with matching
                            // control bits is taken.
                            l = (Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(object)DeviceTree.GetTreeNodeAbsoluteIndex(jz).Tag;
                            break;
                        }
                    }
                }
            }
            // A found node is opened through EditMapItem; if none is found, presenter.ebq receives
            // a resource message.
            if (l != null) {
                EditMapItem(l);
            } else {
                presenter.ebq(ResourceStrings.dje_qFSA3GB5AFMTKE5VYZUUUAA2559V9FUJAE5D3T25HTJP8699DZWWQ_ejd);
            }
        }
        /// <summary>
        /// Shows a compressor object. ChannelCombo's index comes from Desetiny read through
        /// VELICINADESETINYDATA, and the link address comes from AdresaDatPrepoctu.
        /// </summary>
        private void ShowCompressor(Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA k) {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINADESETINYDATA)k).Desetiny;

            AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.DEF_KOMPRES1_DATA;
            FillLinkCombo(0, k, AddressSelector);
            // Same byte split and first-match rule as in ShowEquation, applied to
            // AdresaDatPrepoctu.
            for (int jz = 0; jz < AddressSelector.Items.Count; jz++) {
                if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Typ == (k.AdresaDatPrepoctu & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Cislo == ((k.AdresaDatPrepoctu >> 8) & 0xFF)) {
                    AddressSelector.SelectedIndex = jz;
                    break;
                }
            }
            cbb(AddressSelector);
        }
        /// <summary>
        /// Shows a counter-load object. It has no ChannelCombo value; its link comes from
        /// AdresaDatCitace, with the combo tagged DEF_CITACNAHR_DATA.
        /// </summary>
        private void ShowReaderLoad(Telves.Comms.Core.DataFabric.PARAM.CITACNAHRDATA k) {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);

            AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.DEF_CITACNAHR_DATA;
            FillLinkCombo(0, k, AddressSelector);
            for (int jz = 0; jz < AddressSelector.Items.Count; jz++) {
                if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Typ == (k.AdresaDatCitace & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xFF)) {
                    AddressSelector.SelectedIndex = jz;
                    break;
                }
            }
            cbb(AddressSelector);
        }
        /// <summary>
        /// Identical in steps to ShowReaderLoad. Only the parameter type differs, and the link
        /// combo is tagged DEF_CITACPREDNAHR_DATA.
        /// </summary>
        private void ShowReaderConversionLoad(Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA k) {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);

            AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.DEF_CITACPREDNAHR_DATA;
            FillLinkCombo(0, k, AddressSelector);
            for (int jz = 0; jz < AddressSelector.Items.Count; jz++) {
                if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Typ == (k.AdresaDatCitace & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xFF)) {
                    AddressSelector.SelectedIndex = jz;
                    break;
                }
            }
            cbb(AddressSelector);
        }
        /// <summary>
        /// Shows a calorific-value object. It sets only the common texts and ChannelCombo and has
        /// no link combo.
        /// </summary>
        private void ShowCalorificValue(Telves.Comms.Core.DataFabric.PARAM.VYHREVNOSTDATA k) {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)k).Desetiny;
        }
        /// <summary>
        /// Shows an energy object. It sets the common texts, ChannelCombo and a link from
        /// AdresaDatCitace, then calls cbf for the unit combo.
        /// </summary>
        private void ShowEnergy(Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA k) {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)k).Desetiny;

            // Unlike the other methods, which store a TYP constant, the Tag here is the object's
            // own Typ converted to int.
            AddressSelector.Tag = (int)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).Typ;
            FillLinkCombo(0, k, AddressSelector);
            for (int jz = 0; jz < AddressSelector.Items.Count; jz++) {
                if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Typ == (k.AdresaDatCitace & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xFF)) {
                    AddressSelector.SelectedIndex = jz;
                    break;
                }
            }
            cbb(AddressSelector);
            // cbf is called last, with ComboBox611, the constant 176 and the object's TypJednotky.
            cbf(ComboBox611, 176, k.TypJednotky);
        }
        /// <summary>
        /// Shows a flow-conversion object, which can carry two links. The first comes from
        /// AdresaDatPrutoku_CitacePrep; the second, from AdresaDatPrepoctu, is used only when bit
        /// 0x10 of BitControl is clear.
        /// </summary>
        private void ShowFlowConversion(Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA k) {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)k).Desetiny;

            AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.DEF_PRUTOKNAHR_DATA;
            FillLinkCombo(0, k, AddressSelector);
            for (int jz = 0; jz < AddressSelector.Items.Count; jz++) {
                if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Typ == (k.AdresaDatPrutoku_CitacePrep & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Cislo == ((k.AdresaDatPrutoku_CitacePrep >> 8) & 0xFF)) {
                    AddressSelector.SelectedIndex = jz;
                    break;
                }
            }
            cbb(AddressSelector);


            // With bit 0x10 clear (for example BitControl 0x05), the second link panel is made
            // visible and FillLinkCombo is called with first argument 1 on ComboBox241. With the
            // bit set (0x15), only TextBox273 changes, and StackPanel239's visibility is not
            // touched here.
            if ((((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)k).BitControl & 0x10) == 0) {
                StackPanel239.Visibility = Visibility.Visible;
                ComboBox241.Tag = Telves.Comms.Core.Enums.TYP.DEF_PRUTOKNAHR_DATA;
                FillLinkCombo(1, k, ComboBox241);
                for (int jz = 0; jz < ComboBox241.Items.Count; jz++) {
                    if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)ComboBox241.Items[jz]).Tag).Typ == (k.AdresaDatPrepoctu & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)ComboBox241.Items[jz]).Tag).Cislo == ((k.AdresaDatPrepoctu >> 8) & 0xFF)) {
                        ComboBox241.SelectedIndex = jz;
                        break;
                    }
                }
                cbb(ComboBox241);
                // TextBox273 gets one of two resource texts, chosen by the same bit 0x10.
                TextBox273.Text = ResourceStrings.dje_qHLUN2ZQZU4YVPJL4YH8YGWQWX2_ejd;
            } else {
                TextBox273.Text = ResourceStrings.dje_q5PGYC4FPQCZGAY9EPY9VEHZKKW_ejd;
            }
        }
        /// <summary>
        /// Shows a flow object. Instead of a link combo, it builds the list of input numbers from
        /// the owning device.
        /// </summary>
        private void ShowFlow(Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA k)
        {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)k).Desetiny;
            BaseValueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADIGITYFLOATDATA)k).DigitZakladni.ToString();
            // The combo is cleared first, so repeated calls do not stack up items.
            ComboBox244.Items.Clear();
            // The count is PocetPrut from the properties of the device type held in the parent
            // tree node's Tag, and the loop condition evaluates it again on each pass. A count of
            // 0 leaves the combo empty.
            for (int jz = 0; jz < Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(object)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetPrut; jz++) {
                ComboBoxItem item = new ComboBoxItem();
                // Each label is the port descriptor's cjf text plus a one-based number, while the
                // Tag holds the zero-based index.
                item.Content = GetPortDescriptor(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).Typ, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure).cjf + (jz + 1).ToString();
                item.Tag = jz;
                ComboBox244.Items.Add(item);
            }

            // Vstup is used as a zero-based index. Vstup 2 selects the third item, whose label
            // ends in 3.
            ComboBox244.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)k).Vstup;
            // The info line joins cds(), a localized text, bul applied to the parent device, and a
            // closing localized text.
            infoLabel.Content = cds() + Localizer.lv(-1721610911) + bul((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(object)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag) + Localizer.lv(-1721610886);

            TextBox246.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)k).Jednotky, (int)presenter.dtx);
        }
        /// <summary>
        /// Shows the counter side of a flow-conversion object. The link combo is tagged
        /// DEF_PRUTOKPREP_DATA and matched on AdresaDatPrutoku_CitacePrep. It also fills
        /// BaseValueBox and the units text but has no second link.
        /// </summary>
        private void ShowFlowConversionCounter(Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA k) {
            EditedObject = k;
            cco();
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)k).Desetiny;
            BaseValueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADIGITYFLOATDATA)k).DigitZakladni.ToString();
            AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.DEF_PRUTOKPREP_DATA;
            FillLinkCombo(0, k, AddressSelector);
            for (int jz = 0; jz < AddressSelector.Items.Count; jz++) {
                if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Typ == (k.AdresaDatPrutoku_CitacePrep & 0xFF) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)AddressSelector.Items[jz]).Tag).Cislo == ((k.AdresaDatPrutoku_CitacePrep >> 8) & 0xFF)) {
                    AddressSelector.SelectedIndex = jz;
                    break;
                }
            }
            cbb(AddressSelector);

            TextBox246.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)k).Jednotky, (int)presenter.dtx);
        }
        /// <summary>
        /// Shows an FTP client object: its endpoint, four stored strings, a control bit, a
        /// structure format and six value-selection bits.
        /// </summary>
        private void ShowFtpClient(Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA k)
        {
            EditedObject = k;
            cco();
            DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k) + Localizer.lv(-1721610267) + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(k);
            AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(k, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.DLOUHE_JMENO_S_POPISEM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)k).OwnerTreeNodeStructure, false);
            // The IP address and port are joined into one text with a localized separator between
            // them.
            TextBox638.Text = k.IPAdresa + Localizer.lv(-1721627760) + k.IPPort.ToString();
            TextBox640.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(k.UzivatelskeJmeno, (int)presenter.dtx);
            TextBox642.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(k.UzivatelskeHeslo, (int)presenter.dtx);
            TextBox644.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(k.Cesta, (int)presenter.dtx);
            TextBox646.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(k.NazevSouboru, (int)presenter.dtx);
            // cdf receives BitControl with mask 1 and CheckBox650.
            cdf(k.BitControl, 1, CheckBox650);
            Label651.Content = Localizer.lv(-1721625277);
            // FormatStruktury is used directly as the combo index, so the combo's items must
            // follow its numeric values.
            ComboBox648.SelectedIndex = (int)k.FormatStruktury;
            // Bits 0–5 of VyberHodnot each go to cdg with their own checkbox, masks 1 through 32.
            // For VyberHodnot 0x05, only masks 1 and 4 find a set bit.
            cdg(k.VyberHodnot, 1, CheckBox653);
            cdg(k.VyberHodnot, 2, CheckBox654);
            cdg(k.VyberHodnot, 4, CheckBox655);
            cdg(k.VyberHodnot, 8, CheckBox656);
            cdg(k.VyberHodnot, 16, CheckBox657);
            cdg(k.VyberHodnot, 32, CheckBox658);
            // cdh runs last, after every FTP field has been written.
            cdh();
        }
    }
}
