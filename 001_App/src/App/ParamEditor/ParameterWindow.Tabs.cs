/*
 * Switches the parameter window between its editing sections when one of the section toggle
 * buttons is checked. OnTabChecked collapses every section grid, shows the one for the sender,
 * records a step in hostWindow.ConnectionState and restores the saved selection for that section
 * from State. Smaller helpers send a corrected channel value to the device and refresh the first
 * section. They also resynchronise the period combo boxes from the objects in their Tag, find the
 * lowest free address on a port, and enable access controls when fabric links exist.
 */
namespace App.ParamEditor
{
#pragma warning disable 1591,67,169,1998,436,618,693,414,108,168

    #region Using
    using CommonCore;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using Telves.Comms.Core;
    using static Telves.Comms.Core.Enums;
    using System.Windows.Controls.Primitives;
    #endregion

    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Saved per-section selections (list indices and control references) that OnTabChecked
        /// reads to restore what was selected when a section is shown again; an index of -1 means
        /// nothing was selected.
        /// </summary>
        private IndexState State;

        /// <summary>
        /// Set by OnTabChecked to the list of the section now shown (sensor, meter, schedule or
        /// calibration list); sections without a list leave the previous value.
        /// </summary>
        private ListView ActiveList;
        /// <summary>
        /// SyncPeriodCombos needs at least two entries here, and the first two must carry
        /// SYSTEMDATA objects in their Tag; otherwise the index access or the cast throws.
        /// </summary>
        internal List<ComboBox> PeriodComboBoxes = new List<ComboBox>();
        /// <summary>
        /// Does nothing unless the first section's toggle is checked, so a refresh never rebuilds
        /// the first section's content while another section is shown.
        /// </summary>
        internal void RefreshOverview()
        {
            if (GasToggle1.IsChecked == true)
            {
                RefreshForObject(SelectedObject);
            }
        }
        /// <summary>
        /// The cast to ushort keeps only the low 16 bits of k in an unchecked context, so 65536
        /// becomes 0. A null lastCode is passed on as 0.
        /// </summary>
        internal async Task SetChannelAsync(uint k, byte q)
        {
            // The driver, node and device are read from hostWindow when the call is made, so the
            // correction goes to whatever node is current at that moment.
            await Telves.Comms.Core.DataHandler.DataCorrection(hostWindow.Driver, hostWindow.CurrentNode, hostWindow.Device, (ushort)k, q, CreatePassword(hostWindow.lastCode ?? 0));
        }
        /// <summary>
        /// The sender k is the toggle that was checked. The method first resets the layout to a
        /// neutral state and then runs the branch for that toggle. If the sender is none of the
        /// listed toggles, only the reset and the final UpdateButtonStates take effect.
        /// </summary>
        private void OnTabChecked(object k, RoutedEventArgs q)
        {
            // Set before any branch, so every section starts from this data source type.
            State.DataSourceType = CommonParam.TYP_DS.UD;
            ((ToggleButton)k).IsChecked = true;
            // Collapsing every section grid up front means each branch only has to make its own
            // parts visible.
            ChannelGrid.Visibility =
            SensorGrid.Visibility =
            MeterGrid.Visibility =
            AlarmGrid.Visibility =
            LogGrid.Visibility =
            ExportGrid.Visibility =
            ScheduleGrid.Visibility =
            CalibrationGrid.Visibility =
            AddressGrid.Visibility =
            SummaryGrid.Visibility =
            ContentScroller.Visibility =
            NoSelectionLabel.Visibility =
            DetailPanel.Visibility =
            HeaderGrid.Visibility = Visibility.Collapsed;
            // This is the default layout; the first section's branch swaps it back to the editor.
            OverviewGrid.Visibility = Visibility.Visible;
            EditorGrid.Visibility = Visibility.Collapsed;
            SidePanel.Visibility = Visibility.Collapsed;
            // Each branch checks both conditions. The sender was just forced checked, so in
            // practice the branch is chosen by which toggle raised the event.
            if (GasToggle1.IsChecked == true && k == GasToggle1)
            {
                // Resets the margin that the fifth section sets to a top offset of 10.
                ContentScroller.Margin = new Thickness(0, 0, 0, 0);
                hostWindow.ConnectionState = AppConstants.ConfigStep.No;
                // The sender is re-checked right after ResetToggles, so it ends up checked
                // whatever ResetToggles did to it.
                ResetToggles();
                GasToggle1.IsChecked = true;
                RefreshForObject(SelectedObject);
                OverviewGrid.Visibility = Visibility.Collapsed;
                EditorGrid.Visibility = Visibility.Visible;
                SetDetailPanelVisibility(Visibility.Visible);
            }
            if (GasToggle2.IsChecked == true && k == GasToggle2)
            {
                hostWindow.ConnectionState = AppConstants.ConfigStep.Cas;
                ResetToggles();
                GasToggle2.IsChecked = true;
                ChannelGrid.Visibility = Visibility.Visible;
                ChannelScroller.Visibility = Visibility.Visible;
                // Passes on the original routed event args; the view is only loaded when a
                // reference was saved earlier.
                if (State.FirstRef != null)
                    LoadSelectedView(State.FirstRef, q);
            }
            if (GasToggle3.IsChecked == true && k == GasToggle3)
            {
                // Shown first and collapsed again further down when the selected tree node is a
                // device node.
                SensorExportButton.Visibility = Visibility.Visible;
                SensorImportButton.Visibility = Visibility.Visible;
                hostWindow.ConnectionState = AppConstants.ConfigStep.Trd;
                ResetToggles();
                GasToggle3.IsChecked = true;
                SensorGrid.Visibility = Visibility.Visible;
                LoadDeviceTree();
                ChannelScroller.Visibility = Visibility.Collapsed;
                ActiveList = SensorList;
                // IndexJ of -1 means no saved sensor selection, so the detail scroller stays
                // hidden.
                if (State.IndexJ == -1)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ContentScroller.Visibility = Visibility.Visible;
                    ContentScroller.IsEnabled = true;
                }
                SensorList.SelectedIndex = State.IndexJ;
                if (SensorList.SelectedIndex != -1)
                {
                    // The item at the restored index is also assigned as SelectedItem, keeping the
                    // two selection properties in step.
                    SensorList.SelectedItem = SensorList.Items[SensorList.SelectedIndex];
                }
                HideAllPanels();
                ApplyModeVisibility();
                // An empty list overrides the scroller state chosen above. It also disables new,
                // edit, copy, remove and export together; import is decided separately below.
                if (SensorList.Items.Count == 0)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                    SensorEmptyText.Visibility = Visibility.Visible;
                    SensorList.Visibility = Visibility.Collapsed;
                    SensorNewButton.IsEnabled =
                    SensorEditButton.IsEnabled =
                    SensorCopyButton.IsEnabled =
                    SensorRemoveButton.IsEnabled =
                    SensorExportButton.IsEnabled = false;
                }
                else
                {
                    SensorEmptyText.Visibility = Visibility.Collapsed;
                    SensorList.Visibility = Visibility.Visible;
                    SensorNewButton.IsEnabled =
                    SensorEditButton.IsEnabled =
                    SensorCopyButton.IsEnabled =
                    SensorRemoveButton.IsEnabled =
                    SensorExportButton.IsEnabled = true;
                }
                // Import is enabled from IsConfigurationInvalid regardless of whether the list is
                // empty.
                SensorImportButton.IsEnabled = IsConfigurationInvalid();
                if (hostWindow.IsDeviceNode(ParamTree))
                {
                    SensorExportButton.Visibility =
                    SensorImportButton.Visibility = Visibility.Collapsed;
                }
                // Called directly with null args so the detail area follows the selection that was
                // just restored.
                OnItemListSelectionChanged(SensorList, null);
            }
            if (GasToggle4.IsChecked == true && k == GasToggle4)
            {
                hostWindow.ConnectionState = AppConstants.ConfigStep.Vels;
                ResetToggles();
                GasToggle4.IsChecked = true;
                MeterGrid.Visibility = Visibility.Visible;
                ActiveList = MeterList;
                // IndexM picks one of six meter types, and each type restores its own saved index.
                // For example, IndexM 3 selects MeterTypeThree and restores IndexS. A value
                // outside 1 to 6 selects no mode, leaves the list selection unchanged and keeps
                // the scroller collapsed from the reset above.
                if (State.IndexM == 1)
                {
                    OnModeSelected(MeterTypeOne, null);
                    MeterList.SelectedIndex = State.IndexQ;
                    if (MeterList.SelectedIndex != -1)
                    {
                        MeterList.SelectedItem = MeterList.Items[MeterList.SelectedIndex];
                    }
                    if (State.IndexQ == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (State.IndexM == 2)
                {
                    OnModeSelected(MeterTypeTwo, null);
                    MeterList.SelectedIndex = State.IndexR;
                    if (MeterList.SelectedIndex != -1)
                    {
                        MeterList.SelectedItem = MeterList.Items[MeterList.SelectedIndex];
                    }
                    if (State.IndexR == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (State.IndexM == 3)
                {
                    OnModeSelected(MeterTypeThree, null);
                    MeterList.SelectedIndex = State.IndexS;
                    if (MeterList.SelectedIndex != -1)
                    {
                        MeterList.SelectedItem = MeterList.Items[MeterList.SelectedIndex];
                    }
                    if (State.IndexS == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (State.IndexM == 4)
                {
                    OnModeSelected(MeterTypeFour, null);
                    MeterList.SelectedIndex = State.IndexT;
                    if (MeterList.SelectedIndex != -1)
                    {
                        MeterList.SelectedItem = MeterList.Items[MeterList.SelectedIndex];
                    }
                    if (State.IndexT == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (State.IndexM == 5)
                {
                    OnModeSelected(MeterTypeFive, null);
                    MeterList.SelectedIndex = State.IndexU;
                    if (MeterList.SelectedIndex != -1)
                    {
                        MeterList.SelectedItem = MeterList.Items[MeterList.SelectedIndex];
                    }
                    if (State.IndexU == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (State.IndexM == 6)
                {
                    OnModeSelected(MeterTypeSix, null);
                    MeterList.SelectedIndex = State.IndexV;
                    if (MeterList.SelectedIndex != -1)
                    {
                        MeterList.SelectedItem = MeterList.Items[MeterList.SelectedIndex];
                    }
                    if (State.IndexV == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                // Casting null to SelectionChangedEventArgs fixes the argument type for overload
                // resolution of OnTreeSelectionChanged.
                OnTreeSelectionChanged(MeterList, (System.Windows.Controls.SelectionChangedEventArgs)null);
            }
            if (GasToggle5.IsChecked == true && k == GasToggle5)
            {
                // This section uses a top margin of 10; the first section sets it back to zero.
                ContentScroller.Margin = new Thickness(0, 10, 0, 0);
                hostWindow.ConnectionState = AppConstants.ConfigStep.Que;
                // The communication settings are loaded only when a reference was saved, and
                // before the node visibility update and the toggle reset.
                if (State.ThirdRef != null)
                    LoadCommunicationSettings(State.ThirdRef, null);
                hostWindow.UpdateNodeVisibility(this);
                ResetToggles();
                GasToggle5.IsChecked = true;
                AlarmGrid.Visibility = Visibility.Visible;
                // Refreshes the add button for this section after its grid becomes visible.
                UpdateAddButton();
            }
            if (GasToggle6.IsChecked == true && k == GasToggle6)
            {
                hostWindow.ConnectionState = AppConstants.ConfigStep.Sys;
                ResetToggles();
                GasToggle6.IsChecked = true;
                LogGrid.Visibility = Visibility.Visible;
            }
            if (GasToggle7.IsChecked == true && k == GasToggle7)
            {
                hostWindow.ConnectionState = AppConstants.ConfigStep.Cit;
                ResetToggles();
                GasToggle7.IsChecked = true;
                ExportGrid.Visibility = Visibility.Visible;
                // Re-runs the data source selection handler with the saved reference to rebuild
                // this section's content.
                OnDataSourceSelected(State.FourthRef, null);
            }
            if (GasToggle8.IsChecked == true && k == GasToggle8)
            {
                hostWindow.ConnectionState = AppConstants.ConfigStep.Alm;
                ResetToggles();
                GasToggle8.IsChecked = true;
                ScheduleGrid.Visibility = Visibility.Visible;
                ScheduleToggle.IsChecked = true;
                // IndexN is set to 1 just before the test, so OnGroupSelected always runs and this
                // section always opens on the ScheduleToggle group.
                State.IndexN = 1;
                ActiveList = ScheduleList;
                if (State.IndexN == 1)
                {
                    OnGroupSelected(ScheduleToggle, null);
                }
            }
            if (ExpandToggle.IsChecked == true && k == ExpandToggle)
            {
                hostWindow.ConnectionState = AppConstants.ConfigStep.Obc;
                ResetToggles();
                ExpandToggle.IsChecked = true;
                // The visibilities set here and on the next lines are provisional; the count check
                // below overrides them once FillType70Items has filled the list.
                CalibrationGrid.Visibility =
                CalibrationPanel.Visibility = Visibility.Visible;
                ContentScroller.Visibility = Visibility.Collapsed;
                CalibrationEmptyText.Visibility = Visibility.Collapsed;
                CalibrationList.Visibility = Visibility.Collapsed;
                ActiveList = CalibrationList;
                // The list is filled before its count is tested, so the empty check sees the
                // current items.
                FillType70Items(CalibrationList);
                ChannelScroller.Visibility = Visibility.Collapsed;
                // The add button is left on whatever the count, so the first setpoint can be added.
                if (CalibrationList.Items.Count == 0)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                    CalibrationEmptyText.Visibility = Visibility.Visible;
                    CalibrationList.Visibility = Visibility.Collapsed;
                    // Edit, copy, remove and refresh need an existing item; they are disabled
                    // together when the list is empty.
                    CalibrationEditButton.IsEnabled =
                    CalibrationCopyButton.IsEnabled =
                    CalibrationRemoveButton.IsEnabled =
                    CalibrationRefreshButton.IsEnabled = false;
                }
                else
                {
                    ContentScroller.Visibility = Visibility.Visible;
                    CalibrationEmptyText.Visibility = Visibility.Collapsed;
                    CalibrationList.Visibility = Visibility.Visible;
                    CalibrationEditButton.IsEnabled =
                    CalibrationCopyButton.IsEnabled =
                    CalibrationRemoveButton.IsEnabled =
                    CalibrationRefreshButton.IsEnabled = true;
                }
                // Restores the saved calibration selection after the list is refilled.
                CalibrationList.SelectedIndex = State.CategoryIndex;
            }
            if (GasToggle10.IsChecked == true && k == GasToggle10)
            {
                hostWindow.ConnectionState = AppConstants.ConfigStep.Inf;
                ResetToggles();
                GasToggle10.IsChecked = true;
                AddressGrid.Visibility = Visibility.Visible;
                // Clears all panels before the saved target is selected again.
                HideAllPanels();
                if (hostWindow.IsSensorNode(ParamTree))
                {
                    AddressExtraToggle.Visibility = Visibility.Collapsed;
                }
                // SeventhRef is compared by reference with each of the eight slots, so at most one
                // call runs. If it matches none, no target is selected.
                if (State.SeventhRef == AddressSlot1)
                {
                    OnTargetSelected(AddressSlot1, null);
                }
                if (State.SeventhRef == AddressSlot2)
                {
                    OnTargetSelected(AddressSlot2, null);
                }
                if (State.SeventhRef == AddressSlot3)
                {
                    OnTargetSelected(AddressSlot3, null);
                }
                if (State.SeventhRef == AddressSlot4)
                {
                    OnTargetSelected(AddressSlot4, null);
                }
                if (State.SeventhRef == AddressSlot5)
                {
                    OnTargetSelected(AddressSlot5, null);
                }
                if (State.SeventhRef == AddressSlot6)
                {
                    OnTargetSelected(AddressSlot6, null);
                }
                if (State.SeventhRef == AddressSlot7)
                {
                    OnTargetSelected(AddressSlot7, null);
                }
                if (State.SeventhRef == AddressSlot8)
                {
                    OnTargetSelected(AddressSlot8, null);
                    // Only the eighth slot also sets the scroller from IndexP, where -1 hides it.
                    if (State.IndexP == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
            }
            // Runs after every branch, and also when no branch matched, so the calibration list
            // buttons always reflect its current selection.
            UpdateButtonStates(CalibrationList);
        }
        /// <summary>
        /// Sets each combo's selection to the position of its Tag's value in Constants.PeriodaCas.
        /// For example, a value at position 2 of that array selects item 2, and a value not in the
        /// array gives -1, which clears the selection. OnPeriodSelectionChanged is detached first
        /// so these programmatic changes do not reach it.
        /// </summary>
        private void SyncPeriodCombos()
        {
            for (int k = 0; k < PeriodComboBoxes.Count; k++)
            {
                PeriodComboBoxes[k].SelectionChanged -= OnPeriodSelectionChanged;
            }
            // The first two combos take their values from SYSTEMDATA fields; the later passes can
            // overwrite any combo whose Tag has another type.
            PeriodComboBoxes[0].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((SYSTEMDATA)PeriodComboBoxes[0].Tag).NejmensiPeriodaSekund);
            PeriodComboBoxes[1].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((SYSTEMDATA)PeriodComboBoxes[1].Tag).PeriodaArchivuSekund);
            for (int k = 0; k < PeriodComboBoxes.Count; k++)
            {
                // Combos tagged with ZARIZENIDATA take NejmensiPeriodaSekund from their own Tag.
                if (PeriodComboBoxes[k].Tag != null && PeriodComboBoxes[k].Tag is ZARIZENIDATA)
                {
                    PeriodComboBoxes[k].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((ZARIZENIDATA)PeriodComboBoxes[k].Tag).NejmensiPeriodaSekund);
                }
            }
            for (int k = 0; k < PeriodComboBoxes.Count; k++)
            {
                if (PeriodComboBoxes[k].Tag != null && PeriodComboBoxes[k].Tag is CITACPERIODAMERENIDATA)
                {
                    // The Tag is cast through CITACDATA to CITACPERIODAMERENIDATA before
                    // PeriodaMereniSekund is read.
                    PeriodComboBoxes[k].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((CITACPERIODAMERENIDATA)(CITACDATA)PeriodComboBoxes[k].Tag).PeriodaMereniSekund);
                }
            }
            for (int k = 0; k < PeriodComboBoxes.Count; k++)
            {
                // Re-attaches the handler. Removing an unattached handler does nothing, so each
                // combo ends with it attached once if it had it at most once before.
                PeriodComboBoxes[k].SelectionChanged += OnPeriodSelectionChanged;
            }
        }

        /// <summary>
        /// Scans the children of the tree's first root node. It collects the Adresa of every
        /// TLAKOVY_PREVODNIK_A or TLAKOVY_PREVODNIK_B node whose Bit_PORT equals k, then returns
        /// the lowest address from 1 to 10 not in that list. For example, taken addresses 1, 2 and
        /// 4 give 3. The tree must have at least one root node.
        /// </summary>
        private byte FindFreePort(ZARIZENIPORT k)
        {
            List<int> q = new List<int>();
            for (int @as = 0; @as < ParamTree.Nodes[0].Nodes.Count; @as++)
            {
                if (ParamTree.Nodes[0].Nodes[@as].Tag.Typ.In(TYP.TLAKOVY_PREVODNIK_A, TYP.TLAKOVY_PREVODNIK_B))
                {
                    if (((TLAKELGASDATA)ParamTree.Nodes[0].Nodes[@as].Tag).Bit_PORT == k)
                    {
                        // Duplicate addresses are harmless because Except compares the values as a
                        // set.
                        q.Add(((TLAKELGASDATA)ParamTree.Nodes[0].Nodes[@as].Tag).Adresa);
                    }
                }
            }
            // When all ten addresses are taken, the result is 0.
            byte @AddNr = Convert.ToByte(Enumerable.Range(1, 10).Except(q).FirstOrDefault());
            return @AddNr;
        }
        internal void UpdateAccessState()
        {
            // With fabric links present, the radio button is enabled. The status panel is shown
            // only in the WKR or Cas view modes and left as it was in any other mode; without
            // links, both are turned off.
            if (HasFabricLinks())
            {
                EnableRadio.IsEnabled = true;
                if (hostWindow.CurrentViewState == AppConstants.ViewMode.WKR || hostWindow.CurrentViewState == AppConstants.ViewMode.Cas)
                {
                    StatusPanel.Visibility = Visibility.Visible;
                }
            }
            else
            {
                EnableRadio.IsEnabled = false;
                StatusPanel.Visibility = Visibility.Collapsed;
            }
        }
    }
}
