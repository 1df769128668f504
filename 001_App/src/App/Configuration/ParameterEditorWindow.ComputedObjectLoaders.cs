/*
 * Copies parameter objects such as setpoints, equations, windows, compression, counters, energy
 * and flow into the editor window's controls. Each loader first calls ShowObject. It then copies
 * the object's fields into boxes and combos. Where a stored address applies, it fills an address
 * combo through hostWindow.FillComboBox with Dict_Vazby(CreateComboItems(...)), selects the stored
 * address with FindAddressItem and refreshes labels with UpdateSettingLabels. The equation lookups
 * scan Tree.ListOfVeliciny and compare AdresaDatVeliciny.TypCisloObjekt by reference. LoadSetpoint
 * uses them to rebuild OutputCombo and to set the shared fields equationData and binValue, and
 * SelectWindowByType finds or offers to create an OKNODATA before editing it.
 */
using System;
using System.Collections.Generic;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window
    {
        /// <summary>
        /// A null k leaves every control as it was. Besides copying k into the setpoint controls,
        /// the method rebuilds OutputCombo and sets equationData and binValue from the equation
        /// found for k's tree node.
        /// </summary>
        private void LoadSetpoint(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA k)
        {
            if (k != null)
            {
                ShowObject(k);
                // Kriterium 0 uses item list 0 and only ChoiceBox573, and shows Panel576. Any
                // other value fills both ChoiceBox573 and ChoiceBox575 from list 1 and shows
                // MixtureDetailPanel instead. OptionCheck569 mirrors the choice, so unchecked
                // means 0.
                if (k.Kriterium == 0)
                {
                    OptionCheck569.IsChecked = false;
                    hostWindow.FillComboBox(ChoiceBox573, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
                    UpdateAddressCombo(ChoiceBox573);
                    MixtureDetailPanel.Visibility = System.Windows.Visibility.Collapsed;
                    Panel576.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    OptionCheck569.IsChecked = true;
                    hostWindow.FillComboBox(ChoiceBox573, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, k)));
                    hostWindow.FillComboBox(ChoiceBox575, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, k)));
                    UpdateAddressCombo(ChoiceBox573);
                    UpdateAddressCombo(ChoiceBox575);
                    MixtureDetailPanel.Visibility = System.Windows.Visibility.Visible;
                    Panel576.Visibility = System.Windows.Visibility.Collapsed;
                }
                ValueBox15AK.Text = k.Hodnota.ToString();
                // A true Bit_Aktivni maps to index 1 and false maps to 0, so ActiveLevelCombo must
                // list the false state first.
                if (k.Bit_Aktivni == true)
                { ActiveLevelCombo.SelectedIndex = 1; }
                else { ActiveLevelCombo.SelectedIndex = 0; }
                ValueBox15AL.Text = k.CasTrvani.ToString();
                Panel570.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sFunkujeKdyz + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sPoradoveC + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine);
                OptionCheck571.IsChecked = k.Bit_ArchivStatus;
                FieldLabel583.Content = CommonCore.Properties.Resources.sVystup;
                // OutputCombo's handler is detached while the list is rebuilt and the stored
                // output selected, as in LoadEquationSource, so that neither runs the pick (which writes an equation).
                OutputCombo.SelectionChanged -= OnSelectionChanged;
                //Nahození seznamu výstupů
                OutputCombo.Items.Clear();
                // The first entry has a null Tag and stands for no output. The selection loops
                // below skip null Tags, so stored data never selects it.
                System.Windows.Controls.ComboBoxItem ned1 = new System.Windows.Controls.ComboBoxItem();
                ned1.Content = CommonCore.Properties.Resources.sNeni;
                ned1.Tag = null;
                OutputCombo.Items.Add(ned1);
                // Adds one entry per BINVALUE quantity. An entry is disabled when
                // FindEquationByAddress finds an equation that already points at that quantity.
                foreach (var item in Tree.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.BINVALUE))
                {    //prohledává strukturu pro všechny DataPointy
                    var it = new System.Windows.Controls.ComboBoxItem();
                    it.Content = item.Oznaceni + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorWithSpaces + item.Nazev;
                    it.Tag = item;
                    if (FindEquationByAddress(item) == null)
                    { //aktuálně není žádnou rovnicí partčit, tak se nastaví jako aktivní
                        it.IsEnabled = true;
                    }
                    else
                    {
                        it.IsEnabled = false;
                    }
                    OutputCombo.Items.Add(it);
                }
                // Then, for each child of the first root node, adds one entry per value returned
                // by SeznamVolnychVstupu for data type GetTypeForTabIndex(5). These entries carry
                // the child node's Tag rather than a quantity, and their text does not depend on
                // the value. For example, a child with three listed values adds three identical
                // entries.
                var cisloDat = GetTypeForTabIndex(5);
                for (int i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
                {
                    List<byte> projdiDataPointy = this.Tree.SeznamVolnychVstupu(Tree.Nodes[0].Nodes[i].Tag, cisloDat);
                    foreach (var item in projdiDataPointy)
                    {    //prohledává strukturu pro všechny DataPointy
                        var it = new System.Windows.Controls.ComboBoxItem();
                        it.Content = ResourceStrings.GetString(-103228609) + CommonCore.Properties.Resources.sPridatDoZarizeni + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorWithSpaces + CommonCore.Properties.Resources.sOut_BO + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + Tree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine;
                        it.Tag = Tree.Nodes[0].Nodes[i].Tag;
                        OutputCombo.Items.Add(it);
                    }
                }
                //Označí se položka podle uložené hodnoty
                var prvky = GetRelatedEquations(k.OwnerTreeNodeStructure);
                if (prvky.Count == 1)
                {
                    equationData = prvky[0];
                    if (equationData != null)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.VELICINADATA ouk = FindQuantityByAddress(equationData);
                        // At Full access, binValue is cleared and is only set again when an
                        // entry's Tag is the same reference as ouk. A null ouk therefore matches
                        // nothing, because null Tags are skipped. A match also shows Panel443 and
                        // Panel446 and loads the log texts for that quantity.
                        if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Full)
                        {
                            binValue = null;
                            for (int i = 0; i < OutputCombo.Items.Count; i++)
                            {
                                if ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)OutputCombo.Items[i]).Tag != null && (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)OutputCombo.Items[i]).Tag == ouk)
                                {
                                    OutputCombo.SelectedIndex = i;
                                    Panel443.Visibility = System.Windows.Visibility.Visible;
                                    Panel446.Visibility = System.Windows.Visibility.Visible;
                                    binValue = (Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)((System.Windows.Controls.ComboBoxItem)OutputCombo.Items[i]).Tag;
                                    LoadTextProLogs(binValue);
                                    break;
                                }
                            }
                        }
                        else if (ouk != null && ouk.Typ == Telves.Comms.Core.Enums.TYP.BINVALUE)
                        {
                            for (int i = 0; i < OutputCombo.Items.Count; i++)
                            {
                                if ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)OutputCombo.Items[i]).Tag != null && (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)OutputCombo.Items[i]).Tag == ouk)
                                {
                                    OutputCombo.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            SetDetailState(false, System.Windows.Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze);
                        }
                    }
                }
                else if (prvky.Count > 1)
                {
                    if (hostWindow.CurrentAccess != ViewModes.AccessLevel.Full)
                    {
                        SetDetailState(false, System.Windows.Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze);
                    }
                    else
                    {
                        hostWindow.ShowLogMessage(DetailGroup.Header?.ToString() + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sNelzeUrcitVystup + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sVystup.ToLower() + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorSentence);
                    }
                }
                OutputCombo.SelectionChanged += OnSelectionChanged;
                // UpdatePreview and UpdateSetpointVisibility run after the handler is reattached,
                // so they see the final OutputCombo selection.
                UpdatePreview();
                UpdateSetpointVisibility(k);
            }
        }
        // zjištění rovnce podle objektu, na který odkazuje
        private Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA FindEquationByAddress(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA k)
        {
            foreach (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA item in Tree.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.EquationPointer))
            {
                if (item.AdresaDatVeliciny.TypCisloObjekt == k)
                {
                    return item;
                }
            }
            return null;
        }
        // zjištění seznamu všech rovnic podle objektu, na který odkazují
        private List<Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA> GetEquationsByAddress(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA k)
        {
            var items = new List<Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA>();
            foreach (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA item in Tree.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.EquationPointer))
            {
                if (item.AdresaDatVeliciny.TypCisloObjekt == k)
                {
                    items.Add(item);
                }
            }
            return items;
        }
        // zjištění veličiny, na kterou rovnice odkazuje
        internal Telves.Comms.Core.DataFabric.PARAM.VELICINADATA FindQuantityByAddress(object k)
        {
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA item in Tree.ListOfVeliciny(e => e is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA))
            {
                if (item == ((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)k).AdresaDatVeliciny.TypCisloObjekt)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Sets the shared equationData before filling the page, so later handlers work on this
        /// equation. OptionCheck685 shows Bit_Nepocitat inverted: checked means the flag is false.
        /// </summary>
        private void LoadEquation(Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA k)
        {
            equationData = k;
            ShowObject(k);
            ValueBox687.Text = k.MatVyraz;
            StatusIcon688.ToolTip = hostWindow.CreateErrorBanner(CommonCore.CommonParam.napovedaRovnice());
            OptionCheck685.IsChecked = !k.Bit_Nepocitat;
            // The Tag records which object type the shared ChoiceBox208 currently serves. Every
            // loader here that fills the box sets the Tag first.
            ChoiceBox208.Tag = Telves.Comms.Core.Enums.TYP.EquationPointer;
            hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(ChoiceBox208, k.AdresaDatVeliciny);
            UpdateSettingLabels(ChoiceBox208);
        }
        /// <summary>
        /// A null k is ignored. k is also cast to VELICINABINDATA to read CasTrvani and Bit_Volat,
        /// so the OKNODATA passed in must also be of that type or the cast throws.
        /// </summary>
        private void LoadWindowData(Telves.Comms.Core.DataFabric.PARAM.OKNODATA k)
        {
            if (k != null)
            {
                ShowObject(k);
                hostWindow.SelectMatchingItem(ActiveStateCombo, Convert.ToInt32(k.Bit_Aktivni));
                LoadTextProLogs(k);
                CodeBox3A.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).CasTrvani.ToString();
                hostWindow.SelectMatchingItem(ChoiceBox692, k.TypOkna);
                // After the stored window type is selected, the first entry whose Tag converts to
                // 5 is disabled so it cannot be picked. Only that first entry is changed.
                for (int i = 0; i < ChoiceBox692.Items.Count; i++)
                {
                    if (Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)ChoiceBox692.Items[i]).Tag) == 5)
                    {
                        ((System.Windows.Controls.ComboBoxItem)ChoiceBox692.Items[i]).IsEnabled = false;
                        break;
                    }
                }

                hostWindow.SelectMatchingItem(ChoiceBox694, k.VolaniMapa);
                // Bit_Volat is shown as upper-case sAktivni in green, or sNeaktivni in IndianRed.
                FieldLabel696.Content = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).Bit_Volat ? CommonCore.Properties.Resources.sAktivni.ToUpper() : CommonCore.Properties.Resources.sNeaktivni.ToUpper();
                if (((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).Bit_Volat)
                {
                    FieldLabel696.Foreground = System.Windows.Media.Brushes.Green;
                }
                else
                {
                    FieldLabel696.Foreground = System.Windows.Media.Brushes.IndianRed;
                }
            }
        }
        /// <summary>
        /// Scans OKNO objects for window type k. For an OUT_BO selection, each match is kept, but
        /// the scan continues until VolaniMapa fits the output number: BITOUTVALB0 for Cislo 0 and
        /// BITOUTVALB1 for Cislo 1. If none fits, the last match of type k is used. For other
        /// selections the first match wins. For example, OUT_BO with Cislo 1 and matches [B0, B1]
        /// edits the B1 window.
        /// </summary>
        private void SelectWindowByType(Telves.Comms.Core.Enums.TYPOKNA k)
        {
            Telves.Comms.Core.DataFabric.PARAM.OKNODATA data1 = null;
            Telves.Comms.Core.DataFabric.PARAM.OKNODATA data2 = null;
            foreach (Telves.Comms.Core.DataFabric.PARAM.OKNODATA item in Tree.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.OKNO))
            {
                if (item.TypOkna == k)
                {
                    data1 = item;
                    if (SelectedObject.Typ == Telves.Comms.Core.Enums.TYP.OUT_BO)
                    {
                        data2 = data1;
                        if (data1.VolaniMapa == Telves.Comms.Core.Enums.VOLANINA.BITOUTVALB0 && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)SelectedObject).Cislo == 0)
                        {
                            break;
                        }
                        else if (data1.VolaniMapa == Telves.Comms.Core.Enums.VOLANINA.BITOUTVALB1 && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)SelectedObject).Cislo == 1)
                        {
                            break;
                        }
                    }
                    else
                    {
                        data2 = data1;
                        break;
                    }
                }
            }
            if (data2 != null)
            {
                EditSelectedObject(data2);
            }
            else
            {
                // With no match, the user is asked whether to add one, and Yes creates it with
                // CreateWindowObject. Below Full access the method then calls itself to search
                // again. At Full access the view is refreshed for the new object instead.
                if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sNenalezeno + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sPridat + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorSentence) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.EventReturn_Yes)
                {
                    Telves.Comms.Core.DataFabric.PARAM.OKNODATA data = CreateWindowObject(k);
                    if (hostWindow.CurrentAccess != ViewModes.AccessLevel.Full)
                    {
                        SelectWindowByType(k);
                    }
                    else
                    {
                        RefreshForObject(data);
                    }
                }

            }
        }
        private void LoadCompressionData(Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA k)
        {
            ShowObject(k);
            // Desetiny is used directly as the ChoiceBox243 index. For example, 2 selects the
            // third entry.
            ChoiceBox243.SelectedIndex = (int)k.Desetiny;
            Panel242.IsEnabled = true;
            ChoiceBox208.Tag = Telves.Comms.Core.Enums.TYP.COMPRESSION;
            hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(ChoiceBox208, k.AdresaDatPrepoctu);
            UpdateSettingLabels(ChoiceBox208);
            Panel260.Visibility = System.Windows.Visibility.Collapsed;
            // Panel260 and the Bit_SupeKompres check are shown only when UmiUpravyUS_JednoTlacitko
            // is set. Otherwise the panel stays collapsed and OptionCheck261 keeps its previous
            // state.
            if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                Panel260.Visibility = System.Windows.Visibility.Visible;
                if (k.Bit_SupeKompres)
                {
                    OptionCheck261.IsChecked = true;
                }
                else { OptionCheck261.IsChecked = false; }
            }
        }
        private void LoadMeterReadData(Telves.Comms.Core.DataFabric.PARAM.CITACNAHRDATA k)
        {
            ShowObject(k);
            ChoiceBox243.SelectedIndex = (int)k.Desetiny;
            UnitsBox.Text = k.Jednotky;
            ChoiceBox208.Tag = Telves.Comms.Core.Enums.TYP.COUNTERVALUE;
            hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(ChoiceBox208, k.AdresaDatCitace);
            // The ModCitacNahr panel and its index are set only at Full access. At lower access
            // Panel269 keeps whatever visibility it already had.
            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Full)
            {
                Panel269.Visibility = System.Windows.Visibility.Visible;
                ChoiceBox270.SelectedIndex = (int)k.ModCitacNahr;
            }
            UpdateSettingLabels(ChoiceBox208);
        }
        /// <summary>
        /// Matches LoadMeterReadData, except that the Tag is COUNTERSTATE and there is no
        /// ModCitacNahr panel.
        /// </summary>
        private void LoadMeterPrepData(Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA k)
        {
            ShowObject(k);
            ChoiceBox243.SelectedIndex = (int)k.Desetiny;
            UnitsBox.Text = k.Jednotky;
            ChoiceBox208.Tag = Telves.Comms.Core.Enums.TYP.COUNTERSTATE;
            hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(ChoiceBox208, k.AdresaDatCitace);
            UpdateSettingLabels(ChoiceBox208);
        }
        /// <summary>
        /// Only the shared page and the decimals are filled. No address combo is prepared for this
        /// type.
        /// </summary>
        private void LoadHeatingValueData(Telves.Comms.Core.DataFabric.PARAM.VYHREVNOSTDATA k)
        {
            ShowObject(k);
            ChoiceBox243.SelectedIndex = (int)k.Desetiny;
        }
        private void LoadEnergyData(Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA k)
        {
            ShowObject(k);
            ChoiceBox243.SelectedIndex = (int)k.Desetiny;
            // Here the Tag is k.Typ rather than a fixed type, so the address list follows the
            // object's own type. The unit combo is then filled from ENERGY_UNIT with
            // k.TypJednotky.
            ChoiceBox208.Tag = k.Typ;
            hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(ChoiceBox208, k.AdresaDatCitace);
            UpdateSettingLabels(ChoiceBox208);
            FillUnitCombo(ChoiceBox698, Telves.Comms.Core.Enums.UNIT.ENERGY_UNIT, k.TypJednotky);
        }
        private void LoadFlowPrepData(Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA k)
        {
            ShowObject(k);
            UnitsBox.Text = k.Jednotky;
            ChoiceBox243.SelectedIndex = (int)k.Desetiny;
            // With UmiUpravyUS_JednoTlacitko set, UnitInput shows DigitZobrazeni, otherwise
            // DigitZakladni. LoadFlowData applies the same rule.
            if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                UnitInput.Text = k.DigitZobrazeni.ToString();
            }
            else
            {
                UnitInput.Text = k.DigitZakladni.ToString();
            }

            ChoiceBox208.Tag = Telves.Comms.Core.Enums.TYP.FLOWMETER;
            hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(ChoiceBox208, k.AdresaDatPrutoku_CitacePrep);
            UpdateSettingLabels(ChoiceBox208);
            // When IsUniFlow(k) is false, a second address combo, ChoiceBox211, is shown for
            // AdresaDatPrepoctu using item list 1, and ValueBox268 reads sNe_nesouhlas. Otherwise
            // only sAno is written and Panel209 is left as it was.
            if (!IsUniFlow(k))
            { //nesedí jednotky, tak podstrčíme adresu, co to spraví
                Panel209.Visibility = System.Windows.Visibility.Visible;
                ChoiceBox211.Tag = Telves.Comms.Core.Enums.TYP.FLOWMETER;
                hostWindow.FillComboBox(ChoiceBox211, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, k)));
                FindAddressItem(ChoiceBox211, k.AdresaDatPrepoctu);
                UpdateSettingLabels(ChoiceBox211);
                ValueBox268.Text = CommonCore.Properties.Resources.sNe_nesouhlas;
            }
            else
            {
                ValueBox268.Text = CommonCore.Properties.Resources.sAno;
            }
            ConfigureUnitPanel(k.Typ, k.TypJednotky);
        }
        private void LoadFlowData(Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA k)
        {
            ShowObject(k);
            UnitsBox.Text = k.Jednotky;
            ChoiceBox243.SelectedIndex = (int)k.Desetiny;
            if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                UnitInput.Text = k.DigitZobrazeni.ToString();
            }
            else
            {
                UnitInput.Text = k.DigitZakladni.ToString();
            }
            // Unlike LoadFlowPrepData, this method does not prepare ChoiceBox208. The address
            // controls are filled by PopulateInputCombo before the unit panel is configured.
            PopulateInputCombo(k);
            ConfigureUnitPanel(k.Typ, k.TypJednotky);
        }
    }
}
