/*
 * Lets the user choose and order columns of an archive table, then export them as a spreadsheet, a
 * text file, a chart preview or a raw-data report. Column names move between AvailableList and
 * SelectedList, and the order in SelectedList becomes the column order of the export. On export,
 * BuildExportTable or RebuildExportTable copies SourceTable into FilteredTable, reorders and trims
 * it to the selected columns, and imports its rows into ExportTable, which the exporters read.
 * Archive preview and raw modes fill the lists through LoadArchiveColumns, which keeps the Datum
 * column selected, and these modes require at least two selected columns before export is enabled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public sealed partial class ExportWindow : System.Windows.Window
    {
        public void OnCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A fresh copy of SourceTable cut down to the selected columns in their selected order;
        /// each build replaces it.
        /// </summary>
        internal System.Data.DataTable FilteredTable;
        internal System.Data.DataTable SourceTable;
        internal System.Data.DataTable MetadataTable;
        /// <summary>
        /// Holds the same schema and rows as FilteredTable once a build has run, and is the table
        /// handed to every exporter and to the preview.
        /// </summary>
        internal System.Data.DataTable ExportTable;
        private MainWindow mainWindow;
        /// <summary>
        /// The export-type radio that was checked before the current one; it stays null until the
        /// first Checked event and is updated at the end of OnExportTypeChecked.
        /// </summary>
        private System.Windows.Controls.RadioButton lastCheckedRadio;
        /// <summary>
        /// Starts the name of the per-export folder, ahead of a timestamp built in OnExportClick.
        /// </summary>
        internal string FileNamePrefix;
        internal string ExtraLabel;
        internal Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure Archive;

        /// <summary>
        /// Opened by ArchiveWindow3 for the table of the selected archive. The name starts the
        /// export file names and labels the chart; the archive and raw modes offer the columns of
        /// the same table. editable is taken as ArchiveWindow3 passes it; the export does not
        /// change the table.
        /// </summary>
        public ExportWindow(MainWindow mainWindow, System.Data.DataTable table, string name, bool editable, Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure archive)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            SourceTable = table;
            // Copy brings over both the schema and the rows, so FilteredTable is usable before the
            // first build replaces it.
            FilteredTable = table.Copy();
            MetadataTable = table;
            FileNamePrefix = name;
            ExtraLabel = name;
            Archive = archive;
            mainWindow.ConfigureDialogWindow(this);
            // The dialog opens with every column of the table available, in table order, and
            // nothing selected.
            FillAvailableList(SourceTable);
        }
        
        /// <summary>
        /// Adds each column name in table order and selects the first one, so the forward button
        /// has an item to move; a null table leaves the list untouched.
        /// </summary>
        private void FillAvailableList(System.Data.DataTable table) {
            if ((table != null)) {
                foreach (System.Data.DataColumn column in table.Columns) {
                    AvailableList.Items.Add(column.ColumnName);
                }
                
                AvailableList.SelectedIndex = 0;
            }
            
        }
        
        private void OnSelectedListSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // The export button is enabled only while at least one column is selected, or at least
            // two in archive and raw modes.
            if (((SelectedList.Items.Count > 0) 
                        && !((((ArchivePreviewRadio.IsChecked == true) 
                        || (BinaryExportRadio.IsChecked == true)) 
                        && (SelectedList.Items.Count < 2))))) {
                // For example, in archive mode with only Datum selected the count is 1, so the
                // button stays disabled until a second column is added.
                ExportButton.IsEnabled = true;
            }
            else {
                ExportButton.IsEnabled = false;
            }
            
        }
        
        private void OnMoveForwardClick(object sender, System.Windows.RoutedEventArgs e) {
            try {
                // Enabled first, then switched off again below when the mode's minimum is not yet
                // met.
                ExportButton.IsEnabled = true;
                if ((AvailableList.Items.Count > 0)) {
                    // Fails with NullReferenceException when no item is selected in AvailableList;
                    // the catch below logs the message, and the selection is still reset
                    // afterwards.
                    SelectedList.Items.Add(AvailableList.SelectedItem.ToString());
                    AvailableList.Items.Remove(AvailableList.SelectedItem);
                    // Raw mode takes exactly two columns; with Datum pinned, one added column
                    // brings the count to 2 and locks further moves.
                    if (((BinaryExportRadio.IsChecked == true) 
                                && (SelectedList.Items.Count == 2))) {
                        MoveForwardButton.IsEnabled = false;
                    }
                    
                    // Example: in raw mode with Datum alone (count 1), the export stays off; after
                    // one more column it remains enabled.
                    if ((((ArchivePreviewRadio.IsChecked == true) 
                                || (BinaryExportRadio.IsChecked == true)) 
                                && (SelectedList.Items.Count < 2))) {
                        ExportButton.IsEnabled = false;
                    }
                    
                }
                
            }
            catch (System.Exception ex) {
                mainWindow.ShowLogMessage(ex.Message);
            }
            
            // Reselecting the first remaining item lets repeated clicks move columns in list
            // order.
            if ((AvailableList.Items.Count > 0)) {
                AvailableList.SelectedIndex = 0;
            }
            
            // Highlights the column that was just appended.
            SelectedList.SelectedIndex = (SelectedList.Items.Count - 1);
        }
        
        private void OnMoveAllForwardClick(object sender, System.Windows.RoutedEventArgs e) {
            // ListBox.SelectAll throws in Single selection mode, so the mode is widened for the
            // copy and narrowed again afterwards.
            AvailableList.SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
            AvailableList.SelectAll();
            foreach (object item in AvailableList.SelectedItems) {
                // Items are appended after any already selected, keeping their current available
                // order.
                SelectedList.Items.Add(item);
            }
            
            AvailableList.Items.Clear();
            SelectedList.SelectedIndex = 0;
            AvailableList.SelectionMode = System.Windows.Controls.SelectionMode.Single;
        }
        
        private void OnMoveAllBackClick(object sender, System.Windows.RoutedEventArgs e) {
            if ((MoveAllForwardButton != null)) {
                MoveForwardButton.IsEnabled = true;
            }
            
            // In archive and raw modes the lists are rebuilt from MetadataTable instead of being
            // moved back, so Datum stays selected.
            if (((ArchivePreviewRadio.IsChecked == true) 
                        || (BinaryExportRadio.IsChecked == true))) {
                AvailableList.Items.Clear();
                SelectedList.Items.Clear();
                LoadArchiveColumns();
            }
            else {
                SelectedList.SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
                SelectedList.SelectAll();
                foreach (object item in SelectedList.SelectedItems) {
                    // Items return to the end of AvailableList, so its order can differ from the
                    // table order until a reset.
                    AvailableList.Items.Add(item);
                }
                
                SelectedList.Items.Clear();
                AvailableList.SelectedIndex = 0;
                SelectedList.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            }
            
        }
        
        private void OnMoveBackClick(object sender, System.Windows.RoutedEventArgs e) {
            if ((SelectedList.SelectedItem != null)) {
                if ((MoveAllForwardButton != null)) {
                    MoveForwardButton.IsEnabled = true;
                }
                
                // Datum cannot leave the selection in archive and raw modes; the items are
                // column-name strings, so the cast succeeds.
                if ((((ArchivePreviewRadio.IsChecked == true) 
                            || (BinaryExportRadio.IsChecked == true)) 
                            && (((string)(SelectedList.SelectedItem)) == "Datum"))) {
                    return;
                }
                
                try {
                    if ((SelectedList.Items.Count > 0)) {
                        AvailableList.Items.Add(SelectedList.SelectedItem.ToString());
                        SelectedList.Items.Remove(SelectedList.SelectedItem);
                    }
                    
                }
                catch (System.Exception ex) {
                    mainWindow.ShowLogMessage(ex.Message);
                }
                
                // Afterwards the first selected column and the column just moved back, now last in
                // AvailableList, are highlighted.
                if ((SelectedList.Items.Count > 0)) {
                    SelectedList.SelectedIndex = 0;
                }
                
                AvailableList.SelectedIndex = (AvailableList.Items.Count - 1);
            }
            
        }
        
        /// <summary>
        /// Restores the starting lists for the current mode: table order for the spreadsheet and
        /// text modes, Datum-pinned for archive and raw.
        /// </summary>
        private void OnResetClick(object sender, System.Windows.RoutedEventArgs e) {
            if ((MoveAllForwardButton != null)) {
                MoveForwardButton.IsEnabled = true;
            }
            
            AvailableList.Items.Clear();
            SelectedList.Items.Clear();
            if (((ArchivePreviewRadio.IsChecked == true) 
                        || (BinaryExportRadio.IsChecked == true))) {
                LoadArchiveColumns();
            }
            else {
                FillAvailableList(SourceTable);
            }
            
        }
        
        /// <summary>
        /// Worked example: SourceTable columns A,B,C,D with SelectedList [C,A]; SetOrdinal gives
        /// C,A,B,D, selectedCount is 2, and trailing columns are removed to leave C,A. A selected
        /// name missing from the table makes Columns[name] null and throws, which OnExportClick
        /// reports; an empty SelectedList leaves no columns.
        /// </summary>
        private void BuildExportTable() {
            FilteredTable.Clear();
            FilteredTable = SourceTable.Copy();
            int selectedCount = 0;
            int k = 0;
            while ((k < SelectedList.Items.Count)) {
                FilteredTable.Columns[SelectedList.Items[k].ToString()].SetOrdinal(k);
                selectedCount = (k + 1);
                k = (k + 1);
            }
            
            int q;
            // The inner loop removes trailing columns until only the selectedCount reordered ones
            // remain.
            for (q = 0; (q < FilteredTable.Columns.Count); q = (q + 1)) {
                while ((FilteredTable.Columns.Count != selectedCount)) {
                    FilteredTable.Columns.RemoveAt((FilteredTable.Columns.Count - 1));
                }
                
            }
            
            // Clone copies only the schema, so ExportTable starts empty and its column types can
            // still be changed before rows are imported.
            ExportTable = FilteredTable.Clone();
            ConvertDateColumns(false);
            foreach (System.Data.DataRow row in FilteredTable.Rows) {
                ExportTable.ImportRow(row);
            }
            
            FormatDateValues(false);
        }
        
        /// <summary>
        /// When convert is true, turns every DateTime column into a string column;
        /// DataColumn.DataType can only be changed while the table has no rows, which is why
        /// BuildExportTable calls this between Clone and ImportRow.
        /// </summary>
        internal void ConvertDateColumns(bool convert) {
            int q = 0;
            while ((q < ExportTable.Columns.Count)) {
                if (convert) {
                    if ((ExportTable.Columns[q].DataType == typeof(System.DateTime))) {
                        ExportTable.Columns[q].DataType = typeof(string);
                    }
                    
                }
                
                q = (q + 1);
            }
            
        }
        
        /// <summary>
        /// When format is true, rewrites the second column (index 1) of each row whose value is a
        /// string that DateTime.TryParse accepts under the current culture, using the main window's
        /// short date format; non-strings and unparseable text stay as they are. ExportTable must
        /// have at least two columns, otherwise ItemArray[1] throws.
        /// </summary>
        internal void FormatDateValues(bool format) {
            bool isText = default(bool);
            if (format) {
                int q = 0;
                while ((q < ExportTable.Rows.Count)) {
                    isText = ExportTable.Rows[q].ItemArray[1] is string;
                    
                    if (isText) {
                        string text = ((string)(ExportTable.Rows[q].ItemArray[1]));
                        System.DateTime date;
                        if ((System.DateTime.TryParse(text, out date) == true)) {
                            ExportTable.Rows[q].SetField(1, mainWindow.FormatDateShort(date));
                        }
                        
                    }
                    
                    q = (q + 1);
                }
                
            }
            
        }
        
        private void OnExportTypeChecked(object sender, System.Windows.RoutedEventArgs e) {
            // Every mode change starts from the full table in AvailableList with nothing selected.
            AvailableList.Items.Clear();
            SelectedList.Items.Clear();
            FillAvailableList(SourceTable);
            if (((lastCheckedRadio == ArchivePreviewRadio) 
                        || (lastCheckedRadio == BinaryExportRadio))) {
                SelectedList.Items.Clear();
            }
            
            if ((MoveAllForwardButton != null)) {
                MoveForwardButton.IsEnabled = true;
            }
            
            if ((MoveAllForwardButton != null)) {
                MoveAllForwardButton.IsEnabled = true;
            }
            
            // Archive and raw modes replace that list with the Datum-pinned layout; raw mode also
            // disables moving all columns, because it accepts only two.
            if (((sender == ArchivePreviewRadio) 
                        || (sender == BinaryExportRadio))) {
                AvailableList.Items.Clear();
                SelectedList.Items.Clear();
                if ((sender == BinaryExportRadio)) {
                    MoveAllForwardButton.IsEnabled = false;
                }
                
                LoadArchiveColumns();
            }
            
            // The cast requires this handler to be attached only to RadioButton controls.
            lastCheckedRadio = ((System.Windows.Controls.RadioButton)(sender));
        }
        
        /// <summary>
        /// Puts the Datum column, when the table has one, into SelectedList first, then lists every
        /// other column as available.
        /// </summary>
        private void LoadArchiveColumns() {
            int k = 0;
            while ((k < MetadataTable.Columns.Count)) {
                if ((MetadataTable.Columns[k].ColumnName == "Datum")) {
                    SelectedList.Items.Add(MetadataTable.Columns[k].ColumnName);
                }
                
                k = (k + 1);
            }
            
            FillAvailableList(MetadataTable);
            AvailableList.Items.Remove("Datum");
            AvailableList.SelectedIndex = 0;
        }
        
        private void OnExportClick(object sender, System.Windows.RoutedEventArgs e) {
            try {
                System.Globalization.CultureInfo culture = CalculatorApp.GetUiCulture();
#pragma warning disable 0219
                string decimalSeparator = culture.NumberFormat.NumberDecimalSeparator;
#pragma warning restore 0219
                // The folder is DataFolder plus the name from BuildFileName, a backslash, then
                // FileNamePrefix followed by the current time between double underscores; each
                // mode adds its own file name to it.
                string exportPath = ((mainWindow.DataFolder 
                            + (mainWindow.BuildFileName(TYPE_NAME_DT.Archive, mainWindow.ParameterTreeSource) 
                            + ("\\" 
                            + (FileNamePrefix + string.Format("__{0}__", mainWindow.FormatDateLong(System.DateTime.Now)))))));
                // Each mode is tested separately against its own radio; the spreadsheet mode goes
                // through the main window's report export with the Excel kind.
                if ((FirstExportRadio.IsChecked == true)) {
                    this.BuildExportTable();
                    ViewModes.PdfReportRequest excelRequest = default(ViewModes.PdfReportRequest);
                    excelRequest.Kind = ViewModes.ReadDialogKind.Excel;
                    mainWindow.ExportPdfReport(ExportTable, excelRequest, (exportPath + "\\Data.xlsx"), mainWindow.ParameterTreeSource);
                }
                
                if ((SecondExportRadio.IsChecked == true)) {
                    this.BuildExportTable();
                    Spire.DataExport.XLS.WorkSheet sheet = new Spire.DataExport.XLS.WorkSheet();
                    Spire.DataExport.XLS.CellExport cellExport = new Spire.DataExport.XLS.CellExport();
                    cellExport.AutoFitColWidth = true;
                    cellExport.DataFormats.CultureName = CalculatorApp.GetUiCulture().Name;
                    cellExport.SheetOptions.AggregateFormat.Font.Name = "Arial";
                    cellExport.SheetOptions.CustomDataFormat.Font.Name = "Arial";
                    cellExport.SheetOptions.DefaultFont.Name = "Arial";
                    cellExport.SheetOptions.FooterFormat.Font.Name = "Arial";
                    cellExport.SheetOptions.HeaderFormat.Font.Name = "Arial";
                    cellExport.SheetOptions.HyperlinkFormat.Font.Color = Spire.DataExport.XLS.CellColor.Blue;
                    cellExport.SheetOptions.HyperlinkFormat.Font.Name = "Arial";
                    cellExport.SheetOptions.HyperlinkFormat.Font.Underline = Spire.DataExport.XLS.XlsFontUnderline.Single;
                    cellExport.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
                    cellExport.Cells.Clear();
                    cellExport.GetDataParams += this.OnGetDataParams;
                    // Header cells are written into column 1 starting at row 1, one per line, with
                    // the row counter advancing after each cell.
                    ushort row = 1;
                    System.Collections.Generic.List<string> headerLines = mainWindow.BuildDeviceInfoLines(mainWindow.ParameterTreeSource);
                    headerLines.Add((CommonCore.Properties.Resources.sNazevZakaznika + mainWindow.ToolbarStateValue.kci));
                    headerLines.Add((CommonCore.Properties.Resources.sCisloZakaznika + mainWindow.ToolbarStateValue.kcj));
                    headerLines.Add((CommonCore.Properties.Resources.sTypPlynomeru + mainWindow.ToolbarStateValue.kck));
                    headerLines.Add((CommonCore.Properties.Resources.sPlynomerCislo + mainWindow.ToolbarStateValue.kcl));
                    headerLines.Add((CommonCore.Properties.Resources.sTypPristroje + mainWindow.ToolbarStateValue.kcm));
                    headerLines.Add((CommonCore.Properties.Resources.sVyrobniCisloPristroje + mainWindow.ToolbarStateValue.kcn));
                    // The blank entry leaves an empty row between the header lines and the data.
                    headerLines.Add("");
                    int i;
                    for (i = 0; (i < headerLines.Count); i = (i + 1)) {
                        Spire.DataExport.XLS.Cell cell = cellExport.AddString(1, row++, headerLines[i]);
                        cell.Format.Font.Bold = true;
                        sheet.Cells.Add(cell);
                    }
                    
                    // HeaderRows equals the header line count, so data starts right below the
                    // blank row; for example five device lines plus six toolbar lines plus the
                    // blank give 12.
                    sheet.HeaderRows = headerLines.Count;
                    // The sheet and the CSV both use the table returned by AppendUnitsToColumns,
                    // with its locale set to the UI culture.
                    System.Data.DataTable dataTable = mainWindow.AppendUnitsToColumns(ExportTable, mainWindow.ParameterTreeSource);
                    dataTable.Locale = CalculatorApp.GetUiCulture();
                    sheet.DataTable = dataTable;
                    sheet.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
                    sheet.StartDataCol = 0;
                    int column;
                    for (column = 0; (column < sheet.DataTable.Columns.Count); column = (column + 1)) {
                        // Every data column gets a fixed width of 25.
                        sheet.SetColumnWidth(System.Convert.ToUInt16(column), 25);
                    }
                    
                    cellExport.Sheets.Add(sheet);
                    cellExport.SaveToFile((exportPath + "\\Data.xls"));
                    // The CSV receives the same header lines and data table as the .xls file; only
                    // the .xls path is reported back to the user.
                    mainWindow.ExportToCsv(headerLines, sheet.DataTable, (exportPath + "\\Data.csv"));
                    mainWindow.NotifyExportResult((exportPath + "\\Data.xls"), CommonCore.Properties.Resources.sPrikazProveden);
                }
                
                // Text mode exports the table as adjusted by TrimColumnNames.
                if ((TextExportRadio.IsChecked == true)) {
                    BuildExportTable();

                    Spire.DataExport.TXT.TXTExport textExport = new Spire.DataExport.TXT.TXTExport();
                    textExport.DataFormats.CultureName = CalculatorApp.GetUiCulture().Name;
                    textExport.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
                    textExport.DataTable = mainWindow.TrimColumnNames(ExportTable);
                    textExport.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
                    // exportPath is reassigned to the full file path so the notification shows the
                    // file, not the folder.
                    exportPath = (exportPath + "\\solvitoT.txt");
                    textExport.SaveToFile(exportPath);

                    mainWindow.NotifyExportResult(exportPath, CommonCore.Properties.Resources.sPrikazProveden);
                }
                
                // The preview uses RebuildExportTable, which skips the date-column steps, and
                // opens a non-modal chart window that receives this window.
                if ((ArchivePreviewRadio.IsChecked == true)) {
                    this.RebuildExportTable();
                    ArchiveChartWindow preview = new ArchiveChartWindow(mainWindow, this);
                    preview.Show();
                }
                
                if ((BinaryExportRadio.IsChecked == true)) {
                    BuildExportTable();

                    // Raw mode passes an empty file path and the RawData kind to the same report
                    // export used for Excel.
                    ViewModes.PdfReportRequest rawRequest = default(ViewModes.PdfReportRequest);
                    rawRequest.Kind = ViewModes.ReadDialogKind.RawData;
                    mainWindow.ExportPdfReport(ExportTable, rawRequest, string.Empty, mainWindow.ParameterTreeSource);
                }
                
            }
            catch (System.Exception ex) {
                // Any failure in any mode ends here and is shown with the operation-error text in
                // front of the exception message.
                mainWindow.ShowErrorMessage((CommonCore.Properties.Resources.sChybaOperace + ex.Message));
            }
            
        }
        
        private void OnSizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
        }
        
        /// <summary>
        /// Same reorder, trim and import as BuildExportTable, but without the date-column steps;
        /// public so code holding this window can rebuild ExportTable from the current selection.
        /// </summary>
        public void RebuildExportTable() {
            FilteredTable.Clear();
            FilteredTable = SourceTable.Copy();
            int selectedCount = 0;
            int k = 0;
            while ((k < SelectedList.Items.Count)) {
                FilteredTable.Columns[SelectedList.Items[k].ToString()].SetOrdinal(k);
                selectedCount = (k + 1);
                k = (k + 1);
            }
            
            int q;
            for (q = 0; (q < FilteredTable.Columns.Count); q = (q + 1)) {
                while ((FilteredTable.Columns.Count != selectedCount)) {
                    FilteredTable.Columns.RemoveAt((FilteredTable.Columns.Count - 1));
                }
                
            }
            
            ExportTable = FilteredTable.Clone();
            foreach (System.Data.DataRow row in FilteredTable.Rows) {
                ExportTable.ImportRow(row);
            }
            
        }
        
        /// <summary>
        /// Runs for each cell during the Spire spreadsheet export and applies the format text from
        /// GetSettingOne only when the event reports column 1.
        /// </summary>
        private void OnGetDataParams(object sender, Spire.DataExport.EventArgs.DataParamsEventArgs e) {
            if ((e.Col == 1)) {
                e.FormatText = CalculatorApp.GetSettingOne();
            }
            
        }
    }
}
