/*
 * Fills the parameter editor's controls from one configuration record, with one loader per object
 * kind: equation, window, compression, meter load and transfer, heat value, energy, flow, flow
 * transfer and FTP client. Each loader stores the record in CurrentData and calls
 * UpdateControlStates2. It then writes the name, the full variable marking and a group header made
 * from both. Loaders that have a source address call FillCombo and select the item whose Typ
 * equals the address's low byte and whose Cislo equals its second byte, then call
 * UpdateSourceEnabledState on that combo. SelectMatchingTreeNode searches the device tree for a
 * display node and opens it with ShowWindowNode, or calls owner.SetRadioDele when no node fits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow
    {

        #region Plneni DIALOGU daty rovnice

        /// <summary>
        /// Loads an equation record. Its source address AdresaDatVeliciny holds the object type in
        /// bits 0–7 and the object number in bits 8–15. For example, 0x0305 selects the combo item
        /// with Typ 5 and Cislo 3.
        /// </summary>
        private void LoadEquationData(ROVNICEDATA k)
        {
            CurrentData = k;
            // Unlike the other loaders here, this one also stores the record in currentRecord as
            // well as CurrentData.
            currentRecord = k;
            UpdateControlStates2();
            // The header is the name, a localized separator text and the full variable marking,
            // built in Komplet mode from the record's owning tree node.
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);

            // The expression is decoded without the owner.PozadovanyJazyk argument that the unit
            // and FTP string fields below pass.
            MathExpressionText.Text = ArrayStringJazykFromTo.getString(k.MatVyraz);
            ShowEquationDetails(k);

            // Bit 0x20 of BitControl works as an inverted enable flag. The box is checked when the
            // bit is clear, so BitControl 0x05 gives checked and 0x25 gives unchecked.
            EnabledCheckBox.IsChecked = (k.BitControl & 0x20) != 0x20;

            ObjectTypeCombo.Tag = Enums.TYP.Rovnice;
            FillCombo(0, k, ObjectTypeCombo);
            for (var i = 0; i < ObjectTypeCombo.Items.Count; i++)
            {
                // Every item's Tag must be an OBJEKTDATA. Only when Typ matches is the Tag also
                // cast to OBJEKTCISLODATA, because && stops early. If no item matches, the
                // selection stays as FillCombo left it.
                if ((uint) ((OBJEKTDATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Typ ==
                    (k.AdresaDatVeliciny & 0xFF) &&
                    ((OBJEKTCISLODATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Cislo ==
                    ((k.AdresaDatVeliciny >> 8) & 0xFF))
                {
                    ObjectTypeCombo.SelectedIndex = i;
                    break;
                }
            }
            // This runs after the selection loop, so it sees the final selection.
            UpdateSourceEnabledState(ObjectTypeCombo);
        }

        /// <summary>
        /// Loads a window record. A null record returns at once and leaves CurrentData and every
        /// control unchanged. The record is also read through its VELICINABINDATA and VELICINADATA
        /// views.
        /// </summary>
        private void LoadWindowData(OKNODATA k)
        {
            if (k == null)
                return;
            CurrentData = k;
            UpdateControlStates2();
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);

            // The item whose integer Tag equals bitControlAktivniUroven is selected.
            for (var i = 0; i < ActiveLevelCombo.Items.Count; i++)
            {
                if ((int) ((ComboBoxItem) ActiveLevelCombo.Items[i]).Tag ==
                    Convert.ToInt32(((VELICINABINDATA) k).bitControlAktivniUroven))
                {
                    ActiveLevelCombo.SelectedIndex = i;
                    break;

                }
                // Each mismatch clears the selection, and a later match overwrites it and breaks
                // out. The result is the matching index, or -1 when nothing matches. With an empty
                // combo the loop never runs and the old selection stays.
                ActiveLevelCombo.SelectedIndex = -1;
            }

            // DejTextProLog01 is called with false for the "off" log text and with true for the
            // "on" log text.
            LogOffText.Text = DejTextProLog01(false, k);
            LogOnText.Text = DejTextProLog01(true, k);
            DurationText.Text = ((VELICINABINDATA) k).CasTrvani.ToString();


            for (var i = 0; i < ActionCombo.Items.Count; i++)
            {
                // The action code is bits 2–5 of BitControl. For example, BitControl 0x14 gives
                // (0x14 & 0x3C) >> 2 = 5, which selects the item tagged 5.
                int bitControl = ((((VELICINADATA) k).BitControl & 0x3C) >> 2);
                if ((int) ((ComboBoxItem) ActionCombo.Items[i]).Tag == bitControl)
                {

                    ActionCombo.SelectedIndex = i;
                    break;
                }
                // This uses the same reset-then-match pattern as the active-level loop, so no
                // match leaves the selection at -1.
                ActionCombo.SelectedIndex = -1;
            }

            // The first item tagged 5 is greyed out so the user cannot choose it. Disabling it
            // does not change SelectedIndex, which was set by the loop above.
            for (var i = 0; i < ActionCombo.Items.Count; i++)
            {
                if ((int) ((ComboBoxItem)ActionCombo.Items[i]).Tag == 5)
                {
                    ((ComboBoxItem)ActionCombo.Items[i]).IsEnabled = false;
                    break;
                }
            }


            // Bits 3–5 of AkcePriZmene are used directly as the item index. For example, 0x18
            // gives index 3 and 0x20 gives index 4.
            ActionOnChangeCombo.SelectedIndex = (((VELICINABINDATA) k).AkcePriZmene & 0x38) >> 3;
        }

        /// <summary>
        /// Plneni dialogu pro displej
        /// </summary>
        private void SelectMatchingTreeNode(byte bitControl)
        {
            // Checks every tree node by absolute index for a display node whose BitControl & 0x3C
            // equals bitControl. The mask is not shifted, so the argument must be given in masked
            // form; action 5 is passed as 0x14. For a list-row setting, the search continues until
            // a candidate's AkcePriZmene & 0x38 is 0x18 while Cislo is 0, or 0x20 while Cislo is
            // 1. If neither fits, Ok keeps the last candidate seen. Any other type takes the first
            // candidate.
            OKNODATA Ok = null;
            for (var k = 0; k < DeviceTree.GetNodeCount(true); k++)
            {
                if (DeviceTree.GetTreeNodeAbsoluteIndex(k).Tag != null &&
                    ((OBJEKTDATA) (object) DeviceTree.GetTreeNodeAbsoluteIndex(k).Tag).Typ == Enums.TYP.Displej)
                {
                    if ((((VELICINADATA) (OKNODATA) (object) DeviceTree.GetTreeNodeAbsoluteIndex(k).Tag).BitControl & 0x3c) ==
                        bitControl)
                    {
                        if (((OBJEKTDATA) CurrentData).Typ == Enums.TYP.nastaveni_radek_displeje_list)
                        {
                            Ok = (OKNODATA) (object) DeviceTree.GetTreeNodeAbsoluteIndex(k).Tag;
                            if ((((VELICINABINDATA) Ok).AkcePriZmene & 0x38) == 0x18 && ((OBJEKTCISLODATA) CurrentData).Cislo == 0)
                            {
                                break;
                            }
                            if ((((VELICINABINDATA) Ok).AkcePriZmene & 0x38) == 0x20 && ((OBJEKTCISLODATA) CurrentData).Cislo == 1)
                            {
                                break;
                            }
                        }
                        else
                        {
                            Ok = (OKNODATA) (object) DeviceTree.GetTreeNodeAbsoluteIndex(k).Tag;
                            break;
                        }
                    }
                }
            }
            // Ok stays null only when no display node matched the masked bits. In that case the
            // owner is switched to the consumption-output mode instead.
            if (Ok != null)
            {
                ShowWindowNode(Ok);
            }
            else
            {
                owner.SetRadioDele(DeviceCommands.ConsumptionOutput);
            }
        }

        /// <summary>
        /// Loads a compression record. Its source address is AdresaDatPrepoctu, split into type and
        /// number bytes the same way as the equation address.
        /// </summary>
        private void LoadCompressionData(KOMPRESDATA k)
        {
            CurrentData = k;

            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            // The number of decimals is used directly as the index, so Desetiny 2 selects the
            // third item.
            DecimalCombo.SelectedIndex = (int) ((VELICINADESETINYDATA) k).Desetiny;

            ObjectTypeCombo.Tag = Enums.TYP.Komprese;
            FillCombo(0, k, ObjectTypeCombo);
            for (var i = 0; i < ObjectTypeCombo.Items.Count; i++)
            {
                if ((uint) ((OBJEKTDATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Typ ==
                    (k.AdresaDatPrepoctu & 0xFF) &&
                    ((OBJEKTCISLODATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Cislo ==
                    ((k.AdresaDatPrepoctu >> 8) & 0xFF))
                {
                    ObjectTypeCombo.SelectedIndex = i;
                    break;
                }
            }
            UpdateSourceEnabledState(ObjectTypeCombo);
        }

        /// <summary>
        /// Loads a meter load record. The source combo matches against the low and second bytes of
        /// AdresaDatCitace.
        /// </summary>
        private void LoadMeterLoadData(CITACNAHRDATA k)
        {
            CurrentData = k;

            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            ObjectTypeCombo.Tag = Enums.TYP.Citac_nahrivace;
            FillCombo(0, k, ObjectTypeCombo);
            for (var i = 0; i < ObjectTypeCombo.Items.Count; i++)
            {
                if ((uint) ((OBJEKTDATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Typ ==
                    (k.AdresaDatCitace & 0xFF) &&
                    ((OBJEKTCISLODATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Cislo ==
                    ((k.AdresaDatCitace >> 8) & 0xFF))
                {
                    ObjectTypeCombo.SelectedIndex = i;
                    break;
                }
            }

            UpdateSourceEnabledState(ObjectTypeCombo);
        }

        /// <summary>
        /// Same steps as LoadMeterLoadData, using the same AdresaDatCitace field, but the combo is
        /// tagged Registr_citac_nah before filling.
        /// </summary>
        private void LoadMeterTransferData(CITACPREPNAHRDATA k)
        {
            CurrentData = k;

            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            ObjectTypeCombo.Tag = Enums.TYP.Registr_citac_nah;
            FillCombo(0, k, ObjectTypeCombo);
            for (var i = 0; i < ObjectTypeCombo.Items.Count; i++)
            {
                if ((uint) ((OBJEKTDATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Typ ==
                    (k.AdresaDatCitace & 0xFF) &&
                    ((OBJEKTCISLODATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Cislo ==
                    ((k.AdresaDatCitace >> 8) & 0xFF))
                {
                    ObjectTypeCombo.SelectedIndex = i;
                    break;
                }
            }

            UpdateSourceEnabledState(ObjectTypeCombo);
        }

        /// <summary>
        /// Loads a heat value record. It fills only the name, header and decimals; there is no
        /// source combo.
        /// </summary>
        private void LoadHeatValueData(VYHREVNOSTDATA k)
        {
            CurrentData = k;
            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DecimalCombo.SelectedIndex = (int) ((VELICINAJEDNDESETINYDATA) k).Desetiny;
        }

        /// <summary>
        /// Loads an energy record. Unlike the other loaders, the combo Tag is the record's own Typ
        /// cast to int rather than a fixed enum member. The unit list is set last, from
        /// TypJednotky.
        /// </summary>
        private void LoadEnergyData(ENERGIEDATA k)
        {
            CurrentData = k;
            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DecimalCombo.SelectedIndex = (int) ((VELICINAJEDNDESETINYDATA) k).Desetiny;
            ObjectTypeCombo.Tag = (int) ((OBJEKTDATA) k).Typ;
            FillCombo(0, k, ObjectTypeCombo);
            for (var i = 0; i < ObjectTypeCombo.Items.Count; i++)
            {
                if ((uint) ((OBJEKTDATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Typ ==
                    (k.AdresaDatCitace & 0xFF) &&
                    ((OBJEKTCISLODATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Cislo ==
                    ((k.AdresaDatCitace >> 8) & 0xFF))
                {
                    ObjectTypeCombo.SelectedIndex = i;
                    break;
                }
            }
            UpdateSourceEnabledState(ObjectTypeCombo);
            SetUnitLabelList(UnitCombo, 176, k.TypJednotky);
        }

        /// <summary>
        /// Loads a flow transfer record. The first combo is matched against
        /// AdresaDatPrutoku_CitacePrep, and a second address, AdresaDatPrepoctu, may be shown as
        /// well.
        /// </summary>
        private void LoadFlowTransferData(PRUTOKPREPDATA k)
        {
            CurrentData = k;
            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DecimalCombo.SelectedIndex = (int) ((VELICINAJEDNDESETINYDATA) k).Desetiny;
            ObjectTypeCombo.Tag = Enums.TYP.PrutokPrep;
            FillCombo(0, k, ObjectTypeCombo);
            for (var i = 0; i < ObjectTypeCombo.Items.Count; i++)
            {
                if ((uint) ((OBJEKTDATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Typ ==
                    (k.AdresaDatPrutoku_CitacePrep & 0xFF) &&
                    ((OBJEKTCISLODATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Cislo ==
                    ((k.AdresaDatPrutoku_CitacePrep >> 8) & 0xFF))
                {
                    ObjectTypeCombo.SelectedIndex = i;
                    break;
                }
            }

            UpdateSourceEnabledState(ObjectTypeCombo);

            // When bit 0x10 of BitControl is clear, the reading panel is shown, the secondary
            // combo is filled with FillCombo mode 1 and matched, and the source-evaluation info
            // text is shown. When the bit is set, only the internal-evaluation text is written and
            // ReadingPanel's visibility is not touched.
            if ((((VELICINADATA) k).BitControl & 0x10) == 0)
            {
                ReadingPanel.Visibility = Visibility.Visible;
                SecondaryAddressCombo.Tag = Enums.TYP.PrutokPrep;
                FillCombo(1, k, SecondaryAddressCombo);
                for (var i = 0; i < SecondaryAddressCombo.Items.Count; i++)
                {
                    if ((uint) ((OBJEKTDATA) ((ComboBoxItem) SecondaryAddressCombo.Items[i]).Tag).Typ ==
                        (k.AdresaDatPrepoctu & 0xFF) &&
                        ((OBJEKTCISLODATA) ((ComboBoxItem) SecondaryAddressCombo.Items[i]).Tag).Cislo ==
                        ((k.AdresaDatPrepoctu >> 8) & 0xFF))
                    {
                        SecondaryAddressCombo.SelectedIndex = i;
                        break;
                    }
                }

                UpdateSourceEnabledState(SecondaryAddressCombo);
                SettingsText11.Text = DeviceCommands.EvaluationSourceInfo;

            }
            else
            {
                SettingsText11.Text = DeviceCommands.EvaluationInternalInfo;
            }
        }

        /// <summary>
        /// Loads a flow record. It reaches the parent device through
        /// OwnerTreeNodeStructure.Parent.Tag, which must hold a ZARIZENIDATA, and rebuilds the
        /// input list from that device's properties.
        /// </summary>
        private void LoadFlowData(PRUTOKDATA k)
        {
            CurrentData = k;
            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DecimalCombo.SelectedIndex = (int) ((VELICINAJEDNDESETINYDATA) k).Desetiny;
            DigitText.Text = ((VELICINADIGITYFLOATDATA) k).DigitZakladni.ToString();
            FlowInputCombo.Items.Clear();
            // One item is added for each flow input in PocetPrut, and the device's properties are
            // looked up again on each loop check. The label is the channel caption, the separator
            // and a 1-based number, while the Tag is 0-based. For example, PocetPrut 3 gives items
            // numbered 1–3 with tags 0–2.
            for (var i = 0; i < DejVlastnostiZarizeni(((OBJEKTDATA) (ZARIZENIDATA) ((OBJEKTDATA) k).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetPrut; i++)
            {
                var findCombo = new ComboBoxItem();
                findCombo.Content = (CreateChannelRow(((OBJEKTDATA) k).Typ, ((OBJEKTDATA)k).OwnerTreeNodeStructure).Caption + Localizer.DejTextKod(857959509) + (i + 1));
                findCombo.Tag = (i);
                FlowInputCombo.Items.Add(findCombo);
            }
            // Vstup is used directly as the index into the list just built, so Vstup 2 selects the
            // item labelled 3.
            FlowInputCombo.SelectedIndex = (int) ((VELICINADATA) k).Vstup;
            DeviceLabel.Content = GetInputLabel((ZARIZENIDATA) ((OBJEKTDATA) k).OwnerTreeNodeStructure.Parent.Tag);

            // The units are shown in the owner's requested language and stay editable here.
            // LoadFlowTransferDigits shows the same field read-only.
            UnitsBox.Text = ArrayStringJazykFromTo.getString(((VELICINAJEDNDESETINYDATA) k).Jednotky, (int) owner.PozadovanyJazyk);
            UnitsBox.IsEnabled = true;
        }

        /// <summary>
        /// Loads the digits view of a flow transfer record. It adds the base digit count, tags the
        /// combo PrutokPrepInverze, matches the same AdresaDatPrutoku_CitacePrep bytes and has no
        /// secondary address.
        /// </summary>
        private void LoadFlowTransferDigits(PRUTOKPREPDATA k)
        {
            CurrentData = k;
            UpdateControlStates2();
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            DecimalCombo.SelectedIndex = (int) ((VELICINAJEDNDESETINYDATA) k).Desetiny;
            DigitText.Text = ((VELICINADIGITYFLOATDATA) k).DigitZakladni.ToString();
            ObjectTypeCombo.Tag = Enums.TYP.PrutokPrepInverze;
            FillCombo(0, k, ObjectTypeCombo);
            for (var i = 0; i < ObjectTypeCombo.Items.Count; i++)
            {
                if ((uint) ((OBJEKTDATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Typ == (k.AdresaDatPrutoku_CitacePrep & 0xFF) &&
                    ((OBJEKTCISLODATA) ((ComboBoxItem) ObjectTypeCombo.Items[i]).Tag).Cislo == ((k.AdresaDatPrutoku_CitacePrep >> 8) & 0xFF))
                {
                    ObjectTypeCombo.SelectedIndex = i;
                    break;
                }
            }

            UpdateSourceEnabledState(ObjectTypeCombo);
            UnitsBox.Text = ArrayStringJazykFromTo.getString(((VELICINAJEDNDESETINYDATA) k).Jednotky, (int) owner.PozadovanyJazyk);
            UnitsBox.IsEnabled = false;
        }


        /// <summary>
        /// Loads an FTP client record. The user name, password, path and file name are each decoded
        /// in the owner's requested language.
        /// </summary>
        private void LoadFtpClientData(FTPKLIENTDATA k)
        {
            CurrentData = k;
            UpdateControlStates2();
            DetailsGroup.Header = DejNazev(k) + Localizer.DejTextKod(857959509) + DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            NameBox.Text = DejNazev(k);
            AliasText.Text = DejCelouZnackuPromennych(k, MODDEJCELOUZNACKUPROMENNYCH.Komplet, ((OBJEKTDATA) k).OwnerTreeNodeStructure, false);
            // Localized separator text and the port follow the address.
            AddressText.Text = k.IPAdresa +
                            Localizer.DejTextKod(857943894) + k.IPPort;
            SettingsText88.Text = ArrayStringJazykFromTo.getString(k.UzivatelskeJmeno, (int) owner.PozadovanyJazyk);
            PasswordText.Text = ArrayStringJazykFromTo.getString(k.UzivatelskeHeslo, (int) owner.PozadovanyJazyk);
            PathText.Text = ArrayStringJazykFromTo.getString(k.Cesta, (int) owner.PozadovanyJazyk);
            FileNameText.Text = ArrayStringJazykFromTo.getString(k.NazevSouboru, (int) owner.PozadovanyJazyk);
            // Only bit 0x01 of BitControl drives FlagCheckBox.
            SetFlagCheckBox(k.BitControl, 0x01, FlagCheckBox);
            FlagLabel.Content = Localizer.DejTextKod(857947232);
            // FormatStruktury is used directly as the format index.
            FormatCombo.SelectedIndex = (int) k.FormatStruktury;
            // Each of the six calls is given one bit of VyberHodnot, from 0x01 to 0x20, and its
            // own check box. For example, VyberHodnot 0x05 has only the 0x01 and 0x04 bits set.
            FtpSavedBoxs(k.VyberHodnot, 0x01, Choice1CheckBox);
            FtpSavedBoxs(k.VyberHodnot, 0x02, Choice2CheckBox);
            FtpSavedBoxs(k.VyberHodnot, 0x04, Choice4CheckBox);
            FtpSavedBoxs(k.VyberHodnot, 0x08, Choice8CheckBox);
            FtpSavedBoxs(k.VyberHodnot, 0x10, Choice16CheckBox);
            FtpSavedBoxs(k.VyberHodnot, 0x20, Choice32CheckBox);
            // This is called last, after all the FTP fields have been written.
            NastavRadioDleTypSerVystupu();
        }
        #endregion
    }

}
