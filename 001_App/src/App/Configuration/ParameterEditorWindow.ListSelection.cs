/*
 * Keeps the parameter editor's detail pane and the data objects behind it in step. Text typed into
 * the name, designation and two log-text boxes is written back into SelectedObject, or into
 * binValue for setpoints. RefreshSelectedDetails then copies the stored values back into the
 * boxes, the DetailGroup header, the active list row and, for managers, the tree label. Selection
 * handlers for the analog, object and setpoint lists collapse or show panels, load the chosen
 * object, and record its row in editState so the view can be restored. Other methods sort the list
 * views and the tree, build formula text for conversion equations, and remove tree nodes when
 * DejZdaEnable allows it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telves.Comms.Core;
using E = Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using CommonCore;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// OEM verze, ve které se zobrazují tlačítka uživatelského popisu.
        /// </summary>
        private const E.OEM_Version LabelOemVersion = (E.OEM_Version)4;

        #region Metody pro vstupně výstupní prvky

        /// <summary>
        /// Zpracování změny textových polí.
        /// </summary>
        /// <param name="sender">Odesílatel eventu</param>
        /// <param name="e">Argumenty eventu</param>
        internal void ApplyTextEdit(object sender, bool e)
        {
            // Only the four label boxes are written back. Any other sender skips straight to
            // RefreshObjectView.
            if (sender == DesignationBox || sender == FirstValueBox || sender == Log0TextBox || sender == FourthValueBox)
            {
                // The handlers are detached because RefreshSelectedDetails assigns these same Text
                // properties. Without this, those writes would raise TextChanged and call
                // OnFieldTextChanged again while this edit is still being applied.
                DesignationBox.TextChanged -= new TextChangedEventHandler(OnFieldTextChanged);
                FirstValueBox.TextChanged -= new TextChangedEventHandler(OnFieldTextChanged);
                Log0TextBox.TextChanged -= new TextChangedEventHandler(OnFieldTextChanged);
                FourthValueBox.TextChanged -= new TextChangedEventHandler(OnFieldTextChanged);

                // This reads the sender's current text after the edit. It assumes each of the four
                // senders is a TextBox.
                string vstup = ((TextBox)sender).Text;

                // In the label OEM version, clearing a box while e is false stores the resource
                // text seditHintClearText instead of an empty string. If e is true, the empty
                // string is kept as typed.
                if (hostWindow.OemVersion == LabelOemVersion && vstup == string.Empty && !e)
                {
                    vstup = CommonCore.Properties.Resources.seditHintClearText;
                }
                // The branches below are independent ifs. Each writes the value only into the
                // property that matches the sender and the object type, then shows that box's
                // ActionButton when the stored text equals seditHintClearText.
                if (sender == FirstValueBox)
                {
                    ((OBJEKTCISLODATA)SelectedObject).Nazev = vstup;
                    if(vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton202.Visibility = Visibility.Visible;
                    }
                }

                if (sender == DesignationBox)
                {
                    ((OBJEKTCISLODATA)SelectedObject).Oznaceni = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton205.Visibility = Visibility.Visible;
                    }
                }
                // For a VELICINABINDATA selection, both log texts live on the selected object
                // itself.
                if (sender == Log0TextBox && SelectedObject is VELICINABINDATA)
                {
                    ((VELICINABINDATA)SelectedObject).TextProLog0 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton445.Visibility = Visibility.Visible;
                    }
                }
                if (sender == FourthValueBox && SelectedObject is VELICINABINDATA)
                {
                    ((VELICINABINDATA)SelectedObject).TextProLog1 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton448.Visibility = Visibility.Visible;
                    }
                }
                // For a SETPOINTDATA selection, the log texts are stored in binValue, and nothing
                // is written while binValue is null.
                if (sender == Log0TextBox && SelectedObject is SETPOINTDATA && binValue != null)
                {
                    binValue.TextProLog0 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton445.Visibility = Visibility.Visible;
                    }
                }
                if (sender == FourthValueBox && SelectedObject is SETPOINTDATA && binValue != null)
                {
                    binValue.TextProLog1 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton448.Visibility = Visibility.Visible;
                    }
                }

                // This runs after the branches above, so outside the label OEM version any button
                // they just made visible is collapsed again.
                HideUnusedPanels();

                // When the stored text is seditHintClearText, the boxes, header and list are not
                // refreshed from the object. Only the button visibility changes in that case.
                if (vstup != CommonCore.Properties.Resources.seditHintClearText)
                {
                    RefreshSelectedDetails();
                    UpdateDefaultIndicators();
                }

                // Handlers are re-attached only after every programmatic write is done, so later
                // user typing is handled again.
                DesignationBox.TextChanged += new TextChangedEventHandler(OnFieldTextChanged);
                FirstValueBox.TextChanged += new TextChangedEventHandler(OnFieldTextChanged);
                Log0TextBox.TextChanged += new TextChangedEventHandler(OnFieldTextChanged);
                FourthValueBox.TextChanged += new TextChangedEventHandler(OnFieldTextChanged);
            }
            // This runs for every sender, including ones that are not label boxes.
            RefreshObjectView();
        }
        /// <summary>
        /// Skrytí tlačítek uživatelského popisu mimo OEM verzi s popisy.
        /// </summary>
        internal void HideUnusedPanels()
        {
            // In the label OEM version this method does nothing, so any button ApplyTextEdit made
            // visible stays visible.
            if (hostWindow.OemVersion != LabelOemVersion)
            {
                ActionButton202.Visibility = Visibility.Collapsed;
                ActionButton205.Visibility = Visibility.Collapsed;

                ActionButton445.Visibility = Visibility.Collapsed;
                ActionButton448.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Aktualizuje zobrazení názvu a označení vybraného objektu.
        /// </summary>
        private void RefreshSelectedDetails()
        {
            // Name and designation are only handled for OBJEKTCISLODATA. The log-text part further
            // down is checked separately and can run on its own.
            if (SelectedObject != null && SelectedObject is OBJEKTCISLODATA)
            {
                //načteme si názvy
                string oznaceni = ((OBJEKTCISLODATA)SelectedObject).Oznaceni;
                // The values are read back from the object rather than from the boxes, so the UI
                // shows exactly what the object stores.
                string nazev = ((OBJEKTCISLODATA)SelectedObject).Nazev;

                //zapíšeme do hlavičky
                FirstValueBox.Text = nazev;
                DesignationBox.Text = oznaceni;
                // The default header joins name and designation, using seditHintClearText as the
                // separator.
                DetailGroup.Header = nazev + CommonCore.Properties.Resources.seditHintClearText + oznaceni;

                //Aktualizuje seznam
                if (activeList != null && activeList.SelectedItem != null)
                {
                    ((ListItemModel)activeList.SelectedItem).Name = nazev;
                    ((ListItemModel)activeList.SelectedItem).Mark = oznaceni;

                    // The row's Name and Mark are changed in place, so the default view is
                    // refreshed to redraw the list and re-apply any sort set by SortListView.
                    ICollectionView dazacVIEW = CollectionViewSource.GetDefaultView(activeList.Items);
                    dazacVIEW.Refresh();
                }

                //Doplní hlavičku o popis zařízení
                if (SelectedObject.OwnerTreeNodeStructure.Parent.Tag is ZARIZENIDATA
                    && E.In<E.TYP>(((ZARIZENIDATA)SelectedObject.OwnerTreeNodeStructure.Parent.Tag).Typ, new E.TYP[] { E.TYP.NORMACE_VSTUPU_DEVICE, E.TYP.NORMACE_VYSTUPU_DEVICE }))
                {
                    // When the owning tree node's parent Tag is an input or output normation
                    // device, this longer header replaces the one set above. It adds DescribePort
                    // of that device and the sNormaceVstupu text.
                    DetailGroup.Header = nazev + CommonCore.Properties.Resources.seditHintClearText + oznaceni + CommonCore.Properties.Resources.seditHintClearText + DescribePort((ZARIZENIDATA)SelectedObject.OwnerTreeNodeStructure.Parent.Tag) + CommonCore.Properties.Resources.sNormaceVstupu;
                }

                //Aktualizuje visualizaci seznamu
                if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Manager)
                {
                    // From here to the end of this branch only runs at Manager access. It updates
                    // the tree label and the DetailList row with the designation including its
                    // ending from CommonParam.dejOznaceniKoncovka.
                    string oznaceniKdaKoncovka = CommonParam.dejOznaceniKoncovka((OBJEKTCISLODATA)SelectedObject);
                    // The visual address stays null unless the object is a VELICINADATA. In that
                    // case it is its IDVDatabazi cast to int.
                    int? vizAddres = null;
                    // The next line expects ObjectTree.SelectedItem to be a TreeViewItem whose
                    // Header is a StackPanel with at least two children, the second of which is a
                    // TextBlock.
                    if (SelectedObject is VELICINADATA) vizAddres = (int)((VELICINADATA)SelectedObject).IDVDatabazi;

                    ((TextBlock)(((StackPanel)((TreeViewItem)ObjectTree.SelectedItem).Header).Children[1])).Text = oznaceniKdaKoncovka + CommonCore.Properties.Resources.seditHintClearText + $"- {nazev}";

                    // DetailList gets the designation with its ending and the visual address,
                    // while activeList above gets the plain designation.
                    if (DetailList != null && DetailList.SelectedItem != null)
                    {
                        ((ListItemModel)DetailList.SelectedItem).Name = nazev;
                        ((ListItemModel)DetailList.SelectedItem).Mark = oznaceniKdaKoncovka;
                        ((ListItemModel)DetailList.SelectedItem).VisAddr = vizAddres;

                        // This is refreshed for the same reason as activeList: the row properties
                        // were changed in place.
                        ICollectionView tableSeznamyTreeViewVIS = CollectionViewSource.GetDefaultView(DetailList.Items);
                        tableSeznamyTreeViewVIS.Refresh();
                    }
                }
            }
            // For binary quantities, the two log boxes are reloaded from the object after any
            // edit.
            if (SelectedObject != null && SelectedObject is VELICINABINDATA)
            {
                Log0TextBox.Text = ((VELICINABINDATA)SelectedObject).TextProLog0;
                FourthValueBox.Text = ((VELICINABINDATA)SelectedObject).TextProLog1;
            }
            // For setpoints, the log boxes show binValue's texts, and they are left untouched when
            // binValue is null.
            if (SelectedObject is SETPOINTDATA && binValue != null)
            {
                Log0TextBox.Text = binValue.TextProLog0;
                FourthValueBox.Text = binValue.TextProLog1;
            }
        }
        /// <summary>
        /// Event pro změnu itemu v listview.
        /// </summary>
        /// <param name="sender">Odesílatel</param>
        /// <param name="e">Argumenty eventu</param>
        private void OnAnalogListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every step that reads the selected item is guarded by a null check. When the
            // selection is cleared, only UpdateButtonStates runs.
            if (((ListView)sender).SelectedItem != null)
            {
                // The row is kept in editState.SelectedIndex2, which appears to let the same
                // analog row be restored later.
                editState.SelectedIndex2 = ((ListView)sender).SelectedIndex;
                ScrollArea.Visibility = Visibility.Visible;
                ScrollArea.IsEnabled = true;
                FieldLabel185.Visibility = Visibility.Collapsed;
                // The row's Tag must be an ANALOGDATA, or the cast throws.
                LoadAnalogParameter((ANALOGDATA)((ListItemModel)((ListView)sender).SelectedItem).Tag);
            }

            // For an active row, SetDetailState is called with false and the seditInMetrology text
            // after the parameter has loaded, so it applies to the freshly loaded detail.
            if (((ListView)sender).SelectedItem != null && ((ListItemModel)((ListView)sender).SelectedItem).GetActive())
            {
                SetDetailState(false, Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
            }

            //doplní do hlavičky popis zařízení
            if (((ListView)sender).SelectedItem != null)
                DetailGroup.Header += (CommonCore.Properties.Resources.seditHintClearText + DescribePort((ZARIZENIDATA)((OBJEKTDATA)((ListItemModel)((ListView)sender).SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag) + CommonCore.Properties.Resources.sNormaceAnalogovychVstupu);

            //zařídí odchyt správného elementu v lv.
            UpdateButtonStates(DeviceList);
        }
        /// <summary>
        /// Změna výběru v seznamu objektů.
        /// </summary>
        /// <param name="sender">Odesílatel.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void OnObjectListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Skryje všechny menu
            CollapseAllPanels();
            // Every detail element is hidden first, so only the panels chosen for the new
            // selection end up visible.
            FieldLabel185.Visibility = Visibility.Collapsed;
            FieldLabel97.Visibility = Visibility.Collapsed;
            ItemList98.Visibility = Visibility.Collapsed;
            EmptyLabel.Visibility = Visibility.Collapsed;

            //Deaktivuje všechny záložky
            CollapseSecondaryPanels();


            // Nothing below this check is loaded when the selection is cleared. The -1 checks
            // further down then hide the detail area.
            if (((ListView)sender).SelectedItem != null)
            {
                //nastavení visibility principálního formu
                ScrollArea.Visibility = Visibility.Visible;
                ScrollArea.IsEnabled = true;

                ListItemModel item = (ListItemModel)((ListView)sender).SelectedItem;
                // The object type chooses which panel set to show and which loader to call. An
                // unlisted type shows the scroll area with no panels loaded.
                E.TYP typ = ((OBJEKTDATA)item.Tag).Typ;
                // Both the device and the channel form of binary input are loaded as a counter, so
                // their Tag must be a CITACDATA.
                if (typ == E.TYP.BINARNI_VSTUP_DEVICE || typ == E.TYP.BINARNI_VSTUP_KANALU)
                {
                    ShowBasicPanels();
                    LoadMeter((CITACDATA)item.Tag);
                }
                if (typ == E.TYP.BINARNI_VYSTUP_DEVICE)
                {
                    ShowReferencePanels();
                    LoadBinaryParameter((BINARDATA)item.Tag);
                }
                // The analog input device here and the analog output below share
                // LoadAnalogParameter but show different panel sets.
                if (typ == E.TYP.ANALOGOVY_VSTUP_DEVICE)
                {
                    ShowAddressPanels();
                    LoadAnalogParameter((ANALOGDATA)item.Tag);
                }
                if (typ == E.TYP.BINARNI_VYSTUP_KANALU)
                {
                    ShowLinkPanels();
                    LoadBinaryParameter((BINARDATA)item.Tag);
                }
                if (typ == E.TYP.IMPULSNI_VYSTUP)
                {
                    ShowNotePanels();
                    LoadImpulseParameter((IMPVYSTUPDATA)item.Tag);
                }
                if (typ == E.TYP.ANALOGOVY_VYSTUP)
                {
                    ShowHistoryPanels();
                    LoadAnalogParameter((ANALOGDATA)item.Tag);
                }

                // For an active binary-input channel, SetDetailState is called with false and the
                // seditInMetrology text. This does not happen when CurrentAccess is its zero
                // value.
                if (((ListView)sender).SelectedItem != null && item.GetActive() && typ == E.TYP.BINARNI_VSTUP_KANALU && hostWindow.CurrentAccess != 0)
                {
                    SetDetailState(false, Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
                }


            }

            // In ChannelList the row is saved into one of six slots chosen by
            // editState.SelectedIndex5. For example, SelectedIndex5 = 3 with row 7 selected sets
            // SelectedIndex11 = 7. Any value outside 1 to 6 saves nothing.
            if (sender == ChannelList && !(((ListView)sender).SelectedIndex == -1))
            {
                if (editState.SelectedIndex5 == 1)
                {
                    editState.SelectedIndex9 = ((ListView)sender).SelectedIndex;
                }
                if (editState.SelectedIndex5 == 2)
                {
                    editState.SelectedIndex10 = ((ListView)sender).SelectedIndex;
                }
                if (editState.SelectedIndex5 == 3)
                {
                    editState.SelectedIndex11 = ((ListView)sender).SelectedIndex;
                }
                if (editState.SelectedIndex5 == 4)
                {
                    editState.SelectedIndex12 = ((ListView)sender).SelectedIndex;
                }
                if (editState.SelectedIndex5 == 5)
                {
                    editState.SelectedIndex13 = ((ListView)sender).SelectedIndex;
                }
                if (editState.SelectedIndex5 == 6)
                {
                    editState.SelectedIndex14 = ((ListView)sender).SelectedIndex;
                }
            }


            // ItemList139 is the only list that swaps itself for InfoText140 when it is empty or
            // has no selection.
            if (sender == ItemList139)
            {
                // The list index is stored only while SelectedIndex6 is 1 (the FilterToggle137 source).
                if (editState.SelectedIndex6 == 1 && !(((ListView)sender).SelectedIndex == -1))
                {
                    editState.SelectedIndex15 = ((ListView)sender).SelectedIndex;
                }

                // An empty list and a list with nothing selected are treated the same way here.
                if (((ListView)sender).Items.Count == 0 || ((ListView)sender).SelectedIndex == -1)
                {
                    ((ListView)sender).Visibility = Visibility.Collapsed;
                    InfoText140.Visibility = Visibility.Visible;
                }
                else
                {
                    ((ListView)sender).Visibility = Visibility.Visible;
                    InfoText140.Visibility = Visibility.Collapsed;
                }
            }

            //Pokud není vybrán prvek v SEZNAMU
            if (((ListView)sender).SelectedIndex == -1)
            {
                // A cleared selection hides and disables the detail area for every list that uses
                // this handler.
                ScrollArea.Visibility = Visibility.Collapsed;
                ScrollArea.IsEnabled = false;
            }

            // Pokud není nic v lv tak nezobrazuju.
            if (((ListView)sender).Items.Count == 0)
            {
                ((ListView)sender).Visibility = Visibility.Collapsed;
            }
            else
            {
                ((ListView)sender).Visibility = Visibility.Visible;
            }

            // zařídí odchyt správného elementu v lv.
            UpdateButtonStates(ChannelList);
            // This runs last, after the loaders above have filled the detail fields.
            UpdateDefaultIndicators();
        }
        /// <summary>
        /// Změna výběru v seznamu setpointů.
        /// </summary>
        /// <param name="sender">Odesílatel.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void OnSetpointListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection is cleared, nothing is reset, and only UpdateButtonStates runs.
            if (((ListView)sender).SelectedItem != null)
            {
                //uloží index vybraného setpointu
                editState.SelectedIndex16 = ((ListView)sender).SelectedIndex;
                // Here the panels are collapsed only when a setpoint is actually selected. This
                // differs from the object list, which collapses them on every change.
                CollapseAllPanels();

                ScrollArea.Visibility = Visibility.Visible;
                ScrollArea.IsEnabled = true;
                FieldLabel185.Visibility = Visibility.Collapsed;
                ItemToolbar.Visibility = Visibility.Visible;

                ShowTypePanels();

                // The row's Tag must be a SETPOINTDATA. The loader runs after ShowTypePanels so
                // the panels it fills are already visible.
                LoadSetpoint((SETPOINTDATA)((ListItemModel)((ListView)sender).SelectedItem).Tag);
                UpdateDefaultIndicators();
            }
            //zařídí odchyt správného elementu v lv.
            UpdateButtonStates(ItemList);
        }
        /// <summary>
        /// Sortování ListView v normaci.
        /// Řeší Headery.
        /// </summary>
        /// <param name="sender">Odesílatel.</param>
        /// <param name="e">Argumenty eventu.</param>
		private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            // Clicks are taken from OriginalSource, so a click inside a header that is not a
            // column header is ignored.
            GridViewColumnHeader evw = e.OriginalSource as GridViewColumnHeader;
            // A Padding header is the filler area past the last column and has no column to sort.
            if (evw != null && evw.Role != GridViewColumnHeaderRole.Padding)
            {
                // A click on a new column always starts ascending, and repeated clicks on the same
                // column flip the direction. For example, A then A then B gives Ascending,
                // Descending, Ascending.
                ListSortDirection ewq;

                //Samotné otočení směru sortu
                if (evw != sortedColumnHeader)
                {
                    ewq = ListSortDirection.Ascending;
                }
                else
                {
                    if (sortDirection == ListSortDirection.Ascending)
                    {
                        ewq = ListSortDirection.Descending;
                    }
                    else
                    {
                        ewq = ListSortDirection.Ascending;
                    }
                }

                // The sort key is the path of the column's DisplayMemberBinding, so the list is
                // sorted by the same property the column displays.
                var ere = ((GridViewColumnHeader)e.OriginalSource).Column.DisplayMemberBinding as Binding;

                string path = ere.Path.Path;

                SortListView(path, ewq, sender);

                // The header and direction are stored only after sorting, so the next click
                // compares against the column that is now sorted.
                sortedColumnHeader = evw;
                sortDirection = ewq;
            }
        }
        /// <summary>
        /// Seřadí položky ListView podle zadané vlastnosti.
        /// </summary>
        /// <param name="shdrm2CISLO">Název vlastnosti pro řazení</param>
        /// <param name="e">Směr řazení</param>
        /// <param name="sender">Řazený ListView</param>
        private void SortListView(string shdrm2CISLO, ListSortDirection e, object sender)
        {

            // An empty property name leaves the current sort as it is.
            if (shdrm2CISLO != "")
            {

                ICollectionView mySortView = CollectionViewSource.GetDefaultView(((ListView)sender).Items);
                // The previous keys are cleared first, so the list is always sorted by a single
                // property.
                mySortView.SortDescriptions.Clear();
                SortDescription sd = new SortDescription(shdrm2CISLO, e);
                mySortView.SortDescriptions.Add(sd);
                mySortView.Refresh();
            }
        }
        /// <summary>
        /// Seřadí položky prvních dvou úrovní stromu.
        /// </summary>
        /// <param name="sender">Řazený strom</param>
        private void SortTreeItems(TreeView sender)
        {
            // Only the children and grandchildren of each root item are sorted. The roots
            // themselves and anything deeper are left in their current order.
            foreach (TreeViewItem itm in sender.Items)
            {
                itm.Items.Refresh();
                itm.Items.SortDescriptions.Clear();
                // The sort property name comes from the resource sHdr. Each level's previous sort
                // keys are replaced, not added to.
                itm.Items.SortDescriptions.Add(new SortDescription(CommonCore.Properties.Resources.sHdr, System.ComponentModel.ListSortDirection.Ascending));

                foreach (TreeViewItem itm2 in itm.Items)
                {
                    itm2.Items.Refresh();
                    itm2.Items.SortDescriptions.Clear();
                    itm2.Items.SortDescriptions.Add(new SortDescription(CommonCore.Properties.Resources.sHdr, System.ComponentModel.ListSortDirection.Ascending));
                }
            }
        }
        /// <summary>
        /// Znovu otevře aktivní záložku a přepočte výpočty.
        /// </summary>
        /// <param name="sender">Odesílatel.</param>
        /// <param name="e">Argumenty.</param>
        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            //nastaví který z menu tabu bude zobrazen
            switch (editState.SelectedIndex1)
            {
                // SelectedIndex1 reopens the matching tab by simulating a click on its button with
                // null event args. Only values 1, 2, 3, 4 and 8 are mapped, and any other value
                // reopens nothing.
                case 1:
                    OnSetupItemClick(ActionButton54, null);
                    break;
                case 2:
                    OnSetupItemClick(ActionButton55, null);
                    break;
                case 3:
                    OnSetupItemClick(ActionButton63, null);
                    break;
                case 4:
                    OnSetupItemClick(ActionButton64, null);
                    break;
                case 8:
                    OnSetupItemClick(ActionButton66, null);
                    break;
            }
            //Přepočet výpočtů
            if (hostWindow != null && hostWindow.Calculations != null)
            {
                // The calculations are rebuilt before they are recalculated. This runs whether or
                // not a tab was reopened, and is skipped when hostWindow or its Calculations is
                // null.
                hostWindow.Calculations.Rebuild();
                hostWindow.Calculations.Recalculate();
            }
        }
        /// <summary>
        /// Skrytí panelu detailu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHideDetailPanel(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the visibility is changed, so ScrollArea keeps its IsEnabled value until a
            // selection handler sets it again.
            this.ScrollArea.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Klávesová událost, která se nezpracovává.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewKeyDownIgnored(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        #endregion

        #region Metody pro rázné menu proklik

        /// <summary>
        /// Vytvoří rovnici přepočtu pro veličinu a zapíše do ní výraz.
        /// </summary>
        /// <param name="dialVELICINA">Přepočítávaná veličina.</param>
        /// <param name="bivDodatek">Formát výrazu.</param>
        internal void ApplyFormulaToRow(VELICINADATA dialVELICINA, ViewModes.NameFormat bivDodatek)
        {
            // The expression stays empty for any format other than N_0, N_1 and N_2, and the new
            // equation still gets that empty text.
            string dajsNAPLN = string.Empty;

            //rovnice přepočtu
            ROVNICEDATA kddROVNICE = (ROVNICEDATA)((UPSDATA)Tree.Vypocty).Add(E.TYP.PREPOCET_VELICINA, 0);
            kddROVNICE.AdresaDatVeliciny.Update(dialVELICINA);
            // The comparand is the Tag of the item selected in QuantityComboBox, so a ComboBoxItem
            // whose Tag is a VELICINADATA must be selected first.
            VELICINADATA dmesKOMPARAND = (VELICINADATA)((ComboBoxItem)QuantityComboBox.SelectedItem).Tag;

            if (bivDodatek == ViewModes.NameFormat.N_0)
            {
                // With N_0, GetValueLabel ignores dmesKOMPARAND and labels SelectedObject instead.
                // equationData is not updated in this case.
                dajsNAPLN = GetValueLabel(ViewModes.NameFormat.N_0, dmesKOMPARAND);
            }
            if (bivDodatek == ViewModes.NameFormat.N_1)
            {
                dajsNAPLN = GetValueLabel(ViewModes.NameFormat.N_1, dmesKOMPARAND);
                equationData = kddROVNICE;
            }

            if (bivDodatek == ViewModes.NameFormat.N_2)
            {
                // Only N_1 and N_2 record the new equation in equationData.
                dajsNAPLN = BuildSetpointFormula(dmesKOMPARAND);
                equationData = kddROVNICE;
            }

            //Zapíše výraz do rovnice
            kddROVNICE.MatVyraz = dajsNAPLN;

            // The UI is refreshed after the expression is stored, so the new equation shows up in
            // the views.
            RefreshAll();

        }
        /// <summary>
        /// Sestaví výraz pro veličinu, u přepočtu včetně čítače.
        /// </summary>
        /// <param name="dqCISLO">Veličina.</param>
        /// <returns>Text výrazu.</returns>
        internal string BuildSetpointFormula(VELICINADATA dqCISLO)
        {
            // Both branches start with seditHintClearText followed by N_2 labels.
            string dqSTAV = string.Empty;
            // For a substitute counter conversion, the label of its counter comes first, then
            // seditClearTextSign, then the quantity's own label.
            if (((OBJEKTDATA)dqCISLO).Typ == E.TYP.CITAC_PREPOCET_NAHRADNI)
            {
                // The counter is reached through AdresaDatCitace.TypCisloObjekt and must be a
                // CITACPREPDATA.
                CITACPREPDATA dqN = (CITACPREPDATA)((CITACPREPNAHRDATA)dqCISLO).AdresaDatCitace.TypCisloObjekt;
                dqSTAV = CommonCore.Properties.Resources.seditHintClearText;
                dqSTAV += GetValueLabel(ViewModes.NameFormat.N_2, dqN);
                dqSTAV += CommonCore.Properties.Resources.seditClearTextSign;
                dqSTAV += GetValueLabel(ViewModes.NameFormat.N_2, dqCISLO);
            }
            else
            {
                dqSTAV = CommonCore.Properties.Resources.seditHintClearText;
                dqSTAV += GetValueLabel(ViewModes.NameFormat.N_2, dqCISLO);
            }
            return dqSTAV;
        }
        /// <summary>
        /// Sestaví text škálování pro veličinu vybranou v ComboBoxu.
        /// </summary>
        /// <param name="dssCOMB">ComboBox s veličinou.</param>
        /// <param name="dllZAC">Dolní hodnota.</param>
        /// <param name="dbbZAC">Horní hodnota.</param>
        /// <returns>Text výrazu.</returns>
        internal string BuildScaleText(ComboBox dssCOMB, double dllZAC, double dbbZAC)
        {
            // The quantity is the Tag of the combo box's selected ComboBoxItem.
            VELICINADATA daiv = (VELICINADATA)((ComboBoxItem)dssCOMB.SelectedItem).Tag;
            // The text is the prefix and the N_1 label, then dbbZAC*4 − dllZAC*20 with one
            // decimal, then the difference dbbZAC − dllZAC. For example, dllZAC = 1 and dbbZAC =
            // 10 give 20.0 and 9, joined by seditClearTextSign.
            string dajsSTAV = CommonCore.Properties.Resources.seditHintClearText + GetValueLabel(ViewModes.NameFormat.N_1, daiv) + CommonCore.Properties.Resources.seditClearTextSign
                              + ((dbbZAC * 4) - (dllZAC * 20)).ToString("0.0") + CommonCore.Properties.Resources.seditClearTextSign
                              + (dbbZAC - dllZAC).ToString();
            return dajsSTAV;
        }
        /// <summary>
        /// Vrátí označení veličiny; nedefaultní označení je v závorkách a uvozovkách.
        /// </summary>
        /// <returns>Text označení.</returns>
        internal string GetValueLabel(ViewModes.NameFormat datdAD, VELICINADATA dqSTAV)
        {
            // For a format other than N_0 to N_3, the label stays empty and is treated as
            // non-default, so the result is ("").
            string dqSTAV_2 = string.Empty;
            bool defNextZPR = false;

            if (datdAD == ViewModes.NameFormat.N_0)
            {
                // N_0 reads SelectedObject and ignores dqSTAV, so SelectedObject must be a
                // VELICINADATA.
                dqSTAV_2 = ((OBJEKTCISLODATA)(VELICINADATA)SelectedObject).DejOznaceni(E.ZNACKY.OZNACENI, false);
                defNextZPR = ((OBJEKTCISLODATA)(VELICINADATA)SelectedObject).OznaceniJeDefault;
            }
            if (datdAD == ViewModes.NameFormat.N_1 || datdAD == ViewModes.NameFormat.N_2 || datdAD == ViewModes.NameFormat.N_3)
            {

                dqSTAV_2 = ((OBJEKTCISLODATA)dqSTAV).DejOznaceni(E.ZNACKY.OZNACENI, false);
                defNextZPR = ((OBJEKTCISLODATA)dqSTAV).OznaceniJeDefault;
            }
            string dbfSTAV;

            // A non-default designation is quoted inside brackets, while a default one is returned
            // bare. For example, a custom label A1 becomes ("A1").
            if (!defNextZPR)
            {
                dbfSTAV = $"(\"{dqSTAV_2}\")";
            }
            else
            {
                dbfSTAV = dqSTAV_2;
            }

            return dbfSTAV;

        }

        /// <summary>
        /// Vrátí typ objektu podle indexu záložky a nastaví záhlaví sloupce.
        /// </summary>
        internal E.TYP GetTypeForTabIndex(byte dlaADRESA)
        {
            // Besides returning the type, this sets the ListColumn99 header: sVstup for indexes 1
            // to 3 and sVystup for 4 to 6.
            switch (dlaADRESA)
            {
                case 1:
                    ListColumn99.Header = CommonCore.Properties.Resources.sVstup;
                    return E.TYP.BINARNI_VSTUP_KANALU;

                case 2:
                    ListColumn99.Header = CommonCore.Properties.Resources.sVstup;
                    return E.TYP.BINARNI_VYSTUP_DEVICE;

                case 3:
                    ListColumn99.Header = CommonCore.Properties.Resources.sVstup;
                    return E.TYP.ANALOGOVY_VSTUP_DEVICE;

                case 4:
                    ListColumn99.Header = CommonCore.Properties.Resources.sVystup;
                    return E.TYP.IMPULSNI_VYSTUP;

                case 5:
                    ListColumn99.Header = CommonCore.Properties.Resources.sVystup;
                    return E.TYP.BINARNI_VYSTUP_KANALU;

                case 6:
                    ListColumn99.Header = CommonCore.Properties.Resources.sVystup;
                    return E.TYP.ANALOGOVY_VYSTUP;
            }
            // Any other index returns NEDEF and leaves the column header unchanged.
            return E.TYP.NEDEF;

        }
        /// <summary>
        /// Odebere uzel ze stromu, pokud je úprava povolena.
        /// </summary>
        /// <param name="kfOdboceni">Odebíraný uzel.</param>
        /// <returns>False, pokud úprava není povolena.</returns>
        internal bool TryProcessNode(TreeNodeStructure kfOdboceni)
        {
            // When DejZdaEnable refuses the node's object, a message is logged and nothing is
            // removed.
            if (!DejZdaEnable(kfOdboceni.Tag))
            {
                hostWindow.ShowLogMessage(ResourceString.GetString("4620") + CommonCore.Properties.Resources.seditClearTextSign + CommonCore.Properties.Resources.sMetrologicky + CommonCore.Properties.Resources.seditHintClearText + CommonCore.Properties.Resources.sHwKlic + CommonCore.Properties.Resources.seditHintClearText + CommonCore.Properties.Resources.sPrepinace + CommonCore.Properties.Resources.seditHintClearText);
                return false;
            }

            try
            {
                // Level 1 nodes are removed from Tree directly and level 2 nodes go through
                // TryRemoveNode. Any other level removes nothing, but the modem check below still
                // runs.
                if (kfOdboceni.Level == 1)
                {
                    Tree.Remove(kfOdboceni.Tag);
                }
                if (kfOdboceni.Level == 2)
                {
                    TryRemoveNode(kfOdboceni);
                }

                // After an analog or impulse output device is removed, ResetModemBits is called
                // for the node.
                if (kfOdboceni.Tag.Typ == E.TYP.ANALOGOVY_VYSTUP_DEVICE || kfOdboceni.Tag.Typ == E.TYP.IMPULSNI_VYSTUP_DEVICE)
                {
                    ResetModemBits(kfOdboceni);
                }
            }
            catch (Exception cad)
            {
                // An exception from removal is only logged. The method still refreshes and returns
                // true.
                hostWindow.ShowLogMessage(cad.Message);
            }

            RefreshAll();

            // true is returned whenever the node was allowed, including when removal threw an
            // exception.
            return true;
        }
        #endregion
    }
}
