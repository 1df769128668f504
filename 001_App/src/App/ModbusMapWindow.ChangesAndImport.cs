/*
 * Handles the register-map editor's change events and file import for this partial window class.
 * Changes to the record count text, the device variant combo or the profile radio buttons rewrite
 * one field on every row, through a TemplateModbusMapa wrapper around each DataRow. When
 * AutoSaveEnabled is set, the result is then pushed into MapData. Import clears every grid, sends
 * each chosen file to a fixed tab slot by a fragment of its name, and copies rows from the file's
 * sixth table into that tab's grid with type conversion. Selecting a row shows its data-point
 * details, but only to factory-key users.
 */
using Compass._Mapy;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using System.Xml;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static AHoHASP.HASP;

namespace App {
    public sealed partial class ModbusMapWindow : Window {

        #region OnChange funkce
        /// <summary>
        /// Record counts are rewritten on the current tab's rows before archive records are saved,
        /// so the save sees the updated rows.
        /// </summary>
        private void OnAddressTextChanged(object sender, TextChangedEventArgs e) {
            UpdateRecordCounts();
            if (AutoSaveEnabled) ApplyArchiveRecords(MapData);
        }

        /// <summary>
        /// Writes the current tab's validated record count into every row of that tab. DataTables
        /// and AddressTextBoxes are both indexed by tab position, so they must stay aligned.
        /// Nothing happens when no tab is selected (SelectedIndex -1).
        /// </summary>
        internal void UpdateRecordCounts() {
            if (MainTabControl.SelectedIndex != -1) {
                DataRow row = null;
                foreach (DataRow tableRow in DataTables[MainTabControl.SelectedIndex].Rows) {
                    row = tableRow;
                    TemplateModbusMapa template = new TemplateModbusMapa(row);
                    // The check does not depend on the row, so either every row gets the count or
                    // none does when the text is invalid.
                    if (Controller.ValidateTextBox(AddressTextBoxes[MainTabControl.SelectedIndex], DisplayMode.FieldIndex.RecordCount).HasError) { continue; }
                    template.NumberRecords = (int)Controller.ValidateTextBox(AddressTextBoxes[MainTabControl.SelectedIndex], DisplayMode.FieldIndex.RecordCount).Value;
                }
            }
        }

