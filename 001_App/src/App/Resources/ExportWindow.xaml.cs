/*
 * Lets the user pick and order the columns of an archive table and export them as a raw PDF
 * report, an Excel workbook with a CSV copy, a text file, a chart preview or a two-column database
 * report. The constructor fills the available list (ColumnsList) with the table's column names.
 * The add and remove handlers move names between that list and the picked list (SelectedList), and
 * the picked list's order becomes the export's column order. Changing the format radio resets both
 * lists, and in chart and report modes "Fecha" stays picked and cannot be removed. On export,
 * FilterSelectedColumns or PrepareExportTable rebuilds ExportTable from a fresh copy of
 * SourceTable, and mainWindow does most of the file and report writing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Spire.DataExport.EventArgs;
using Spire.DataExport.TXT;
using Spire.DataExport.XLS;
using Telves.Comms.Core;
using static Telves.Comms.Core.Drivers.ElgasII;
using Cell = Spire.DataExport.XLS.Cell;
using CellExport = Spire.DataExport.XLS.CellExport;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public sealed partial class ExportWindow : Window


        {


        /// <summary>
        /// SourceTable is never changed here. ResultTable is rebuilt from it on each export,
        /// ExportTable is the trimmed copy handed to the exporters, and ColumnTable supplies the
        /// names for the chart and report column lists.
        /// </summary>
        internal DataTable ResultTable, SourceTable, ColumnTable, ExportTable;
        private MainWindow mainWindow;
        /// <summary>
        /// The radio checked before the current one, so OnFormatChecked can tell whether the user
        /// is leaving chart or report mode.
        /// </summary>
        private RadioButton lastCheckedRadio;

        #region Private variables
        /// <summary>
        /// Title used in the exported file names
        /// </summary>
        internal string ReportTitle;
        internal string ExportFolder;
        internal Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure Archive;
        #endregion
        public void OnCommandExecuted(object k, ExecutedRoutedEventArgs q)
        {
        }

        public ExportWindow()
        {

            this.InitializeComponent();

        }

        /// <summary>
        /// The export of one archive table (as the Configuration program's ExportWindow, which
        /// ArchiveWindow3 opens the same way): the table is the source and the column list of
        /// the chart and report modes, a copy is the working result, the name titles the files.
        /// editable is taken as the archive window passes it; the export does not change the table.
        /// </summary>
        public ExportWindow(MainWindow owner, DataTable table, string name, bool editable, Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure archive)
            : this()
        {
            mainWindow = owner;
            SourceTable = table;
            // A working copy, so reordering and dropping columns for an export never touches the
            // caller's table.
            ResultTable = table.Copy();
            ColumnTable = table;
            ReportTitle = name;
            Archive = archive;
            mainWindow.ConfigureWindow(this);
            LoadColumns(SourceTable);
        }

        /// <summary>
        /// save datatable column in lisbox 
        /// </summary>
        /// <param name="k"> DataTable</param>
        private void LoadColumns(DataTable k)
        { 
            if (k != null)
            {
                foreach (DataColumn column in k.Columns)
                {
                    this.ColumnsList.Items.Add(column.ColumnName);
                }
            // Only a non-null table changes the list or its selection. The first name is
            // preselected so Add works without a click, since Add reads ColumnsList.SelectedItem.
            ColumnsList.SelectedIndex = 0;
            }
        }


        private void OnAddAllClick(object k, RoutedEventArgs q)
        { 
            // A ListBox must be in Multiple mode for SelectAll to work. It is set back to Single
            // at the end so later clicks select one name again.
            this.ColumnsList.SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
            this.ColumnsList.SelectAll();
            foreach (object item in ColumnsList.SelectedItems)
            {
                // Names are appended after any already picked, in the available list's current
                // order.
                this.SelectedList.Items.Add(item);
            }
            // The list is cleared only after SelectedItems has been enumerated, because clearing
            // it earlier would empty that collection.
            this.ColumnsList.Items.Clear();
            this.SelectedList.SelectedIndex = 0;
            this.ColumnsList.SelectionMode = System.Windows.Controls.SelectionMode.Single;
        }

        private void OnRemoveClick(object k, RoutedEventArgs q)
        {
            if (SelectedList.SelectedItem != null)
            {
                // Removing frees a slot, so Add is turned back on in case report mode disabled it
                // at two columns.
                if (ClearButton != null)
                {
                    this.AddButton.IsEnabled = true;
                }
                // In chart and report modes the date column "Fecha" must stay picked, so an
                // attempt to remove it is ignored.
                if ((PreviewRadio.IsChecked == true || DatabaseRadio.IsChecked == true) && (string)this.SelectedList.SelectedItem == "Fecha")
                {
                    return;
                }
                try
                {
                    if (SelectedList.Items.Count > 0)
                    {
                        // The name goes to the end of the available list, and the last step of
                        // this method selects it there.
                        this.ColumnsList.Items.Add(SelectedList.SelectedItem.ToString());
                        this.SelectedList.Items.Remove(SelectedList.SelectedItem);
                    }
                }
                catch (Exception ex)
                {
                    mainWindow.ShowStatusMessage(ex.Message);
                }
                // Reselects the first picked name so Remove can be pressed again without another
                // click.
                if (this.SelectedList.Items.Count > 0)
                {
                    this.SelectedList.SelectedIndex = 0;
                }
                this.ColumnsList.SelectedIndex = this.ColumnsList.Items.Count - 1;
            }
        }

        private void OnReloadClick(object k, RoutedEventArgs q)
        {
            if (ClearButton != null)
            {
                this.AddButton.IsEnabled = true;
            }
            this.ColumnsList.Items.Clear();
            this.SelectedList.Items.Clear();
            // Chart and report modes reload with only "Fecha" picked. Other modes reload every
            // column as available, with none picked.
            if (PreviewRadio.IsChecked == true || DatabaseRadio.IsChecked == true)
            {
                LoadChartColumns();
            }
            else
            {
                LoadColumns(SourceTable);
            }
        }
        /// <summary>
        /// filter the picked columns, to remove the non-desire columns
        /// </summary>
        private void FilterSelectedColumns()
        {
            // Each call starts again from SourceTable, so columns dropped on an earlier export
            // come back.
            ResultTable.Clear();
            ResultTable = SourceTable.Copy();
            int count = 0;
            // Moving each picked name to position i puts the picked columns first, in list order,
            // and pushes the rest behind them. For example, columns A,B,C,D with picks D,B become
            // D,A,B,C and then D,B,A,C, and count ends at 2.
            for (int i = 0; i < SelectedList.Items.Count; i++)
            {
                ResultTable.Columns[SelectedList.Items[i].ToString()].SetOrdinal(i);
                count = i + 1;
            }
            // Removing from the end until count columns remain drops exactly the unpicked ones,
            // which leaves D,B in the example. The while loop finishes on the first pass, so the
            // outer loop adds no further work. With no picks, count stays 0 and every column is
            // removed.
            for (int j = 0; j < ResultTable.Columns.Count; j++)
            {
                while (ResultTable.Columns.Count != count)
                {
                    ResultTable.Columns.RemoveAt(ResultTable.Columns.Count - 1);
                }

            }

            // Clone copies only the schema, so column types can still change here before any rows
            // are imported.
            ExportTable = ResultTable.Clone();
            // Both conversion passes are called with false, so they leave the table as it is, and
            // DateTime columns keep their type in the raw, Excel, text and report exports.
            ConvertDateColumns(false);
            foreach (DataRow row in ResultTable.Rows)
                ExportTable.ImportRow(row);
            FormatDateValues(false);
        }

        /// <summary>
        /// When k is true, turns every DateTime column into a string column. ADO.NET rejects a
        /// DataType change once a column holds data, so this call must come on the empty clone
        /// before rows are imported, which is the order FilterSelectedColumns uses.
        /// </summary>
        internal void ConvertDateColumns(bool k)
        {
            for (int q = 0; q < ExportTable.Columns.Count; q++)
            {
                if (k)
                    if (ExportTable.Columns[q].DataType == typeof(DateTime))
                        ExportTable.Columns[q].DataType = typeof(string);
            }
        }
        /// <summary>
        /// When k is true, rewrites the second column (index 1) of each row whose text parses as a
        /// date under the current culture into mainWindow's date format. Values that are not
        /// strings, or that do not parse, are kept. A column still typed DateTime fails the string
        /// check, so this pass only has an effect after ConvertDateColumns(true).
        /// </summary>
        internal void FormatDateValues(bool k)
        {
            if (k)
            {
                bool isText = false;

                for (int q = 0; q < ExportTable.Rows.Count; q++)
                {
                    isText = ExportTable.Rows[q].ItemArray[1] is string;
                    if (isText)
                    {
                        string text = (string)ExportTable.Rows[q].ItemArray[1];
                        DateTime dateResult;
                        bool flag = DateTime.TryParse(text, out dateResult);
                        if (flag)
                        {
                            ExportTable.Rows[q].SetField(1, this.mainWindow.FormatDate(dateResult));
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Every format change starts from the full available list with nothing picked. Chart and
        /// report modes then replace that with "Fecha" picked and the rest available.
        /// </summary>
        private void OnFormatChecked(object k, RoutedEventArgs q)
        {
            this.ColumnsList.Items.Clear();
            this.SelectedList.Items.Clear();
            this.LoadColumns(SourceTable);
            if (this.lastCheckedRadio == this.PreviewRadio || this.lastCheckedRadio == this.DatabaseRadio)
            {
                this.SelectedList.Items.Clear();
            }
            if (ClearButton != null)
            {
                this.AddButton.IsEnabled = true;
            }
            if (ClearButton != null)
            {
                this.ClearButton.IsEnabled = true;
            }
            if (k == this.PreviewRadio || k == this.DatabaseRadio)
            {
                this.ColumnsList.Items.Clear();
                this.SelectedList.Items.Clear();
                if (k == this.DatabaseRadio)
                {
                    // Report mode disables Clear while it is active, and any other radio turns it
                    // back on above.
                    this.ClearButton.IsEnabled = false;
                }
                this.LoadChartColumns();
            }
            // Stored last, so the next change still compares against the previous radio.
            this.lastCheckedRadio = ((RadioButton)k);
        }
        /// <summary>
        /// Puts "Fecha" into the picked list if ColumnTable has it, and every other column into the
        /// available list. A table without "Fecha" starts with nothing picked.
        /// </summary>
        private void LoadChartColumns()
        {
            for (int k = 0; k < ColumnTable.Columns.Count; k++)
            {
                if (this.ColumnTable.Columns[k].ColumnName == "Fecha")
                {
                    this.SelectedList.Items.Add(this.ColumnTable.Columns[k].ColumnName);
                }
            }
            this.LoadColumns(ColumnTable);
            this.ColumnsList.Items.Remove("Fecha");
            this.ColumnsList.SelectedIndex = 0;
        }

        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Export stays enabled only while at least one column is picked, or two in chart and
        /// report modes.
        /// </summary>
        private void OnSelectedListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedList.Items.Count > 0 && !((PreviewRadio.IsChecked == true || DatabaseRadio.IsChecked == true) && SelectedList.Items.Count < 2))
            {
                this.ExportButton.IsEnabled = true;
            }
            else
            {
                this.ExportButton.IsEnabled = false;
            }
        }

        #region Export report buttons  

        private void OnExportClick(object k, RoutedEventArgs q)
        {
            try
            {
                // The file base name is the active version and the station name concatenated, then
                // "_", the report title, and the current time as
                // day-month-year_hour-minute-second. Each format adds its own extension or suffix.
                string fileName = this.mainWindow.ActiveVersion +
                                this.mainWindow.BuildStationName((TYPE_NAME_DT)3, this.mainWindow.activeTree) + "_" + this.ReportTitle + string.Format("{0:dd-MM-yyyy_HH-mm-ss}", DateTime.Now);

                if (RawRadio.IsChecked == true)
                {
                    // Each format block rebuilds ExportTable itself, so the picked list at the
                    // moment of the click decides the columns.
                    this.FilterSelectedColumns();
                    ConfigTables.MenuEntry rawOptions = default(ConfigTables.MenuEntry);
                    rawOptions.Row = ConfigTables.OptionFlag.Raw;
                    // The raw PDF name gets a suffix from ResourceLookup rather than a literal
                    // extension.
                    this.mainWindow.ExportReportToPdf(this.ExportTable, rawOptions, fileName + ResourceLookup.jl(1752816953), mainWindow.activeTree);
                }
                #region CSV
                // This branch writes both a .xls workbook and a .csv copy with the same header
                // lines, but reports only the .xls file as saved.
                if (ExcelRadio.IsChecked == true)
                {
                    this.FilterSelectedColumns();
                    CellExport cellExport = new CellExport();
                    cellExport.AutoFitColWidth = true;
                    cellExport.DataFormats.CultureName = this.mainWindow.Culture.Name;
                    cellExport.SheetOptions.AggregateFormat.Font.Name = "Segoe UI";
                    cellExport.SheetOptions.CustomDataFormat.Font.Name = "Segoe UI";
                    cellExport.SheetOptions.DefaultFont.Name = "Segoe UI";
                    cellExport.SheetOptions.FooterFormat.Font.Name = "Segoe UI";
                    cellExport.SheetOptions.HeaderFormat.Font.Name = "Segoe UI";
                    cellExport.SheetOptions.HyperlinkFormat.Font.Color = (CellColor)13;
                    cellExport.SheetOptions.HyperlinkFormat.Font.Name = "Segoe UI";
                    cellExport.SheetOptions.HyperlinkFormat.Font.Underline = XlsFontUnderline.Single;
                    cellExport.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
                    cellExport.Cells.Clear();
                    // Hooks OnGetDataParams, which overrides the format text of one column.
                    cellExport.GetDataParams += new Spire.DataExport.Delegates.DataParamsEventHandler(this.OnGetDataParams);
                    WorkSheet sheet = new WorkSheet();
                    // Header text goes into column 1 from row 1 downward, one bold cell per line.
                    // HeaderRows then tells the sheet how many rows the header takes before the
                    // data.
                    ushort row = 1;
                    List<string> headerLines = this.mainWindow.BuildReportHeader(this.mainWindow.activeTree);

                    headerLines.Add(Strings.Label084 + this.mainWindow.ViewSettingsState.dbAnlage1_4);
                    headerLines.Add(Strings.Text044 + this.mainWindow.ViewSettingsState.dbAnlage5_6);
                    headerLines.Add(global::App.Resources.Resources.LocalizedText091 + this.mainWindow.ViewSettingsState.MaximalniPocetKruhu);
                    headerLines.Add(AppResources.LocalizedString1752771750 + this.mainWindow.ViewSettingsState.ProvozniTlak);
                    headerLines.Add(global::App.Resources.Resources.LocalizedText093 + this.mainWindow.ViewSettingsState.DatumPrvniZkoušky);
                    headerLines.Add(AppResources.Text06 + this.mainWindow.ViewSettingsState.VyrobniCislo);
                    // The blank line separates the header block from the data.
                    headerLines.Add(string.Empty);
                    for (int l = 0; l < headerLines.Count; l++)
                    {
                        Cell cell = cellExport.AddString(1, row++, headerLines[l]);
                        cell.Format.Font.Bold = true;
                        sheet.Cells.Add(cell);
                    }
                    sheet.HeaderRows = headerLines.Count;
                    // Both the workbook and the CSV receive the table returned by
                    // AppendUnitsToColumns, not ExportTable itself.
                    DataTable dataTable = mainWindow.AppendUnitsToColumns(ExportTable, mainWindow.activeTree);
                    dataTable.Locale = mainWindow.Culture;
                    sheet.DataTable = dataTable;
                    sheet.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
                    sheet.StartDataCol = 0;
                    for (int i = 0; i < sheet.DataTable.Columns.Count; i++)
                    {
                        sheet.SetColumnWidth(Convert.ToUInt16(i), 25);
                    }
                    cellExport.Sheets.Add(sheet);
                    cellExport.SaveToFile((fileName + ".xls"));
                    mainWindow.ExportTableToFile(headerLines, sheet.DataTable, fileName + ".csv");
                    mainWindow.NotifyFileSaved(fileName + ".xls", AppResources.LocalizedString1752771303());
                }
                #endregion
                if (TextRadio.IsChecked == true)
                {
                    this.FilterSelectedColumns();
                    TXTExport textExport = new TXTExport();
                    textExport.DataFormats.CultureName = mainWindow.Culture.Name;
                    textExport.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
                    // Column names pass through TrimColumnNames, and unlike the Excel branch no
                    // header lines are written.
                    textExport.DataTable = mainWindow.TrimColumnNames(ExportTable);
                    textExport.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
                    // fileName now carries the extension, so the notification names the actual
                    // file.
                    fileName += ".txt";
                    textExport.SaveToFile(fileName);
                    mainWindow.NotifyFileSaved(fileName, AppResources.LocalizedString1752771303());
                }
                if (this.PreviewRadio.IsChecked == true)
                {
                    // Preview uses PrepareExportTable, which filters the columns without calling
                    // the date conversion methods, and hands this window to ChartWindow.
                    this.PrepareExportTable();
                    ChartWindow chartWindow = new ChartWindow(this.mainWindow, this);
                    chartWindow.Show();
                }
                if (this.DatabaseRadio.IsChecked == true)
                {
                    this.FilterSelectedColumns();
                    ConfigTables.MenuEntry reportOptions = default(ConfigTables.MenuEntry);
                    reportOptions.Row = ConfigTables.OptionFlag.Database;
                    // The report path is given an empty file name, unlike the raw PDF export.
                    this.mainWindow.ExportReportToPdf(this.ExportTable, reportOptions, string.Empty, mainWindow.activeTree);
                }
            }
            catch (Exception ex)
            {
                // A failure in any format, including a file write, ends here as one error message,
                // and the format blocks after the failing one are not run.
                mainWindow.ShowError(Strings.Message036() + ex.Message);
            }
        }
        /// <summary>
        /// Does the same reorder-and-trim as FilterSelectedColumns (see the example there) but
        /// copies the rows without calling the date conversion methods. It is public, so it can be
        /// called from outside this window.
        /// </summary>
        public void PrepareExportTable()
        {
            this.ResultTable.Clear();
                this.ResultTable = this.SourceTable.Copy();
                int count = 0;
                for (int i = 0; i < this.SelectedList.Items.Count; i++)
                {
                    this.ResultTable.Columns[this.SelectedList.Items[i].ToString()].SetOrdinal(i);
                    count = i + 1;
                }
            for (int j = 0; j < ResultTable.Columns.Count; j++)
            {
                    while (this.ResultTable.Columns.Count != count)
                    {
                        this.ResultTable.Columns.RemoveAt(this.ResultTable.Columns.Count - 1);
                    }
                }
                this.ExportTable = this.ResultTable.Clone();
                foreach (DataRow row in this.ResultTable.Rows)
                    this.ExportTable.ImportRow(row);
        }
        /// <summary>
        /// For the column the exporter numbers 1, replaces the cell's format text with
        /// MainApplication.GetPrimaryValue(). Other columns keep their default format.
        /// </summary>
        private void OnGetDataParams(object k, DataParamsEventArgs q)
        {
            if (q.Col == 1)
            {
                q.FormatText = MainApplication.GetPrimaryValue();
            }
        }

        #endregion

#region  RadioButtons + Buttons Right - Left    

        private void OnAddButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Export is enabled first and then turned off again below when chart or report
                // mode still has fewer than two picks.
                this.ExportButton.IsEnabled = true;
                if (ColumnsList.Items.Count > 0)
                {
                    // With nothing selected in the available list, SelectedItem is null and this
                    // line throws. The catch shows the message in the status area, and no name
                    // moves.
                    this.SelectedList.Items.Add(ColumnsList.SelectedItem.ToString());
                    this.ColumnsList.Items.Remove(ColumnsList.SelectedItem);
                    // Report mode takes at most two columns ("Fecha" plus one), so Add is disabled
                    // once two are picked.
                    if (DatabaseRadio.IsChecked == true && SelectedList.Items.Count == 2)
                    {
                        this.AddButton.IsEnabled = false;
                    }
                    if ((PreviewRadio.IsChecked == true || DatabaseRadio.IsChecked == true) && SelectedList.Items.Count < 2)
                    {
                        this.ExportButton.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                mainWindow.ShowStatusMessage(ex.Message);
            }
            // Reselects the first available name and the newest pick so repeated Add clicks keep
            // working.
            if (this.ColumnsList.Items.Count > 0)
            {
                this.ColumnsList.SelectedIndex = 0;
            }
            this.SelectedList.SelectedIndex = this.SelectedList.Items.Count - 1;
        }

        private void OnRemoveAllClick(object sender, RoutedEventArgs e)
        {
            if (ClearButton != null)
            {
                this.AddButton.IsEnabled = true;
            }
            // Chart and report modes reset to "Fecha" alone instead of emptying the picked list,
            // so the date column stays picked.
            if (PreviewRadio.IsChecked == true || DatabaseRadio.IsChecked == true)
            {
                this.ColumnsList.Items.Clear();
                this.SelectedList.Items.Clear();
                this.LoadChartColumns();
            }
            else
            {
                // As in OnAddAllClick, Multiple mode is needed for SelectAll and is restored
                // afterwards; names return to the end of the available list.
                this.SelectedList.SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
                this.SelectedList.SelectAll();
                foreach (object item in SelectedList.SelectedItems)
                {
                    this.ColumnsList.Items.Add(item);
                }
                this.SelectedList.Items.Clear();
                this.ColumnsList.SelectedIndex = 0;
                this.SelectedList.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            }
        }

#endregion
    }
}
