/*
 * Drives the data-source and object-type pages of the parameter editor window. Each toggle handler
 * unchecks its whole group, checks only the sender and records it in the shared editState. It then
 * fills a ListView from the parameter Tree and picks which panels to show, with hostWindow's
 * access features and view mode deciding the extra panels through SetSectionVisibility. The Load*
 * helpers each clear a ListView, add ListItemModel rows through AddListItem from a filtered query
 * over Tree, and finish with UpdateListMarks. Rows go straight into Items, so every refill must
 * clear first or rows would duplicate.
 */
namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Handles a click on any of the eleven data-source toggles, with k as the sender. It maps
        /// the toggle to a TYP_DS value, shows the panels that fit that source and refills
        /// ItemList123 from CommonParam.naplnDS for it.
        /// </summary>
        private void OnDataSourceSelected(object k, System.Windows.RoutedEventArgs q) {
            // The whole group is unchecked so that only the sender ends checked. A sender outside
            // the group leaves every toggle unchecked and DataSource at its previous value, and
            // the list is then refilled for that old source.
            FilterToggle111.IsChecked = new System.Nullable<bool>(false);
            FilterToggle113.IsChecked = new System.Nullable<bool>(false);
            FilterToggle114.IsChecked = new System.Nullable<bool>(false);
            FilterToggle115.IsChecked = new System.Nullable<bool>(false);
            FilterToggle116.IsChecked = new System.Nullable<bool>(false);
            FilterToggle117.IsChecked = new System.Nullable<bool>(false);
            FilterToggle118.IsChecked = new System.Nullable<bool>(false);
            FilterToggle119.IsChecked = new System.Nullable<bool>(false);
            FilterToggle120.IsChecked = new System.Nullable<bool>(false);
            FilterToggle121.IsChecked = new System.Nullable<bool>(false);
            FilterToggle122.IsChecked = new System.Nullable<bool>(false);
            // All dependent panels start hidden; only the branches below and the final block
            // reopen the ones that fit the chosen source.
            ItemList123.Visibility = System.Windows.Visibility.Hidden;
            SectionGroup124.Visibility = System.Windows.Visibility.Hidden;
            Panel125.Visibility = System.Windows.Visibility.Hidden;
            Panel127.Visibility = System.Windows.Visibility.Hidden;
            LayoutGrid129.Visibility = System.Windows.Visibility.Hidden;
            HeaderPanel.Visibility = System.Windows.Visibility.Hidden;
            Panel34.Visibility = System.Windows.Visibility.Hidden;
            editState.Object4 = k;
            // Header and enabled state are reset to defaults on every call because only the dS10
            // branch changes IsEnabled.
            SectionGroup124.Header = CommonCore.Properties.Resources.sOther;
            ItemList123.IsEnabled = true;
            if (k == FilterToggle111) {
                FilterToggle111.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dSALL;
                SectionGroup124.Visibility = System.Windows.Visibility.Visible;
                Panel125.Visibility = System.Windows.Visibility.Visible;
                // For the all-sources choice the label text comes from BuildArchiveLengthText.
                FieldLabel126.Content = BuildArchiveLengthText();
            }

            if (k == FilterToggle113) {
                FilterToggle113.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS1;
            }

            if (k == FilterToggle114) {
                FilterToggle114.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS2;
            }

            if (k == FilterToggle115) {
                FilterToggle115.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS3;
            }

            if (k == FilterToggle116) {
                FilterToggle116.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS4;
            }

            if (k == FilterToggle117) {
                FilterToggle117.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS5;
            }

            if (k == FilterToggle118) {
                FilterToggle118.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS6;
                SectionGroup124.Visibility = System.Windows.Visibility.Visible;
                LayoutGrid129.Visibility = System.Windows.Visibility.Visible;
                FieldLabel130.Content = CommonCore.Properties.Resources.sZmenaPoradi;
                // The bit with value 2 in the header byte drives the option. A value of 6 gives 6
                // & 2 = 2, so the box is checked and LayoutGrid132 shown. A value of 5 gives 0, so
                // the box is cleared and the grid hidden.
                if ((System.Convert.ToByte(Tree.StrktParametru.Hlavicka.InformaceProTelves) & 2) > 0) {
                    OptionCheck131.IsChecked = new System.Nullable<bool>(true);
                    LayoutGrid132.Visibility = System.Windows.Visibility.Visible;
                } else {
                    OptionCheck131.IsChecked = new System.Nullable<bool>(false);
                    LayoutGrid132.Visibility = System.Windows.Visibility.Hidden;
                }
            }

            if (k == FilterToggle119) {
                FilterToggle119.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS7;
            }

            if (k == FilterToggle120) {
                FilterToggle120.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS8;
            }

            if (k == FilterToggle121) {
                FilterToggle121.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS9;
            }

            if (k == FilterToggle122) {
                FilterToggle122.IsChecked = new System.Nullable<bool>(true);
                editState.DataSource = CommonCore.CommonParam.TYP_DS.dS10;
                // For dS10 the list stays enabled only when IsReadOnly is true or any one of the
                // three key flags is set. Otherwise it is disabled while still being filled below.
                ItemList123.IsEnabled = IsReadOnly || AHoHASP.HASP.HaspInfo.jeMetrologickyKlic || AHoHASP.HASP.HaspInfo.jePartnerKlic || AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            }

            // The stored index is the enum's underlying integer value, so it follows the numeric
            // values of the TYP_DS members.
            editState.SelectedIndex4 = (int)editState.DataSource;
            // Cleared before the refill; without this each selection would append its rows after
            // those of the previously chosen source.
            ItemList123.Items.Clear();
            System.Collections.ObjectModel.ObservableCollection<CommonCore.CommonParam.DS_ITEM> dsItemList = CommonCore.CommonParam.naplnDS(Tree, editState.DataSource);
            foreach (CommonCore.CommonParam.DS_ITEM dsItem in dsItemList) {
                ListItemModel abModel = new ListItemModel();
                abModel.BoolCheckBox = dsItem.BoolCheckBox;
                // Each DS_ITEM is copied field by field into a new ListItemModel, with its icon
                // path turned into image data by LoadEmbeddedImage.
                abModel.ImageData = LoadEmbeddedImage(dsItem.IconPath);
                abModel.Mark = dsItem.Mark;
                abModel.Name = dsItem.Name;
                abModel.VisAddr = dsItem.VisAddr;
                abModel.Tag = dsItem.Tag;
                ItemList123.Items.Add(abModel);
            }

            // When DataSource is the enum's zero value the list is filled but stays hidden.
            if (editState.DataSource != 0) {
                ItemList123.Visibility = System.Windows.Visibility.Visible;
                // Panel127 appears only with the jFR feature. Without it, SectionGroup124 keeps
                // whatever the branches above set.
                if (hostWindow.HasFeature(ViewModes.AccessRight.jFR)) {
                    SectionGroup124.Visibility = System.Windows.Visibility.Visible;
                    Panel127.Visibility = System.Windows.Visibility.Visible;
                } else {
                    Panel127.Visibility = System.Windows.Visibility.Hidden;
                }

                // Collapsed is not Visible, so this call can show HeaderPanel at most and always
                // leaves Panel34 hidden.
                SetSectionVisibility(System.Windows.Visibility.Collapsed);
            }
        }

        /// <summary>
        /// Hides both panels, then shows HeaderPanel only when hostWindow has the jFD feature and
        /// its view mode is GS or GC. Panel34 also needs k to equal Visible. k is used only in that
        /// comparison and is never assigned to a panel, so Hidden and Collapsed act the same.
        /// </summary>
        internal void SetSectionVisibility(System.Windows.Visibility k) {
            HeaderPanel.Visibility = System.Windows.Visibility.Hidden;
            Panel34.Visibility = System.Windows.Visibility.Hidden;
            if (hostWindow.HasFeature(ViewModes.AccessRight.jFD)) {
                if (hostWindow.CurrentViewMode == ViewModes.ViewMode.GS || hostWindow.CurrentViewMode == ViewModes.ViewMode.GC) {
                    HeaderPanel.Visibility = System.Windows.Visibility.Visible;
                    if (k == System.Windows.Visibility.Visible) {
                        Panel34.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Hides ItemList139 and its info text. Only for FilterToggle137 does it set SelectedIndex6
        /// to 1, reload the list and restore the selection saved in SelectedIndex15.
        /// OnObjectListSelectionChanged then runs for any sender, with a null event argument, even
        /// when the list was not reloaded.
        /// </summary>
        private void OnAltSourceChecked(object k, System.Windows.RoutedEventArgs q) {
            ItemList139.Visibility = System.Windows.Visibility.Hidden;
            InfoText140.Visibility = System.Windows.Visibility.Hidden;
            if (k == FilterToggle137) {
                editState.SelectedIndex6 = 1;
                editState.Object6 = FilterToggle137;
                FilterToggle137.IsChecked = new System.Nullable<bool>(true);
                LoadAltSourceList(true, ItemList139);
                ItemList139.SelectedIndex = editState.SelectedIndex15;
            }

            OnObjectListSelectionChanged(ItemList139, null);
        }

        /// <summary>
        /// Handles the object-type toggles. It unchecks all nine, hides and disables ScrollArea,
        /// collapses all panels, then runs the branch that matches the sender.
        /// </summary>
        private void OnObjectTypeChecked(object k, System.Windows.RoutedEventArgs q) {
            FilterOptionOne.IsChecked = new System.Nullable<bool>(false);
            ComponentToggleEleven.IsChecked = new System.Nullable<bool>(false);
            FilterOptionThree.IsChecked = new System.Nullable<bool>(false);
            FilterOptionFour.IsChecked = new System.Nullable<bool>(false);
            FilterOptionFive.IsChecked = new System.Nullable<bool>(false);
            FilterOptionSix.IsChecked = new System.Nullable<bool>(false);
            FilterOptionSeven.IsChecked = new System.Nullable<bool>(false);
            FilterOptionEight.IsChecked = new System.Nullable<bool>(false);
            FilterHintBadge.IsChecked = new System.Nullable<bool>(false);
            ScrollArea.Visibility = System.Windows.Visibility.Hidden;
            ScrollArea.IsEnabled = false;
            CollapseAllPanels();
            if (k == FilterOptionOne) {
                editState.Object7 = FilterOptionOne;
                FilterOptionOne.IsChecked = new System.Nullable<bool>(true);
                // The first option acts as a click on ActionButton465, passing a null event
                // argument.
                OnSetupItemClick(ActionButton465, null);
            }

            // This branch neither re-checks the toggle nor records it in Object7; it only calls
            // BuildInputEditors.
            if (k == ComponentToggleEleven) {
                BuildInputEditors();
            }

            if (k == FilterOptionThree || k == FilterOptionFour || k == FilterOptionFive || k == FilterOptionSix || k == FilterOptionSeven) {
                editState.Object7 = (System.Windows.Controls.Primitives.ToggleButton)k;
                ((System.Windows.Controls.Primitives.ToggleButton)k).IsChecked = new System.Nullable<bool>(true);
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA objektVCislo;
                // Looks up the object whose type GetTypeForSender gives for this toggle, with 0 as
                // the second argument. When one exists it becomes SelectedObject and opens in the
                // editor. When none exists the toggle goes to AddMapEntry instead.
                objektVCislo = Tree.FindObjectTypCislo(GetTypeForSender(k), (byte)0);
                if (objektVCislo != null) {
                    SelectedObject = objektVCislo;
                    RefreshObjectEditor();
                    EditSelectedObject(SelectedObject);
                } else {
                    AddMapEntry((System.Windows.Controls.Primitives.ToggleButton)k);
                }
            }

            if (k == FilterOptionEight) {
                ItemList169.Visibility = System.Windows.Visibility.Visible;
                editState.Object7 = (System.Windows.Controls.Primitives.ToggleButton)k;
                FilterOptionEight.IsChecked = new System.Nullable<bool>(true);
                // activeList is pointed at this list before it is filled.
                activeList = ItemList169;
                FillChannelList(ItemList169);
                // Restores the stored selection. A stored -1 leaves SelectedObject unchanged. A
                // selected row must hold an OBJEKTDATA in its Tag or the cast throws.
                ItemList169.SelectedIndex = editState.SelectedIndex8;
                if (ItemList169.SelectedIndex != -1) {
                    SelectedObject = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ListItemModel)ItemList169.Items.GetItemAt(ItemList169.SelectedIndex)).Tag;
                }

                // RefreshObjectEditor runs whether or not a row was selected.
                RefreshObjectEditor();
            }

            if (k == FilterHintBadge) {
                ScrollArea.Visibility = System.Windows.Visibility.Visible;
                ScrollArea.IsEnabled = true;
                editState.Object7 = (System.Windows.Controls.Primitives.ToggleButton)k;
                FilterHintBadge.IsChecked = new System.Nullable<bool>(true);
                ButtonWrap.Visibility = System.Windows.Visibility.Hidden;
                Panel912.Visibility = System.Windows.Visibility.Hidden;
                // This header stays when no child of a matching type is found in the loop below.
                DetailGroup.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;
                var indexRoot = 0;
                // Scans every child of the first root node, so Tree.Nodes must hold at least one
                // node. There is no break, so later matches only repeat the same settings. For
                // example, one child of type POLOHA_INC_EQ and one of type POLOHA_STARTER together
                // show both action buttons, the wrap, Panel912 and the encoder header.
                while (indexRoot < Tree.Nodes[0].Nodes.Count) {
                    if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(Tree.Nodes[0].Nodes[indexRoot].Tag.Typ, Telves.Comms.Core.Enums.TYP.POLOHA_INC_SNMODTIS, Telves.Comms.Core.Enums.TYP.POLOHA_INC_EQ)) {
                        // Nothing in this method hides ActionButton913 or ActionButton914, so they
                        // keep any visibility set earlier.
                        ActionButton913.Visibility = System.Windows.Visibility.Visible;
                        ButtonWrap.Visibility = System.Windows.Visibility.Visible;
                        Panel912.Visibility = System.Windows.Visibility.Visible;
                        DetailGroup.Header = CommonCore.Properties.Resources.sVymenaEnkoderu;
                    }

                    if (Tree.Nodes[0].Nodes[indexRoot].Tag.Typ == Telves.Comms.Core.Enums.TYP.POLOHA_STARTER) {
                        ActionButton913.Visibility = System.Windows.Visibility.Visible;
                        ActionButton914.Visibility = System.Windows.Visibility.Visible;
                        ButtonWrap.Visibility = System.Windows.Visibility.Visible;
                        Panel912.Visibility = System.Windows.Visibility.Visible;
                        DetailGroup.Header = CommonCore.Properties.Resources.sVymenaEnkoderu;
                    }

                    indexRoot++;
                }
            }
        }

        /// <summary>
        /// Wraps one numbered object as a list row with its name and mark, keeping the object
        /// itself in Tag. Description is left unset; UpdateListMarks fills it.
        /// </summary>
        internal void AddListItem(System.Windows.Controls.ListView k, Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA q) {
            ListItemModel abModel = new ListItemModel();
            abModel.Name = q.Nazev;
            abModel.Mark = q.Oznaceni;
            abModel.Tag = q;
            k.Items.Add(abModel);
        }

        /// <summary>
        /// Walks every row and asks jeVelicinaMetrologicka about its Tag. A true result sets
        /// Description to the yes resource and activates the row; false sets the disagreement text
        /// and deactivates it. Every item must be a ListItemModel or the cast throws.
        /// </summary>
        internal void UpdateListMarks(System.Windows.Controls.ListView k) {
            var indexK = 0;
            while (indexK < k.Items.Count) {
                if (CommonCore.CommonParam.jeVelicinaMetrologicka(((ListItemModel)k.Items.GetItemAt(indexK)).Tag)) {
                    ((ListItemModel)k.Items.GetItemAt(indexK)).Description = CommonCore.Properties.Resources.sAno;
                    ((ListItemModel)k.Items.GetItemAt(indexK)).SetActive(true);
                } else {
                    ((ListItemModel)k.Items.GetItemAt(indexK)).Description = CommonCore.Properties.Resources.sNe_nesouhlas;
                    ((ListItemModel)k.Items.GetItemAt(indexK)).SetActive(false);
                }

                indexK++;
            }
        }

        /// <summary>
        /// Rebuilds DeviceList with the analog object that belongs to each device in Tree. A device
        /// that should have one but does not gets a log message instead, and all rows are marked at
        /// the end.
        /// </summary>
        private void LoadAnalogItems() {
            DeviceList.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA deviceObjektData in Tree.ListOfAll(p => p is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)) {
                Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure uzel = deviceObjektData.OwnerTreeNodeStructure;
                Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA objektVSerii = null;
                // For the two incremental device types the analog object is the Tag of the device
                // node's first child. A node without children leaves it null.
                if (Telves.Comms.Core.Enums.In(deviceObjektData.Typ, Telves.Comms.Core.Enums.TYP.POL_INC_SNMODTIS, Telves.Comms.Core.Enums.TYP.POL_INC_EQ)) {
                    if (uzel.Nodes.Count > 0) {
                        objektVSerii = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)deviceObjektData.OwnerTreeNodeStructure.Nodes[0].Tag;
                    }
                }

                if (deviceObjektData.Typ == Telves.Comms.Core.Enums.TYP.POL_ANALOG) {
                    // For an analog device the hardware input is taken from hostWindow, looked up
                    // once for the test and again for the value.
                    if (hostWindow.FindHardwareInput(Tree) != null) {
                        objektVSerii = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hostWindow.FindHardwareInput(Tree);
                    }
                }

                // For this type the jiF and jiP channels are added directly when found, and
                // objektVSerii stays null.
                if (deviceObjektData.Typ == Telves.Comms.Core.Enums.TYP.POL_REV_ACONT) {
                    if (hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.jiF) != null) {
                        Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA objektVSerii1 = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.jiF);
                        AddListItem(DeviceList, objektVSerii1);
                    }

                    if (hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.jiP) != null) {
                        Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA objektVSerii1 = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hostWindow.FindAnalogByChannel(Tree, ViewModes.AnalogChannel.jiP);
                        AddListItem(DeviceList, objektVSerii1);
                    }
                }



                if (objektVSerii != null) {
                    AddListItem(DeviceList, objektVSerii);
                } else {
                    // Missing analog objects are logged only for device types other than
                    // POL_ANALOG and POL_REV_ACONT. Those two types can end with no row and no
                    // message.
                    if (deviceObjektData.Typ != Telves.Comms.Core.Enums.TYP.POL_ANALOG && deviceObjektData.Typ != Telves.Comms.Core.Enums.TYP.POL_REV_ACONT) {
                        hostWindow.ShowLogMessage(uzel.Text + TextLookup.Get(-103230425) + Telves.Comms.Core.ResourceString.GetString(TextLookup.Get(-103230416)) + TextLookup.Get(-103268089) + CommonCore.Properties.Resources.sNeexistuje + TextLookup.Get(-103266764));
                    }
                }

            }

            UpdateListMarks(DeviceList);
        }

        /// <summary>
        /// Lists every quantity in Tree whose period is SLOW5.
        /// </summary>
        private void LoadQuantityList(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in Tree.ListOfVeliciny(p => p.Perioda == Telves.Comms.Core.Enums.TYP_PERIODA.SLOW5)) {
                AddListItem(k, veliciny);
            }

            UpdateListMarks(k);
        }

        /// <summary>
        /// Lists quantities that have no period.
        /// </summary>
        private void LoadParentFilteredItems(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in Tree.ListOfVeliciny(p => p.Perioda == Telves.Comms.Core.Enums.TYP_PERIODA.NO_PERIODE)) {
                // Under PARAMETRIZATION or POL_ANALOG parents only Vstup 0 to 3 pass, and under
                // Dev_param only 0 to 2. For example, Vstup 3 is kept under POL_ANALOG but dropped
                // under Dev_param. POL_SETPNT parents match no inner branch, so their quantities
                // are never added. Quantities with any other parent are always added.
                if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(veliciny.Parent.Typ, Telves.Comms.Core.Enums.TYP.PARAMETRIZATION, Telves.Comms.Core.Enums.TYP.Dev_param, Telves.Comms.Core.Enums.TYP.POL_ANALOG, Telves.Comms.Core.Enums.TYP.POL_SETPNT)) {
                    if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(veliciny.Parent.Typ, Telves.Comms.Core.Enums.TYP.PARAMETRIZATION, Telves.Comms.Core.Enums.TYP.POL_ANALOG) && veliciny.Vstup < 4) {
                        AddListItem(k, veliciny);
                    }

                    if (veliciny.Parent.Typ == Telves.Comms.Core.Enums.TYP.Dev_param && veliciny.Vstup < 3) {
                        AddListItem(k, veliciny);
                    }
                } else {
                    AddListItem(k, veliciny);
                }
            }

            UpdateListMarks(k);
        }

        /// <summary>
        /// Lists POL_SERIAL quantities, skipping those whose parent is one of the seven device or
        /// parameter types named below.
        /// </summary>
        private void LoadFilteredByType(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in Tree.ListOfVeliciny(p => Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(p.Typ, Telves.Comms.Core.Enums.TYP.POL_SERIAL))) {
                if (!Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(veliciny.Parent.Typ, Telves.Comms.Core.Enums.TYP.POL_INC_SNMODTIS, Telves.Comms.Core.Enums.TYP.POL_INC_EQ, Telves.Comms.Core.Enums.TYP.PARAMETRIZATION, Telves.Comms.Core.Enums.TYP.Dev_param, Telves.Comms.Core.Enums.TYP.POL_ANALOG, Telves.Comms.Core.Enums.TYP.POL_SETPNT, Telves.Comms.Core.Enums.TYP.POL_REV_ACONT)) {
                    AddListItem(k, veliciny);
                }
            }

            UpdateListMarks(k);
        }

        /// <summary>
        /// Lists every quantity of type POL_DIGIN.
        /// </summary>
        private void LoadSubtypeItems(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in Tree.ListOfVeliciny(p => Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(p.Typ, Telves.Comms.Core.Enums.TYP.POL_DIGIN))) {
                AddListItem(k, veliciny);
            }

            UpdateListMarks(k);
        }

        /// <summary>
        /// Lists every quantity of type POL_DIGOUT.
        /// </summary>
        private void LoadVelicinaItems(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in Tree.ListOfVeliciny(p => Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(p.Typ, Telves.Comms.Core.Enums.TYP.POL_DIGOUT))) {
                AddListItem(k, veliciny);
            }

            UpdateListMarks(k);
        }
    }
}
