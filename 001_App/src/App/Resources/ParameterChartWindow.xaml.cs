/*
 * Shows a device's current measured values in an editable grid next to a line chart that has one
 * series per node. The user can refresh the values, write one edited value back to the device, and
 * export the grid, the history or a delta table. The constructor that takes a structure builds the
 * grid, a snapshot of the first read (TemplateTable), the chart series and the history columns.
 * The stream constructor only fills the grid from saved content. On refresh, RunActionAsync reads
 * new values and compares the parameter CRC with the one captured at open; on a mismatch or a
 * parse failure it rebuilds the page through ReloadAsync, and otherwise it updates the grid,
 * HistoryTable and series. Grid rows, history columns and chart series are all matched to nodes by
 * position, so they assume the node list keeps its count and order between reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;

namespace App.Resources
{
    public sealed partial class ParameterChartWindow : Window
    {
        /// <summary>
        /// Snapshot of the grid rows as first loaded. FillTable reads its Value column to compute
        /// Change, and the delta export starts from a copy of it.
        /// </summary>
        public DataTable TemplateTable = new DataTable();
        /// <summary>
        /// Bound to the grid. Code reads some cells by position (ItemArray[2] is Value,
        /// ItemArray[7] is the node's object), so the column order set in the constructors must not
        /// change.
        /// </summary>
        public DataTable SourceTable;
        /// <summary>
        /// Holds one row per refresh: column 0 is a time and there is one column per node mark. It
        /// is built only by BuildHistoryColumns, which the stream constructor never calls.
        /// </summary>
        public DataTable HistoryTable;
        private DevExpress.Xpf.Charts.ChartControl chart = new DevExpress.Xpf.Charts.ChartControl();
        private DevExpress.Xpf.Charts.XYDiagram2D diagram = new DevExpress.Xpf.Charts.XYDiagram2D();
        /// <summary>
        /// Series i belongs to node i and to grid row i; ParameterGrid_SelectionChanged and
        /// AppendSamples rely on this pairing.
        /// </summary>
        private List<DevExpress.Xpf.Charts.LineSeries2D> series = new List<DevExpress.Xpf.Charts.LineSeries2D>();
        private Telves.Comms.Core.DataFabric.PARAM.ActualStructure actualStructure;
        /// <summary>
        /// Captured when the window opens; a read whose CRC differs from this value triggers a full
        /// reload.
        /// </summary>
        private ushort parameterCrc;
        public ConfigTables.ButtonId CurrentMode;
        private MainWindow mainWindow;
        /// <summary>
        /// Rebuilt on each export from whichever table the checked radio selects.
        /// </summary>
        private DataTable exportTable = new DataTable();
        /// <summary>
        /// The value -1 means no row has been chosen yet, which makes SelectDefaultRow search the
        /// nodes by unit.
        /// </summary>
        internal int selectedIndex = -1;
        /// <summary>
        /// The value that the SendButton branch of RunActionAsync writes to the device.
        /// </summary>
        public double EditedValue;
        /// <summary>
        /// The selected row's value, taken when the selection changes; it is written back if the
        /// user declines to send an edit.
        /// </summary>
        public double LastValue;
        /// <summary>
        /// Set by ParameterGrid_CellEditEnding; ParameterGrid_RowEditEnding asks to send only when
        /// it is true.
        /// </summary>
        private bool isEdited;
        internal DateTime StructureTime;
        internal DateTime LoadedAt;
        /// <summary>
        /// When true, a refresh rebuilds the page through ReloadAsync instead of parsing the read
        /// result.
        /// </summary>
        public bool IsLoadPending;
        /// <summary>
        /// Set before a refresh started from ActionButton and reset in RunActionAsync's finally
        /// block; while true, the read's second argument stays true even with ActionRadio checked.
        /// </summary>
        public bool IsSilent;

        /// <summary>
        /// Live mode: the window is built from a structure that has just been read, and it sets up
        /// the chart, history and refresh options.
        /// </summary>
        public ParameterChartWindow(MainWindow mainWindow, Telves.Comms.Core.DataFabric.PARAM.ActualStructure structure)
        {
            this.InitializeComponent();
            this.mainWindow = mainWindow;
            this.SourceTable = new DataTable();
            // There are ten columns, and their order must match the cell array built in FillTable.
            this.SourceTable.Columns.Add(new DataColumn(Strings.CodeColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.TitleColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.ValueColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.ChangeColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.MinimumColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.MaximumColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.StatusColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.ObjectColumnName, typeof(object)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.NodeColumnName, typeof(object)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.IndexColumnName, typeof(int)));
            // The action column is shown only in live mode; the stream constructor collapses it.
            this.ActionColumn.Visibility = Visibility.Visible;
            this.actualStructure = structure;
            this.parameterCrc = this.actualStructure.ActualInformation.CRCParametru;
            this.LoadedAt = DateTime.Now;
            this.StructureTime = this.actualStructure.ActualInformation.Cas.GetDateTime();
            // The grid is filled while TemplateTable is still empty, so the Change column is blank
            // on the first fill.
            this.LoadStructure(this.actualStructure, true);
            // Clone copies only the schema, so the rows are added from their value arrays; later
            // writes to SourceTable rows leave these rows as they are.
            this.TemplateTable = this.SourceTable.Clone();
            foreach (DataRow lineDataRow in this.SourceTable.Rows)
            {
                DataRow rowData = this.TemplateTable.NewRow();
                rowData.ItemArray = lineDataRow.ItemArray;
                this.TemplateTable.Rows.Add(rowData);
            }

            this.CurrentMode = 0;
            this.chart.Diagram = this.diagram;
            // One series is created per node, in node order, so that series index equals node
            // index.
            for (int j = 0; j < this.actualStructure.Nodes.Count; ++j)
            {
                LineSeries2D series2D = new LineSeries2D();
                // With a qualitative scale, each refresh time is plotted as its own category
                // instead of a point on a continuous time axis.
                series2D.ArgumentScaleType = ScaleType.Qualitative;
                // All series start unchecked in the legend; ParameterGrid_SelectionChanged checks
                // only the series of the selected row.
                series2D.CheckedInLegend = false;
                this.series.Add(series2D);
            }

            for (int j = 0; j < this.series.Count; ++j)
            {
                this.diagram.Series.Add(this.series[j]);
            }

            AxisX2D actualAxisX2D = this.diagram.ActualAxisX;
            AxisTitle axisTitle = new AxisTitle();
            axisTitle.Content = AppResources.Text67;
            axisTitle.FontSize = 22.0;
            actualAxisX2D.Title = axisTitle;
            AxisY2D actualAxisY = this.diagram.ActualAxisY;
            AxisTitle axisTitle2 = new AxisTitle();
            axisTitle2.Content = Strings.LocalizedText98;
            axisTitle2.FontSize = 22.0;
            actualAxisY.Title = axisTitle2;
            ChartHelpers.EnableNavigation(this.chart, this.diagram);
            ChartHelpers.ConfigureLegend(this.chart);
            ChartHelpers.AddChartTitle(this.chart, Strings.Label158);
            // The cast works because chart.Diagram was set to the XYDiagram2D above.
            ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D) this.chart.Diagram).ActualAxisY);
            ThemeManager.SetThemeName(this.ChartHost, "Dark");
            this.ChartHost.Content = this.chart;
            this.SelectDefaultRow();
            // Runs after the structure is loaded because it creates one history column per node
            // mark.
            this.BuildHistoryColumns();
            this.AllRadio.IsChecked = new bool?(true);
            DateTime dateTime = this.actualStructure.ActualInformation.Cas.GetDateTime();
            this.TimeLabel.Content = this.mainWindow.FormatDate(dateTime);
            // RunActionAsync and its finally block cast OptionsHost.Content to TimerControl, so
            // they rely on this assignment.
            this.OptionsHost.Content = new TimerControl(this.mainWindow, 0);
            this.ShowLabelsCheck.IsChecked = new bool?(true);
        }

        /// <summary>
        /// Read-only mode: the grid is filled from saved content in the stream. No chart series,
        /// history or TemplateTable snapshot is built, so the Change column stays blank
        /// (TemplateTable has no rows).
        /// </summary>
        public ParameterChartWindow(
            System.IO.MemoryStream stream,
            MainWindow mainWindow)
        {
            this.InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureWindow(this);
            this.SourceTable = new DataTable();
            this.SourceTable.Columns.Add(new DataColumn(Strings.CodeColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.TitleColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.ValueColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.ChangeColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.MinimumColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.MaximumColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.StatusColumnName, typeof(string)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.ObjectColumnName, typeof(object)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.NodeColumnName, typeof(object)));
            this.SourceTable.Columns.Add(new DataColumn(Strings.IndexColumnName, typeof(int)));
            // Hides the action column, which is shown only in live mode.
            this.ActionColumn.Visibility = Visibility.Collapsed;
            this.CurrentMode = 0;
            Telves.Comms.Core.DataFabric.ContentDT soubor = new Telves.Comms.Core.DataFabric.ContentDT(stream, true);
            this.actualStructure = Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(soubor, false);
            this.LoadStructure(this.actualStructure, true);
            // Appends the content's own date to the window title so that the reading time is
            // visible.
            this.Title = this.Title + "   " +
                         this.mainWindow.FormatDate(this.actualStructure.ActualInformation.Cas.GetDateTime());
        }

        /// <summary>
        /// Replaces this page with a fresh one: it reloads the main window, removes the Normal tab,
        /// reads the basic configuration again and opens a new instance in that tab. The new
        /// instance becomes ConnectionWindowInstance, and its constructor captures a new CRC.
        /// </summary>
        internal async Task ReloadAsync()
        {
            this.mainWindow.ReloadAll();
            this.mainWindow.RemoveTab(this.mainWindow.GetTabLabel(ConfigTables.ButtonId.Normal));
            Telves.Comms.Core.Drivers.structReadData structReadData = await this.mainWindow.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.COMM_READ_STRUCTURE, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.BASIC_CONFIG, (object[]) null);
            this.mainWindow.ConnectionWindowInstance = new ParameterChartWindow(this.mainWindow,
                Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(structReadData.souborDT, false));
            this.mainWindow.OpenPage(ConfigTables.ButtonId.Normal, this.mainWindow.ConnectionWindowInstance);
            // Clears the flag on this instance, which the main window no longer uses as its
            // instance.
            this.IsLoadPending = false;
            this.mainWindow.ShowStatusMessage(Strings.LocalizedText122 + "to otvorilo ESII program z PC, pre čítanie konfigurácie" + Strings.Label158);
        }

        /// <summary>
        /// With selectedIndex at -1, this picks the first analog node whose unit contains one of
        /// the listed texts. For nodes [counter, analog "m3/h", analog "°C"] it picks index 2. If
        /// no node matches, the index stays -1 and the grid ends with no selection. Otherwise it
        /// keeps the grid's current selection, if there is one.
        /// </summary>
        internal void SelectDefaultRow()
        {
            if (this.selectedIndex == -1)
            {
                for (int i = 0; i < this.actualStructure.Nodes.Count; ++i)
                {
                    // Analog nodes are cast to VELICINAJEDNDESETINYDATA to read their unit, so
                    // this assumes every ANALOG quantity has that type. The "Pa" test also matches
                    // "kPa", since Contains matches substrings.
                    if (this.actualStructure.Nodes[i].Velicina.Typ == Telves.Comms.Core.Enums.TYP.ANALOG &&
                        (((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA) this.actualStructure.Nodes[i].Velicina).Jednotky.Contains("°C") || ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA) this.actualStructure.Nodes[i].Velicina).Jednotky.Contains("Pa") || ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA) this.actualStructure.Nodes[i].Velicina).Jednotky.Contains("kPa") || ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA) this.actualStructure.Nodes[i].Velicina).Jednotky.Contains("mBar")))
                    {
                        this.selectedIndex = i;
                        break;
                    }
                }
            }
            else if (this.ParameterGrid.SelectedIndex != -1)
                this.selectedIndex = this.ParameterGrid.SelectedIndex;
            // The handler is detached while the selection is set by code, because it would clear
            // all chart points and reread LastValue.
            this.ParameterGrid.SelectionChanged -= new SelectionChangedEventHandler(this.ParameterGrid_SelectionChanged);
            this.ParameterGrid.SelectedIndex = this.selectedIndex;
            this.ParameterGrid.SelectionChanged += new SelectionChangedEventHandler(this.ParameterGrid_SelectionChanged);
        }

        /// <summary>
        /// Replacing the table drops all recorded history rows. Column 0 uses the same text as the
        /// X axis title, and adding two nodes with the same mark would make Columns.Add throw.
        /// </summary>
        internal void BuildHistoryColumns()
        {
            this.HistoryTable = new DataTable();
            this.HistoryTable.Columns.Add(AppResources.Text67, typeof(string));
            for (int i = 0; i < this.actualStructure.Nodes.Count; ++i)
                this.HistoryTable.Columns.Add(new DataColumn(this.actualStructure.Nodes[i].Mark, typeof(string)));
        }

        /// <summary>
        /// Fills the table with one row per node of the structure, in node order (the
        /// GridApplication's twin binds the structure's TotDataTable: the name, mark, value and
        /// unit of each node): the code is the node's mark, the title its name, then its value,
        /// the change against the values read when the window opened (TemplateTable), the lowest
        /// and highest value this table has held, the unit, the node's object, the node and its
        /// index. The rows held so far are replaced; the table itself is returned.
        /// </summary>
        internal DataTable FillTable(DataTable table, Telves.Comms.Core.DataFabric.PARAM.ActualStructure structure)
        {
            for (int i = 0; i < structure.Nodes.Count; i++)
            {
                Telves.Comms.Core.DataFabric.PARAM.ActualNodeStructure node = structure.Nodes[i];
                string change = string.Empty;
                // Minimum and maximum start as the current text, so a value that does not parse as
                // a number shows that text in all three columns.
                string minimum = node.ValueString;
                string maximum = node.ValueString;
                double value;
                if (double.TryParse(node.ValueString, out value))
                {
                    double earlier;
                    // Change is the difference from the value at open, rounded to 4 places; for
                    // example, 20.5 at open and 21.25 now give "0.75". It stays blank if either
                    // value does not parse.
                    if (i < this.TemplateTable.Rows.Count && double.TryParse(this.TemplateTable.Rows[i][Strings.ValueColumnName].ToString(), out earlier))
                        change = Math.Round(value - earlier, 4).ToString();
                    double held;
                    // The held minimum is kept only when it is below the new value. For example, a
                    // held "19.8" with a new value of 21.25 stays "19.8", while a new value of
                    // 19.0 replaces it.
                    if (i < table.Rows.Count && double.TryParse(table.Rows[i][Strings.MinimumColumnName].ToString(), out held) && held < value)
                        minimum = table.Rows[i][Strings.MinimumColumnName].ToString();
                    if (i < table.Rows.Count && double.TryParse(table.Rows[i][Strings.MaximumColumnName].ToString(), out held) && held > value)
                        maximum = table.Rows[i][Strings.MaximumColumnName].ToString();
                }
                // The order of the cells follows the columns: mark, name, value, change, minimum,
                // maximum, then node.Unit in the status column, the quantity object, the node and
                // its index.
                object[] cells = new object[] { node.Mark, node.Name, node.ValueString, change, minimum, maximum, node.Unit, node.Velicina, node, i };
                // Existing DataRow objects are reused, so the view bound to the grid sees updated
                // values instead of a new set of rows.
                if (i < table.Rows.Count)
                    table.Rows[i].ItemArray = cells;
                else
                    table.Rows.Add(cells);
            }
            // Removes extra rows from the end when the new structure has fewer nodes than the
            // table.
            while (table.Rows.Count > structure.Nodes.Count)
                table.Rows.RemoveAt(table.Rows.Count - 1);
            return table;
        }

        /// <summary>
        /// Rebinds the grid to the refreshed table. Refreshes pass selectRow as false so that the
        /// user's selection is not reset to the default row.
        /// </summary>
        public void LoadStructure(Telves.Comms.Core.DataFabric.PARAM.ActualStructure structure, bool selectRow)
        {
            this.ParameterGrid.ItemsSource = this.FillTable(this.SourceTable, structure).DefaultView;
            if (!selectRow)
                return;
            this.SelectDefaultRow();
        }

        public void OnCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void CloseCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            // IsSilent is set back to false in the finally block of RunActionAsync.
            this.IsSilent = true;
            this.RunActionAsync(sender, ConfigTables.ButtonId.OnDemand, false, true);
        }

        /// <summary>
        /// The sender decides the work: RefreshButton reads values and updates the grid, history
        /// and chart, and SendButton writes EditedValue to the node of the selected row. Because
        /// the method is async void, callers cannot await it; errors are caught inside and passed
        /// to the main window.
        /// </summary>
        internal async void RunActionAsync(
            object sender,
            ConfigTables.ButtonId mode,
            bool showDialog,
            bool confirm)
        {
            try
            {
                // A refresh runs only when the timer control's ActionRadio or WindowRadio is
                // checked.
                if (sender == this.RefreshButton && (((TimerControl) this.OptionsHost.Content).ActionRadio.IsChecked == true ||
                    ((TimerControl) this.OptionsHost.Content).WindowRadio.IsChecked == true))
                {
                    DateTime time = DateTime.Now;
                    ((TimerControl) this.OptionsHost.Content).IsActive = false;
                    // The read gets the current tree structure and a flag. The flag becomes false
                    // only when ActionRadio is checked and the refresh was not started silently.
                    object[] objects = new object[2]
                    {
                        this.mainWindow.CurrentTreeStructure,
                        true
                    };
                    if (((TimerControl) this.OptionsHost.Content).ActionRadio.IsChecked == true && !this.IsSilent)
                        objects[1] = false;
                    Telves.Comms.Core.Drivers.structReadData structReadData = await this.mainWindow.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.COMM_READ_VALUES,
                        Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.COMM_READ_FIRST_0, objects);
                    if (!this.IsLoadPending)
                    {
                        try
                        {
                            // The tree structure is attached before parsing, because the structure
                            // is built from the content together with it.
                            structReadData.souborDT.treeStructure = this.mainWindow.CurrentTreeStructure;
                            this.actualStructure = Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(structReadData.souborDT, false);
                            // A different parameter CRC means the device's configuration changed,
                            // so the page is rebuilt and this instance stops here without touching
                            // its grid or series.
                            if (this.parameterCrc != this.actualStructure.ActualInformation.CRCParametru)
                            {
                                await this.ReloadAsync();
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure while parsing the read also rebuilds the page.
                            await this.ReloadAsync();
                            return;
                        }
                    }
                    else
                        await this.ReloadAsync();

                    // Passes false so that the user's current row stays selected.
                    this.LoadStructure(this.actualStructure, false);
                    try
                    {
                        // The device's time is used for the label, for ActionRadio history rows
                        // and as the argument of the chart points.
                        time = this.actualStructure.ActualInformation.Cas.GetDateTime();
                        this.StructureTime = time;
                        this.LoadedAt = DateTime.Now;
                        // In ActionRadio mode the history row's time column holds the device time
                        // as text; in WindowRadio mode it holds the local clock time.
                        if (((TimerControl) this.OptionsHost.Content).ActionRadio.IsChecked == true)
                        {
                            this.TimeLabel.Content = this.mainWindow.FormatDate(time);
                            this.HistoryTable.Rows.Add(this.HistoryTable.NewRow());
                            for (int row = 0; row < this.actualStructure.Nodes.Count; ++row)
                            {
                                // Column 0 is written once per node with the same value; the
                                // node's value goes into the column named after its mark.
                                this.HistoryTable.Rows[this.HistoryTable.Rows.Count - 1][0] = this.actualStructure.ActualInformation.Cas.ToString(string.Empty);
                                this.HistoryTable.Rows[this.HistoryTable.Rows.Count - 1][this.actualStructure.Nodes[row].Mark] =
                                    this.actualStructure.Nodes[row].Value.ToString();
                            }
                        }
                        if (((TimerControl) this.OptionsHost.Content).WindowRadio.IsChecked == true)
                        {
                            this.TimeLabel.Content = this.mainWindow.FormatDate(time);
                            this.HistoryTable.Rows.Add(this.HistoryTable.NewRow());
                            for (int row = 0; row < this.actualStructure.Nodes.Count; ++row)
                            {
                                this.HistoryTable.Rows[this.HistoryTable.Rows.Count - 1][0] = DateTime.Now.ToString();
                                this.HistoryTable.Rows[this.HistoryTable.Rows.Count - 1][this.actualStructure.Nodes[row].Mark] =
                                    this.actualStructure.Nodes[row].Value.ToString();
                            }
                        }
                        // Indexes series by node position, so it needs at least as many series as
                        // nodes.
                        this.AppendSamples(this.actualStructure, time);
                    }
                    catch (Exception ex)
                    {
                        // Errors while updating the label, history or chart are shown to the user
                        // and do not trigger a reload.
                        this.mainWindow.ShowError(ex.ToString());
                    }
                }

                // Needs a selected row. The target node is found from the Typ and Cislo of the
                // object in column 7, and EditedValue is sent as a direct value.
                if (sender == this.SendButton)
                {
                    await this.mainWindow.ExecuteOperationAsync(
                        Telves.Comms.Core.Drivers.ElgasII.COMMAND.COMM_WRITE_VALUE, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.COMM_SUB_0, new object[3]
                    {
                        Telves.Comms.Core.DataFabric.PARAM.GetActualNodeStructure((IList) this.actualStructure.Nodes, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA) ((DataRowView) this.ParameterGrid.SelectedItem).Row.ItemArray[7]).Typ,
                            ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA) ((DataRowView) this.ParameterGrid.SelectedItem).Row.ItemArray[7]).Cislo),
                        this.EditedValue,
                        Telves.Comms.Core.DataFabric.PARAM.ActualValueSetup.TYPEVALUE.Direct
                    });
                }
            }
            catch (Exception ex)
            {
                // Communication and other errors from either branch go to the main window's
                // handler.
                this.mainWindow.HandleCommunicationError(ex, true);
            }
            finally
            {
                // Runs for every sender, so IsSilent is reset and the timer control is reactivated
                // even when neither branch ran.
                this.IsSilent = false;
                ((TimerControl) this.OptionsHost.Content).IsActive = true;
            }
        }

        /// <summary>
        /// Adds one point per node at the given time, with the value rounded to 3 places; for
        /// example, 21.23456 becomes 21.235. A value that does not convert to double throws, and
        /// RunActionAsync catches it. The display name is set again on each call because
        /// ClearSeries empties it.
        /// </summary>
        internal void AppendSamples(Telves.Comms.Core.DataFabric.PARAM.ActualStructure structure, DateTime time)
        {
            for (int index = 0; index < structure.Nodes.Count; ++index)
            {
                this.series[index].Points.Add(new SeriesPoint(time,
                    Math.Round(Convert.ToDouble(structure.Nodes[index].Value), 3)));
                this.series[index].DisplayName = structure.Nodes[index].Name + "  " + structure.Nodes[index].Mark;
            }
        }

        private void ParameterGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the series of the newly selected row stays checked in the legend.
            for (int i = 0; i < this.series.Count; ++i)
            {
                // With no row selected (index -1), no series stays checked.
                this.series[i].CheckedInLegend = i == this.ParameterGrid.SelectedIndex;
            }
            if (this.ParameterGrid.SelectedItem == null)
                return;
            this.selectedIndex = this.ParameterGrid.SelectedIndex;
            // Any change of selection clears the points of all series, so the chart starts again
            // from the next refresh.
            this.ClearButton_Click(this.ParameterGrid, null);
            // Column 2 is Value. If the text does not parse, TryParse sets LastValue to 0.
            double.TryParse(((DataRowView) this.ParameterGrid.SelectedItem).Row.ItemArray[2].ToString(), out this.LastValue);
        }

        private void ParameterGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditingElement is TextBox)
            {
                this.isEdited = true;
                // A commit of text that fails validation keeps the cell in editing, so the previous
                // EditedValue is not written into the cell.
                if (!this.mainWindow.ValidateInput((TextBox) e.EditingElement, ConfigTables.ColumnType.Value).isSuccess)
                    this.EditedValue = (double) this.mainWindow.ValidateInput((TextBox) e.EditingElement, ConfigTables.ColumnType.Value).payload;
                else if (e.EditAction == DataGridEditAction.Commit)
                {
                    e.Cancel = true;
                    return;
                }
                ((DataRowView) this.ParameterGrid.SelectedItem).Row.SetField<double>(2, this.EditedValue);
            }
            else
                this.isEdited = false;
        }

        private void ParameterGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The user is asked only when a row edit is committed after a text edit. Yes sends
            // EditedValue through the SendButton branch, and No restores the value taken at
            // selection.
            if (e.EditAction == DataGridEditAction.Commit && this.isEdited)
            {
                if (this.mainWindow.PromptUser(AppResources.Text202 + StringTable.Get(1752816815) + AppResources.LocalizedString1752772332()) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
                    this.RunActionAsync(this.SendButton, ConfigTables.ButtonId.OnDemand, false, true);
                else
                    ((DataRowView) this.ParameterGrid.SelectedItem).Row.SetField<double>(2, this.LastValue);
                // In both cases the Value column is locked again; only EditButton_Click unlocks
                // it.
                this.ValueColumn.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Unlocks the Value column and starts editing it in the selected row; nothing happens
        /// without a selection.
        /// </summary>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ParameterGrid.SelectedIndex == -1)
                return;
            this.ValueColumn.IsReadOnly = false;
            this.ParameterGrid.CurrentCell = new DataGridCellInfo(this.ParameterGrid.Items[this.ParameterGrid.SelectedIndex], this.ParameterGrid.Columns[2]);
            this.ParameterGrid.BeginEdit();
        }

        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows a status report built from the current structure's information block.
            this.mainWindow.ShowStatusMessage(this.mainWindow.BuildStatusReport(this.actualStructure.ActualInformation));
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.exportTable.Clear();
                bool? isChecked = this.AllRadio.IsChecked;
                // All: copies the grid and drops columns from the end until six remain (Code,
                // Title, Value, Change, Minimum, Maximum). The inner while leaves six columns on
                // the first pass, so later passes of the for loop do nothing.
                if (isChecked.GetValueOrDefault() == true & isChecked.HasValue)
                {
                    this.exportTable = this.SourceTable.Copy();
                    for (int index = 0; index < this.exportTable.Columns.Count; ++index)
                    {
                        while (this.exportTable.Columns.Count != 6)
                            this.exportTable.Columns.RemoveAt(this.exportTable.Columns.Count - 1);
                    }
                }
                isChecked = this.CellRadio.IsChecked;
                bool flag1 = true;
                // Cell: exports the recorded history as it is.
                if (isChecked.GetValueOrDefault() == flag1 & isChecked.HasValue)
                    this.exportTable = this.HistoryTable.Copy();
                isChecked = this.DeltaRadio.IsChecked;
                bool flag2 = true;
                // Delta: starts from the snapshot taken at open and adds Current (today's grid
                // value), Difference and Average. Rows are matched to grid rows by index.
                if (isChecked.GetValueOrDefault() == flag2 & isChecked.HasValue)
                {
                    this.exportTable = this.TemplateTable.Copy();
                    DataColumn column = this.SourceTable.Columns[Strings.ValueColumnName];
                    this.exportTable.Columns.Add(Strings.CurrentColumnName, column.DataType);
                    for (int index = 0; index < this.exportTable.Rows.Count; ++index)
                        this.exportTable.Rows[index][Strings.CurrentColumnName] =
                            this.SourceTable.Rows[index][Strings.ValueColumnName];
                    this.exportTable.Columns.Add(Strings.DifferenceColumnName, column.DataType);
                    this.exportTable.Columns.Add(Strings.AverageColumnName, column.DataType);
                    for (int index = 0; index < this.exportTable.Rows.Count; ++index)
                    {
                        try
                        {
                            // Difference is current minus value at open, rounded to 4 places; for
                            // example, 21.25 and 20.5 give "0.75". A row whose values fail to
                            // convert keeps empty cells, because the exception is caught.
                            this.exportTable.Rows[index][Strings.DifferenceColumnName] = Math.Round(Convert.ToDouble(this.exportTable.Rows[index][Strings.CurrentColumnName].ToString()) - Convert.ToDouble(this.exportTable.Rows[index][Strings.ValueColumnName].ToString()), 4).ToString();
                            // The row's code is the node's mark, which is also the name of that
                            // node's history column, so the average covers every recorded refresh
                            // of that node.
                            this.exportTable.Rows[index][Strings.AverageColumnName] = this.AverageColumn(this.exportTable.Rows[index].Field<object>(Strings.CodeColumnName).ToString());
                        }
                        catch
                        {
                        }
                    }
                    // The columns are listed into a new list first so that removing columns does
                    // not disturb the enumeration. The columns left are Code, Title, Value,
                    // Change, Current, Difference and Average.
                    foreach (DataColumn dataColumn in this.exportTable.Columns.Cast<DataColumn>().ToList<DataColumn>())
                    {
                        if (dataColumn.ColumnName == Strings.MinimumColumnName ||
                            dataColumn.ColumnName == Strings.MaximumColumnName ||
                            dataColumn.ColumnName == Strings.StatusColumnName ||
                            dataColumn.ColumnName == Strings.ObjectColumnName ||
                            dataColumn.ColumnName == Strings.NodeColumnName ||
                            dataColumn.ColumnName == Strings.IndexColumnName)
                            this.exportTable.Columns.Remove(dataColumn.ColumnName);
                    }
                }
                if (this.mainWindow.DeviceVersion == Telves.Comms.Core.Enums.OEM_Version.TREC)
                {
                    // For this device version, the column names are replaced by localized titles
                    // through MapColumnTitle.
                    for (int index = 0; index < this.exportTable.Columns.Count; ++index)
                        this.exportTable.Columns[index].ColumnName = this.MapColumnTitle(this.exportTable.Columns[index].ColumnName);
                }
                if (sender == this.SaveDataButton)
                {
                    // Files go into a folder for the station under the active version's path; each
                    // export type has its own file name.
                    string path = this.mainWindow.ActiveVersion + this.mainWindow.BuildStationName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.ID_GRAPHIA, this.mainWindow.CurrentTreeStructure) + "\\" + Strings.Label158 + Strings.DataFileName;
                    this.mainWindow.ExportToExcel(this.exportTable, path);
                    this.mainWindow.NotifyFileSaved(path, AppResources.LocalizedString1752771303());
                }
                if (sender == this.ExportTextButton)
                {
                    // The text export uses the main window's culture for number and date
                    // formatting and takes the prepared export table.
                    Spire.DataExport.TXT.TXTExport txtExport = new Spire.DataExport.TXT.TXTExport();
                    txtExport.DataFormats.CultureName = this.mainWindow.Culture.Name;
                    txtExport.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
                    txtExport.DataTable = this.exportTable;
                    txtExport.DataFormats.DateTime = "dd.MM.yyyy HH:mm:ss";
                    txtExport.DataFormats.Time = "HH:mm:ss";
                    txtExport.DataFormats.Float = "dec_q0@dc";
                    txtExport.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
                    string path = this.mainWindow.ActiveVersion + this.mainWindow.BuildStationName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.ID_GRAPHIA, this.mainWindow.CurrentTreeStructure) + "\\" + Strings.Label158 + Strings.TextFileName;
                    txtExport.SaveToFile(path);
                    this.mainWindow.NotifyFileSaved(path, AppResources.LocalizedString1752771303());
                }
                // The chart export ignores exportTable and renders the chart itself.
                if (sender != this.ExportChartButton)
                    return;
                string file = this.mainWindow.ActiveVersion + this.mainWindow.BuildStationName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.ID_GRAPHIA, this.mainWindow.CurrentTreeStructure) + "\\" + Strings.Label158 + "\\" + Strings.LocalizedText18 + ".png";
                this.mainWindow.PrintChartToPdf(file, this.chart);
            }
            catch (Exception ex)
            {
                // Any export error is reported in the status bar together with the full exception
                // text.
                this.mainWindow.ShowStatusMessage(Strings.Message032() + "   " +
                             ex.ToString());
            }
        }

        /// <summary>
        /// Averages the numeric entries of one history column, skipping empty or non-numeric cells.
        /// For "20", "" and "22" it returns "21". It returns null when nothing parses, and it
        /// throws if no column has that name.
        /// </summary>
        internal string AverageColumn(string columnName)
        {
            List<double> doubleList = new List<double>();
            for (int index = 0; index < this.HistoryTable.Rows.Count; ++index)
            {
                double result;
                if (double.TryParse(this.HistoryTable.Rows[index].Field<object>(columnName).ToString(), out result))
                    doubleList.Add(result);
            }
            return doubleList.Count != 0 ? doubleList.Average().ToString() : null;
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            this.ClearSeries();
        }

        /// <summary>
        /// Removes all points and legend names but keeps the series, so later refreshes can add to
        /// them by node index.
        /// </summary>
        internal void ClearSeries()
        {
            for (int index = 0; index < this.series.Count; ++index)
            {
                this.series[index].Points.Clear();
                this.series[index].DisplayName = string.Empty;
            }
        }

        /// <summary>
        /// When the grid loads, it is scrolled and selectedIndex is reset to -1, so
        /// SelectDefaultRow repeats the search by unit. The handler is reattached before
        /// SelectDefaultRow, which detaches it again while it sets the selection.
        /// </summary>
        private void ParameterGrid_Loaded(object sender, RoutedEventArgs e)
        {
            this.ParameterGrid.SelectionChanged -= new SelectionChangedEventHandler(this.ParameterGrid_SelectionChanged);
            this.mainWindow.ScrollGridToEdge(this.ParameterGrid, 1);
            this.selectedIndex = -1;
            this.ParameterGrid.SelectionChanged += new SelectionChangedEventHandler(this.ParameterGrid_SelectionChanged);
            this.SelectDefaultRow();
        }

        /// <summary>
        /// All three export buttons are hidden first, then shown by the checked radio: All, Cell
        /// and Delta show the data and text exports, and Chart shows only the chart export.
        /// </summary>
        private void ModeRadio_Checked(object sender, RoutedEventArgs e)
        {
            this.SaveDataButton.Visibility = Visibility.Collapsed;
            this.ExportTextButton.Visibility = Visibility.Collapsed;
            this.ExportChartButton.Visibility = Visibility.Collapsed;
            bool? isChecked = this.AllRadio.IsChecked;
            bool flag1 = true;
            if (isChecked.GetValueOrDefault() == flag1 & isChecked.HasValue)
            {
                this.SaveDataButton.Visibility = Visibility.Visible;
                this.ExportTextButton.Visibility = Visibility.Visible;
            }
            isChecked = this.CellRadio.IsChecked;
            bool flag2 = true;
            if (isChecked.GetValueOrDefault() == flag2 & isChecked.HasValue)
            {
                this.SaveDataButton.Visibility = Visibility.Visible;
                this.ExportTextButton.Visibility = Visibility.Visible;
            }
            isChecked = this.ChartRadio.IsChecked;
            bool flag3 = true;
            if (isChecked.GetValueOrDefault() == flag3 & isChecked.HasValue)
                this.ExportChartButton.Visibility = Visibility.Visible;
            isChecked = this.DeltaRadio.IsChecked;
            bool flag4 = true;
            if (!(isChecked.GetValueOrDefault() == flag4 & isChecked.HasValue))
                return;
            this.SaveDataButton.Visibility = Visibility.Visible;
            this.ExportTextButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Maps the known column names to localized titles. Any other name, including the maximum
        /// column's name, is returned unchanged.
        /// </summary>
        internal string MapColumnTitle(string columnName)
        {
            return columnName == Strings.ValueColumnName ? AppResources.LocalizedString1752769117() : (columnName == Strings.CurrentColumnName ? AppResources.LocalizedString1752768818() : (columnName == Strings.DifferenceColumnName ? AppResources.LocalizedString1752768769() : (columnName == Strings.AverageColumnName ? AppResources.LocalizedString1752768895() : (columnName == Strings.CodeColumnName ? AppResources.LocalizedString1752768980() : (columnName == Strings.TitleColumnName ? AppResources.LocalizedString1752768901() : (columnName == Strings.MinimumColumnName ? AppResources.LocalizedString1752768940() : (columnName == Strings.StatusColumnName ? AppResources.LocalizedString1752768849() : (columnName == Strings.IndexColumnName ? AppResources.LocalizedString1752768995() : (columnName == Strings.ChangeColumnName ? Strings.LocalizedText137 : columnName)))))))));
        }

        private void ShowLabelsCheck_Changed(object sender, RoutedEventArgs e)
        {
            // Reacts only to the labels check box; the legend's visibility follows its state.
            if (sender != this.ShowLabelsCheck)
                return;
            ChartHelpers.SetLegendVisibility(this.chart, this.ShowLabelsCheck);
        }
    }
}
