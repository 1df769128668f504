/*
 * Handles the editing commands of the map template window and checks and relabels its entries.
 * Button clicks and the Insert and Delete keys go through Edit to insert, delete or flag rows on
 * the grid of the selected tab. Grids, DataTables, AddressTextBoxes and AccessRadioButtons all
 * share that tab index, so each tab's grid is bound to its own table. Insertion opens a
 * ValueEditorWindow dialog and adds a row only when the dialog returns true. Insert and delete
 * both end with UpdateGridButtons. ValidateMapEntries collects rows lacking access, address or
 * type into one warning, and TranslateGridCells swaps paired Czech and English group names in
 * columns 1 and 3.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;


namespace App
{
    /// <summary>
    /// Interakční logika pro MapTemplateWindow.xaml
    /// </summary>
    public sealed partial class ModbusMapWindow : Window
    {
        #region editace properties
        private void OnActionButtonClick(object sender, RoutedEventArgs e)
        {
            // All action buttons share this handler, and Edit works out which command was clicked
            // by comparing the sender itself.
            Edit(sender);
        }

        // Zkraktová klávesnice
        private void OnGridKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keys act only when AHoHASP.HASP.HaspInfo.jeTovarniKlic is true, and only Insert and
            // Delete are handled, so every other key is ignored.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                if (e.Key == System.Windows.Input.Key.Insert) { InsertRow(); }
                if (e.Key == System.Windows.Input.Key.Delete) { DeleteRow(); }
            }
        }

        internal void Edit(object sender)
        {
            // The four checks are separate ifs rather than a chain, so a sender matching none of
            // the button sets does nothing. DataGridSortRow always acts on the grid of the
            // currently selected tab.
            if (IsInsertButton(sender)) { InsertRow(); }
            if (IsDeleteButton(sender)) { DeleteRow(); }

            if (IsEnableFlagButton(sender)) { Controller.DataGridSortRow(Grids[GetSelectedTabIndex()], true); }
            if (IsDisableFlagButton(sender)) { Controller.DataGridSortRow(Grids[GetSelectedTabIndex()], false); }
        }

        internal void InsertRow()
        {
            int currentTab = GetSelectedTabIndex();
            // isFullList is set after the dialog is built but before ShowDialog, so it takes
            // effect while the dialog is open. A cancelled or closed dialog gives false or null,
            // and then no row is added.
            ValueEditorWindow window = new ValueEditorWindow(Controller, currentTab, MapData);
            window.isFullList = true;
            bool? result = window.ShowDialog();

            DataRow row;

            if (result == true)
            {
                // The new row is created first and then filled by ModbusRowMapper from the dialog's
                // view model and the owner tree node of MapData. The tab-specific columns below
                // are written after that.
                row = AddMapRow(currentTab);
                new ModbusRowMapper(
                          window.ViewModel
                         , ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)MapData).OwnerTreeNodeStructure
                         , row);
                // Tabs 0 and 5 never get the address or access column written here. Only the
                // device type column further down is set for every tab.
                if (currentTab != 0 && currentTab != 5)
                {
                    // The address column is written only when the tab's address box parses as a
                    // record count without error. Otherwise the value left by ModbusRowMapper is kept.
                    if (!Controller.ValidateTextBox(AddressTextBoxes[currentTab], DisplayMode.FieldIndex.RecordCount).HasError)
                    {
                        row[StringTable.Get(-434637882)] = currentTab > 0 ?
                            (int)Controller.ValidateTextBox(AddressTextBoxes[currentTab], DisplayMode.FieldIndex.RecordCount).Value : 0;
                    }
                    // The column is set to the negation of the radio value. For example, a radio
                    // value that converts to true stores false, and one that converts to false
                    // stores true.
                    row[StringTable.Get(-434637846)] = currentTab > 0 && !Convert.ToBoolean(GetRadioValue(AccessRadioButtons[currentTab]));
                }

                row[StringTable.Get(-434637923)] = DeviceTypeBox.SelectedIndex;
                Controller.ScrollToSelectedRow(Grids[currentTab]);
            }

            Controller.UpdateGridButtons(Grids, currentTab, PrimaryButtons, SecondaryButtons);
        }

        internal void DeleteRow()
        {
            int currentTab = GetSelectedTabIndex();
            int storedIndex;
            // A row is removed only if the grid has items and one of them is selected, but the
            // button refresh and focus below still run in every case.
            if (Grids[currentTab].Items.Count != 0)
            {
                object selected = Grids[currentTab].SelectedItem;
                if (selected != null)
                {
                    if (Grids[currentTab].Items.Count > 0)
                    {
                        storedIndex = Grids[currentTab].SelectedIndex;

                        // The selected item's own table row is removed, so a sorted or filtered
                        // view still removes the row the user picked.
                        DataTables[currentTab].Rows.Remove(((DataRowView)selected).Row);

                        // The selection moves to the row just above the deleted one. For example,
                        // deleting index 3 selects index 2, while deleting index 0 selects index
                        // 0, which is the row that moved up into that place.
                        Grids[currentTab].ItemsSource = new System.Data.DataView(DataTables[currentTab]);

                        // Zabrana pretekani
                        if (storedIndex == 0) { Grids[currentTab].SelectedIndex = storedIndex; }
                        else { Grids[currentTab].SelectedIndex = storedIndex - 1; }
                    }
                }
            }
            // Povinny Refresh
            Controller.UpdateGridButtons(Grids, currentTab, PrimaryButtons, SecondaryButtons);
            Grids[currentTab].Focus();
        }

        internal bool IsInsertButton(object sender)
        {
            // The sender is compared by reference against the seven insert buttons A to G. Any
            // other object gives false.
            return (
                   sender == InsertRowButtonA
                || sender == InsertRowButtonB
                || sender == InsertRowButtonC
                || sender == InsertRowButtonD
                || sender == InsertRowButtonE
                || sender == InsertRowButtonF
                || sender == InsertRowButtonG
                ) ? true : false;
        }

        internal bool IsDeleteButton(object sender)
        {
            return (
                   sender == DeleteRowButtonA
                || sender == DeleteRowButtonB
                || sender == DeleteRowButtonC
                || sender == DeleteRowButtonD
                || sender == DeleteRowButtonE
                || sender == DeleteRowButtonF
                || sender == DeleteRowButtonG
                ) ? true : false;
        }

        internal bool IsEnableFlagButton(object sender)
        {
            return (
                   sender == EnableFlagButtonA
                || sender == EnableFlagButtonB
                || sender == EnableFlagButtonC
                || sender == EnableFlagButtonD
                || sender == EnableFlagButtonE
                || sender == EnableFlagButtonF
                || sender == EnableFlagButtonG
                ) ? true : false;
        }

        internal bool IsDisableFlagButton(object sender)
        {
            return (
                   sender == DisableFlagButtonA
                || sender == DisableFlagButtonB
                || sender == DisableFlagButtonC
                || sender == DisableFlagButtonD
                || sender == DisableFlagButtonE
                || sender == DisableFlagButtonF
                || sender == DisableFlagButtonG
                ) ? true : false;
        }
        #endregion

        #region ostatnki
        /// <summary>
        /// Goes through every grid's bound table, not just the selected tab, and turns each row
        /// into a TemplateModbusMapa so it can be checked field by field.
        /// </summary>
        internal bool ValidateMapEntries()
        {
            string msgContent = string.Empty;
            for (int i = 0; i < Grids.Length; i++)
            {
                foreach (var itemRow in ((System.Data.DataView)Grids[i].ItemsSource).Table.Rows)
                {
                    DataRow row = (DataRow)itemRow;
                    Compass._Mapy.TemplateModbusMapa obj = new Compass._Mapy.TemplateModbusMapa(row);
                    string msgLine = string.Empty;

                    // Each missing field adds its own line, made of group, mark and name followed
                    // by the field label. For example, a row whose RW is the enum default and
                    // whose Address is 0 produces two lines.
                    if (obj.RW == default(Telves.Comms.Core.Enums.MODBUS_RW)) { msgLine = msgLine + obj.Group + " - " + obj.Mark + " - " + obj.Name + ": " + CommonCore.Properties.Resources.sRW + " : " + CommonCore.Properties.Resources.sNeniVyplnene + "\n"; }
                    if (obj.Address == 0) { msgLine = msgLine + obj.Group + " - " + obj.Mark + " - " + obj.Name + ": " + CommonCore.Properties.Resources.sAdresa + " : " + CommonCore.Properties.Resources.sNeniVyplnene + "\n"; }
                    // A Type whose integer value is 255 is reported under the sModbusType label.
                    if ((int)obj.Type == 255) { msgLine = msgLine + obj.Group + " - " + obj.Mark + " - " + obj.Name + ": " + CommonCore.Properties.Resources.sModbusType + " : " + CommonCore.Properties.Resources.sNeniVyplnene + "\n"; }

                    // Nalepovani
                    if (msgLine != string.Empty) { msgLine = msgLine + "\n"; }
                    msgContent += msgLine;
                }
            }

            // An empty message means no row had a problem. Otherwise one warning lists everything
            // found and the check fails.
            if (msgContent != string.Empty)
            {
                Controller.ShowError(msgContent);
                return false;
            }

            // Vse v poradku
            return true;
        }

        internal string GetTypeLabel(int type)
        {
            // Codes 0 to 6 each map to a resource label. Any other value, such as 7 or -1, gives
            // sNenalezeno.
            switch (type)
            {
                case 0:
                    return CommonCore.Properties.Resources.sOkamHParametry;
                case 1:
                    return CommonCore.Properties.Resources.sA_Datovy;
                case 2:
                    return CommonCore.Properties.Resources.sA_Binarni;
                case 3:
                    return CommonCore.Properties.Resources.sA_Denni;
                case 4:
                    return CommonCore.Properties.Resources.sA_Mesicni;
                case 5:
                    return CommonCore.Properties.Resources.sBinarniOkamH;
                case 6:
                    return CommonCore.Properties.Resources.sA_Statusovy;
                default:
                    return CommonCore.Properties.Resources.sNenalezeno;
            }
        }
        #endregion

        internal void TranslateGridCells()
        {
            // Like the shortcut keys, the relabelling runs only when
            // AHoHASP.HASP.HaspInfo.jeTovarniKlic is true.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                // The two lists are matched by position, so CZ[i] and ENG[i] must name the same
                // group, and the matching assumes ENG has an entry for every CZ entry.
                List<string> CZ = GetLocalizedGroupNames("Binární invertovaný stav");
                List<string> ENG = GetLocalizedGroupNames("Invertovaný binární stav");

                for (int mapy = 0; mapy < DataTables.Length; mapy++)
                {
                    for (int props = 0; props < DataTables[mapy].Rows.Count; props++)
                    {
                        for (int i = 0; i < CZ.Count; i++)
                        {
                            // Columns 1 and 3 are checked separately. A Czech match is replaced by
                            // its English pair only when the culture is English.
                            if (DataTables[mapy].Rows[props].ItemArray[1].ToString() == CZ[i])
                            {
                                if (CommonCore.CultureHelper.JeENG_GB)
                                {
                                    DataTables[mapy].Rows[props][1] = ENG[i];
                                }
                            }

                            if (DataTables[mapy].Rows[props].ItemArray[3].ToString() == CZ[i])
                            {
                                if (CommonCore.CultureHelper.JeENG_GB)
                                {
                                    DataTables[mapy].Rows[props][3] = ENG[i];
                                }
                            }
                        }

                        for (int i = 0; i < ENG.Count; i++)
                        {
                            // This loop does the reverse, turning an English match back into Czech
                            // only when the culture is Czech. Under either culture only one of the
                            // two loops can ever change a cell.
                            if (DataTables[mapy].Rows[props].ItemArray[1].ToString() == ENG[i])
                            {
                                if (CommonCore.CultureHelper.JeCestina)
                                {
                                    DataTables[mapy].Rows[props][1] = CZ[i];
                                }
                            }

                            if (DataTables[mapy].Rows[props].ItemArray[3].ToString() == ENG[i])
                            {
                                if (CommonCore.CultureHelper.JeCestina)
                                {
                                    DataTables[mapy].Rows[props][3] = CZ[i];
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
