/*
 * Helper methods here switch groups of panels visible and keep the input combo limited to inputs
 * still free under the edited quantity's parent. Three update methods refresh derived labels.
 * UpdateCompositionText sums the gas components in ParamTree.SystemData and restyles the text when
 * the total strays from 100. UpdateResultLabel builds a zero mask for counter values from
 * whole-digit and decimal settings, and UpdateSummary assembles the logic-setting sentence from
 * several combos and the comment box. All of them read shared state: currentObject, ParamTree and
 * the window's named controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using CommonCore.Properties;

namespace App
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        #region '=== EVENT HANDLERS =============================================================='

        /// <summary>
        /// Each ShowPanelGroup method only sets its five panels to Visible and collapses nothing,
        /// so panels made visible by an earlier call stay visible. Groups A and B differ only in
        /// InfoPanel versus TertiaryPanel.
        /// </summary>
        private void ShowPanelGroupA()
        {
            MainPanel.Visibility = Visibility.Visible;
            SecondaryPanel2.Visibility = Visibility.Visible;
            DetailPanel.Visibility = Visibility.Visible;
            InfoPanel.Visibility = Visibility.Visible; ;
            FooterPanel.Visibility = Visibility.Visible;
        }

        private void ShowPanelGroupB()
        {
            MainPanel.Visibility = Visibility.Visible;
            SecondaryPanel2.Visibility = Visibility.Visible;
            DetailPanel.Visibility = Visibility.Visible;
            TertiaryPanel.Visibility = Visibility.Visible;
            FooterPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Group C drops DetailPanel and FooterPanel and adds TertiaryPanel with both extra panels.
        /// Group D swaps the extra panels for NotePanel and AnalogPanel.
        /// </summary>
        private void ShowPanelGroupC()
        {
            MainPanel.Visibility = Visibility.Visible;
            SecondaryPanel2.Visibility = Visibility.Visible;
            TertiaryPanel.Visibility = Visibility.Visible;
            ExtraPanel.Visibility = Visibility.Visible;
            ExtraPanel2.Visibility = Visibility.Visible;
        }

        private void ShowPanelGroupD()
        {
            MainPanel.Visibility = Visibility.Visible;
            SecondaryPanel2.Visibility = Visibility.Visible;
            TertiaryPanel.Visibility = Visibility.Visible;
            NotePanel.Visibility = Visibility.Visible;
            AnalogPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Returns a new TreeStructure for the given source on every call; nothing is cached.
        /// </summary>
        internal TreeStructure CreateStructure(string source)
        {
            TreeStructure structure = new TreeStructure(source);

            return structure;
        }

        /// <summary>
        /// True only when both KoefPrepFirst and KoefPrepSecond are set; either one being null
        /// gives false.
        /// </summary>
        private bool HasBothEntities()
        {
            return Model.KoefPrepFirst != null && Model.KoefPrepSecond != null ? 
                true : false;
        }

        /// <summary>
        /// naplni mozne vstupy nezapojenymi vstupy, kterými lze daný objekt ovláddat
        /// </summary>
        private void UpdateInputOptions()
        {
            // The as-cast yields null for any edited object that is not a VELICINADATA, which
            // skips the whole update.
            VELICINADATA quantity = currentObject as VELICINADATA;
            
            // jde se o editaci
            if (quantity != null &&
                quantity.OwnerTreeNodeStructure != null)
            {
                // Needs a loaded combo with a selection; otherwise neither the stored input nor
                // the enabled states change.
                if (InputCombo.IsLoaded && InputCombo.SelectedItem != null)
                {
                    // The selected item's Tag is written to the quantity before the free list is
                    // fetched. A Tag that cannot convert to a byte throws here.
                    quantity.Vstup = 
                        Convert.ToByte(((ComboBoxItem)InputCombo.SelectedItem).Tag);
                    //zamezeni promene vstupu, ktere je jiz pouzito
                    List<byte> freeInputs = ParamTree.
                        SeznamVolnychVstupu(quantity.Parent, quantity.Typ);

                    // Every item stays in the list, but only inputs returned as free for this
                    // parent and type remain selectable.
                    foreach (ComboBoxItem item in InputCombo.Items)
                    {
                        if(freeInputs.Contains(Convert.ToByte(item.Tag)))
                            item.IsEnabled = true;
                        else
                            item.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unchecks all eleven toggles, leaving none set.
        /// </summary>
        private void ClearToggles()
        {
            ApplyToggle.IsChecked = false;
            ToggleTwo.IsChecked = false;
            ToggleThree.IsChecked = false;
            ToggleFour.IsChecked = false;
            ToggleFive.IsChecked = false;
            ToggleSix.IsChecked = false;
            ToggleSeven.IsChecked = false;
            ToggleEight.IsChecked = false;
            ToggleEleven.IsChecked = false;
            ToggleTen.IsChecked = false;
            ToggleNine.IsChecked = false;
        }

        private void UpdateCompositionText()
        {
            // The default style is applied on every call, so a warning style left by an earlier
            // out-of-range total is reset before the new check.
            CompositionText.Style = FindResource(StringTable.Get(-434645189)) as Style;
            CompositionText.Visibility = Visibility.Visible;

            // Only type indexes 6 and 9 show a summed composition; any other selection shows just
            // the plain percent caption.
            if (TypeCombo.SelectedIndex == 6 || TypeCombo.SelectedIndex == 9)
            {
                string sCelkem = string.Empty;

                if (TypeCombo.SelectedIndex == 6)
                {
                    // Index 6 sums all twenty-one components held in SystemData.
                    sCelkem = string.Format(StringTable.Get(-434645213),
                                            (ParamTree.SystemData.C1H4 + ParamTree.SystemData.N2_H2 + ParamTree.SystemData.CO2 +
                                             ParamTree.SystemData.C2H6 + ParamTree.SystemData.C3H8 + ParamTree.SystemData.H2O +
                                             ParamTree.SystemData.H2S + ParamTree.SystemData.H2 + ParamTree.SystemData.CO +
                                             ParamTree.SystemData.O2 + ParamTree.SystemData.iC4H10 + ParamTree.SystemData.nC4H10 +
                                             ParamTree.SystemData.iC5H12 + ParamTree.SystemData.nC5H12 + ParamTree.SystemData.C6H14 +
                                             ParamTree.SystemData.C7H16 + ParamTree.SystemData.C8H18 + ParamTree.SystemData.C9H20 +
                                             ParamTree.SystemData.C10H22 + ParamTree.SystemData.He + ParamTree.SystemData.Ar));

                    CompositionText.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu +
                        StringTable.Get(-434671531) + CommonCore.Properties.Resources.sSoucet + StringTable.Get(-434671531) + sCelkem + StringTable.Get(-434645037);
                }

                if (TypeCombo.SelectedIndex == 9)
                {
                    // Index 9 sums a twelve-component subset. It leaves out H2O, H2S, CO, O2,
                    // C7H16 to C10H22 and Ar.
                    sCelkem = string.Format(StringTable.Get(-434645213),
                                            (ParamTree.SystemData.C1H4 + ParamTree.SystemData.N2_H2 + ParamTree.SystemData.CO2 +
                                             ParamTree.SystemData.C2H6 + ParamTree.SystemData.C3H8 + ParamTree.SystemData.H2 +
                                             ParamTree.SystemData.iC4H10 + ParamTree.SystemData.nC4H10 + ParamTree.SystemData.iC5H12 +
                                             ParamTree.SystemData.nC5H12 + ParamTree.SystemData.C6H14 + ParamTree.SystemData.He));

                    CompositionText.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu +
                        StringTable.Get(-434671531) + CommonCore.Properties.Resources.sSoucet + StringTable.Get(-434671531) + sCelkem + StringTable.Get(-434645037);
                }

                // The total is parsed back from the formatted text, so the check sees the value as
                // formatted. A total of 99.98 or 100.02 switches to the warning style, while
                // 100.00 keeps the default.
                if ((Convert.ToDouble(sCelkem) < 99.99) || (Convert.ToDouble(sCelkem) > 100.01))
                    CompositionText.Style = FindResource(StringTable.Get(-434645042)) as Style;
            }
            else
                CompositionText.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;
        }

        private void UpdateResultLabel()
        {
            // Only the two counter types get a mask. For anything else, including no edited
            // object, ResultLabel keeps its previous content.
            if (currentObject != null)
                if (currentObject.Typ.In(TYP.InRHOdAllU264, TYP.OutprocOdAllU264))
                {
                    int maxDigits = 0;
                    int defaultWholeDigits = 0;
                    // With optionFlag, both the default whole-digit count and the total width grow by
                    // one.
                    if (optionFlag)
                    {
                        defaultWholeDigits = 11;
                        maxDigits = 15;
                    }
                    else
                    {
                        defaultWholeDigits = 10;
                        maxDigits = 14;
                    }

                    int wholeDigits = 0;

                    if (currentObject.Typ == TYP.InRHOdAllU264)
                    {
                        // A stored count of zero means unset and falls back to the default.
                        if (ParamTree.SystemData.PocetCelychMistObjemPrep == 0)
                        {
                            wholeDigits = defaultWholeDigits;
                        }
                        else
                        {
                            wholeDigits = ParamTree.SystemData.PocetCelychMistObjemPrep;
                        }
                    }
                    else if (currentObject.Typ == TYP.OutprocOdAllU264)
                    {
                        // This branch casts the edited object to CITACDATA and reads the
                        // whole-digit count from the counter itself.
                        if (((CITACDATA)currentObject).PocetCelychMist == 0)
                        {
                            wholeDigits = defaultWholeDigits;
                        }
                        else
                        {
                            wholeDigits = ((CITACDATA)currentObject).PocetCelychMist;
                        }
                    }

                    // The mask is one zero per whole digit, then a separator from the string
                    // table, then the decimal zeros.
                    string sMezera = String.Empty;
                    for (int i = 0; i < wholeDigits; i++)
                        sMezera += "0";

                    sMezera += StringTable.Get(-434670251);

                    try
                    {
                        // Decimals are capped at maxDigits - 1 - wholeDigits, where the one
                        // reserves the separator's place. For example, without Tm3 and with an
                        // unset count, there are 10 whole digits and a cap of 14 - 1 - 10 = 3.
                        // Desetiny 2 then yields ten zeros, the separator and two zeros, while
                        // Desetiny 5 is cut to three. A zero or negative cap adds no decimals.
                        if (((VELICINAJEDNDESETINYDATA)currentObject).Desetiny < (maxDigits - 1 - wholeDigits))
                            for (int i = 0; i < ((VELICINAJEDNDESETINYDATA)currentObject).Desetiny; i++)
                                sMezera += "0";
                        else
                            for (int i = 0; i < maxDigits - 1 - wholeDigits; i++)
                                sMezera += "0";
                    }
                    catch (Exception ex)
                    {
                        // If the edited object is not a VELICINAJEDNDESETINYDATA, the cast throws
                        // and the message is reported. The label still gets the whole-digit part
                        // with its separator.
                        host.ShowError(ex.Message);
                    }

                    ResultLabel.Content = sMezera;
                }
        }

        private void UpdateSummary()
        {
            string targetText = string.Empty;

            // Without a primary selection the result panel is hidden, and the summary text is left
            // as it was.
            if (PrimaryCombo.SelectedItem == null)
            {
                ResultPanel.Visibility = Visibility.Collapsed;
            }

            if (TargetCombo.SelectedItem != null)
            {
                targetText = ((ComboBoxItem)TargetCombo.SelectedItem).Content.ToString();
            }
            else
            {
                // With no target chosen, the text for none takes its place in the sentence.
                targetText = CommonCore.Properties.Resources.sNeni;
            }

            // If a primary choice is set but no active one, no summary is built and the panel's
            // visibility stays as it was.
            if (PrimaryCombo.SelectedItem != null && ActiveCombo.SelectedItem != null)
            {                
                string NastaveniLogiky = String.Empty;           

                // When the confirm panel is visible and a secondary choice exists, the sentence
                // names the secondary item; otherwise it names the active item. Both forms end
                // with the comment box text.
                if (ConfirmPanel.Visibility == Visibility.Visible && SecondaryCombo.SelectedItem != null)
                {
                    NastaveniLogiky = StringTable.Get(-434635825) + targetText + StringTable.Get(-434645003) + ((ComboBoxItem)PrimaryCombo.SelectedItem).Content.ToString() + StringTable.Get(-434645023) + ((ComboBoxItem)SecondaryCombo.SelectedItem).Content.ToString() + StringTable.Get(-434645091) + CommentTextBox.Text;
                }
                else
                {
                    NastaveniLogiky = StringTable.Get(-434635825) + targetText + StringTable.Get(-434645003) + ((ComboBoxItem)PrimaryCombo.SelectedItem).Content.ToString() + StringTable.Get(-434695048) + ((ComboBoxItem)ActiveCombo.SelectedItem).Content.ToString() + StringTable.Get(-434671531) + CommentTextBox.Text;
                }
 
                SummaryLabel.Content = NastaveniLogiky;
                ResultPanel.Visibility = Visibility.Visible;
            }
            // This check runs last, so for a setpoint whose Kriterium is 1 the panel ends up
            // hidden even after the summary was built and shown above.
            if (currentObject is SETPOINTDATA)
            {
                if (((SETPOINTDATA)currentObject).Kriterium == 1)
                {
                    ResultPanel.Visibility = Visibility.Collapsed;
                }
            }
        }

        #endregion
    }
}
