/*
 * Fills the parameter editor's panels from one selected object: a setpoint, equation, window,
 * compression, counter, reserve, energy or flow conversion. Each loader starts with LoadObject and
 * then copies the object's fields into controls. Loaders that have a source address tag
 * SourceCombo with a TYP, fill it with PopulateComboBox, select the stored address with
 * SelectMatchingAddressType and refresh its labels with UpdateValueLabels. LoadSetpoint also
 * rebuilds the NameCombo output list and preselects the output of the one equation linked to the
 * setpoint, using the lookups here that scan ParamTree's ROVNICE items by address object.
 * currentEquation is shared state, set by LoadSetpoint and ShowEquation.
 */
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow
    {
        /// <summary>
        /// A null setpoint leaves every control as it was. The handler detach and reattach below
        /// stay inside this check, so they always come in pairs.
        /// </summary>
        private void LoadSetpoint(SETPOINTDATA setpoint)
        {
            if (setpoint != null)
            {
                LoadObject(setpoint);
                // Only Kriterium 0 counts as not inverted. Any other value, such as 1 or 2, checks
                // InvertedCheck, fills both combos with variant 1 and swaps which panel is shown.
                if (setpoint.Kriterium == 0)
                {
                    InvertedCheck.IsChecked = false;
                    PopulateComboBox(0, setpoint, PrimaryCombo);
                    ModePanel2.Visibility = Visibility.Collapsed;
                    SecondaryPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    InvertedCheck.IsChecked = true;
                    PopulateComboBox(1, setpoint, PrimaryCombo);
                    PopulateComboBox(1, setpoint, ModeCombo4);
                    ModePanel2.Visibility = Visibility.Visible;
                    SecondaryPanel.Visibility = Visibility.Collapsed;
                }
                ValueText.Text = setpoint.Hodnota.ToString();
                // Bit_Aktivni maps to index 1 when true and index 0 when false, so ModemTypeCombo
                // must keep that item order.
                if (setpoint.Bit_Aktivni)
                {
                    ModemTypeCombo.SelectedIndex = 1;
                }
                else
                {
                    ModemTypeCombo.SelectedIndex = 0;
                }
                TimeText.Text = setpoint.CasTrvani.ToString();
                OutputPanel.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sFunkujeKdyz + ":  " + CommonCore.Properties.Resources.sPoradoveC + ":"); 
                ArchiveCheck.IsChecked = setpoint.Bit_ArchivStatus;
                OutputLabel.Content = CommonCore.Properties.Resources.sVystup;
                // The list is rebuilt on every load, and item 0 is always the "none" entry.
                // The handler is detached while the list is rebuilt and the stored output selected, as in
                // LoadInputOptions, so that neither runs the pick (which writes an equation).
                NameCombo.SelectionChanged -= OnSelectionChanged;
                NameCombo.Items.Clear();
                ComboBoxItem noneItem = new ComboBoxItem();
                noneItem.Content = CommonCore.Properties.Resources.sNeni;
                noneItem.Tag = null;
                NameCombo.Items.Add(noneItem);
                // One item per IO_PWM value. Its Tag holds the value itself, which the matching
                // below compares against.
                foreach (VELICINADATA velicina in ParamTree.ListOfVeliciny(o => Enums.In(o.Typ, TYP.IO_PWM)))
                {
                    ComboBoxItem velicinaItem = new ComboBoxItem();
                    velicinaItem.Content = velicina.Oznaceni + ", " + velicina.Nazev;
                    velicinaItem.Tag = velicina;
                    // A value that is already the address object of some equation is listed but
                    // disabled, so it cannot be picked a second time.
                    if (FindEquationForObject(velicina) == null)
                    {
                        velicinaItem.IsEnabled = true;
                    }
                    else
                    {
                        velicinaItem.IsEnabled = false;
                    }
                    NameCombo.Items.Add(velicinaItem);
                }
                // outputType chooses which free channels of each device are offered as add
                // entries.
                TYP outputType = GetTypeForHeaderIndex(5);
                // One add entry is made for each free channel that SeznamVolnychVstupu returns for
                // a device under the first root node. Its Tag is that device's data rather than a
                // VELICINADATA, so it never matches linkedValue below.
                for (int i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
                {
                    List<byte> freeChannels = ParamTree.SeznamVolnychVstupu(ParamTree.Nodes[0].Nodes[i].Tag, outputType);
                    foreach (byte item in freeChannels)
                    {
                        ComboBoxItem addItem = new ComboBoxItem();
                        addItem.Content = "+ ... " + CommonCore.Properties.Resources.sPridatDoZarizeni + ", " + CommonCore.Properties.Resources.sOut_BO + ":  " + ParamTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text + ", ";
                        addItem.Tag = ParamTree.Nodes[0].Nodes[i].Tag;
                        NameCombo.Items.Add(addItem);
                    }
                }
                // The number of linked equations decides the case: with exactly one its output is
                // preselected, with more than one a warning or status is shown, and with none
                // nothing is selected.
                List<ROVNICEDATA> Rovnice = GetLinkedEquations(setpoint.OwnerTreeNodeStructure);

                if (Rovnice.Count == 1)
                {
                    currentEquation = Rovnice[0];
                    if (currentEquation != null)
                    {
                        // linkedValue is null when no VELICINADATA is the equation's address
                        // object. Then no item matches and nothing is selected.
                        VELICINADATA linkedValue = FindVelicinaForObject(currentEquation);
                        if (hostWindow.CurrentViewState == AppConstants.ViewMode.AccessTechnician)
                        {
                            for (int i = 0; i < NameCombo.Items.Count; i++)
                            {
                                // noneItem has a null Tag and is skipped by the first test. The
                                // match is by ==, not by name, so the same object instance must be
                                // in the tree and in the list.
                                if (((ComboBoxItem)NameCombo.Items[i]).Tag != null && (OBJEKTDATA)((ComboBoxItem)NameCombo.Items[i]).Tag == linkedValue)
                                {
                                    NameCombo.SelectedIndex = i;
                                    ValuePanel2.Visibility = Visibility.Visible;
                                    TimePanel.Visibility = Visibility.Visible;
                                    // The matched Tag is cast to VELICINABINDATA here, so a
                                    // technician-view match must be of that type.
                                    ShowTextProLogs((VELICINABINDATA)((ComboBoxItem)NameCombo.Items[i]).Tag);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Outside the technician view only a PWM output is selected. Any other
                            // linked type, or no linked value, shows the sPlnaVerze status instead.
                            if (linkedValue?.Typ == TYP.IO_PWM)
                            {
                                for (int i = 0; i < NameCombo.Items.Count; i++)
                                {
                                    if (((ComboBoxItem)NameCombo.Items[i]).Tag != null && (OBJEKTDATA)((ComboBoxItem)NameCombo.Items[i]).Tag == linkedValue)
                                    {
                                        NameCombo.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                SetStatus(false, Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze);
                            }
                        }
                    }
                    
                }
                else
                {
                    if (Rovnice.Count > 1)
                    {
                        // In the plain view several linked equations only show the sPlnaVerze
                        // status; in the technician view the message names the output group as
                        // undeterminable.
                        if(hostWindow.CurrentViewState != AppConstants.ViewMode.AccessTechnician)
                        {
                            SetStatus(false, Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze);
                        }
                        else
                        {
                            hostWindow.ShowMessage(OutputGroup.Header?.ToString() + ", " + CommonCore.Properties.Resources.sNelzeUrcitVystup + ", " + CommonCore.Properties.Resources.sVystup.ToLower() + ".");
                        }
                    }
                }
                // Reattached only after the selection above, so the preselection never runs the
                // pick handler.
                NameCombo.SelectionChanged += OnSelectionChanged;
                UpdateDescription();
                // Runs last, after the output selection, so it sees the final combo state.
                UpdateSetpointPanel(setpoint);
            }
        }
        /// <summary>
        /// Returns the first ROVNICE item, in ParamTree list order, whose address object equals
        /// target by ==, or null if none does.
        /// </summary>
        private ROVNICEDATA FindEquationForObject(OBJEKTCISLODATA target)
        {
            foreach (ROVNICEDATA i in ParamTree.ListOfVeliciny(o => Enums.In(o.Typ, TYP.ROVNICE)))
            {
                if (i.AdresaDatVeliciny.TypCisloObjekt == target)
                {
                    return i;
                }
            }
            return null;
        }
        /// <summary>
        /// Same scan as FindEquationForObject but keeps every match in list order; an empty list
        /// means no equation targets the object.
        /// </summary>
        private List<ROVNICEDATA> GetEquationsForObject(OBJEKTCISLODATA target)
        {
            List<ROVNICEDATA> result = new List<ROVNICEDATA>();
            foreach (ROVNICEDATA i in ParamTree.ListOfVeliciny(o => Enums.In(o.Typ, TYP.ROVNICE)))
            {
                if (i.AdresaDatVeliciny.TypCisloObjekt == target)
                {
                    result.Add(i);
                }
            }
            return result;
        }
        /// <summary>
        /// The argument is cast to ROVNICEDATA on each comparison. The result is the first
        /// VELICINADATA that is that equation's address object, or null when there is none.
        /// </summary>
        internal VELICINADATA FindVelicinaForObject(object equation)
        {
            foreach (VELICINADATA i in ParamTree.ListOfVeliciny(o => o is VELICINADATA))
            {
                if (i == ((ROVNICEDATA)equation).AdresaDatVeliciny.TypCisloObjekt)
                {
                    return i;
                }
            }
            return null;
        }
        /// <summary>
        /// Sets currentEquation before loading, so later handlers work on this equation.
        /// CalculatedCheck shows the inverse of Bit_Nepocitat.
        /// </summary>
        private void ShowEquation(ROVNICEDATA equation)
        {
            currentEquation = equation;
            LoadObject(equation);
            ExpressionText.Text = equation.MatVyraz;
            ExpressionImage.ToolTip = hostWindow.BuildErrorPanel(CommonCore.CommonParam.napovedaRovnice());
            CalculatedCheck.IsChecked = !equation.Bit_Nepocitat;
            SourceCombo.Tag = TYP.ROVNICE;
            PopulateComboBox(0, equation, SourceCombo);
            SelectMatchingAddressType(SourceCombo, equation.AdresaDatVeliciny);
            UpdateValueLabels(SourceCombo);
        }
        private void ShowWindowSettings(OKNODATA window)
        {
            if (window != null)
            {
                LoadObject(window);
                // Each miss resets the index to -1 until a match is found. If no Tag equals
                // Bit_Aktivni converted to 0 or 1, the combo ends with no selection.
                for (int i = 0; i < ActiveCombo.Items.Count; i++)
                {
                    if (Convert.ToInt32(((ComboBoxItem)ActiveCombo.Items[i]).Tag) == Convert.ToInt32(window.Bit_Aktivni))
                    {
                        ActiveCombo.SelectedIndex = i;
                        break;
                    }
                    else
                    {
                        ActiveCombo.SelectedIndex = -1;
                    }
                }
                ShowTextProLogs(window);
                // The window is cast to VELICINABINDATA to read CasTrvani.
                DurationText.Text = ((VELICINABINDATA)window).CasTrvani.ToString();
                // Same pattern as ActiveCombo: an unknown TypOkna leaves WindowTypeCombo
                // unselected.
                for (int i = 0; i < WindowTypeCombo.Items.Count; i++)
                {
                    if ((Telves.Comms.Core.Enums.TYPOKNA)((ComboBoxItem)WindowTypeCombo.Items[i]).Tag == window.TypOkna)
                    {
                        WindowTypeCombo.SelectedIndex = i;
                        break;
                    }
                    else
                    {
                        WindowTypeCombo.SelectedIndex = -1;
                    }
                }
                // The first ALERT item is disabled on every load, so it can be shown but not
                // chosen by hand.
                for (int i = 0; i < WindowTypeCombo.Items.Count; i++)
                {
                    if (Convert.ToInt32(((ComboBoxItem)WindowTypeCombo.Items[i]).Tag) == (int)Telves.Comms.Core.Enums.TYPOKNA.ALERT)
                    {
                        ((ComboBoxItem)WindowTypeCombo.Items[i]).IsEnabled = false;
                        break;
                    }
                }
                // VolaniMapa is used directly as an index, so CallMapCombo's item order must
                // follow the enum's numeric values.
                CallMapCombo.SelectedIndex = Convert.ToInt32(window.VolaniMapa);
            }
        }
        /// <summary>
        /// Opens the window of the given type that fits the selected object. If there is none, it
        /// asks whether to create one.
        /// </summary>
        private void SelectWindowOutput(Telves.Comms.Core.Enums.TYPOKNA windowType)
        {
            OKNODATA found = null;
            OKNODATA match = null;
            foreach (OKNODATA i in ParamTree.ListOfVeliciny(PredicateCache.Instance.IsTypeSet48))
            {
                if (i.TypOkna == windowType)
                {
                    found = i;
                    
                    // For an IO_MAP item every window of the type is tried. Number 0 stops at a
                    // window with VOLANI_ZADNA and number 1 at one with VOLANI_TLACITKO. If no
                    // such window exists, match keeps the last window of the type seen. Other item
                    // kinds take the first window of the type, as does no item: the plain view shows
                    // the button before any object is chosen (on opening a file).
                    if (SelectedObject != null && SelectedObject.Typ == TYP.IO_MAP)
                    {
                        match = found;
                        if (match.VolaniMapa == VOLANINA.VOLANI_ZADNA && ((OBJEKTCISLODATA)SelectedObject).Cislo == 0)
                        {
                            break;
                        }
                        if (match.VolaniMapa == VOLANINA.VOLANI_TLACITKO && ((OBJEKTCISLODATA)SelectedObject).Cislo == 1)
                        {
                            break;
                        }
                    }
                    else
                    {
                        match = found;
                        break;
                    }

                }
            }
            // match is null only when no window of windowType was found in the list.
            if (match != null)
            {
                OpenItemEditor(match);
            }
            else
            {
                // After creating the window, the plain view calls this method again to search
                // anew. The technician view refreshes for the created object instead.
                if (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sNenalezeno + ", " + CommonCore.Properties.Resources.sPridat + " ?") ==
                    EventReturn.OKAY)
                {
                    OKNODATA created = CreateWindowData(windowType);
                    if (hostWindow.CurrentViewState != AppConstants.ViewMode.AccessTechnician)
                    {
                        SelectWindowOutput(windowType);
                    }
                    else
                    {
                        RefreshForObject(created);
                    }
                }
            }
        }
        /// <summary>
        /// Decimals come straight from Desetiny as the combo index. The compression source combo
        /// uses the IO_COMPRES tag and the AdresaDatPrepoctu address.
        /// </summary>
        private void ShowCompressionSettings(KOMPRESDATA data)
        {
            LoadObject(data);
            DecimalsCombo.SelectedIndex = data.Desetiny;
            DecimalsPanel.IsEnabled = true;
            SourceCombo.Tag = TYP.IO_COMPRES;
            PopulateComboBox(0, data, SourceCombo);
            SelectMatchingAddressType(SourceCombo, data.AdresaDatPrepoctu);
            UpdateValueLabels(SourceCombo);
            // Collapsed first so that a panel shown for a previous object does not stay visible.
            // It returns only when the constant parameter UmiUpravyUS_JednoTlacitko is set, and
            // then bar mirrors Bit_SupeKompres.
            SingleButtonPanel.Visibility = Visibility.Collapsed;
            if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                SingleButtonPanel.Visibility = Visibility.Visible;
                if (data.Bit_SupeKompres)
                {
                    bar.IsChecked = true;
                }
                else
                {
                    bar.IsChecked = false;
                }
            }
        }
        /// <summary>
        /// Loads decimals, units and the counter source address.
        /// </summary>
        private void ShowCounterSettings(CITACNAHRDATA data)
        {
            LoadObject(data);
            DecimalsCombo.SelectedIndex = data.Desetiny;
            UnitsTextBox.Text = data.Jednotky;
            SourceCombo.Tag = TYP.IO_NAHR_CIT;
            PopulateComboBox(0, data, SourceCombo);
            SelectMatchingAddressType(SourceCombo, data.AdresaDatCitace);
            // ModePanel is only made visible here, in the technician view, with ModCitacNahr as
            // the index. No line here hides it in other views.
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.AccessTechnician)
            {
                ModePanel.Visibility = Visibility.Visible;
                ModeCombo3.SelectedIndex = (int)data.ModCitacNahr;
            }
            UpdateValueLabels(SourceCombo);
        }
        /// <summary>
        /// Like ShowCounterSettings but with the IO_PREP_CIT tag and no mode panel.
        /// </summary>
        private void ShowCounterPrepSettings(CITACPREPNAHRDATA data)
        {
            LoadObject(data);
            DecimalsCombo.SelectedIndex = data.Desetiny;
            UnitsTextBox.Text = data.Jednotky;
            SourceCombo.Tag = TYP.IO_PREP_CIT;
            PopulateComboBox(0, data, SourceCombo);
            SelectMatchingAddressType(SourceCombo, data.AdresaDatCitace);
            UpdateValueLabels(SourceCombo);
        }
        /// <summary>
        /// Besides LoadObject, only the decimals are shown for this kind.
        /// </summary>
        private void ShowReserveSettings(VYHREVNOSTDATA data)
        {
            LoadObject(data);
            DecimalsCombo.SelectedIndex = data.Desetiny;
        }
        /// <summary>
        /// The source combo is tagged with the object's own Typ rather than a fixed TYP, so the
        /// options follow the energy object's kind.
        /// </summary>
        private void ShowEnergySettings(ENERGIEDATA data)
        {
            LoadObject(data);
            DecimalsCombo.SelectedIndex = data.Desetiny;
            SourceCombo.Tag = data.Typ;
            PopulateComboBox(0, data, SourceCombo);
            SelectMatchingAddressType(SourceCombo, data.AdresaDatCitace);
            UpdateValueLabels(SourceCombo);
            FillUnitComboWithSelection(UnitCombo, UNIT.EnergyTYPE, data.TypJednotky);
        }
        /// <summary>
        /// With UmiUpravyUS_JednoTlacitko set, the digit box shows DigitZobrazeni; otherwise it
        /// shows DigitZakladni.
        /// </summary>
        private void ShowFlowPrepSettings(PRUTOKPREPDATA data)
        {
            LoadObject(data);
            UnitsTextBox.Text = data.Jednotky;
            DecimalsCombo.SelectedIndex = data.Desetiny;
            if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                DigitsTextBox.Text = data.DigitZobrazeni.ToString();
            }
            else
            {
                DigitsTextBox.Text = data.DigitZakladni.ToString();
            }
            SourceCombo.Tag = TYP.IO_PREP_CITOD;
            PopulateComboBox(0, data, SourceCombo);
            SelectMatchingAddressType(SourceCombo, data.AdresaDatPrutoku_CitacePrep);
            UpdateValueLabels(SourceCombo);
            // When IsPrutokUni is false, a second conversion source is shown (variant 1, address
            // AdresaDatPrepoctu) and AgreementText shows sNe_nesouhlas. Otherwise it shows sAno,
            // and ConversionPanel's visibility is left unchanged here.
            if (!IsPrutokUni(data))
            {
                ConversionPanel.Visibility = Visibility.Visible;
                ConversionCombo.Tag = TYP.IO_PREP_CITOD;
                PopulateComboBox(1, data, ConversionCombo);
                SelectMatchingAddressType(ConversionCombo, data.AdresaDatPrepoctu);
                UpdateValueLabels(ConversionCombo);
                AgreementText.Text = CommonCore.Properties.Resources.sNe_nesouhlas;
            }
            else
            {
                AgreementText.Text = CommonCore.Properties.Resources.sAno;
            }
            // Runs last, once the flow type and unit kind are known.
            SetUnitButtons(data.Typ, data.TypJednotky);
        }
    }
}