        /// <summary>
        /// Confirmation is asked only when the change happens with the drop-down open; declining
        /// switches the combo back to its first device type.
        /// </summary>
        private void OnDeviceTypeChanged(object sender, SelectionChangedEventArgs e) {
            if (((ComboBox)sender).IsDropDownOpen) {
                if (Controller.AskUser(CommonCore.Properties.Resources.sPozorVariantaModbus + Constants.LineBreak + CommonCore.Properties.Resources.sPokracovat) == EventReturn.EventReturn_Yes) {
                    ApplyDeviceType();
                }
                else {
                    SelectFirstDeviceType(); //change na puvodni polozku
                }
            }
            // Runs whether or not the user confirmed, and also for changes made with the drop-down
            // closed.
            if (AutoSaveEnabled) ApplyMapType(MapData);

        }
        /// <summary>
        /// Unlike the record count and the profile, the variant is written into the rows of every
        /// tab. The stored value is the combo's selected index, so index 2 stores 2.
        /// </summary>
        internal void ApplyDeviceType() {
            for (int i = 0; i < DataTables.Length; i++) {
                DataRow row = null;
                foreach (DataRow tableRow in DataTables[i].Rows) {
                    row = tableRow;
                    TemplateModbusMapa template = new TemplateModbusMapa(row);
                    template.DeviceType = DeviceTypeBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Buttons in AccessRadioButtons switch the profile off for the current tab's rows, and
        /// buttons in ProfileOnButtons switch it on. A sender found in neither array changes no row
        /// but still triggers the auto-save.
        /// </summary>
        private void OnProfileChecked(object sender, RoutedEventArgs e) {
            if (MainTabControl.SelectedIndex != -1) {
                for (int i = 0; i < AccessRadioButtons.Length; i++) {
                    if (sender == AccessRadioButtons[i]) {
                        SetProfileOfRecords(false);
                    }
                }
                for (int i = 0; i < ProfileOnButtons.Length; i++) {
                    if (sender == ProfileOnButtons[i]) {
                        SetProfileOfRecords(true);
                    }
                }
                if (AutoSaveEnabled) ApplyArchiveRecords(MapData);
            }
        }

        /// <summary>
        /// Sets ProfileOfRecords on every row of the selected tab; with no tab selected it does
        /// nothing.
        /// </summary>
        internal void SetProfileOfRecords(bool profileOn) {
            if (MainTabControl.SelectedIndex != -1) {
                DataRow row = null;
                foreach (DataRow tableRow in DataTables[MainTabControl.SelectedIndex].Rows) {
                    row = tableRow;
                    TemplateModbusMapa template = new TemplateModbusMapa(row);
                    template.ProfileOfRecords = profileOn;
                }
            }
        }

        /// <summary>
        /// Takes the number that follows an address-range marker and ends at a line break, space or
        /// the end of the text. The result is 0 when parsing fails, when the value is outside
        /// 0..65535 (so "70000" gives 0), or when no end position above start is found. The window
        /// title is updated with the value.
        /// </summary>
        private ushort ParseAddress(string text) {
            double value = 0;
            int start = text.IndexOf(Constants.TxtPovolenyModbusAdrRozsah[0]);
            if (start == -1) start = text.IndexOf(Constants.TxtPovolenyModbusAdrRozsah[4]);
            if (start == -1) start = text.IndexOf(Constants.TxtPovolenyModbusAdrRozsah[3]);
            if (start == -1) start = text.IndexOf(Constants.TxtPovolenyModbusAdrRozsah[4]);
            // If a marker is found at index 5, reading starts at index 7. A marker not found (-1)
            // means reading starts at 0.
            if (start > 0) { start += 2; }
            else { start = 0; }
            // IndexOf returns -1 when the character is absent. Parsing then needs end above both 0
            // and start, so a line break at index 10 with start 7 parses three characters.
            int end = text.IndexOf(Constants.LineBreak);
            if (end == -1) end = text.IndexOf(Constants.SpaceBreak);
            if (end == -1) end = text.Length;
            if (end > 0 && end > start) {
                try { value = int.Parse(text.Substring(start, end - start)); }
                catch { }
            }
            if (value > ushort.MaxValue || value < 0) value = 0;
            UpdateWindowTitle(value.ToString());
            return (ushort)value;
        }

        /// <summary>
        /// Any key other than Escape opens the list, so keyboard changes pass through the
        /// open-drop-down path that OnDeviceTypeChanged requires for confirmation.
        /// </summary>
        private void OnDropDownKeyDown(object sender, KeyEventArgs e) {
            if (e.Key != Key.Escape) { ((ComboBox)sender).IsDropDownOpen = true; return; }
        }
        #endregion OnChange funkce

        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e) {
            UpdateTabEnabledState();
            RefreshModeControls();
            Controller.UpdateGridButtons(Grids, GetSelectedTabIndex(), PrimaryButtons, SecondaryButtons);
        }

        /// <summary>
        /// Button state is refreshed on every selection. Details are built only for factory-key
        /// users, and only when a DataRowView was just added to the selection.
        /// </summary>
        private void OnGridRowSelected(object sender, SelectionChangedEventArgs e) {
            Controller.UpdateGridButtons(Grids, GetSelectedTabIndex(), PrimaryButtons, SecondaryButtons);
            if (HaspInfo.jeTovarniKlic && ((DataGrid)sender).SelectedItem != null &&
                e.AddedItems.Count > 0 && e.AddedItems[0] is DataRowView) {
                string info;
                // A null result gives a row details template holding only a line break.
                OBJEKTCISLODATA addressObject = FindAddressObject(((DataRowView)((DataGrid)sender).SelectedItem).Row);
                if (addressObject != null) {
                    // Each field is added as a label followed by its framed value, in this order:
                    // name, designation, optional database ID, type.
                    info = CommonCore.Properties.Resources.sNazev + Constants.Space + Constants.RamecNadpisu + Constants.Space + addressObject.Nazev + Constants.Space + Constants.RamecNadpisu + Constants.Space;
                    info = info + CommonCore.Properties.Resources.sOznaceni + Constants.Space + Constants.RamecNadpisu + Constants.Space + addressObject.Oznaceni + Constants.Space + Constants.RamecNadpisu + Constants.Space;
                    // Only VELICINADATA points carry a database ID, so only they add the
                    // address-reference field.
                    if (addressObject is VELICINADATA) {
                        info = info + CommonCore.Properties.Resources.sAdresaViz + Constants.Space + Constants.RamecNadpisu + Constants.Space + ((VELICINADATA)addressObject).IDVDatabazi.ToString() + Constants.Space + Constants.RamecNadpisu + Constants.Space;
                    }
                    // The type shown is the name of the tree node structure that owns the object's
                    // parent. The cast expects every returned point to be an OBJEKTDATA.
                    info = info + CommonCore.Properties.Resources.sTyp + Constants.Space + Constants.RamecNadpisu + Constants.Space + ((OBJEKTDATA)addressObject).Parent.OwnerTreeNodeStructure.Name + Constants.Space + Constants.RamecNadpisu + Constants.Space;
                    Controller.AddRowDetailsTemplate((DataGrid)sender, CommonCore.Properties.Resources.sInfo + Constants.LineBreak + info);
                }
                else { Controller.AddRowDetailsTemplate((DataGrid)sender, Constants.LineBreak); }
            }
        }

        /// <summary>
        /// All tabs are emptied first, so a cancelled dialog still leaves every grid cleared.
        /// </summary>
        private void ImportXmlFiles(object sender, RoutedEventArgs e) {
            for (int i = 0; i < DataTables.Length; i++) {
                ClearGridAt(i);
            }
            Controller.ShowMessage(Constants.LineBreak);
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = CommonCore.Properties.Resources.StrImportHeader;
            dialog.Multiselect = true;
            DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.ModbusMap, dialog, Controller.GetUnitLabel(DialogDirectoryCache.DialogKind.ModbusMap));
            if (dialog.ShowDialog().GetValueOrDefault()) {
                DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.ModbusMap, dialog);
                try {
                    string[] fileNames = dialog.FileNames;
                    // Seven slots, one per tab; each slot index is the tab index passed to
                    // LoadXmlFile. Fragment 2 is not checked, so fragments 3 through 7 fill slots
                    // 2 through 6. When two selected files match the same fragment, the later one
                    // wins.
                    string[] sortedFiles = new string[7];
                    for (int i = 0; i < fileNames.Length; i++) {
                        if (fileNames[i].Contains(Constants.TxtPoleModbusMapa[0])) sortedFiles[0] = fileNames[i];
                        if (fileNames[i].Contains(Constants.TxtPoleModbusMapa[1])) sortedFiles[1] = fileNames[i];
                        if (fileNames[i].Contains(Constants.TxtPoleModbusMapa[3])) sortedFiles[2] = fileNames[i];
                        if (fileNames[i].Contains(Constants.TxtPoleModbusMapa[4])) sortedFiles[3] = fileNames[i];
                        if (fileNames[i].Contains(Constants.TxtPoleModbusMapa[5])) sortedFiles[4] = fileNames[i];
                        if (fileNames[i].Contains(Constants.TxtPoleModbusMapa[6])) sortedFiles[5] = fileNames[i];
                        if (fileNames[i].Contains(Constants.TxtPoleModbusMapa[7])) sortedFiles[6] = fileNames[i];
                    }
                    if (sortedFiles.Length != 0) {
                        for (int i = 0; i < sortedFiles.Length; i++) {
                            // Unfilled slots are skipped, which leaves those tabs empty.
                            if (sortedFiles[i] != null) LoadXmlFile(sortedFiles[i], i);
                        }
                        Controller.ShowMessage(Constants.LineBreak.ToString() + Constants.LineBreak.ToString());
                    }
                }
                catch (Exception ex) {
                    // An exception stops the remaining files, while tabs already loaded keep their
                    // rows.
                    Controller.ShowError(Constants.LineBreak.ToString() + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Accepts a file only if its DataSet has exactly six tables and the sixth has the variant
        /// column; otherwise it reports an error naming the file. Setting XmlResolver to null keeps
        /// external references from being resolved while loading.
        /// </summary>
        internal void LoadXmlFile(string fileName, int tabIndex) {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(fileName);
            XmlNodeReader reader = new XmlNodeReader(document);
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(reader);
            if (dataSet.Tables.Count == 6) {
                DataTable sourceTable = dataSet.Tables[5];
                bool hasVariant = false;
                foreach (DataColumn column in sourceTable.Columns) {
                    // The flag is overwritten for each column, so the break is what keeps an
                    // earlier match.
                    hasVariant = column.ColumnName == SrvMessage.MODBUS_VARIANTA ? true : false;
                    if (hasVariant) break;
                }
                if (hasVariant) {
                    DataView view = (DataView)Grids[tabIndex].ItemsSource;
                    // Clears the table behind the grid's current view; AddMapRow then appends new
                    // rows to the same tab.
                    view.Table.Clear();
                    DataTable columnsTable = CreateColumnsTable();
                    foreach (DataRow sourceRow in sourceTable.Rows) {
                        DataRow newRow = AddMapRow(tabIndex);
                        // Only columns that exist both in the CreateColumnsTable template and in
                        // the file are copied. The template column's type decides the conversion,
                        // and other columns are ignored.
                        for (int i = 0; i < columnsTable.Columns.Count; i++) {
                            foreach (DataColumn column in sourceTable.Columns) {
                                if (columnsTable.Columns[i].ColumnName == column.ColumnName) {
                                    switch (columnsTable.Columns[i].DataType.Name) {
                                        case SrvMessage.STRING:
                                            newRow[column.ColumnName] = sourceRow[column.ColumnName].ToString();
                                            break;
                                        case SrvMessage.INT32:
                                            // An empty source value leaves the new cell at its
                                            // default.
                                            if (sourceRow[column.ColumnName].ToString() != string.Empty) {
                                                // The columns at TxtPoleModbusMapa indexes 5 and 6
                                                // hold text codes that the grid stores as integers.
                                                if (column.ColumnName == Constants.TxtPoleModbusMapa[5] || column.ColumnName == Constants.TxtPoleModbusMapa[6]) {
                                                    if (column.ColumnName == Constants.TxtPoleModbusMapa[5]) {
                                                        // C becomes 0, F becomes 1, ON becomes 2, and the
                                                        // column's own name becomes 3; any other text leaves
                                                        // the cell unset.
                                                        if (sourceRow[column.ColumnName].ToString() == SrvMessage.C) newRow[column.ColumnName] = 0;
                                                        if (sourceRow[column.ColumnName].ToString() == SrvMessage.F) newRow[column.ColumnName] = 1;
                                                        if (sourceRow[column.ColumnName].ToString() == SrvMessage.ON) newRow[column.ColumnName] = 2;
                                                        if (sourceRow[column.ColumnName].ToString() == Constants.TxtPoleModbusMapa[5]) newRow[column.ColumnName] = 3;
                                                    }
                                                    if (column.ColumnName == Constants.TxtPoleModbusMapa[6]) {
                                                        // Stores the text's position in TxtPoleModbusTyp, so
                                                        // a match at position 4 stores 4; no match leaves
                                                        // the cell unset.
                                                        for (int j = 0; j < Constants.TxtPoleModbusTyp.Length; j++) {
                                                            if (Constants.TxtPoleModbusTyp[j] == sourceRow[column.ColumnName].ToString()) {
                                                                newRow[column.ColumnName] = j;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                else {
                                                    // Non-numeric text throws here, and that exception
                                                    // ends the whole import in ImportXmlFiles.
                                                    newRow[column.ColumnName] = Convert.ToInt32(sourceRow[column.ColumnName]);
                                                }
                                            }
                                            break;
                                        case nameof(UInt32):
                                            // The constant column holds the entry's unsigned constant.
                                            if (sourceRow[column.ColumnName].ToString() != string.Empty) newRow[column.ColumnName] = Convert.ToUInt32(sourceRow[column.ColumnName]);
                                            break;
                                        case SrvMessage.DOUBLE:
                                            if (sourceRow[column.ColumnName].ToString() != string.Empty) {
                                                // The same applies here: non-numeric text throws and
                                                // ends the import.
                                                newRow[column.ColumnName] = Convert.ToDouble(sourceRow[column.ColumnName]);
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                else Controller.ShowError(CommonCore.Properties.Resources.sNullTableModbus + fileName);
            }
            else Controller.ShowError(CommonCore.Properties.Resources.sBadTableInFile + fileName);
        }

        private void OnResetClicked(object sender, RoutedEventArgs e) {
            // Only the selected tab is cleared.
            ClearGridAt(GetSelectedTabIndex());
        }

        /// <summary>
        /// Empty grids are left alone. Otherwise the table's rows are removed and the grid is bound
        /// to a new view of the same table.
        /// </summary>
        internal void ClearGridAt(int tabIndex) {
            if (Grids[tabIndex].Items.Count != 0) {
                DataTables[tabIndex].Rows.Clear();
                Grids[tabIndex].ItemsSource = new DataView(DataTables[tabIndex]);
            }
        }
    }
}
