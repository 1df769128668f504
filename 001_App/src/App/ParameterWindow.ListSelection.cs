/*
 * Handles selection, sorting and command events for the parameter window and builds formula texts
 * from quantities. Choosing an object in a list first hides every panel. It then shows the panel
 * group and loads the details that fit the object's TYP, and stores the chosen index in the shared
 * selection object under the current mode number. Clicking a column header sorts a ListView by
 * that column's bound property, and tree sorting applies one fixed ascending sort two levels deep.
 * AddEquation adds a ROVNICEDATA to ParamTree.Vypocty and fills its MatVyraz with text from
 * GetDisplayLabel or BuildValueText. BuildScaleFormula builds a separate text from a combo box
 * selection and a value range.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Shapes;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

using System.Windows.Threading;
using System.Windows.Resources;
using Telves.Comms.Core.DataFabric;
using System.Net.Http;
using System.Windows.Controls.Primitives;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        #region Event handling

        /// <summary>
        /// Every panel is reset first, so nothing from the previously selected object stays
        /// visible; each TYP check below then shows only its own group again. The sender is always
        /// cast to ListView, so this handler must be attached to ListViews only.
        /// </summary>
        private void OnObjectListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CollapseAllPanels();
            
            PlaceholderLabel.Visibility = Visibility.Hidden;

            DetailHeaderLabel.Visibility = Visibility.Hidden;
            DetailList.Visibility = Visibility.Hidden;

            DetailLabel.Visibility = Visibility.Hidden;

            CollapseMainPanels();

            if (((ListView)sender).SelectedItem != null)
            {
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;

                // The SelectedItem is an DisplayItem whose Tag holds the object data; each branch
                // casts Tag to the class that fits the TYP it checked.
                var item = (DisplayItem)((ListView)sender).SelectedItem;
                var type = ((OBJEKTDATA)item.Tag).Typ;

                // Two TYP values share the meter view; only the second of them also gets the
                // status check further down.
                if (type == TYP.dje_z64PRVTB_ejd || type == TYP.dje_z6QQUJT_ejd)
                {
                    ShowMainPanels();
                    ShowMeterDetails((CITACDATA)item.Tag);
                }
                if (type == TYP.dje_zQ7FKZ_ejd)
                {
                    ShowAdvancedOptions();
                    ShowBinaryData((BINARDATA)item.Tag);

                }
                if (type == TYP.dje_z6PQUJT_ejd)
                {
                    ShowAdvancedPanels();
                    LoadAnalogData((ANALOGDATA)item.Tag);
                }
                if (type == TYP.dje_z6YRQYP_ejd)
                {
                    ShowExtendedPanels();
                    ShowBinaryData((BINARDATA)item.Tag);
                }
                if (type == TYP.dje_z6XRQYP_ejd)
                {
                    ShowDetailPanels();
                    LoadOutputData((IMPVYSTUPDATA)item.Tag);
                }
                // This TYP and dje_z6PQUJT_ejd both load ANALOGDATA, but each shows a different
                // panel group.
                if (type == TYP.dje_zNQUJT_ejd)
                {
                    ShowSummaryPanels();
                    LoadAnalogData((ANALOGDATA)item.Tag);
                }
                // The status message appears only for that TYP, when the DisplayItem is in metrology
                // and host.Device is nonzero.
                if (((ListView)sender).SelectedItem != null && item.IsInMetrology() && type == TYP.dje_z6QQUJT_ejd)
                {
                    if (host.Device != 0)
                    {
                        SetStatus(false, Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
                    }
                }               

            }
            // For the main object list, the index is stored in one of six selection fields chosen
            // by selection.Index5 (1 to 6); any other mode stores nothing.
            // Example: mode 3 with index 7 sets selection.Index11 to 7.
            if (sender == ObjectList && ((ListView)sender).SelectedIndex != -1)
            {
                if (selection.Index5 == 1)
                {
                    selection.Index9 = ((ListView)sender).SelectedIndex;
                }
                if (selection.Index5 == 2)
                {
                    selection.Index10 = ((ListView)sender).SelectedIndex;
                }
                if (selection.Index5 == 3)
                {
                    selection.Index11 = ((ListView)sender).SelectedIndex;
                }
                if (selection.Index5 == 4)
                {
                    selection.Index12 = ((ListView)sender).SelectedIndex;
                }
                if (selection.Index5 == 5)
                {
                    selection.Index13 = ((ListView)sender).SelectedIndex;
                }
                if (selection.Index5 == 6)
                {
                    selection.Index14 = ((ListView)sender).SelectedIndex;
                }
            }
           
            // GroupItemList keeps its index only in mode 1, and it swaps itself for EmptyMessage
            // when it is empty or has nothing selected.
            if (sender == GroupItemList)
            {
                if (selection.Index6 == 1 && ((ListView)sender).SelectedIndex != -1)
                    selection.Index15 = ((ListView)sender).SelectedIndex;
                if (((ListView)sender).Items.Count == 0 || ((ListView)sender).SelectedIndex == -1)
                {
                    ((ListView)sender).Visibility = Visibility.Hidden;
                    EmptyMessage.Visibility = Visibility.Visible;
                }
                else
                {
                    ((ListView)sender).Visibility = Visibility.Visible;
                    EmptyMessage.Visibility = Visibility.Hidden;
                }
            }

            // With no selection there is nothing to show, so the scroller is hidden and disabled.
            if (((ListView)sender).SelectedIndex == -1)
            {
                ContentScroller.Visibility = Visibility.Hidden;
                ContentScroller.IsEnabled = false;
            }

            // This rule depends only on the item count and runs last, so it decides the sender's
            // final visibility, including for GroupItemList.
            if (((ListView)sender).Items.Count == 0)
            { ((ListView)sender).Visibility = Visibility.Hidden; }
            else
            { ((ListView)sender).Visibility = Visibility.Visible; }

            // Button states always follow the main object list, whichever list raised the event.
            UpdateButtonStates(ObjectList);
            RefreshDefaultMarks();
           
            
        }

        /// <summary>
        /// When the selection is cleared, the current panels stay as they are and only the buttons
        /// are refreshed.
        /// </summary>
        private void OnSetpointSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ListView)sender).SelectedItem != null)
            {
                selection.Index7 = ((ListView)sender).SelectedIndex;
                CollapseAllPanels();
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;

                PlaceholderLabel.Visibility = Visibility.Hidden;
                SetpointPanel2.Visibility = Visibility.Visible;

                ShowFooterPanels();
                // The setpoint list's DisplayItem must carry a SETPOINTDATA in Tag.
                SETPOINTDATA setpoint = (SETPOINTDATA)((DisplayItem)((ListView)sender).SelectedItem).Tag;
                RegistrujObjekt(setpoint);
                RefreshDefaultMarks();
            }
            UpdateButtonStates(SetpointList);
        }


        /// <summary>
        /// The selected object is kept in a field, and the as-casts below expect it to be an
        /// OBJEKTCISLODATA. Its Oznaceni and Nazev fill the two text boxes.
        /// </summary>
        private void OnSizeListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ListView)sender).SelectedItem != null)
            {
                currentObject = (OBJEKTDATA)((DisplayItem)((ListView)sender).SelectedItem).Tag;

                ResetDetails();

                LabelText.Text = (currentObject as OBJEKTCISLODATA).Oznaceni;
                NameText.Text = (currentObject as OBJEKTCISLODATA).Nazev;
                ObjectGroup.Header = CommonCore.Properties.Resources.sVelicina;

                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;

                SecondaryPanel2.Visibility = Visibility.Visible;
                MainPanel.Visibility = Visibility.Visible;
                ToolbarPanel.Visibility = Visibility.Visible;

                UpdateDefaultNameVisibility();

                selection.Index16 = ((ListView)sender).SelectedIndex;
                RefreshDefaultMarks();
            }
        }

    
        /// <summary>
        /// Clicking the same header again flips the direction, and a different header always starts
        /// ascending. Padding headers, which fill the space after the last column, are ignored.
        /// </summary>
        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {

            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            if (header == null)
                return;

            ListSortDirection direction;
            if (header != null && header.Role != GridViewColumnHeaderRole.Padding)
            {
                if (header != lastSortedHeader)
                    direction = ListSortDirection.Ascending;
                else
                {
                    if (lastSortDirection == ListSortDirection.Ascending)
                        direction = ListSortDirection.Descending;
                    else
                        direction = ListSortDirection.Ascending;
                }
                var column = (e.OriginalSource as GridViewColumnHeader).Column;
                // The sort key is the Path of the column's DisplayMemberBinding, so the column
                // must be bound through a Binding there.
                var propertyName = ((Binding)column.DisplayMemberBinding).Path.Path;
                SortListView(propertyName, direction, sender);
                // The header and direction are kept so the next click on the same header can
                // reverse the sort.
                lastSortedHeader = header;
                lastSortDirection = direction;
            }
        }

        /// <summary>
        /// Earlier sort descriptions are cleared so only one column sorts at a time. An empty
        /// property name leaves the current order untouched.
        /// </summary>
        private void SortListView(string propertyName, ListSortDirection direction, object sender)
        {
            if (propertyName != string.Empty)
            {
                ICollectionView dataView = CollectionViewSource.GetDefaultView(((ListView)sender).Items);
                dataView.SortDescriptions.Clear();
                SortDescription sd = new SortDescription(propertyName, direction);
                dataView.SortDescriptions.Add(sd);
                dataView.Refresh();
            }
        }

        /// <summary>
        /// Only the children and grandchildren of each top-level item are sorted, ascending by one
        /// fixed property name from StringTable. The top-level items keep their order.
        /// </summary>
        private void SortTreeItems(TreeView treeView)
        {
            foreach (TreeViewItem item in treeView.Items)
            {
                item.Items.Refresh();
                item.Items.SortDescriptions.Clear();
                item.Items.SortDescriptions.Add(new SortDescription(StringTable.dje_zR4969SHZ_ejd(-434645175), ListSortDirection.Ascending));
                foreach (TreeViewItem child in item.Items)
                {
                    child.Items.Refresh();
                    child.Items.SortDescriptions.Clear();
                    child.Items.SortDescriptions.Add(new SortDescription(StringTable.dje_zR4969SHZ_ejd(-434645175), ListSortDirection.Ascending));
                }
            }
        }

        /// <summary>
        /// The step action for the current step number runs by calling the shared handler with that
        /// step's button as sender. Steps 5 to 7 and unknown numbers run no action. In every case
        /// the wizard in host.SecondarySlot, if it exists, then shows its current step again.
        /// </summary>
        private void OnStateChangeRequested(object sender, RoutedEventArgs e)
        {
            switch (selection.Index1)
            {
                case 1: SectionButton_Click(StepOneButton, null); break;
                case 2: SectionButton_Click(StepTwoButton, null); break;
                case 3: SectionButton_Click(StepThreeButton, null); break;
                case 4: SectionButton_Click(StepFourButton, null); break;
                case 8: SectionButton_Click(StepEightButton, null); break;
                case 5:break;
                case 6:break;
                case 7:break;
                default:break;
            }
            if (host != null && host.SecondarySlot != null)
            {
                host.SecondarySlot.Navigate(host.SecondarySlot.CurrentStep);
            }
            
        }

        private void OnDetailsMouseDown(object sender, MouseButtonEventArgs e)
        {
            ContentScroller.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A new equation is always added to ParamTree.Vypocty and pointed at quantity. The
        /// expression text, however, describes the quantity selected in the combo box. Modes edit_2
        /// and copy_3 also keep the new equation in equationData;
        /// add_1 does not. Any other mode leaves MatVyraz empty.
        /// </summary>
        internal void AddEquation(VELICINADATA quantity, DisplayMode.EquationPart mode)
        {
            string expression = string.Empty;
            ROVNICEDATA equation = (ROVNICEDATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.dje_zRQUJT_ejd, 0);
            equation.AdresaDatVeliciny.Update(quantity);
            // SelectedItem is cast without a check, so the combo box must have a selection holding
            // a VELICINADATA in Tag.
            var selected = (VELICINADATA)((ComboBoxItem)cmb_VstupSpinac.SelectedItem).Tag;

            if (mode == DisplayMode.EquationPart.add_1)
            {
                expression = GetDisplayLabel(DisplayMode.EquationPart.add_1, selected);
            }
            if (mode == DisplayMode.EquationPart.edit_2)
            {
                expression = GetDisplayLabel(DisplayMode.EquationPart.edit_2, selected);
                equationData = equation;
            }
            if (mode == DisplayMode.EquationPart.copy_3)
            {
                expression = BuildValueText(selected);
                equationData = equation;
            }
            equation.MatVyraz = expression;
            RefreshModel();
        }

        /// <summary>
        /// For a quantity of TYP dje_zZQUJT_ejd, the text is a fixed prefix, the label of the
        /// counter it links to, a fixed separator and then the quantity's own label. Any other
        /// quantity gives the prefix and its label only.
        /// </summary>
        internal string BuildValueText(VELICINADATA quantity)
        {
            string expression = string.Empty;
            if (((OBJEKTDATA)quantity).Typ == TYP.dje_zZQUJT_ejd)
            {
                var counterPrep = (CITACPREPDATA)((CITACPREPNAHRDATA)quantity).AdresaDatCitace.TypCisloObjekt;
                expression = StringTable.dje_zR4969SHZ_ejd(-434645121);
                expression += GetDisplayLabel(DisplayMode.EquationPart.copy_3, counterPrep);
                expression += StringTable.dje_zR4969SHZ_ejd(-434645129);
                expression += GetDisplayLabel(DisplayMode.EquationPart.copy_3, quantity);
            }
            else
            {
                expression = StringTable.dje_zR4969SHZ_ejd(-434645121);
                expression += GetDisplayLabel(DisplayMode.EquationPart.copy_3, quantity);
            }
            return expression;
        }

        /// <summary>
        /// Six pieces are joined: fixed texts from StringTable, the selected quantity's label and
        /// two numbers taken from the range. Example: min 2 and max 10 give 10*4 - 2*20 = 0 as the
        /// fourth piece and 8 as the sixth.
        /// </summary>
        internal string BuildScaleFormula(ComboBox comboBox, double minValue, double maxValue)
        {
            VELICINADATA selected = (VELICINADATA)((ComboBoxItem)comboBox.SelectedItem).Tag;

            string[] parts = new string[6];
            parts[0] = StringTable.dje_zR4969SHZ_ejd(-434635825);
            parts[1] = GetDisplayLabel(DisplayMode.EquationPart.edit_2, selected);
            parts[2] = StringTable.dje_zR4969SHZ_ejd(-434645140);
            parts[3] = (maxValue * 4 - minValue * 20).ToString(StringTable.dje_zR4969SHZ_ejd(-434645222));
            parts[4] = StringTable.dje_zR4969SHZ_ejd(-434645246);
            // The fourth piece uses a format string from StringTable, while this one uses the
            // default conversion, which follows the current culture.
            parts[5] = System.Convert.ToString(maxValue - minValue);

            return string.Concat(parts);
        }
        #endregion
    }
}
