/*
 * Switches the parameter editor between its tabs and restores the selections and combo values
 * those tabs show. OnTabChecked first collapses the shared panels. It then runs the one branch
 * whose tab both raised the event and is checked. That branch stores the tab in owner.axu, calls
 * dep(), shows its own panels and restores the list selection saved in displayState, where an
 * index of -1 means nothing selected and keeps ContentScroller hidden. SelectComboItems matches
 * each combo item's integer Tag against a period value held in the box's own Tag. FindFreeAddress
 * returns the lowest address from 1 to 10 not used by devices of one address group in DeviceTree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Handles a tab toggle being checked; the shared panel resets below run on every call, and
        /// ddd(ArchiveList) runs at the end whichever branch ran, even if none did.
        /// </summary>
        private void OnTabChecked(object sender, RoutedEventArgs e)
        {
            // The cast throws if sender is not a ToggleButton; selectedTab keeps the last tab that
            // raised this event.
            selectedTab = (ToggleButton)sender;
            ((ToggleButton)sender).IsChecked = true;

            // visibilty default for all.
            FooterGrid.Visibility = Visibility.Collapsed;
            SecondaryGrid.Visibility = Visibility.Collapsed;
            PeriodsPanel.Visibility = Visibility.Collapsed;
            AddressPanel.Visibility = Visibility.Collapsed;
            can.Visibility = Visibility.Collapsed;
            DetailBodyGrid.Visibility = Visibility.Collapsed;
            ArchivePanel.Visibility = Visibility.Collapsed;
            ArchiveListPanel.Visibility = Visibility.Collapsed;
            OptionsGrid.Visibility = Visibility.Collapsed;
            DetailSecondGrid.Visibility = Visibility.Collapsed;
            ContentScroller.Visibility = Visibility.Collapsed;
            EmptyLabel.Visibility = Visibility.Collapsed;
            // BodyGrid is the only part left visible by default. BodyScroll and
            // ContentScroller.Margin are not reset here, so they keep what the previous tab left
            // unless the branch below sets them.
            BodyGrid.Visibility = Visibility.Visible;

            FooterPanel.Visibility = Visibility.Collapsed;
            FormatRowPanel.Visibility = Visibility.Collapsed;

            // Each branch tests both IsChecked and the sender's identity, so only the tab that
            // raised this event runs its branch, even when other tabs are still checked.
            if (OverviewTab.IsChecked == true && sender == OverviewTab)
            {
                ContentScroller.Margin = new Thickness(0, 0, 0, 0);
                owner.axu = Common.y.Overview;
                dep();
                // The tab is checked again after dep(), so it ends checked whatever dep() did to
                // it.
                OverviewTab.IsChecked = true;

                dfo();

                // Overview hides the body grid and shows the footer panel in its place.
                BodyGrid.Visibility = Visibility.Collapsed;
                FooterPanel.Visibility = Visibility.Visible;
            }

            if (ReadingsTab.IsChecked == true && sender == ReadingsTab)
            {
                owner.axu = Common.y.Readings;

                dep();
                ReadingsTab.IsChecked = true;

                FooterGrid.Visibility = Visibility.Visible;
                BodyScroll.Visibility = Visibility.Visible;

                // cyy only runs when a dkv value has been stored, and it receives this handler's
                // routed event args.
                if (displayState.dkv != null)
                    cyy(displayState.dkv, e);
            }

            if (TreeTab.IsChecked == true && sender == TreeTab)
            {
                owner.axu = Common.y.Tree;

                dep();
                TreeTab.IsChecked = true;

                SecondaryGrid.Visibility = Visibility.Visible;

                FillChildListWithStates();

                BodyScroll.Visibility = Visibility.Collapsed;

                activeList = ChildList;
                // dld is the saved tree selection index; -1 keeps the content area hidden.
                if (displayState.dld == -1)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ContentScroller.Visibility = Visibility.Visible;
                    ContentScroller.IsEnabled = true;
                }
                // An index of -1 clears the selection; otherwise SelectedItem is set from the same
                // index just after.
                ChildList.SelectedIndex = displayState.dld;

                if (ChildList.SelectedIndex != -1)
                    ChildList.SelectedItem = ChildList.Items[ChildList.SelectedIndex];

                ddi();
                ddr();

                // An empty child list shows the secondary title instead and disables all five
                // secondary buttons, so none of them can act on a missing item.
                if (ChildList.Items.Count == 0)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                    SecondaryTitle.Visibility = Visibility.Visible;
                    ChildList.Visibility = Visibility.Collapsed;

                    SecondaryButton1.IsEnabled = false;
                    SecondaryButton2.IsEnabled = false;
                    SecondaryButton3.IsEnabled = false;
                    SecondaryButton4.IsEnabled = false;
                    SecondaryButton5.IsEnabled = false;
                }
                else
                {
                    ChildList.Visibility = Visibility.Visible;

                    SecondaryButton1.IsEnabled = true;
                    SecondaryButton2.IsEnabled = true;
                    SecondaryButton3.IsEnabled = true;
                    SecondaryButton4.IsEnabled = true;
                    SecondaryButton5.IsEnabled = true;
                }

                // Called with null event args to refresh the detail view for the selection
                // restored above.
                OnAnalogSelectionChanged(ChildList, null);
            }

            if (PeriodsTab.IsChecked == true && sender == PeriodsTab)
            {
                owner.axu = Common.y.Periods;
                dep();
                PeriodsTab.IsChecked = true;

                PeriodsPanel.Visibility = Visibility.Visible;

                activeList = PeriodList;
                // dlg records which of the six period toggles was last active, and each value
                // pairs with its own saved index from dlk to dlp. For example, dlg 3 calls czd
                // with PeriodToggle3 and restores dlm. Any value outside 1 to 6 runs none of these
                // blocks, and ContentScroller stays collapsed from the defaults.
                if (displayState.dlg == 1)
                {
                    czd(PeriodToggle1, null);

                    PeriodList.SelectedIndex = displayState.dlk;
                    if (PeriodList.SelectedIndex != -1)
                        PeriodList.SelectedItem = PeriodList.Items[PeriodList.SelectedIndex];

                    if (displayState.dlk == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (displayState.dlg == 2)
                {
                    czd(PeriodToggle2, null);

                    PeriodList.SelectedIndex = displayState.dll;
                    if (PeriodList.SelectedIndex != -1)
                        PeriodList.SelectedItem = PeriodList.Items[PeriodList.SelectedIndex];

                    if (displayState.dll == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (displayState.dlg == 3)
                {
                    czd(PeriodToggle3, null);

                    PeriodList.SelectedIndex = displayState.dlm;
                    if (PeriodList.SelectedIndex != -1)
                        PeriodList.SelectedItem = PeriodList.Items[PeriodList.SelectedIndex];

                    if (displayState.dlm == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (displayState.dlg == 4)
                {
                    czd(PeriodToggle4, null);

                    PeriodList.SelectedIndex = displayState.dln;
                    if (PeriodList.SelectedIndex != -1)
                        PeriodList.SelectedItem = PeriodList.Items[PeriodList.SelectedIndex];

                    if (displayState.dln == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (displayState.dlg == 5)
                {
                    czd(PeriodToggle5, null);

                    PeriodList.SelectedIndex = displayState.dlo;
                    if (PeriodList.SelectedIndex != -1)
                        PeriodList.SelectedItem = PeriodList.Items[PeriodList.SelectedIndex];

                    if (displayState.dlo == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }
                if (displayState.dlg == 6)
                {
                    czd(PeriodToggle6, null);

                    PeriodList.SelectedIndex = displayState.dlp;
                    if (PeriodList.SelectedIndex != -1)
                        PeriodList.SelectedItem = PeriodList.Items[PeriodList.SelectedIndex];

                    if (displayState.dlp == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                // Runs whether or not dlg matched one of the six toggles.
                OnItemSelectionChanged(PeriodList, null);
            }

            if (AddressTab.IsChecked == true && sender == AddressTab)
            {
                // Address sets a top margin of 10, and Overview sets it to 0. The other tabs keep
                // whichever margin was set last.
                ContentScroller.Margin = new Thickness(0, 10, 0, 0);
                owner.axu = Common.y.Address;

                // Unlike the other branches, czc runs here before dep() rather than after it.
                if (displayState.dkx != null)
                    czc(displayState.dkx, null);

                dep();
                AddressTab.IsChecked = true;

                AddressPanel.Visibility = Visibility.Visible;
            }

            if (ChannelTab.IsChecked == true && sender == ChannelTab)
            {
                owner.axu = Common.y.Channel;
                dep();
                ChannelTab.IsChecked = true;

                can.Visibility = Visibility.Visible;
            }

            if (ExportTab.IsChecked == true && sender == ExportTab)
            {
                owner.axu = Common.y.Export;
                dep();
                ExportTab.IsChecked = true;

                DetailBodyGrid.Visibility = Visibility.Visible;

                // ShowErrors runs before the saved dky value, if any, is handed to cze.
                ShowErrors();

                if (displayState.dky != null)
                    cze(displayState.dky, null);
            }

            if (ArchiveTab.IsChecked == true && sender == ArchiveTab)
            {
                owner.axu = Common.y.Archive;
                dep();
                ArchiveTab.IsChecked = true;

                ArchivePanel.Visibility = Visibility.Visible;
                ArchiveToggle.IsChecked = true;
                // dlh is set to 1 just above, so czf runs on every entry to this tab.
                displayState.dlh = 1;
                activeList = ArchiveSourceList;

                if (displayState.dlh == 1)
                    czf(ArchiveToggle, null);
            }

            if (ArchiveListTab.IsChecked == true && sender == ArchiveListTab)
            {
                owner.axu = Common.y.ArchiveList;
                dep();
                ArchiveListTab.IsChecked = true;

                ArchiveListPanel.Visibility = Visibility.Visible;
                ArchiveButtonsPanel.Visibility = Visibility.Visible;
                ContentScroller.Visibility = Visibility.Collapsed;
                ArchiveEmptyText.Visibility = Visibility.Collapsed;
                // Everything is hidden before the list is repopulated. The item count afterwards
                // decides what is shown again.
                ArchiveList.Visibility = Visibility.Collapsed;

                activeList = ArchiveList;

                // add all devices to the list
                PopulateSpecialNodes(ArchiveList);

                BodyScroll.Visibility = Visibility.Collapsed;

                // An empty archive list shows the empty text and disables all five archive
                // buttons.
                if (ArchiveList.Items.Count == 0)
                {
                    ContentScroller.Visibility = Visibility.Collapsed;
                    ArchiveEmptyText.Visibility = Visibility.Visible;
                    ArchiveList.Visibility = Visibility.Collapsed;

                    ArchiveAddButton.IsEnabled = false;
                    ArchiveEditButton.IsEnabled = false;
                    ArchiveRemoveButton.IsEnabled = false;
                    ArchiveMoveUpButton.IsEnabled = false;
                    ArchiveMoveDownButton.IsEnabled = false;
                }
                else
                {
                    ContentScroller.Visibility = Visibility.Visible;
                    ArchiveEmptyText.Visibility = Visibility.Collapsed;
                    ArchiveList.Visibility = Visibility.Visible;

                    ArchiveAddButton.IsEnabled = true;
                    ArchiveEditButton.IsEnabled = true;
                    ArchiveRemoveButton.IsEnabled = true;
                    ArchiveMoveUpButton.IsEnabled = true;
                    ArchiveMoveDownButton.IsEnabled = true;
                }

                // The saved index is restored only after PopulateSpecialNodes, so it refers to the
                // freshly added items; -1 leaves nothing selected.
                ArchiveList.SelectedIndex = displayState.dli;
            }

            if (TypeTab.IsChecked == true && sender == TypeTab)
            {
                owner.axu = Common.y.Type;
                dep();
                TypeTab.IsChecked = true;

                OptionsGrid.Visibility = Visibility.Visible;

                ddi();

                // dlb holds a toggle object, and each test compares it by reference with one of
                // the options toggles.
                if (displayState.dlb == OptionsToggle1)
                    czg(OptionsToggle1, null);

                if (displayState.dlb == EnableToggle)
                    czg(EnableToggle, null);

                // Only OptionsToggle5 also uses the saved index dlj to decide whether
                // ContentScroller is shown.
                if (displayState.dlb == OptionsToggle5)
                {
                    czg(OptionsToggle5, null);

                    if (displayState.dlj == -1)
                    {
                        ContentScroller.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ContentScroller.Visibility = Visibility.Visible;
                        ContentScroller.IsEnabled = true;
                    }
                }

                if (displayState.dlb == OptionsToggle3)
                    czg(OptionsToggle3, null);

                if (displayState.dlb == OptionsToggle4)
                    czg(OptionsToggle4, null);
            }

            ddd(ArchiveList);
        }

        /// <summary>
        /// Sets each combo box's selection from the data object in its Tag. The first two boxes
        /// must hold a SYSTEMDATA Tag, or the casts below fail.
        /// </summary>
        private void SelectComboItems()
        {
            for (int i = 0; i < ComboBoxes[0].Items.Count; i++)
            {
                // Item Tags are unboxed as int, so each one must hold a boxed int. The first item
                // whose Tag equals the period wins, and if none matches, SelectedIndex is left as
                // it was.
                if ((int)((ComboBoxItem)ComboBoxes[0].Items[i]).Tag == ((SYSTEMDATA)ComboBoxes[0].Tag).NejmensiPerioda)
                {
                    ComboBoxes[0].SelectedIndex = i;
                    break;
                }
            }

            for (int i = 0; i < ComboBoxes[1].Items.Count; i++)
            {
                if ((int)((ComboBoxItem)ComboBoxes[1].Items[i]).Tag == ((SYSTEMDATA)ComboBoxes[1].Tag).PeriodaArchivu)
                {
                    ComboBoxes[1].SelectedIndex = i;
                    break;
                }
            }

            // This loop scans every box, including the first two. A box whose Tag type passes the
            // JeTridaZdedena check is matched on NejmensiPerioda, and the null test keeps GetType
            // from being called on a box with no Tag.
            for (int k = 0; k < ComboBoxes.Count; k++)
            {
                if (ComboBoxes[k].Tag != null && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(ComboBoxes[k].Tag.GetType(), Localizer.lt(857940283)))
                {
                    for (int i = 0; i < ComboBoxes[k].Items.Count; i++)
                    {
                        if ((int)((ComboBoxItem)ComboBoxes[k].Items[i]).Tag == ((ZARIZENIDATA)ComboBoxes[k].Tag).NejmensiPerioda)
                        {
                            ComboBoxes[k].SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            // Runs after the loop above, so a box passing both checks ends with this loop's
            // selection whenever one of its items matches PeriodaMereni.
            for (int k = 0; k < ComboBoxes.Count; k++)
            {
                if (ComboBoxes[k].Tag != null && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(ComboBoxes[k].Tag.GetType(), Localizer.lt(857962400)))
                {
                    for (int i = 0; i < ComboBoxes[k].Items.Count; i++)
                    {
                        if ((int)((ComboBoxItem)ComboBoxes[k].Items[i]).Tag == ((CITACDATA)ComboBoxes[k].Tag).PeriodaMereni)
                        {
                            ComboBoxes[k].SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the lowest free address from 1 to 10 among devices in the address group chosen
        /// by mode, or 0 when all ten are taken.
        /// </summary>
        private byte FindFreeAddress(byte mode)
        {
            byte group = 0;

            // Mode 0 selects group 0; any other value selects group 1.
            if (mode == 0)
            {
                group = 0;
            }
            else
            {
                group = 1;
            }

            List<int> usedAddresses;
            usedAddresses = new List<int>();
            usedAddresses.Clear();
            // Only the direct children of the first root node are scanned, so DeviceTree must have
            // at least one root node.
            for (int i = 0; i < DeviceTree.Nodes[0].Nodes.Count; i++)
            {
                // Only nodes of Typ 37 or 38 take part. Their Tag is read as ZARIZENIDATA and
                // TLAKELGASDATA below, so it must cast to both.
                if (((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[i].Tag).Typ == (TYP)37 || ((OBJEKTDATA)DeviceTree.Nodes[0].Nodes[i].Tag).Typ == (TYP)38)
                {
                    // Bits 3 and 4 of BitControl give a group from 0 to 3. For example, BitControl
                    // 13 gives 13 & 24 = 8, shifted right to 1, so that node counts when mode is
                    // non-zero. Groups 2 and 3 match neither mode.
                    if ((((ZARIZENIDATA)DeviceTree.Nodes[0].Nodes[i].Tag).BitControl & 24) >> 3 == group)
                    {
                        usedAddresses.Add((int)((TLAKELGASDATA)DeviceTree.Nodes[0].Nodes[i].Tag).Adresa);
                    }
                }

            }

            // Except ignores used addresses outside 1 to 10 and duplicates. For example, used {1,
            // 2, 4} gives 3. When all ten are taken, the result is 0.
            var g = Enumerable.Range(1, 10).Except(usedAddresses);
            // The value is 0 or between 1 and 10, so the conversion to byte cannot overflow.
            byte freeAddress = Convert.ToByte(g.FirstOrDefault());

            // 0 lies outside the searched range 1 to 10, so it is the value that marks no address
            // as free.
            return freeAddress;
        }
    }
}
