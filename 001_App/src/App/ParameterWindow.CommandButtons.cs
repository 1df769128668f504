/*
 * Handles the parameter window's command buttons in one click handler that compares the sender
 * against each button. Navigation buttons move the selection in ObjectList. Confirm, edit and add
 * actions update the shared selection struct and the parameter tree, then switch the editor view
 * through OnModeToggleChecked. Each branch resets the selection indexes it owns to -1 before the
 * view switch, so the new view starts with those positions cleared. Gas data is awaited before the
 * view changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using static CommonCore.CommonParam;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        public delegate void TreeItemMovedHandler(TreeView treeView, TreeViewItem sourceItem, TreeViewItem targetItem);

        /// <summary>
        /// Selection state shared across the window's views; command branches below reset Index2,
        /// Index7 and Index9 to Index14 to -1 before switching views.
        /// </summary>
        public struct SelectionState
        {
            public object SelectedObject;
            public object SelectedParent;
            public object SelectedDevice;
            public TYP_DS DataSetType;

            public object SelectedGroup;
            public object SelectedSetpoint;
            public object SelectedChild;
            public object SelectedValue;

            public int Index1;
            public int Index2;
            public int Index3;
            public int Index4;
            public int Index5;
            public int Index6;
            public int Index7;
            public int Index8;
            public int Index9;
            public int Index10;
            public int Index11;
            public int Index12;
            public int Index13;
            public int Index14;
            public int Index15;
            public int Index16;
            public int Index17;
        }

        /// <summary>
        /// Groups paired KOEFPREPDATA and CITACPREPDATA records, four ANALOGDATA records and two
        /// CITACDATA records as first/second (third/fourth) slots.
        /// </summary>
        public struct CompositionModel
        {
            public KOEFPREPDATA KoefPrepFirst;
            public KOEFPREPDATA KoefPrepSecond;

            public CITACPREPDATA CitacPrepFirst;
            public CITACPREPDATA CitacPrepSecond;

            public ANALOGDATA AnalogFirst;
            public ANALOGDATA AnalogSecond;
            public ANALOGDATA AnalogThird;
            public ANALOGDATA AnalogFourth;

            public CITACDATA CitacFirst;
            public CITACDATA CitacSecond;
        }

        /// <summary>
        /// The three parts ParseInitString splits a modem init string into: the text before the
        /// editable part (Name), the editable part (Value) and the text after it (Unit).
        /// </summary>
        internal struct InitParts
        {
            public string Name;
            public string Value;
            public string Unit;
        }

        #region *** USui - Klient ***

        /// <summary>
        /// Each branch tests the sender on its own, and one click matches at most one button. The
        /// method is async void, so an exception from the awaited gas load goes to the dispatcher,
        /// not to a caller.
        /// </summary>
        private async void OnCommandButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender == FirstButton)
            {
                ObjectList.SelectedIndex = 0;
            }

            // The guard stops at the top: at index 2 Previous selects 1, at index 0 nothing
            // changes.
            if (sender == PreviousButton && ObjectList.SelectedIndex > 0)
                ObjectList.SelectedIndex = ObjectList.SelectedIndex - 1;
            // With 5 items at index 4, 4 equals Count - 1, so Next does nothing. On an empty list,
            // -1 equals -1, so no move is made either.
            if (sender == NextButton && ObjectList.SelectedIndex != ObjectList.Items.Count - 1)
                ObjectList.SelectedIndex = ObjectList.SelectedIndex + 1;
            if (sender == LastButton)
                ObjectList.SelectedIndex = ObjectList.Items.Count - 1;
            if (sender == ConfirmButton)
            {
                if (ObjectList.SelectedItem != null)
                {
                    // The selected row's Tag is cast to OBJEKTDATA. Indexes are reset and the view
                    // switched only when ConfirmRemoval returns true for its tree node.
                    if (ConfirmRemoval(((OBJEKTDATA)((DisplayItem)ObjectList.SelectedItem).Tag).OwnerTreeNodeStructure))
                    {
                        selection.Index9 = -1;
                        selection.Index10 = -1;
                        selection.Index11 = -1;
                        selection.Index12 = -1;
                        selection.Index13 = -1;
                        selection.Index14 = -1;
                        OnModeToggleChecked(ObjectToggle, null);
                    }
                }
            }
            if (sender == CancelButton)
            {
                // Clears the object selection, shows DetailList again and rebuilds the device
                // list.
                ObjectList.SelectedIndex = -1;
                DetailList.Visibility = System.Windows.Visibility.Visible;
                RefreshDeviceList();
            }
            if (sender == EditSetpointButton)
            {
                if (SetpointList.SelectedItem != null)
                {
                    if (ValidateTreeNode(((OBJEKTDATA)((DisplayItem)SetpointList.SelectedItem).Tag).OwnerTreeNodeStructure))
                    {
                        selection.Index7 = -1;
                        OnModeToggleChecked(ToggleNine, null);
                    }
                }
                // Checked whether or not a setpoint was selected. An empty list hides the scroller
                // and the list and shows EmptySetpointPanel instead.
                if (SetpointList.Items.Count == 0)
                {
                    ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
                    EmptySetpointPanel.Visibility = System.Windows.Visibility.Visible;
                    SetpointList.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            if (sender == AddSetpointButton)
            {
                ((UPSDATA)(ParamTree.Vypocty)).Add(TYP.UTAIT, 0);
                RefreshModel();

                FillListByQuaternaryFilter(SetpointList);
                // Selects the last row of the refilled list before the setpoint view opens.
                SetpointList.SelectedIndex = SetpointList.Items.Count - 1;
                OnModeToggleChecked(ToggleNine, null);
            }
            if (sender == EditChildButton)
            {
                if (ChildList.SelectedItem != null)
                {
                    // Unlike the object branch, the check uses the owner node of the selected
                    // item's Parent.
                    if (ConfirmRemoval(((OBJEKTDATA)((DisplayItem)ChildList.SelectedItem).Tag).Parent.OwnerTreeNodeStructure))
                    {
                        selection.Index2 = -1;
                        OnModeToggleChecked(ToggleThree, null);
                    }
                }
            }
            if (sender == GasDataButton)
            {
                // Waits for the new-device dialog to finish before switching to the ToggleThree view.
                await SetupDefaultGas(null);
                OnModeToggleChecked(ToggleThree, null);
            }
        }


    }
    #endregion
}
