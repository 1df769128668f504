/*
 * Handles the events of a window that browses archive tables. When a row is selected it builds a
 * text summary from the row's cells or from the column metadata stored in the grid's Tag, and
 * passes it to UpdateGridStatus. When a grid auto-generates columns it rebinds each one, sets date
 * formats and hides some headers. Button handlers save the connection fields, open the modal
 * export dialog on the current table, toggle the filter panel and pass open, close and
 * double-click on to other handlers. GetSelectedIndex links Tables and the export path, and
 * combinedTable feeds both the refresh export and the filtered MeterGrid.
 */
namespace App
{
    using PARAM = Telves.Comms.Core.DataFabric.PARAM;
    using System;
    using System.Windows.Controls;

    public sealed partial class ArchiveWindow
    {
        /// <summary>
        /// Three independent branches, chosen by which grid raised the event. Any exception from a
        /// cast, a conversion or an index is swallowed, so a row that cannot be read leaves the
        /// status text as it was.
        /// </summary>
        private void UpdateGridSummary(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only the listed grids take this branch, and only while a row is selected;
                // SelectedItem is expected to be a DataRowView.
                if (((DataGrid)sender).SelectedItem != null && (sender == ArchiveType1Grid || sender == ArchiveType3Grid || sender == AlarmsGrid || sender == ArchiveType9Grid || sender == ArchiveType8Grid || sender == ArchiveGrid || sender == ArchiveType14Grid || sender == AboutGrid))
                {
                    string s1 = string.Empty;
                    // Scans every cell of the selected row. A cell is decoded as a status word
                    // only when it does not parse as a date, has exactly 17 characters, has the
                    // looked-up marker as its ninth character and is not in column 1.
                    for (int index = 0; index < ((System.Data.DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray.Length; ++index)
                    {
                        string s2 = ((System.Data.DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray[index].ToString();
                        // Column 2 of the row is converted to bool for every cell and becomes
                        // isSommerDST. If that cell cannot be converted, the exception ends the
                        // whole handler.
                        bool isSummerTime = Convert.ToBoolean(((System.Data.DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray[2]);

                        DateTime result;
                        // Timestamp cells are skipped before the length test, so a 17-character
                        // date is never read as a status word.
                        if (DateTime.TryParse(s2, out result))
                            continue;

                        if (s2.Length == 17 && s2[8].ToString() == StringLookup.Get(-434671531) && index != 1)
                        {
                            // Uses ArchiveTree when it exists and DeviceTree otherwise. StatusType
                            // on that shared ConstParam is overwritten from a stored setting each
                            // time a status cell is decoded.
                            PARAM.TreeStructure treeStructure = archiveModel.selectedTree == null ? archiveModel.ParamTree : archiveModel.selectedTree;
                            treeStructure.ConstParam.StatusType = (Telves.Comms.Core.Enums.TYPDLMSDIAG)archiveModel.GetIntField(StringLookup.Get(-434670389));
                            // Every occurrence of the marker is removed before hex conversion.
                            // BitConverter then needs at least 8 bytes in buffer, because it reads
                            // two 32-bit words at offsets 0 and 4 in the machine's byte order.
                            s2 = s2.Replace(StringLookup.Get(-434671531), string.Empty);
                            byte[] buffer = HexStringToBytes(s2);
                            // A fresh ACTUAL_INFORMATION replaces the window's property for each
                            // status cell, so DescribeStatus reads the one just built and the
                            // property keeps the last decoded status after the loop.
                            ActualInformation = new PARAM.ACTUAL_INFORMATION();
                            PARAM.ACTUAL_INFORMATION actualInformation = ActualInformation;
                            Telves.Comms.Core.Enums.TYPDIAGNOSTIKY diagnosticType;
                            // Status words from ArchiveType9Grid are decoded as DIAG_DLMS; all
                            // other listed grids use DIAG_PASIVNI.
                            if (sender == ArchiveType9Grid)
                                diagnosticType = Telves.Comms.Core.Enums.TYPDIAGNOSTIKY.DIAG_DLMS;
                            else
                                diagnosticType = Telves.Comms.Core.Enums.TYPDIAGNOSTIKY.DIAG_PASIVNI;
                            actualInformation.OkamzityStatus = new PARAM.StatusWord(diagnosticType) {
                                ConstParam = treeStructure.ConstParam,
                                isSommerDST = isSummerTime,
                                w32_0 = BitConverter.ToUInt32(buffer, 0),
                                w32_1 = BitConverter.ToUInt32(buffer, 4) };
                            // Each decoded cell adds its column header, the decoded description
                            // and looked-up separators to the running summary.
                            s1 = s1 + ((DataGrid)sender).Columns[index].Header?.ToString() + StringLookup.Get(-434670344) + archiveModel.BuildStatusReport(ActualInformation) + StringLookup.Get(-434670351);
                        }
                    }

                    // The status text changes only when at least one status cell was found.
                    if (s1 != string.Empty)
                        UpdateGridStatus(s1, (DataGrid)sender);
                }

                // For ArchiveType2Grid each VELICINABINDATA column is shown as its Nazev plus
                // TextProLog0 when the row's cell at the same index is 0, and TextProLog1
                // otherwise. This relies on the structure's column order matching the row's
                // ItemArray order.
                if (sender == ArchiveType2Grid)
                {
                    string s = string.Empty;
                    if (((DataGrid)sender).Tag is PARAM.ArchiveStructure)
                    {
                        for (int index = 0; index < ((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns.Count; ++index)
                        {
                            if (((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns[index].Tag is PARAM.VELICINABINDATA)
                            {
                                string str2 = string.Empty;
                                PARAM.VELICINABINDATA velicinabindata = (PARAM.VELICINABINDATA)((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns[index].Tag;
                                string nazev = ((PARAM.OBJEKTCISLODATA)velicinabindata).Nazev;
                                if (Convert.ToInt32(((System.Data.DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray[index]) == 0)
                                    str2 = velicinabindata.TextProLog0;
                                else
                                    str2 = velicinabindata.TextProLog1;

                                s = s + nazev + StringLookup.Get(-434670359) + str2 + StringLookup.Get(-434670437);
                                // Called with the text gathered so far after each flag, so the
                                // last call shows every flag column.
                                UpdateGridStatus(s, (DataGrid)sender);

                            }
                        }
                    }
                }

                // For ArchiveType10Grid the density and calorific block comes only from the first
                // SYSTEMDATA column, which nHust counts. Every VELICINAJEDNDESETINYDATA column
                // adds its label and Jednotky.
                if (sender == ArchiveType10Grid)
                {
                    string msg = string.Empty;
                    int nHust = 0;
                    if (((DataGrid)sender).Tag is PARAM.ArchiveStructure)
                    {
                        for (int index = 0; index < ((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns.Count; ++index)
                        {
                            
                            if (((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns[index].Tag is PARAM.SYSTEMDATA)
                            {
                                nHust++;
                                if (nHust == 1)
                                {
                                    PARAM.SYSTEMDATA sysData = (PARAM.SYSTEMDATA)((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns[index].Tag;
                                    // Bit 0 of PodminkyProHutnotu selects the text. For example, a
                                    // value of 2 gives 2 & 1 = 0, which is relative; a value of 3
                                    // gives 1, which is absolute and also adds the density unit.
                                    bool bRelative = ((int)sysData.PodminkyProHutnotu & 1) == 0;
                                    if (bRelative)
                                        msg += CommonCore.Properties.Resources.sHustota + StringLookup.Get(-434671589) + CommonCore.Properties.Resources.sRel.ToUpper() + StringLookup.Get(-434670448);
                                    else
                                        msg += CommonCore.Properties.Resources.sHustota + StringLookup.Get(-434671589) + CommonCore.Properties.Resources.sAbs.ToUpper() + StringLookup.Get(-434670462) + Telves.Comms.Core.ResourceString.GetJednotky(sysData.TypHutnotaDefaultJednotka) + StringLookup.Get(-434670407);
                                    msg += CommonCore.Properties.Resources.sPodminkyHustota + StringLookup.Get(-434670351);
                                    // PodminkyProHutnotu also indexes TxtPrepocetHustoty directly,
                                    // so its value must lie within that array. The text passes
                                    // through ResourceString.GetString.
                                    msg += Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPrepocetHustoty[(int)sysData.PodminkyProHutnotu]) + StringLookup.Get(-434670351);
                                    msg += StringLookup.Get(-434670351);
                                    msg += CommonCore.Properties.Resources.sCalorificValue + StringLookup.Get(-434670410) + Telves.Comms.Core.ResourceString.GetJednotky(sysData.TypSpalneTeploDefaultJednotka) + StringLookup.Get(-434670407);
                                    msg += CommonCore.Properties.Resources.sPodminkySpalTeplo + StringLookup.Get(-434670351);
                                    // PodminkyProSpalneTeplo indexes TxtPrepocetSpalnehoTepla the
                                    // same way. Here the entry is appended as it stands.
                                    msg += Telves.Comms.Core.Constants.TxtPrepocetSpalnehoTepla[(int)sysData.PodminkyProSpalneTeplo] + StringLookup.Get(-434670351);
                                    msg += StringLookup.Get(-434670351);
                                }
                            }
                            if (((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns[index].Tag is PARAM.VELICINAJEDNDESETINYDATA)
                            {
                                PARAM.VELICINAJEDNDESETINYDATA velicinafloatdata = (PARAM.VELICINAJEDNDESETINYDATA)((PARAM.ArchiveStructure)((DataGrid)sender).Tag).Columns[index].Tag;
                                msg = msg + CommonCore.CommonParam.dejNazevOznaceni((PARAM.OBJEKTCISLODATA)velicinafloatdata) + StringLookup.Get(-434670410) + velicinafloatdata.Jednotky + StringLookup.Get(-434670407);
                            }
                        }
                        // Called whenever Tag is an ArchiveStructure, even if no matching column
                        // added any text.
                        UpdateGridStatus(msg, (DataGrid)sender);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Drops the looked-up table in the database at DatabasePath, then inserts one record with
        /// the raw text of the address, port, timeout and scale boxes plus names from ArchiveTree.
        /// Rows saved earlier in that table are discarded. ArchiveTree must not be null, and
        /// nothing here catches a failure.
        /// </summary>
        private void OnSaveClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            SqliteStore objectNodeHelper = this.Publisher;
            string nodetagby1 = this.archiveModel.Paths.ModuleLocation;
            string s1 = StringLookup.Get(-434670417);
            objectNodeHelper.DropTable(nodetagby1, s1);
            this.Publisher.InsertDeviceRecord(this.archiveModel.Paths.ModuleLocation, this.AddressBox.Text, this.PortBox.Text, this.TimeoutBox.Text, this.ScaleBox.Text, this.archiveModel.selectedTree.SystemData.NazevStaniceJakoCesta, CommonCore.CommonParam.dejNazevSystemuBezAdresy(this.archiveModel.selectedTree), this.archiveModel.selectedTree.ConstParam.VyrobniCisloPristrojeText);
            this.archiveModel.ShowMessage(CommonCore.Properties.Resources.sUlozeno);
        }
        private void OnAutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            string propertyName = e.PropertyName;
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            if (propertyName.Contains(StringLookup.Get(-434670251)))
                binding.Path = new System.Windows.PropertyPath(propertyName);
            else
                binding.Path = new System.Windows.PropertyPath(StringLookup.Get(-434670766) + propertyName + StringLookup.Get(-434670774));
            if (e.Column is DataGridCheckBoxColumn)
                e.Column = new DataGridCheckBoxColumn()
                {
                    Header = propertyName,
                    Binding = binding
                };
            else
                e.Column = new DataGridTextColumn()
                {
                    Header = propertyName,
                    Binding = binding
                };
            // Headers are matched against fixed entries of the shared constant arrays, so those
            // entries must equal the generated property names.
            string strHeaderSloupecHustotaRelativni = Telves.Comms.Core.Constants.TxtPoleDatabazeExtremu[2];
            string strHeaderSloupecSpalneTeploNR = Telves.Comms.Core.Constants.TxtPoleDatabazeExtremu[4];
            string strHeaderSloupecTypHutnota = Telves.Comms.Core.Constants.TxtPoleDatabazeNastaveni[0];
            string strHeaderSloupecJednotkaHutnota = Telves.Comms.Core.Constants.TxtPoleDatabazeNastaveni[1];
            string strHeaderSloupecTeplota = Telves.Comms.Core.Constants.TxtPoleDatabazeNastaveni[2];
            string strHeaderSloupecJednotkaSpalneTeplo = Telves.Comms.Core.Constants.TxtPoleDatabazeNastaveni2[1];
            // These three columns get a date/time StringFormat: FormatCasu_Mili on
            // ArchiveType6Grid and ArchiveType7Grid, FormatCasu everywhere else. They are expected
            // to be text columns, because the cast with as gives null for a check-box column.
            if (e.Column.Header.ToString() == strHeaderSloupecJednotkaHutnota || e.Column.Header.ToString() == strHeaderSloupecHustotaRelativni || e.Column.Header.ToString() == strHeaderSloupecSpalneTeploNR)
            {
                if (sender == ArchiveType6Grid || sender == ArchiveType7Grid)
                    (e.Column as System.Windows.Controls.DataGridTextColumn).Binding.StringFormat = CommonCore.CultureHelper.FormatCasu_Mili;
                else
                    (e.Column as System.Windows.Controls.DataGridTextColumn).Binding.StringFormat = CommonCore.CultureHelper.FormatCasu;
            }
            // The temperature column is hidden unless Device is MODE_VELIKOST_PRUTOKU_VSTUP_GAS, and
            // it is expected to be a check-box column.
            if (e.Column.Header.ToString() == strHeaderSloupecTeplota && archiveModel.Device != DisplayMode.Cancel.MODE_VELIKOST_PRUTOKU_VSTUP_GAS)
                (e.Column as DataGridCheckBoxColumn).Visibility = System.Windows.Visibility.Collapsed;
            // MeterGrid hides both the TypHutnota and the JednotkaSpalneTeplo columns; ConfigGrid,
            // handled below, hides only TypHutnota.
            if (sender == MeterGrid && (e.Column.Header.ToString() == strHeaderSloupecTypHutnota || e.Column.Header.ToString() == strHeaderSloupecJednotkaSpalneTeplo))
                (e.Column as DataGridTextColumn).Visibility = System.Windows.Visibility.Collapsed;
            if (sender != ConfigGrid || !(e.Column.Header.ToString() == strHeaderSloupecTypHutnota))
                return;
            (e.Column as DataGridTextColumn).Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// ShowDialog is modal, so this returns only after the export window closes.
        /// </summary>
        private void ShowDataTable(System.Data.DataTable table)
        {
            new ExportWindow2(this.archiveModel, table, this.GetCurrentArchiveName(), this.AutoRefresh, this.archive).ShowDialog();
        }
        /// <summary>
        /// When the selected index is 11, combinedTable is first written to a file under
        /// ExportFolder with an empty list argument. The export dialog then opens on the current
        /// table in every case.
        /// </summary>
        internal void OnRefreshClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.GetSelectedIndex() == 11)
                this.archiveModel.WriteTableToFile(new System.Collections.Generic.List<string>(), this.combinedTable, this.archiveModel.ExportFolder + StringLookup.Get(-434670259));
            this.ShowDataTable(this.GetCurrentTable());
        }
        internal System.Data.DataTable GetCurrentTable()
        {
            // Renames the shared Tables entry to the selected archive name before returning it, so
            // the export dialog and GetCurrentArchiveName see matching names.
            this.Tables[this.GetSelectedIndex()].TableName = this.GetSelectedArchiveName();
            return this.Tables[this.GetSelectedIndex()];
        }
        internal void OnTogglePanelClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Before content has loaded only a message is shown. Opening the panel resets
            // FormatSelector to its first entry; closing it keeps the current choice.
            if (this.IsContentLoaded)
            {
                if (this.FilterPanel.Visibility == System.Windows.Visibility.Collapsed)
                {
                    this.FilterPanel.Visibility = System.Windows.Visibility.Visible;
                    this.FormatSelector.SelectedIndex = 0;
                }
                else
                    this.FilterPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
                this.archiveModel.ShowMessage(StringLookup.Get(-434670237));
        }
        private void OnItemDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Because && binds tighter than ||, this returns when the export tab is selected
            // without AllowExportOpen, when PrimaryButton is disabled, or when the click count is
            // not 2. Otherwise the double click acts like a press of PrimaryButton.
            if (this.ArchiveTabs.SelectedItem == this.ExportTab && !this.AllowExportOpen || !this.PrimaryButton.IsEnabled || e.ClickCount != 2)
                return;
            sender = this.PrimaryButton;
            this.OnArchiveSelectionChanged(sender);
        }
        private void OnSelectionFilterChanged(object sender, SelectionChangedEventArgs e)
        {
            // Filters combinedTable by the selected ConfigGrid row's key value. The value goes
            // unquoted into a Select expression after a looked-up prefix, so it must form a valid
            // expression literal.
            if (this.ConfigGrid.SelectedItem == null)
                return;
            this.MeterGrid.Visibility = System.Windows.Visibility.Visible;
            string str = ((System.Data.DataRowView)this.ConfigGrid.SelectedItem).Row[StringLookup.Get(-434670160)].ToString();
            // Clone copies only the schema, and ImportRow copies each matching row, so MeterGrid
            // shows its own table and editing it does not change combinedTable.
            System.Data.DataTable table = this.combinedTable.Clone();
            System.Data.DataRow[] dataRowArray = this.combinedTable.Select(StringLookup.Get(-434670167) + str);
            for (int index = 0; index < dataRowArray.Length; ++index)
                table.ImportRow(dataRowArray[index]);
            this.MeterGrid.ItemsSource = new System.Data.DataView(table);
            this.archiveModel.scrol_to(this.MeterGrid, 1);
        }
        /// <summary>
        /// Open passes its sender to OnArchiveSelectionChanged, the same path a double click takes
        /// with PrimaryButton.
        /// </summary>
        private void OnOpenClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnArchiveSelectionChanged(sender);
        }
        /// <summary>
        /// Close is handled entirely by ArchiveButton_Click, which tells the clicked button by sender.
        /// </summary>
        private void OnCloseClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ArchiveButton_Click(sender, e);
        }
    }
}
