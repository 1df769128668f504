/*
 * Handles list selections and button clicks in the parameter window, moving data between the Tag
 * objects of DisplayItem entries, the shared ParamTree and SelectedObject, and the panels that
 * show them. Selection handlers store SelectedObject or a State index first and then rebuild panel
 * visibility and default indicators, so later button clicks act on whatever the last selection
 * stored. Dialog-based handlers change data only when ShowDialog returns true. Saving stamps and
 * checks the tree, asks before continuing if errors remain, and then writes either the parameter
 * file or XML depending on the chosen filter.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor {
    
    
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        /// <summary>
        /// Selecting an item adds a new child to the owner tree node of the item's object. Its type
        /// comes from State.IndexM and its order from the item's GetOrder. The handler then
        /// switches to the meter tab and selects the new entry there.
        /// </summary>
        private void OnItemsListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection returns before anything is added to the tree.
            if (this.ItemsList.SelectedItem == null)
                return;

            byte headerIndex = (byte)this.State.IndexM;
            // Convert.ToByte throws OverflowException for an order below 0 or above 255, and in
            // that case nothing is added.
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA added = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)this.ItemsList.SelectedItem).Tag).OwnerTreeNodeStructure.Add(this.GetTypeForHeaderIndex(headerIndex), System.Convert.ToByte(((DisplayItem)this.ItemsList.SelectedItem).GetOrder()));
            this.OnTabChecked(this.GasToggle4, null);
            // The last meter is selected first as a default. It is done after the tab handler has
            // run, so MeterList is read in its state after that call.
            this.MeterList.SelectedIndex = this.MeterList.Items.Count - 1;
            this.ItemsHeaderLabel.Visibility = Visibility.Collapsed;
            this.ItemsList.Visibility = Visibility.Collapsed;
            this.EmptyMessageLabel.Visibility = Visibility.Collapsed;
            // Each meter tag is compared with the added object through the EntityFabric ==
            // operator. The last match wins, and with no match the default selection set above
            // stays.
            for (int i = 0; i < this.MeterList.Items.Count; i++)
            {
                if ((Telves.Comms.Core.DataFabric.EntityFabric)(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((DisplayItem)this.MeterList.Items[i]).Tag == (Telves.Comms.Core.DataFabric.EntityFabric)added)
                    this.MeterList.SelectedIndex = i;
            }
            this.RefreshValidation();
        }

        /// <summary>
        /// UpdateButtonStates runs even when the selection is null, so the buttons are also updated
        /// after the list loses its selection.
        /// </summary>
        private void OnCalibrationListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;
            if (list.SelectedItem != null)
            {
                // CategoryIndex is stored before the panels are rebuilt and the setpoint is loaded
                // from the selected tag.
                this.State.CategoryIndex = list.SelectedIndex;
                this.HideAllPanels();
                this.ContentScroller.Visibility = Visibility.Visible;
                this.ContentScroller.IsEnabled = true;
                this.NoSelectionLabel.Visibility = Visibility.Collapsed;
                this.CalibrationPanel.Visibility = Visibility.Visible;
                this.ShowBmjPanels();
                this.LoadSetpoint((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)((DisplayItem)list.SelectedItem).Tag);
                this.UpdateDefaultIndicators();
            }
            this.UpdateButtonStates(this.CalibrationList);
        }

        private void OnQuantityListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;
            if (list.SelectedItem == null)
                return;

            // SelectedObject is replaced before the view is reset. The casts below throw
            // InvalidCastException when the tag is not an OBJEKTCISLODATA, and by then
            // SelectedObject already holds the new object.
            this.SelectedObject = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)list.SelectedItem).Tag;
            this.ResetDetailView();
            this.DesignationTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Oznaceni;
            this.NameTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Nazev;
            this.OutputGroup.Header = CommonCore.Properties.Resources.sVelicina;
            this.ContentScroller.Visibility = Visibility.Visible;
            this.ContentScroller.IsEnabled = true;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.FirstPanel.Visibility = Visibility.Visible;
            this.optionsWrap.Visibility = Visibility.Visible;
            this.UpdateNameVisibility();
            this.State.IndexP = list.SelectedIndex;
            this.UpdateDefaultIndicators();
        }

        /// <summary>
        /// Right-clicking marks the tree item under the pointer as selected before the menu opens.
        /// This works only when the clicked TextBlock or Image sits in a StackPanel directly inside
        /// a TreeViewItem; any other layout throws on the casts. A click on any other element opens
        /// the menu for the existing selection.
        /// </summary>
        private void OnErrorTreeRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is TextBlock)
                ((TreeViewItem)((StackPanel)((TextBlock)e.OriginalSource).Parent).Parent).IsSelected = true;
            if (e.OriginalSource is Image)
                ((TreeViewItem)((StackPanel)((Image)e.OriginalSource).Parent).Parent).IsSelected = true;
            this.OpenContextMenu();
        }

        private void OnDensityConversionClick(object sender, RoutedEventArgs e)
        {
            // The dialog starts from the current density text. On OK the box is filled first, so
            // ValidateTextBox reads the new text before its Value is stored as a float in Hutnota.
            DensityConversionWindow dialog = new DensityConversionWindow(this.HutnotaTextBox.Text, this, this.hostWindow);
            if (dialog.ShowDialog() == true)
            {
                this.HutnotaTextBox.Text = dialog.Result.ResultText;
                this.ParamTree.SystemData.Hutnota = System.Convert.ToSingle((float)this.hostWindow.ValidateTextBox(this.HutnotaTextBox, AppConstants.FieldRole.Real).Value);
            }
        }

        private void OnCalorificConditionDropDownOpened(object sender, EventArgs e)
        {
            // Every item is made visible again, so each opening filters from scratch. When iix
            // returns false, all items stay visible.
            for (int i = 0; i < this.CalorificConditionBox.Items.Count; i++)
                ((ComboBoxItem)this.CalorificConditionBox.Items[i]).Visibility = Visibility.Visible;

            if (!this.hostWindow.iix(this.ParamTree))
                return;

            for (int i = 0; i < this.CalorificConditionBox.Items.Count; i++)
            {
                string temperatureText = this.CombustionTemperatureTextBox.Text;
                ComboBoxItem item = (ComboBoxItem)this.CalorificConditionBox.Items[i];
                // An item stays visible only if its text contains the current combustion
                // temperature text wrapped between two lookup strings. The temperature text is
                // read afresh on each pass.
                if (!item.Content.ToString().Contains(StringLookup.ws(-787175343) + temperatureText + StringLookup.ws(-787202851)))
                    item.Visibility = Visibility.Collapsed;
            }

            bool allHidden = true;
            for (int i = 0; i < this.CalorificConditionBox.Items.Count; i++)
            {
                if (((ComboBoxItem)this.CalorificConditionBox.Items[i]).Visibility == Visibility.Visible)
                    allHidden = false;
            }
            // If the filter hid every item, a message is shown, but the dropdown still opens with
            // nothing to pick.
            if (allHidden)
                this.hostWindow.ShowMessage(CommonCore.Properties.Resources.sHlaskaVztaznaTeplotaMID);
        }

        private void OnClearNamesClick(object sender, RoutedEventArgs e)
        {
            // The plain view shows this button for every object: without a quantity selected the click does nothing.
            if (!(this.SelectedObject is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA))
                return;
            // Both names are cleared on the object first, and the text boxes then copy them back,
            // so the view matches the stored values.
            Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(object)this.SelectedObject;
            ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Oznaceni = string.Empty;
            ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Nazev = string.Empty;
            this.DesignationTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Oznaceni;
            this.NameTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Nazev;
            this.RefreshSelectedItemDisplay();
            this.UpdateDefaultIndicators();
            this.UpdateNameVisibility();
        }

        private void OnItemEditorClick(object sender, RoutedEventArgs e)
        {
            if (this.SelectedObject != null)
                this.OpenItemEditor(this.SelectedObject);
        }

        private void OnMeterExchangeClick(object sender, RoutedEventArgs e)
        {
            // Only type-53 objects are counted, and only if they are metrological and their parent
            // is of type 140 or 99 or is an E3 hardware device. For example, a single qualifying
            // quantity shows the conditions message and stops before the dialog opens.
            int metrologicalCount = 0;
            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item in this.ParamTree.ListOfAll(o => o.Typ == (Telves.Comms.Core.Enums.TYP)53))
            {
                bool counts = CommonCore.CommonParam.jeVelicinaMetrologicka(item)
                    && (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(item.Parent.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)140, (Telves.Comms.Core.Enums.TYP)99 })
                        || CommonCore.CommonParam.jeZarizeniTypHW_E3(item.Parent));
                if (counts)
                    metrologicalCount++;
            }

            if (metrologicalCount < 2)
            {
                this.hostWindow.ShowMessage(CommonCore.Properties.Resources.sPodminkyVymenaCitacu);
                return;
            }

            MeterExchangeWindow dialog = new MeterExchangeWindow(this.hostWindow);
            if (dialog.ShowDialog() != true)
                return;

            // The wizard and standard cases are separate checks. After either reload, the object
            // of the selected tree node is refreshed whenever a node is selected.
            if (this.hostWindow.CurrentViewState == AppConstants.ViewMode.Wizard)
            {
                this.LoadCoefficientsAndSummary();
                this.hostWindow.ActiveDeviceWindow.Navigate(AppConstants.WIZZARD.ParametryPlynomeru);
            }
            if (this.hostWindow.CurrentViewState == AppConstants.ViewMode.Standard && this.GasToggle2.IsChecked == true)
            {
                this.LoadCoefficientsAndSummary();
                this.LoadSelectedView(this.GasViewButton1, null);
            }
            if ((object)this.ParamTree.SelectedNode != null)
                this.RefreshForObject(this.SelectedObject);
        }

        private void OnMeterDataClick(object sender, RoutedEventArgs e)
        {
            // The dialog reads the selected meter as it opens: without a meter selected the click does nothing.
            if (!(this.SelectedObject is Telves.Comms.Core.DataFabric.PARAM.CITACDATA))
                return;
            MeterDataDialog dialog = new MeterDataDialog(this);
            if (dialog.ShowDialog() == true)
                this.LoadMeterSettings((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)this.SelectedObject);
        }

        private void OnSaveParametersClick(object sender, RoutedEventArgs e)
        {
            // A null tree stops with an error before any check or dialog.
            if ((object)this.ParamTree == null)
            {
                this.hostWindow.ShowError(CommonCore.Properties.Resources.sParametryPrazdne);
                return;
            }

            // The version is stamped and Zkontroluj runs before ListChyb is read, so the error
            // count reflects the current tree. Any answer other than EventReturn value 1 cancels
            // the save.
            this.StampFirmwareVersion(this.ParamTree);
            this.ParamTree.Zkontroluj((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST)null);
            if (this.ParamTree.ListChyb.Count > 0)
            {
                if (this.hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sParChyby + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sPokracovat) != (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1)
                    return;
            }

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.InitialDirectory = this.hostWindow.ExportFolder;
            dialog.FileName = this.hostWindow.BuildExportName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, this.hostWindow.CurrentNode);
            // With HaspInfo.jeTovarniKlic set and a previous export path present, the dialog
            // starts at that path's folder and file name instead of the built name. The same flag
            // also replaces the filter below.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && this.hostWindow.LastExportPath != string.Empty)
            {
                dialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.hostWindow.LastExportPath);
                dialog.FileName = System.IO.Path.GetFileName(this.hostWindow.LastExportPath);
            }
            dialog.ValidateNames = true;
            dialog.DefaultExt = StringLookup.ws(-787172901);
            dialog.Filter = StringLookup.ws(-787217166);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                dialog.Filter = StringLookup.ws(-787172927);

            if (dialog.ShowDialog() != true)
                return;

            try
            {
                // FilterIndex counts from 1. Index 1 writes the parameter file. Index 2 writes XML
                // only when jeTovarniKlic is set, and otherwise nothing is written, though
                // RefreshOverview still runs.
                if (dialog.FilterIndex == 1)
                {
                    Telves.Comms.Core.Logs.FilePar.WriteParamToFilePar(this.ParamTree, dialog.FileName);
                    this.hostWindow.ShowExportedMessage(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (dialog.FilterIndex == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                {
                    System.IO.File.WriteAllText(dialog.FileName, new Telves.Comms.Core.DataFabric.PARAM.TreeStructureXML().ParamAsXML(this.ParamTree));
                    this.hostWindow.ShowExportedMessage(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                }
                this.RefreshOverview();
            }
            catch (Exception ex)
            {
                // An exception from either write skips RefreshOverview and is shown with its
                // message.
                this.hostWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }

        private void OnApplyAndReportClick(object sender, RoutedEventArgs e)
        {
            // Apply runs first, so the whitespace-name report sees the applied values.
            this.OnApplyClicked();
            this.ReportWhitespaceNames();
        }

        private void OnShowSummaryClick(object sender, RoutedEventArgs e)
        {
            // The four report views are filled in this fixed order on each click.
            this.ShowReport();
            this.ShowGroupedValues();
            this.ShowValuesSorted();
            this.ShowUnitInfo();
        }
    }
}

#pragma warning restore 1591
