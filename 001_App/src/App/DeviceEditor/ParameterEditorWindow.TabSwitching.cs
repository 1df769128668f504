/*
 * Switches the parameter editor between its modes when a mode toggle is checked, and holds two
 * helpers for archive period combo boxes and free address lookup. OnTabChecked first collapses the
 * panels it manages, then runs the branch whose toggle is the sender. That branch sets
 * presenter.Screen, calls CreateDefinitions, shows the mode's panel and restores the selection
 * kept in displayContext by replaying the matching click or selection handler. ApplySavedPeriods
 * selects, in each archive combo, the item whose integer Tag equals a period held on the combo's
 * own Tag object. FindFreeAddress returns the lowest address from 1 to 10 not used by a node of
 * the requested address kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.DeviceEditor
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Handler shared by all mode toggles. Each branch below tests both IsChecked and sender,
        /// so only the branch for the toggle that raised the event runs. A sender that matches no
        /// toggle still gets the reset below and the final UpdateListState call.
        /// </summary>
        private void OnTabChecked(object sender, RoutedEventArgs e)
        {
            // Kept in a field so other code can tell which mode is current.
            selectedToggle = (ToggleButton)sender;

            ((ToggleButton)sender).IsChecked = true;

            // Reset step: every mode panel is collapsed here so that only the branch below
            // re-shows its own panel. ScrollViewer014 is not reset, so it keeps whatever the last
            // mode left.
            Grid015.Visibility = Visibility.Collapsed;
            DevicePanel.Visibility = Visibility.Collapsed;
            ChannelPanel.Visibility = Visibility.Collapsed;

            AlarmPanel.Visibility = Visibility.Collapsed;
            Grid072.Visibility = Visibility.Collapsed;
            Grid073.Visibility = Visibility.Collapsed;

            Grid098.Visibility = Visibility.Collapsed;
            Grid105.Visibility = Visibility.Collapsed;
            ExtraPanel.Visibility = Visibility.Collapsed;

            DetailsPanel.Visibility = Visibility.Collapsed;
            ContentScroller.Visibility = Visibility.Collapsed;
            Label217.Visibility = Visibility.Collapsed;
            // Grid013 is visible by default for every mode; only the Basic branch hides it again.
            Grid013.Visibility = Visibility.Visible;
            BottomPanel.Visibility = Visibility.Collapsed;
            DetailPanel.Visibility = Visibility.Collapsed;

            // Basic mode sets the content margin to zero. ReadOnly is the only other branch that
            // sets it, so every other mode keeps the margin of the previous mode.
            if (BasicModeToggle.IsChecked == true && sender == BasicModeToggle)
            {
                ContentScroller.Margin = new Thickness(0, 0, 0, 0);
                // presenter.Screen is set before CreateDefinitions in each branch, so the
                // definitions are built for the new mode rather than the old one.
                presenter.Screen = AccessMode.Active.Basic;
                CreateDefinitions();
                BasicModeToggle.IsChecked = true;
                UpdateSelectedNode();
                Grid013.Visibility = Visibility.Collapsed;
                BottomPanel.Visibility = Visibility.Visible;
            }

            if (DefaultModeToggle.IsChecked == true && sender == DefaultModeToggle)
            {
                presenter.Screen = AccessMode.Active.Default;
                CreateDefinitions();
                DefaultModeToggle.IsChecked = true;
                Grid015.Visibility = Visibility.Visible;
                ScrollViewer014.Visibility = Visibility.Visible;

                // Replays the click on the item saved for Default mode, so returning to this tab
                // shows the same detail as before.
                if (displayContext.SelectedDefaultItem != null)
                {
                    OnDefaultItemClick(displayContext.SelectedDefaultItem, e);
                }
            }


            // Advanced mode restores the device list from displayContext.DeviceIndex, where -1
            // means nothing was selected and the content area stays hidden.
            if (AdvancedModeToggle.IsChecked == true && sender == AdvancedModeToggle)
            {
                presenter.Screen = AccessMode.Active.Advanced;

                CreateDefinitions();
                AdvancedModeToggle.IsChecked = true;

                DevicePanel.Visibility = Visibility.Visible;
                // LoadGroupedItems runs before the selection is restored, so the saved index
                // applies to the freshly loaded items.
                LoadGroupedItems();
                ScrollViewer014.Visibility = Visibility.Collapsed;

                // activeList records which list the shared list handlers act on in this mode.
                activeList = DeviceList;

                if (displayContext.DeviceIndex == -1)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ContentScroller.Visibility = Visibility.Visible;
                    ContentScroller.IsEnabled = true;
                }

                DeviceList.SelectedIndex = displayContext.DeviceIndex;

                if (DeviceList.SelectedIndex != -1)
                {
                    // SelectedItem is also set explicitly from the index; with DeviceIndex 2 this
                    // picks Items[2].
                    DeviceList.SelectedItem = DeviceList.Items[DeviceList.SelectedIndex];
                }

                // Filtering and sorting happen after the saved index is applied, so the count
                // check below sees the filtered list.
                ApplyFilter();
                SortItems();

                // An empty list hides the content, shows the empty-state text and disables the
                // five list buttons; any non-empty list re-enables all five.
                if (DeviceList.Items.Count == 0)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                    DeviceEmptyText.Visibility = Visibility.Visible;
                    DeviceList.Visibility = Visibility.Collapsed;
                    Button038.IsEnabled = false;
                    Button039.IsEnabled = false;
                    Button040.IsEnabled = false;
                    Button041.IsEnabled = false;
                    Button042.IsEnabled = false;
                }
                else
                {
                    DeviceList.Visibility = Visibility.Visible;
                    Button038.IsEnabled = true;
                    Button039.IsEnabled = true;
                    Button040.IsEnabled = true;
                    Button041.IsEnabled = true;
                    Button042.IsEnabled = true;
                }

                // Called with a null event argument to refresh the detail area for whatever
                // selection is now in DeviceList.
                OnItemListSelectionChanged(DeviceList, null);
            }

            // Expert mode keeps one saved index per channel tab. displayContext.ChannelTab from 1
            // to 6 picks tab A to F and its index field. Any other value restores no tab and
            // leaves ChannelList selection as it was.
            if (ExpertModeToggle.IsChecked == true && sender == ExpertModeToggle)
            {
                presenter.Screen = AccessMode.Active.Expert;
                CreateDefinitions();
                ExpertModeToggle.IsChecked = true;
                ChannelPanel.Visibility = Visibility.Visible;
                activeList = ChannelList;

                if (displayContext.ChannelTab == 1)
                {
                    // The channel tab handler runs first so that ChannelList holds that tab's
                    // items before the saved index is applied.
                    OnChannelTabChecked(ChannelTabA, null);
                    ChannelList.SelectedIndex = displayContext.ChannelIndexA;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }

                    if (displayContext.ChannelIndexA == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                if (displayContext.ChannelTab == 2)
                {
                    OnChannelTabChecked(ChannelTabB, null);
                    ChannelList.SelectedIndex = displayContext.ChannelIndexB;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }

                    if (displayContext.ChannelIndexB == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                if (displayContext.ChannelTab == 3)
                {
                    OnChannelTabChecked(ChannelTabC, null);
                    ChannelList.SelectedIndex = displayContext.ChannelIndexC;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }

                    if (displayContext.ChannelIndexC == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                if (displayContext.ChannelTab == 4)
                {
                    OnChannelTabChecked(ChannelTabD, null);
                    ChannelList.SelectedIndex = displayContext.ChannelIndexD;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }

                    if (displayContext.ChannelIndexD == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                if (displayContext.ChannelTab == 5)
                {
                    OnChannelTabChecked(ChannelTabE, null);
                    ChannelList.SelectedIndex = displayContext.ChannelIndexE;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }

                    if (displayContext.ChannelIndexE == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                if (displayContext.ChannelTab == 6)
                {
                    OnChannelTabChecked(ChannelTabF, null);
                    ChannelList.SelectedIndex = displayContext.ChannelIndexF;
                    if (ChannelList.SelectedIndex != -1)
                    {
                        ChannelList.SelectedItem = ChannelList.Items[ChannelList.SelectedIndex];
                    }

                    if (displayContext.ChannelIndexF == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                // Refreshes the detail view for the restored channel selection, whichever tab was
                // chosen.
                OnTreeSelectionChanged(ChannelList, null);
            }

            if (ReadOnlyToggle.IsChecked == true && sender == ReadOnlyToggle)
            {
                // ReadOnly mode gives the content a 10 unit top margin. Unlike the other branches,
                // it replays the saved item click before CreateDefinitions runs.
                ContentScroller.Margin = new Thickness(0, 10, 0, 0);
                presenter.Screen = AccessMode.Active.ReadOnly;

                if (displayContext.SelectedReadOnlyItem != null)
                {
                    OnReadOnlyItemClick(displayContext.SelectedReadOnlyItem, null);
                }

                CreateDefinitions();
                ReadOnlyToggle.IsChecked = true;
                AlarmPanel.Visibility = Visibility.Visible;
            }

            if (SettingsToggle.IsChecked == true && sender == SettingsToggle)
            {
                presenter.Screen = AccessMode.Active.Settings;
                CreateDefinitions();
                SettingsToggle.IsChecked = true;
                Grid072.Visibility = Visibility.Visible;
            }

            if (ScheduleToggle.IsChecked == true && sender == ScheduleToggle)
            {
                presenter.Screen = AccessMode.Active.Schedule;
                CreateDefinitions();
                ScheduleToggle.IsChecked = true;
                Grid073.Visibility = Visibility.Visible;
                // The schedule is refreshed before the saved schedule item click is replayed, so
                // the click acts on current data.
                RefreshSchedule();

                if (displayContext.SelectedScheduleItem != null)
                {
                    OnScheduleItemClick(displayContext.SelectedScheduleItem, null);
                }
            }

            // Alarm mode always opens on the timer sub-tab: it checks TimerToggle and sets
            // AlarmTab to 1 before running the timer handler.
            if (AlarmToggle.IsChecked == true && sender == AlarmToggle)
            {
                presenter.Screen = AccessMode.Active.Alarm;
                CreateDefinitions();
                AlarmToggle.IsChecked = true;
                Grid098.Visibility = Visibility.Visible;
                TimerToggle.IsChecked = true;
                displayContext.AlarmTab = 1;
                activeList = ListView101;

                if (displayContext.AlarmTab == 1)
                {
                    OnTimerToggleChecked(TimerToggle, null);
                }
            }

            // Log mode collapses the group list, its empty text and the content first, then shows
            // them again only once RebuildCategoryItems has filled GroupList.
            if (LogToggle.IsChecked == true && sender == LogToggle)
            {
                presenter.Screen = AccessMode.Active.Log;
                CreateDefinitions();
                LogToggle.IsChecked = true;
                Grid105.Visibility = Visibility.Visible;
                GroupInfoPanel.Visibility = Visibility.Visible;
                ContentScroller.Visibility = Visibility.Collapsed;
                GroupEmptyText.Visibility = Visibility.Collapsed;
                GroupList.Visibility = Visibility.Collapsed;

                activeList = GroupList;
                RebuildCategoryItems(GroupList);
                ScrollViewer014.Visibility = Visibility.Collapsed;

                // Same empty-state rule as the device list: no groups disables the five group
                // buttons, and any groups enable them.
                if (GroupList.Items.Count == 0)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                    GroupEmptyText.Visibility = Visibility.Visible;
                    GroupList.Visibility = Visibility.Collapsed;
                    Button110.IsEnabled = false;
                    Button111.IsEnabled = false;
                    Button112.IsEnabled = false;
                    Button113.IsEnabled = false;
                    Button114.IsEnabled = false;
                }

                else
                {
                    ContentScroller.Visibility = Visibility.Visible;
                    GroupEmptyText.Visibility = Visibility.Collapsed;
                    GroupList.Visibility = Visibility.Visible;
                    Button110.IsEnabled = true;
                    Button111.IsEnabled = true;
                    Button112.IsEnabled = true;
                    Button113.IsEnabled = true;
                    Button114.IsEnabled = true;
                }

                // The saved group index is applied after the list is rebuilt; -1 leaves no group
                // selected.
                GroupList.SelectedIndex = displayContext.GroupIndex;
            }

            // Export mode replays the handler for the extra toggle saved in displayContext. Only
            // for ExtraToggleE does it also show or hide the content by ExtraIndex, where -1 hides
            // it.
            if (ExportToggle.IsChecked == true && sender == ExportToggle)
            {
                presenter.Screen = AccessMode.Active.Export;
                CreateDefinitions();
                ExportToggle.IsChecked = true;
                ExtraPanel.Visibility = Visibility.Visible;
                ApplyFilter();

                if (displayContext.SelectedExtraToggle == ExtraToggleA)
                {
                    OnExtraToggleChecked(ExtraToggleA, null);
                }

                if (displayContext.SelectedExtraToggle == ExtraToggleB)
                {
                    OnExtraToggleChecked(ExtraToggleB, null);
                }

                if (displayContext.SelectedExtraToggle == ExtraToggleE)
                {
                    OnExtraToggleChecked(ExtraToggleE, null);

                    if (displayContext.ExtraIndex == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                if (displayContext.SelectedExtraToggle == ExtraToggleC)
                {
                    OnExtraToggleChecked(ExtraToggleC, null);
                }

                if (displayContext.SelectedExtraToggle == ExtraToggleD)
                {
                    OnExtraToggleChecked(ExtraToggleD, null);
                }
            }

            // Runs on every call, whatever mode was chosen.
            UpdateListState(GroupList);
        }


        /// <summary>
        /// Restores the saved periods in the archive combos. Each item's Tag is unboxed to int and
        /// compared with a period property of the combo's Tag. On a match that index is selected;
        /// with no match SelectedIndex is left unchanged. Combos 0 and 1 are cast to SYSTEMDATA, so
        /// this needs at least two combos and those two tags to be of that type.
        /// </summary>
        private void ApplySavedPeriods()
        {
            for (int i = 0; i < ArchiveCombos[0].Items.Count; i++)
            {
                if ((int)((ComboBoxItem)ArchiveCombos[0].Items[i]).Tag == ((SYSTEMDATA)ArchiveCombos[0].Tag).NejmensiPerioda)
                {
                    ArchiveCombos[0].SelectedIndex = i;
                    break;
                }
            }

            for (var i = 0; i < ArchiveCombos[1].Items.Count; i++)
            {
                if ((int)((ComboBoxItem)ArchiveCombos[1].Items[i]).Tag == ((SYSTEMDATA)ArchiveCombos[1].Tag).PeriodaArchivu)
                {
                    ArchiveCombos[1].SelectedIndex = i;
                    break;
                }
            }

            // The later loops test every combo, including 0 and 1. A combo whose Tag type passes
            // the JeTridaZdedena check gets its selection overwritten, so the last matching loop
            // decides.
            for (int i = 0; i < ArchiveCombos.Count; i++)
            {
                // A null Tag is skipped before GetType is called, so combos without a data object
                // keep their selection.
                if (ArchiveCombos[i].Tag != null && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(ArchiveCombos[i].Tag.GetType(), StringLookup.Lookup(-1721624449)))
                {
                    for (int j = 0; j < ArchiveCombos[i].Items.Count; j++)
                    {
                        if ((int)((ComboBoxItem)ArchiveCombos[i].Items[j]).Tag == ((ZARIZENIDATA)ArchiveCombos[i].Tag).NejmensiPerioda)
                        {
                            ArchiveCombos[i].SelectedIndex = j;
                            break;
                        }
                    }
                }
            }

            // Same pass as above, but with a different looked-up name, matching against
            // CITACDATA.PeriodaMereni instead of NejmensiPerioda.
            for (int i = 0; i < ArchiveCombos.Count; i++)
            {
                if (ArchiveCombos[i].Tag != null && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(ArchiveCombos[i].Tag.GetType(), StringLookup.Lookup(-1721608420)))
                {
                    for (int j = 0; j < ArchiveCombos[i].Items.Count; j++)
                    {
                        if ((int)((ComboBoxItem)ArchiveCombos[i].Items[j]).Tag == ((CITACDATA)ArchiveCombos[i].Tag).PeriodaMereni)
                        {
                            ArchiveCombos[i].SelectedIndex = j;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the lowest address in 1 to 10 not taken by an ADR_MONO_CITAC or ADR_DUO_CITAC
        /// node of the same address kind. A zero argument selects kind 0 and any other value
        /// selects kind 1.
        /// </summary>
        private byte FindFreeAddress(byte codeStandardAdr)
        {
            int index = 0;
            byte typAdr = 0;

            if (codeStandardAdr == 0)
            {
                typAdr = 0;
            }

            else
            {
                typAdr = 1;
            }

            List<int> IDofMeter = new List<int>();
            IDofMeter.Clear();

            // Only the direct children of the first root node of DeviceTree are scanned.
            for (int i = 0; i < DeviceTree.Nodes[0].Nodes.Count; i++)
            {
                // Bits 3 and 4 of BitControl give the address kind from 0 to 3. For BitControl
                // 0b00001010, masking gives 0b00001000 and shifting by 3 gives 1, so the node
                // counts only when typAdr is 1.
                if ((DeviceTree.Nodes[0].Nodes[i].Tag.Typ == TYP.ADR_MONO_CITAC || DeviceTree.Nodes[0].Nodes[i].Tag.Typ == TYP.ADR_DUO_CITAC) && ((((ZARIZENIDATA)(object)DeviceTree.Nodes[0].Nodes[i].Tag).BitControl & 0b00011000) >> 3) == typAdr)
                {
                    // The tag is cast through object to DISPLAYDATA to read Adresa, which is
                    // stored as an int for the set difference below.
                    IDofMeter.Add((int)((DISPLAYDATA)(TLAKELGASDATA)(object)DeviceTree.Nodes[0].Nodes[i].Tag).Adresa);
                }
            }

            // Except keeps the order of 1 to 10. With used addresses {1, 2, 4}, rest is 3, 5, 6 …
            // 10 and 3 is returned. If all ten are used, rest is empty and First throws
            // InvalidOperationException.
            var rest = Enumerable.Range(1, 10).Except(IDofMeter);
            index = Convert.ToByte(rest.First());
            return (byte)index;
        }
    }
}
