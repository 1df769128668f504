/*
 * Handles selection and click events for the editor's list views, tree and buttons, and builds
 * expression strings for PARAM.ROVNICEDATA nodes. Selection handlers show or hide ContentScroller,
 * EmptyLabel and related panels, record the selected index in displayState, and pass the selected
 * ListEntry's Tag to the matching Show or Load method. OnPointSelectionChanged sets CurrentData,
 * which ApplySelectionEdits and BuildItemLabel(ConfigAction.No) later read. Column sorting keeps
 * the last clicked header and direction in bvs and bvt. WriteMatrixRange writes into
 * currentRecord, which SaveMatrixValue sets only for BoxA and BoxB, so it depends on such a call
 * having run first.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Common;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Rewrites the DetailsGroup header and the selected rows of activeList and, in Quantities
        /// mode, HistoryList from CurrentData's current name and mark. It does nothing unless
        /// CurrentData is non-null and passes the PARAM.JeTridaZdedena check against the OBJEKTDATA
        /// type name.
        /// </summary>
        private void ApplySelectionEdits()
        {
            bool condition;
            string mark;
            string name;
            // The null test comes first so that && short-circuits before GetType would be called
            // on a null CurrentData.
            condition = CurrentData != null && PARAM.JeTridaZdedena(CurrentData.GetType(), "Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA");
            if (condition)
            {
                name = PARAM.DejNazev(CurrentData);
                // This mark uses OznaceniANazev mode; the Quantities branch below computes it
                // again with a different mode.
                mark = PARAM.DejCelouZnackuPromennych(CurrentData, MODDEJCELOUZNACKUPROMENNYCH.OznaceniANazev, ((PARAM.OBJEKTDATA)CurrentData).OwnerTreeNodeStructure, false);
                DetailsGroup.Header = name + " - " + mark;
                condition = activeList != null && activeList.SelectedItem != null;
                if (condition)
                {
                    ((ListEntry)activeList.SelectedItem).Name = name;
                    ((ListEntry)activeList.SelectedItem).Mark = mark;
                    // The default view is refreshed so the list shows the new Name and Mark and
                    // applies again any sort description set by SortListByField.
                    ICollectionView view = CollectionViewSource.GetDefaultView(activeList.Items);
                    view.Refresh();
                }
                // Reads the Tag of the parent of the object's own tree node, so it checks the
                // containing node and not the edited object.
                condition = PARAM.JeTridaZdedena(((PARAM.OBJEKTDATA)CurrentData).OwnerTreeNodeStructure.Parent.Tag.GetType(), "Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA");
                if (condition)
                {
                    PARAM.ZARIZENIDATA device;
                    device = (PARAM.ZARIZENIDATA)((PARAM.OBJEKTDATA)CurrentData).OwnerTreeNodeStructure.Parent.Tag;
                    condition = ((PARAM.OBJEKTDATA)device).Typ == TYP.SpinacTlacitka || ((PARAM.OBJEKTDATA)device).Typ == TYP.PotvrzovaciTlacitko;
                    if (condition)
                    {
                        // Replaces the header set above with one ending in a bracketed daa(device)
                        // suffix, but only for the two button types tested on the line before.
                        DetailsGroup.Header = name + " - " + mark + " [" + daa(device) + "]";
                    }
                }
                // Only in ViewMode.Quantities are the tree node text and the history row updated.
                // Their mark is built in Oznaceni mode and not in OznaceniANazev mode.
                condition = owner.ayp == ViewMode.Quantities;
                if (condition)
                {
                    mark = PARAM.DejCelouZnackuPromennych(CurrentData, MODDEJCELOUZNACKUPROMENNYCH.Oznaceni, ((PARAM.OBJEKTDATA)CurrentData).OwnerTreeNodeStructure, false);
                    // Stays null unless the edited object's own node holds a VELICINADATA, and
                    // that null is then stored on the history entry.
                    int? databaseId = null;
                    // The type test is on the Tag of the owning node, and the id is then read from
                    // CurrentData cast to VELICINADATA.
                    condition = PARAM.JeTridaZdedena(((PARAM.OBJEKTDATA)CurrentData).OwnerTreeNodeStructure.Tag.GetType(), "Telves.Comms.Core.DataFabric.PARAM.VELICINADATA");
                    if (condition)
                    {
                        databaseId = new int?((int)((PARAM.VELICINADATA)CurrentData).IDVDatabazi);
                    }
                    ((TextBlock)((StackPanel)((TreeViewItem)NodeTree.SelectedItem).Header).Children[1]).Text = mark + " " + name;
                    // The history row receives the Oznaceni-mode mark and the database id. The
                    // view refresh then re-sorts and redraws it.
                    condition = HistoryList != null && HistoryList.SelectedItem != null;
                    if (condition)
                    {
                        ((ListEntry)HistoryList.SelectedItem).Name = name;
                        ((ListEntry)HistoryList.SelectedItem).Mark = mark;
                        ((ListEntry)HistoryList.SelectedItem).dje_qZRPJ4GH83QNJUBSPTZS9RCSRDS_ejd = databaseId;
                        ICollectionView view = CollectionViewSource.GetDefaultView(HistoryList.Items);
                        view.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a child node of the given type through dcx on DeviceTree. The byte argument is
        /// the value that PARAM.JeVolnyVstup returns for source's owner node, the type and input.
        /// The new node is returned whether or not the channel labels below are written.
        /// </summary>
        internal PARAM.TreeNodeStructure AddChildNode(TYP type, object source, int input)
        {
            PARAM.TreeNodeStructure node = dcx(DeviceTree, type,
                (byte)PARAM.JeVolnyVstup(((PARAM.OBJEKTDATA)source).OwnerTreeNodeStructure, type, input, DeviceTree.VlastnostiParametru));
            // The test is on the tree's selected node, while the writes that follow go to the new
            // node's Tag cast to VELICINADATA.
            bool condition = PARAM.JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), "Telves.Comms.Core.DataFabric.PARAM.VELICINADATA");
            if (condition)
            {
                ChannelRow row;
                row = CreateChannelRow(type, node);
                // Labels are written and owner.bfz is called only when the row supplies both dmm
                // and dml.
                condition = row.dmm != null && row.dml != null;
                if (condition)
                {
                    // The input number is shown 1-based. For example, Vstup 0 turns dmm "K" into
                    // "K1", and with CitacVypoctuPremennych the next step makes it "K1;".
                    row.dmm += (((PARAM.VELICINADATA)node.Tag).Vstup + 1).ToString();
                    condition = type == TYP.CitacVypoctuPremennych;
                    if (condition)
                    {
                        row.dmm += ";";
                    }
                    // Both strings are stored in the language slot given by owner.ayu.
                    PARAM.ArrayStringJazykFromTo.getArray(((PARAM.VELICINADATA)node.Tag).Oznaceni, row.dmm, (int)owner.ayu);
                    PARAM.ArrayStringJazykFromTo.getArray(((PARAM.VELICINADATA)node.Tag).Nazev, row.dml, (int)owner.ayu);
                    owner.bfz(DeviceTree, node);
                }
            }
            PARAM.TreeNodeStructure result = node;
            return result;
        }

        /// <summary>
        /// Records the selected analog row's index in displayState.dld and shows its data. It also
        /// fills SettingsText38 and appends a device suffix to the header. ddd(ChildList) runs even
        /// when nothing is selected.
        /// </summary>
        private void OnAnalogSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool condition = ((ListView)sender).SelectedItem != null;
            if (condition)
            {
                displayState.dld = ((ListView)sender).SelectedIndex;
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;
                EmptyLabel.Visibility = Visibility.Hidden;
                ShowAnalogData((PARAM.ANALOGDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
                // The serial number comes from the analog object's parent cast to TLAKELGASDATA.
                // It is formatted with en-US digits and padded to at least two characters, so 7
                // gives "07" and 123 stays "123".
                SettingsText38.Text = ((PARAM.TLAKELGASDATA)((PARAM.OBJEKTDATA)(PARAM.ANALOGDATA)((ListEntry)((ListView)sender).SelectedItem).Tag).Parent).VyrobniCislo.ToString("D",
                            CultureInfo.GetCultureInfo("en-US")).PadLeft(2, '0');
            }
            // This runs after ShowAnalogData, so when gm() is true the panel ends disabled and
            // EmptyLabel shows the UiLabels message.
            condition = ((ListView)sender).SelectedItem != null && ((ListEntry)((ListView)sender).SelectedItem).gm();
            if (condition)
            {
                ContentScroller.IsEnabled = false;
                EmptyLabel.Visibility = Visibility.Visible;
                EmptyLabel.Content = UiLabels.dje_qHYP4BSURCNBJXL4JJB62FPGMBKLV4GE27A4NPSLFQADXMVJUZHJQ_ejd;
            }
            condition = ((ListView)sender).SelectedItem != null;
            if (condition)
            {
                // Appends to whatever the header holds at this point, using the device from the
                // parent node of the object's owner node.
                DetailsGroup.Header = DetailsGroup.Header?.ToString() + " [" + daa((PARAM.ZARIZENIDATA)((PARAM.OBJEKTDATA)((ListEntry)((ListView)sender).SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag) + "]";
            }
            ddd(ChildList);
        }

        /// <summary>
        /// Shared handler for several lists. It first resets the panels to the visible and enabled
        /// state and hides the loading and column controls. It then picks the ddm to ddw setup call
        /// and the Show or Load method by the Typ of the selected entry's Tag.
        /// </summary>
        private void OnItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ddi();
            ContentScroller.Visibility = Visibility.Visible;
            ContentScroller.IsEnabled = true;
            EmptyLabel.Visibility = Visibility.Hidden;
            LoadingLabel.Visibility = Visibility.Hidden;
            ColumnList.Visibility = Visibility.Hidden;
            ColumnLabel.Visibility = Visibility.Hidden;
            ddj();
            ListView list = (ListView)sender;
            // ImpVstup and DiagStat both go to LoadCounter, with the Tag cast to CITACDATA.
            bool condition = list.SelectedItem != null && (((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.ImpVstup || ((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.DiagStat);
            if (condition)
            {
                ddm();
                LoadCounter((PARAM.CITACDATA)((ListEntry)list.SelectedItem).Tag);
            }
            condition = list.SelectedItem != null && ((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.BinOsetreny;
            if (condition)
            {
                dds();
                ShowBinaryDetails((PARAM.BINARDATA)((ListEntry)list.SelectedItem).Tag);
            }
            condition = list.SelectedItem != null && ((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.AnalogOsetreny;
            if (condition)
            {
                ddt();
                ShowAnalogData((PARAM.ANALOGDATA)((ListEntry)list.SelectedItem).Tag);
            }
            condition = list.SelectedItem != null && ((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.BinarniSummary;
            if (condition)
            {
                ddu();
                ShowBinaryDetails((PARAM.BINARDATA)((ListEntry)list.SelectedItem).Tag);
            }
            condition = list.SelectedItem != null && ((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.ImpPocitadlo;
            if (condition)
            {
                ddv();
                ShowImpulseOutput((PARAM.IMPVYSTUPDATA)((ListEntry)list.SelectedItem).Tag);
            }
            condition = list.SelectedItem != null && ((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.AnalogPomoci;
            if (condition)
            {
                ddw();
                ShowAnalogData((PARAM.ANALOGDATA)((ListEntry)list.SelectedItem).Tag);
            }
            // For PeriodList, the selected index is kept in one of dlk to dlp, chosen by
            // displayState.dlg from 1 to 6. For example, with dlg 3, selecting row 2 stores 2 in
            // dlm. Other dlg values store nothing.
            condition = sender == (object)PeriodList && !(list.SelectedIndex == -1);
            if (condition)
            {
                condition = displayState.dlg == 1;
                if (condition)
                {
                    displayState.dlk = list.SelectedIndex;
                }
                condition = displayState.dlg == 2;
                if (condition)
                {
                    displayState.dll = list.SelectedIndex;
                }
                condition = displayState.dlg == 3;
                if (condition)
                {
                    displayState.dlm = list.SelectedIndex;
                }
                condition = displayState.dlg == 4;
                if (condition)
                {
                    displayState.dln = list.SelectedIndex;
                }
                condition = displayState.dlg == 5;
                if (condition)
                {
                    displayState.dlo = list.SelectedIndex;
                }
                condition = displayState.dlg == 6;
                if (condition)
                {
                    displayState.dlp = list.SelectedIndex;
                }
            }
            // For ArchiveSourceList, dlq is updated only when dlh is 1. An empty list or no
            // selection swaps the list for DetailSecondText.
            condition = sender == (object)ArchiveSourceList;
            if (condition)
            {
                condition = displayState.dlh == 1 && !(list.SelectedIndex == -1);
                if (condition)
                {
                    displayState.dlq = list.SelectedIndex;
                }
                condition = list.Items.Count == 0 || list.SelectedIndex == -1;
                if (condition)
                {
                    list.Visibility = Visibility.Hidden;
                    DetailSecondText.Visibility = Visibility.Visible;
                }
                else
                {
                    list.Visibility = Visibility.Visible;
                    DetailSecondText.Visibility = Visibility.Hidden;
                }
            }
            // With no selection the scroller is hidden and disabled, overriding the visible state
            // set at the start of the handler.
            condition = list.SelectedIndex == -1;
            if (condition)
            {
                ContentScroller.Visibility = Visibility.Hidden;
                ContentScroller.IsEnabled = false;
            }
            condition = list.SelectedItem != null;
            if (condition)
            {
                DeviceLabel.Content = daa((PARAM.ZARIZENIDATA)((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag);
            }
            // The gm() lock applies here only to DiagStat entries, unlike the analog handler,
            // which applies it to any entry.
            condition = list.SelectedItem != null && ((ListEntry)list.SelectedItem).gm() && ((PARAM.OBJEKTDATA)((ListEntry)list.SelectedItem).Tag).Typ == TYP.DiagStat;
            if (condition)
            {
                ContentScroller.IsEnabled = false;
                EmptyLabel.Visibility = Visibility.Visible;
                EmptyLabel.Content = UiLabels.dje_qHYP4BSURCNBJXL4JJB62FPGMBKLV4GE27A4NPSLFQADXMVJUZHJQ_ejd;
            }
            // Runs after the branches above, so its result is the list's final visibility.
            condition = list.Items.Count == 0;
            if (condition)
            {
                list.Visibility = Visibility.Hidden;
            }
            else
            {
                list.Visibility = Visibility.Visible;
            }
            // ddd(PeriodList) is called whichever list raised the event.
            ddd(PeriodList);
        }

        /// <summary>
        /// Records the setpoint index in displayState.dli and, when a row is selected, shows the
        /// archive buttons and the setpoint. ddd(ArchiveList) runs even with no selection.
        /// </summary>
        private void OnSetpointSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool condition = ((ListView)sender).SelectedItem != null;
            if (condition)
            {
                displayState.dli = ((ListView)sender).SelectedIndex;
                ddi();
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;
                EmptyLabel.Visibility = Visibility.Hidden;
                ArchiveButtonsPanel.Visibility = Visibility.Visible;
                ddx();
                ShowSetpoint((PARAM.SETPOINTDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
            }
            ddd(ArchiveList);
        }

        /// <summary>
        /// Makes the selected entry's Tag the CurrentData that ApplySelectionEdits and
        /// BuildItemLabel read. It then shows the scale and button panels and fills AliasText and
        /// NameBox from it.
        /// </summary>
        private void OnPointSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool condition = ((ListView)sender).SelectedItem != null;
            if (condition)
            {
                CurrentData = ((ListEntry)((ListView)sender).SelectedItem).Tag;
                // Called only after CurrentData has been set to the new entry.
                UpdateControlStates2();
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;
                ScaleDetailPanel.Visibility = Visibility.Visible;
                ScalePanel.Visibility = Visibility.Visible;
                ButtonsPanel.Visibility = Visibility.Visible;
                // SettingsPanel161 is shown when the first element of Oznaceni or of Nazev is
                // non-zero, and hidden when both are zero.
                condition = ((PARAM.OBJEKTCISLODATA)CurrentData).Oznaceni[0] != 0 || ((PARAM.OBJEKTCISLODATA)CurrentData).Nazev[0] != 0;
                if (condition)
                {
                    SettingsPanel161.Visibility = Visibility.Visible;
                }
                else
                {
                    SettingsPanel161.Visibility = Visibility.Hidden;
                }
                displayState.dlj = ((ListView)sender).SelectedIndex;
                AliasText.Text = PARAM.DejCelouZnackuPromennych(CurrentData, MODDEJCELOUZNACKUPROMENNYCH.OznaceniANazev, ((PARAM.OBJEKTDATA)CurrentData).OwnerTreeNodeStructure, false);
                NameBox.Text = PARAM.DejNazev(CurrentData);
                DetailsGroup.Header = UiLabels.dje_q57APN2H9XMFLZ7HKE4AZZK3MJA_ejd;
            }
        }

        /// <summary>
        /// Sorts the sending ListView by the clicked column. A new column starts ascending and
        /// clicking the same header again flips the direction, for example asc, desc, asc. Padding
        /// headers and clicks that are not on a header are ignored.
        /// </summary>
        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            ListSortDirection direction;
            bool condition = header != null && !(header.Role == GridViewColumnHeaderRole.Padding);
            if (condition)
            {
                condition = !(header == bvs);
                if (condition)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    condition = bvt == ListSortDirection.Ascending;
                    if (condition)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }
                // The sort key is the path of the column's DisplayMemberBinding, so the column
                // must be bound through a Binding.
                string field = ((Binding)header.Column.DisplayMemberBinding).Path.Path;
                SortListByField(field, direction, sender);
                // The header and direction are stored only after sorting, so the next click
                // compares against this one.
                bvs = header;
                bvt = direction;
            }
        }

        /// <summary>
        /// Replaces any existing sort with a single key on field. An empty field leaves the current
        /// order untouched.
        /// </summary>
        private void SortListByField(string field, ListSortDirection direction, object list)
        {
            bool condition = field != string.Empty;
            if (condition)
            {
                ICollectionView view = CollectionViewSource.GetDefaultView(((ListView)list).Items);
                view.SortDescriptions.Clear();
                SortDescription sortDescription = new SortDescription(field, direction);
                view.SortDescriptions.Add(sortDescription);
                view.Refresh();
            }
        }

        /// <summary>
        /// Sorts by "name" ascending the children and grandchildren of each top-level item. The
        /// top-level items themselves and any deeper levels keep their order.
        /// </summary>
        private void SortTreeItems(TreeView tree)
        {
            foreach (TreeViewItem item in tree.Items)
            {
                item.Items.Refresh();
                item.Items.SortDescriptions.Clear();
                item.Items.SortDescriptions.Add(new SortDescription("name", ListSortDirection.Ascending));
                foreach (TreeViewItem child in item.Items)
                {
                    child.Items.Refresh();
                    child.Items.SortDescriptions.Clear();
                    child.Items.SortDescriptions.Add(new SortDescription("name", ListSortDirection.Ascending));
                }
            }
        }

        /// <summary>
        /// FormatRadio1 sets dls to 1 and FormatRadio2 sets it to 2. Each button then shows the
        /// first or second variant for the current dlc: 1 gives counter 8 or 9, 2 gives preparation
        /// 2 or 3, 3 gives analog 4 or 5, 4 gives analog 6 or 7, 8 gives coefficient 0 or 1, and 9
        /// gives slot 1 or 2. Other dlc values only change dls.
        /// </summary>
        private void OnModeButtonClick(object sender, RoutedEventArgs e)
        {
            bool condition = sender == (object)FormatRadio1;
            if (condition)
            {
                displayState.dls = 1;
                switch (displayState.dlc)
                {
                    case 1: ShowCounter(8); break;
                    case 2: ShowPreparationAt(2); break;
                    case 3: ShowAnalogAt(4); break;
                    case 4: ShowAnalogAt(6); break;
                    case 8: ShowCoefficientAt(0); break;
                    case 9: ValidateSlotSelection(1); break;
                }
            }
            condition = sender == (object)FormatRadio2;
            if (condition)
            {
                displayState.dls = 2;
                condition = displayState.dlc == 1;
                if (condition)
                {
                    ShowCounter(9);
                }
                condition = displayState.dlc == 2;
                if (condition)
                {
                    ShowPreparationAt(3);
                }
                condition = displayState.dlc == 3;
                if (condition)
                {
                    ShowAnalogAt(5);
                }
                condition = displayState.dlc == 4;
                if (condition)
                {
                    ShowAnalogAt(7);
                }
                condition = displayState.dlc == 8;
                if (condition)
                {
                    ShowCoefficientAt(1);
                }
                condition = displayState.dlc == 9;
                if (condition)
                {
                    ValidateSlotSelection(2);
                }
            }
        }

        /// <summary>
        /// Only hides the scroller; its IsEnabled state is left as it was.
        /// </summary>
        private void HidePanelOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ContentScroller.Visibility = Visibility.Hidden;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Maps each toggle to its index: 0, 1, 2, 3, 4, 5, 7 or 8. Index 6 is never produced, and
        /// an unknown sender gets 0, the same as DataArchiveToggle.
        /// </summary>
        private byte GetButtonIndex(object sender)
        {
            byte index;
            if (sender == (object)DataArchiveToggle)
            {
                index = 0;
            }
            else if (sender == (object)BinaryInstantToggle)
            {
                index = 1;
            }
            else if (sender == (object)DailyArchiveToggle)
            {
                index = 2;
            }
            else if (sender == (object)DetailToggle6)
            {
                index = 3;
            }
            else if (sender == (object)DetailToggle3)
            {
                index = 4;
            }
            else if (sender == (object)BillingArchiveToggle)
            {
                index = 5;
            }
            else if (sender == (object)ActionFlagToggle)
            {
                index = 7;
            }
            else if (sender == (object)ControlDeviceToggle)
            {
                index = 8;
            }
            else
            {
                index = 0;
            }
            return index;
        }

        /// <summary>
        /// Moves the selection with SelectFirstTypedNode and creates an ImpNaviTab node through
        /// dcx. It then stores the source's address and an expression in that node and passes the
        /// node to owner.bfz.
        /// </summary>
        internal void SaveMatrixValue(object source, ConfigAction action)
        {
            string expression = string.Empty;
            SelectFirstTypedNode();
            PARAM.TreeNodeStructure node = dcx(DeviceTree, TYP.ImpNaviTab, 0);
            ((PARAM.ROVNICEDATA)node.Tag).AdresaDatVeliciny = (uint)((PARAM.OBJEKTDATA)source).Typ + ((PARAM.OBJEKTCISLODATA)source).Cislo * 256u;
            // An action other than No, BoxA or BoxB leaves the expression empty, and the empty
            // string is still written.
            if (action == ConfigAction.No)
            {
                expression = BuildItemLabel(ConfigAction.No);
            }
            if (action == ConfigAction.BoxA)
            {
                expression = BuildItemLabel(ConfigAction.BoxA);
                // Only BoxA and BoxB make this node the currentRecord that WriteMatrixRange later
                // writes into.
                currentRecord = (PARAM.ROVNICEDATA)node.Tag;
            }
            if (action == ConfigAction.BoxB)
            {
                expression = "A1 - ";
                expression += BuildItemLabel(ConfigAction.BoxB);
                currentRecord = (PARAM.ROVNICEDATA)node.Tag;
            }
            PARAM.ArrayStringJazykFromTo.getArray(((PARAM.ROVNICEDATA)node.Tag).MatVyraz, expression, (int)owner.ayu);
            owner.bfz(DeviceTree, node);
        }

        /// <summary>
        /// Builds a fixed-form expression from the BoxA label and two derived numbers and stores it
        /// in currentRecord's MatVyraz. Unlike SaveMatrixValue, it does not call owner.bfz.
        /// </summary>
        internal void WriteMatrixRange(int start, int end)
        {
            string[] parts = new string[6];
            parts[0] = "))*A(I";
            parts[1] = BuildItemLabel(ConfigAction.BoxA);
            parts[2] = ") - A((B";
            // For example, with start 1, end 3 and label "(X)", the parts give "))*A(I(X)) -
            // A((B-8) + 1),J(2", since 3*4 - 1*20 is -8 and 3 - 1 is 2.
            parts[3] = (end * 4 - start * 20).ToString();
            parts[4] = ") + 1),J(";
            parts[5] = (end - start).ToString();
            string expression = string.Concat(parts);
            PARAM.ArrayStringJazykFromTo.getArray(currentRecord.MatVyraz, expression, (int)owner.ayu);
        }

        /// <summary>
        /// Returns the Nazev-mode name of either CurrentData (for No) or SettingsCombo42's selected
        /// item (for BoxA and BoxB). The name is wrapped in parentheses when the first element of
        /// that object's Oznaceni is non-zero. Any other action returns the empty string.
        /// </summary>
        internal string BuildItemLabel(ConfigAction action)
        {
            string label = string.Empty;
            bool condition = action == ConfigAction.No;
            string result;
            if (condition)
            {
                // The name is resolved against the first node of the object's OwnerTreeStructure
                // and not its OwnerTreeNodeStructure.
                label = PARAM.DejCelouZnackuPromennych(CurrentData, MODDEJCELOUZNACKUPROMENNYCH.Nazev,
                    ((PARAM.OBJEKTDATA)CurrentData).OwnerTreeStructure.Nodes[0], false);
                condition = ((PARAM.VELICINADATA)CurrentData).Oznaceni[0] != 0;
                if (condition)
                {
                    result = "(" + label + ")";
                }
                else
                {
                    result = label;
                }
            }
            else
            {
                condition = action == ConfigAction.BoxA;
                if (condition)
                {
                    label = PARAM.DejCelouZnackuPromennych(((ComboBoxItem)SettingsCombo42.SelectedItem).Tag, MODDEJCELOUZNACKUPROMENNYCH.Nazev,
                        ((PARAM.OBJEKTDATA)((ComboBoxItem)SettingsCombo42.SelectedItem).Tag).OwnerTreeStructure.Nodes[0], false);
                    condition = ((PARAM.VELICINADATA)((ComboBoxItem)SettingsCombo42.SelectedItem).Tag).Oznaceni[0] != 0;
                    if (condition)
                    {
                        result = "(" + label + ")";
                    }
                    else
                    {
                        result = label;
                    }
                }
                else
                {
                    // BoxB produces the same label as BoxA; SaveMatrixValue adds the "A1 - "
                    // prefix separately.
                    condition = action == ConfigAction.BoxB;
                    if (condition)
                    {
                        label = PARAM.DejCelouZnackuPromennych(((ComboBoxItem)SettingsCombo42.SelectedItem).Tag, MODDEJCELOUZNACKUPROMENNYCH.Nazev,
                            ((PARAM.OBJEKTDATA)((ComboBoxItem)SettingsCombo42.SelectedItem).Tag).OwnerTreeStructure.Nodes[0], false);
                        condition = ((PARAM.VELICINADATA)((ComboBoxItem)SettingsCombo42.SelectedItem).Tag).Oznaceni[0] != 0;
                        if (condition)
                        {
                            result = "(" + label + ")";
                        }
                        else
                        {
                            result = label;
                        }
                    }
                    else
                    {
                        result = label;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Scans only the direct children of the first root node and selects the owner node of each
        /// child whose Typ is Vchod. The loop does not stop at a match, so the last match stays
        /// selected. With no match the selection is unchanged.
        /// </summary>
        internal void SelectFirstTypedNode()
        {
            for (int index = 0; index < DeviceTree.Nodes[0].Nodes.Count; index++)
            {
                bool condition = ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[index].Tag).Typ == TYP.Vchod;
                if (condition)
                {
                    DeviceTree.SelectedNode = ((PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Nodes[index].Tag).OwnerTreeNodeStructure;
                }
            }
        }
    }
}
