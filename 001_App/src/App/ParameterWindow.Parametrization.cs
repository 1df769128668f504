/*
=================================================

    Uzivatelske okno (Okienko) pro parametrizaci
    Fyzikalni velicin parametrizace

=================================================
*/
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        #region Metody
        /// <summary>
        /// Metoda prida vybranou polozku ze zdrojoveho listu a vybere ji v listu parametrizace
        /// </summary>
        /// <param name="sender">Puvodce</param>
        /// <param name="e">Argument akce</param>
        private void AddSelectedSource(object sender, SelectionChangedEventArgs e)
        {
            // Runs only while a source item is picked, so clearing DetailList's selection does
            // nothing. The picked DisplayItem's Tag is read as OBJEKTDATA, and the new item is added to
            // that object's owner tree node. Its type comes from selection.Index5 through
            // ResolveItemType, and its number from dejCislo; a number outside 0 to 255 makes
            // Convert.ToByte throw.
            if (DetailList.SelectedItem != null)
            {
                byte bTyp = (byte)selection.Index5;
                OBJEKTDATA oObjekt = ((OBJEKTDATA)((DisplayItem)DetailList.SelectedItem).Tag).OwnerTreeNodeStructure.Add(
                    ResolveItemType(bTyp), Convert.ToByte(((DisplayItem)DetailList.SelectedItem).GetIndex()));

                // Calls the toggle handler directly, as if ToggleParametrizationBlockButton had
                // been checked, before ListParametrizationBlockItem is read below.
                OnModeToggleChecked(ToggleParametrizationBlockButton, null);

                // Preselects the last entry first. The loop below then selects the entry whose Tag
                // is the very object returned by Add, compared by reference.
                ListParametrizationBlockItem.SelectedIndex = ListParametrizationBlockItem.Items.Count - 1;

                // Once the item is added, the source picker and its labels are hidden.
                LabelParametrizationBlockItem.Visibility = Visibility.Collapsed;
                DetailList.Visibility = Visibility.Collapsed;
                DetailLabel.Visibility = Visibility.Collapsed;

                for (int iIndex = 0; iIndex < ListParametrizationBlockItem.Items.Count; iIndex++)
                {
                    if ((OBJEKTCISLODATA)((DisplayItem)ListParametrizationBlockItem.Items[iIndex]).Tag == oObjekt)
                        ListParametrizationBlockItem.SelectedIndex = iIndex;
                }

                // RefreshModel runs only after an item was actually added.
                RefreshModel();
            }
        }

        /// <summary>
        /// Metoda do listu nastavi podrobnosti k vybranemu bloku
        /// </summary>
        /// <param name="sender">Puvodce</param>
        /// <param name="e">Argument akce</param>
        private void OnDeviceSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedItem, for example after the list is cleared, skips all three blocks,
            // so only UpdateButtonStates runs.
            if (((ListView)sender).SelectedItem != null)
            {
                // Keeps the chosen index in the shared selection object, which AddSelectedSource
                // also reads through selection.Index5.
                selection.Index17 = ((ListView)sender).SelectedIndex;

                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;
                PlaceholderLabel.Visibility = Visibility.Collapsed;

                // The selected DisplayItem's Tag is passed on as ANALOGDATA.
                LoadAnalogData((ANALOGDATA)((DisplayItem)((ListView)sender).SelectedItem).Tag);
            }

            // Items that dejIsObjectBitOrSetpoint reports as an object bit or a setpoint get the
            // seditInMetrology status text, shown with false as the first argument.
            if (((ListView)sender).SelectedItem != null && 
                ((DisplayItem)((ListView)sender).SelectedItem).GetIsSelected())
            {
                SetStatus(false, Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
            }
            if (((ListView)sender).SelectedItem != null)
            {
                // Appends to the current header the port description of the owning device, taken
                // from the parent tree node's Tag, between two StringTable pieces.
                ObjectGroup.Header += StringTable.Get(-434646713) +
                                      GetDevicePortDescription((ZARIZENIDATA)((OBJEKTDATA)((DisplayItem)((ListView)sender).SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag) +
                                      StringTable.Get(-434671600);
            }
            
            UpdateButtonStates(BlockHeaderList);
        }

        /// <summary>
        /// Metoda skryje tlacitka pro vychozi texty
        /// </summary>
        internal void HideEditButtons()
        {
            // The four default-text buttons keep their visibility only for OEM version 4. For any
            // other version all are collapsed, so the buttons that ApplyTextEdit shows stay
            // visible only under version 4.
            if (host.OemVersion != (OEM_Version)4)
            {
                NameDefaultButton.Visibility = Visibility.Collapsed;
                MarkDefaultButton.Visibility = Visibility.Collapsed;
                TextProLog0DefaultButton.Visibility = Visibility.Collapsed;
                TextProLog1DefaultButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Metoda obnovi editacni pole, hlavicky a seznamy podle upravovaneho objektu
        /// </summary>
        private void RefreshFields2()
        {
            // Everything here is driven by currentObject, the object being edited. Name and mark are
            // handled only for OBJEKTCISLODATA.
            if (currentObject != null && currentObject is OBJEKTCISLODATA)
            {
                string sOznaceni = ((OBJEKTCISLODATA)currentObject).Oznaceni;
                string sNazev = ((OBJEKTCISLODATA)currentObject).Nazev;

                NameTextBox.Text = sNazev;
                MarkTextBox.Text = sOznaceni;
                // For example, name "Pump" and mark "P1" give "Pump", then the StringTable
                // separator, then "P1".
                ObjectGroup.Header = sNazev + StringTable.Get(-434671531) + sOznaceni;

                if (deviceList != null && deviceList.SelectedItem != null)
                {
                    ((DisplayItem)deviceList.SelectedItem).Name = sNazev;
                    ((DisplayItem)deviceList.SelectedItem).Mark = sOznaceni;
                    // The default collection view is refreshed so the list shows the new Name and
                    // Mark of the selected DisplayItem.
                    ICollectionView oCollectionView = CollectionViewSource.GetDefaultView(deviceList.Items);
                    oCollectionView.Refresh();
                }

                // Only when the parent node holds a ZARIZENIDATA of type 37 or 38 is the header
                // rebuilt with its port description; other parents keep the plain name-and-mark
                // header.
                if (currentObject.OwnerTreeNodeStructure.Parent.Tag is ZARIZENIDATA)
                {
                    var oZarizeni = (ZARIZENIDATA)currentObject.OwnerTreeNodeStructure.Parent.Tag;
                    if (Enums.In(oZarizeni.Typ, new[] { (TYP)37, (TYP)38 }))
                        ObjectGroup.Header = sNazev + StringTable.Get(-434671531) + sOznaceni + StringTable.Get(-434646713) +
                                             GetDevicePortDescription(oZarizeni) + StringTable.Get(-434671600);
                }

                // Only in parametrization mode is the mark replaced by the dejOznaceniKoncovka
                // form. That form is then written into the tree node and the detail list.
                if (host.Device == DisplayMode.Cancel.Parametrization)
                {
                    sOznaceni = CommonParam.dejOznaceniKoncovka((OBJEKTCISLODATA)currentObject);

                    // VisAddr stays null unless the object is a VELICINADATA. The selected tree
                    // node's header is expected to be a StackPanel whose second child is the
                    // TextBlock.
                    int? iVisAddr = null;
                    if (currentObject is VELICINADATA)
                        iVisAddr = (int)((VELICINADATA)currentObject).IDVDatabazi;

                    ((TextBlock)((StackPanel)((TreeViewItem)NavigationTree.SelectedItem).Header).Children[1]).Text =
                        sOznaceni + StringTable.Get(-434672522) + sNazev;

                    if (detailList != null && detailList.SelectedItem != null)
                    {
                        ((DisplayItem)detailList.SelectedItem).Name = sNazev;
                        ((DisplayItem)detailList.SelectedItem).Mark = sOznaceni;
                        ((DisplayItem)detailList.SelectedItem).VisAddr = iVisAddr;
                        ICollectionView oDetailView = CollectionViewSource.GetDefaultView(detailList.Items);
                        oDetailView.Refresh();
                    }
                }
            }

            // Binary quantities show their own texts for logical 0 and 1.
            if (currentObject != null && currentObject is VELICINABINDATA)
            {
                TextProLog0Box.Text = ((VELICINABINDATA)currentObject).TextProLog0;
                TextProLog1Box.Text = ((VELICINABINDATA)currentObject).TextProLog1;
            }

            // Setpoints show the logic texts held in QuantityBinData instead.
            if (currentObject is SETPOINTDATA && (object)QuantityBinData != null)
            {
                TextProLog0Box.Text = QuantityBinData.TextProLog0;
                TextProLog1Box.Text = QuantityBinData.TextProLog1;
            }
        }
        #endregion

        #region Udalosti
        /// <summary>
        /// Akce spustena pri zmene textu v editacnim poli nazvu, oznaceni
        /// nebo textu pro logickou 0 a 1
        /// </summary>
        /// <param name="sender">Puvodce</param>
        /// <param name="bKeepEmpty">Prazdny text se nenahrazuje vychozim</param>
        internal void ApplyTextEdit(object sender, bool bKeepEmpty)
        {
            // Any sender other than the four edit boxes skips straight to RefreshView3.
            if (sender == MarkTextBox || sender == NameTextBox || sender == TextProLog0Box || sender == TextProLog1Box)
            {
                //First remove, to avoid endless loop, then set content
                MarkTextBox.TextChanged -= OnParameterTextChanged;
                NameTextBox.TextChanged -= OnParameterTextChanged;
                TextProLog0Box.TextChanged -= OnParameterTextChanged;
                TextProLog1Box.TextChanged -= OnParameterTextChanged;

                string sText = ((TextBox)sender).Text;
                // The default text is substituted only for OEM version 4, an empty box and
                // bKeepEmpty false. For example, clearing NameTextBox sets Nazev to the default
                // string and shows NameDefaultButton.
                if (host.OemVersion == (OEM_Version)4 && sText == string.Empty && !bKeepEmpty)
                    sText = StringTable.Get(-434671531);

                // Name and mark are written through an OBJEKTCISLODATA cast of currentObject.
                if (sender == NameTextBox)
                {
                    ((OBJEKTCISLODATA)currentObject).Nazev = sText;
                    if (sText == StringTable.Get(-434671531))
                        NameDefaultButton.Visibility = Visibility.Visible;
                }

                if (sender == MarkTextBox)
                {
                    ((OBJEKTCISLODATA)currentObject).Oznaceni = sText;
                    if (sText == StringTable.Get(-434671531))
                        MarkDefaultButton.Visibility = Visibility.Visible;
                }

                // For binary quantities, the logic texts are stored on currentObject itself.
                if (sender == TextProLog0Box && currentObject is VELICINABINDATA)
                {
                    ((VELICINABINDATA)currentObject).TextProLog0 = sText;
                    if (sText == StringTable.Get(-434671531))
                        TextProLog0DefaultButton.Visibility = Visibility.Visible;
                }

                if (sender == TextProLog1Box && currentObject is VELICINABINDATA)
                {
                    ((VELICINABINDATA)currentObject).TextProLog1 = sText;
                    if (sText == StringTable.Get(-434671531))
                        TextProLog1DefaultButton.Visibility = Visibility.Visible;
                }

                // For setpoints, the same texts go to QuantityBinData, and only when it exists.
                if (sender == TextProLog0Box && currentObject is SETPOINTDATA && QuantityBinData != null)
                {
                    QuantityBinData.TextProLog0 = sText;
                    if (sText == StringTable.Get(-434671531))
                        TextProLog0DefaultButton.Visibility = Visibility.Visible;
                }

                if (sender == TextProLog1Box && currentObject is SETPOINTDATA && QuantityBinData != null)
                {
                    QuantityBinData.TextProLog1 = sText;
                    if (sText == StringTable.Get(-434671531))
                        TextProLog1DefaultButton.Visibility = Visibility.Visible;
                }

                // Collapses the buttons just shown again unless the OEM version is 4.
                HideEditButtons();

                // When the text equals the default, the fields are not reloaded. The box therefore
                // keeps what the user typed, while the object holds the default text.
                if (sText != StringTable.Get(-434671531))
                {
                    RefreshFields2();
                    RefreshDefaultMarks();
                }

                // The handlers are reattached only after every write and refresh. Each must be
                // added back exactly once, or its box stops raising OnParameterTextChanged or
                // raises it twice.
                MarkTextBox.TextChanged += OnParameterTextChanged;
                NameTextBox.TextChanged += OnParameterTextChanged;
                TextProLog0Box.TextChanged += OnParameterTextChanged;
                TextProLog1Box.TextChanged += OnParameterTextChanged;
            }

            // RefreshView3 runs for every sender, including those not handled above.
            RefreshView3();
        }
        #endregion
    }
}
