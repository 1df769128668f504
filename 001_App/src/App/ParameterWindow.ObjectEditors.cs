/*
 * Holds parameter-window logic that edits configured objects and writes the results back into the
 * shared ParamTree data and its SystemData. LoadObject2 picks an editor dialog from the object's
 * type and reports only confirmed edits. The tree and list handlers keep the detail list, the
 * category combo and the extra panel in line with the selected tree node. The value editors
 * convert the text the user enters into stored SystemData values. Tree setup stamps the running
 * assembly's version bytes into SystemData before the display order is applied.
 */
namespace App {
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using Telves.Comms.Core;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using static Telves.Comms.Core.Enums;
    using static AHoHASP.HASP;
    using System.Windows.Markup;
    using System;

    // Disable CS0108
    #pragma warning disable 108
    public sealed partial class ParameterWindow : Window, IComponentConnector, IStyleConnector {
        #pragma warning restore 108

        /// <summary>
        /// Objekty pripojene pod NodeData
        /// </summary>
        /// <param name="data">Objekt</param>
        internal void LoadObject2(OBJEKTDATA data) {
            // Reset first so that a confirmation left over from an earlier object never triggers
            // the final message.
            changed = false;
            // Each case casts data to the concrete type its editor expects, so a Typ that does not
            // match the object's real class throws InvalidCastException. Unlisted types fall
            // through to default and do nothing.
            switch(data.Typ) {
                case TYP.OKNO:
                    OKNODATA okno = (OKNODATA)data;
                    ScheduleWindow okno4Dlg = new ScheduleWindow(host, ref okno);
                    // ShowDialog returns bool?, so comparing with true treats both cancel (false)
                    // and null as not confirmed.
                    if (okno4Dlg.ShowDialog() == true)
                        changed = true;
                    break;
                case TYP.VOLANIMAPA:
                    VOLANIMAPADATA vstup = (VOLANIMAPADATA)data;
                    CallMapDialog volniDlg = new CallMapDialog(host, ref vstup);
                    if (volniDlg.ShowDialog() == true)
                        changed = true;
                    // After the dialog closes, the toggle tied to this kind of object is
                    // unchecked. The same pattern repeats in the cases below, each with its own
                    // toggle.
                    DataToggle.IsChecked = false;
                    break;
                case TYP.MODBUS_ADRESA:
                case TYP.MODBUS_MAPA:
                    MODBUSMAPADATA kalibrator = (MODBUSMAPADATA)data;
                    ModbusMapWindow kalibratorDlg = new ModbusMapWindow(host, ref kalibrator);
                    if (kalibratorDlg.ShowDialog() == true)
                        changed = true;
                    ObjectToggle.IsChecked = false;
                    break;
                case TYP.QUICK_BUTTON:
                    QUICKBUTTONMAPADATA switcher = (QUICKBUTTONMAPADATA)data;
                    QuickButtonDialog switcherDlg = new QuickButtonDialog(host, ref switcher);
                    if (switcherDlg.ShowDialog() == true)
                        changed = true;
                    SetpointToggle.IsChecked = false;
                    break;
                case TYP.SMS_RECIVER:
                    SMSCTRMAPADATA smsctrNode = (SMSCTRMAPADATA)data;
                    SmsControlDialog smsctrDlg = new SmsControlDialog(host, ref smsctrNode);
                    if (smsctrDlg.ShowDialog() == true)
                        changed = true;
                    SmsCtrToggle.IsChecked = false;
                    break;
                case TYP.SMS_PATTERN:
                    SMSTXTMAPADATA smsdocNode = (SMSTXTMAPADATA)data;
                    MapEditorWindow smsdocDlg = new MapEditorWindow(host, ref smsdocNode);
                    if (smsdocDlg.ShowDialog() == true)
                        changed = true;
                    SmsTextToggle.IsChecked = false;
                    break;
                case TYP.TARIF:
                    // This editor opens only with the factory key. Its ShowDialog result is
                    // ignored, so changed stays false and no follow-up message appears.
                    if (HaspInfo.jeTovarniKlic) {
                        PRISTROJMODBUSDATA data1 = (PRISTROJMODBUSDATA)data;
                        ModbusDeviceDialog deviceDlg = new ModbusDeviceDialog(host, ref data1);
                        deviceDlg.ShowDialog();
                    } else
                        host.ShowMessage(CommonCore.Properties.Resources.sNepodporovano);
                    break;
                case TYP.TARIFNOVY:
                    // An OKNOTARIFDATA gets the not-supported message instead of an editor. Any
                    // other object is cast to OKNOTARIFNOVYDATA.
                    if (data is OKNOTARIFDATA) {
                        host.ShowMessage(CommonCore.Properties.Resources.sNepodporovano + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sVychoziTarif + StringTable.Get(-434671600));
                    } else { 
                        OKNOTARIFNOVYDATA okno45 = (OKNOTARIFNOVYDATA)data;
                        TariffWindow okno45Dlg = new TariffWindow(host, ref okno45);
                        if (okno45Dlg.ShowDialog() == true)
                            changed = true;
                    }
                    break;
                default:
                    break;
            }
            // The message appears once, and only when at least one editor returned true.
            if (changed)
                host.ShowMessage(CommonCore.Properties.Resources.sOK + StringTable.Get(-434641307) + CommonCore.Properties.Resources.sJesteDoPristroje + StringTable.Get(-434644642));
        }

