/*
 * Drives the selection side of a parameter window: three groups of toggle buttons (quantity
 * options, data-set types and a group toggle) each act as one-of-many choices. Every handler first
 * resets the visibility of its panels, records the choice in the shared selection state, and
 * refills the matching list. It then restores that list's remembered index and reveals only what
 * the choice, licence features, key flags and connected device allow. The selection object, the
 * host window and ParamTree are shared by all handlers and must be set before any toggle fires.
 */
using System;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Win32;



namespace App
{
    public sealed partial class ParameterWindow : Window
    {

        /// <summary>
        /// Handles the six quantity option toggles. It resets every related element to a default
        /// layout, fills ObjectList for the clicked option and restores the index remembered for
        /// that option, so switching back and forth keeps each option's own selection.
        /// </summary>
        public void OnOptionChecked2(object sender, RoutedEventArgs e)
        {
            ConfirmButton.Visibility = Visibility.Visible;
            CancelButton.Visibility = Visibility.Visible;
            NoValuesMessage.Visibility = Visibility.Collapsed;
            ObjectList.Visibility = Visibility.Visible;
            ValueListPanel.Visibility = Visibility.Visible;
            DetailHeaderLabel.Visibility = Visibility.Collapsed;
            DetailList.Visibility = Visibility.Collapsed;
            DetailLabel.Visibility = Visibility.Collapsed;
            // All six toggles are unchecked first and only the sender is re-checked below, which
            // makes the group behave like radio buttons.
            OptionOneToggle.IsChecked = false;
            OptionTwoToggle.IsChecked = false;
            OptionThreeToggle.IsChecked = false;
            OptionFourToggle.IsChecked = false;
            OptionFiveToggle.IsChecked = false;
            OptionSixToggle.IsChecked = false;
            // These are separate ifs, not else-ifs, but a sender matches at most one of them; a
            // sender matching none leaves ObjectList with its previous contents.
            if (sender == OptionOneToggle)
            {
                selection.Index5 = 1;
                selection.SelectedSetpoint = OptionOneToggle;
                OptionOneToggle.IsChecked = true;
                
                LoadQuantities(ObjectList);
                ObjectList.SelectedIndex = selection.Index9; 
            }

            if (sender == OptionTwoToggle)
            {
                selection.Index5 = 2;
                selection.SelectedSetpoint = OptionTwoToggle;
                OptionTwoToggle.IsChecked = true;
                LoadInputQuantities(ObjectList);
                ObjectList.SelectedIndex = selection.Index10;

                // Only options two and three hide the confirm and cancel buttons for this tree
                // type; the other options keep the Visible state set at the top.
                if (host.IsTypeCode137(ParamTree))
                {
                    ConfirmButton.Visibility = Visibility.Collapsed;
                    CancelButton.Visibility = Visibility.Collapsed;
                }
            }

            if (sender == OptionThreeToggle)
            {
                selection.Index5 = 3;
                selection.SelectedSetpoint = OptionThreeToggle;
                OptionThreeToggle.IsChecked = true;
                LoadOutputQuantities(ObjectList);
                ObjectList.SelectedIndex = selection.Index11;

                if (host.IsTypeCode137(ParamTree))
                {
                    ConfirmButton.Visibility = Visibility.Collapsed;
                    CancelButton.Visibility = Visibility.Collapsed;
                }
            }

            if (sender == OptionFourToggle)
            {
                selection.Index5 = 4;
                selection.SelectedSetpoint = OptionFourToggle;
                OptionFourToggle.IsChecked = true;
                FillListByPrimaryFilter(ObjectList);
                ObjectList.SelectedIndex = selection.Index12;
            }

            if (sender == OptionFiveToggle)
            {
                selection.Index5 = 5;
                selection.SelectedSetpoint = OptionFiveToggle;
                OptionFiveToggle.IsChecked = true;
                FillListBySecondaryFilter(ObjectList);
                ObjectList.SelectedIndex = selection.Index13;
            }

            if (sender == OptionSixToggle)
            {
                selection.Index5 = 6;
                selection.SelectedSetpoint = OptionSixToggle;
                OptionSixToggle.IsChecked = true;
                FillListByTertiaryFilter(ObjectList);
                ObjectList.SelectedIndex = selection.Index14;
            }

            // An empty result swaps the list for the message; for example, a filter that yields
            // zero items shows NoValuesMessage and collapses ObjectList.
            if (ObjectList.Items.Count == 0)
            {
                NoValuesMessage.Visibility = Visibility.Visible;
                ObjectList.Visibility = Visibility.Collapsed;
            }
            else
            {
                ObjectList.Visibility = Visibility.Visible;
            }

            // Runs OnObjectListSelectionChanged directly, with null event args, because setting
            // SelectedIndex to the value it already has does not raise SelectionChanged, and
            // dependent views still need refreshing.
            OnObjectListSelectionChanged(ObjectList, null);
        }

