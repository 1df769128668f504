/*
 * Controls which parts of the parameter editor window are enabled or shown for the current
 * selection. UpdateButtonStates turns one action button on or off for each of three lists, based
 * on the selection, the item's active state and whether Tree.ZavislostiAdresaDat returns entries
 * for the selected object. RefreshAll clears Tree's error and warning lists, reruns Tree.Check,
 * rebuilds two Tree structures and then reloads the grid and check status that read from them. The
 * panel methods work in pairs: CollapseAllPanels, which calls CollapseSecondaryPanels, hides every
 * panel, and one Show... method then makes its own subset visible. Several Show methods vary that
 * subset with hostWindow.CurrentViewMode. Show methods almost only set panels to Visible, so
 * without a collapse first, panels from the earlier layout stay on screen.
 */
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Compares the list by reference against ItemList, DeviceList and ChannelList, and each
        /// branch sets only its own button. A ListView that is none of the three changes nothing.
        /// The branches don't depend on each other, so the order of the three checks doesn't affect
        /// the result.
        /// </summary>
        internal void UpdateButtonStates(ListView list)
        {
            if (list == ItemList)
            {
                // SelectedIndex is -1 when nothing is selected, so ActionButton152 is enabled
                // exactly when ItemList has a selection.
                if (list.SelectedIndex == -1)
                {
                    ActionButton152.IsEnabled = false;
                }
                else
                {
                    ActionButton152.IsEnabled = true;
                }
            }

            if (list == DeviceList)
            {
                // && binds tighter than ||, so this reads as "no selection, or (an item is
                // selected and GetActive returns true)". An active device item therefore always
                // disables ActionButton77.
                if (list.SelectedIndex == -1 || list.SelectedItem != null && ((ListItemModel)list.SelectedItem).GetActive())
                {
                    ActionButton77.IsEnabled = false;
                }
                else
                {
                    // Reached only for a selected, inactive item. The button is disabled when
                    // ZavislostiAdresaDat returns a non-empty collection for the OBJEKTDATA held
                    // in the item's Tag. For example, a Count of 2 gives false and a Count of 0
                    // gives true.
                    if (list.SelectedItem != null && Tree.ZavislostiAdresaDat(((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag)).Count > 0)
                    {
                        ActionButton77.IsEnabled = false;
                    }
                    else
                    {
                        ActionButton77.IsEnabled = true;
                    }

                    // Runs after the count check and can only turn the button off. When
                    // hostWindow.IsEditRestricted(Tree) is true, the button keeps the value set
                    // above only if the Tag of the object's OwnerTreeNodeStructure.Parent has Typ
                    // NK_SystemNode. Any other parent type disables it.
                    if (hostWindow.IsEditRestricted(Tree) && !(((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.NK_SystemNode))
                    {
                        ActionButton77.IsEnabled = false;
                    }
                }
            }

            if (list == ChannelList)
            {
                // With no channel selected, ActionButton95 is disabled and none of the later
                // checks run.
                if (list.SelectedIndex == -1)
                {
                    ActionButton95.IsEnabled = false;
                }
                else
                {
                    // The button starts out enabled for any selection. The dependency count below
                    // can still turn it off again.
                    ActionButton95.IsEnabled = true;
                    // As in the device branch, && binds before ||. The count check applies only
                    // when the item is active or its object's Typ is DATA_NKS. Any other selected
                    // channel keeps the button enabled whatever ZavislostiAdresaDat would return.
                    if (list.SelectedItem != null && ((ListItemModel)list.SelectedItem).GetActive() || ((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag).Typ == Telves.Comms.Core.Enums.TYP.DATA_NKS)
                    {
                        // The outcome matches the device list: a non-empty result, say a Count of
                        // 1, disables the button, and an empty result leaves it enabled.
                        if (list.SelectedItem != null && Tree.ZavislostiAdresaDat(((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag)).Count > 0)
                        {
                            ActionButton95.IsEnabled = false;
                        }
                        else
                        {
                            ActionButton95.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when Tree is null. The cast to object makes this a plain reference
        /// comparison that skips any == operator defined on Tree's type.
        /// </summary>
        internal void RefreshAll()
        {
            if ((object)Tree != null)
            {
                // Both lists are emptied before Check runs, so what they hold afterwards comes
                // only from this run and doesn't pile up across refreshes.
                Tree.ListChyb.Clear();
                Tree.ListWarning.Clear();
                // Check receives a null SYSTEMDATAKONST rather than a particular one. The cast
                // gives the null literal that parameter type.
                Tree.Check((SYSTEMDATAKONST)null);

                // The two rebuilds come after Check and before the UI reloads.
                // LoadDisplayOrderGrid and RefreshCheckStatus then read the rebuilt structures and
                // the fresh error and warning lists, not the earlier state.
                Tree.RebuildZpetneOdkazy();
                Tree.RebuildPoradiZobrazeni();

                LoadDisplayOrderGrid();
                RefreshCheckStatus();
            }
        }

        /// <summary>
        /// Resets the editor to an empty layout by setting every panel, list and label it names to
        /// Collapsed. Collapsed, unlike Hidden, also frees the element's layout space, so the later
        /// Show call shows only its own panels with no gaps. Call it before a Show... method.
        /// </summary>
        private void CollapseAllPanels()
        {
            Panel182.Visibility = Visibility.Collapsed;
            Panel212.Visibility = Visibility.Collapsed;

            Panel220.Visibility = Visibility.Collapsed;
            Panel220.Visibility = Visibility.Collapsed;
            ImpulsePanel.Visibility = Visibility.Collapsed;
            
            Panel232.Visibility = Visibility.Collapsed;
            DigitsPanel.Visibility = Visibility.Collapsed;
            IntegerPanel.Visibility = Visibility.Collapsed;

            Panel240.Visibility = Visibility.Collapsed;
            Panel242.Visibility = Visibility.Collapsed;


            Panel244.Visibility = Visibility.Collapsed;
            MinFlowPanel.Visibility = Visibility.Collapsed;
            Panel242.Visibility = Visibility.Collapsed;
            Panel271.Visibility = Visibility.Collapsed;
            Panel411.Visibility = Visibility.Collapsed;
            AddressPanel.Visibility = Visibility.Collapsed;
            Panel356.Visibility = Visibility.Collapsed;
            Panel375.Visibility = Visibility.Collapsed;
            Panel388.Visibility = Visibility.Collapsed;

            Panel391.Visibility = Visibility.Collapsed;
            NotePanel.Visibility = Visibility.Collapsed;
            ExtraPanel.Visibility = Visibility.Collapsed;
            Panel419.Visibility = Visibility.Collapsed;
            Panel429.Visibility = Visibility.Collapsed;
            ConvertPanel.Visibility = Visibility.Collapsed;
            Panel434.Visibility = Visibility.Collapsed;
            Panel441.Visibility = Visibility.Collapsed;
            Panel443.Visibility = Visibility.Collapsed;
            Panel446.Visibility = Visibility.Collapsed;
            Panel449.Visibility = Visibility.Collapsed;
            Panel452.Visibility = Visibility.Collapsed;
            Panel454.Visibility = Visibility.Collapsed;
            Panel457.Visibility = Visibility.Collapsed;
            Panel459.Visibility = Visibility.Collapsed;
            Panel463.Visibility = Visibility.Collapsed;
            Panel568.Visibility = Visibility.Collapsed;
            Panel572.Visibility = Visibility.Collapsed;
            MixtureDetailPanel.Visibility = Visibility.Collapsed;
            Panel578.Visibility = Visibility.Collapsed;
            Panel576.Visibility = Visibility.Collapsed;
            Panel580.Visibility = Visibility.Collapsed;
            EquationPanel.Visibility = Visibility.Collapsed;
            CoefficientPanel.Visibility = Visibility.Collapsed;
            CoefficientsPanel.Visibility = Visibility.Collapsed;
            Panel203.Visibility = Visibility.Collapsed;
            Panel200.Visibility = Visibility.Collapsed;
            Panel200.Visibility = Visibility.Collapsed;
            Panel589.Visibility = Visibility.Collapsed;
            Panel461.Visibility = Visibility.Collapsed;

            // Besides panels, the reset also hides ItemList169 and FieldLabel185. No Show method
            // in this class makes these two visible again.
            ItemList169.Visibility = Visibility.Collapsed;
            FieldLabel185.Visibility = Visibility.Collapsed;
            Panel591.Visibility = Visibility.Collapsed;
            Panel607.Visibility = Visibility.Collapsed;
            Panel206.Visibility = Visibility.Collapsed;
            Panel209.Visibility = Visibility.Collapsed;

            Panel684.Visibility = Visibility.Collapsed;
            Panel686.Visibility = Visibility.Collapsed;
            WrapPanel689.Visibility = Visibility.Collapsed;
            Panel691.Visibility = Visibility.Collapsed;
            Panel693.Visibility = Visibility.Collapsed;
            Panel695.Visibility = Visibility.Collapsed;
            Panel697.Visibility = Visibility.Collapsed;
            // The button, footer and warning group is collapsed through its own method. Show
            // methods such as ShowLinkPanels and ShowGroupPanels then reopen ButtonWrap,
            // FooterPanel or Panel902 from that group as needed.
            CollapseSecondaryPanels();

            // These panels are collapsed after the secondary group. Each assignment sets a
            // separate element to a fixed value, so the order doesn't matter.
            Panel194.Visibility = Visibility.Collapsed;
            Panel197.Visibility = Visibility.Collapsed;
            Panel705.Visibility = Visibility.Collapsed;
            Panel377.Visibility = Visibility.Collapsed;
            ConstantPanel.Visibility = Visibility.Collapsed;
            Panel717.Visibility = Visibility.Collapsed;
            Panel379.Visibility = Visibility.Collapsed;
            Panel381.Visibility = Visibility.Collapsed;
            Panel383.Visibility = Visibility.Collapsed;
            Panel932.Visibility = Visibility.Collapsed;
            Panel267.Visibility = Visibility.Collapsed;
            BarometricPanel.Visibility = Visibility.Collapsed;
            Panel725.Visibility = Visibility.Collapsed;
            Panel775.Visibility = Visibility.Collapsed;
            Panel373.Visibility = Visibility.Collapsed;
            Panel865.Visibility = Visibility.Collapsed;
            Panel866.Visibility = Visibility.Collapsed;
            Panel870.Visibility = Visibility.Collapsed;
            Panel359.Visibility = Visibility.Collapsed;
            Panel362.Visibility = Visibility.Collapsed;
            Panel874.Visibility = Visibility.Collapsed;
            Panel385.Visibility = Visibility.Collapsed;
            InfoText386.Visibility = Visibility.Collapsed;
            InfoText387.Visibility = Visibility.Collapsed;
            DifferencePanel.Visibility = Visibility.Collapsed;
            Panel703.Visibility = Visibility.Collapsed;
            ModePanel.Visibility = Visibility.Collapsed;
            Panel269.Visibility = Visibility.Collapsed;
            Panel570.Visibility = Visibility.Collapsed;
            AveragePanel.Visibility = Visibility.Collapsed;
            ChannelPanel2.Visibility = Visibility.Collapsed;
            Panel367.Visibility = Visibility.Collapsed;
            AnalogPanel.Visibility = Visibility.Collapsed;
            Panel216.Visibility = Visibility.Collapsed;
            Panel223.Visibility = Visibility.Collapsed;

            Panel260.Visibility = Visibility.Collapsed;
            DensityPanel.Visibility = Visibility.Collapsed;
            Panel783.Visibility = Visibility.Collapsed;
            Panel818.Visibility = Visibility.Collapsed;
            Panel250.Visibility = Visibility.Collapsed;
            Panel480.Visibility = Visibility.Collapsed;
            Panel471.Visibility = Visibility.Collapsed;
            DirectionPanel.Visibility = Visibility.Collapsed;
            Panel882.Visibility = Visibility.Collapsed;
            FilterPanel2.Visibility = Visibility.Collapsed;

            Panel855.Visibility = Visibility.Collapsed;
            Panel72.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Collapses the secondary group: ButtonWrap, FooterPanel, DefaultWarningPanel, ModePanel3,
        /// ExtraButtonsPanel and the numbered panels. It touches nothing outside this group and is
        /// called from CollapseAllPanels.
        /// </summary>
        private void CollapseSecondaryPanels()
        {
            ButtonWrap.Visibility = Visibility.Collapsed;
            Panel890.Visibility = Visibility.Collapsed;
            Panel892.Visibility = Visibility.Collapsed;
            Panel925.Visibility = Visibility.Collapsed;
            Panel931.Visibility = Visibility.Collapsed;
            Panel915.Visibility = Visibility.Collapsed;
            ModePanel3.Visibility = Visibility.Collapsed;
            Panel919.Visibility = Visibility.Collapsed;
            Panel921.Visibility = Visibility.Collapsed;
            ExtraButtonsPanel.Visibility = Visibility.Collapsed;
            Panel923.Visibility = Visibility.Collapsed;
            Panel935.Visibility = Visibility.Collapsed;
            Panel928.Visibility = Visibility.Collapsed;
            Panel940.Visibility = Visibility.Collapsed;
            Panel641.Visibility = Visibility.Collapsed;
            Panel643.Visibility = Visibility.Collapsed;
            FooterPanel.Visibility = Visibility.Collapsed;
            Panel896.Visibility = Visibility.Collapsed;
            DefaultWarningPanel.Visibility = Visibility.Collapsed;
            Panel900.Visibility = Visibility.Collapsed;
            Panel902.Visibility = Visibility.Collapsed;
            Panel904.Visibility = Visibility.Collapsed;
            Panel906.Visibility = Visibility.Collapsed;
            Panel908.Visibility = Visibility.Collapsed;
            Panel910.Visibility = Visibility.Collapsed;
            Panel912.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows Panel200 and Panel203, which most Show methods open, together with the numeric and
        /// conversion panels. Nothing here depends on the view mode.
        /// </summary>
        private void ShowBasicPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel220.Visibility = Visibility.Visible;
            ImpulsePanel.Visibility = Visibility.Visible;
            DigitsPanel.Visibility = Visibility.Visible;
            IntegerPanel.Visibility = Visibility.Visible;
            Panel240.Visibility = Visibility.Visible;
            Panel242.Visibility = Visibility.Visible;
            Panel244.Visibility = Visibility.Visible;
            MinFlowPanel.Visibility = Visibility.Visible;
            ConvertPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the common header panels, Panel242 and ConvertPanel. It then adds exactly one of
        /// Panel461 or Panel429, chosen by HasBothFabrics.
        /// </summary>
        private void ShowStatusPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel242.Visibility = Visibility.Visible;
            ConvertPanel.Visibility = Visibility.Visible;
            if (HasBothFabrics())
            {
                Panel461.Visibility = Visibility.Visible;
            }
            else
            {
                Panel429.Visibility = Visibility.Visible;
            }

            // Panel206 and Panel209 appear only in the Mírné view mode. In every other mode they
            // keep whatever state they had before, which is collapsed after a reset.
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                Panel206.Visibility = Visibility.Visible;
                Panel209.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The smallest layout that still has the header pair: Panel200, Panel203 and Panel419.
        /// </summary>
        private void ShowDetailPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel419.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unlike most Show methods, this one leaves Panel200 and Panel203 alone. It opens
        /// Panel377, ButtonWrap, Panel902 and Panel874.
        /// </summary>
        private void ShowSummaryPanels()
        {
            Panel377.Visibility = Visibility.Visible;
            ButtonWrap.Visibility = Visibility.Visible;
            Panel902.Visibility = Visibility.Visible;
            Panel874.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Also skips the header pair and opens only Panel377 and Panel882.
        /// </summary>
        private void ShowEditPanels()
        {
            Panel377.Visibility = Visibility.Visible;
            Panel882.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The only Show method that collapses panels too. In Mírné mode it hides AddressPanel and
        /// Panel242 and shows Panel373 and Panel359. In any other mode it shows AddressPanel,
        /// Panel242 and Panel356. Because both states are set explicitly, AddressPanel and Panel242
        /// end up right even without a prior collapse. Panel356, Panel373 and Panel359 are only
        /// ever turned on.
        /// </summary>
        private void ShowWarningPanels()
        {
            Panel890.Visibility = Visibility.Visible;
            Panel892.Visibility = Visibility.Visible;
            Panel375.Visibility = Visibility.Visible;
            ButtonWrap.Visibility = Visibility.Visible;
            Panel72.Visibility = Visibility.Visible;
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                AddressPanel.Visibility = Visibility.Collapsed;
                Panel242.Visibility = Visibility.Collapsed;
                Panel373.Visibility = Visibility.Visible;
                Panel359.Visibility = Visibility.Visible;
            }
            else
            {
                AddressPanel.Visibility = Visibility.Visible;
                Panel242.Visibility = Visibility.Visible;
                Panel356.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the header pair plus Panel441, Panel443 and Panel446. Panel449 is added only in
        /// Mírné mode. ShowLinkPanels opens the same set and then more.
        /// </summary>
        private void ShowReferencePanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel441.Visibility = Visibility.Visible;
            Panel443.Visibility = Visibility.Visible;
            Panel446.Visibility = Visibility.Visible;
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                Panel449.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the header pair, AddressPanel, Panel356 and Panel242, with Panel359 added only in
        /// Mírné mode. ShowHistoryPanels starts with this same set.
        /// </summary>
        private void ShowAddressPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            AddressPanel.Visibility = Visibility.Visible;
            Panel356.Visibility = Visibility.Visible;
            Panel242.Visibility = Visibility.Visible;
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                Panel359.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The same panels as ShowReferencePanels, including Panel449 only in Mírné mode, plus
        /// ButtonWrap and FooterPanel from the secondary group.
        /// </summary>
        private void ShowLinkPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel441.Visibility = Visibility.Visible;
            Panel443.Visibility = Visibility.Visible;
            Panel446.Visibility = Visibility.Visible;
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                Panel449.Visibility = Visibility.Visible;
            }
            
            ButtonWrap.Visibility = Visibility.Visible;
            FooterPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Panel441 and Panel242 depend on Mírné mode. Everything else, from Panel452 through
        /// Panel459, EquationPanel and the button and footer pair, is shown in every mode.
        /// </summary>
        private void ShowNotePanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel220.Visibility = Visibility.Visible;
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                Panel441.Visibility = Visibility.Visible;
                Panel242.Visibility = Visibility.Visible;
            }

            Panel452.Visibility = Visibility.Visible;
            Panel454.Visibility = Visibility.Visible;
            Panel457.Visibility = Visibility.Visible;
            Panel459.Visibility = Visibility.Visible;
            EquationPanel.Visibility = Visibility.Visible;
            ButtonWrap.Visibility = Visibility.Visible;
            FooterPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The ShowAddressPanels set, with Panel359 only in Mírné mode, plus EquationPanel,
        /// ButtonWrap and FooterPanel.
        /// </summary>
        private void ShowHistoryPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            AddressPanel.Visibility = Visibility.Visible;
            Panel356.Visibility = Visibility.Visible;
            Panel242.Visibility = Visibility.Visible;
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                Panel359.Visibility = Visibility.Visible;
            }
            EquationPanel.Visibility = Visibility.Visible;
            ButtonWrap.Visibility = Visibility.Visible;
            FooterPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the header pair, the Panel568 to Panel580 group, MixtureDetailPanel, EquationPanel
        /// and Panel589. Nothing here depends on the view mode.
        /// </summary>
        private void ShowTypePanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel568.Visibility = Visibility.Visible;
            Panel572.Visibility = Visibility.Visible;
            MixtureDetailPanel.Visibility = Visibility.Visible;
            Panel578.Visibility = Visibility.Visible;
            Panel576.Visibility = Visibility.Visible;
            Panel580.Visibility = Visibility.Visible;
            EquationPanel.Visibility = Visibility.Visible;
            Panel589.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Panel686, Panel684 and Panel206 show in every mode. ButtonWrap and Panel940 are added
        /// only in Mírné mode.
        /// </summary>
        private void ShowOwnerPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel686.Visibility = Visibility.Visible;
            Panel684.Visibility = Visibility.Visible;
            Panel206.Visibility = Visibility.Visible;
            if (hostWindow.CurrentViewMode == ViewModes.ViewMode.Mírné)
            {
                ButtonWrap.Visibility = Visibility.Visible;
                Panel940.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Opens the reference set but always includes Panel449, where ShowReferencePanels and
        /// ShowLinkPanels open it only in Mírné mode. It also adds Panel691 to Panel695, ButtonWrap
        /// and Panel902.
        /// </summary>
        private void ShowGroupPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel441.Visibility = Visibility.Visible;
            Panel443.Visibility = Visibility.Visible;
            Panel446.Visibility = Visibility.Visible;
            Panel449.Visibility = Visibility.Visible;
            Panel691.Visibility = Visibility.Visible;
            Panel693.Visibility = Visibility.Visible;
            Panel695.Visibility = Visibility.Visible;
            ButtonWrap.Visibility = Visibility.Visible;
            Panel902.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Each flag shows its panel only when it equals exactly 1. Any other value, such as 0, 2
        /// or -1, leaves that panel as it was. For example, (1, 0, 1) shows Panel206 and Panel697
        /// and leaves Panel242 collapsed after a reset.
        /// </summary>
        private void ShowFlaggedPanels(int showPanel206, int showPanel242, int showPanel697)
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            if (showPanel206 == 1)
            {
                Panel206.Visibility = Visibility.Visible;
            }
            if (showPanel242 == 1)
            {
                Panel242.Visibility = Visibility.Visible;
            }
            if (showPanel697 == 1)
            {
                Panel697.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the header pair with Panel242, Panel206, Panel267 and Panel232, in every view
        /// mode.
        /// </summary>
        private void ShowItemPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel242.Visibility = Visibility.Visible;
            Panel206.Visibility = Visibility.Visible;
            Panel267.Visibility = Visibility.Visible;
            Panel232.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Like ShowItemPanels it opens the header pair, Panel242 and Panel232. It adds Panel220 in
        /// place of Panel206 and Panel267.
        /// </summary>
        private void ShowOptionPanels()
        {
            Panel200.Visibility = Visibility.Visible;
            Panel203.Visibility = Visibility.Visible;
            Panel242.Visibility = Visibility.Visible;
            Panel232.Visibility = Visibility.Visible;
            Panel220.Visibility = Visibility.Visible;
        }
    }
}
