/*
 * Switches the window to the parameter view chosen by a mode toggle, using one handler for every
 * toggle. It first hides all mode panels, then picks the single branch whose toggle is both
 * checked and the sender. That branch records the mode on host, clears the other toggles and shows
 * its own panel. Most branches rebuild their view from the shared selection object by replaying
 * the view's own handlers with the stored source, option or list index, so the user returns to the
 * earlier state. Lists filled here switch their edit buttons on or off by item count, and every
 * path ends by refreshing button states.
 */
namespace App
{
    public sealed partial class ParameterWindow : System.Windows.Window
    {
        /// <summary>
        /// Handles a check on any mode toggle. The sender must be a ToggleButton, because the cast
        /// below throws an InvalidCastException for any other type. The routed args are passed on
        /// only to the cubing replay; every other handler called here gets null.
        /// </summary>
        private void OnModeToggleChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Every mode sets the device type to DS2 before any panel or handler runs, so the
            // handlers replayed below see that type.
            selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS2;
            ((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked = true;
            // Start from a blank state: all mode panels, the content scroller and the placeholder
            // are hidden, and MainPanel is the default. A branch below then shows only what its
            // mode needs, so a panel from the previous mode cannot stay on screen.
            CubingPanel.Visibility = System.Windows.Visibility.Collapsed;
            GridLinePanel.Visibility = System.Windows.Visibility.Collapsed;
            CompValPanel.Visibility = System.Windows.Visibility.Collapsed;
            RdgPanel.Visibility = System.Windows.Visibility.Collapsed;
            SatPanel.Visibility = System.Windows.Visibility.Collapsed;
            CompCastPanel.Visibility = System.Windows.Visibility.Collapsed;
            GeoLokPanel.Visibility = System.Windows.Visibility.Collapsed;
            ImpUDalPanel.Visibility = System.Windows.Visibility.Collapsed;
            ArchivePanel.Visibility = System.Windows.Visibility.Collapsed;
            AuxPanel.Visibility = System.Windows.Visibility.Collapsed;
            ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
            PlaceholderLabel.Visibility = System.Windows.Visibility.Collapsed;
            MainPanel.Visibility = System.Windows.Visibility.Visible;
            IncPanel.Visibility = System.Windows.Visibility.Collapsed;
            SidePanel.Visibility = System.Windows.Visibility.Collapsed;
            DetailPanel.Visibility = System.Windows.Visibility.Collapsed;
            PreviewPanel.Visibility = System.Windows.Visibility.Collapsed;
            // Each test needs both the toggle's checked state and sender identity. Since the
            // sender can equal only one toggle, at most one branch runs. For example, a click on
            // ToggleThree fails the apply and cubing tests and enters the grid-line branch. A
            // sender matching no toggle leaves only MainPanel visible.
            bool isApply = ApplyToggle.IsChecked.GetValueOrDefault() && sender == ApplyToggle;
            if (isApply)
            {
                // The margin is not reset at the top, so it keeps the value from the last branch
                // that set it. This branch sets zero and the RDG branch sets a top margin of 10.
                ContentScroller.Margin = new System.Windows.Thickness(left: 0d, top: 0d, right: 0d, bottom: 0d);
                host.CurrentStartMode = DisplayMode.StartMode.MapInc;
                // Clear all toggles first and re-check this one afterwards. This order leaves it
                // checked even if the clearing call touches it. Every branch below repeats the
                // same pattern.
                ClearToggles();
                ApplyToggle.IsChecked = true;
                // The mode change is applied to currentObject before MainPanel is swapped for
                // IncPanel.
                OnModeChanged(currentObject);
                MainPanel.Visibility = System.Windows.Visibility.Collapsed;
                IncPanel.Visibility = System.Windows.Visibility.Visible;
                UpdatePreviewVisibility(System.Windows.Visibility.Visible);
            }
            else
            {
                bool isCubing = ToggleTwo.IsChecked.GetValueOrDefault() && sender == ToggleTwo;
                if (isCubing)
                {
                    // Cubing shows its panel together with ButtonBar. Several other branches
                    // collapse ButtonBar, so its state depends on the last mode that set it.
                    host.CurrentStartMode = DisplayMode.StartMode.MapCubing;
                    ClearToggles();
                    ToggleTwo.IsChecked = true;
                    CubingPanel.Visibility = System.Windows.Visibility.Visible;
                    ButtonBar.Visibility = System.Windows.Visibility.Visible;
                    // A null CubingSource means no earlier cubing choice is stored, so no replay
                    // happens and the panel stays in its default state.
                    if (selection.SelectedObject != null)
                    {
                        SectionButton_Click(selection.SelectedObject, e);
                    }
                }
                else
                {
                    bool isGridLine = ToggleThree.IsChecked.GetValueOrDefault() && sender == ToggleThree;
                    if (isGridLine)
                    {
                        // The add and special buttons are made visible here, but they may be
                        // hidden again further down when the parameter tree is read-only.
                        DeviceAddButton.Visibility = System.Windows.Visibility.Visible;
                        DeviceSpecialButton.Visibility = System.Windows.Visibility.Visible;
                        host.CurrentStartMode = DisplayMode.StartMode.MapGridLine;
                        ClearToggles();
                        ToggleThree.IsChecked = true;
                        GridLinePanel.Visibility = System.Windows.Visibility.Visible;
                        // The list is filled before the stored index is applied, so the index
                        // refers to the fresh items.
                        LoadDeviceQuantities();
                        ButtonBar.Visibility = System.Windows.Visibility.Collapsed;
                        // deviceList is shared window state that each list-based mode points at
                        // its own list. Modes that do not set it, such as the satellite view,
                        // leave the previous list in place.
                        deviceList = GridLineList;
                        // An index of -1 means nothing was selected, so the detail area stays
                        // hidden. Any other index shows the scroller and enables it.
                        if (selection.Index2 == -1)
                        {
                            ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        else
                        {
                            ContentScroller.Visibility = System.Windows.Visibility.Visible;
                            ContentScroller.IsEnabled = true;
                        }
                        GridLineList.SelectedIndex = selection.Index2;
                        // This reads SelectedIndex back from the list instead of using the stored
                        // value, so SelectedItem is only set when the list holds a selection.
                        if (GridLineList.SelectedIndex != -1)
                        {
                            GridLineList.SelectedItem = GridLineList.Items[GridLineList.SelectedIndex];
                        }
                        // All panels are collapsed before ApplyModePanels runs, so the second call
                        // works from a known empty state.
                        CollapseAllPanels();
                        ApplyModePanels();
                        // An empty list overrides the restored selection. For example, with a
                        // stored index of 2 and no items, the scroller is shown above and hidden
                        // again here. The empty label replaces the list, and all edit buttons,
                        // including add, are disabled.
                        if (GridLineList.Items.Count == 0)
                        {
                            ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                            GridLineEmptyLabel.Visibility = System.Windows.Visibility.Visible;
                            GridLineList.Visibility = System.Windows.Visibility.Collapsed;
                            GridLineEditButton.IsEnabled = false;
                            GridLineDeleteButton.IsEnabled = false;
                            GridLineUpButton.IsEnabled = false;
                            GridLineDownButton.IsEnabled = false;
                            DeviceAddButton.IsEnabled = false;
                        }
                        else
                        {
                            GridLineList.Visibility = System.Windows.Visibility.Visible;
                            GridLineEditButton.IsEnabled = true;
                            GridLineDeleteButton.IsEnabled = true;
                            GridLineUpButton.IsEnabled = true;
                            GridLineDownButton.IsEnabled = true;
                            DeviceAddButton.IsEnabled = true;
                        }
                        // The special button's enabled state comes from IsElcor3Restricted alone
                        // and does not depend on the item count.
                        DeviceSpecialButton.IsEnabled = IsElcor3Restricted();
                        // In read-only mode the add and special buttons are hidden outright,
                        // whatever their enabled state is.
                        if (host.IsTypeCode137(ParamTree))
                        {
                            DeviceAddButton.Visibility = System.Windows.Visibility.Collapsed;
                            DeviceSpecialButton.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        // The selection-changed handler is called with null args so the detail
                        // area matches the restored grid-line selection.
                        OnDeviceSelectionChanged(GridLineList, null);
                    }
                    else
                    {
                        bool isCompVal = ToggleFour.IsChecked.GetValueOrDefault() && sender == ToggleFour;
                        if (isCompVal)
                        {
                            host.CurrentStartMode = DisplayMode.StartMode.MapCompVal;
                            ClearToggles();
                            ToggleFour.IsChecked = true;
                            CompValPanel.Visibility = System.Windows.Visibility.Visible;
                            deviceList = ObjectList;
                            // OptionNumber values 1 to 6 each pick one option toggle and its own
                            // stored index. Any other value restores nothing, and the scroller
                            // stays hidden from the reset above. In each block the option handler
                            // runs first and the stored index is applied afterwards, so the index
                            // refers to the list as that handler leaves it.
                            if (selection.Index5 == 1)
                            {
                                OnOptionChecked2(OptionOneToggle, null);
                                ObjectList.SelectedIndex = selection.Index9;
                                if (ObjectList.SelectedIndex != -1)
                                {
                                    ObjectList.SelectedItem = ObjectList.Items[ObjectList.SelectedIndex];
                                }
                                // Scroller visibility follows the stored index, not the
                                // SelectedIndex the list ended up with. The five blocks below
                                // repeat this pattern for options two to six.
                                if (selection.Index9 == -1)
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                else
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                    ContentScroller.IsEnabled = true;
                                }
                            }
                            if (selection.Index5 == 2)
                            {
                                OnOptionChecked2(OptionTwoToggle, null);
                                ObjectList.SelectedIndex = selection.Index10;
                                if (ObjectList.SelectedIndex != -1)
                                {
                                    ObjectList.SelectedItem = ObjectList.Items[ObjectList.SelectedIndex];
                                }
                                if (selection.Index10 == -1)
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                else
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                    ContentScroller.IsEnabled = true;
                                }
                            }
                            if (selection.Index5 == 3)
                            {
                                OnOptionChecked2(OptionThreeToggle, null);
                                ObjectList.SelectedIndex = selection.Index11;
                                if (ObjectList.SelectedIndex != -1)
                                {
                                    ObjectList.SelectedItem = ObjectList.Items[ObjectList.SelectedIndex];
                                }
                                if (selection.Index11 == -1)
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                else
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                    ContentScroller.IsEnabled = true;
                                }
                            }
                            if (selection.Index5 == 4)
                            {
                                OnOptionChecked2(OptionFourToggle, null);
                                ObjectList.SelectedIndex = selection.Index12;
                                if (ObjectList.SelectedIndex != -1)
                                {
                                    ObjectList.SelectedItem = ObjectList.Items[ObjectList.SelectedIndex];
                                }
                                if (selection.Index12 == -1)
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                else
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                    ContentScroller.IsEnabled = true;
                                }
                            }
                            if (selection.Index5 == 5)
                            {
                                OnOptionChecked2(OptionFiveToggle, null);
                                ObjectList.SelectedIndex = selection.Index13;
                                if (ObjectList.SelectedIndex != -1)
                                {
                                    ObjectList.SelectedItem = ObjectList.Items[ObjectList.SelectedIndex];
                                }
                                if (selection.Index13 == -1)
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                else
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                    ContentScroller.IsEnabled = true;
                                }
                            }
                            if (selection.Index5 == 6)
                            {
                                OnOptionChecked2(OptionSixToggle, null);
                                ObjectList.SelectedIndex = selection.Index14;
                                if (ObjectList.SelectedIndex != -1)
                                {
                                    ObjectList.SelectedItem = ObjectList.Items[ObjectList.SelectedIndex];
                                }
                                if (selection.Index14 == -1)
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                else
                                {
                                    ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                    ContentScroller.IsEnabled = true;
                                }
                            }
                            // This runs whatever option was restored, or none, so the detail area
                            // matches ObjectList's current selection.
                            OnObjectListSelectionChanged(ObjectList, null);
                        }
                        else
                        {
                            bool isRdg = ToggleFive.IsChecked.GetValueOrDefault() && sender == ToggleFive;
                            if (isRdg)
                            {
                                // The RDG view uses a top margin of 10 on the scroller, and that
                                // margin stays until a later mode changes it.
                                ContentScroller.Margin = new System.Windows.Thickness(left: 0d, top: 10d, right: 0d, bottom: 0d);
                                host.CurrentStartMode = DisplayMode.StartMode.MapRDG;
                                // The stored connection type is replayed before host rebuilds the
                                // RDG view, so the view is built for that type. When nothing was
                                // stored, the replay is skipped.
                                if (selection.SelectedDevice != null)
                                {
                                    OnConnectionTypeChecked(selection.SelectedDevice, null);
                                }
                                host.UpdateVisibilityForSelection(this);
                                ClearToggles();
                                ToggleFive.IsChecked = true;
                                RdgPanel.Visibility = System.Windows.Visibility.Visible;
                                // The add button is updated only after the RDG panel is visible
                                // and the view has been rebuilt.
                                UpdateAddButton();
                            }
                            else
                            {
                                bool isSat = ToggleSix.IsChecked.GetValueOrDefault() && sender == ToggleSix;
                                if (isSat)
                                {
                                    // The satellite view only switches mode and shows its panel.
                                    // It restores no selection and does not touch deviceList or
                                    // the scroller.
                                    host.CurrentStartMode = DisplayMode.StartMode.MapSat;
                                    ClearToggles();
                                    ToggleSix.IsChecked = true;
                                    SatPanel.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    bool isCompCast = ToggleSeven.IsChecked.GetValueOrDefault() && sender == ToggleSeven;
                                    if (isCompCast)
                                    {
                                        host.CurrentStartMode = DisplayMode.StartMode.MapCompCast;
                                        ClearToggles();
                                        ToggleSeven.IsChecked = true;
                                        CompCastPanel.Visibility = System.Windows.Visibility.Visible;
                                        // The stored type source is replayed so the panel shows
                                        // the earlier type choice.
                                        OnTypeChecked(selection.SelectedGroup, null);
                                        // The archive period is looked up by value in PeriodaCas.
                                        // The resulting position then selects the matching name in
                                        // TxtPolePeriodaArchivu, so the two arrays must stay in
                                        // the same order. The stored period must be one of the
                                        // PeriodaCas values, because otherwise IndexOf returns -1
                                        // and indexing the name array with it throws.
                                        int periodIndex = System.Array.IndexOf<ushort>(array: Telves.Comms.Core.Constants.PeriodaCas, value: ParamTree.SystemData.PeriodaArchivuSekund);
                                        // The period label is built from the data-label resource,
                                        // the localized period name and two strings fetched from
                                        // StringTable on either side of it.
                                        ArchivePeriodText.Text = CommonCore.Properties.Resources.sA_Datovy + StringTable.Get(-434671589) + Telves.Comms.Core.ResourceString.GetString(name: Telves.Comms.Core.Constants.TxtPolePeriodaArchivu[periodIndex]) + StringTable.Get(-434671600);
                                    }
                                    else
                                    {
                                        bool isGeoLok = ToggleEight.IsChecked.GetValueOrDefault() && sender == ToggleEight;
                                        if (isGeoLok)
                                        {
                                            host.CurrentStartMode = DisplayMode.StartMode.MapCompGeoLok;
                                            ClearToggles();
                                            ToggleEight.IsChecked = true;
                                            GeoLokPanel.Visibility = System.Windows.Visibility.Visible;
                                            // Each time this mode opens, group mode is forced to 1
                                            // with GroupToggle checked. Because GroupMode is set
                                            // just before the test, OnGroupChecked runs on every
                                            // entry, with GroupItemList as the device list.
                                            GroupToggle.IsChecked = true;
                                            selection.Index6 = 1;
                                            deviceList = GroupItemList;
                                            if (selection.Index6 == 1)
                                            {
                                                OnGroupChecked(GroupToggle, null);
                                            }
                                        }
                                        else
                                        {
                                            bool isImpUDal = ToggleNine.IsChecked.GetValueOrDefault() && sender == ToggleNine;
                                            if (isImpUDal)
                                            {
                                                host.CurrentStartMode = DisplayMode.StartMode.MapCompImpUDal;
                                                ClearToggles();
                                                ToggleNine.IsChecked = true;
                                                // The scroller, empty label and list are all hidden
                                                // before filling. The item count below then decides
                                                // which of them becomes visible.
                                                ImpUDalPanel.Visibility = System.Windows.Visibility.Visible;
                                                SetpointPanel2.Visibility = System.Windows.Visibility.Visible;
                                                ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                                SetpointEmptyLabel.Visibility = System.Windows.Visibility.Collapsed;
                                                SetpointList.Visibility = System.Windows.Visibility.Collapsed;
                                                deviceList = SetpointList;
                                                // The setpoint list is refilled through the
                                                // quaternary filter before its count is checked, so
                                                // the buttons reflect the current contents.
                                                FillListByQuaternaryFilter(SetpointList);
                                                ButtonBar.Visibility = System.Windows.Visibility.Collapsed;
                                                // With no items, the empty label replaces the list
                                                // and edit, delete, move and copy are disabled. With
                                                // items, the list and scroller are shown and all
                                                // five buttons are enabled.
                                                if (SetpointList.Items.Count == 0)
                                                {
                                                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                                    SetpointEmptyLabel.Visibility = System.Windows.Visibility.Visible;
                                                    SetpointList.Visibility = System.Windows.Visibility.Collapsed;
                                                    SetpointEditButton.IsEnabled = false;
                                                    SetpointDeleteButton.IsEnabled = false;
                                                    SetpointUpButton.IsEnabled = false;
                                                    SetpointDownButton.IsEnabled = false;
                                                    SetpointCopyButton.IsEnabled = false;
                                                }
                                                else
                                                {
                                                    ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                                    SetpointEmptyLabel.Visibility = System.Windows.Visibility.Collapsed;
                                                    SetpointList.Visibility = System.Windows.Visibility.Visible;
                                                    SetpointEditButton.IsEnabled = true;
                                                    SetpointDeleteButton.IsEnabled = true;
                                                    SetpointUpButton.IsEnabled = true;
                                                    SetpointDownButton.IsEnabled = true;
                                                    SetpointCopyButton.IsEnabled = true;
                                                }
                                                // Here scroller visibility follows the item count,
                                                // not the stored index. The index is applied without
                                                // the SelectedItem step used in the grid-line and
                                                // option branches.
                                                SetpointList.SelectedIndex = selection.Index7;
                                            }
                                            else
                                            {
                                                bool isArchive = ToggleTen.IsChecked.GetValueOrDefault() && sender == ToggleTen;
                                                if (isArchive)
                                                {
                                                    host.CurrentStartMode = DisplayMode.StartMode.MapArchive;
                                                    ClearToggles();
                                                    ToggleTen.IsChecked = true;
                                                    ArchivePanel.Visibility = System.Windows.Visibility.Visible;
                                                    // CollapseAllPanels runs after ArchivePanel is made
                                                    // visible.
                                                    CollapseAllPanels();
                                                    // When the archive is locked, the edit panel is
                                                    // hidden. This method never makes it visible again.
                                                    if (host.IsTypeCode134(ParamTree))
                                                    {
                                                        ArchiveEditPanel.Visibility = System.Windows.Visibility.Collapsed;
                                                    }
                                                    // ArchiveSource is compared by reference against
                                                    // each source toggle, and the matching one is
                                                    // replayed through OnSourceChecked. If it matches
                                                    // none, for example when it is null, no source
                                                    // handler runs and the scroller stays hidden.
                                                    if (selection.SelectedValue == SelectionToggle)
                                                    {
                                                        OnSourceChecked(SelectionToggle, null);
                                                    }
                                                    if (selection.SelectedValue == ExtraToggle)
                                                    {
                                                        OnSourceChecked(ExtraToggle, null);
                                                    }
                                                    if (selection.SelectedValue == SetpointToggle)
                                                    {
                                                        OnSourceChecked(SetpointToggle, null);
                                                    }
                                                    if (selection.SelectedValue == ObjectToggle)
                                                    {
                                                        OnSourceChecked(ObjectToggle, null);
                                                    }
                                                    if (selection.SelectedValue == DataToggle)
                                                    {
                                                        OnSourceChecked(DataToggle, null);
                                                    }
                                                    if (selection.SelectedValue == SmsCtrToggle)
                                                    {
                                                        OnSourceChecked(SmsCtrToggle, null);
                                                    }
                                                    if (selection.SelectedValue == SmsTextToggle)
                                                    {
                                                        OnSourceChecked(SmsTextToggle, null);
                                                    }
                                                    if (selection.SelectedValue == StatisticsToggle)
                                                    {
                                                        OnSourceChecked(StatisticsToggle, null);
                                                        // Only the fifth source also sets the scroller from
                                                        // a stored index, with -1 meaning nothing was
                                                        // selected.
                                                        if (selection.Index8 == -1)
                                                        {
                                                            ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                                                        }
                                                        else
                                                        {
                                                            ContentScroller.Visibility = System.Windows.Visibility.Visible;
                                                            ContentScroller.IsEnabled = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This runs after every branch, and also when no branch matched. It always passes
            // SetpointList, whatever mode was chosen.
            UpdateButtonStates(SetpointList);
        }
    }
}
