/*
 * Keeps the parameter editor's detail pane, lists and tree in step with what the user selects, and
 * builds formula text for computed values. Selection handlers read the chosen `ListEntry`, write
 * its index into `displayContext`, toggle the content panels, and pass its `Tag` to the matching
 * display method. `UpdateSelectedItemDetails` pushes the current `EditedObject` name and mark back
 * into the header, the lists and the tree. `ApplyValueChange` creates an equation node and keeps
 * it in `app`, which `BuildFormulaText` needs later, so `ApplyValueChange` with `Source` or
 * `InvertedSource` must run first.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow
    {
        /// <summary>
        /// Refreshes every visible copy of the edited object's name and mark. It does nothing
        /// unless `EditedObject` is non-null and its type passes the `JeTridaZdedena` check. The
        /// header gets the non-indexed mark, because `mark` is only reassigned further down.
        /// </summary>
        private void UpdateSelectedItemDetails()
        {
            if (EditedObject != null && PARAM.JeTridaZdedena(EditedObject.GetType(), StringLookup.Lookup(-1721612818)))
            {
                var name = PARAM.DejNazev(EditedObject);
                var mark = PARAM.DejCelouZnackuPromennych(EditedObject, MODDEJCELOUZNACKUPROMENNYCH.MEZ_ZNACKAVE_ZNAK,
                    EditedObject.OwnerTreeNodeStructure, false);
                NameBox.Text = name;
                DetailsGroup.Header = name + StringLookup.Lookup(-1721610267) + mark;

                // Each `ListEntry` is changed in place, so the default view is refreshed to make
                // the `ListView` redraw the new values.
                if (activeList != null && activeList.SelectedItem != null)
                {
                    ((ListEntry)activeList.SelectedItem).Name = name;
                    ((ListEntry)activeList.SelectedItem).Mark = mark;
                    var view =
                        CollectionViewSource.GetDefaultView(activeList.Items);
                    view.Refresh();
                }

                // The parent node's `Tag` must pass this check before it may be cast to
                // `ZARIZENIDATA`.
                if (PARAM.JeTridaZdedena(EditedObject.OwnerTreeNodeStructure.Parent.Tag.GetType(), StringLookup.Lookup(-1721624449)))
                {
                    var device = (PARAM.ZARIZENIDATA)EditedObject.OwnerTreeNodeStructure.Parent.Tag;
                    if (device.Typ == TYP.BinarniSekvence ||
                        device.Typ == TYP.Poplachy)
                    {
                        // For these two device types, this replaces the header set above with a
                        // longer one that adds `bul(device)` between two lookup strings.
                        DetailsGroup.Header = name + StringLookup.Lookup(-1721610267) + mark + StringLookup.Lookup(-1721625290) +
                                              bul(device) + StringLookup.Lookup(-1721610886);
                    }
                }


                // In service access the tree and `ListView204` show the indexed form of the mark
                // and the database id.
                if (InputValidator.CurrentAccessLevel == AccessMode.AccessLevel.Service)
                {
                    mark = PARAM.DejCelouZnackuPromennych(EditedObject, MODDEJCELOUZNACKUPROMENNYCH.MEZ_ZNACKAVE_ZNAK_INDEXACE,
                        EditedObject.OwnerTreeNodeStructure, false);
                    // `databaseId` stays null unless the owner node's `Tag` passes the check, so
                    // the list entry then gets null.
                    int? databaseId = default(int?);
                    if (PARAM.JeTridaZdedena(EditedObject.OwnerTreeNodeStructure.Tag.GetType(), StringLookup.Lookup(-1721608420)))
                    {
                        databaseId = (int)((PARAM.VELICINADATA)EditedObject).IDVDatabazi;
                    }

                    ((TextBlock)((StackPanel)((TreeViewItem)TreeView127.SelectedItem).Header).Children[1]).Text =
                        mark + StringLookup.Lookup(-1721627301) + name;

                    // `TreeView127.SelectedItem` must be a `TreeViewItem` whose `Header` is a
                    // `StackPanel` with at least two children; the second child must be a
                    // `TextBlock`.
                    if (ListView204 != null && ListView204.SelectedItem != null)
                    {
                        ((ListEntry)ListView204.SelectedItem).Name = name;
                        ((ListEntry)ListView204.SelectedItem).Mark = mark;
                        ((ListEntry)ListView204.SelectedItem).dje_qB337GYFT7QJG389DZNX95DB7ES_ejd = databaseId;
                        var view = CollectionViewSource.GetDefaultView(ListView204.Items);
                        view.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// `source` must be an `OBJEKTDATA`. The value from `JeVolnyVstup` is cast to byte, which
        /// keeps only its low 8 bits in an unchecked context, before `bxl` uses it.
        /// </summary>
        internal PARAM.TreeNodeStructure CreateTreeNode(TYP type, object source, int index)
        {
            var node = bxl(DeviceTree, type,
                (byte)PARAM.JeVolnyVstup(((PARAM.OBJEKTDATA)source).OwnerTreeNodeStructure, type, index,
                    DeviceTree.VlastnostiParametru));
            return node;
        }

        /// <summary>
        /// The selected item's `Tag` must be an `ANALOGDATA` whose `Parent` is a `TLAKELGASDATA`,
        /// or the casts throw. `bxr(DeviceList)` runs even when nothing is selected.
        /// </summary>
        private void OnItemListSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (((ListView)sender).SelectedItem != null)
            {
                displayContext.cgc = ((ListView)sender).SelectedIndex;
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;
                Label217.Visibility = Visibility.Hidden;
                ShowAnalogData((PARAM.ANALOGDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
                TextBox365.Text = string.Format(StringLookup.Lookup(-1721623670),
                    ((PARAM.TLAKELGASDATA)((PARAM.ANALOGDATA)((ListEntry)((ListView)sender).SelectedItem).Tag).Parent).VyrobniCislo);
            }

            // When `ky()` is true, the panel stays visible but disabled, and `Label217` shows the
            // resource message.
            if (((ListView)sender).SelectedItem != null && ((ListEntry)((ListView)sender).SelectedItem).ky())
            {
                ContentScroller.IsEnabled = false;
                Label217.Visibility = Visibility.Visible;
                Label217.Content = ResourceStrings.dje_q9LU39KWMU8LAC34VUXNPLYXBRKYHZ3U65J2T6NCTMGACUDBFE3FQ_ejd;
            }

            if (((ListView)sender).SelectedItem != null)
            {
                // `+=` appends to whatever header is already there rather than replacing it.
                DetailsGroup.Header += StringLookup.Lookup(-1721625290) +
                                       bul((PARAM.ZARIZENIDATA)((ListEntry)((ListView)sender).SelectedItem).Tag
                                           .OwnerTreeNodeStructure.Parent.Tag) + StringLookup.Lookup(-1721610886);
            }

            bxr(DeviceList);
        }

        /// <summary>
        /// Handles selection in several `ListView`s (the sender is cast to `ListView`). It first
        /// resets the shared panels, then uses the entry's `Tag.Typ` to choose at most one
        /// type-specific setup. It then records the index, sets visibility and updates the info
        /// label.
        /// </summary>
        private void OnTreeSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            bxw();
            ContentScroller.Visibility = Visibility.Visible;
            ContentScroller.IsEnabled = true;
            Label217.Visibility = Visibility.Hidden;
            Label061.Visibility = Visibility.Hidden;
            ListView062.Visibility = Visibility.Hidden;
            Label064.Visibility = Visibility.Hidden;
            bxx();

            // `Citac` and `RozsireneStavoveSlovo` both go to `ShowMeter`. The `Tag` must therefore
            // be a `CITACDATA` for either type.
            if (((ListView)sender).SelectedItem != null &&
                (((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.Citac ||
                 ((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.RozsireneStavoveSlovo))
            {
                bya();
                ShowMeter((PARAM.CITACDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
            }

            if (((ListView)sender).SelectedItem != null &&
                ((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.VstupniBinar)
            {
                byh();
                bvd((PARAM.BINARDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
            }

            if (((ListView)sender).SelectedItem != null &&
                ((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.ExterniAda)
            {
                byi();
                ShowAnalogData((PARAM.ANALOGDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
            }

            if (((ListView)sender).SelectedItem != null &&
                ((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.VystupniBinar)
            {
                byj();
                bvd((PARAM.BINARDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
            }

            if (((ListView)sender).SelectedItem != null &&
                ((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.ImpulsniVystup)
            {
                byk();
                ShowImpulseOutput((PARAM.IMPVYSTUPDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
            }

            if (((ListView)sender).SelectedItem != null &&
                ((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.AnalogovyVystup)
            {
                byl();
                ShowAnalogData((PARAM.ANALOGDATA)((ListEntry)((ListView)sender).SelectedItem).Tag);
            }

            // Only for `ChannelList`, `cgf` picks which `displayContext` slot from `cgj` to `cgo`
            // keeps the index. For example, `cgf` 3 stores it in `cgl`. A `cgf` value outside 1–6
            // stores nothing.
            if (sender == ChannelList && !(((ListView)sender).SelectedIndex == -1))
            {
                if (displayContext.cgf == 1)
                {
                    displayContext.cgj = ((ListView)sender).SelectedIndex;
                }

                if (displayContext.cgf == 2)
                {
                    displayContext.cgk = ((ListView)sender).SelectedIndex;
                }

                if (displayContext.cgf == 3)
                {
                    displayContext.cgl = ((ListView)sender).SelectedIndex;
                }

                if (displayContext.cgf == 4)
                {
                    displayContext.cgm = ((ListView)sender).SelectedIndex;
                }

                if (displayContext.cgf == 5)
                {
                    displayContext.cgn = ((ListView)sender).SelectedIndex;
                }

                if (displayContext.cgf == 6)
                {
                    displayContext.cgo = ((ListView)sender).SelectedIndex;
                }
            }

            if (sender == ListView101)
            {
                if (displayContext.cgg == 1 && !(((ListView)sender).SelectedIndex == -1))
                {
                    displayContext.cgp = ((ListView)sender).SelectedIndex;
                }

                // With nothing to show, `ListView101` is swapped for `TextBlock102`.
                if (((ListView)sender).Items.Count == 0 || ((ListView)sender).SelectedIndex == -1)
                {
                    ((ListView)sender).Visibility = Visibility.Hidden;
                    TextBlock102.Visibility = Visibility.Visible;
                }
                else
                {
                    ((ListView)sender).Visibility = Visibility.Visible;
                    TextBlock102.Visibility = Visibility.Hidden;
                }
            }

            // A cleared selection hides the content area, even after a type branch above made it
            // visible.
            if (((ListView)sender).SelectedIndex == -1)
            {
                ContentScroller.Visibility = Visibility.Hidden;
                ContentScroller.IsEnabled = false;
            }

            if (((ListView)sender).SelectedItem != null)
            {
                infoLabel.Content = cds() + StringLookup.Lookup(-1721610911) +
                                    bul((PARAM.ZARIZENIDATA)((ListEntry)((ListView)sender).SelectedItem).Tag.OwnerTreeNodeStructure
                                        .Parent.Tag) + StringLookup.Lookup(-1721610886);
            }

            // This check comes after the type branches, so `ShowMeter` has already run for an
            // extended status word. The panel is then disabled afterwards.
            if (((ListView)sender).SelectedItem != null && ((ListEntry)((ListView)sender).SelectedItem).ky() &&
                ((ListEntry)((ListView)sender).SelectedItem).Tag.Typ == TYP.RozsireneStavoveSlovo)
            {
                ContentScroller.IsEnabled = false;
                Label217.Visibility = Visibility.Visible;
                Label217.Content = ResourceStrings.dje_q9LU39KWMU8LAC34VUXNPLYXBRKYHZ3U65J2T6NCTMGACUDBFE3FQ_ejd;
            }

            // This assignment comes last, so it overrides the `ListView101` hiding above. A
            // non-empty `ListView101` with nothing selected ends up visible.
            if (((ListView)sender).Items.Count == 0) ((ListView)sender).Visibility = Visibility.Hidden;
            else ((ListView)sender).Visibility = Visibility.Visible;

            bxr(ChannelList);
        }

        /// <summary>
        /// Makes the selected entry's `Tag` the `EditedObject` and opens the editing panels for it.
        /// A cleared selection changes nothing.
        /// </summary>
        private void OnObjectListSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (((ListView)sender).SelectedItem != null)
            {
                EditedObject = ((ListEntry)((ListView)sender).SelectedItem).Tag;
                cco();
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;
                StackPanel234.Visibility = Visibility.Visible;
                StackPanel232.Visibility = Visibility.Visible;
                ValueWrapPanel.Visibility = Visibility.Visible;

                // `StackPanel693` is shown when the first element of either `Oznaceni` or `Nazev`
                // is nonzero.
                if (((PARAM.OBJEKTCISLODATA)EditedObject).Oznaceni[0] != 0 || ((PARAM.OBJEKTCISLODATA)EditedObject).Nazev[0] != 0)
                {
                    StackPanel693.Visibility = Visibility.Visible;
                }
                else
                {
                    StackPanel693.Visibility = Visibility.Hidden;
                }

                displayContext.cgi = ((ListView)sender).SelectedIndex;
                AddressBox.Text = PARAM.DejCelouZnackuPromennych(EditedObject, MODDEJCELOUZNACKUPROMENNYCH.MEZ_ZNACKAVE_ZNAK,
                    EditedObject.OwnerTreeNodeStructure, false);
                NameBox.Text = PARAM.DejNazev(EditedObject);
                // The header is reset here, and `UpdateSelectedItemDetails` later rebuilds it from
                // the name and mark.
                DetailsGroup.Header = ResourceStrings.dje_q2LB4GJ6EXC4DL8HLLVZNCEDXAS_ejd;
            }
        }


        /// <summary>
        /// Sorts the clicked column. A click on the same header as last time flips the direction,
        /// and a click on a different header starts ascending. `aov` and `aow` keep the last header
        /// and direction between clicks. Padding headers are ignored.
        /// </summary>
        private void OnColumnHeaderClick(object sender, RoutedEventArgs args)
        {
            var header = args.OriginalSource as GridViewColumnHeader;
            if (header != null && header.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                if (header != aov)
                {
                    direction = ListSortDirection.Ascending;
                }
                else if (aow == ListSortDirection.Ascending)
                {
                    direction = ListSortDirection.Descending;
                }
                else
                {
                    direction = ListSortDirection.Ascending;
                }

                // The column's `DisplayMemberBinding` must be a `Binding`, and its path names the
                // property to sort by.
                var propertyPath = ((Binding)((GridViewColumnHeader)args.OriginalSource).Column.DisplayMemberBinding).Path.Path;
                SortListViewByProperty(propertyPath, direction, sender);
                aov = header;
                aow = direction;
            }
        }

        /// <summary>
        /// Clearing the old sort descriptions first means the list is sorted by one property only.
        /// An empty property name leaves the current order untouched.
        /// </summary>
        private void SortListViewByProperty(string propertyName, ListSortDirection direction, object listView)
        {
            var hasProperty = propertyName != string.Empty;
            if (hasProperty)
            {
                var view = CollectionViewSource.GetDefaultView(((ListView)listView).Items);
                view.SortDescriptions.Clear();
                SortDescription sortDescription = new SortDescription(propertyName, direction);
                view.SortDescriptions.Add(sortDescription);
                view.Refresh();
            }
        }

        /// <summary>
        /// Sorts only the items directly under each root and their children, ascending by one
        /// looked-up property. Items deeper than that keep their order.
        /// </summary>
        private void SortTreeItemsRecursively(TreeView tree)
        {
            foreach (TreeViewItem item in tree.Items)
            {
                item.Items.Refresh();
                item.Items.SortDescriptions.Clear();
                item.Items.SortDescriptions.Add(new SortDescription(StringLookup.Lookup(-1721625561),
                    ListSortDirection.Ascending));

                foreach (TreeViewItem child in item.Items)
                {
                    child.Items.Refresh();
                    child.Items.SortDescriptions.Clear();
                    child.Items.SortDescriptions.Add(new SortDescription(StringLookup.Lookup(-1721625561),
                        ListSortDirection.Ascending));
                }
            }
        }

        /// <summary>
        /// The two radio buttons store 1 or 2 in `cgr` and show data chosen by `cgb`. The second
        /// button's argument is always one more than the first's: for example, `cgb` 1 shows
        /// counter 8 or 9. `cgb` values 5–7 and any value not listed do nothing.
        /// </summary>
        private void OnChannelButtonClick(object sender, RoutedEventArgs args)
        {
            if (sender == RadioButton215)
            {
                displayContext.cgr = 1;
                switch (displayContext.cgb)
                {
                    case 1:
                        ShowCounterAt(8);
                        break;

                    case 2:
                        bux(2);
                        break;

                    case 3:
                        buz(4);
                        break;

                    case 4:
                        buz(6);
                        break;

                    case 5:
                        break;

                    case 6:
                        break;

                    case 7:
                        break;

                    case 8:
                        bva(0);
                        break;

                    case 9:
                        bvc(1);
                        break;
                }
            }

            if (sender == RadioButton216)
            {
                displayContext.cgr = 2;
                switch (displayContext.cgb)
                {
                    case 1:
                        ShowCounterAt(9);
                        break;

                    case 2:
                        bux(3);
                        break;

                    case 3:
                        buz(5);
                        break;

                    case 4:
                        buz(7);
                        break;

                    case 8:
                        bva(1);
                        break;

                    case 9:
                        bvc(2);
                        break;
                }
            }
        }

        private void OnPanelMouseDown(object sender, MouseButtonEventArgs args)
        {
            ContentScroller.Visibility = Visibility.Hidden;
        }

        private void OnPanelKeyDown(object sender, KeyEventArgs args)
        {
        }

        /// <summary>
        /// Maps each archive or device toggle to a fixed index. No toggle maps to 6, and any
        /// unrecognised sender returns 0, the same value as `DataArchiveToggle`.
        /// </summary>
        private byte GetButtonIndex(object button)
        {
            if (button == DataArchiveToggle)
                return 0;
            if (button == InstantBinaryToggle)
                return 1;
            if (button == DailyArchiveToggle)
                return 2;
            if (button == ExtremeArchiveToggle)
                return 3;
            if (button == MonthlyArchiveToggle)
                return 4;
            if (button == BillingArchiveToggle)
                return 5;
            if (button == CommunicatingDevicesToggle)
                return 7;
            if (button == SecondaryDevicesToggle)
                return 8;

            return 0;
        }

        /// <summary>
        /// Creates an equation node and sets its data address from the source object. The number is
        /// shifted by 8 bits and added to the type: type 3 with number 2 gives 3 + 2·256 = 515. The
        /// node's expression is then written for the current language.
        /// </summary>
        internal void ApplyValueChange(object source, AccessMode.ChangeKind kind)
        {
            var expression = string.Empty;
            // Runs before `bxl` so that the device tree's selected node is the one the new node is
            // created under.
            SelectDeviceNodes();
            PARAM.TreeNodeStructure node = bxl(DeviceTree, TYP.RovniceVypoctu, 0);

            ((PARAM.ROVNICEDATA)node.Tag).AdresaDatVeliciny =
                (uint)((PARAM.OBJEKTDATA)source).Typ +
                ((PARAM.OBJEKTCISLODATA)source).Cislo * 256u;
            if (kind == AccessMode.ChangeKind.Value)
            {
                expression = BuildLabelForSource(AccessMode.ChangeKind.Value);
            }

            // Only `Source` and `InvertedSource` store the node in `app`, which `BuildFormulaText`
            // later writes into. `Value` leaves `app` as it was.
            if (kind == AccessMode.ChangeKind.Source)
            {
                expression = BuildLabelForSource(AccessMode.ChangeKind.Source);
                app = (PARAM.ROVNICEDATA)node.Tag;
            }

            // The inverted form puts a looked-up prefix before the label.
            if (kind == AccessMode.ChangeKind.InvertedSource)
            {
                expression = StringLookup.Lookup(-1721625551);
                expression += BuildLabelForSource(AccessMode.ChangeKind.InvertedSource);
                app = (PARAM.ROVNICEDATA)node.Tag;
            }

            // A `kind` not handled above writes an empty expression.
            PARAM.ArrayStringJazykFromTo.getArray(((PARAM.ROVNICEDATA)node.Tag).MatVyraz, expression, (int)InputValidator.LanguageIndex);
            InputValidator.ebg(DeviceTree, node);
        }

        /// <summary>
        /// Writes a formula into the equation kept in `app`, so `app` must already be set. Its two
        /// numbers are maximum·4 − minimum·20, formatted with a looked-up format string, and
        /// maximum − minimum, formatted for the current culture. For example, minimum 1 and maximum
        /// 5 give 0 and 4.
        /// </summary>
        internal void BuildFormulaText(double minimum, double maximum)
        {
            var text = StringLookup.Lookup(-1721611284) + BuildLabelForSource(AccessMode.ChangeKind.Source) + StringLookup.Lookup(-1721625527) +
                       (maximum * 4 - minimum * 20).ToString(StringLookup.Lookup(-1721625533)) + StringLookup.Lookup(-1721625493) + (maximum - minimum).ToString();
            var expression = text;
            PARAM.ArrayStringJazykFromTo.getArray(app.MatVyraz, expression, (int)InputValidator.LanguageIndex);
        }

        /// <summary>
        /// Builds the full mark of either the edited object (`Value`) or the `ComboBox522`
        /// selection (`Source`, `InvertedSource`, handled the same way). The mark is wrapped in two
        /// lookup strings when the object's `Oznaceni[0]` is nonzero. Any other `kind` returns an
        /// empty string.
        /// </summary>
        internal string BuildLabelForSource(AccessMode.ChangeKind kind)
        {
            var mark = string.Empty;
            if (kind == AccessMode.ChangeKind.Value)
            {
                mark = PARAM.DejCelouZnackuPromennych(EditedObject, MODDEJCELOUZNACKUPROMENNYCH.MEZ_PLNE_ZNACKAVE_ZNAK,
                    EditedObject.OwnerTreeStructure.Nodes[0], false);

                return ((PARAM.VELICINADATA)EditedObject).Oznaceni[0] != 0 ? StringLookup.Lookup(-1721625476) + mark + StringLookup.Lookup(-1721625484) : mark;
            }

            if (kind == AccessMode.ChangeKind.Source)
            {
                // `ComboBox522` must have a selected `ComboBoxItem` whose `Tag` is a
                // `VELICINADATA`.
                mark = PARAM.DejCelouZnackuPromennych(((ComboBoxItem)ComboBox522.SelectedItem).Tag,
                    MODDEJCELOUZNACKUPROMENNYCH.MEZ_PLNE_ZNACKAVE_ZNAK,
                    ((PARAM.OBJEKTDATA)((ComboBoxItem)ComboBox522.SelectedItem).Tag).OwnerTreeStructure.Nodes[0],
                    false);
                return ((PARAM.VELICINADATA)((ComboBoxItem)ComboBox522.SelectedItem).Tag).Oznaceni[0] != 0
                    ? StringLookup.Lookup(-1721625476) + mark + StringLookup.Lookup(-1721625484)
                    : mark;
            }

            if (kind == AccessMode.ChangeKind.InvertedSource)
            {
                mark = PARAM.DejCelouZnackuPromennych(((ComboBoxItem)ComboBox522.SelectedItem).Tag,
                    MODDEJCELOUZNACKUPROMENNYCH.MEZ_PLNE_ZNACKAVE_ZNAK,
                    ((PARAM.OBJEKTDATA)((ComboBoxItem)ComboBox522.SelectedItem).Tag).OwnerTreeStructure.Nodes[0],
                    false);
                return ((PARAM.VELICINADATA)((ComboBoxItem)ComboBox522.SelectedItem).Tag).Oznaceni[0] != 0
                    ? StringLookup.Lookup(-1721625476) + mark + StringLookup.Lookup(-1721625484)
                    : mark;
            }

            return mark;
        }

        /// <summary>
        /// Scans the children of the first root. Every matching child becomes the selected node in
        /// turn, so the last match wins. With no match, the selection is unchanged.
        /// </summary>
        internal void SelectDeviceNodes()
        {
            int index = 0;

            for (; index < DeviceTree.Nodes[0].Nodes.Count; index++)
            {
                if (DeviceTree.Nodes[0].Nodes[index].Tag.Typ == TYP.BrovniceVypoctu)
                {
                    DeviceTree.SelectedNode = DeviceTree.Nodes[0].Nodes[index].Tag.OwnerTreeNodeStructure;
                }
            }
        }

        /// <summary>
        /// Sets `GridViewColumn063`'s header as a side effect: tabs 1–3 share one caption and tabs
        /// 4–6 share another. Any other tab index leaves the header alone and returns
        /// `default(TYP)`.
        /// </summary>
        internal TYP MapTabIndexToType(byte tabIndex)
        {
            TYP type = default(TYP);
            switch (tabIndex)
            {
                case 1:
                    GridViewColumn063.Header = ResourceStrings.dje_qW99QB7EHAR9744AJNEPBHUXBCW_ejd;
                    type = TYP.RozsireneStavoveSlovo;
                    break;

                case 2:
                    GridViewColumn063.Header = ResourceStrings.dje_qW99QB7EHAR9744AJNEPBHUXBCW_ejd;
                    type = TYP.VstupniBinar;
                    break;

                case 3:
                    GridViewColumn063.Header = ResourceStrings.dje_qW99QB7EHAR9744AJNEPBHUXBCW_ejd;
                    type = TYP.ExterniAda;
                    break;

                case 4:
                    GridViewColumn063.Header = ResourceStrings.dje_qS6HMFXYA7YRT2TRMRFUAWEBE9W_ejd;
                    type = TYP.ImpulsniVystup;
                    break;

                case 5:
                    GridViewColumn063.Header = ResourceStrings.dje_qS6HMFXYA7YRT2TRMRFUAWEBE9W_ejd;
                    type = TYP.VystupniBinar;
                    break;

                case 6:
                    GridViewColumn063.Header = ResourceStrings.dje_qS6HMFXYA7YRT2TRMRFUAWEBE9W_ejd;
                    type = TYP.AnalogovyVystup;
                    break;
            }

            return type;
        }
    }
}