        /// <summary>
        /// Handles the eleven data-set type toggles. It hides every type-specific panel, stores the
        /// chosen type in selection, shows the extra panels for the machine-settings and
        /// order-change types, then rebuilds DsItemList from naplnDS for that type.
        /// </summary>
        private void OnTypeChecked(object sender, RoutedEventArgs e)
        {
            TypeOneToggle.IsChecked = false;
            TypeTwoToggle.IsChecked = false;
            TypeThreeToggle.IsChecked = false;
            TypeFourToggle.IsChecked = false;
            TypeFiveToggle.IsChecked = false;
            TypeSixToggle.IsChecked = false;
            TypeSevenToggle.IsChecked = false;
            TypeEightToggle.IsChecked = false;
            TypeNineToggle.IsChecked = false;
            TypeTenToggle.IsChecked = false;
            TypeElevenToggle.IsChecked = false;

            DsItemList.Visibility = Visibility.Collapsed;
            DsGroupBox.Visibility = Visibility.Collapsed;
            DsOptionsPanel.Visibility = Visibility.Collapsed;
            OrderGrid2.Visibility = Visibility.Collapsed;
            PreviewGrid.Visibility = Visibility.Collapsed;
            PreviewPanel.Visibility = Visibility.Collapsed;

            // The raw sender is kept as the type button, so later code can tell which toggle set
            // the type.
            selection.SelectedGroup = sender;

            // Header and enabled state are reset on every click; only the machine-settings branch
            // changes the title label and only the command branch can disable the list.
            DsGroupBox.Header = CommonCore.Properties.Resources.sOther;
            DsItemList.IsEnabled = true;
            if (sender == TypeOneToggle)
            {
                TypeOneToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_STROJ_NASTAVENI;

                DsGroupBox.Visibility = Visibility.Visible;
                DsOptionsPanel.Visibility = Visibility.Visible;
                DsTitleLabel.Content = GetArchiveLengthText();
            }

            if (sender == TypeTwoToggle)
            {
                TypeTwoToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_KALIBRACE;
            }

            if (sender == TypeThreeToggle)
            {
                TypeThreeToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_SERVISNI_NASTAVENI;
            }

            if (sender == TypeFourToggle)
            {
                TypeFourToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_VYROBNI_NASTAVENI;
            }

            if (sender == TypeFiveToggle)
            {
                TypeFiveToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_SIS_NASTAVENI;
            }

            if (sender == TypeSixToggle)
            {
                TypeSixToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_MODEL_NASTAVENI;
            }

            if (sender == TypeSevenToggle)
            {
                TypeSevenToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_STROJ_UPRAVA_PORADI;

                DsGroupBox.Visibility = Visibility.Visible;
                OrderGrid2.Visibility = Visibility.Visible;
                OrderLabel.Content = CommonCore.Properties.Resources.sZmenaPoradi;

                // Convert.ToByte throws if the header value falls outside 0 to 255. Only bit 0x02
                // is tested: a value of 3 gives 3 & 2 = 2, so the info grid shows; a value of 1
                // gives 0, so it stays collapsed.
                if ((Convert.ToByte(ParamTree.StrktParametru.Hlavicka.InformaceProTelves) & 0x02) > 0) 
                {
                    InfoCheckBox.IsChecked = true;
                    InfoGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    InfoCheckBox.IsChecked = false;
                    InfoGrid.Visibility = Visibility.Collapsed;
                }
            }

            if (sender == TypeEightToggle)
            {
                TypeEightToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_PROMENNE;

            }

            if (sender == TypeNineToggle)
            {
                TypeNineToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_PAR_ZAPIS;

            }

            if (sender == TypeTenToggle)
            {
                TypeTenToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_PAR_ZOBR;

            }

            if (sender == TypeElevenToggle)
            {
                TypeElevenToggle.IsChecked = true;
                selection.DataSetType = CommonCore.CommonParam.TYP_DS.DS_PAR_CMD;

                // The command list is editable when AllowEdit is set or when any one of the three
                // HASP key flags is true; otherwise the items are shown but cannot be changed.
                DsItemList.IsEnabled = AllowEdit ||
                    AHoHASP.HASP.HaspInfo.jeMetrologickyKlic ||
                    AHoHASP.HASP.HaspInfo.jePartnerKlic ||
                    AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            }

            // The index is the enum's underlying integer value, not the toggle's position in the
            // row.
            selection.Index4 = (int)selection.DataSetType;

            // Clearing first is required; without it, items from the previously chosen type would
            // stay in the list next to the new ones.
            DsItemList.Items.Clear();

            ObservableCollection<CommonCore.CommonParam.DS_ITEM>  dsItems = CommonCore.CommonParam.naplnDS(ParamTree, selection.DataSetType);

            foreach (CommonCore.CommonParam.DS_ITEM dsItem in dsItems)
            { 
                // Each DS_ITEM is copied into an DisplayItem, and its icon path is turned into image
                // data through LoadImage.
                DisplayItem item = new DisplayItem();
                
                item.BoolCheckBox = dsItem.BoolCheckBox;
                item.ImageData = LoadResourceImage(dsItem.IconPath);
                item.Mark = dsItem.Mark;
                item.Name = dsItem.Name;
                item.VisAddr = dsItem.VisAddr;
                item.Tag = dsItem.Tag;             
            
                DsItemList.Items.Add(item); 
            }

            // When the type is DS_NONE the list, group box and preview stay collapsed as set at
            // the top of the handler.
            if (selection.DataSetType != CommonCore.CommonParam.TYP_DS.DS_NONE)
            {
                DsItemList.Visibility = Visibility.Visible;
                // The MP_SW licence shows the group box for every type, including types whose
                // branch above left it hidden.
                if (host.CheckLicenseFeature(DisplayMode.FeatureFlag.MP_SW))
                {
                    DsGroupBox.Visibility = Visibility.Visible;
                    SecondaryPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    SecondaryPanel.Visibility = Visibility.Collapsed;
                }


                // Collapsed is passed, so the preview panel stays hidden; the preview grid can
                // still appear if licence and device allow it.
                UpdatePreviewVisibility(Visibility.Collapsed);
            }
        }

