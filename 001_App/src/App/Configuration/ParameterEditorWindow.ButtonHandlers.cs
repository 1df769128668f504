/*
 * Event handlers for the parameter editor window. They track which editor window is active, add an
 * item picked from ItemList98 under its owner node and reselect it in ChannelList, load a picked
 * quantity into the detail fields, and select a tree item on right-click. They also open the
 * command and counter dialogs and save the parameter tree to a file. Most handlers end by
 * rebuilding part of the view through OnTabChecked, RefreshAll or RefreshForObject, so the screen
 * follows the changed tree.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        private void OnParentWindowActivated(object sender, EventArgs e)
        {
            Window window = sender as Window;

            // Only an active window is recorded. The cast assumes the sender is a
            // ParameterEditorWindow; any other Window type makes it throw InvalidCastException.
            if (window != null && window.IsActive)
            {
                this.hostWindow.ActiveEditorWindow = (ParameterEditorWindow)window;
            }
        }

        private void OnAvailableItemSelected(object sender, SelectionChangedEventArgs e)
        {
            if (this.ItemList98.SelectedItem != null)
            {
                // The stored tab position is narrowed to a byte for GetTypeForTabIndex. The rank
                // goes through Convert.ToByte, which throws OverflowException outside 0 to 255.
                byte tabIndex = (byte)this.editState.SelectedIndex5;
                ListItemModel selected = (ListItemModel)this.ItemList98.SelectedItem;
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA added = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)selected.Tag).OwnerTreeNodeStructure.Add(this.GetTypeForTabIndex(tabIndex), Convert.ToByte(selected.GetRank()));
                // Rebuilding the channel tab lists the new object. The last row is selected first
                // as a fallback, then the loop selects the row holding the added object.
                this.OnTabChecked(this.ChannelTab, null);
                this.ChannelList.SelectedIndex = this.ChannelList.Items.Count - 1;
                this.FieldLabel97.Visibility = Visibility.Collapsed;
                this.ItemList98.Visibility = Visibility.Collapsed;
                this.EmptyLabel.Visibility = Visibility.Collapsed;
                // The loop has no break, so if several rows hold the added object the last one
                // stays selected.
                for (int i = 0; i < this.ChannelList.Items.Count; i++)
                {
                    if ((Telves.Comms.Core.DataFabric.EntityFabric)(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ListItemModel)this.ChannelList.Items[i]).Tag == (Telves.Comms.Core.DataFabric.EntityFabric)added)
                    {
                        this.ChannelList.SelectedIndex = i;
                    }
                }
                this.RefreshAll();
            }
        }

        private void OnQuantityItemSelected(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;

            if (list.SelectedItem != null)
            {
                // SelectedObject is set before the view is reset, and the fields then read from
                // it. The casts assume the tag is an OBJEKTCISLODATA.
                this.SelectedObject = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag;
                this.ResetObjectView();
                this.DesignationBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Oznaceni;
                this.FirstValueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Nazev;
                this.DetailGroup.Header = CommonCore.Properties.Resources.sVelicina;
                this.ScrollArea.Visibility = Visibility.Visible;
                this.ScrollArea.IsEnabled = true;
                this.Panel203.Visibility = Visibility.Visible;
                this.Panel200.Visibility = Visibility.Visible;
                this.ButtonWrap.Visibility = Visibility.Visible;
                this.UpdateDefaultWarning();
                // The list position is stored in editState.SelectedIndex17 before
                // UpdateDefaultIndicators runs.
                this.editState.SelectedIndex17 = list.SelectedIndex;
                this.UpdateDefaultIndicators();
            }
        }

        private void OnObjectTreeRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right-clicking the text or icon of a tree row selects that TreeViewItem, so the menu
            // acts on the clicked row. This expects each to sit in a StackPanel directly inside
            // the TreeViewItem. A click elsewhere opens the menu for the current selection.
            if (e.OriginalSource is TextBlock)
            {
                ((TreeViewItem)((StackPanel)((TextBlock)e.OriginalSource).Parent).Parent).IsSelected = true;
            }
            if (e.OriginalSource is Image)
            {
                ((TreeViewItem)((StackPanel)((Image)e.OriginalSource).Parent).Parent).IsSelected = true;
            }
            this.OpenContextMenu();
        }

        private void OnDeviceCommandClick(object sender, RoutedEventArgs e)
        {
            DeviceCommandWindow window = new DeviceCommandWindow(this.hostWindow);
            window.ShowDialog();
        }

        private void OnCounterExchangeClick(object sender, RoutedEventArgs e)
        {
            int counterCount = 0;

            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item in this.Tree.ListOfAll(FilterCache.Default.IsTypeFiftyThreeExact))
            {
                // A counter counts when jeVelicinaMetrologicka holds and its parent has type 140
                // or 99 or passes jeZarizeniTypHW_E3.
                bool counts = CommonCore.CommonParam.jeVelicinaMetrologicka(item)
                    && (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(item.Parent.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)140, (Telves.Comms.Core.Enums.TYP)99 })
                        || CommonCore.CommonParam.jeZarizeniTypHW_E3(item.Parent));
                if (counts)
                {
                    counterCount++;
                }
            }

            // With fewer than two counting counters, only the conditions message is shown and the
            // dialog never opens.
            if (counterCount < 2)
            {
                this.hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPodminkyVymenaCitacu);
                return;
            }

            CounterExchangeDialog dialog = new CounterExchangeDialog(this.hostWindow);
            if (dialog.ShowDialog() == true)
            {
                // The Wizard and Expert checks are separate ifs. In the Expert case, the setup
                // view is reloaded only while ComponentToggleTwo is checked. LoadStepAsync is not
                // awaited.
                if (this.hostWindow.CurrentAccess == ViewModes.AccessLevel.Wizard)
                {
                    this.LoadMeasurementBindings();
                    this.hostWindow.TertiaryDetail.LoadStepAsync(ViewModes.WIZZARD.ParametryPlynomeru);
                }
                if (this.hostWindow.CurrentAccess == ViewModes.AccessLevel.Expert && this.ComponentToggleTwo.IsChecked == true)
                {
                    this.LoadMeasurementBindings();
                    this.OnSetupItemClick(this.ActionButton54, null);
                }
                // RefreshForObject runs only when a tree node is selected.
                if ((object)this.Tree.SelectedNode != null)
                {
                    this.RefreshForObject(this.SelectedObject);
                }
            }
        }

        private void OnCounterUnitClick(object sender, RoutedEventArgs e)
        {
            CounterUnitDialog dialog = new CounterUnitDialog(this);
            if (dialog.ShowDialog() == true)
            {
                // After a confirmed dialog the meter view is reloaded. The cast assumes the
                // selected object is a CITACDATA.
                this.LoadMeter((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)this.SelectedObject);
            }
        }

        private void OnSaveParametersClick(object sender, RoutedEventArgs e)
        {
            if ((object)this.Tree == null)
            {
                this.hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sParametryPrazdne);
                return;
            }

            // Version info is written into the tree before Zkontroluj runs, so the check sees it.
            this.WriteVersionInfo(this.Tree);
            this.Tree.Zkontroluj((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST)null);
            // With errors, saving goes on only when the confirm dialog returns 1. With no errors
            // there is no prompt.
            if (this.Tree.ListChyb.Count > 0
                && this.hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sParChyby + ResourceStrings.Get(-103268089) + CommonCore.Properties.Resources.sPokracovat) != (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1)
            {
                return;
            }

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.InitialDirectory = this.hostWindow.DataFolder;
            dialog.FileName = this.hostWindow.BuildFileName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, this.hostWindow.CurrentStructure);
            // With a factory key and a non-empty LastWarning, that path replaces the default
            // folder and file name.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && this.hostWindow.LastWarning != string.Empty)
            {
                dialog.InitialDirectory = Path.GetDirectoryName(this.hostWindow.LastWarning);
                dialog.FileName = Path.GetFileName(this.hostWindow.LastWarning);
            }
            dialog.ValidateNames = true;
            dialog.DefaultExt = ResourceStrings.Get(-103227749);
            dialog.Filter = ResourceStrings.Get(-103283444);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                dialog.Filter = ResourceStrings.Get(-103227755);
            }

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // FilterIndex counts from 1. Index 1 writes through FilePar. Index 2 writes
                    // XML, and only with a factory key. Any other case writes nothing, but
                    // ApplySelection still runs.
                    if (dialog.FilterIndex == 1)
                    {
                        Telves.Comms.Core.Logs.FilePar.WriteParamToFilePar(this.Tree, dialog.FileName);
                        this.hostWindow.ShowTitledMessage(CommonCore.Properties.Resources.sPrikazProveden, dialog.FileName);
                    }
                    if (dialog.FilterIndex == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        File.WriteAllText(dialog.FileName, new Telves.Comms.Core.DataFabric.PARAM.TreeStructureXML().ParamAsXML(this.Tree));
                        this.hostWindow.ShowTitledMessage(CommonCore.Properties.Resources.sPrikazProveden, dialog.FileName);
                    }
                    this.ApplySelection();
                }
                catch (Exception ex)
                {
                    // Exceptions from writing or from ApplySelection are reported with their
                    // message, and the window stays open.
                    this.hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }
            }
        }

        private void OnSaveAndCheckClick(object sender, RoutedEventArgs e)
        {
            this.SaveAndNotify();
            this.WarnPaddedLabels();
        }

        private void OnReportsClick(object sender, RoutedEventArgs e)
        {
            // The four report steps run in this order.
            this.BuildReport();
            this.BuildValueReport();
            this.ShowValueDetails();
            this.ShowObjectDetails();
        }
    }
}
