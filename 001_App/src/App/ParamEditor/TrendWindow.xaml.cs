/*
 * Shows a device's actual values in an editable grid, charts each node's value over successive
 * reads, and exports the values as a spreadsheet, a text file or a chart PDF. The first
 * constructor takes a live structure, snapshots its table into BaseTable, builds one line series
 * per node and hosts a TimerControl; the second loads a saved record from a stream and fills only
 * the grid. RunRefreshAsync reads the device again when its sender is refreshButton, rebinds the
 * grid, appends a SummaryTable row and chart points, and hands over to LoadDataAsync when the
 * parameter CRC changes or the reply cannot be parsed. A committed cell edit, once confirmed, goes
 * back through RunRefreshAsync with applyValueButton as sender to write the value to the device.
 * The code treats grid row index, series index and node index in structure.Nodes as the same
 * number, and SummaryTable columns are found by node Mark.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using Spire.DataExport.TXT;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;

using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor
{
    public sealed partial class TrendWindow : Window
    {
        /// <summary>
        /// Current grid data; LoadStructure replaces it with a new table on every call, so the grid
        /// binding follows the latest read.
        /// </summary>
        public DataTable SourceTable;

        /// <summary>
        /// Filled by RunRefreshAsync with one row per timed read: the time in column 0, then one
        /// text column per node, named by its Mark.
        /// </summary>
        public DataTable SummaryTable;

        /// <summary>
        /// Copy of the rows as they were when the live window opened; the table export compares
        /// current values against it.
        /// </summary>
        public DataTable BaseTable = new DataTable();

        /// <summary>
        /// Latest structure from the device; RunRefreshAsync swaps it for each new read before
        /// rebinding.
        /// </summary>
        private ActualStructure structure;

        /// <summary>
        /// Parameter CRC at open; a later read with a different CRC rebuilds the whole window
        /// through LoadDataAsync.
        /// </summary>
        private ushort parameterCrc;

        public AppConstants.ActionCode currentAction;

        private MainWindow mainWindow;

        private ChartControl chart = new ChartControl();

        private XYDiagram2D diagram = new XYDiagram2D();

        private List<LineSeries2D> seriesList = new List<LineSeries2D>();

        /// <summary>
        /// Grid row whose series is shown; -1 means not chosen yet, and SyncSelectedRow then picks
        /// a default row.
        /// </summary>
        internal int selectedRow = -1;

        /// <summary>
        /// Value parsed from the last valid cell edit; this is what the applyValueButton path
        /// writes to the device.
        /// </summary>
        public double editedValue;

        /// <summary>
        /// Cell text of the selected row's value column when it was selected, put back when the
        /// user declines a write.
        /// </summary>
        public double originalValue;

        /// <summary>
        /// True only while the edit in progress came from a text box, so OnRowEditEnding asks for
        /// confirmation only after a value edit.
        /// </summary>
        private bool valueEdited;

        private DataTable exportTable = new DataTable();

        internal DateTime recordTime;

        /// <summary>
        /// Local clock time of the last load, kept next to recordTime, which holds the device's own
        /// record time.
        /// </summary>
        internal DateTime loadedAt;

        public bool isFirstLoad;

        /// <summary>
        /// Set by OnRefreshClick and reset in RunRefreshAsync's finally, so it marks only a refresh
        /// started by the button click.
        /// </summary>
        public bool refreshRequested;

        /// <summary>
        /// Live window: the grid is editable (the action column is visible) and the chart, summary
        /// table and refresh timer are built here.
        /// </summary>
        public TrendWindow(MainWindow owner, ActualStructure actualStructure)
        {
            InitializeComponent();
            mainWindow = owner;
            actionColumn.Visibility = Visibility.Visible;
            structure = actualStructure;
            parameterCrc = structure.ActualInformation.CRCParametru;
            loadedAt = System.DateTime.Now;
            recordTime = structure.ActualInformation.Cas.GetDateTime();
            // Passing true picks the default row right away, before the chart series exist.
            LoadStructure(structure, true);
            // Clone copies only the schema, so the rows are copied one by one; LoadStructure later
            // assigns a new SourceTable, leaving this snapshot unchanged.
            BaseTable = SourceTable.Clone();
            foreach (DataRow sourceRow in SourceTable.Rows)
            {
                DataRow copiedRow = BaseTable.NewRow();
                copiedRow.ItemArray = sourceRow.ItemArray;
                BaseTable.Rows.Add(copiedRow);
            }
            currentAction = AppConstants.ActionCode.InstantValues;
            chart.Diagram = diagram;
            // One series per node, in node order, so AppendChartPoints and OnSelectionChanged can
            // reach a node's series by its index.
            for (int nodeIndex = 0; nodeIndex < structure.Nodes.Count; nodeIndex++)
            {
                LineSeries2D lineSeries = new LineSeries2D();
                // Qualitative arguments put each read time on the axis as its own category, evenly
                // spaced whatever the gap between reads.
                lineSeries.ArgumentScaleType = ScaleType.Qualitative;
                // All series start unchecked; OnSelectionChanged later checks only the selected
                // row's series.
                lineSeries.CheckedInLegend = false;
                seriesList.Add(lineSeries);
            }
            for(int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
            {
                diagram.Series.Add(seriesList[seriesIndex]);
            }
            AxisX2D axisX = diagram.ActualAxisX;
            AxisTitle axisXTitle = new AxisTitle();
            axisXTitle.Content = CommonCore.Properties.Resources.sCas;
            axisXTitle.FontSize = 22;
            axisX.Title = axisXTitle;
            AxisY2D axisY = diagram.ActualAxisY;
            AxisTitle axisYTitle = new AxisTitle();
            axisYTitle.Content = CommonCore.Properties.Resources.sHodnoty;
			axisYTitle.FontSize = 22;
            axisY.Title = axisYTitle;
            ChartHelpers.EnableNavigation(chart, diagram);
            ChartHelpers.ConfigureLegend(chart);
            ChartHelpers.AddChartTitle(chart, CommonCore.Properties.Resources.sOkamH);
            ChartHelpers.ShowAxisZeroLevel((chart.Diagram as XYDiagram2D).ActualAxisY);
            ThemeManager.SetThemeName(chartHost, StringLookup.Get(-787202178));
            chartHost.Content = chart;
            // Called again now that the chart is set up; selectedRow is already chosen, so this
            // keeps the grid's selection in step with it.
            SyncSelectedRow();
            // SummaryTable starts with no rows; each timed refresh adds one.
            BuildSummaryColumns();
            hourlyRadio.IsChecked = true;

            DateTime readTime = structure.ActualInformation.Cas.GetDateTime();
            timeLabel.Content = mainWindow.FormatShortDate(readTime);
            // RunRefreshAsync casts optionsHost.Content to TimerControl on every call, so this
            // content must stay a TimerControl for the live window.
            optionsHost.Content = new TimerControl(mainWindow, AppConstants.SourceKind.InstantValues);
            showSeriesCheck.IsChecked = true;
        }

        /// <summary>
        /// Read-only view of a saved record: the action column is hidden, and no chart series,
        /// SummaryTable or TimerControl are built, so only the grid and title are filled.
        /// </summary>
        public TrendWindow(MemoryStream stream, MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
            actionColumn.Visibility = Visibility.Collapsed;
            currentAction = AppConstants.ActionCode.InstantValues;
            ContentDT content = new ContentDT(stream, true);
            structure = PARAM.CreateActualStructureFromContentDT(content, false);
            LoadStructure(structure, true);
            // The title gets the record's own time, taken from the stream's structure.
            Title += StringLookup.Get(-787202224) + mainWindow.FormatShortDate(structure.ActualInformation.Cas.GetDateTime());
        }

        /// <summary>
        /// Keeps selectedRow and the grid selection in step without letting OnSelectionChanged
        /// clear the chart.
        /// </summary>
        internal void SyncSelectedRow()
        {
            // With no row chosen yet, the first analog node whose Jednotky contains any of four
            // looked-up texts becomes the default; if none matches, selectedRow stays -1 and the
            // grid is left with no selection.
            if (selectedRow == -1)
            {
                for (int nodeIndex = 0; nodeIndex < structure.Nodes.Count; nodeIndex++)
                {
                    if (structure.Nodes[nodeIndex].Velicina.Typ == Telves.Comms.Core.Enums.TYP.TYP3_ANALOG && (((ANALOGDATA)structure.Nodes[nodeIndex].Velicina).Jednotky.Contains(StringLookup.Get(-787202210)) || ((ANALOGDATA)structure.Nodes[nodeIndex].Velicina).Jednotky.Contains(StringLookup.Get(-787202234)) || ((ANALOGDATA)structure.Nodes[nodeIndex].Velicina).Jednotky.Contains(StringLookup.Get(-787202226)) || ((ANALOGDATA)structure.Nodes[nodeIndex].Velicina).Jednotky.Contains(StringLookup.Get(-787202250))))
                    {
                        selectedRow = nodeIndex;
                        break;
                    }
                }
            }
            else
            {
                // Once a row is chosen, a grid selection wins; with none, the earlier selectedRow
                // is restored.
                if (valuesGrid.SelectedIndex != -1)
                {
                    selectedRow = valuesGrid.SelectedIndex;
                }
            }
            // The handler is detached while SelectedIndex is set, because OnSelectionChanged would
            // otherwise clear every series.
            valuesGrid.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
            valuesGrid.SelectedIndex = selectedRow;
            valuesGrid.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
        }

        /// <summary>
        /// Node Marks become column names, so two nodes with the same Mark make DataTable throw a
        /// DuplicateNameException here.
        /// </summary>
        internal void BuildSummaryColumns()
        {
            SummaryTable = new DataTable();
            SummaryTable.Columns.Add(CommonCore.Properties.Resources.sCas, typeof(string));
            for (int nodeIndex = 0; nodeIndex < structure.Nodes.Count; nodeIndex++)
            {
                SummaryTable.Columns.Add(new DataColumn(structure.Nodes[nodeIndex].Mark, typeof(string)));
            }
        }

        /// <summary>
        /// Rebinding the grid to a new table can drop its selection, which is why RunRefreshAsync
        /// passes false and OnSelectionChanged falls back to selectedRow.
        /// </summary>
        public void LoadStructure(ActualStructure actualStructure, bool syncSelection)
        {
            SourceTable = actualStructure.TotDataTable();
            valuesGrid.ItemsSource = SourceTable.DefaultView;
            if (syncSelection)
            {
                SyncSelectedRow();
            }
        }

        public void HandlePrintCommand(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void HandleCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Marks the refresh as user-started, so the device read in RunRefreshAsync gets true as
        /// its second argument even in primary mode.
        /// </summary>
        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            refreshRequested = true;
            RunRefreshAsync(sender, AppConstants.ActionCode.ReadValues, false, true);
        }

        /// <summary>
        /// Runs one of two device actions, chosen by sender: refreshButton reads and records
        /// values, applyValueButton writes editedValue. All errors are handed to mainWindow, and
        /// the finally block always clears refreshRequested and turns the timer control back on,
        /// even after a return or a failure.
        /// </summary>
        internal async void RunRefreshAsync(object sender, AppConstants.ActionCode action, bool showDialog, bool forceReload)
        {
            try
            {
                try
                {
                    if (sender == refreshButton)
                    {
                        // Nothing is read unless one of the two timer radios is checked.
                        if (((TimerControl)optionsHost.Content).PrimaryRadio.IsChecked == true || ((TimerControl)optionsHost.Content).SecondaryRadio.IsChecked == true)
                        {
                            DateTime time = System.DateTime.Now;
                            ((TimerControl)optionsHost.Content).IsActive = false;
                            object[] readArgs = new object[2];
                            readArgs[0] = mainWindow.CurrentNode;
                            readArgs[1] = true;
                            // The second read argument is false only in primary mode when the call
                            // did not come from OnRefreshClick.
                            if (((TimerControl)optionsHost.Content).PrimaryRadio.IsChecked == true && !refreshRequested)
                            {
                                readArgs[1] = false;
                            }
                            structReadData readResult = await mainWindow.ExecuteDeviceOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELGASRD, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.SCRD_EEPARAMETR, readArgs);
                            // With isFirstLoad false the reply is parsed here; a changed CRC
                            // rebuilds the window and stops, and a parse failure also rebuilds the
                            // window but then continues on this instance.
                            if (!isFirstLoad)
                            {
                                try
                                {
                                    readResult.souborDT.treeStructure = mainWindow.CurrentNode;
                                    structure = PARAM.CreateActualStructureFromContentDT(readResult.souborDT, false);
                                    if (parameterCrc != structure.ActualInformation.CRCParametru)
                                    {
                                        await LoadDataAsync();
                                        return;
                                    }
                                }
                                catch (Exception)
                                {
                                    await LoadDataAsync();
                                }
                            }
                            else
                            {
                                await LoadDataAsync();
                            }
                            // The grid is rebound from the new structure while the current
                            // selection is kept.
                            LoadStructure(structure, false);
                            try
                            {
                                // The device's record time replaces the local time taken before
                                // the read, and it becomes the chart argument for both modes.
                                time = structure.ActualInformation.Cas.GetDateTime();
                                recordTime = time;
                                loadedAt = System.DateTime.Now;
                                if (((TimerControl)optionsHost.Content).PrimaryRadio.IsChecked == true)
                                {
                                    timeLabel.Content = mainWindow.FormatShortDate(time);
                                    // Primary mode stamps the new summary row with the record time
                                    // as text; every node's value goes in its Mark column, so an
                                    // unknown Mark throws and is reported by the catch below.
                                    SummaryTable.Rows.Add(SummaryTable.NewRow());
                                    for (int e = 0; e < structure.Nodes.Count; e++)
                                    {
                                        SummaryTable.Rows[SummaryTable.Rows.Count - 1][0] = structure.ActualInformation.Cas.ToString(string.Empty);
                                        SummaryTable.Rows[SummaryTable.Rows.Count - 1][structure.Nodes[e].Mark] = structure.Nodes[e].Value.ToString();
                                    }
                                }
                                // Secondary mode adds its own row stamped with the local clock
                                // instead of the record time.
                                if (((TimerControl)optionsHost.Content).SecondaryRadio.IsChecked == true)
                                {
                                    timeLabel.Content = mainWindow.FormatShortDate(time);
                                    SummaryTable.Rows.Add(SummaryTable.NewRow());
                                    for (int e = 0; e < structure.Nodes.Count; e++)
                                    {
                                        SummaryTable.Rows[SummaryTable.Rows.Count - 1][0] = System.DateTime.Now.ToString();
                                        SummaryTable.Rows[SummaryTable.Rows.Count - 1][structure.Nodes[e].Mark] = structure.Nodes[e].Value.ToString();
                                    }
                                }
                                // Chart points are appended after the summary row, with the same
                                // device time for every node.
                                AppendChartPoints(structure, time);
                            }
                            catch (Exception exc)
                            {
                                mainWindow.ShowError(exc.ToString());
                            }
                        }
                    }
                    // The write path needs a selected row; with none, the cast below fails and the
                    // exception goes to HandleNackError.
                    if (sender == applyValueButton)
                    {
                        // Column 7 of the selected row holds the node's type and number, which
                        // select the node structure to be written.
                        ActualNodeStructure nodeStructure = PARAM.GetActualNodeStructure(structure.Nodes, ((valuesGrid.SelectedItem as DataRowView).Row.ItemArray[7] as OBJEKTCISLODATA).Typ, ((valuesGrid.SelectedItem as DataRowView).Row.ItemArray[7] as OBJEKTCISLODATA).Cislo);
                        object[] writeArgs = { nodeStructure, editedValue, ActualValueSetup.TYPEVALUE.FORMAT_VALUE };
                        await mainWindow.ExecuteDeviceOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELGASRD_RD, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.SCRD_NULL, writeArgs);
                    }
                }
                catch (Exception exc)
                {
                    mainWindow.HandleNackError(exc, true);
                }
            }
            finally
            {
                refreshRequested = false;
                ((TimerControl)optionsHost.Content).IsActive = true;
            }
        }

        /// <summary>
        /// Adds one point per node to the series of the same index, so the structure must have no
        /// more nodes than there were series at construction. Values are rounded to three places:
        /// 12.34567 becomes 12.346. Each series name is rebuilt from the node's Name and Mark on
        /// every call.
        /// </summary>
        internal void AppendChartPoints(ActualStructure actualStructure, DateTime time)
        {
            for (int e = 0; e < actualStructure.Nodes.Count; e++)
            {
                seriesList[e].Points.Add(new SeriesPoint(time, System.Math.Round(Convert.ToDouble(actualStructure.Nodes[e].Value), 3)));
                seriesList[e].DisplayName = actualStructure.Nodes[e].Name + StringLookup.Get(-787202242) + actualStructure.Nodes[e].Mark;
            }
        }

        /// <summary>
        /// Replaces this window's tab with a new TrendWindow built from a fresh ELGAS_IDEN_DT read.
        /// After a CRC change the caller stops; on its other paths it keeps running on this old
        /// instance, so its later steps act on the old window.
        /// </summary>
        internal async Task LoadDataAsync()
        {
            // The active run and the current tab are dropped before the identification read, so
            // the new window opens in a fresh tab.
            mainWindow.ReleaseActiveRun();
            mainWindow.RemoveTabByName(mainWindow.GetTabTitle(AppConstants.ActionCode.InstantValues));
            structReadData readResult = await mainWindow.ExecuteDeviceOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELGAS_IDEN_DT, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.SCRD_NULL, null);
            mainWindow.AlarmsPage = new TrendWindow(mainWindow, PARAM.CreateActualStructureFromContentDT(readResult.souborDT, false));
            mainWindow.OpenTab(AppConstants.ActionCode.InstantValues, mainWindow.AlarmsPage);
            isFirstLoad = false;
            mainWindow.ShowMessage(CommonCore.Properties.Resources.sInicializace + StringLookup.Get(-787202185) + CommonCore.Properties.Resources.sOkamH);
        }

        /// <summary>
        /// Runs after OnCellEditEnding: a confirmed commit writes editedValue to the device; a
        /// declined one puts originalValue back into column 2.
        /// </summary>
        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && valueEdited)
            {
                if (mainWindow.AskUserConfirmation(CommonCore.Properties.Resources.sZapis + StringLookup.Get(-787202267) + CommonCore.Properties.Resources.sPokracovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.OK)
                {
                    RunRefreshAsync(applyValueButton, AppConstants.ActionCode.ReadValues, false, true);
                }
                else
                {
                    (valuesGrid.SelectedItem as DataRowView).Row.SetField(2, originalValue);
                }
                // The value column is locked again on either answer, so the next edit has to start
                // from OnEditValueClick.
                editableValueColumn.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Only a text box editor counts as a value edit; other editors clear valueEdited so
        /// OnRowEditEnding asks nothing.
        /// </summary>
        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditingElement is System.Windows.Controls.TextBox)
            {
                valueEdited = true;
                // A commit of text that is no number keeps the cell in editing, so no earlier
                // editedValue is written.
                if (!mainWindow.ValidateTextBox(e.EditingElement as TextBox, AppConstants.FieldRole.NumericValue).IsInvalid)
                {
                    // On valid text the parsed number becomes editedValue, which is then written
                    // into column 2 of the selected row.
                    editedValue = (double)mainWindow.ValidateTextBox(e.EditingElement as TextBox, AppConstants.FieldRole.NumericValue).Value;
                }
                else if (e.EditAction == DataGridEditAction.Commit)
                {
                    e.Cancel = true;
                    return;
                }
                (valuesGrid.SelectedItem as DataRowView).Row.SetField(2, editedValue);
            }
            else
            {
                valueEdited = false;
            }
        }

        /// <summary>
        /// Only the new row's series stays checked in the legend (the chosen one when a refresh's
        /// rebind left no row selected). Changing rows clears all series
        /// so the chart restarts, and it keeps the cell text as originalValue for a cancelled
        /// write. A failed parse leaves originalValue at 0.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Checks the series whose index matches the grid selection, or selectedRow when the
            // grid has none.
            for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
            {
                seriesList[seriesIndex].CheckedInLegend = seriesIndex == (valuesGrid.SelectedIndex != -1 ? valuesGrid.SelectedIndex : selectedRow);
            }
            if (valuesGrid.SelectedItem != null)
            {
                selectedRow = valuesGrid.SelectedIndex;
                OnClearChartClick(valuesGrid, null);
                double.TryParse((valuesGrid.SelectedItem as DataRowView).Row.ItemArray[2].ToString(), out originalValue);
            }
        }

        /// <summary>
        /// The checked view radio picks the table to export and the sender button picks the format;
        /// any failure ends as an error message instead of a file.
        /// </summary>
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                exportTable.Clear();
                // The hourly view exports the current grid data with only its first six columns
                // kept.
                if (hourlyRadio.IsChecked == true)
                {
                    exportTable = SourceTable.Copy();
                    for (int columnIndex = 0; columnIndex < exportTable.Columns.Count; columnIndex++)
                    {
                        for (; exportTable.Columns.Count != 6;)
                        {
                            exportTable.Columns.RemoveAt(exportTable.Columns.Count - 1);
                        }
                    }
                }
                // The daily view exports the timed-read history as it is.
                if (dailyRadio.IsChecked == true)
                {
                    exportTable = SummaryTable.Copy();
                }
                // The table view starts from the snapshot taken at open and adds a column filled
                // from the current grid, row by row; this requires SourceTable to have at least as
                // many rows as BaseTable, in the same order.
                if (tableRadio.IsChecked == true)
                {
                    exportTable = BaseTable.Copy();
                    exportTable.Columns.Add(StringLookup.Get(-787202280), SourceTable.Columns[StringLookup.Get(-787202260)].DataType);
                    for (int rowIndex = 0; rowIndex < exportTable.Rows.Count; rowIndex++)
                    {
                        exportTable.Rows[rowIndex][StringLookup.Get(-787202280)] = SourceTable.Rows[rowIndex][StringLookup.Get(-787202260)];
                    }
                    // A difference column and an average column are added with the same data type
                    // as the compared column.
                    exportTable.Columns.Add(StringLookup.Get(-787202290), SourceTable.Columns[StringLookup.Get(-787202260)].DataType);
                    exportTable.Columns.Add(StringLookup.Get(-787202051), SourceTable.Columns[StringLookup.Get(-787202260)].DataType);
                    for (int rowIndex = 0; rowIndex < exportTable.Rows.Count; rowIndex++)
                    {
                        try
                        {
                            // The difference is current minus snapshot, rounded to four places:
                            // 12.5 now against 10.25 at open gives 2.25. The average uses this
                            // row's text in another column as a SummaryTable column name. A row
                            // that fails to parse keeps both cells empty.
                            exportTable.Rows[rowIndex][StringLookup.Get(-787202290)] = System.Math.Round((Convert.ToDouble(exportTable.Rows[rowIndex][StringLookup.Get(-787202280)].ToString()) - Convert.ToDouble(exportTable.Rows[rowIndex][StringLookup.Get(-787202260)].ToString())), 4).ToString();
                            exportTable.Rows[rowIndex][StringLookup.Get(-787202051)] = AverageOfColumn(exportTable.Rows[rowIndex].Field<object>(StringLookup.Get(-787202065)).ToString());
                        }
                        catch
                        { }
                    }
                    // The column list is copied first because columns are removed while it is
                    // being walked.
                    foreach (DataColumn col in exportTable.Columns.Cast<DataColumn>().ToList())
                    {
                        if (col.ColumnName == StringLookup.Get(-787202092) || col.ColumnName == StringLookup.Get(-787202112) || col.ColumnName == StringLookup.Get(-787202125) || col.ColumnName == StringLookup.Get(-787202115) || col.ColumnName == StringLookup.Get(-787202133) || col.ColumnName == StringLookup.Get(-787202149))
                        {
                            exportTable.Columns.Remove(col.ColumnName);
                        }
                    }
                }
                // For one OEM version, every column name is passed through TranslateColumnName
                // just before export.
                if (mainWindow.OemVersion == OEM_Version.Silesky_Plyn_OEM)
                {
                    for (int columnIndex = 0; columnIndex < exportTable.Columns.Count; columnIndex++)
                    {
                        exportTable.Columns[columnIndex].ColumnName = TranslateColumnName(exportTable.Columns[columnIndex].ColumnName);
                    }
                }
                if (sender == saveDataButton)
                {
                    // The file names share the export folder, the node's export name and a
                    // localized title; only the looked-up suffixes differ between formats.
                    string xlsPath = mainWindow.ExportFolder + mainWindow.BuildExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.OKAMZITE_HODNOTY, mainWindow.CurrentNode) + StringLookup.Get(-787202171) + CommonCore.Properties.Resources.sOkamH + StringLookup.Get(-787202163);
                    mainWindow.ExportToXls(exportTable, xlsPath);
                    mainWindow.ShowExportedMessage(xlsPath, CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (sender == exportTextButton)
                {
                    TXTExport textExport = new TXTExport();
                    // Text export formats dates, times and numbers in the UI culture, using fixed
                    // looked-up patterns.
                    textExport.DataFormats.CultureName = MainApplication.GetUiCulture().Name;
                    textExport.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
                    textExport.DataTable = exportTable;
                    textExport.DataFormats.DateTime = StringLookup.Get(-787202438);
                    textExport.DataFormats.Time = StringLookup.Get(-787202478);
                    textExport.DataFormats.Float = StringLookup.Get(-787202493);
                    textExport.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
                    string textPath = mainWindow.ExportFolder + mainWindow.BuildExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.OKAMZITE_HODNOTY, mainWindow.CurrentNode) + StringLookup.Get(-787202171) + CommonCore.Properties.Resources.sOkamH + StringLookup.Get(-787202512);
                    textExport.SaveToFile(textPath);
                    mainWindow.ShowExportedMessage(textPath, CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (sender == exportGraphButton)
                {
                    string chartPath = mainWindow.ExportFolder + mainWindow.BuildExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.OKAMZITE_HODNOTY, mainWindow.CurrentNode) + StringLookup.Get(-787202171) + CommonCore.Properties.Resources.sOkamH + StringLookup.Get(-787202171) + CommonCore.Properties.Resources.sGraf + StringLookup.Get(-787202499);
                    mainWindow.PrintChartToPdf(chartPath, chart);
                }
            }
            catch(Exception exc)
            {
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sChyba + StringLookup.Get(-787202185) + exc.ToString());
            }
        }

        /// <summary>
        /// Averages the cells of one SummaryTable column that parse as numbers and skips the rest:
        /// "1", "2" and "x" give 1.5. With no numeric cell, or no rows, it returns null.
        /// </summary>
        internal string AverageOfColumn(string columnName)
        {
            List<double> values = new List<double>();
            for (int e = 0; e < SummaryTable.Rows.Count; e++)
            {
                double parsed = 0;
                if (double.TryParse(SummaryTable.Rows[e].Field<object>(columnName).ToString(), out parsed))
                {
                    values.Add(parsed);
                }
            }
            if (values.Count != 0)
            {
                return values.Average().ToString();
            }
            return null;
        }

        private void OnClearChartClick(object sender, RoutedEventArgs e)
        {
            ClearSeries();
        }

        /// <summary>
        /// Removes every point and name but leaves the series themselves, so the node-index mapping
        /// built in the constructor stays valid.
        /// </summary>
        internal void ClearSeries()
        {
            for (int e = 0; e < seriesList.Count; e++)
            {
                seriesList[e].Points.Clear();
                seriesList[e].DisplayName = string.Empty;
            }
        }

        /// <summary>
        /// After the grid loads, selectedRow is reset to -1 so SyncSelectedRow picks the default
        /// analog row again; the scroll runs with the handler detached so it cannot clear the
        /// chart.
        /// </summary>
        private void OnGridLoaded(object sender, RoutedEventArgs e)
        {
            valuesGrid.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
            mainWindow.ScrollGridToEdge(valuesGrid, 1);
            selectedRow = -1;
            valuesGrid.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
            SyncSelectedRow();
        }

        /// <summary>
        /// All three export buttons are hidden first; the graph view shows only the chart export,
        /// and every other view shows the spreadsheet and text exports.
        /// </summary>
        private void OnViewOptionChecked(object sender, RoutedEventArgs e)
        {
            saveDataButton.Visibility = Visibility.Collapsed;
            exportTextButton.Visibility = Visibility.Collapsed;
            exportGraphButton.Visibility = Visibility.Collapsed;
            if (hourlyRadio.IsChecked == true)
            {
                saveDataButton.Visibility = Visibility.Visible;
                exportTextButton.Visibility = Visibility.Visible;
            }
            if (dailyRadio.IsChecked == true)
            {
                saveDataButton.Visibility = Visibility.Visible;
                exportTextButton.Visibility = Visibility.Visible;
            }
            if (graphRadio.IsChecked == true)
            {
                exportGraphButton.Visibility = Visibility.Visible;
            }
            if(tableRadio.IsChecked == true)
            {
                saveDataButton.Visibility = Visibility.Visible;
                exportTextButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Maps a fixed set of column names to localized resource texts; any other name comes back
        /// unchanged.
        /// </summary>
        internal string TranslateColumnName(string columnName)
        {
            if (columnName == StringLookup.Get(-787202260))
            {
                return CommonCore.Properties.Resources.sSloupecOkamValue;
            }
            if (columnName == StringLookup.Get(-787202280))
            {
                return CommonCore.Properties.Resources.sSloupecOkamLastVal;
            }
            if (columnName == StringLookup.Get(-787202290))
            {
                return CommonCore.Properties.Resources.sSloupecOkamDif;
            }
            if (columnName == StringLookup.Get(-787202051))
            {
                return CommonCore.Properties.Resources.sSloupecOkamAverage;
            }
            if (columnName == StringLookup.Get(-787202065))
            {
                return CommonCore.Properties.Resources.sSloupecOkamMark;
            }
            if (columnName == StringLookup.Get(-787202518))
            {
                return CommonCore.Properties.Resources.sSloupecOkamName;
            }
            if (columnName == StringLookup.Get(-787202092))
            {
                return CommonCore.Properties.Resources.sSloupecOkamState;
            }
            if (columnName == StringLookup.Get(-787202125))
            {
                return CommonCore.Properties.Resources.sSloupecOkamAdd;
            }
            if (columnName == StringLookup.Get(-787202149))
            {
                return CommonCore.Properties.Resources.sSloupecOkamMyValue;
            }
            if (columnName == StringLookup.Get(-787202537))
            {
                return CommonCore.Properties.Resources.sJednotka;
            }
            return columnName;
        }

        private void OnShowSeriesChanged(object sender, RoutedEventArgs e)
        {
            if (sender == showSeriesCheck)
            {
                ChartHelpers.SetLegendVisibility(chart, showSeriesCheck);
            }
        }

        private void OnPrintInfoClick(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowMessage(mainWindow.BuildStatusText(structure.ActualInformation));
        }

        /// <summary>
        /// Editing opens only for the selected row and only on the value column (index 2), which
        /// OnRowEditEnding locks again once the row edit ends.
        /// </summary>
        private void OnEditValueClick(object sender, RoutedEventArgs e)
        {
            if (valuesGrid.SelectedIndex == -1)
                return;
            editableValueColumn.IsReadOnly = false;
            valuesGrid.CurrentCell = new DataGridCellInfo(valuesGrid.Items[valuesGrid.SelectedIndex], valuesGrid.Columns[2]);
            valuesGrid.BeginEdit();
        }
    }
}
