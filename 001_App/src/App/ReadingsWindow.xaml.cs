/*
 * Shows a metering device's instantaneous values in a grid, keeps a history of timed reads, builds
 * statistics and a DevExpress line chart, writes one edited value back to the device, and exports
 * tables or the chart to files. The live constructor fills SourceTable from an ActualStructure,
 * keeps a copy of its rows as the statistics baseline, creates one chart series per node and a
 * HistoryTable with one column per node mark. A refresh in RunActionAsync reads fresh values
 * through mainWindow and reopens the view when the device or its parameter CRC changed. Otherwise
 * it rebinds the grid, appends a history row and adds chart points. Editing runs from
 * EditValueButton_Click through CellEditEnding to RowEditEnding, which sends the write through the
 * WriteButton branch of RunActionAsync.
 */
using AHoHASP;
using ChartKit;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    /// <summary>
    /// Interaction logic for ReadingsWindow.xaml
    /// </summary>
    public sealed partial class ReadingsWindow : Window
    {
        /// <summary>
        /// Rows copied at construction and never updated afterwards; the statistics export pairs
        /// them with SourceTable's rows by index, so both tables must keep the same row order.
        /// </summary>
        public DataTable SourceCopy = new DataTable();

        /// <summary>
        /// Replaced on every LoadTable call; the grid is bound to its DefaultView, so edits to grid
        /// column 2 land in this table.
        /// </summary>
        public DataTable SourceTable;
        /// <summary>
        /// One row per successful refresh in period or range mode: column 0 holds the time text,
        /// every other column is keyed by a node's Mark.
        /// </summary>
        public DataTable HistoryTable;

        private ActualStructure actualStructure;
        /// <summary>
        /// CRC taken when the structure was loaded; a later read with a different CRC makes
        /// RunActionAsync rebuild the whole view.
        /// </summary>
        private ushort parameterCrc;

        private ChartControl chart = new ChartControl();
        private XYDiagram2D diagram = new XYDiagram2D();

        /// <summary>
        /// series[i] belongs to actualStructure.Nodes[i]; AddSeriesPoints indexes by node position,
        /// so the node count must not exceed the series count.
        /// </summary>
        private List<LineSeries2D> series = new List<LineSeries2D>();
        private DataTable exportTable = new DataTable();

        public DisplayMode.ConfigMode CurrentAction;
        private MainWindow mainWindow;

        /// <summary>
        /// -1 means nothing chosen yet, which makes SelectDefaultSeries search the nodes for a
        /// default.
        /// </summary>
        internal int SelectedSeriesIndex = -1;

        /// <summary>
        /// Value typed into the grid's value cell; this is what the WriteButton branch sends to the
        /// device.
        /// </summary>
        public double EditedValue;
        /// <summary>
        /// Column 2 of the row at selection time, put back into the row when the user declines the
        /// write.
        /// </summary>
        public double SelectedValue;

        /// <summary>
        /// Set by CellEditEnding only for TextBox edits; RowEditEnding offers the write only when
        /// it is true.
        /// </summary>
        private bool valueEdited;

        internal DateTime MeasurementStart;

        internal DateTime LoadedAt;

        /// <summary>
        /// Set true by ActionButton_Click before each call and cleared when RunActionAsync finishes;
        /// in period mode it decides the second read argument.
        /// </summary>
        public bool IsBusy;

        /// <summary>
        /// Set once OpenChartButton_Click has opened the chart window; refreshes then push a pivot
        /// row into it.
        /// </summary>
        private ChartWindow chartWindow;

        public ReadingsWindow(MainWindow owner, ActualStructure structure)
        {
            InitializeComponent();

            mainWindow = owner;
            ExportColumn.Visibility = Visibility.Visible;

            actualStructure = structure;
            // The baseline CRC comes from the same structure that fills the table, so the first
            // refresh only triggers a reload if the device's parameters really differ.
            parameterCrc = actualStructure.ActualInformation.CRCParametru;
            LoadedAt = DateTime.Now;
            MeasurementStart = actualStructure.ActualInformation.Cas.GetDateTime();

            LoadTable(actualStructure, true);
            // Clone copies only the schema, so the rows are copied one by one; assigning ItemArray
            // copies the cell values into the new row.
            SourceCopy = SourceTable.Clone();
            foreach (DataRow rw in SourceTable.Rows)
            {
                DataRow nr = SourceCopy.NewRow();
                nr.ItemArray = rw.ItemArray;
                SourceCopy.Rows.Add(nr);
            }

            CurrentAction = DisplayMode.ConfigMode.SouborPristroj;

            // The diagram must be attached before CreateSeries adds the series to it and before
            // its axes are titled.
            chart.Diagram = diagram;
            CreateSeries(actualStructure);
            diagram.ActualAxisX.Title = new AxisTitle { Content = CommonCore.Properties.Resources.sCas, FontSize = 22 };
            diagram.ActualAxisY.Title = new AxisTitle { Content = CommonCore.Properties.Resources.sHodnoty, FontSize = 22 };
            ChartHelpers.EnableNavigation(chart, diagram);
            ChartHelpers.ConfigureLegend(chart);
            ChartHelpers.AddChartTitle(chart, CommonCore.Properties.Resources.sOkamH);
            ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D)chart.Diagram).ActualAxisY);

            // The theme is set on the host before the chart is placed in it.
            ThemeManager.SetThemeName(ChartHost, StringTable.Get(-434671503));
            ChartHost.Content = chart;

            // LoadTable already ran SelectDefaultSeries, but the series exist only from here on,
            // so selection runs again.
            SelectDefaultSeries();
            // Needs actualStructure set; columns are named by Mark, so two nodes with the same
            // mark would make Columns.Add throw.
            BuildHistoryColumns();

            // Checking this radio raises ModeRadio_Checked, which shows the two table export
            // buttons.
            RawRadio.IsChecked = true;

            {
                DateTime startTime = actualStructure.ActualInformation.Cas.GetDateTime();
                StartTimeLabel.Content = mainWindow.FormatTime(startTime);
                // RunActionAsync casts OptionsHost.Content to CountdownPage on every call, so this
                // content must be set before any refresh or write.
                OptionsHost.Content = new CountdownPage(mainWindow, DisplayMode.TestTypes.Wet);
                SeriesCheckBox.IsChecked = true;

                RawHelpIcon.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sHelpOkamH_0);
                TimeHelpIcon.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sHelpOkamH_1);
                ValueHelpIcon.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sHelpOkamH_2);
                StatisticsHelpIcon.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sHelpOkamH_3);
                ChartHelpIcon.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sHelpOkamH_4);

                // The separate chart button and the system label in LoadTable appear only when
                // HASP.HaspInfo.jeTovarniKlic is true.
                if (HASP.HaspInfo.jeTovarniKlic)
                {
                    OpenChartButton.Visibility = Visibility.Visible;
                    OpenChartButton.Content = CommonCore.Properties.Resources.sGraf + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sPro + StringTable.Get(-434671600);
                }
                else
                {
                    OpenChartButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Builds a view of stored readings from a stream: the export column is hidden and no
        /// series or history columns are created, so only the table is filled.
        /// </summary>
        public ReadingsWindow(System.IO.MemoryStream stream, MainWindow owner)
        {
            InitializeComponent();

            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            ExportColumn.Visibility = Visibility.Collapsed;
            CurrentAction = DisplayMode.ConfigMode.SouborPristroj;

            ContentDT content = new ContentDT(stream, true);

            actualStructure = Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(content, false);

            // ParamTree must be replaced before LoadTable, which reads it for the system label.
            mainWindow.ParamTree = content.treeStructure;

            LoadTable(actualStructure, true);

            // The stored reading time is appended to the window title.
            Title = Title + StringTable.Get(-434671608) + mainWindow.FormatTime(actualStructure.ActualInformation.Cas.GetDateTime());
        }

        /// <summary>
        /// One line series per node, unchecked in the legend; the qualitative argument scale treats
        /// each read time as a separate category instead of placing it on a continuous time axis.
        /// </summary>
        internal void CreateSeries(ActualStructure structure)
        {
            series = new List<LineSeries2D>();
            for (int i = 0; i < structure.Nodes.Count; i++)
            {
                LineSeries2D lineSeries = new LineSeries2D { ArgumentScaleType = ScaleType.Qualitative, CheckedInLegend = false };
                series.Add(lineSeries);
            }

            for (int k = 0; k < series.Count; k++)
            {
                diagram.Series.Add(series[k]);
            }
        }
        /// <summary>
        /// With no choice yet, picks the first analog node whose unit text contains any of four
        /// strings, for example index 2 when Nodes[0] is digital and only Nodes[2] has a matching
        /// unit; if none matches, the index stays -1. Otherwise it takes the grid's current row
        /// when one is selected.
        /// </summary>
        internal void SelectDefaultSeries()
        {
            if (SelectedSeriesIndex == -1)
            {
                for (int i = 0; i < actualStructure.Nodes.Count; i++)
                {
                    if (actualStructure.Nodes[i].Velicina.Typ == TYP.Analog && (((ANALOGDATA)actualStructure.Nodes[i].Velicina).Jednotky.Contains(StringTable.Get(-434671610)) ||
                       ((ANALOGDATA)actualStructure.Nodes[i].Velicina).Jednotky.Contains(StringTable.Get(-434671554)) ||
                       ((ANALOGDATA)actualStructure.Nodes[i].Velicina).Jednotky.Contains(StringTable.Get(-434671562)) ||
                       ((ANALOGDATA)actualStructure.Nodes[i].Velicina).Jednotky.Contains(StringTable.Get(-434671570))))
                    {
                        SelectedSeriesIndex = i;
                        break;
                    }
                }
            }
            else if (ValuesGrid.SelectedIndex != -1)
            {
                SelectedSeriesIndex = ValuesGrid.SelectedIndex;
            }
            // The handler is detached while the selection is set from code, because
            // ValuesGrid_SelectionChanged would otherwise clear all chart points.
            ValuesGrid.SelectionChanged -= ValuesGrid_SelectionChanged;
            ValuesGrid.SelectedIndex = SelectedSeriesIndex;
            ValuesGrid.SelectionChanged += ValuesGrid_SelectionChanged;
        }
        internal void BuildHistoryColumns()
        {
            HistoryTable = new DataTable();
            HistoryTable.Columns.Add(CommonCore.Properties.Resources.sCas, typeof(string));
            for (int i = 0; i < actualStructure.Nodes.Count; i++)
            {
                HistoryTable.Columns.Add(new DataColumn(actualStructure.Nodes[i].Mark, typeof(string)));
            }
        }
        /// <summary>
        /// Rebuilds SourceTable from the structure and rebinds the grid; selectSeries is false on
        /// refresh so the user's chosen row is kept.
        /// </summary>
        public void LoadTable(ActualStructure structure, bool selectSeries)
        {
            SystemLabel.Visibility = Visibility.Collapsed;
            if (HASP.HaspInfo.jeTovarniKlic)
            {
                SystemLabel.Visibility = Visibility.Visible;
                SystemLabel.Content = CommonCore.CommonParam.dejNazevSystemuBezAdresy(mainWindow.ParamTree) + StringTable.Get(-434671608) + mainWindow.ParamTree.ConstParam.VyrobniCisloPristroje.ToString();
            }

            // TotDataTable returns a new table, so rebinding replaces every row object in the
            // grid.
            SourceTable = structure.TotDataTable();
            ValuesGrid.ItemsSource = SourceTable.DefaultView;
            if (selectSeries)
            {
                SelectDefaultSeries();
            }
        }
        /// <summary>
        /// Returns the Oznaceni of the first node of type CisloObjektu, or an empty string when
        /// there is none; the history code compares this with each node's Mark.
        /// </summary>
        internal string FindPrimaryLabel()
        {
            string label = string.Empty;
            for (int i = 0; i < actualStructure.Nodes.Count; i++)
            {
                if (actualStructure.Nodes[i].Velicina.Typ == TYP.CisloObjektu)
                {
                    return ((OBJEKTCISLODATA)actualStructure.Nodes[i].Velicina).Oznaceni;
                }
            }

            return label;
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Both RefreshButton and WriteButton use this handler; RunActionAsync picks the branch by
        /// comparing the sender.
        /// </summary>
        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            IsBusy = true;
            RunActionAsync(sender, DisplayMode.ConfigMode.Okamzite, false, true);
        }
        /// <summary>
        /// As an async void method its errors never reach the caller: all failures end in
        /// HandleCommError, and the finally block always turns the countdown tick back on.
        /// </summary>
        internal async void RunActionAsync(object sender, DisplayMode.ConfigMode action, bool force = false, bool restoreTick = true)
        {
            try
            {
                if (sender == RefreshButton)
                {
                    // A refresh reads only while the period or range option is chosen; otherwise
                    // the refresh branch does nothing.
                    if (((CountdownPage)OptionsHost.Content).PeriodRadio.IsChecked == true || ((CountdownPage)OptionsHost.Content).RangeRadio.IsChecked == true)
                    {
                        ((CountdownPage)OptionsHost.Content).IsTickEnabled = false;
                        object[] args = new object[] { mainWindow.ParamTree, true };
                        // args[1] becomes false only in period mode when IsBusy is false, meaning
                        // the call did not come through ActionButton_Click.
                        if (((CountdownPage)OptionsHost.Content).PeriodRadio.IsChecked == true && !IsBusy)
                        {
                            args[1] = false;
                        }

                        bool reload = false;
                        structReadData kni = await mainWindow.ExecuteCommandAsync(COMMAND.READ_VALUES, SUB_COMMAND.APPLICATION_SPECIFIC, args);

                        try
                        {
                            // A different board serial number or device type means another device
                            // is connected, so the view is rebuilt from a fresh full read.
                            if (kni.device.InformaceZabezpeceniPristroj.VyrobniCisloDesky != mainWindow.ParamTree.ConstParam.VyrobniCisloDesky || kni.device.InformaceZabezpeceniPristroj.Typ != mainWindow.ParamTree.ConstParam.Typ)
                            {
                                reload = true;
                                await ReloadStructureAsync();
                            }

                            // The parsed contents need the current parameter tree attached before
                            // they are turned into a structure.
                            kni.souborDT.treeStructure = mainWindow.ParamTree;

                            actualStructure = Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(kni.souborDT, false);
                            // A changed parameter CRC means the device's configuration changed
                            // since this view was built, so it is rebuilt too.
                            if (parameterCrc != actualStructure.ActualInformation.CRCParametru)
                            {
                                reload = true;
                                await ReloadStructureAsync();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the message is shown; reload keeps whatever value it had
                            // before the failure.
                            mainWindow.ShowError(ex.Message);
                        }
                        // After a reload a new window replaces this one in the tab, so this
                        // instance skips all updates.
                        if (!reload)
                        {
                            LoadTable(actualStructure, false);

                            try
                            {
                                // Device time from the read, shown in the label and used as the
                                // chart argument for the new points.
                                DateTime readTime = actualStructure.ActualInformation.Cas.GetDateTime();
                                MeasurementStart = readTime;
                                LoadedAt = DateTime.Now;
                                if (((CountdownPage)OptionsHost.Content).PeriodRadio.IsChecked == true)
                                {
                                    StartTimeLabel.Content = mainWindow.FormatTime(readTime);
                                    {
                                        HistoryTable.Rows.Add(HistoryTable.NewRow());
                                        for (int i = 0; i < actualStructure.Nodes.Count; i++)
                                        {
                                            // Column 0 is rewritten on each node pass; in period
                                            // mode it holds the device time text.
                                            HistoryTable.Rows[HistoryTable.Rows.Count - 1][0] = actualStructure.ActualInformation.Cas.ToString(string.Empty);
                                            HistoryTable.Rows[HistoryTable.Rows.Count - 1][actualStructure.Nodes[i].Mark] = actualStructure.Nodes[i].Value.ToString();
                                            // The node whose mark matches the primary label stores
                                            // its display text instead of its raw value, which
                                            // ComputeAverage later skips when it cannot be parsed.
                                            if (FindPrimaryLabel() == actualStructure.Nodes[i].Mark)
                                            {
                                                HistoryTable.Rows[HistoryTable.Rows.Count - 1][actualStructure.Nodes[i].Mark] = actualStructure.Nodes[i].ValueString;
                                            }
                                        }
                                    }
                                }
                                if (((CountdownPage)OptionsHost.Content).RangeRadio.IsChecked == true)
                                {
                                    StartTimeLabel.Content = mainWindow.FormatTime(readTime);
                                    {
                                        HistoryTable.Rows.Add(HistoryTable.NewRow());
                                        for (int i = 0; i < actualStructure.Nodes.Count; i++)
                                        {
                                            // In range mode the time column is stamped with the PC
                                            // clock, not the device time.
                                            HistoryTable.Rows[HistoryTable.Rows.Count - 1][0] = DateTime.Now.ToString();
                                            HistoryTable.Rows[HistoryTable.Rows.Count - 1][actualStructure.Nodes[i].Mark] = actualStructure.Nodes[i].Value.ToString();
                                            if (FindPrimaryLabel() == actualStructure.Nodes[i].Mark)
                                            {
                                                HistoryTable.Rows[HistoryTable.Rows.Count - 1][actualStructure.Nodes[i].Mark] = actualStructure.Nodes[i].ValueString;
                                            }
                                        }
                                    }
                                }
                                if (HASP.HaspInfo.jeTovarniKlic)
                                {
                                    // Also pushes a one-row pivot of the fresh values into the
                                    // chart window, when it is open and its DataContext is a
                                    // MainViewModel.
                                    DataTable dt = BuildPivotTable(actualStructure.TotDataTable(), actualStructure.ActualInformation.TimeStamp);
                                    if (chartWindow != null && chartWindow.DataContext is MainViewModel main)
                                    {
                                        main.RefreshNewTable(dt);
                                    }
                                }
                                // Points are added after the history row, so a conversion failure
                                // here is caught by the surrounding handler and logged, while the
                                // history row stays.
                                AddSeriesPoints(actualStructure, readTime);
                            }
                            catch (Exception ex)
                            {
                                mainWindow.ShowError(ex.ToString());
                            }
                        }
                    }
                }
                if (sender == WriteButton)
                {
                    // Column 7 of the selected row holds an OBJEKTCISLODATA whose Typ and Cislo
                    // locate the node to write; a row must be selected.
                    var node = Telves.Comms.Core.DataFabric.PARAM.GetActualNodeStructure(actualStructure.Nodes, ((OBJEKTCISLODATA)((DataRowView)ValuesGrid.SelectedItem).Row.ItemArray[7]).Typ, ((OBJEKTCISLODATA)((DataRowView)ValuesGrid.SelectedItem).Row.ItemArray[7]).Cislo);

                    // Sends EditedValue for that node as a value (jakoValue) using a WRITE
                    // command.
                    await mainWindow.ExecuteCommandAsync(COMMAND.WRITE, SUB_COMMAND.U_ID, new object[] { node, EditedValue, ActualValueSetup.TYPEVALUE.jakoValue });
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
            finally
            {
                IsBusy = false;
                ((CountdownPage)OptionsHost.Content).IsTickEnabled = true;
            }
        }
        /// <summary>
        /// Adds one point per node at the given time, with the value converted to double and
        /// rounded to three places, so 12.34567 becomes 12.346; a value that is not numeric makes
        /// Convert throw. The legend name is rebuilt each time as name, separator and mark.
        /// </summary>
        internal void AddSeriesPoints(ActualStructure structure, DateTime time)
        {
            for (int i = 0; i < structure.Nodes.Count; i++)
            {
                series[i].Points.Add(new SeriesPoint(time, Math.Round(Convert.ToDouble((object)structure.Nodes[i].Value), 3)));
                series[i].DisplayName = structure.Nodes[i].Name + StringTable.Get(-434671578) + structure.Nodes[i].Mark;
            }
        }
        /// <summary>
        /// Reads the whole device again, stores the new parameter tree and CRC, and opens a fresh
        /// ReadingsWindow as the active session tab for the SouborPristroj mode, then tells the
        /// user the view was reinitialised.
        /// </summary>
        internal async Task ReloadStructureAsync()
        {
            mainWindow.RefreshOnUiThread();
            mainWindow.CloseTab(mainWindow.GetTabTitle(DisplayMode.ConfigMode.SouborPristroj));
            structReadData kni = await mainWindow.ExecuteCommandAsync(COMMAND.HW_TEST, SUB_COMMAND.U_ID, null);
            mainWindow.SetParamTree(kni.souborDT.treeStructure);
            ActualStructure structure = Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(kni.souborDT, false);
            parameterCrc = structure.ActualInformation.CRCParametru;

            ReadingsWindow winSOX = new ReadingsWindow(mainWindow, structure);
            mainWindow.ActiveSession = winSOX;
            mainWindow.OpenTab(DisplayMode.ConfigMode.SouborPristroj, winSOX);
            mainWindow.ShowMessage(CommonCore.Properties.Resources.sInicializace + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sOkamH);
        }
        /// <summary>
        /// Only a committed row edit that followed a TextBox edit asks for confirmation; Yes writes
        /// EditedValue to the device, No puts SelectedValue back into column 2. Either way the
        /// value column becomes read-only again.
        /// </summary>
        private void ValuesGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && valueEdited)
            {
                if (mainWindow.AskUser(CommonCore.Properties.Resources.sZapis + StringTable.Get(-434671393) + CommonCore.Properties.Resources.sPokracovat) == EventReturn.Yes)
                {
                    RunActionAsync(WriteButton, DisplayMode.ConfigMode.Okamzite, false, true);
                }
                else
                {
                    ((DataRowView)ValuesGrid.SelectedItem).Row.SetField(2, SelectedValue);
                }
                ValueColumn.IsReadOnly = true;
            }
        }
        /// <summary>
        /// Averages the cells of one history column that parse as doubles and skips the others; for
        /// "1.5", "2.5" and "3.5" it returns "2.5". It returns null when no cell parses, and the
        /// columnName must exist in HistoryTable.
        /// </summary>
        internal string ComputeAverage(string columnName)
        {
            List<double> lst = new List<double>();
            for (int i = 0; i < HistoryTable.Rows.Count; i++)
            {
                double d = 0;
                if (double.TryParse(HistoryTable.Rows[i].Field<object>(columnName).ToString(), out d))
                {
                    lst.Add(d);
                }
            }
            return lst.Count != 0 ? lst.Average().ToString() : null;
        }

        private void RefreshChartButton_Click(object sender, RoutedEventArgs e)
        {
            ClearSeriesPoints();
        }
        /// <summary>
        /// Empties every series and clears its name; the series themselves stay in the diagram.
        /// </summary>
        internal void ClearSeriesPoints()
        {
            for (int i = 0; i < series.Count; i++)
            {
                series[i].Points.Clear();
                series[i].DisplayName = string.Empty;
            }
        }

        #region Control events
        /// <summary>
        /// Builds exportTable from the mode that is checked, translates its column names for one
        /// OEM version, then writes it to XLS or TXT, or writes the chart to PDF, depending on
        /// which button was pressed.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                exportTable.Clear();
                if (RawRadio.IsChecked.GetValueOrDefault())
                {
                    // Raw mode keeps a copy of the current grid table with only its first six
                    // columns, removed from the end.
                    exportTable = SourceTable.Copy();
                    int j = 0;
                    while (j < exportTable.Columns.Count)
                    {
                        while (exportTable.Columns.Count != 6)
                        {
                            exportTable.Columns.RemoveAt(exportTable.Columns.Count - 1);
                        }

                        j++;
                    }

                }

                if (TimeRadio.IsChecked == true)
                {
                    exportTable = HistoryTable.Copy();
                }
                if (StatisticsRadio.IsChecked == true)
                {
                    // Statistics start from the baseline rows, add the current value column from
                    // SourceTable, and pair rows by index.
                    exportTable = SourceCopy.Copy();
                    DataColumn sourceValueColumn = SourceTable.Columns[StringTable.Get(-434671404)];
                    exportTable.Columns.Add(StringTable.Get(-434671424), sourceValueColumn.DataType);
                    for (int i = 0; i < exportTable.Rows.Count; i++)
                    {
                        exportTable.Rows[i][StringTable.Get(-434671424)] = SourceTable.Rows[i][StringTable.Get(-434671404)];
                    }
                    exportTable.Columns.Add(StringTable.Get(-434671370), sourceValueColumn.DataType);
                    exportTable.Columns.Add(StringTable.Get(-434671385), sourceValueColumn.DataType);
                    for (int i = 0; i < exportTable.Rows.Count; i++)
                    {
                        try
                        {
                            // Difference is current minus baseline rounded to four places, for
                            // example a baseline of 10.0 and a current value of 10.25 give "0.25".
                            exportTable.Rows[i][StringTable.Get(-434671370)] = (Math.Round(Convert.ToDouble(exportTable.Rows[i][StringTable.Get(-434671424)].ToString())
                                - Convert.ToDouble(exportTable.Rows[i][StringTable.Get(-434671404)].ToString()),
                                4)).ToString();

                            // The average comes from the HistoryTable column named after this
                            // row's mark, so it stays null until period or range reads have been
                            // recorded.
                            exportTable.Rows[i][StringTable.Get(-434671385)] = ComputeAverage(exportTable.Rows[i].Field<object>(StringTable.Get(-434671539)).ToString());
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                    // The column list is copied first so columns can be removed while it is looped
                    // over.
                    foreach (DataColumn dc in exportTable.Columns.Cast<DataColumn>().ToList())
                    {
                        if (dc.ColumnName == StringTable.Get(-434671471) ||
                            dc.ColumnName == StringTable.Get(-434671475) ||
                            dc.ColumnName == StringTable.Get(-434671426) ||
                            dc.ColumnName == StringTable.Get(-434671448) ||
                            dc.ColumnName == StringTable.Get(-434671450) ||
                            dc.ColumnName == StringTable.Get(-434671274))
                        {
                            exportTable.Columns.Remove(dc.ColumnName);
                        }
                    }
                }

                // Only for this OEM version, internal column keys are replaced by localised
                // captions through TranslateColumnName.
                if (mainWindow.OemVersion == OEM_Version.PowerLab)
                {
                    for (int j = 0; j < exportTable.Columns.Count; j++)
                    {
                        exportTable.Columns[j].ColumnName = TranslateColumnName(exportTable.Columns[j].ColumnName);
                    }
                }
                if (sender == SaveTableButton)
                {
                    // The file name is built from the archive folder, the device's export name and
                    // the window caption resource, plus a suffix.
                    string fileName = mainWindow.ArchiveFolder + mainWindow.GetExportName(TYPE_NAME_DT.jPowerLab,
                   mainWindow.ParamTree) + StringTable.Get(-434671296) + CommonCore.Properties.Resources.sOkamH + StringTable.Get(-434671240);
                    mainWindow.ExportToXls(exportTable, fileName);
                    mainWindow.ShowFileMessage(fileName, CommonCore.Properties.Resources.sPrikazProveden);
                }
                else if (sender == ExportTxtButton)
                {
                    Spire.DataExport.TXT.TXTExport spDatEx = new Spire.DataExport.TXT.TXTExport();
                    // The TXT export uses the user's chosen culture with fixed date, time and
                    // float formats.
                    spDatEx.DataFormats.CultureName = CommonCore.CultureHelper.zvolenyCulture.Name;

                    spDatEx.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
                    spDatEx.DataTable = exportTable;
                    spDatEx.DataFormats.DateTime = StringTable.Get(-434671241);
                    spDatEx.DataFormats.Time = StringTable.Get(-434671329);
                    spDatEx.DataFormats.Float = StringTable.Get(-434671346);
                    // With no action after export, the written file is not opened.
                    spDatEx.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
                    string txtFileName = mainWindow.ArchiveFolder + mainWindow.GetExportName(TYPE_NAME_DT.jPowerLab,
                   mainWindow.ParamTree) + StringTable.Get(-434671296) + CommonCore.Properties.Resources.sOkamH + StringTable.Get(-434671299);
                    spDatEx.SaveToFile(txtFileName);
                    mainWindow.ShowFileMessage(txtFileName, CommonCore.Properties.Resources.sPrikazProveden);
                }
                else if (sender == ExportChartButton)
                {
                    // The table is still built for a chart export, but only the chart control is
                    // written here.
                    string fileName = mainWindow.ArchiveFolder + mainWindow.GetExportName(TYPE_NAME_DT.jPowerLab,
                   mainWindow.ParamTree) + StringTable.Get(-434671296) + CommonCore.Properties.Resources.sOkamH + StringTable.Get(-434671296) + CommonCore.Properties.Resources.sGraf + StringTable.Get(-434671320);
                    mainWindow.ExportChartToPdf(fileName, chart);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or saving shows the full exception text instead of
                // throwing.
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sChyba + StringTable.Get(-434671496) + ex.ToString());
            }
        }

        /// <summary>
        /// Maps the known internal column keys to resource captions and returns any other name
        /// unchanged.
        /// </summary>
        internal string TranslateColumnName(string columnName)
        {
            if (columnName == StringTable.Get(-434671404))
            {
                return CommonCore.Properties.Resources.sSloupecOkamValue;
            }
            else if (columnName == StringTable.Get(-434671424))
            {
                return CommonCore.Properties.Resources.sSloupecOkamLastVal;
            }
            else if (columnName == StringTable.Get(-434671370))
            {
                return CommonCore.Properties.Resources.sSloupecOkamDif;
            }
            else if (columnName == StringTable.Get(-434671385))
            {
                return CommonCore.Properties.Resources.sSloupecOkamAverage;
            }
            else if (columnName == StringTable.Get(-434671539))
            {
                return CommonCore.Properties.Resources.sSloupecOkamMark;
            }
            else if (columnName == StringTable.Get(-434671522))
            {
                return CommonCore.Properties.Resources.sSloupecOkamName;
            }
            else if (columnName == StringTable.Get(-434671471))
            {
                return CommonCore.Properties.Resources.sSloupecOkamState;
            }
            else if (columnName == StringTable.Get(-434671426))
            {
                return CommonCore.Properties.Resources.sSloupecOkamAdd;
            }
            else if (columnName == StringTable.Get(-434671274))
            {
                return CommonCore.Properties.Resources.sSloupecOkamMyValue;
            }
            else if (columnName == StringTable.Get(-434671321))
            {
                return CommonCore.Properties.Resources.sJednotka;
            }
            else
            {
                return columnName;
            }
        }

        /// <summary>
        /// Re-binds legend visibility to the checkbox each time it is checked or unchecked.
        /// </summary>
        private void SeriesCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if (sender == SeriesCheckBox)
            {
                ChartHelpers.SetLegendVisibility(chart, SeriesCheckBox);
            }
        }
        #endregion

        /// <summary>
        /// A TextBox edit sets the write flag and stores the validated number in EditedValue. A
        /// commit of text that is no number keeps the cell in editing, so no earlier EditedValue
        /// reaches column 2 or the device. Edits made with other editors clear the flag.
        /// </summary>
        private void ValuesGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditingElement is TextBox)
            {
                valueEdited = true;
                if (mainWindow.ValidateTextBox((TextBox)e.EditingElement, DisplayMode.FieldIndex.AplikacniParametry).HasError == false && ((TextBox)e.EditingElement).Text != string.Empty)
                {
                    EditedValue = (double)mainWindow.ValidateTextBox((TextBox)e.EditingElement, DisplayMode.FieldIndex.AplikacniParametry).Value;
                }
                else if (e.EditAction == DataGridEditAction.Commit)
                {
                    e.Cancel = true;
                    return;
                }
                ((DataRowView)ValuesGrid.SelectedItem).Row.SetField(2, EditedValue);
            }
            else
            {
                valueEdited = false;
            }
        }

        /// <summary>
        /// Checks only the new row's series in the legend (the chosen one when a refresh's rebind
        /// left no row selected), then takes the new row as the chosen series and clears all chart
        /// points. It also saves the row's column 2 so a declined write can restore it.
        /// </summary>
        private void ValuesGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int i = 0; i < series.Count; i++)
            {
                series[i].CheckedInLegend = i == (ValuesGrid.SelectedIndex != -1 ? ValuesGrid.SelectedIndex : SelectedSeriesIndex);
            }
            if (ValuesGrid.SelectedItem != null)
            {
                SelectedSeriesIndex = ValuesGrid.SelectedIndex;
                RefreshChartButton_Click(ValuesGrid, null);
                double.TryParse(((DataRowView)ValuesGrid.SelectedItem).Row.ItemArray[2].ToString(), out SelectedValue);
            }
        }

        /// <summary>
        /// Unlocks the value column and starts editing column 2 of the selected row; RowEditEnding
        /// locks it again.
        /// </summary>
        private void EditValueButton_Click(object sender, RoutedEventArgs e)
        {
            if (ValuesGrid.SelectedIndex == -1)
                return;
            ValueColumn.IsReadOnly = false;
            ValuesGrid.CurrentCell = new DataGridCellInfo(ValuesGrid.Items[ValuesGrid.SelectedIndex], ValuesGrid.Columns[2]);
            ValuesGrid.BeginEdit();
        }

        /// <summary>
        /// Configures the grid with the selection handler detached, then resets the choice to -1 so
        /// SelectDefaultSeries searches the nodes again.
        /// </summary>
        private void ValuesGrid_Loaded(object sender, RoutedEventArgs e)
        {
            ValuesGrid.SelectionChanged -= ValuesGrid_SelectionChanged;
            mainWindow.scrol_to(ValuesGrid, 1);
            SelectedSeriesIndex = -1;
            ValuesGrid.SelectionChanged += ValuesGrid_SelectionChanged;
            SelectDefaultSeries();
        }

        private void ShowInfoButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows a status report built from the current reading's information.
            mainWindow.ShowMessage(mainWindow.BuildStatusReport(actualStructure.ActualInformation));
        }

        /// <summary>
        /// Hides all export buttons, then shows the table buttons for the raw, time and statistics
        /// modes and only the chart button for chart mode.
        /// </summary>
        private void ModeRadio_Checked(object sender, RoutedEventArgs e)
        {
            SaveTableButton.Visibility = Visibility.Collapsed; ExportTxtButton.Visibility = Visibility.Collapsed; ExportChartButton.Visibility = Visibility.Collapsed;
            if (RawRadio.IsChecked.GetValueOrDefault())
            {
                SaveTableButton.Visibility = Visibility.Visible; ExportTxtButton.Visibility = Visibility.Visible;
            }
            if (TimeRadio.IsChecked.GetValueOrDefault())
            {
                SaveTableButton.Visibility = Visibility.Visible; ExportTxtButton.Visibility = Visibility.Visible;
            }
            if (StatisticsRadio.IsChecked.GetValueOrDefault())
            {
                SaveTableButton.Visibility = Visibility.Visible; ExportTxtButton.Visibility = Visibility.Visible;
            }
            if (ChartRadio.IsChecked.GetValueOrDefault())
            {
                ExportChartButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Turns the name, mark and value rows into a single row: a time column, a group column
        /// holding the first name-mark key, and one double column per distinct key. For rows (U,
        /// L1, "230.1") and (I, L1, "x") it gives the key columns U-L1 = 230.1 and I-L1 = empty. It
        /// throws ArgumentException when any of the three source columns is missing.
        /// </summary>
        public DataTable BuildPivotTable(DataTable source, DateTime timeStamp)
        {
            if (!source.Columns.Contains(StringTable.Get(-434671539)) ||
                !source.Columns.Contains(StringTable.Get(-434671404)) ||
                !source.Columns.Contains(StringTable.Get(-434671522)))
            {
                throw new ArgumentException(StringTable.Get(-434671150));
            }
            DataTable result = new DataTable();
            DataColumn dc_Cas = new DataColumn(StringTable.Get(-434671031), typeof(DateTime));
            result.Columns.Add(dc_Cas);
            DataColumn dc_Group = new DataColumn(StringTable.Get(-434671036), typeof(string));
            result.Columns.Add(dc_Group);
            foreach (string key in source.AsEnumerable().Select(row => row.Field<string>(StringTable.Get(-434671522)) + StringTable.Get(-434671531) + row.Field<string>(StringTable.Get(-434671539))).Distinct())
            {
                result.Columns.Add(key, typeof(double));
            }
            DataRow dr = result.NewRow();
            dr[StringTable.Get(-434671031)] = timeStamp;

            string firstKey;
            firstKey = source.AsEnumerable().Select(row => row.Field<string>(StringTable.Get(-434671522)) + StringTable.Get(-434671531) + row.Field<string>(StringTable.Get(-434671539))).FirstOrDefault();
            // The first key is null only when the source has no rows, and then the group cell is
            // left empty.
            if (firstKey != null)
            {
                dr[StringTable.Get(-434671036)] = firstKey;
            }
            else
            {
                dr[StringTable.Get(-434671036)] = DBNull.Value;
            }

            foreach (DataRow rw in source.Rows)
            {
                string name = rw[StringTable.Get(-434671522)].ToString();
                string mark = rw[StringTable.Get(-434671539)].ToString();
                string columnKey = name + StringTable.Get(-434671531) + mark;
                object value = rw[StringTable.Get(-434671404)];
                // Null or unparsable values leave the cell empty; when two rows share a key, the
                // later one wins.
                if (value != DBNull.Value && value != null)
                {
                    double number;
                    if (double.TryParse(value.ToString(), out number))
                    {
                        dr[columnKey] = number;
                    }
                }
            }
            result.Rows.Add(dr);
            return result;
        }

        private void OpenChartButton_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the window in chartWindow so later refreshes in RunActionAsync can push new
            // pivot rows into it.
            chartWindow = new ChartWindow(BuildPivotTable(actualStructure.TotDataTable(), actualStructure.ActualInformation.TimeStamp), true);
            chartWindow.Show();
        }
    }
}
