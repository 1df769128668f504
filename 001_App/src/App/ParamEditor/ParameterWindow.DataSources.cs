/*
 * Handles the toggle groups of the parameter window. Each handler first resets its group of
 * toggles and panels to a baseline, then checks only the toggle that raised the event, records
 * that choice in State, and fills a ListView from ParamTree. The list loaders wrap tree objects in
 * DisplayItem entries through AddListItem and finish with UpdateMetrologyMarks, so every entry
 * gets its yes/no metrology text. OnModeSelected and OnGroupSelected then call
 * OnTreeSelectionChanged directly with a null event argument, so the dependent detail view follows
 * the list that was just refilled.
 */
using CommonCore;
using System;
using System.Linq;
using System.Text;
using Telves.Comms.Core;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
    
      /// <summary>
      /// Resets the meter panel, then the branch matching the sender stores the mode number 1 to 6
      /// in State.IndexM and the toggle in State.FifthRef. It fills MeterList with that mode's
      /// loader and sets the index kept for that mode: IndexQ, IndexR, IndexS, IndexT, IndexU or
      /// IndexV. A sender that matches none of the six leaves MeterList with its previous items and
      /// no toggle checked.
      /// </summary>
      public void OnModeSelected(Object sender, System.Windows.RoutedEventArgs e)
        {
            // Pro vsechny jejich mozne stavy                
            MeterExportButton.Visibility = System.Windows.Visibility.Visible;
            MeterImportButton.Visibility = System.Windows.Visibility.Visible;
            MeterEmptyText.Visibility = System.Windows.Visibility.Collapsed;
            MeterList.Visibility = System.Windows.Visibility.Visible;
            meterButtonsPanel.Visibility = System.Windows.Visibility.Visible;
            ItemsHeaderLabel.Visibility = System.Windows.Visibility.Collapsed;
            ItemsList.Visibility = System.Windows.Visibility.Collapsed; ;
            EmptyMessageLabel.Visibility = System.Windows.Visibility.Collapsed;
            // All six are cleared before the branches run, so the sender's toggle is the only one
            // left checked.
            MeterTypeOne.IsChecked = false;
            MeterTypeTwo.IsChecked = false;
            MeterTypeThree.IsChecked = false;
            MeterTypeFour.IsChecked = false;
            MeterTypeFive.IsChecked = false;
            MeterTypeSix.IsChecked = false;
            if (sender == MeterTypeOne)
                {
                State.IndexM = 1;
                State.FifthRef = MeterTypeOne;
                MeterTypeOne.IsChecked = true;
                LoadValueList(MeterList);
                // Each mode reads its own State slot, so selecting a mode reuses the index stored
                // for that mode rather than the one used by the previous mode.
                MeterList.SelectedIndex = State.IndexQ;
                }
            if (sender == MeterTypeTwo)
                {
                State.IndexM = 2;
                State.FifthRef = MeterTypeTwo;
                MeterTypeTwo.IsChecked = true;
                LoadSubItemList(MeterList);
                MeterList.SelectedIndex = State.IndexR;
                // Export and import are hidden when the host window reports restricted inputs for
                // this ParamTree. This check appears only in modes 2 and 3.
                if (hostWindow.HasRestrictedInputs(ParamTree))
                    {
                    MeterExportButton.Visibility = System.Windows.Visibility.Collapsed;
                    MeterImportButton.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            if (sender == MeterTypeThree)
                {
                State.IndexM = 3;
                State.FifthRef = MeterTypeThree;
                MeterTypeThree.IsChecked = true;
                LoadFilteredList(MeterList);
                MeterList.SelectedIndex = State.IndexS;
                if (hostWindow.HasRestrictedInputs(ParamTree))
                    {
                    MeterExportButton.Visibility = System.Windows.Visibility.Collapsed;
                    MeterImportButton.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            if (sender == MeterTypeFour)
                {
                State.IndexM = 4;
                State.FifthRef = MeterTypeFour;
                MeterTypeFour.IsChecked = true;
                FillType52Items(MeterList);
                MeterList.SelectedIndex = State.IndexT;
                }
            if (sender == MeterTypeFive)
                {
                State.IndexM = 5;
                State.FifthRef = MeterTypeFive;
                MeterTypeFive.IsChecked = true;
                FillType51Items(MeterList);
                MeterList.SelectedIndex = State.IndexU;
                }
            if (sender == MeterTypeSix)
                {
                State.IndexM = 6;
                State.FifthRef = MeterTypeSix;
                MeterTypeSix.IsChecked = true;
                FillType50Items(MeterList);
                MeterList.SelectedIndex = State.IndexV;
                }
            // The empty check runs after the fill, so MeterEmptyText reflects the list just loaded
            // for the chosen mode.
            if (MeterList.Items.Count == 0)
                {
                MeterList.Visibility = System.Windows.Visibility.Collapsed;
                MeterEmptyText.Visibility = System.Windows.Visibility.Visible;
                }
            else 
                {
                MeterList.Visibility = System.Windows.Visibility.Visible;
                }

            // The handler is invoked by hand with MeterList as sender and a null
            // SelectionChangedEventArgs, so the handler must tolerate a null argument. It also
            // runs even when setting SelectedIndex did not change the selection.
            OnTreeSelectionChanged(MeterList, (System.Windows.Controls.SelectionChangedEventArgs)null);
        }




        /// <summary>
        /// Clears all eleven data-source toggles and hides the option panels. Toggle N then sets
        /// State.DataSourceType to the value N, and DataSourceList is rebuilt from the items that
        /// CommonParam.naplnDS returns for that type.
        /// </summary>
        private void OnDataSourceSelected(Object sender, System.Windows.RoutedEventArgs e)
        {
            // Pro vsechny jejich mozne stavy
            DataSourceToggle1.IsChecked=false;
            DataSourceToggle2.IsChecked=false;
            DataSourceToggle3.IsChecked=false;
            DataSourceToggle4.IsChecked=false;
            DataSourceToggle5.IsChecked=false;
            DataSourceToggle6.IsChecked=false;
            DataSourceToggle7.IsChecked=false;
            DataSourceToggle8.IsChecked=false;
            DataSourceToggle9.IsChecked=false;
            DataSourceToggle10.IsChecked=false;
            DataSourceToggle11.IsChecked=false;
            DataSourceList.Visibility = System.Windows.Visibility.Collapsed;
            optionsGroup.Visibility = System.Windows.Visibility.Collapsed;
            ArchivePanel.Visibility = System.Windows.Visibility.Collapsed;
            optionGrid.Visibility = System.Windows.Visibility.Collapsed;
            SidePanel.Visibility = System.Windows.Visibility.Collapsed;
            HeaderGrid.Visibility = System.Windows.Visibility.Collapsed;
            // The sender is stored before the toggles are matched, so FourthRef holds it even when
            // it is none of the eleven toggles. In that case DataSourceType keeps its previous
            // value.
            State.FourthRef=sender;
            // The header and the enabled state are reset on every call, so toggle 11's restriction
            // and any other header text do not carry over to the next source.
            optionsGroup.Header =CommonCore.Properties.Resources.sOther;
            DataSourceList.IsEnabled = true;
            if (sender == DataSourceToggle1)
                {
                DataSourceToggle1.IsChecked = true;
                // Toggle 1 is the only source that shows ArchivePanel and fills StatusLabel with
                // the text from BuildArchiveLengthText.
                State.DataSourceType = (CommonParam.TYP_DS)1;
                optionsGroup.Visibility = System.Windows.Visibility.Visible;
                ArchivePanel.Visibility = System.Windows.Visibility.Visible;
                StatusLabel.Content = BuildArchiveLengthText();
                }
            if (sender == DataSourceToggle2)
                {
                DataSourceToggle2.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)2;
                }
            if (sender == DataSourceToggle3)
                {
                DataSourceToggle3.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)3;
                }
            if (sender == DataSourceToggle4)
                {
                DataSourceToggle4.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)4;
                }
            if (sender == DataSourceToggle5)
                {
                DataSourceToggle5.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)5;
                }
            if (sender == DataSourceToggle6)
                {
                DataSourceToggle6.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)6;
                }
            if (sender == DataSourceToggle7)
                {
                DataSourceToggle7.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)7;
                optionsGroup.Visibility = System.Windows.Visibility.Visible;
                optionGrid.Visibility = System.Windows.Visibility.Visible;
                // Toggle 7 shows optionGrid with the sZmenaPoradi label. OptionCheck2 and
                // displayOrderContainer are then set from a bit of the parameter header.
                optionLabel.Content = CommonCore.Properties.Resources.sZmenaPoradi;
                // OptionCheck2 mirrors bit 0x2 of the header byte: a value of 0x03 checks it and
                // shows the detail panel, while 0x05 leaves it unchecked and hidden.
                // Convert.ToByte throws if the header value does not fit in a byte.
                if ((Convert.ToByte(ParamTree.StrktParametru.Hlavicka.InformaceProTelves) & (byte)0x2) > 0)
                    {
                    OptionCheck2.IsChecked = true;
                    displayOrderContainer.Visibility = System.Windows.Visibility.Visible;
                    }
                else
                    {
                    OptionCheck2.IsChecked = false;
                    displayOrderContainer.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            if (sender == DataSourceToggle8)
                {
                DataSourceToggle8.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)8;
                }
            if (sender == DataSourceToggle9)
                {
                DataSourceToggle9.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)9;
                }
            if (sender == DataSourceToggle10)
                {
                DataSourceToggle10.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)10;
                }
            if (sender == DataSourceToggle11)
                {
                DataSourceToggle11.IsChecked = true;
                State.DataSourceType = (CommonParam.TYP_DS)11;
                // For toggle 11 the list stays visible but is enabled only when isLocked is true
                // or any of the three HaspInfo key flags is set.
                DataSourceList.IsEnabled = (isLocked || AHoHASP.HASP.HaspInfo.jeMetrologickyKlic || AHoHASP.HASP.HaspInfo.jePartnerKlic || AHoHASP.HASP.HaspInfo.jeTovarniKlic);
                }
            // IndexL keeps the numeric form of the chosen type, for example 7 after toggle 7.
            State.IndexL = (int)State.DataSourceType;
            // a nabidnout vyber odpovidajiciho datoveho sloupce
            DataSourceList.Items.Clear();



            // Each DS_ITEM becomes a DisplayItem carrying its checkbox flag, mark, name, VisAddr
            // and Tag, and its icon is loaded through LoadBitmapResource. The list is filled even
            // for type 0, but in that case it stays collapsed.
            foreach (CommonParam.DS_ITEM dsItem in CommonParam.naplnDS(ParamTree, State.DataSourceType))
                {
                DisplayItem entry = new DisplayItem();
                entry.BoolCheckBox = dsItem.BoolCheckBox;
                entry.ImageData = LoadBitmapResource(dsItem.IconPath);
                entry.Mark = dsItem.Mark;
                entry.Name = dsItem.Name;
                entry.VisAddr = dsItem.VisAddr;

                entry.Tag = dsItem.Tag;
                DataSourceList.Items.Add(entry);
                }
            // The toggles set values 1 to 11, so the list stays hidden only when the sender
            // matched no toggle and the stored type was already 0.
            if (State.DataSourceType != 0)
                {
                DataSourceList.Visibility = System.Windows.Visibility.Visible;
                // With the GPRS feature licensed, optionsGroup is shown for every source,
                // including those that hid it above, and GprsPanel appears inside it.
                if (hostWindow.IsFeatureLicensed(AppConstants.FeatureFlag.GPRS))
                    {
                    optionsGroup.Visibility = System.Windows.Visibility.Visible;
                    GprsPanel.Visibility = System.Windows.Visibility.Visible;
                    }
                else
                    {
                    GprsPanel.Visibility = System.Windows.Visibility.Collapsed;
                    }
                // Passing Collapsed keeps SidePanel hidden, while HeaderGrid can still be shown by
                // the licence and view-mode check.
                SetDetailPanelVisibility(System.Windows.Visibility.Collapsed);

                }
        }




        /// <summary>
        /// Both panels are hidden first. HeaderGrid is shown only when the USB feature is licensed
        /// and the view mode is PFM3500 or Dobrich15Hz, and the argument decides only SidePanel.
        /// For example, Visible under USB with PFM3500 shows both panels, while Visible without the
        /// USB licence shows neither.
        /// </summary>
        internal void SetDetailPanelVisibility(System.Windows.Visibility visibility)
        {
            HeaderGrid.Visibility = System.Windows.Visibility.Collapsed;
            SidePanel.Visibility = System.Windows.Visibility.Collapsed;
            if (hostWindow.IsFeatureLicensed(AppConstants.FeatureFlag.USB))
                {
                if (hostWindow.CurrentViewState == AppConstants.ViewMode.PFM3500 || hostWindow.CurrentViewState == AppConstants.ViewMode.Dobrich15Hz)
                    {
                    HeaderGrid.Visibility = System.Windows.Visibility.Visible;
                    if (visibility == System.Windows.Visibility.Visible)
                        {
                        SidePanel.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
        }

        /// <summary>
        /// Only ScheduleToggle is handled: it sets IndexN to 1, stores the toggle in SixthRef,
        /// loads the schedule list with the true flag and restores the index from IndexW. The
        /// tree-selection handler is called for ScheduleList whatever the sender was.
        /// </summary>
        private void OnGroupSelected(Object sender, System.Windows.RoutedEventArgs e)
        {
            // Pro vsechny jejich mozne stavy 
            ScheduleList.Visibility = System.Windows.Visibility.Collapsed;
            ScheduleDetailPanel.Visibility = System.Windows.Visibility.Collapsed;
            if (sender == ScheduleToggle)
                {
                State.IndexN = 1;
                State.SixthRef = ScheduleToggle;
                ScheduleToggle.IsChecked = true;
                LoadScheduleList(true, ScheduleList);
                ScheduleList.SelectedIndex = State.IndexW;
                }
            OnTreeSelectionChanged(ScheduleList, (System.Windows.Controls.SelectionChangedEventArgs)null);
        }

        /// <summary>
        /// Clears all nine address toggles, hides and disables ContentScroller, and calls
        /// HideAllPanels. After that, only the branch for the sender reopens its own view.
        /// </summary>
        private void OnTargetSelected(Object sender, System.Windows.RoutedEventArgs e)
        {
            // Pro vsechny jejich mozne stavy
            AddressSlot1.IsChecked=false;
            AddressSlot2.IsChecked=false;
            AddressSlot3.IsChecked=false;
            AddressSlot4.IsChecked=false;
            AddressSlot5.IsChecked=false;
            AddressSlot6.IsChecked=false;
            AddressSlot7.IsChecked=false;
            AddressSlot8.IsChecked=false;
            AddressExtraToggle.IsChecked=false;
            ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
            ContentScroller.IsEnabled=false;
            // a smaz seznamy:
            HideAllPanels();
            if (sender == AddressSlot1)
                {
                State.SeventhRef = AddressSlot1;
                AddressSlot1.IsChecked = true;
                // Slot 1 hands over to LoadSelectedView, passing KeyButton as the sender and no
                // event data.
                LoadSelectedView(KeyButton, null);
                }
            if (sender == AddressSlot2)
                {
                // Slot 2 only calls InitializeChannelPanels. Unlike the other slots, this branch
                // does not set SeventhRef or IsChecked.
                InitializeChannelPanels();
                }
            if (sender == AddressSlot3 || sender == AddressSlot4 || sender == AddressSlot5 || sender == AddressSlot6 || sender == AddressSlot7)
                {
                State.SeventhRef = sender;
                ((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked = true;
                // The cast above requires slots 3 to 7 to be ToggleButtons. GetTypeForToggle gives
                // the object type for the slot, and the object of that type with number 0 is
                // looked up. If it exists it is selected, refreshed and opened in the editor;
                // otherwise AddMissingMapItem is called for the slot.
                var found = ParamTree.FindObjectTypCislo(GetTypeForToggle(sender), 0);
                if (found != null)
                    {
                    SelectedObject = found;
                    RefreshSelection();
                    OpenItemEditor(SelectedObject);
                    }
                else
                    {
                    AddMissingMapItem(sender);
                    }
                }
            if (sender == AddressSlot8)
                {
                QuantityList.Visibility = System.Windows.Visibility.Visible;
                State.SeventhRef = AddressSlot8;
                AddressSlot8.IsChecked = true;
                // ActiveList is switched to QuantityList before the list is filled, so later
                // selection handling works on this list.
                ActiveList = QuantityList;
                PopulateListView(QuantityList);
                QuantityList.SelectedIndex = State.IndexP;
                // SelectedObject is taken from the entry's Tag, which must be an OBJEKTDATA, only
                // when a row is selected. With index -1 the previous SelectedObject stays, and
                // RefreshSelection still runs.
                if (QuantityList.SelectedIndex != -1)
                    {
                    SelectedObject = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)QuantityList.Items[QuantityList.SelectedIndex]).Tag;
                    }
                RefreshSelection();
                }
            if (sender == AddressExtraToggle)
                {
                ContentScroller.Visibility = System.Windows.Visibility.Visible;
                ContentScroller.IsEnabled = true;
                State.SeventhRef = AddressExtraToggle;
                AddressExtraToggle.IsChecked = true;
                optionsWrap.Visibility = System.Windows.Visibility.Collapsed;
                readPanelF.Visibility = System.Windows.Visibility.Collapsed;
                // The defaults are the not-found header with the option panels hidden. The loop
                // upgrades them when any direct child of the first root node has type 98, 99 or
                // 140, and once shown, a later node never hides them again.
                OutputGroup.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;
                /// Navic pokud se jedna o rychlost (zda je komunikace s enkoderem) - jestli je v seznamu modules velicina 98, 99 nebo 140
                for (int i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
                    {
                    if (ParamTree.Nodes[0].Nodes[i].Tag.Typ.In((Telves.Comms.Core.Enums.TYP)98, (Telves.Comms.Core.Enums.TYP)99))
                        {
                        EncoderPanel.Visibility = System.Windows.Visibility.Visible;
                        optionsWrap.Visibility = System.Windows.Visibility.Visible;
                        readPanelF.Visibility = System.Windows.Visibility.Visible;
                        OutputGroup.Header = CommonCore.Properties.Resources.sVymenaEnkoderu;
                        }
                    // Type 140 also shows ReadButtonF, which types 98 and 99 leave
                    // untouched.
                    if (ParamTree.Nodes[0].Nodes[i].Tag.Typ == (Telves.Comms.Core.Enums.TYP)140 )
                        {
                        EncoderPanel.Visibility = System.Windows.Visibility.Visible;
                        ReadButtonF.Visibility = System.Windows.Visibility.Visible;
                        optionsWrap.Visibility = System.Windows.Visibility.Visible;
                        readPanelF.Visibility = System.Windows.Visibility.Visible;
                        OutputGroup.Header =CommonCore.Properties.Resources.sVymenaEnkoderu;
                        }

                    }
                }
        }




        /// <summary>
        /// Name comes from Nazev and Mark from Oznaceni, and the object itself goes into Tag so
        /// that selection code can recover it. Description and the metrology flag are left for
        /// UpdateMetrologyMarks.
        /// </summary>
        internal void AddListItem(System.Windows.Controls.ListView list,Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
        {
            DisplayItem entry = new DisplayItem();
            entry.Name = item.Nazev;
            entry.Mark = item.Oznaceni;
            entry.Tag = item;
            list.Items.Add(entry);
        }


        /// <summary>
        /// Every item must be a DisplayItem. Each call rewrites both the text and the flag, so
        /// running it again after a refill is harmless.
        /// </summary>
        internal void UpdateMetrologyMarks(System.Windows.Controls.ListView list)
        {
            for (int i = 0; i < list.Items.Count; i++)
                {
                // CommonParam.jeVelicinaMetrologicka decides from the stored object. True gives
                // the sAno text and a true flag; false gives the sNe_nesouhlas text and a false
                // flag.
                if (CommonParam.jeVelicinaMetrologicka(((DisplayItem)list.Items[i]).Tag))
                    {
                    ((DisplayItem)list.Items[i]).Description = CommonCore.Properties.Resources.sAno;
                    ((DisplayItem)list.Items[i]).SetMetrological(true);
                    }
                else
                    {
                    ((DisplayItem)list.Items[i]).Description = CommonCore.Properties.Resources.sNe_nesouhlas;
                    ((DisplayItem)list.Items[i]).SetMetrological(false);
                    }
                }
        }

        /// <summary>
        /// Fills SensorList with the analog inputs belonging to devices of type 37, 38, 135 and
        /// 154. For 37 and 38 the input is the first child of the device's tree node, for 135 it is
        /// the input found by FindInputWithVstup3, and for 154 both the First and the Second
        /// channel inputs are added.
        /// </summary>
        private void LoadDeviceTree()
        {
            SensorList.Items.Clear();
            Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA device = null;
            Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA analog = null;
            Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure ownerNode = null;
            var isAnalog = false;
            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA obj in ParamTree.ListOfAll(item => (item.Typ.In((Telves.Comms.Core.Enums.TYP)37, (Telves.Comms.Core.Enums.TYP)38, (Telves.Comms.Core.Enums.TYP)135, (Telves.Comms.Core.Enums.TYP)154))))
                {
                // Every object matched by the type 37/38/135/154 filter must be a ZARIZENIDATA, or this
                // cast throws InvalidCastException.
                device=(Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)obj;
                ownerNode=obj.OwnerTreeNodeStructure;
                // analog is cleared on each pass so that an input found for the previous device is
                // not added again.
                analog = null;
                isAnalog = obj.Typ.In((Telves.Comms.Core.Enums.TYP)37, (Telves.Comms.Core.Enums.TYP)38);
                if (isAnalog)
                    {
                    // Only the first child node is used, and its Tag must be an ANALOGDATA for the
                    // cast to succeed. A device with no child nodes leaves analog null.
                    if (ownerNode.Nodes.Count>0)
                        {
                        analog = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(obj.OwnerTreeNodeStructure.Nodes[0].Tag);
                        }
                    }
                if (obj.Typ == (Telves.Comms.Core.Enums.TYP)135)
                    {
                    // FindInputWithVstup3 is called twice, once for the null test and once more
                    // for the value that gets added.
                    if (hostWindow.FindInputWithVstup3(ParamTree) != null)
                        {
                        analog = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hostWindow.FindInputWithVstup3(ParamTree);
                        }
                    }
                if (obj.Typ == (Telves.Comms.Core.Enums.TYP)154)
                    {
                        // Type 154 adds its inputs straight away and leaves analog null. The
                        // shared add below therefore adds nothing for it, and its message is
                        // suppressed by the type check.
                        var firstSource = hostWindow.FindInputByChannel(ParamTree, AppConstants.InputChannel.First);
                        if (firstSource != null)
                        {
                            AddListItem(SensorList, (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)firstSource);
                        }
                        var secondSource = hostWindow.FindInputByChannel(ParamTree, AppConstants.InputChannel.Second);
                        if (secondSource != null)
                        {
                            AddListItem(SensorList, (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)secondSource);
                        }
                    }
                if ((Telves.Comms.Core.DataFabric.EntityFabric)analog != null)
                    {
                    AddListItem(SensorList, analog);
                    }
                else
                    {
                    // Only devices of type 37 or 38 without an input produce the message, which is
                    // built from the owner node's text. A type 135 device without an input is
                    // skipped silently.
                    if (obj.Typ != (Telves.Comms.Core.Enums.TYP)135 && obj.Typ != (Telves.Comms.Core.Enums.TYP)154)
                        {
                        hostWindow.ShowMessage(ownerNode.Text + ": " + Telves.Comms.Core.ResourceString.GetString("Podsitka") + " " + CommonCore.Properties.Resources.sNeexistuje + ".");
                        }
                    }
                }
            // Marks are set once after the loop, over every entry that was added.
            UpdateMetrologyMarks(SensorList);
        }
    

        /// <summary>
        /// Clears the list and adds every quantity that ParamTree.ListOfVeliciny returns for the
        /// IsTypeSet32Or53 predicate, then sets the metrology marks.
        /// </summary>
        private void LoadValueList(System.Windows.Controls.ListView list)
        {
            // Smazi obsah kontejneru
            list.Items.Clear();
            // a nabidnout vyber odpovidajiciho datoveho sloupce
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity in ParamTree.ListOfVeliciny(PredicateCache.Instance.IsTypeSet32Or53))
                {
                AddListItem(list, quantity);
                }
            UpdateMetrologyMarks(list);
        }

        /// <summary>
        /// Takes type 31 quantities and filters them by their parent's type. Parents 135 and 132
        /// keep Vstup below 4, parent 129 keeps Vstup below 3, parent 138 keeps none, and any other
        /// parent keeps all. For example, Vstup 3 is kept under 135 but dropped under 129.
        /// </summary>
        private void LoadSubItemList(System.Windows.Controls.ListView list)
        {
            // Smazi obsah kontejneru
            list.Items.Clear();
            // a nabidnout vyber odpovidajiciho datoveho sloupce
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity in ParamTree.ListOfVeliciny(item => item.Typ.In((Telves.Comms.Core.Enums.TYP)31)))
                {
                if (quantity.Parent.Typ.In((Telves.Comms.Core.Enums.TYP)132, (Telves.Comms.Core.Enums.TYP)129, (Telves.Comms.Core.Enums.TYP)135, (Telves.Comms.Core.Enums.TYP)138))
                    {
                    if (quantity.Parent.Typ.In((Telves.Comms.Core.Enums.TYP)135, (Telves.Comms.Core.Enums.TYP)132) && quantity.Vstup < 4)
                        {
                        AddListItem(list, quantity);
                        }
                    if (quantity.Parent.Typ == (Telves.Comms.Core.Enums.TYP)129 && quantity.Vstup < 3)
                        {
                        AddListItem(list, quantity);
                        }
                    }
                else
                    {
                        AddListItem(list, quantity);
                    }

                }
            UpdateMetrologyMarks(list);
        }

        /// <summary>
        /// Takes the quantities matched by IsTypeSet30 and drops those whose parent is type 37, 38,
        /// 132, 129, 135, 138 or 154. The rest are added and then given their metrology marks.
        /// </summary>
        private void LoadFilteredList(System.Windows.Controls.ListView list)
        {
            // Smazi obsah kontejneru
            list.Items.Clear();
            // a nabidnout vyber odpovidajiciho datoveho sloupce
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity in ParamTree.ListOfVeliciny(PredicateCache.Instance.IsTypeSet30))
                {
                if (!quantity.Parent.Typ.In(
                    (Telves.Comms.Core.Enums.TYP)37
                    ,(Telves.Comms.Core.Enums.TYP)38
                    ,(Telves.Comms.Core.Enums.TYP)132
                    ,(Telves.Comms.Core.Enums.TYP)129
                    ,(Telves.Comms.Core.Enums.TYP)135
                    ,(Telves.Comms.Core.Enums.TYP)138
                    ,(Telves.Comms.Core.Enums.TYP)154
                    ))
                    {
                    AddListItem(list, quantity);
                    }
                }
            UpdateMetrologyMarks(list);
        }
    }
}