        /// <summary>
        /// Shows the preview only when all conditions hold. Both elements are collapsed first; the
        /// grid needs the MP_MC licence and a PT_DTP or PT_RNZ device, and the panel also needs a
        /// Visible argument. For example, PT_RNZ with MP_MC and Collapsed gives a visible grid and
        /// a hidden panel.
        /// </summary>
        internal void UpdatePreviewVisibility(Visibility previewVisibility)
        {
            PreviewGrid.Visibility = Visibility.Collapsed;
            PreviewPanel.Visibility = Visibility.Collapsed;

            if (host.CheckLicenseFeature(DisplayMode.FeatureFlag.MP_MC)) 
            {
                if (host.Device == DisplayMode.Cancel.PT_DTP ||
                    host.Device == DisplayMode.Cancel.PT_RNZ) 
                {
                    PreviewGrid.Visibility = Visibility.Visible;

                    if (previewVisibility == Visibility.Visible)
                    {
                        PreviewPanel.Visibility = Visibility.Visible;
                    }

                }
            }
        }

        /// <summary>
        /// Handles the group toggle in the same way as the option handler: it hides the list and
        /// the empty message, fills GroupItemList and restores the remembered group index. A sender
        /// other than GroupToggle still runs the selection handler at the end, on the collapsed
        /// list.
        /// </summary>
        private void OnGroupChecked(object sender, RoutedEventArgs e)
        {
            GroupItemList.Visibility = Visibility.Collapsed;
            EmptyMessage.Visibility = Visibility.Collapsed;

            if (sender == GroupToggle)
            {
                selection.Index6 = 1;
                selection.SelectedChild = GroupToggle;
                GroupToggle.IsChecked = true;

                FillGroupList(true, GroupItemList);
                GroupItemList.SelectedIndex = selection.Index15;
            }

            OnObjectListSelectionChanged(GroupItemList, null);
        }
        
    }

}
