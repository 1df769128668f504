/*
 * Switches the parameter editor between its tab views and keeps a few helper views in step.
 * OnTabChecked first collapses every section and shows MainGrid50. It then looks at the toggle
 * that raised the event, sets the host window's display mode and shows that tab's panel. Where
 * editState holds a saved list index or object, it replays it so the list selection and detail
 * area reopen as they were. RefreshPeriodComboBoxes fills the period combo boxes from the data
 * objects in their Tag, and FindFreeDeviceAddress picks the lowest free device address on a port.
 * UpdateSummaryVisibility enables the summary controls when HasBothFabrics returns true.
 */
using CommonCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// k is the toggle that raised the event, and q is passed on to one replayed handler. Each
        /// branch below tests k by reference against one toggle, so only the branch for that
        /// control shows its panel.
        /// </summary>
        private void OnTabChecked(object k, RoutedEventArgs q)
        {
            // Clears the data source choice on every tab switch, before the branch for the new tab
            // runs.
            editState.DataSource = CommonParam.TYP_DS.None;
            // A direct cast, so a sender that is not a ToggleButton throws InvalidCastException
            // before any visibility changes.
            ToggleButton toggleButton = (ToggleButton)k;
            // Keeps the sender checked so the IsChecked == true test in its branch below holds.
            toggleButton.IsChecked = true;
            // Every section is collapsed here and MainGrid50 is made visible as the default. Each
            // branch then reveals only its own panel, and a sender that matches no branch leaves
            // just MainGrid50 showing.
            LayoutGrid52.Visibility = Visibility.Collapsed;
            DevicePanel.Visibility = Visibility.Collapsed;
            ChannelPanel.Visibility = Visibility.Collapsed;
            ArchivePanel.Visibility = Visibility.Collapsed;
            AlarmPanel.Visibility = Visibility.Collapsed;
            LayoutGrid109.Visibility = Visibility.Collapsed;
            LayoutGrid136.Visibility = Visibility.Collapsed;
            ItemsPanel.Visibility = Visibility.Collapsed;
            FilterPanel.Visibility = Visibility.Collapsed;
            LayoutGrid141.Visibility = Visibility.Collapsed;
            ScrollArea.Visibility = Visibility.Collapsed;
            FieldLabel185.Visibility = Visibility.Collapsed;
            MainGrid50.Visibility = Visibility.Visible;
            ConfigPanel.Visibility = Visibility.Collapsed;
            Panel188.Visibility = Visibility.Collapsed;
            HeaderPanel.Visibility = Visibility.Collapsed;
            Panel34.Visibility = Visibility.Collapsed;

            // The first tab resets the ScrollArea margin, which the archive tab sets to 10 at the
            // top. It refreshes the view for SelectedObject and swaps MainGrid50 for ConfigPanel.
            if (k == ComponentToggleOne && ComponentToggleOne.IsChecked == true)
            {
                ScrollArea.Margin = new Thickness(0, 0, 0, 0);
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.MainSettings;
                // In each branch the sender is checked again right after ResetComponentToggles, so
                // it stays selected whatever that reset did to it.
                ResetComponentToggles();
                ComponentToggleOne.IsChecked = true;
                RefreshForObject(SelectedObject);
                MainGrid50.Visibility = Visibility.Collapsed;
                ConfigPanel.Visibility = Visibility.Visible;
                SetSectionVisibility(Visibility.Visible);
            }
            // The second tab shows LayoutGrid52 and ContentScroller51. It replays a click on the
            // setup item saved in Object1 and passes on this event's arguments, so the last item
            // reopens.
            if (k == ComponentToggleTwo && ComponentToggleTwo.IsChecked == true)
            {
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.ZservisniData;
                ResetComponentToggles();
                ComponentToggleTwo.IsChecked = true;
                LayoutGrid52.Visibility = Visibility.Visible;
                // ContentScroller51 is not in the reset list above, so its visibility carries over
                // between tabs. The third and ninth tabs collapse it explicitly.
                ContentScroller51.Visibility = Visibility.Visible;
                if (editState.Object1 != null)
                {
                    OnSetupItemClick(editState.Object1, q);
                }
            }
            if (k == ComponentToggleThree && ComponentToggleThree.IsChecked == true)
            {
                // Both buttons are made visible again here because the type D check below can
                // collapse them, and nothing else in this method shows them again.
                ActionButton77.Visibility = Visibility.Visible;
                ActionButton78.Visibility = Visibility.Visible;
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.PeriodaMereni;
                ResetComponentToggles();
                ComponentToggleThree.IsChecked = true;
                DevicePanel.Visibility = Visibility.Visible;
                // The device list is filled before the saved index is applied, so the index refers
                // to the freshly loaded items.
                LoadAnalogItems();
                ContentScroller51.Visibility = Visibility.Collapsed;
                // activeList records which list the current tab's actions work on. The channel,
                // eighth and ninth tabs set it to their own lists.
                activeList = DeviceList;
                // SelectedIndex2 is the saved list index, and -1 means nothing was selected, so there is no
                // detail area to show.
                if (editState.SelectedIndex2 == -1)
                {
                    ScrollArea.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ScrollArea.Visibility = Visibility.Visible;
                    ScrollArea.IsEnabled = true;
                }
                // A saved value of -1 clears the selection. For example, a saved 2 selects
                // Items[2] through the next line as well.
                DeviceList.SelectedIndex = editState.SelectedIndex2;
                if (DeviceList.SelectedIndex != -1)
                {
                    DeviceList.SelectedItem = DeviceList.Items[DeviceList.SelectedIndex];
                }
                // Panels are collapsed and warning panels shown only after the selection is
                // restored.
                CollapseAllPanels();
                ShowWarningPanels();
                // An empty list overrides the ScrollArea choice made from the saved index. It
                // hides the list and detail area, shows DeviceEmptyText and disables
                // ActionButton73 to ActionButton77.
                if (DeviceList.Items.Count == 0)
                {
                    ScrollArea.Visibility = Visibility.Collapsed;
                    DeviceEmptyText.Visibility = Visibility.Visible;
                    DeviceList.Visibility = Visibility.Collapsed;
                    ActionButton73.IsEnabled = false;
                    ActionButton74.IsEnabled = false;
                    ActionButton75.IsEnabled = false;
                    ActionButton76.IsEnabled = false;
                    ActionButton77.IsEnabled = false;
                }
                else
                {
                    DeviceList.Visibility = Visibility.Visible;
                    ActionButton73.IsEnabled = true;
                    ActionButton74.IsEnabled = true;
                    ActionButton75.IsEnabled = true;
                    ActionButton76.IsEnabled = true;
                    ActionButton77.IsEnabled = true;
                }
                // ActionButton78 depends only on HasValidCounterSetup, whether or not the list is
                // empty.
                ActionButton78.IsEnabled = HasValidCounterSetup();
                // For a type D tree both extra buttons are hidden, even though one of them may
                // have been enabled above.
                if(hostWindow.IsTypeD(Tree) == true)
                {
                    ActionButton77.Visibility = Visibility.Collapsed;
                    ActionButton78.Visibility = Visibility.Collapsed;
                }
                // Calls the selection handler directly with null arguments, so the detail area
                // matches the restored selection.
                OnAnalogListSelectionChanged(DeviceList, null);
            }
            // The channel tab restores the open sub-tab and then that sub-tab's own list index.
            if (k == ChannelTab && ChannelTab.IsChecked == true)
            {
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.ElektroEm;
                ResetComponentToggles();
                ChannelTab.IsChecked = true;
                ChannelPanel.Visibility = Visibility.Visible;
                activeList = ChannelList;

                // SelectedIndex5 records which channel sub-tab (1 to 6) was open, and each sub-tab has its
                // own saved index (SelectedIndex9 to SelectedIndex14). For any other SelectedIndex5 value no sub-tab is opened, and
                // ScrollArea stays collapsed from the reset above.
                if (editState.SelectedIndex5 == 1)
                {
                    // The sub-tab is opened before the list index is set. For example,
                    // SelectedIndex5 = 3 opens ChannelTabThree and then selects the index saved in
                    // SelectedIndex11.
                    OnSubMenuClick(ChannelTabOne, null);

                    ChannelList.SelectedIndex = editState.SelectedIndex9;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }

                    if (editState.SelectedIndex9 == -1)
                    {
                        ScrollArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ScrollArea.Visibility = Visibility.Visible;
                        ScrollArea.IsEnabled = true;
                    }
                }
                if (editState.SelectedIndex5 == 2)
                {
                    OnSubMenuClick(ChannelTabTwo, null);

                    ChannelList.SelectedIndex = editState.SelectedIndex10;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }
                    if (editState.SelectedIndex10 == -1)
                    {
                        ScrollArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ScrollArea.Visibility = Visibility.Visible;
                        ScrollArea.IsEnabled = true;
                    }
                }
                if (editState.SelectedIndex5 == 3)
                {
                    OnSubMenuClick(ChannelTabThree, null);

                    ChannelList.SelectedIndex = editState.SelectedIndex11;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }
                    if (editState.SelectedIndex11 == -1)
                    {
                        ScrollArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ScrollArea.Visibility = Visibility.Visible;
                        ScrollArea.IsEnabled = true;
                    }
                }
                if (editState.SelectedIndex5 == 4)
                {
                    OnSubMenuClick(ChannelTabFour, null);

                    ChannelList.SelectedIndex = editState.SelectedIndex12;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }
                    if (editState.SelectedIndex12 == -1)
                    {
                        ScrollArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ScrollArea.Visibility = Visibility.Visible;
                        ScrollArea.IsEnabled = true;
                    }
                }
                if (editState.SelectedIndex5 == 5)
                {
                    OnSubMenuClick(ChannelTabFive, null);

                    ChannelList.SelectedIndex = editState.SelectedIndex13;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }
                    if (editState.SelectedIndex13 == -1)
                    {
                        ScrollArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ScrollArea.Visibility = Visibility.Visible;
                        ScrollArea.IsEnabled = true;
                    }
                }
                if (editState.SelectedIndex5 == 6)
                {
                    OnSubMenuClick(ChannelTabSix, null);

                    ChannelList.SelectedIndex = editState.SelectedIndex14;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }
                    if (editState.SelectedIndex14 == -1)
                    {
                        ScrollArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ScrollArea.Visibility = Visibility.Visible;
                        ScrollArea.IsEnabled = true;
                    }
                }

                // Runs even when no sub-tab was restored, so the channel details are refreshed for
                // whatever selection ChannelList now has.
                OnObjectListSelectionChanged(ChannelList, null);
            }

            // The archive tab gives ScrollArea a top margin of 10. It replays the comm port saved
            // in Object3 before the host window updates detail visibility, then resets the toggles
            // and shows ArchivePanel.
            if (k == ArchiveTab && ArchiveTab.IsChecked == true)
            {
                ScrollArea.Margin = new Thickness(0, 10, 0, 0);
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.Alarms;
                if (editState.Object3 != null)
                {
                    OnCommPortClick(editState.Object3, null);
                }
                // Runs after the comm port replay, so the host sees the port that was just
                // restored.
                hostWindow.UpdateDetailVisibility(this);

                ResetComponentToggles();
                ArchiveTab.IsChecked = true;
                ArchivePanel.Visibility = Visibility.Visible;
                UpdateRefreshVisibility();
            }
            // The alarm tab only switches the display mode and shows AlarmPanel. It restores no
            // selection.
            if (k == AlarmTab && AlarmTab.IsChecked == true)
            {
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.Limits;
                ResetComponentToggles();
                AlarmTab.IsChecked = true;
                AlarmPanel.Visibility = Visibility.Visible;
            }
            // This tab replays the data source saved in Object4, passing it on even when it is
            // null, unlike the Object1 and Object3 replays.
            if (k == ComponentToggleSeven && ComponentToggleSeven.IsChecked == true)
            {
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.Settings_Signals_Out;
                ResetComponentToggles();
                ComponentToggleSeven.IsChecked = true;
                LayoutGrid109.Visibility = Visibility.Visible;
                OnDataSourceSelected(editState.Object4, null);
                // Finds the archive period's position in Constants.PeriodaCas. The same index then
                // picks the label from TxtPolePeriodaArchivu, so the two must line up entry for
                // entry. A period missing from PeriodaCas gives -1, and the lookup on the next
                // line then throws.
                int Index_setting = Array.IndexOf(Constants.PeriodaCas, Tree.SystemData.PeriodaArchivuSekund);
                // The text is the resource prefix followed by the period label in single quotes.
                InfoText112.Text = CommonCore.Properties.Resources.sA_Datovy + " '" + ResourceString.GetString(Constants.TxtPolePeriodaArchivu[Index_setting]) + "'";
            }
            // The eighth tab always checks FilterToggle137 and shows its source through
            // OnAltSourceChecked, with ItemList139 as the active list.
            if (k == ComponentToggleEight && ComponentToggleEight.IsChecked == true)
            {
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.Settings_Heat;
                ResetComponentToggles();
                ComponentToggleEight.IsChecked = true;
                LayoutGrid136.Visibility = Visibility.Visible;
                FilterToggle137.IsChecked = true;
                // This tab always reopens on the FilterToggle137 source, and SelectedIndex6 records that
                // choice.
                editState.SelectedIndex6 = 1;
                activeList = ItemList139;
                if(editState.SelectedIndex6 == 1)
                {
                    OnAltSourceChecked(FilterToggle137, null);
                }
            }
            // The ninth tab fills ItemList through FillTypeSeventyList. It then shows either the
            // list and detail area, or InfoText146 with the five action buttons disabled.
            if (k == ComponentToggleNine && ComponentToggleNine.IsChecked == true)
            {
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.Settings_ComBus;
                ResetComponentToggles();
                ComponentToggleNine.IsChecked = true;
                ItemsPanel.Visibility = Visibility.Visible;
                ItemToolbar.Visibility = Visibility.Visible;
                // The detail area, hint text and list are hidden before filling, and then set
                // again from the item count.
                ScrollArea.Visibility = Visibility.Collapsed;
                InfoText146.Visibility = Visibility.Collapsed;
                ItemList.Visibility = Visibility.Collapsed;
                activeList = ItemList;
                FillTypeSeventyList(ItemList);
                ContentScroller51.Visibility = Visibility.Collapsed;
                if(ItemList.Items.Count == 0)
                {
                    ScrollArea.Visibility = Visibility.Collapsed;
                    InfoText146.Visibility = Visibility.Visible;
                    ItemList.Visibility = Visibility.Collapsed;
                    ActionButton148.IsEnabled = false;
                    ActionButton149.IsEnabled = false;
                    ActionButton150.IsEnabled = false;
                    ActionButton151.IsEnabled = false;
                    ActionButton152.IsEnabled = false;
                }
                else
                {
                    ScrollArea.Visibility = Visibility.Visible;
                    InfoText146.Visibility = Visibility.Collapsed;
                    ItemList.Visibility = Visibility.Visible;
                    ActionButton148.IsEnabled = true;
                    ActionButton149.IsEnabled = true;
                    ActionButton150.IsEnabled = true;
                    ActionButton151.IsEnabled = true;
                    ActionButton152.IsEnabled = true;
                }

                // The saved index is applied after the list is filled and after the empty or
                // non-empty layout is chosen.
                ItemList.SelectedIndex = editState.SelectedIndex7;
            }

            // The tenth tab shows FilterPanel and collapses the detail panels, then replays the
            // object type option saved in Object7.
            if (k == ComponentToggleTen && ComponentToggleTen.IsChecked == true)
            {
                hostWindow.DisplayModeSetting = ViewModes.DisplayMode.Settings_Cooling;
                ResetComponentToggles();
                ComponentToggleTen.IsChecked = true;
                FilterPanel.Visibility = Visibility.Visible;
                CollapseAllPanels();
                // The badge is hidden only for a type C tree. For other types it keeps its current
                // visibility, because nothing here shows it.
                if (hostWindow.IsTypeC(Tree) == true)
                {
                    FilterHintBadge.Visibility = Visibility.Collapsed;
                }
                // Object7 holds the last chosen option control and is compared by reference. If it is
                // null or unmatched, no option is replayed.
                if (editState.Object7 == (object)FilterOptionOne)
                {
                    OnObjectTypeChecked(FilterOptionOne, null);
                }
                if (editState.Object7 == (object)ComponentToggleEleven)
                {
                    OnObjectTypeChecked(ComponentToggleEleven, null);
                }
                if (editState.Object7 == (object)FilterOptionThree)
                {
                    OnObjectTypeChecked(FilterOptionThree, null);
                }
                if (editState.Object7 == (object)FilterOptionFour)
                {
                    OnObjectTypeChecked(FilterOptionFour, null);
                }
                if (editState.Object7 == (object)FilterOptionFive)
                {
                    OnObjectTypeChecked(FilterOptionFive, null);
                }
                if (editState.Object7 == (object)FilterOptionSix)
                {
                    OnObjectTypeChecked(FilterOptionSix, null);
                }
                if (editState.Object7 == (object)FilterOptionSeven)
                {
                    OnObjectTypeChecked(FilterOptionSeven, null);
                }
                // Only FilterOptionEight has a saved index (SelectedIndex8) that decides whether the detail
                // area is shown here.
                if (editState.Object7 == (object)FilterOptionEight)
                {
                    OnObjectTypeChecked(FilterOptionEight, null);
                    // A saved -1 keeps the detail area hidden. Any other value shows and enables
                    // it.
                    if (editState.SelectedIndex8 == -1)
                    {
                        ScrollArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ScrollArea.Visibility = Visibility.Visible;
                        ScrollArea.IsEnabled = true;
                    }
                }
            }
            // Always runs with ItemList, whichever tab was chosen, including when no branch
            // matched.
            UpdateButtonStates(ItemList);
        }

        /// <summary>
        /// Moves each period combo box to the position of its Tag object's period in
        /// Constants.PeriodaCas. For example, a period equal to PeriodaCas[3] selects item 3, and a
        /// period not in the array gives -1, which clears the selection.
        /// </summary>
        private void RefreshPeriodComboBoxes()
        {
            // The handler is detached first so these programmatic index changes do not raise
            // OnPeriodSelectionChanged. The last loop attaches it again once per box.
            for (int i = 0; i < ChoiceBoxes.Count; i++)
            {
                ChoiceBoxes[i].SelectionChanged -= OnPeriodSelectionChanged;
            }
            // Boxes 0 and 1 must carry SYSTEMDATA in Tag, or the direct cast throws. Box 0 shows
            // the smallest period and box 1 the archive period.
            ChoiceBoxes[0].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)ChoiceBoxes[0].Tag).NejmensiPeriodaSekund);
            ChoiceBoxes[1].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)ChoiceBoxes[1].Tag).PeriodaArchivuSekund);

            for (int i = 0; i < ChoiceBoxes.Count; i++)
            {
                // Only boxes whose Tag is device data are set here, to the device's smallest
                // period.
                if (ChoiceBoxes[i].Tag != null && ChoiceBoxes[i].Tag is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)
                {
                    ChoiceBoxes[i].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)ChoiceBoxes[i].Tag).NejmensiPeriodaSekund);
                }
            }

            for (int i = 0; i < ChoiceBoxes.Count; i++)
            {
                // Boxes bound to counter period data show its measurement period.
                if (ChoiceBoxes[i].Tag != null && ChoiceBoxes[i].Tag is CITACPERIODAMERENIDATA)
                {
                    // The Tag passes through a cast to CITACDATA before the cast to
                    // CITACPERIODAMERENIDATA, which reads PeriodaMereniSekund.
                    ChoiceBoxes[i].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((CITACPERIODAMERENIDATA)(CITACDATA)ChoiceBoxes[i].Tag).PeriodaMereniSekund);
                }
            }

            for (int i = 0; i < ChoiceBoxes.Count; i++)
            {
                ChoiceBoxes[i].SelectionChanged += OnPeriodSelectionChanged;
            }
        }
        /// <summary>
        /// Collects the addresses used by the first root node's internal and external M-Bus
        /// children on port k. It returns the lowest of 1 to 10 not among them. For example, used
        /// addresses 1, 2 and 4 give 3.
        /// </summary>
        private byte FindFreeDeviceAddress(Telves.Comms.Core.Enums.ZARIZENIPORT k)
        {
            List<int> q = new List<int>();
            for (int i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
            {

                // Devices of other types, or on another port, do not take up an address.
                if ((Tree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.TLAKELG_MBUSINTERNAL || Tree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.TLAKELG_MBUSEXTERNAL)
                    && ((ZARIZENIDATA)(object)Tree.Nodes[0].Nodes[i].Tag).Bit_PORT == k)
                {
                    // The address comes through casts to TLAKELGASDATA and then DISPLAYDATA.
                    q.Add(((DISPLAYDATA)(TLAKELGASDATA)(object)Tree.Nodes[0].Nodes[i].Tag).Adresa);
                }
            }
            // If all ten addresses are taken, the result is 0.
            return Convert.ToByte(Enumerable.Range(1, 10).Except(q).FirstOrDefault());
        }
        /// <summary>
        /// The mode radio is enabled only when HasBothFabrics returns true. Panel182 is shown only
        /// when, in addition, the access level is AddCom6 or EditCom6.
        /// </summary>
        internal void UpdateSummaryVisibility()
        {
            var result = HasBothFabrics();
            if (result)
            {
                ModeRadio184.IsEnabled = true;
                // For other access levels Panel182 keeps its current visibility, because this
                // branch neither shows nor hides it.
                if(hostWindow.CurrentAccess == ViewModes.AccessLevel.AddCom6 || hostWindow.CurrentAccess == ViewModes.AccessLevel.EditCom6)
                {
                    Panel182.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // Without both fabrics, the radio is disabled and the panel is collapsed whatever
                // the access level.
                ModeRadio184.IsEnabled = false;
                Panel182.Visibility = Visibility.Collapsed;
            }
        }
    }
}
