/*
 * Shows three DataTables of on/off signals as stacked step lines on one DevExpress chart, with
 * each column lifted into its own band on the Y axis. The constructor decodes one table's hex
 * status words into a column per state, drops columns of two tables that never hold the marker
 * value, names the tables and stores them in the three fields. RebuildChart then draws from those
 * fields. Buttons redraw from the stored tables, redraw from only the series still checked in the
 * legend, or check one table's series and uncheck the rest. Series are matched by the table name
 * carried in each DisplayName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.Drawing;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Windows.Forms;
using DevExpress.Xpf.Charts;

namespace App.Resources
{
    public sealed partial class DiagnosticsChartWindow : System.Windows.Window
    {
        /// <summary>
        /// These tables are kept as built by the constructor. Reset redraws from them, while the
        /// rebuild button draws from filtered copies and leaves these unchanged.
        /// </summary>
        DataTable dt_on;
        DataTable dt_off;
        DataTable dt_show;
        public DiagnosticsChartWindow(ContentDT k, DataTable q, DataTable @as, DataTable by)
        {
            InitializeComponent();

            // Only @as is decoded into per-state columns; q and by are used as given, and by keeps
            // its empty columns because only q and _q are pruned.
            var   _q = DIAGRAM_BINARY_DATAROW_TO_DATATABLE(k, @as);
            RemoveEmptyColumns(q);
            RemoveEmptyColumns(_q);
            // Each table name becomes part of every series DisplayName, and CLearMinMaxSeries and
            // AllSeriesVisability search for it there, so the same lookup keys must be used in
            // those calls.
            q.TableName = ResourceLookup.pvdx("47Jr7592");
            _q.TableName = ResourceLookup.pvdx("cEhz20FT");
            by.TableName = ResourceLookup.pvdx("pmzz431u");
            dt_on = q;
            dt_off = _q;
            dt_show = by;
            RebuildChart();
        }

        internal void RebuildChart()
        {
            InitChart(dt_on, dt_off, dt_show);
            crosshairCheckBox.IsChecked = true;
        }

        /// <summary>
        /// Builds one output row per input row, taking the time from column 0 and two
        /// space-separated hex words from column 3. Columns are created as state names appear, so a
        /// name first seen in a later row adds a column that earlier rows leave null.
        /// </summary>
        private DataTable DIAGRAM_BINARY_DATAROW_TO_DATATABLE(ContentDT k, DataTable q)
        {
           StatusWord stavbitu;


            DataTable dt_binary = new DataTable();
            dt_binary.Columns.Add(ResourceLookup.pvdx("V93j9265"), typeof(DateTime));
            foreach (DataRow item in q.Rows)
            {
                stavbitu = new StatusWord(Telves.Comms.Core.Enums.TYPDIAGNOSTIKY.PIDI);
                stavbitu.ConstParam = k.constParam;
                DateTime dd0 = (DateTime)item[0];

                var h = item[3].ToString(); 
                // At least two tokens are needed. The first goes to w32_1 and the second to w32_0,
                // so "0000000A 00000001" gives w32_1 = 10 and w32_0 = 1.
                var dd = h.Split(' ' );

           
                        stavbitu.w32_0 = Convert.ToUInt32(dd[1], 16);
                        stavbitu.w32_1 = Convert.ToUInt32(dd[0], 16);
                 

                foreach (INFORMACEBITUSTATUSU binar in stavbitu.states) //dohledam kazdy bit
                {
                    string columnName = binar.NazevLng;
                    if (!dt_binary.Columns.Contains(columnName)) //tvorba columnů
                    {
                        dt_binary.Columns.Add(columnName, typeof(string));
                    }
                }

                DataRow odradka = dt_binary.NewRow();
                odradka[ResourceLookup.pvdx("V93j9265")] = dd0;
                foreach (INFORMACEBITUSTATUSU binar in stavbitu.states) //dohledam kazdy bit
                {
                    // If two states share a name, the later state's value overwrites the earlier
                    // one in this row.
                    odradka[binar.NazevLng] = (binar.Stav).ToString();
                }
                dt_binary.Rows.Add(odradka);
            }
                return dt_binary;
        }


        /// <summary>
        /// A column survives only if at least one row's text equals the looked-up marker string,
        /// and the date-time column is always kept. Columns are collected first and removed after
        /// the loop because removing from Columns while enumerating it throws.
        /// </summary>
        public void RemoveEmptyColumns(DataTable dt)
        {
            List<DataColumn> colsToRemove = new List<DataColumn>();
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName == ResourceLookup.pvdx("V93j9265")) //kvuli datetime
                    continue;
                bool hasValue = false;
                foreach (DataRow row in dt.Rows)
                {
                    if (row[col].ToString() == ResourceLookup.pvdx("xOzTbQ3I"))
                    {
                        hasValue = true;
                        break;
                    }
                }

                if (!hasValue)
                {
                    colsToRemove.Add(col);
                }
            }

            foreach (var col in colsToRemove)
            {
                dt.Columns.Remove(col);
            }
        }


        /// <summary>
        /// Each call builds a new XYDiagram2D, so assigning it drops every series of the previous
        /// diagram. Y labels are hidden because a point's height is its 0/1 value plus its band
        /// offset.
        /// </summary>
        private void InitChart(DataTable dt_on, DataTable dt_of, DataTable dt_show)
        {
            XYDiagram2D A = new XYDiagram2D();
            ChartHelpers.EnableNavigation(chart, A);
            ChartHelpers.ConfigureLegend(chart);
            
            chart.Legend.ReverseItems = true;
 
            A.AxisY = new AxisY2D()
            {
                Title = new AxisTitle() { Content = string.Empty }, Label = new AxisLabel() { Visible = false } };

            // This is the band spacing: a 0/1 line uses one unit of its two-unit band, which
            // leaves a unit of gap above it.
            double zoom = 2.0;
            double cumulativeOffset = 0;

            AddBinarySeries(dt_on, A, zoom, ref cumulativeOffset);
            AddBinarySeries(dt_of, A, zoom, ref cumulativeOffset);
            AddBinarySeries(dt_show, A, zoom, ref cumulativeOffset);

            chart.Diagram = A;
            ((XYDiagram2D)chart.Diagram).ActualAxisX.DateTimeScaleOptions = new ManualDateTimeScaleOptions { MeasureUnit = DateTimeMeasureUnit.Second, AutoGrid = false, GridAlignment = DateTimeGridAlignment.Minute };
            ((XYDiagram2D)chart.Diagram).ActualAxisX.DateTimeOptions = new DateTimeOptions { Format = DateTimeFormat.Custom, FormatString = ResourceLookup.pvdx("OTm7FNJF") };
            chart.CrosshairOptions = new CrosshairOptions { GroupHeaderPattern = ResourceLookup.pvdx("vG9OaWXO"), CrosshairLabelMode = CrosshairLabelMode.ShowForNearestSeries, ContentShowMode = CrosshairContentShowMode.Default, ShowOnlyInFocusedPane = false };

            ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D)chart.Diagram).ActualAxisY);

            // Removing the handler before adding it keeps repeated InitChart calls from attaching
            // it more than once.
            chart.CustomDrawCrosshair -= new CustomDrawCrosshairEventHandler(chartControl1_CustomDrawCrosshair);
            chart.CustomDrawCrosshair += new CustomDrawCrosshairEventHandler(chartControl1_CustomDrawCrosshair);

        }

        /// <summary>
        /// Collects a label from each crosshair element whose point has a Tag, then writes those
        /// labels back in reverse order.
        /// </summary>
        void chartControl1_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            List<string> labelTexts = new List<string>();
            List<System.Windows.Media.Brush> markerBrushes = new List<System.Windows.Media.Brush>();
            foreach (var crosshairElement in e.CrosshairElements)
            {
                SeriesPoint rr = crosshairElement.SeriesPoint;
                if (rr.Tag != null)
                {
                    string labelText = string.Format(ResourceLookup.pvdx("iQ7eg8ZU"), crosshairElement.Series.DisplayName, rr.Tag);
                    labelTexts.Add(labelText);
                    markerBrushes.Add(crosshairElement.LabelElement.MarkerBrush);
                }
              
            }

            // Set labels' pattern and color.
            for (int i = 0; i < e.CrosshairElements.Count; i++)
            {
                // Element i takes label Count-1-i, so with three tagged elements element 0 gets
                // label 2 and element 2 gets label 0. With 3 elements and only 2 labels, element 0
                // has va = 2, which is out of range, so it keeps its default text.
                int va = e.CrosshairElements.Count - i - 1;

                if (va < labelTexts.Count)
                {
                    e.CrosshairElements[i].LabelElement.Text = labelTexts[va];
                    e.CrosshairElements[i].LabelElement.MarkerBrush = markerBrushes[va];
                }
            }
        }




        /// <summary>
        /// Adds one step series per column, from the last column down to index 1, so column 0 gets
        /// no series. Each point is its 0/1 value plus the running offset, which grows by zoom per
        /// series and by one extra zoom after a table with more than one data column. For example,
        /// with zoom 2 and a three-column table starting at 0, column 2 sits at 0–1, column 1 at
        /// 2–3, and the next table starts at 6.
        /// </summary>
        private void AddBinarySeries(DataTable dt, XYDiagram2D A, double zoom, ref double cumulativeOffset)
        {
            int dd = dt.Columns.Count - 1;
            while (dd >= 1)
            {
                var dd2 = dt.Columns[dd].ColumnName;
                var Sd2 = new LineStepSeries2D() { DisplayName = dd2 + ResourceLookup.pvdx("JLYeFWJ6") + dt.TableName, ArgumentScaleType = ScaleType.DateTime, CrosshairLabelPattern = ResourceLookup.pvdx("uOFk90jv"), Tag = dt };
                foreach (DataRow dr in dt.Rows)
                {
                    DateTime dd15 = (DateTime)dr[ResourceLookup.pvdx("V93j9265")];
                    int dd3 = Convert.ToBoolean(dr[dd]) ? 1 : 0;
                    // The Tag keeps the raw 0/1 so the crosshair handler shows the state rather
                    // than the offset height.
                    var A2 = new SeriesPoint(dd15, dd3 + cumulativeOffset) { Tag = dd3 };
                    Sd2.Points.Add(A2);
                }

                A.Series.Add(Sd2);
                // The offset accumulates through the ref parameter, so tables added later stack
                // above earlier ones.
                cumulativeOffset += zoom;
                dd--;
            }
            cumulativeOffset += (dt.Columns.Count > 2 ? zoom : 0);
        }
 
        /// <summary>
        /// IsChecked is a nullable bool, so an indeterminate state takes the false branch below.
        /// </summary>
        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            var A = true;
            if (sender == labelsCheckBox)
            {
            ChartHelpers.SetLegendVisibility(chart, labelsCheckBox);
            }

            if (sender == crosshairCheckBox)
            {
                if (crosshairCheckBox.IsChecked == A) { ChartHelpers.UpdateSeriesLegend(chart, true, crosshairCheckBox); } else { ChartHelpers.UpdateSeriesLegend(chart, false, crosshairCheckBox); }
            }
        }


 

        /// <summary>
        /// Reset and rebuild are tested separately from the visibility buttons. Rebuild shows only
        /// the series checked in the legend but keeps the stored tables, so reset can restore every
        /// series.
        /// </summary>
        private void btn_id_Click(object sender, RoutedEventArgs e)
        {
            if (sender == resetButton)
            {
                RebuildChart();
            }

            if (sender == rebuildButton)
            {
                DataTable A1 = CLearMinMaxSeries(dt_on, ResourceLookup.pvdx("47Jr7592"));
                DataTable A2 = CLearMinMaxSeries(dt_off, ResourceLookup.pvdx("cEhz20FT"));
                DataTable A3 = CLearMinMaxSeries(dt_show, ResourceLookup.pvdx("pmzz431u"));
                InitChart(A1,A2,A3);
            }
            else if (sender == primaryButton)
            {
                AllSeriesVisability(ResourceLookup.pvdx("47Jr7592"));
            } else if (sender == statusButton)
            {
                AllSeriesVisability(ResourceLookup.pvdx("cEhz20FT"));
            } else if (sender == parameterButton)
            {
                AllSeriesVisability(ResourceLookup.pvdx("pmzz431u"));
            }
        }

        /// <summary>
        /// Copies the date-time column and each column whose series is checked in the legend and
        /// has ID in its DisplayName. The column name is recovered by deleting ID and trimming, and
        /// a series whose remainder names no column of dt is skipped. Every row is kept, and the
        /// copy keeps dt's TableName, so its series still match ID on later rebuilds.
        /// </summary>
        DataTable CLearMinMaxSeries(DataTable dt, string ID)
        {
            DataTable dt_s = new DataTable();
            dt_s.TableName = dt.TableName; dt_s.Columns.Add(ResourceLookup.pvdx("V93j9265"), typeof(DateTime));

            foreach (Series item in chart.Diagram.Series)
            {
                if (!(item.CheckedInLegend && item.DisplayName.Contains(ID))) continue;

                string columnName = item.DisplayName.Replace(ID, string.Empty).Trim();
                if (dt.Columns.Contains(columnName))
                {
                    dt_s.Columns.Add(columnName, dt.Columns[columnName].DataType);
                }
            }
                
                foreach (DataRow dr in dt.Rows)
            {
                DataRow retezec = dt_s.NewRow();

                retezec[ResourceLookup.pvdx("V93j9265")] = dr[ResourceLookup.pvdx("V93j9265")];
         
                foreach (DataColumn dc in dt_s.Columns)
                {
                    if (dc.ColumnName != ResourceLookup.pvdx("V93j9265")) 
                    {
                        retezec[dc.ColumnName] = dr[dc.ColumnName];
                    }
                }

                dt_s.Rows.Add(retezec);
            }

            return dt_s;
        }


       

        /// <summary>
        /// Checks every series whose DisplayName contains jm and unchecks all others.
        /// Dispatcher.Invoke runs the loop synchronously on the window's thread.
        /// </summary>
        private void AllSeriesVisability(string jm)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                foreach (Series item in chart.Diagram.Series)
                {
                    if (item.DisplayName.Contains(jm)) { item.CheckedInLegend = true; continue; }
                    else { item.CheckedInLegend = false; }
                }
            }));

        }
    }
}
