/*
 * Shows three tables of on/off signals over time as stacked step lines in one chart, with
 * crosshair labels giving each signal's raw 0 or 1. The constructor turns the status rows into one
 * string column per state bit, drops columns that are never true from the position and status
 * tables, names all three tables and stores them, then draws through RefreshCharts.
 * LBTab_Chart_0_RefreshStart builds a fresh diagram, has AddLineStepSeries2D add one series per
 * column at a shared, growing vertical offset, and reattaches the crosshair handler. The buttons
 * can redraw from the stored tables, redraw from copies that hold only legend-checked columns, or
 * tick only one table's series in the legend, matching series by the table name inside their
 * display names.
 */
using static Telves.Comms.Core.DataFabric.PARAM;
using DevExpress.Xpf.Charts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for DataChartWindow.xaml
    /// </summary>
    public sealed partial class DataChartWindow : Window
    {
        /// <summary>
        /// The three tables drawn on refresh, in this order. The constructor sets them once, and
        /// the rebuild button reads them but never replaces them, so refresh always returns to the
        /// full data.
        /// </summary>
        private System.Data.DataTable DgtStatusword;
        private System.Data.DataTable DgtEv;
        private System.Data.DataTable DgtCoolDownPumpRight;
        /// <summary>
        /// Kept so the previous crosshair handler can be detached before a new one is attached on
        /// each redraw.
        /// </summary>
        private CustomDrawCrosshairEventHandler crosshairHandler;

        public DataChartWindow(ContentDT content, System.Data.DataTable positionData, System.Data.DataTable statusData, System.Data.DataTable coolDownData)
        {
            InitializeComponent();

            var statusWordData = StringToDataTable(content, statusData);
            // Only the position table and the converted status table are pruned; the cool-down
            // table keeps every column. This call changes the caller's positionData in place, as
            // do the TableName assignments below.
            RemoveEmptyColumns(positionData);
            RemoveEmptyColumns(statusWordData);

            // These names are appended to every series display name and are matched again by the
            // rebuild and hide-series buttons, so they must stay equal to the literals used there.
            positionData.TableName = "DgtOstatniPoloz21a";
            statusWordData.TableName = "Statusword";
            coolDownData.TableName = "DgtCoolDownPump1";

            DgtStatusword = positionData;
            DgtEv = statusWordData;
            DgtCoolDownPumpRight = coolDownData;

            RefreshCharts();
        }


        internal void RefreshCharts()
        {
            LBTab_Chart_0_RefreshStart(DgtStatusword, DgtEv, DgtCoolDownPumpRight);
            LabelsCheckBox.IsChecked = true;
        }

        /// <summary>
        /// Builds one row per source row. Column 0 of the source is cast to DateTime and becomes
        /// the timestamp, and column 3 is read as two space-separated hex words that are decoded
        /// through StatusWord. Each state's NazevLng becomes a string column holding the state's
        /// Stav text. Columns are added when first met, so rows added earlier hold DBNull in
        /// columns that appear later. A value with fewer than two tokens, or with a non-hex token,
        /// throws.
        /// </summary>
        private System.Data.DataTable StringToDataTable(ContentDT laChild, System.Data.DataTable altDT)
        {
            StatusWord BitUstatus = default;

            DataTable history_without_prices = new DataTable();
            history_without_prices.Columns.Add(ResourceStrings.GetString(-103259646), typeof(DateTime));  
            foreach (DataRow loRow in altDT.Rows)
            {
                var lpolozka = loRow;
                // A new StatusWord is made for each row, so no bit state carries over from the
                // previous row.
                BitUstatus = new StatusWord((TYPDIAGNOSTIKY)2);
                BitUstatus.ConstParam = laChild.constParam;
                DataRow lnRow;
                string[] slova;

                DateTime datum = (DateTime)lpolozka[0];
                string hodnota = lpolozka[3].ToString();
                slova = hodnota.Split(' ');
                // The second token fills w32_0. Example: "0000000A 00000001" gives w32_0 = 1 and
                // w32_1 = 10.
                BitUstatus.w32_0 = Convert.ToUInt32(slova[1], 16);
                BitUstatus.w32_1 = Convert.ToUInt32(slova[0], 16);
                /* doplneni sloupcu */
                foreach (INFORMACEBITUSTATUSU hodnoty in BitUstatus.states)
                {
                    string sloupec = hodnoty.NazevLng;
                    if (!history_without_prices.Columns.Contains(sloupec))
                    { 
                        history_without_prices.Columns.Add(sloupec, typeof(string));
                    } 
                }
                lnRow = history_without_prices.NewRow();
                lnRow[ResourceStrings.GetString(-103259646)] = datum;
                foreach (INFORMACEBITUSTATUSU stav in BitUstatus.states)
                { 
                   lnRow[stav.NazevLng] = stav.Stav.ToString();
                }
                history_without_prices.Rows.Add(lnRow);

            }
            return history_without_prices;
        }

        public void RemoveEmptyColumns(DataTable table)
        {
            /* provedu test, jestli je sloupec prazdny */ 
            List<DataColumn> columnsToRemove = new List<DataColumn>();
            // The timestamp column is always kept. Any other column stays only if at least one
            // row's value text equals "true" in any case, as bool's "True" does. On an empty
            // table, every other column is removed.
            foreach (DataColumn column in table.Columns)
            {
                if (column.ColumnName == ResourceStrings.GetString(-103259646))
                {
                    continue;
                }
                bool flag = false;
                foreach (DataRow row in table.Rows)
                {
                    if (string.Equals(row[column].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    columnsToRemove.Add(column);
                }
            }
            // Columns are removed after the scan because changing Columns while enumerating it
            // throws.
            foreach (DataColumn columnToRemove in columnsToRemove)
            {
                table.Columns.Remove(columnToRemove);
            }
        }


        /// <summary>
        /// Each call builds a whole new diagram, so the series from the previous draw are dropped
        /// when it is assigned to MainChart. The three tables share lnCoord, so each table's series
        /// sit above those of the table before it.
        /// </summary>
        private void LBTab_Chart_0_RefreshStart(System.Data.DataTable dgt_Statusword, System.Data.DataTable dgt_ev, System.Data.DataTable dgt_cooldownpumpright)
        {
            XYDiagram2D lnDiagram = new XYDiagram2D();
            ChartHelpers.EnableNavigation(MainChart, lnDiagram);
            ChartHelpers.ConfigureLegend(MainChart);
            MainChart.Legend.ReverseItems = true;
            AxisY2D axisY = new AxisY2D
            {
                Title = new AxisTitle
                {
                    Content = string.Empty
                },
                Label = new AxisLabel
                {
                    Visible = false
                }
            };
            lnDiagram.AxisY = axisY;
            // Vertical distance between series lanes. A 0/1 signal drawn at offset n spans n to
            // n+1, which leaves a gap of 1 before the next lane.
            double d = 2.0;
            double lnCoord = 0.0;
            AddLineStepSeries2D(dgt_Statusword, lnDiagram, d, ref lnCoord);
            AddLineStepSeries2D(dgt_ev, lnDiagram, d, ref lnCoord);
            AddLineStepSeries2D(dgt_cooldownpumpright, lnDiagram, d, ref lnCoord);

            MainChart.Diagram = lnDiagram;
            ((XYDiagram2D)MainChart.Diagram).ActualAxisX.DateTimeScaleOptions = new ManualDateTimeScaleOptions
            {
                MeasureUnit = DateTimeMeasureUnit.Second,
                AutoGrid = false,
                GridAlignment = DateTimeGridAlignment.Minute
            };
            ((Axis)((XYDiagram2D)MainChart.Diagram).ActualAxisX).DateTimeOptions = new DateTimeOptions
            {
                Format = DateTimeFormat.Custom,
                FormatString = "yyyy-MM-dd HH:mm:ss"
            };
            MainChart.CrosshairOptions = new CrosshairOptions
            {
                GroupHeaderPattern = "Datum a čas: {A:yyyy-MM-dd HH:mm:ss}",
                ShowOnlyInFocusedPane = false,
                CrosshairLabelMode = CrosshairLabelMode.ShowForNearestSeries,
                ContentShowMode = (CrosshairContentShowMode)(-1)
            };

            ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D)MainChart.Diagram).ActualAxisY);

            // Detaching first keeps redraws from stacking handlers. On the first draw the field is
            // null and removing it does nothing.
            MainChart.CustomDrawCrosshair -= crosshairHandler;
            crosshairHandler = (sender, e) =>
            {
                List<string> strings = new List<string>();
                List<Brush> CrosshairElementsBrush = new List<Brush>();
                // Only points carrying a Tag give a label. AddLineStepSeries2D sets that Tag to
                // the unshifted 0 or 1, so the crosshair shows the raw value and not the lane
                // offset.
                foreach (CrosshairElement crosshairElement in e.CrosshairElements)
                {
                    if (crosshairElement.SeriesPoint.Tag != null)
                    { 
                        strings.Add(crosshairElement.Series.DisplayName + ": " + crosshairElement.SeriesPoint.Tag);
                        CrosshairElementsBrush.Add(crosshairElement.LabelElement.MarkerBrush);
                    }
                }
                // Labels are written back in reverse order. Example: with three tagged elements,
                // element 0 gets strings[2] and element 2 gets strings[0]. An element whose
                // reversed index is past the end of strings keeps its own text.
                for (int i = 0; i < e.CrosshairElements.Count; i++)
                {
                    int desiredElementIndex = e.CrosshairElements.Count - i - 1;
                    if (desiredElementIndex < strings.Count)
                    {
                        e.CrosshairElements[i].LabelElement.Text = strings[desiredElementIndex];
                        e.CrosshairElements[i].LabelElement.MarkerBrush = CrosshairElementsBrush[desiredElementIndex];
                    }
                }
            };
            MainChart.CustomDrawCrosshair += crosshairHandler;

        }

        /// <summary>
        /// Definition of LineStepSeries for XYDiagram
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="diagram"></param>
        /// <param name="increment"></param>
        /// <param name="lnCoord"></param>
        private void AddLineStepSeries2D(System.Data.DataTable dataTable, XYDiagram2D diagram, double increment, ref double lnCoord)
        {
            // Walks the columns from the last down to index 1, so column 0 is taken as the
            // timestamp and never drawn, and series are added in reverse column order.
            for (int column = dataTable.Columns.Count - 1; column >= 1; column--)
            {
                string lnName = dataTable.Columns[column].ColumnName;
                LineStepSeries2D series = new LineStepSeries2D
                {
                    DisplayName = lnName + "\u002C " + dataTable.TableName,
                    ArgumentScaleType = ScaleType.DateTime,
                    CrosshairLabelPattern = "{V}",
                    Tag = dataTable
                };
                foreach (DataRow lsPolozka in dataTable.Rows)
                {
                    int seriesPoint;
                    DateTime argument = (DateTime)lsPolozka[ResourceStrings.GetString(-103259646)];
                    // Convert.ToBoolean parses the "True"/"False" text of the status table as well
                    // as real bool values. The plotted Y is that 0 or 1 plus the lane offset,
                    // while the point Tag keeps the bare value for the crosshair.
                    seriesPoint = Convert.ToBoolean(lsPolozka[column]) ? 1 : 0;
                    SeriesPoint lsSeriesPoint = new SeriesPoint(argument, seriesPoint + lnCoord)
                    {
                        Tag = seriesPoint
                    };
                    series.Points.Add(lsSeriesPoint);
                }
                diagram.Series.Add(series);
                lnCoord += increment;
            }
            // After a table's series, one extra step is added as a gap between tables, unless the
            // table has at most one drawn column. Example: a timestamp plus two columns puts
            // series at 0 and 2 and leaves lnCoord at 6 for the next table, while a timestamp plus
            // one column leaves it at 2.
            if (dataTable.Columns.Count <= 2)
            {
                increment = 0.0;
            }
            lnCoord += increment;
        }

        /// <summary>
        /// Reaction on action Checked or Unchecked of the legend and label check boxes
        /// </summary>
        private void LBTab_Chart_0_WorkingOnCheck_Event(object sender, RoutedEventArgs e)
        {
            var flag = true;
            if (sender == LegendCheckBox)
            {
                ChartHelpers.SetLegendVisibility(MainChart, LegendCheckBox);
            }

            if (sender == LabelsCheckBox)
            {
                // IsChecked is a nullable bool, so an indeterminate state takes the else branch
                // like unchecked.
                if (LabelsCheckBox.IsChecked == flag)
                {
                    ChartHelpers.UpdateSeriesLegend(MainChart, true, LabelsCheckBox);
                }
                else
                {
                    ChartHelpers.UpdateSeriesLegend(MainChart, false, LabelsCheckBox);

                }
            }


        }

        /// <summary>
        /// Reaction on the chart buttons
        /// </summary>
        private void LBTab_Chart_0_Working_OnRefresh(object sender, RoutedEventArgs e)
        {
            if (sender == RefreshButton)
            {
                RefreshCharts();
            }

            /* vyber z legendy, refresh */
            if (sender == RebuildButton)
            {
                // The filtered copies are drawn but not stored, so a later refresh redraws all
                // columns again. Column order in each copy follows the order of series in the
                // diagram, which is the reverse of the table's, so each rebuild flips the drawing
                // order of a table's series.
                var positionStates = LBTab_Chart_GetInfo_LGS(DgtStatusword, "DgtOstatniPoloz21a");
                var statusStates = LBTab_Chart_GetInfo_LGS(DgtEv, "Statusword");
                var pumpStates = LBTab_Chart_GetInfo_LGS(DgtCoolDownPumpRight, "DgtCoolDownPump1");
                LBTab_Chart_0_RefreshStart(positionStates, statusStates, pumpStates);
            }
            if (sender == HideThirdSeriesButton)
            {
                // Each hide button ticks in the legend only the series of one table and unticks
                // all others. The series themselves stay in the diagram.
                ShowOnlySeries("DgtCoolDownPump1");
            }
            if (sender == HideSecondSeriesButton)
            {
                ShowOnlySeries("Statusword");
            }
            if (sender == HideFirstSeriesButton)
            {
                ShowOnlySeries("DgtOstatniPoloz21a");
            }
        }
        /// <summary>
        /// Builds a table holding only the columns whose series are checked in the legend
        /// </summary>
        /// <param name="NPTableDataStates">source table of the series</param>
        /// <param name="tableName">table name contained in the series names</param>
        /// <returns></returns>
        private System.Data.DataTable LBTab_Chart_GetInfo_LGS(DataTable NPTableDataStates, string tableName)
        {
            /* New table */
            DataTable LNTableDataStates = new DataTable();
            // The name is copied so that series drawn from this table still carry it for later
            // rebuilds and hide buttons.
            LNTableDataStates.TableName = NPTableDataStates.TableName;
            LNTableDataStates.Columns.Add(ResourceStrings.GetString(-103259646), typeof(DateTime));
            foreach (Series s in MainChart.Diagram.Series)
            {
                // A series belongs to this table when its display name contains tableName. The
                // remainder without the separator AddLineStepSeries2D puts before the table name,
                // trimmed, is looked up as a column of the source table, and only columns found
                // there are copied.
                bool LNExists = s.CheckedInLegend && s.DisplayName.Contains(tableName);
                if (!LNExists)
                {
                    continue;
                }
                var NPSeries = s.DisplayName.Replace("\u002C " + tableName, string.Empty).Trim();

                if (NPTableDataStates.Columns.Contains(NPSeries))
                {
                    LNTableDataStates.Columns.Add(NPSeries, NPTableDataStates.Columns[NPSeries].DataType);
                }
            }
            // Every source row is copied, holding only the kept columns. If no series of this
            // table is checked, the copy holds just timestamps and draws nothing.
            foreach (DataRow NPPolozky in NPTableDataStates.Rows)
            {
                DataRow lnRow = LNTableDataStates.NewRow();
                lnRow[ResourceStrings.GetString(-103259646)] = NPPolozky[ResourceStrings.GetString(-103259646)];
                foreach (DataColumn column in LNTableDataStates.Columns)
                {
                    bool kIs3 = column.ColumnName != ResourceStrings.GetString(-103259646);
                    if (kIs3 != false)
                    { 
                        lnRow[column.ColumnName] = NPPolozky[column.ColumnName];
                    }
                }
                LNTableDataStates.Rows.Add(lnRow);
            }
            return LNTableDataStates;
        }

        private void ShowOnlySeries(string tableName)
        {
            // Dispatcher.Invoke runs the loop on the window's UI thread and waits for it to
            // finish.
            Dispatcher.Invoke(new Action(() =>
            {
                foreach (Series series in MainChart.Diagram.Series)
                {
                    // Matching is by substring, so any series whose display name contains
                    // tableName anywhere is ticked.
                    if (series.DisplayName.Contains(tableName))
                    {
                        series.CheckedInLegend = true;
                    }
                    else
                    {
                        series.CheckedInLegend = false;
                    }
                }
            }));
        }

    }
}