        /// <summary>
        /// Zjistuje Obsazeni adres automatu.
        /// </summary>
        private void RefreshObsazeniAdres() {
            // Recounts the used numbers before the loop reads ObsazeniCisel, so the enabled state
            // reflects the current tree.
            ParamTree.ZjistiObsazeniCisel();
            // Walks indexes 0 to 254 for the selected node's type. A zero entry marks a free
            // number, which leaves its combo item clickable. CategoryBox must hold at least 255
            // items or the cast or index fails.
            for (byte i = 0; i < 255; i++) {
                if (ParamTree.ObsazeniCisel[ParamTree.SelectedNode.Tag.Typ][i] == 0)
                    ((ComboBoxItem)CategoryBox.Items[i]).IsHitTestVisible = true;
                else
                    ((ComboBoxItem)CategoryBox.Items[i]).IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Skryvani/zobrazovani pridavnych nastaveni podle typu jednotky
        /// </summary>
        internal void UpdateDetailVisibility() {
            // Hidden, unlike Collapsed, keeps the panel's layout space, so the surrounding layout
            // does not shift between node types.
            if (ParamTree.SelectedNode.Tag.Typ.In(TYP.IMPULS_K1, TYP.IMPULS_K2))
                DetailPanel2.Visibility = Visibility.Visible;
            else
                DetailPanel2.Visibility = Visibility.Hidden;
        }

        private void SyncListSelection() {
            #region Select Items In List
            // Cleared first so that selecting the root, or a node that matches neither branch,
            // leaves the list empty.
            detailList.SelectedItems.Clear();
            if (NavigationTree.SelectedItem != null && NavigationTree.Items[0] != null) {
                // The root item, Items[0], never selects anything in the list.
                if (NavigationTree.SelectedItem != NavigationTree.Items[0]) {
                    #region Hlavni pristroj plati pro vsechny polozky pod nim
                    // For a real device, a barcode or an add-on module, every child of the node is
                    // looked up in the list by Tag. For example, a device with three children
                    // whose tags are all listed ends with three rows selected.
                    if (((OBJEKTDATA)((TreeViewItem)NavigationTree.SelectedItem).Tag).Attrib.SkutecnaZarizeni ||
                        ((OBJEKTDATA)((TreeViewItem)NavigationTree.SelectedItem).Tag).Typ == TYP.CAROVY_KOD ||
                        ((OBJEKTDATA)((TreeViewItem)NavigationTree.SelectedItem).Tag).Typ == TYP.PRIDAVNY_MODUL) {
                        for (int j = 0; j < ((TreeViewItem)NavigationTree.SelectedItem).Items.Count; j++)
                            for (var i = 0; i < detailList.Items.Count; i++) {
                                if (((DisplayItem)detailList.Items[i]).Tag == ((TreeViewItem)((TreeViewItem)NavigationTree.SelectedItem).Items[j]).Tag) {
                                    detailList.SelectedItems.Add(detailList.Items[i]);
                                    // SelectedItem is the first item of a multi-selection, so the
                                    // view scrolls to the first match, not to the row just added.
                                    detailList.ScrollIntoView(detailList.SelectedItem);
                                }
                            }
                    }
                    #endregion
                    #region Singl uzel
                    // Any other node that is not marked Systemy selects only its own row. A
                    // Systemy node that is not a device selects nothing.
                    if (!((OBJEKTDATA)((TreeViewItem)NavigationTree.SelectedItem).Tag).Attrib.Systemy &&
                        !((OBJEKTDATA)((TreeViewItem)NavigationTree.SelectedItem).Tag).Attrib.SkutecnaZarizeni &&
                        ((OBJEKTDATA)((TreeViewItem)NavigationTree.SelectedItem).Tag).Typ != TYP.CAROVY_KOD &&
                        ((OBJEKTDATA)((TreeViewItem)NavigationTree.SelectedItem).Tag).Typ != TYP.PRIDAVNY_MODUL)
                        for (var i = 0; i < detailList.Items.Count; i++) {
                            if (((DisplayItem)detailList.Items[i]).Tag == ((TreeViewItem)NavigationTree.SelectedItem).Tag) {
                                detailList.SelectedItems.Add(detailList.Items[i]);
                                detailList.ScrollIntoView(detailList.SelectedItem);
                            }
                        }
                    #endregion
                }
            }
            #endregion
        }

        public void CanExecuteCommand(object sender, ExecutedRoutedEventArgs e) {
        }

        public void ExecuteClose(object sender, ExecutedRoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// Empties both name fields on the item and copies the now empty values into the two text
        /// boxes. The refresh calls then recompute the dependent fields, the default marks and the
        /// default-name visibility.
        /// </summary>
        private void ClearNames(object sender, RoutedEventArgs e) {
            // The plain view shows this button for every object: without a quantity selected the click does nothing.
            if (!(currentObject is VELICINADATA))
                return;
            ((VELICINADATA)currentObject).Oznaceni = string.Empty;
            ((VELICINADATA)currentObject).Nazev = string.Empty;
            LabelText.Text = ((VELICINADATA)currentObject).Oznaceni;
            NameText.Text = ((VELICINADATA)currentObject).Nazev;

            RefreshFields2();
            RefreshDefaultMarks();
            UpdateDefaultNameVisibility();
        }

        /// <summary>
        /// Nastavuje stupnici
        /// </summary>
        /// <param name="stupnice">Nova stupnice</param>
        private void ApplyDigitValue(double stupnice)
        {
            // Nothing happens when no item is selected or the item is a converted flow.
            if (currentObject != null)
            {
                if (!(currentObject.Typ == TYP.PRUTOK_PREPOCTENY))
                {
                    // Scans every node under the item's parent. A flow takes the new base digit
                    // only when its Vstup equals the counter's Vstup: with the counter on input 2,
                    // a flow on input 2 is updated and a flow on input 3 is not.
                    for (int i = 0; i < currentObject.Parent.OwnerTreeNodeStructure.Nodes.Count; i++)
                    {
                        OBJEKTDATA child = currentObject.Parent.OwnerTreeNodeStructure.Nodes[i].Tag;
                        if (child.Typ == TYP.PRUTOK)
                        {
                            // Casts the selected item to CITACDATA, so this path expects a
                            // counter. Convert.ToSingle rounds the double to the nearest float.
                            if (((PRUTOKDATA)child).Vstup == ((CITACDATA)currentObject).Vstup)
                                ((PRUTOKDATA)child).DigitZakladni = Convert.ToSingle(stupnice);
                        }
                    }
                    // The counter's digit is recomputed after its flows are updated.
                    Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(currentObject);
                }
            }
        }

        internal void ShowInfo()
        {
            // RefreshModel runs before StatusText is read, so the message shows the text as it
            // stands after that call.
            RefreshModel();
            host.ShowMessage(StatusText.Text);
        }

        private void OnInfoClick(object sender, RoutedEventArgs e) {
            ShowInfo();
            // The whitespace check runs only after the info message has been shown.
            CheckWhitespaceInLabels();
        }

        internal void CreateParamTrees(Telves.Comms.Core.DataFabric.PARAM.TreeStructure parameterTree) {

            // Vytvoreni komplexni struktury - automaticka identifikace verze Telvesu a verze modulu
            System.Diagnostics.FileVersionInfo fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string chyba = fileVersion.FileVersion;
            // Each version part is cast to byte without overflow checking, so a part above 255
            // wraps. For example, a build number of 300 becomes 44.
            byte[] decomp_raw = new byte[4] { (byte)fileVersion.FileMajorPart, (byte)fileVersion.FileMinorPart, (byte)fileVersion.FileBuildPart, (byte)fileVersion.FilePrivatePart };
            parameterTree.SystemData.VerzeTelvesuRaw = decomp_raw;
            //Pokud to neni 7GJ plati verze dle 9GJ -> vse ostatni je navazujici
            if (!((OBJEKTDATA)parameterTree.ConstParam).Umi_ELCOR3)
                decomp_raw[0] = 0x09;

            // The display order is written only after the version data is set.
            ApplyDisplayOrder(parameterTree);
        }

        internal void ApplyDisplayOrder(Telves.Comms.Core.DataFabric.PARAM.TreeStructure parameterTree) {
            // When StrktParametru is null, the existing display order is left as it is and
            // BuildDisplayOrder is not called.
            if (parameterTree.StrktParametru != null)
                parameterTree.StrktParametru.PoradiZobrazeni = BuildDisplayOrder();
        }

        private void EditCalorificValue(object sender, RoutedEventArgs e) {
            NumberInputDialog humidityDlg = new NumberInputDialog(HeatingValueText.Text, this, host);

            // On cancel, neither the text nor SystemData changes.
            if (humidityDlg.ShowDialog() == true) {
                HeatingValueText.Text = humidityDlg.Output.HeatingValue;
                // The entered value is converted to the default unit of the stored calorific
                // value: the unit's offset is taken off and the rest divided by that unit's factor.
                // For example, 40 with factor 4 and offset 1 gives (40 - 1) / 4 = 9.75.
                ParamTree.SystemData.SpalneTeplo = Convert.ToSingle(((float)host.ValidateTextBox(HeatingValueText, DisplayMode.FieldIndex.Decimal).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) /
                    Constants.DigitJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
            }
        }

        private void EditHutnotaValue(object sender, RoutedEventArgs e) {
            GasDensityWindow humidityDlg = new GasDensityWindow(DensityText.Text, this, host);

            if (humidityDlg.ShowDialog() == true) {
                DensityText.Text = humidityDlg.Output.Value;
                // Unlike the calorific value, density is stored as parsed, with no unit factor or
                // offset applied.
                ParamTree.SystemData.Hutnota = Convert.ToSingle((float)host.ValidateTextBox(DensityText, DisplayMode.FieldIndex.Decimal).Value);
            }
        }
        
        private void InitParentCombo(object sender, RoutedEventArgs e) {
            MODEMDATA selectedModem = BuildModemData();
            // Both modems exist and none was added: nothing to select, as the add menu takes a null modem (ParameterWindow.ContextMenuAdd.cs).
            if (selectedModem == null)
                return;
            TreeNodeStructure modemTag = ((OBJEKTDATA)selectedModem).OwnerTreeNodeStructure;
            // The level list is filled with 0 when the active control is ToggleDefault and with 1
            // otherwise, before the combo is searched.
            if (selection.SelectedDevice == ToggleDefault)
                FillLevelItems(true, 0);
            else
                FillLevelItems(true, 1);

            // Selects the ModelBox entry whose tag points at the modem's tree node. If several
            // entries match, the last one wins. If none match, the previous selection stays.
            for (int i = 0; i < ModelBox.Items.Count; i++)
                if (((DisplayItem)((ComboBoxItem)ModelBox.Items[i]).Tag).Tag != null && ((DisplayItem)((ComboBoxItem)ModelBox.Items[i]).Tag).Tag == modemTag.Tag)
                    ModelBox.SelectedIndex = i;

            // The modem bits are applied after the combo selection is set, and the command message
            // follows.
            ApplyModemBits();
            host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }
    }
}
