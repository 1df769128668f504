/*
 * Handles the parameter editor's add-object menu, the list buttons and the status-bar clicks, all
 * working on the shared Tree, hostWindow and editState fields of this partial window. A menu
 * item's Tag carries the type to create. The type is either added under Tree.SelectedNode, built
 * through a gas-device or modem helper, or used to start a whole new tree, and the new object is
 * then refreshed. List buttons are told apart by comparing the sender with named controls, and a
 * successful removal resets cached selection indices and re-runs the matching tab handler. Status
 * borders run the repair passes and report the results, or step through errors and warnings with
 * cursors that persist between clicks.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using static AHoHASP.HASP;
using static CommonCore.CommonParam;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window, IComponentConnector
    {
        public delegate void TreeItemActionHandler(TreeView treeView, TreeViewItem firstItem, TreeViewItem secondItem);

        internal struct InitStringParts
        {
            public string Prefix;

            public string Command;

            public string Suffix;
        }

        /// <summary>
        /// Groups ten references: two coefficient converters, two counter converters, four analog
        /// inputs and two counters.
        /// </summary>
        public struct ChannelBindings
        {
            public KOEFPREPDATA CoefficientConverter1;

            public KOEFPREPDATA CoefficientConverter2;

            public CITACPREPDATA CounterConverter1;

            public CITACPREPDATA CounterConverter2;

            public ANALOGDATA Analog1;

            public ANALOGDATA Analog2;

            public ANALOGDATA Analog3;

            public ANALOGDATA Analog4;

            public CITACDATA Counter1;

            public CITACDATA Counter2;
        }

        /// <summary>
        /// Holds seven untyped object slots, a data-source type and seventeen integer index slots;
        /// nothing in the struct records which control each slot belongs to.
        /// </summary>
        public struct ViewState
        {
            public object Object1;

            public object Object2;

            public object Object3;

            public TYP_DS DataSource;

            public object Object4;

            public object Object5;

            public object Object6;

            public object Object7;

            public int SelectedIndex1;

            public int SelectedIndex2;

            public int SelectedIndex3;

            public int SelectedIndex4;

            public int SelectedIndex5;

            public int SelectedIndex6;

            public int SelectedIndex7;

            public int SelectedIndex8;

            public int SelectedIndex9;

            public int SelectedIndex10;

            public int SelectedIndex11;

            public int SelectedIndex12;

            public int SelectedIndex13;

            public int SelectedIndex14;

            public int SelectedIndex15;

            public int SelectedIndex16;

            public int SelectedIndex17;
        }

        /// <summary>
        /// Reads the setup with the ELSETUP command and stores its constParam in the shared Tree.
        /// It then replaces the Parameters tab: the old tab is removed by its page title, and a new
        /// window built on the same Tree is assigned to MainDetail before that instance is added as
        /// the tab.
        /// </summary>
        private async Task ReloadSetupAsync()
        {
            structReadData readData = await hostWindow.ExecuteCommandAsync(COMMAND.ELSETUP, SUB_COMMAND.NONE, null);
            Tree.ConstParam = readData.constParam;
            hostWindow.RemoveTabByName(hostWindow.GetPageTitle(ViewModes.ButtonAction.Parameters));
            hostWindow.MainDetail = new ParameterEditorWindow(hostWindow, Tree);
            hostWindow.AddPageTab(ViewModes.ButtonAction.Parameters, hostWindow.MainDetail);
        }

        /// <summary>
        /// Event handler, so it is async void. EXTENDED_NASTAVENI entries only delete the selected
        /// object, and a Typ of NONE adds nothing. Any branch that leaves entity null also skips
        /// the final refresh.
        /// </summary>
        private async void AddObjectMenuItem_Click(object sender, RoutedEventArgs e)
        {
            BuildContextMenu();
            SetButtonsEnabled(true);
            OBJEKTDATA entity = null;
            MenuItem menuItem = (MenuItem)sender;
            AvailableTyp availableType = (AvailableTyp)menuItem.Tag;
            if (availableType.Menu == MENU.EXTENDED_NASTAVENI)
            {
                DeleteSelectedObject();
            }

            if (availableType.Menu != MENU.EXTENDED_NASTAVENI)
            {
                if (availableType.Typ != TYP.NONE)
                {
                    switch (availableType.Typ)
                    {
                        case TYP.TLAKDATA:
                        case TYP.TLAKELGASDATA:
                            {
                                // For Umi_ELCOR3, pressure data comes from AddGasDeviceAsync rather
                                // than a plain Add under the selected node.
                                if (((OBJEKTDATA)Tree.SystemData).Umi_ELCOR3)
                                {
                                    TLAKELGASDATA tlakeGasData = await AddGasDeviceAsync(availableType.Typ);
                                    entity = tlakeGasData;
                                }
                                else
                                {
                                    // Cislo is narrowed to a byte; in an unchecked context a value
                                    // such as 257 would become 1.
                                    entity = Tree.SelectedNode.Add(availableType.Typ, (byte)availableType.Cislo);
                                    // RebuildSkryteVazbyParametru follows every Add under the
                                    // selected node in this handler, both here and in the default
                                    // branch.
                                    Tree.RebuildSkryteVazbyParametru();
                                }

                                break;
                            }

                        case TYP.MODEMDATA:
                            {
                                // EnsureModemData may return null; then entity stays null and
                                // neither the selection nor the view changes. Otherwise the
                                // selection moves to the modem's owner node.
                                MODEMDATA modemData = EnsureModemData();
                                if (modemData != null)
                                {
                                    entity = modemData;
                                    Tree.SelectedNode = ((OBJEKTDATA)modemData).OwnerTreeNodeStructure;
                                }

                                break;
                            }

                        default:
                            {
                                // With no tree yet, the chosen type becomes the first node, added
                                // with a null parent. The tree is rebuilt, serialized into a
                                // throwaway MemoryStream and loaded into the device view under a
                                // wait cursor. entity stays null, so RefreshForObject is not
                                // called on this path.
                                if (Tree == null)
                                {
                                    Mouse.OverrideCursor = Cursors.Wait;
                                    Tree = new TreeStructure();
                                    Tree.Add(availableType.Typ, (byte)availableType.Cislo, null);
                                    Tree.Rebuild(null);
                                    Tree.Serialize(new MemoryStream());
                                    SetButtonsEnabled(true);
                                    LoadDeviceView();
                                    Mouse.OverrideCursor = null;
                                }
                                else
                                {
                                    entity = Tree.SelectedNode.Add(availableType.Typ, (byte)availableType.Cislo);
                                    Tree.RebuildSkryteVazbyParametru();
                                    // For EXT_NAST entries the new object is treated as
                                    // PRUTOKPREPDATA and its Bit_PrutokUNI flag is set.
                                    if (availableType.Menu == MENU.EXT_NAST)
                                    {
                                        ((PRUTOKPREPDATA)(object)entity).Bit_PrutokUNI = true;
                                    }
                                }

                                break;
                            }
                    }
                }

                if (entity != null)
                {
                    RefreshForObject(entity);
                }
            }
        }

        /// <summary>
        /// The navigation buttons go to first, previous, next and last. Previous acts only above
        /// index 0, and next does nothing on the last item: with 5 items, index 2 moves to 3 and
        /// index 4 stays. With an empty list, Count - 1 is -1, so last clears the selection and
        /// next does nothing.
        /// </summary>
        private async void ListButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ActionButton91)
            {
                ChannelList.SelectedIndex = 0;
            }

            if (sender == ActionButton92 && ChannelList.SelectedIndex > 0)
            {
                ChannelList.SelectedIndex = ChannelList.SelectedIndex - 1;
            }

            if (sender == ActionButton93 && ChannelList.SelectedIndex != ChannelList.Items.Count - 1)
            {
                ChannelList.SelectedIndex = ChannelList.SelectedIndex + 1;
            }

            if (sender == ActionButton94)
            {
                ChannelList.SelectedIndex = ChannelList.Items.Count - 1;
            }

            if (sender == ActionButton95 && ChannelList.SelectedItem != null)
            {
                // Removes the selected channel's owner node. Only on success are six cached
                // indices cleared and the channel tab handler re-run.
                if (TryRemoveNode(((OBJEKTDATA)((ListItemModel)ChannelList.SelectedItem).Tag).OwnerTreeNodeStructure))
                {
                    editState.SelectedIndex9 = -1;
                    editState.SelectedIndex10 = -1;
                    editState.SelectedIndex11 = -1;
                    editState.SelectedIndex12 = -1;
                    editState.SelectedIndex13 = -1;
                    editState.SelectedIndex14 = -1;
                    OnTabChecked(ChannelTab, null);
                }
            }

            if (sender == ActionButton96)
            {
                // Clears the channel selection before showing and filling ItemList98.
                ChannelList.SelectedIndex = -1;
                ItemList98.Visibility = Visibility.Visible;
                PopulateItemsList();
            }

            if (sender == ActionButton152)
            {
                if (ItemList.SelectedItem != null)
                {
                    // On success, index 7 is reset and tab nine is re-checked.
                    if (TryProcessNode(((OBJEKTDATA)((ListItemModel)ItemList.SelectedItem).Tag).OwnerTreeNodeStructure))
                    {
                        editState.SelectedIndex7 = -1;
                        OnTabChecked(ComponentToggleNine, null);
                    }
                }

                // Checked whether or not processing succeeded; an empty list hides the scroll area
                // and the list and shows the info text instead.
                if (ItemList.Items.Count == 0)
                {
                    ScrollArea.Visibility = Visibility.Collapsed;
                    InfoText146.Visibility = Visibility.Visible;
                    ItemList.Visibility = Visibility.Collapsed;
                }
            }

            if (sender == ActionButton153)
            {
                ((UPSDATA)Tree.Vypocty).Add(TYP.UPSDATA, 0);
                // After a UPSDATA is added under Tree.Vypocty, the view is refreshed and the list
                // refilled, and the last entry is then selected.
                RefreshAll();
                FillTypeSeventyList(ItemList);
                ItemList.SelectedIndex = ItemList.Items.Count - 1;
                OnTabChecked(ComponentToggleNine, null);
            }

            if (sender == ActionButton77)
            {
                if (DeviceList.SelectedItem != null)
                {
                    // Removes the node that owns the selected object's parent, not the object's
                    // own node.
                    if (TryRemoveNode(((OBJEKTDATA)((ListItemModel)DeviceList.SelectedItem).Tag).Parent.OwnerTreeNodeStructure))
                    {
                        editState.SelectedIndex2 = -1;
                        OnTabChecked(ComponentToggleThree, null);
                    }
                }
            }

            if (sender == ActionButton78)
            {
                // Adds a gas device with no preset type, then re-checks tab three.
                await AddGasDeviceAsync(null);
                OnTabChecked(ComponentToggleThree, null);
            }
        }

        private async void StatusBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == LayoutBorder36)
            {
                if (HaspInfo.jeTovarniKlic)
                {
                    // Data is read only when HaspInfo reports a factory key; RefreshAll runs in
                    // either case.
                    ReadDataAsync(sender);
                }

                RefreshAll();
            }

            if (sender == FixBorder)
            {
                // Both repair passes run before the error and warning lists are read, so the
                // report reflects the lists as they stand afterward. Errors come first, then
                // warnings, each under its own heading.
                Tree.OpravParametry();
                Tree.OpravMerneJednotky();
                string report = string.Empty;
                if (Tree.ListChyb.Count > 0)
                {
                    report = report + CommonCore.Properties.Resources.sOpraveno.ToUpper() + ": " +
                             CommonCore.Properties.Resources.sChyby + "\r\n";
                    foreach (var currentError in Tree.ListChyb.Chyby)
                    {
                        report = report + currentError.Message + "\r\n";
                    }
                }

                if (Tree.ListWarning.Count > 0)
                {
                    report = report + CommonCore.Properties.Resources.sOpraveno.ToUpper() + ": " +
                             CommonCore.Properties.Resources.sUpozorneni + "\r\n";
                    foreach (var currentWarning in Tree.ListWarning.Chyby)
                    {
                        report = report + currentWarning.Message + "\r\n";
                    }
                }

                // An empty report means both lists were empty, and a short completion message is
                // shown instead.
                if (report == string.Empty)
                {
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sDokonceno + ":\r\n" +
                                           CommonCore.Properties.Resources.sOpraveno);
                }
                else
                {
                    hostWindow.ShowLogMessage(report);
                }

                RefreshAll();
            }

            if (sender == LayoutBorder42)
            {
                // columnCount serves as the cursor into the error list and keeps its value between
                // clicks. It is reset when it runs past the list, for example after the list
                // shrinks.
                if (columnCount >= Tree.ListChyb.Chyby.Count)
                {
                    columnCount = 0;
                }

                if (Tree.ListChyb.Chyby.Count > 0)
                {
                    TreeErrorList.Chyba pendingError = Tree.ListChyb.Chyby[columnCount];
                    SelectItemByTag(pendingError.velicina);
                    // The cursor wraps, so successive clicks visit every error in turn: with 3
                    // errors, cursor 2 selects the third error and the next value is (2 + 1) % 3 =
                    // 0.
                    columnCount = (columnCount + 1) % Tree.ListChyb.Count;
                }
            }

            if (sender == LayoutBorder44)
            {
                // sortColumnIndex plays the same cursor role for warnings, with the same reset and
                // wrap rules as the error cursor.
                if (sortColumnIndex >= Tree.ListWarning.Chyby.Count)
                {
                    sortColumnIndex = 0;
                }

                if (Tree.ListWarning.Chyby.Count > 0)
                {
                    TreeErrorList.Chyba pendingWarning = Tree.ListWarning.Chyby[sortColumnIndex];
                    SelectItemByTag(pendingWarning.velicina);
                    sortColumnIndex = (sortColumnIndex + 1) % Tree.ListWarning.Count;
                }
            }

            if (sender == LayoutBorder46)
            {
                // The tooltip is rebuilt from InfoText966's current text on every click.
                LayoutBorder46.ToolTip = hostWindow.CreateErrorBanner(InfoText966.Text);
            }

            if (sender == HelpBorder)
            {
                // Copies the same InfoText966 text to the clipboard.
                hostWindow.CopyToClipboard(InfoText966.Text);
            }
        }
    }
}
