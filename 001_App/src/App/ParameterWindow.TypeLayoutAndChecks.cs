/*
 * Handles input and display logic for a parameter window over ParamTree, routing clipboard copies
 * and messages through host. ApplyTypeLayout hides every setting row and then shows a subset
 * chosen by device type. The unit checks compare a counter's units and filter temperatureCombo
 * items against referenceTemperatureBox, and they do anything only when host enables unit checking
 * for ParamTree. The equation methods scan ParamTree lists to set equationLabel and
 * selectedEquation. ValidateTreeItems walks the navigation tree in offline mode, and
 * ApplyErrorHighlight colours each node from the error and warning lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Shared handler for two selectors. The sender decides which value is copied through host
        /// and which copied hint is made visible. The two checks are independent ifs, not an
        /// if/else chain.
        /// </summary>
        private void OnSelectorMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == valueSelector)
            {
                host.CopyToClipboard(selectedValueBox.Text);
                valueCopiedHint.Visibility = Visibility.Visible;
            }
            if (sender == serialSelector)
            {
                // The copied text is the ToString of ParamTree.ConstParam.VyrobniCisloDesky, not
                // any text box content.
                host.CopyToClipboard(ParamTree.ConstParam.VyrobniCisloDesky.ToString());
                serialCopiedHint.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Starts by resetting the header width to 160 and collapsing all sixteen rows, so nothing
        /// from the previous type's layout survives. A type value with no case ends with only
        /// commonRow visible. Example: (TYP)146 shows rows 9 and 13–16 and widens the header to
        /// 180.
        /// </summary>
        internal void ApplyTypeLayout(TYP type)
        {
            typeHeader.Width = 160d;
            commonRow.Visibility = Visibility.Visible;
            settingRow1.Visibility = Visibility.Collapsed;
            settingRow2.Visibility = Visibility.Collapsed;
            settingRow3.Visibility = Visibility.Collapsed;
            settingRow4.Visibility = Visibility.Collapsed;
            settingRow5.Visibility = Visibility.Collapsed;
            settingRow6.Visibility = Visibility.Collapsed;
            settingRow7.Visibility = Visibility.Collapsed;
            settingRow8.Visibility = Visibility.Collapsed;
            settingRow9.Visibility = Visibility.Collapsed;
            settingRow10.Visibility = Visibility.Collapsed;
            settingRow11.Visibility = Visibility.Collapsed;
            settingRow12.Visibility = Visibility.Collapsed;
            settingRow13.Visibility = Visibility.Collapsed;
            settingRow14.Visibility = Visibility.Collapsed;
            settingRow15.Visibility = Visibility.Collapsed;
            settingRow16.Visibility = Visibility.Collapsed;

            switch (type)
            {
                case (TYP)88:
                    settingRow1.Visibility = Visibility.Visible;
                    settingRow2.Visibility = Visibility.Visible;
                    settingRow3.Visibility = Visibility.Visible;
                    settingRow4.Visibility = Visibility.Visible;
                    settingRow5.Visibility = Visibility.Visible;
                    settingRow6.Visibility = Visibility.Visible;
                    settingRow7.Visibility = Visibility.Visible;
                    settingRow8.Visibility = Visibility.Visible;
                    settingRow10.Visibility = Visibility.Visible;
                    settingRow11.Visibility = Visibility.Visible;
                    settingRow12.Visibility = Visibility.Visible;
                    settingRow16.Visibility = Visibility.Visible;
                    break;
                case (TYP)124:
                    settingRow2.Visibility = Visibility.Visible;
                    settingRow3.Visibility = Visibility.Visible;
                    settingRow4.Visibility = Visibility.Visible;
                    settingRow8.Visibility = Visibility.Visible;
                    settingRow13.Visibility = Visibility.Visible;
                    settingRow14.Visibility = Visibility.Visible;
                    settingRow15.Visibility = Visibility.Visible;
                    break;
                case (TYP)146:
                    typeHeader.Width = 180d;
                    settingRow9.Visibility = Visibility.Visible;
                    settingRow13.Visibility = Visibility.Visible;
                    settingRow14.Visibility = Visibility.Visible;
                    settingRow15.Visibility = Visibility.Visible;
                    settingRow16.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Runs only when host is in DisplayMode.Cancel.Online and modeToggle is checked.
        /// </summary>
        internal void RefreshSelectionState()
        {
            if (host.Device == DisplayMode.Cancel.Online && modeToggle.IsChecked.GetValueOrDefault())
            {
                // The handler is detached while OnModeToggleChecked runs, so combo selection
                // changes made by that call do not raise OnNormSelectionChanged. It is reattached
                // afterwards.
                InputCombo.SelectionChanged -= OnNormSelectionChanged;
                OnModeToggleChecked(modeToggle, null);
                InputCombo.SelectionChanged += OnNormSelectionChanged;
            }
        }

        internal void ShowUnitInfo(CITACDATA counter)
        {
            // Clearing first keeps repeated calls from stacking notes. When no note is added, the
            // text stays empty.
            unitInfoText.Inlines.Clear();
            // Adds the red unit note only when host enables unit checking and counter.Jednotky
            // differs from the reference StringTable entry.
            if (host.IsUnitCheckEnabled(ParamTree) && counter.Jednotky != StringTable.Get(-434643089))
            {
                unitInfoText.Inlines.Add(new Run(CommonCore.Properties.Resources.sJednotka + StringTable.Get(-434643100)) { Foreground = Brushes.IndianRed });
            }
        }

        internal void FillEquationList()
        {
            // The label is reset to the plain resource first, so it keeps that text when no
            // equation matches.
            equationLabel.Content = CommonCore.Properties.Resources.sRovnice;
            foreach (ROVNICEDATA equation in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsListedTypeCode60))
            {
                // Every matching equation without Bit_Nepocitat overwrites the label and
                // selectedEquation, so the last match in list order wins. With no match,
                // selectedEquation keeps its earlier value.
                if (equation.AdresaDatVeliciny.TypCisloObjekt == currentObject)
                {
                    if (!equation.Bit_Nepocitat)
                    {
                        equationLabel.Content = equation.Oznaceni + StringTable.Get(-434671496) + equation.MatVyraz;
                        equationData = equation;
                    }
                }
            }
        }

        internal void ShowEquationSummary(ROVNICEDATA equation)
        {
            // When Bit_Nepocitat is set, the label is left unchanged.
            if (!equation.Bit_Nepocitat)
            {
                List<ADRESATYPCISLO> inputs = new List<ADRESATYPCISLO>();
                foreach (MATOPERACE operation in equation.VyjadreniVyrazu)
                {
                    // Collects addresses that pass HasObjectTypeNumber from every operation of the
                    // expression.
                    inputs.AddRange(operation.AdresaDatList().Where(PredicateCache.Shared.HasObjectTypeNumber));
                }
                string inputName = string.Empty;
                // A name is shown only for exactly one collected input. Zero or several inputs
                // leave inputName empty, and the label still gets built.
                if (inputs.Count == 1)
                {
                    inputName = CommonCore.CommonParam.dejNazevOznaceni(inputs[0].TypCisloObjekt);
                }
                equationLabel.Content = CommonCore.Properties.Resources.sRovnice + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sVstup + StringTable.Get(-434671496) + inputName + StringTable.Get(-434671600);
            }
        }

        internal string GetFlowUnit(CITACDATA counter)
        {
            PRUTOKDATA flow = (PRUTOKDATA)counter.AdresaDatPrutoku.TypCisloObjekt;
            // When the address yields null, the fallback StringTable string is returned instead of
            // units.
            if (flow != null)
            {
                return flow.Jednotky;
            }
            return StringTable.Get(-434671608);
        }

        /// <summary>
        /// One flag drives all editing controls together, including the content scroller.
        /// </summary>
        internal void SetInputsEnabled(bool enabled)
        {
            editButton.IsEnabled = enabled;
            addButton.IsEnabled = enabled;
            removeButton.IsEnabled = enabled;
            SaveParamButton.IsEnabled = enabled;
            optionsPanel.IsEnabled = enabled;
            detailsPanel.IsEnabled = enabled;
            ApplyToggle.IsEnabled = enabled;
            ToggleFive.IsEnabled = enabled;
            ToggleSeven.IsEnabled = enabled;
            ContentScroller.IsEnabled = enabled;
        }

        internal bool ContainsVariableId(ushort id)
        {
            // Linear scan that returns on the first quantity whose IDVDatabazi equals id.
            foreach (VELICINADATA quantity in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsQuantityValue))
            {
                if (quantity.IDVDatabazi == id)
                {
                    return true;
                }
            }
            return false;
        }

        internal void ShowEquationOutputs(List<ROVNICEDATA> equations, bool show)
        {
            // A message appears only when show is true and the HASP flag is set. Otherwise the
            // call does nothing.
            if (show)
            {
                if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
                {
                    string names = string.Empty;
                    foreach (ROVNICEDATA equation in equations)
                    {
                        // Each name is followed by the separator string, so the finished list ends
                        // with a trailing separator.
                        names = names + equation.Nazev + StringTable.Get(-434670351);
                    }
                    host.ShowMessage(CommonCore.Properties.Resources.sHlaskaRovniceVystupy + StringTable.Get(-434670637) + names);
                }
            }
        }

        private void UpdateComboItemVisibility(object sender, EventArgs e)
        {
            // Makes every item visible first, so a filter from an earlier call is undone even when
            // unit checking is now off.
            for (int i = 0; i < temperatureCombo.Items.Count; i++)
            {
                ((ComboBoxItem)temperatureCombo.Items[i]).Visibility = Visibility.Visible;
            }

            if (host.IsUnitCheckEnabled(ParamTree))
            {
                for (int i = 0; i < temperatureCombo.Items.Count; i++)
                {
                    // The box text is reread and adjusted on every iteration, so each item is
                    // compared against the same derived string.
                    string temperature = referenceTemperatureBox.Text;
                    // When the system default temperature unit is (UNIT)32 and the box holds
                    // either of the two listed strings, the text is replaced before matching.
                    if (ParamTree.SystemData.TypTeplotaDefaultJednotka == (UNIT)32 && (StringTable.Get(-434643180) == temperature || StringTable.Get(-434643193) == temperature))
                    {
                        temperature = StringTable.Get(-434643146);
                    }
                    // An item stays visible only if its content contains the temperature wrapped
                    // between the two StringTable strings. Otherwise it is collapsed.
                    if (!((ComboBoxItem)temperatureCombo.Items[i]).Content.ToString().Contains(StringTable.Get(-434643153) + temperature + StringTable.Get(-434671531)))
                    {
                        ((ComboBoxItem)temperatureCombo.Items[i]).Visibility = Visibility.Collapsed;
                    }
                }

                // Stays true when the combo has no items, so an empty combo also triggers the
                // message.
                bool allHidden = true;
                for (int i = 0; i < temperatureCombo.Items.Count; i++)
                {
                    if (((ComboBoxItem)temperatureCombo.Items[i]).Visibility == Visibility.Visible)
                    {
                        allHidden = false;
                    }
                }

                if (allHidden)
                {
                    host.ShowMessage(CommonCore.Properties.Resources.sHlaskaVztaznaTeplotaMID);
                }
            }
        }

        internal void ValidateTreeItems()
        {
            // Runs only for a non-empty tree in offline mode. Online, existing highlights are left
            // as they are.
            if (NavigationTree.Items.Count > 0 && host.Device == DisplayMode.Cancel.Offline)
            {
                // Visits exactly three levels: top, child and leaf. Nodes below the third level
                // are never highlighted. Each item is cast to TreeViewItem.
                for (int i = 0; i < NavigationTree.Items.Count; i++)
                {
                    TreeViewItem topItem = (TreeViewItem)NavigationTree.Items[i];
                    ApplyErrorHighlight(topItem);
                    for (int j = 0; j < topItem.Items.Count; j++)
                    {
                        TreeViewItem childItem = (TreeViewItem)topItem.Items[j];
                        ApplyErrorHighlight(childItem);
                        for (int k = 0; k < childItem.Items.Count; k++)
                        {
                            TreeViewItem leafItem = (TreeViewItem)childItem.Items[k];
                            ApplyErrorHighlight(leafItem);
                        }
                    }
                }
            }
        }

        internal void ApplyErrorHighlight(TreeViewItem item)
        {
            // Resets the node to transparent with no message first, so a node whose error was
            // resolved loses its old highlight.
            SetNodeHighlight(item, Brushes.Transparent, null);
            // Each entry's velicina is compared with the node's Tag using ==.
            foreach (TreeErrorList.Chyba error in ParamTree.ListChyb.Chyby)
            {
                if ((OBJEKTDATA)item.Tag == error.velicina)
                {
                    SetNodeHighlight(item, Brushes.IndianRed, error.Message);
                }
            }
            // Warnings are applied after errors, so a node found in both lists ends Khaki with the
            // last matching warning's message.
            foreach (TreeErrorList.Chyba warning in ParamTree.ListWarning.Chyby)
            {
                if ((OBJEKTDATA)item.Tag == warning.velicina)
                {
                    SetNodeHighlight(item, Brushes.Khaki, warning.Message);
                }
            }
        }
    }
}
