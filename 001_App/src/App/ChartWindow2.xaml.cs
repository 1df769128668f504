/*
 * Builds and rebuilds a chart from gridControl.ExportTable. The table's first column holds the
 * DateTime argument, and every further column becomes one series. The code keeps the value axis
 * titles and an optional secondary axis in step with which series are checked in the legend.
 * BuildChart creates a new ChartControl each time and places it in chartHost, so every rebuild
 * discards the previous chart together with its axes and handlers. Legend check changes reach
 * RebuildAxes through a property-change listener, and the bottom checkboxes go through
 * ChB_Changed. Both paths first refresh seriesInGraph and drawedSeries with CollectCheckedSeries.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Controls;
using CommonCore;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using System.Linq;

namespace App
{
    /// <summary>
    /// Interaction logic for ChartWindow2.xaml
    /// </summary>
    public sealed partial class ChartWindow2 : Window
    {
        #region private properties
        /// <summary>
        /// Owner window, used to show messages and to export the chart to PDF.
        /// </summary>
        MainWindow rodič;
        /// <summary>
        /// The chart currently shown. BuildChart replaces it, so any reference to an older instance
        /// points at a chart that is no longer displayed.
        /// </summary>
        ChartControl graf;
        /// <summary>
        /// Source of the plotted data: ExportTable supplies the rows, WorkingTable the title,
        /// Archive the hover texts, and SavedFileName picks the series type.
        /// </summary>
        private ExportWindow2 gridControl;
        private List<Series> seriesList;
        /// <summary>
        /// Passed to BuildChart as its lineChart argument; when true every non-step series is built
        /// as a PointSeries2D.
        /// </summary>
        private bool isLegend = false;
        private bool isSecondAxisY = false;
        //List to store the names of the series that will appear in the graph
        private List<string> seriesInGraph = new List<string>();
        /// <summary>
        /// The series objects matching seriesInGraph, in the same diagram order, so index k in one
        /// list refers to the same series as index k in the other.
        /// </summary>
        private List<Series> drawedSeries = new List<Series>();

        /// <summary>
        /// The secondary value axis. It is replaced by a new instance whenever a second series is
        /// moved onto its own axis, and SetValueAxisTitle clears its title.
        /// </summary>
        SecondaryAxisY2D axis2 = new SecondaryAxisY2D();
        /// <summary>
        /// Display name of the series last shown alone. RebuildAxes uses it to keep that series on
        /// the primary axis once a second series is checked.
        /// </summary>
        string tempSeriesDisplayName = string.Empty;
        /// <summary>
        /// Fallback series color, used when GetSeriesBrush gets opaque black and for the generic
        /// value axis title in BuildChart.
        /// </summary>
        Color color = Color.FromArgb(0xff, 79, 129, 189);
        #endregion
        #region constructor
        public ChartWindow2(MainWindow rodic, ExportWindow2 gridControl1)
        {         
            this.InitializeComponent();
            
            this.rodič = rodic;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
           
            this.gridControl = gridControl1;

            // The chart must exist before SetDefaultCheckBoxes runs, because checking a box raises
            // ChB_Changed, and ChB_Changed reads graf.
            BuildChart(isLegend, isSecondAxisY);

            SetDefaultCheckBoxes();

        }
        #endregion
        #region ChartDataPrepa
        /// <summary>
        /// Takes the color the chart palette assigns at the series' index in the diagram, but only
        /// while the series is checked in the legend; otherwise the default Color value is kept.
        /// </summary>
        internal SolidColorBrush GetSeriesBrush(Series serie)
        {
            Color color = new Color();

            if (serie.CheckedInLegend)
            {
                color = graf.Palette[graf.Diagram.Series.IndexOf(serie)];
            }

            if (color.ToString() == "#FF000000")
            {
                color = this.color;
            }

            return new SolidColorBrush(color);
        }

        /// <summary>
        /// Hooked per series through a DependencyPropertyDescriptor in BuildChart; fires each time
        /// a legend checkbox toggles that series.
        /// </summary>
        private void Series_CheckedInLegendChanged(object sender, EventArgs e)
        {
            RebuildAxes((MarkerSeries2D)sender);
            UpdateSecondaryAxisCheckBox();
        }

        internal void UpdateSecondaryAxisCheckBox()
        {
            // With the secondary axis on and every series unchecked, the flag and box stay set, so
            // re-checking two series puts the axis back.
            if (isSecondAxisY && seriesInGraph.Count == 0)
            {
                SetSecondaryAxisChecked(true);
            }
            // A secondary axis is only kept for exactly two series, so a third checked series
            // turns the mode off.
            if (seriesInGraph.Count > 2)
            {
                SetSecondaryAxisChecked(false);
            }
        }

        internal void SetSecondaryAxisChecked(bool chk)
        {

            // Handlers are detached so that setting IsChecked here does not re-enter ChB_Changed
            // and start its rebuild or message logic.
            secondaryAxisCheckBox.Checked -= ChB_Changed;
            secondaryAxisCheckBox.Unchecked -= ChB_Changed;
            secondaryAxisCheckBox.IsChecked = chk;
            secondaryAxisCheckBox.Checked += ChB_Changed;
            secondaryAxisCheckBox.Unchecked += ChB_Changed;

            isSecondAxisY = chk;
        }

        internal void RebuildAxes(MarkerSeries2D serie)
        {
            // Count from before the refresh, used below to detect a change from two checked series
            // to one.
            var numberOfInGraphSeries = seriesInGraph.Count;
            CollectCheckedSeries();
            ClearSecondaryAxes();
            SolidColorBrush serieBrush = null;

            if (seriesInGraph.Count == 2)
            {
                if (isSecondAxisY)
                {
                    axis2 = new SecondaryAxisY2D();
                    ((XYDiagram2D)graf.Diagram).SecondaryAxesY.Add(axis2);
                    // The toggled series is the one moved to the new axis. For example, with B
                    // checked alone and then A checked, A goes onto axis2.
                    serie.AxisY = axis2;
                    ChartHelpers.ShowAxisZeroLevel(axis2);
                }
            }

            serieBrush = serie.CheckedInLegend ? GetSeriesBrush(serie) : new SolidColorBrush(color);

            // When a series is unchecked and one remains, the title takes the remaining series'
            // color, not the color of the series just removed.
            if (numberOfInGraphSeries == 2 && seriesInGraph.Count == 1)
            {
                serieBrush = GetSeriesBrush(drawedSeries[0]);
            }




            // With no series or more than two, the primary axis gets the generic resource title
            // and axis2 is left untitled.
            if (seriesInGraph.Count == 0 || seriesInGraph.Count > 2)
            {
                SetValueAxisTitle(serieBrush);
            }

            if (seriesInGraph.Count == 1)
            {
                
                var axisYTitle = ((XYDiagram2D)graf.Diagram).ActualAxisY;

                axisYTitle.Title = new AxisTitle { Content = FindLegendSeries(false).DisplayName, FontSize = 22, Foreground = serieBrush };

                // Remembered so that a later second series can be placed relative to this one.
                tempSeriesDisplayName = FindLegendSeries(false).DisplayName;
            }

            if (seriesInGraph.Count == 2) 
            {
                if (isSecondAxisY)
                {                    
                    // In the example above, tempSeriesDisplayName is B and the first checked
                    // series is A. The else branch runs, so the primary title stays B and the
                    // secondary title becomes A, matching the series that was moved to axis2.
                    if (tempSeriesDisplayName == string.Empty || tempSeriesDisplayName == FindLegendSeries(false).DisplayName)
                    {
                        AxisY2D axisY = ((XYDiagram2D)graf.Diagram).ActualAxisY;
                        axisY.Title = new AxisTitle { Content = FindLegendSeries(false).DisplayName, FontSize = 22, Foreground = GetSeriesBrush(FindLegendSeries(false)) };
                        SecondaryAxisY2D axis2Y = axis2;
                        axis2Y.Title = new AxisTitle { Content = FindLegendSeries(true).DisplayName, FontSize = 22, Foreground = GetSeriesBrush(FindLegendSeries(true)) };
                    }
                    else
                    {
                        AxisY2D axisY = ((XYDiagram2D)graf.Diagram).ActualAxisY;
                        axisY.Title = new AxisTitle { Content = FindLegendSeries(true).DisplayName, FontSize = 22, Foreground = GetSeriesBrush(FindLegendSeries(true)) };
                        SecondaryAxisY2D axis2Y = axis2;
                        axis2Y.Title = new AxisTitle { Content = FindLegendSeries(false).DisplayName, FontSize = 22, Foreground = GetSeriesBrush(FindLegendSeries(false)) };
                    }

                }
                else
                {
                    SetValueAxisTitle(serieBrush);
                }

            }
        }

        /// <summary>
        /// Used whenever no single series owns the primary axis. It also blanks axis2's title, even
        /// when axis2 is not attached to the diagram.
        /// </summary>
        internal void SetValueAxisTitle(SolidColorBrush serieBrush)
        {
            var axisYTitle = ((XYDiagram2D)graf.Diagram).ActualAxisY;

            axisYTitle.Title = new AxisTitle { Content = CommonCore.Properties.Resources.sHodnoty, FontSize = 22, Foreground = serieBrush };

            axis2.Title = new AxisTitle { Content = string.Empty, FontSize = 22 };         
        }

        /// <summary>
        /// The parameter shadows the field of the same name. False returns the first series checked
        /// in the legend and true the second, in diagram order; returns null if too few are
        /// checked.
        /// </summary>
        internal Series FindLegendSeries(bool isSecondAxisY)
        {
            int i = 0;
            int checkedCount = 0;
            while (i < graf.Diagram.Series.Count)
            {
                if (graf.Diagram.Series[i].CheckedInLegend)
                {
                    if (checkedCount == 0 && !isSecondAxisY)
                    {
                        return graf.Diagram.Series[i];
                    }
                    else if (checkedCount == 1 && isSecondAxisY)
                    {
                        return graf.Diagram.Series[i];
                    }
                    checkedCount++;
                }
                i++;
            }
            return null;
        }

        internal void BuildChart(bool lineChart, bool cloneChb)
        {
            ThemeManager.SetThemeName(this, Themes.Office2016White);

            // A new control and diagram on every call, so series, axes, navigation and the
            // crosshair handler are all set up from scratch.
            graf = new ChartControl();
            XYDiagram2D diagram = new XYDiagram2D();
            graf.Diagram = diagram;

            DetachLegendHandlers();
            seriesList = new List<Series>();

            // Starts at 1 because column 0 holds the DateTime argument of every row.
            for (int j = 1; j < gridControl.ExportTable.Columns.Count; j++)
            {

                // An empty seriesInGraph means no filter, so every column is plotted. Otherwise
                // only columns whose names were checked at the last CollectCheckedSeries survive
                // the rebuild.
                if (seriesInGraph.Count == 0 || seriesInGraph.Contains(gridControl.ExportTable.Columns[j].ColumnName))
                {
                    Series serie;

                    // Step series take priority over the points option when SavedFileName equals
                    // the strMEAS resource.
                    if (gridControl.SavedFileName == CommonCore.Properties.Resources.strMEAS)
                    {
                        serie = new LineStepSeries2D();
                    }
                    else if (lineChart)
                    {
                        serie = new PointSeries2D();
                    }
                    else
                    {
                        serie = new LineSeries2D();
                    }


                    // The descriptor is how a change of the CheckedInLegend dependency property is
                    // observed for this particular series.
                    DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(Series.CheckedInLegendProperty, typeof(Series));
                    dpd.AddValueChanged(serie, Series_CheckedInLegendChanged);

                    for (int i = 0; i < gridControl.ExportTable.Rows.Count; i++)
                    {
                        // Cast without a check, so column 0 must contain DateTime values in every
                        // row.
                        DateTime xDate = (DateTime)gridControl.ExportTable.Rows[i].ItemArray[0];

                        var item = gridControl.ExportTable.Rows[i].ItemArray[j];

                        if (item != DBNull.Value)
                        {
                            // Booleans plot as 1 or 0, which are also the values
                            // GetColumnLabelText matches for the hover text.
                            if (item is Boolean)
                            {
                                var itemb = System.Convert.ToBoolean(item);

                                if (itemb)
                                {                                    
                                    serie.Points.Add(new SeriesPoint(xDate, 1));
                                }
                                else
                                {                                    
                                    serie.Points.Add(new SeriesPoint(xDate, 0));
                                }
                            }
                            else
                            {
                                double itemInt;
                                // Other values are parsed from their text with the current
                                // culture. For example, "12.5" becomes a point at 12.5, while text
                                // that does not parse adds no point for that row.
                                if (double.TryParse(item.ToString(), out itemInt))
                                {
                                    serie.Points.Add(new SeriesPoint(xDate, System.Convert.ToDouble(itemInt)));
                                }
                            }
                        }
                        else
                        {
                            // Empty cells plot as 0 rather than leaving a gap.
                            serie.Points.Add(new SeriesPoint(xDate, 0));                           
                        }
                                               
                    }
                    serie.LabelsVisibility = false;
                    serie.DisplayName = gridControl.ExportTable.Columns[j].ColumnName;
                    seriesList.Add(serie);
                }
            }

            for (int i = 0; i < seriesList.Count; i++)
            {
                // Series order in the diagram follows column order, which decides palette colors
                // and what FindLegendSeries counts as first and second.
                diagram.Series.Add(seriesList[i]);
            }

            //set axis titles
            var axisXTitle = diagram.ActualAxisX;

            axisXTitle.Title = new AxisTitle { Content = CommonCore.Properties.Resources.sCas, FontSize = 22 };

            var axisYTitle = diagram.ActualAxisY;

            axisYTitle.Title = new AxisTitle { Content = CommonCore.Properties.Resources.sHodnoty, FontSize = 22 };

            ((XYDiagram2D)graf.Diagram).SecondaryAxesY.Clear();

            // The first series names the primary axis. The second gets its own axis only when
            // cloneChb is true; otherwise the axis falls back to the generic title.
            for (int i = 0; i < graf.Diagram.Series.Count; i++)
            {
                if (i == 0)
                {
                    var axisY = diagram.ActualAxisY;
                    axisY.Title = new AxisTitle { Content = graf.Diagram.Series[i].DisplayName, FontSize = 22, Foreground = GetSeriesBrush(graf.Diagram.Series[i]) };
                }
                if (i == 1)
                {
                    if (cloneChb)
                    {
                        //create secondary axisY2D
                        axis2 = new SecondaryAxisY2D();
                        diagram.SecondaryAxesY.Add(axis2);
                        ((XYSeries2D)((MarkerSeries2D)graf.Diagram.Series[i])).AxisY = axis2;
                        ChartHelpers.ShowAxisZeroLevel(axis2);

                        axis2.Title = new AxisTitle { Content = graf.Diagram.Series[i].DisplayName, FontSize = 22, Foreground = GetSeriesBrush(graf.Diagram.Series[i]) };
                    }
                    else
                    {
                        SetValueAxisTitle(new SolidColorBrush(color));
                    }
                }
            }

            ChartHelpers.EnableNavigation(graf, diagram);
            ChartHelpers.ConfigureLegend(graf);
            ChartHelpers.AddChartTitle(graf, CommonCore.Properties.Resources.sArchiv + " - " + gridControl.WorkingTable.TableName);
            ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D)graf.Diagram).ActualAxisY);
            ((XYDiagram2D)graf.Diagram).ActualAxisX.DateTimeScaleOptions = new ManualDateTimeScaleOptions()
            {
                MeasureUnit = DateTimeMeasureUnit.Second,
                AutoGrid = false,
                GridAlignment = DateTimeGridAlignment.Hour
            };
            ((XYDiagram2D)graf.Diagram).ActualAxisX.DateTimeOptions = new DateTimeOptions()
            {
                Format = DateTimeFormat.Custom,
                FormatString = CultureHelper.FormatCasu

            };
            graf.CrosshairOptions = new CrosshairOptions { GroupHeaderPattern = "{V}" };
            // Subscribed on the new control only, so rebuilding does not stack handlers on one
            // chart.
            graf.CustomDrawCrosshair += Form1_CustomDrawCrosshair;

            // Replacing the content makes the new chart the only one visible.
            chartHost.Content = graf;
        }

        private void ChB_Changed(object sender, RoutedEventArgs e)
        {
            // Refreshed first so that every branch below, including the rebuild for
            // pointsCheckBox, sees the current legend state.
            CollectCheckedSeries();

            if (sender == allSeriesCheckBox)
            {
                ChartHelpers.SetLegendVisibility(graf, allSeriesCheckBox);
            }

            if (sender == pointsCheckBox)
            {
                if ((bool)pointsCheckBox.IsChecked)
                    isLegend = true;
                else
                    isLegend = false;

                // Rebuilds with only the currently checked series, since seriesInGraph now filters
                // the columns.
                BuildChart(isLegend, isSecondAxisY);
            }

            if (sender == legendCheckBox) 
            { 
                if ((bool)legendCheckBox.IsChecked)
                {
                    ChartHelpers.UpdateSeriesLegend(graf, true, legendCheckBox);
                }
                else
                {
                    ChartHelpers.UpdateSeriesLegend(graf, false, legendCheckBox);
                }
            }



            if (sender == secondaryAxisCheckBox)
            {
                if ((bool)secondaryAxisCheckBox.IsChecked)
                {
                    isSecondAxisY = true;
                    // The mode only applies when the diagram holds exactly two series and both are
                    // checked; the second one is moved to the new axis.
                    if ((graf.Diagram.Series.Count == 2) && graf.Diagram.Series[0].CheckedInLegend && graf.Diagram.Series[1].CheckedInLegend)
                    {
                        RebuildAxes((MarkerSeries2D)graf.Diagram.Series[1]);
                    }
                    else
                    {
                        // Otherwise SetSeriesCheckedInLegend is called with false, a message is
                        // shown, and the box is set again silently so the mode stays on for when
                        // two series are chosen.
                        ChartHelpers.UpdateSeriesLegend(graf, false, legendCheckBox);
                        rodič.ShowMessage(CommonCore.Properties.Resources.sVyberDve);
                        SetSecondaryAxisChecked(true);
                    }
                }
                else
                {
                    isSecondAxisY = false;
                    ClearSecondaryAxes();
                    var axisY = ((XYDiagram2D)graf.Diagram).ActualAxisY;
                    axisY.Title = new AxisTitle { Content = CommonCore.Properties.Resources.sHodnoty, FontSize = 22 };
                }               
            }
        }

        internal void CollectCheckedSeries()
        {
            // New lists rather than cleared ones, so both are rebuilt from the diagram in series
            // order.
            seriesInGraph = new List<string>();
            drawedSeries = new List<Series>();


            foreach (var item in graf.Diagram.Series)
            {
                //Finds which in DisplayName series are drawn.
                if (item.CheckedInLegend)
                {
                    seriesInGraph.Add(item.DisplayName);
                    drawedSeries.Add(item);
                }
            }
        }

        void Form1_CustomDrawCrosshair(object sender, DevExpress.Xpf.Charts.CustomDrawCrosshairEventArgs e)
        {
            // Hover texts are added only for trends archives and only for the first crosshair
            // group.
            if (gridControl.Archive != null && gridControl.Archive.typArchive == ARCHIVETYPE.TRENDS)
            {
                if (e.CrosshairElementGroups.Count <= 0) return;

                CrosshairElementGroup dataElementGroup = e.CrosshairElementGroups[0];

                if (dataElementGroup.CrosshairElements.Count <= 0) return;

                for (int i = 0; i < dataElementGroup.CrosshairElements.Count; i++)
                {
                    CrosshairLabelElement label = dataElementGroup.CrosshairElements[i].LabelElement;
                    // A missing label stops the loop, so later elements in the group get no extra
                    // text.
                    if (label == null) return;

                    string serieName = dataElementGroup.CrosshairElements[i].SeriesPoint.Series.DisplayName;
                    double value = dataElementGroup.CrosshairElements[i].SeriesPoint.Value;
                    // Appends a line with the text matching an on/off value. For a value such as
                    // 0.5 the lookup returns an empty string, so the added line is just ":".
                    label.Text += "\n" + GetColumnLabelText(gridControl.Archive, serieName, value) + ":";                    
                }
            }
        }

        /// <summary>
        /// Finds the column named like the series whose Tag is VELICINABINDATA. An exact 0 or 1
        /// returns that tag's text; anything else, or no matching column, returns an empty string.
        /// </summary>
        internal string GetColumnLabelText(Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure curTable, string serieName, double value)
        {
            for (int i = 0; i < curTable.Columns.Count; i++)
            {
                if (curTable.Columns[i].Tag is VELICINABINDATA)
                {
                    if (curTable.Columns[i].ColumnName == serieName)
                    {
                        var temp = (VELICINABINDATA)curTable.Columns[i].Tag;
                        if (value == 0)
                        {
                            return temp.TextProLog0;
                        }
                        if (value == 1)
                        {
                            return temp.TextProLog1;
                        }

                    }
                }
            }
            return string.Empty;
        }

        #endregion
        #region ChartWindowPrepa

        private void SaveGraphButton_Click(object sender, RoutedEventArgs e)
        {
            // The file name is ArchiveFolder, then the sGraf resource, then the current time with
            // dots instead of colons, because colons are not allowed in Windows file names,
            // followed by the PDF extension.
            this.rodič.ExportChartToPdf(this.rodič.ArchiveFolder + CommonCore.Properties.Resources.sGraf + string.Format("{0: d. M. yyyy HH.mm.ss}", DateTime.Now) + "." + CommonCore.Properties.Resources.sFileTypePdf, graf);
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the filter makes the rebuild include every column again.
            seriesInGraph = new List<string>();

            // Only Unchecked handlers are detached, because setting the boxes to false can raise
            // only Unchecked. This stops ChB_Changed from rebuilding the chart or showing the
            // two-series message during the reset.
            pointsCheckBox.Unchecked -= ChB_Changed;
            secondaryAxisCheckBox.Unchecked -= ChB_Changed;
            pointsCheckBox.IsChecked = false;
            secondaryAxisCheckBox.IsChecked = false;
            isLegend = false;
            isSecondAxisY = false;

            BuildChart(isLegend, isSecondAxisY);
            pointsCheckBox.Unchecked += ChB_Changed;
            secondaryAxisCheckBox.Unchecked += ChB_Changed;

            // Raises Checked through ChB_Changed only for boxes that were not already checked;
            // boxes already checked fire no event.
            SetDefaultCheckBoxes();
        }

        internal void SetDefaultCheckBoxes()
        {

            this.allSeriesCheckBox.IsChecked = true;
            this.legendCheckBox.IsChecked = true;
        }
        #endregion

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            DetachLegendHandlers();
            base.OnClosed(e);
        }

        private void DetachLegendHandlers()
        {
            if (seriesList == null) return;
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(Series.CheckedInLegendProperty, typeof(Series));
            foreach (var serie in seriesList)
            {
                dpd.RemoveValueChanged(serie, Series_CheckedInLegendChanged);
            }
        }

        private void ClearSecondaryAxes()
        {
            foreach (var item in graf.Diagram.Series)
            {
                var xySerie = item as XYSeries2D;
                if (xySerie != null)
                {
                    xySerie.AxisY = null;
                }
            }
            ((XYDiagram2D)graf.Diagram).SecondaryAxesY.Clear();
        }
    }
}
