/*
 * Draws the export window's ExportTable as an interactive chart, with column 0 giving each row's
 * time and one series for every further column. Checking or unchecking a series in the legend
 * raises OnSeriesCheckedChanged. That handler collects the checked series again and retitles the Y
 * axes. When the second-axis option is on and exactly two series are checked, it also puts one of
 * them on its own secondary axis. The option checkboxes either rebuild the whole chart (markers,
 * reset) or only adjust axes, legend and labels. checkedSeriesNames, checkedSeries and
 * useSecondAxis are shared by these paths, so CollectCheckedSeries must run before any decision
 * that reads them.
 */
namespace App.Resources
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Documents;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using static Telves.Comms.Core.Enums;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Charts;
    using System.ComponentModel.Design.Serialization;

    public sealed partial class ChartWindow : Window
    {
        /// <summary>
        /// Mirrors secondAxisCheckBox. SetSecondAxisChecked and OnCheckBoxChanged keep the two in
        /// step, and BuildChart reads this field to decide whether the second series gets its own
        /// axis.
        /// </summary>
        private bool useSecondAxis = false;
        MainWindow mainWindow;
        /// <summary>
        /// Display names of the series checked in the legend, in diagram order, as refilled by
        /// CollectCheckedSeries. Besides driving the axis titles, BuildChart uses it as a filter:
        /// when it is not empty, only columns named in it become series, so a rebuild keeps just
        /// the checked series.
        /// </summary>
        private List<string> checkedSeriesNames = new List<string>();
        private ChartControl chart;
        /// <summary>
        /// Series made by the latest BuildChart. They are kept so that their CheckedInLegend
        /// value-changed handlers can be removed before the next build and when the window closes.
        /// </summary>
        private List<DevExpress.Xpf.Charts.Series> seriesList = new List<DevExpress.Xpf.Charts.Series>();
        private List<DevExpress.Xpf.Charts.Series> checkedSeries = new List<DevExpress.Xpf.Charts.Series>();
        /// <summary>
        /// A fresh axis is created each time one is attached to the diagram. ApplyPrimaryAxisTitle
        /// writes this field's title even when the axis has already been cleared from the diagram.
        /// </summary>
        private SecondaryAxisY2D secondaryAxis = new SecondaryAxisY2D();
        private ExportWindow exportWindow;
        /// <summary>
        /// Display name of the series that titled the primary axis while exactly one series was
        /// checked. When a second series is checked, RefreshAxisTitles keeps that series' name on
        /// the primary axis. It stays empty until the one-series case has happened.
        /// </summary>
        private string primaryAxisSeriesName = string.Empty;
        /// <summary>
        /// Colour used for axis titles when no series palette colour applies.
        /// </summary>
        private Color defaultColor = Color.FromArgb(0xff, 0x4f, 0x81, 0xbd);
        private bool showMarkers = false;

        public ChartWindow(MainWindow mainWindow,
                           ExportWindow exportWindow)
        {
            InitializeComponent();

            this.mainWindow = mainWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.exportWindow = exportWindow;

            // Both showMarkers and useSecondAxis start false, so the first chart has lines and a
            // single Y axis; the default checkbox state is applied after the chart exists.
            this.BuildChart(this.showMarkers, this.useSecondAxis);
            this.SetDefaultCheckState();
        }

        /// <summary>
        /// Returns a brush in the series' palette colour, picked by the series' position in the
        /// diagram's series collection. An unchecked series keeps the default-constructed Color.
        /// </summary>
        internal SolidColorBrush GetSeriesBrush(DevExpress.Xpf.Charts.Series series)
        {
            Color color = new Color();

            if (series.CheckedInLegend)
            {
                color = this.chart.Palette[this.chart.Diagram.Series.IndexOf(series)];
            }

            // When the colour's text form equals the looked-up string, defaultColor is used
            // instead.
            if (ResourceLookup.jl(1752823103) == color.ToString())
            {
                color = this.defaultColor;
            }

            SolidColorBrush brush = new SolidColorBrush(color);

            return brush;
        }

        /// <summary>
        /// BuildChart attaches this to each series' CheckedInLegend property, so it runs on every
        /// legend toggle, and the sender is the series that changed.
        /// </summary>
        private void OnSeriesCheckedChanged(object sender,
                                            EventArgs e)
        {
            this.RefreshAxisTitles((MarkerSeries2D)sender);
            this.UpdateSecondAxisCheckBox();
        }

        /// <summary>
        /// Keeps the second-axis checkbox in step with the checked count without running its
        /// handler. With no checked series it is set on again if the option was in use. With more
        /// than two it is turned off, because RefreshAxisTitles builds a secondary axis only for
        /// exactly two.
        /// </summary>
        internal void UpdateSecondAxisCheckBox()
        {
            if (this.useSecondAxis && (this.checkedSeriesNames.Count == 0))
            {
                this.SetSecondAxisChecked(true);
            }

            if (this.checkedSeriesNames.Count > 2)
            {
                this.SetSecondAxisChecked(false);
            }
        }

        internal void SetSecondAxisChecked(bool isChecked)
        {
            // The handlers are detached while IsChecked is set, so the change does not re-enter
            // OnCheckBoxChanged and show a message or move axes. useSecondAxis is then updated
            // directly to match.
            this.secondAxisCheckBox.Checked -= new RoutedEventHandler(this.OnCheckBoxChanged);
            this.secondAxisCheckBox.Unchecked -= new RoutedEventHandler(this.OnCheckBoxChanged);
            this.secondAxisCheckBox.IsChecked = isChecked;
            this.secondAxisCheckBox.Checked += new RoutedEventHandler(this.OnCheckBoxChanged);
            this.secondAxisCheckBox.Unchecked += new RoutedEventHandler(this.OnCheckBoxChanged);
            this.useSecondAxis = isChecked;
        }

        internal void RefreshAxisTitles(MarkerSeries2D series)
        {
            // Must be read before CollectCheckedSeries replaces the list, because it is compared
            // with the new count to detect the step from two checked series to one.
            int previousCount = this.checkedSeriesNames.Count;

            this.CollectCheckedSeries();
            // All secondary axes are dropped first. A new one is added only below, for exactly two
            // checked series with the option on.
            this.ClearSecondaryAxes();

            if (this.checkedSeriesNames.Count == 2)
            {
                // The series that was just toggled is the one bound to the new secondary axis; the
                // title code further down decides which name goes on which side.
                if (this.useSecondAxis)
                {
                    this.secondaryAxis = new SecondaryAxisY2D();
                    ((XYDiagram2D)this.chart.Diagram).SecondaryAxesY.Add(this.secondaryAxis);
                    series.AxisY = this.secondaryAxis;
                    ChartHelpers.ShowAxisZeroLevel(this.secondaryAxis);
                }
            }

            // By default the title takes the toggled series' colour, or defaultColor when that
            // series has just been unchecked.
            SolidColorBrush brush = series.CheckedInLegend ? this.GetSeriesBrush(series) : new SolidColorBrush(this.defaultColor);

            // Going from two checked to one means the toggled series was just unchecked, so the
            // title takes the colour of the series that remains.
            if ((previousCount == 2) && (this.checkedSeriesNames.Count == 1))
            {
                brush = this.GetSeriesBrush(this.checkedSeries[0]);
            }

            // With none, or more than two, checked, the primary axis gets the generic title and
            // the secondary title is blanked.
            if ((this.checkedSeriesNames.Count == 0) ||
                (this.checkedSeriesNames.Count > 2))
            {
                this.ApplyPrimaryAxisTitle(brush);
            }

            // Example: checking only the third column titles the primary axis with that column's
            // name and records it in primaryAxisSeriesName for the two-series case.
            if (this.checkedSeriesNames.Count == 1)
            {
                AxisY2D axisY = ((XYDiagram2D)this.chart.Diagram).ActualAxisY;
                AxisTitle title = new AxisTitle()
                                  {
                                      Content = this.FindCheckedSeries(false)
                                                    .DisplayName,
                                      FontSize   = 22,
                                      Foreground = brush
                                  };
                axisY.Title = title;
                this.primaryAxisSeriesName = this.FindCheckedSeries(false)
                                                 .DisplayName;
            }

            // Example with series A, B, C in diagram order. Check B alone, then A: the checked
            // order is A, B, but primaryAxisSeriesName is B. So the else branch titles the primary
            // axis B and the secondary axis A, and A, the toggled series, is the one on the
            // secondary axis. Checking A first and then B takes the first branch.
            if (this.checkedSeriesNames.Count == 2)
            {
                if (this.useSecondAxis)
                {
                    if ((this.primaryAxisSeriesName == string.Empty) ||
                        (this.primaryAxisSeriesName == this.FindCheckedSeries(false)
                                                           .DisplayName))
                    {
                        AxisY2D axisY = ((XYDiagram2D)this.chart.Diagram).ActualAxisY;
                        AxisTitle primaryTitle = new AxisTitle()
                                                 {
                                                     Content = this.FindCheckedSeries(false)
                                                                   .DisplayName,
                                                     FontSize   = 22,
                                                     Foreground = this.GetSeriesBrush(this.FindCheckedSeries(false))
                                                 };
                        axisY.Title = primaryTitle;
                        SecondaryAxisY2D axisY2 = this.secondaryAxis;
                        AxisTitle secondaryTitle = new AxisTitle()
                                                   {
                                                       Content = this.FindCheckedSeries(true)
                                                                     .DisplayName,
                                                       FontSize   = 22,
                                                       Foreground = this.GetSeriesBrush(this.FindCheckedSeries(true))
                                                   };
                        axisY2.Title = secondaryTitle;
                    }
                    else
                    {
                        AxisY2D axisY = ((XYDiagram2D)this.chart.Diagram).ActualAxisY;
                        AxisTitle primaryTitle = new AxisTitle()
                                                 {
                                                     Content = this.FindCheckedSeries(true)
                                                                   .DisplayName,
                                                     FontSize   = 22,
                                                     Foreground = this.GetSeriesBrush(this.FindCheckedSeries(true))
                                                 };
                        axisY.Title = primaryTitle;
                        SecondaryAxisY2D axisY2 = this.secondaryAxis;
                        AxisTitle secondaryTitle = new AxisTitle()
                                                   {
                                                       Content = this.FindCheckedSeries(false)
                                                                     .DisplayName,
                                                       FontSize   = 22,
                                                       Foreground = this.GetSeriesBrush(this.FindCheckedSeries(false))
                                                   };
                        axisY2.Title = secondaryTitle;
                    }
                }
                else
                {
                    // Without the option, two checked series share the primary axis under the
                    // generic title.
                    this.ApplyPrimaryAxisTitle(brush);
                }
            }
        }

        /// <summary>
        /// Puts the generic localized title, in the given brush, on the primary Y axis and blanks
        /// the title of the secondaryAxis field.
        /// </summary>
        internal void ApplyPrimaryAxisTitle(SolidColorBrush brush)
        {
            AxisY2D axisY = ((XYDiagram2D)this.chart.Diagram).ActualAxisY;
            AxisTitle title = new AxisTitle()
                              {
                                  Content  = Strings.LocalizedText98,
                                  FontSize = 22,
                                  Foreground = brush
                              };
            axisY.Title = title;
            SecondaryAxisY2D axisY2 = this.secondaryAxis;
            AxisTitle secondaryTitle = new AxisTitle()
                                       {
                                           Content  = string.Empty,
                                           FontSize = 22
                                       };
            axisY2.Title = secondaryTitle;
        }

        /// <summary>
        /// Returns the first checked series in diagram order when second is false, or the second
        /// checked one when it is true; found counts the checked series passed so far. It returns
        /// null when too few are checked, for example when second is true and only one series is
        /// checked.
        /// </summary>
        internal DevExpress.Xpf.Charts.Series FindCheckedSeries(bool second)
        {
            for (int found = 0,
                index = 0; index < this.chart.Diagram.Series.Count; index++)
            {
                if (this.chart.Diagram.Series[index].CheckedInLegend)
                {
                    if ((found == 0) &&
                        (second == false))
                    {
                        return this.chart.Diagram.Series[index];
                    }

                    if ((found == 1) &&
                        (second == true))
                    {
                        return this.chart.Diagram.Series[index];
                    }

                    found++;
                }
            }

            return null;
        }

        internal void BuildChart(bool usePoints,
                                 bool withSecondAxis)
        {
            // Each call creates a new chart control and diagram, so series, axes, titles and the
            // crosshair handler are all rebuilt, and the result finally replaces chartHost's
            // content.
            ThemeManager.SetThemeName(this,
                                      ResourceLookup.jl(1752816837));
            this.chart = new ChartControl();
            this.chart.Diagram = new XYDiagram2D();
            // The previous series' handlers are detached before seriesList is replaced, because
            // after that those series can no longer be reached.
            this.DetachSeriesHandlers();
            this.seriesList = new List<DevExpress.Xpf.Charts.Series>();
            // Column 0 holds the timestamps, so series start at column 1.
            for (int column = 1; column < this.exportWindow.ExportTable.Columns.Count; column++)
            {
                // An empty checkedSeriesNames means every column is used; otherwise only columns
                // that were checked before the rebuild are created again.
                if ((this.checkedSeriesNames.Count == 0) ||
                    (this.checkedSeriesNames.Contains(this.exportWindow.ExportTable.Columns[column]
                                                          .ColumnName) == true))
                {
                    DevExpress.Xpf.Charts.Series series;

                    // For the export folder that matches the looked-up string, a step line is
                    // drawn whatever usePoints says.
                    if (this.exportWindow.ExportFolder == ResourceLookup.jl(1752816323))
                    {
                        series = new LineStepSeries2D();
                    }
                    else
                    if (usePoints == true)
                    {
                        series = new PointSeries2D();
                    }
                    else
                    {
                        series = new LineSeries2D();
                    }

                    System.ComponentModel.DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(Series.CheckedInLegendProperty,
                                                                                                                              typeof(DevExpress.Xpf.Charts.Series));
                    // Registers the legend-toggle handler. DetachSeriesHandlers undoes it before
                    // the next build and on close.
                    descriptor.AddValueChanged(series,
                                               new EventHandler(this.OnSeriesCheckedChanged));
                    for (int row = 0; row < this.exportWindow.ExportTable.Rows.Count; row++)
                    {
                        // The cast requires every row's first cell to hold a DateTime.
                        DateTime timestamp = (DateTime)this.exportWindow.ExportTable.Rows[row]
                                                           .ItemArray[0];
                        object cellValue = this.exportWindow.ExportTable.Rows[row]
                                               .ItemArray[column];
                        // A DBNull cell becomes 0, a bool becomes 1 or 0, and anything else is
                        // parsed as a double in the current culture. Text that does not parse adds
                        // no point for that row, so "3.5" gives 3.5 while "n/a" is skipped.
                        if (cellValue != DBNull.Value)
                        {
                            if (cellValue is bool)
                            {
                                bool flag = Convert.ToBoolean(cellValue);
                                if (flag == true)
                                {
                                    series.Points.Add(new SeriesPoint(timestamp,
                                                                      1));
                                }
                                else
                                {
                                    series.Points.Add(new SeriesPoint(timestamp,
                                                                      0));
                                }
                            }
                            else
                            {
                                double parsedValue;
                                if (double.TryParse(cellValue.ToString(),
                                                    out parsedValue))
                                {
                                    series.Points.Add(new SeriesPoint(timestamp,
                                                                      parsedValue));
                                }
                            }
                        }
                        else
                        {
                            series.Points.Add(new SeriesPoint(timestamp,
                                                              0));
                        }
                    }

                    series.LabelsVisibility = false;
                    // The column name becomes the display name, and the checked-name filter, the
                    // axis titles and GetColumnLabelText all match on it.
                    series.DisplayName = this.exportWindow.ExportTable.Columns[column]
                                             .ColumnName;
                    this.seriesList.Add(series);
                }
            }

            for (int index = 0; index < this.seriesList.Count; index++)
            {
                ((XYDiagram2D)this.chart.Diagram).Series.Add(this.seriesList[index]);
            }

            ((XYDiagram2D)this.chart.Diagram).ActualAxisX.Title = new AxisTitle()
                                                                  {
                                                                      Content  = AppResources.Text67,
                                                                      FontSize = 22
                                                                  };
            ((XYDiagram2D)this.chart.Diagram).ActualAxisY.Title = new AxisTitle()
                                                                  {
                                                                      Content  = Strings.LocalizedText98,
                                                                      FontSize = 22
                                                                  };
            ((XYDiagram2D)this.chart.Diagram).SecondaryAxesY.Clear();

            // The first series titles the primary axis in its palette colour. The second either
            // moves to a new secondary axis titled after it, or without the option makes the
            // primary axis fall back to the generic title. Any further series stay on the primary
            // axis.
            for (int index = 0; index < this.chart.Diagram.Series.Count; index++)
            {
                if (index == 0)
                {
                    ((XYDiagram2D)this.chart.Diagram).ActualAxisY.Title = new AxisTitle()
                                                                          {
                                                                              Content    = this.chart.Diagram.Series[index].DisplayName,
                                                                              FontSize   = 22,
                                                                              Foreground = this.GetSeriesBrush(this.chart.Diagram.Series[index])
                                                                          };
                }

                if (index == 1)
                {
                    if (withSecondAxis == true)
                    {
                        this.secondaryAxis = new SecondaryAxisY2D();
                        ((XYDiagram2D)this.chart.Diagram).SecondaryAxesY.Add(this.secondaryAxis);
                        ((MarkerSeries2D)this.chart.Diagram.Series[index]).AxisY = this.secondaryAxis;
                        ChartHelpers.ShowAxisZeroLevel(this.secondaryAxis);
                        this.secondaryAxis.Title = new AxisTitle()
                                                   {
                                                       Content    = this.chart.Diagram.Series[index].DisplayName,
                                                       FontSize   = 22,
                                                       Foreground = this.GetSeriesBrush(this.chart.Diagram.Series[index])
                                                   };
                    }
                    else
                    {
                        // This replaces the first series' title set just above, since two series
                        // now share the primary axis.
                        this.ApplyPrimaryAxisTitle(new SolidColorBrush(this.defaultColor));
                    }
                }
            }

            // Enables navigation on the new diagram; the legend is configured in the next call.
            ChartHelpers.EnableNavigation(this.chart,
                           ((XYDiagram2D)this.chart.Diagram));

            ChartHelpers.ConfigureLegend(this.chart);

            // The chart title joins a localized text and the result table's name with a looked-up
            // separator.
            ChartHelpers.AddChartTitle(this.chart,
                           (AppResources.Text31 + ResourceLookup.jl(1752816712) + this.exportWindow.ResultTable.TableName));

            // Shows the zero level on the primary Y axis; the secondary axis gets the same when it
            // is created.
            ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D)this.chart.Diagram).ActualAxisY);

            ((XYDiagram2D)this.chart.Diagram).ActualAxisX.DateTimeScaleOptions = new ManualDateTimeScaleOptions()
                                                                                 {
                                                                                     MeasureUnit    = DateTimeMeasureUnit.Second,
                                                                                     AutoGrid       = false,
                                                                                     GridAlignment  = DateTimeGridAlignment.Hour
                                                                                 };
            ((XYDiagram2D)this.chart.Diagram).ActualAxisX.DateTimeOptions = new DateTimeOptions()
                                                                            {
                                                                                Format       = DateTimeFormat.Custom,
                                                                                FormatString = MainApplication.GetPrimaryValue()
                                                                            };
            // The crosshair group header uses a looked-up pattern, and the custom-draw handler is
            // hooked to the new chart only.
            this.chart.CrosshairOptions = new CrosshairOptions()
                                          {
                                              GroupHeaderPattern = ResourceLookup.jl(1752823247)
                                          };
            this.chart.CustomDrawCrosshair += new CustomDrawCrosshairEventHandler(this.OnCustomDrawCrosshair);
            this.chartHost.Content = this.chart;
        }

        private void OnCheckBoxChanged(object sender,
                                       RoutedEventArgs e)
        {
            // Every checkbox change collects the checked series first, so the branches below see
            // the legend's current state.
            this.CollectCheckedSeries();

            if (sender == this.toggleAllCheckBox)
            {
                ChartHelpers.SetLegendVisibility(this.chart,
                               this.toggleAllCheckBox);
            }

            // Toggling markers rebuilds the whole chart. Because checkedSeriesNames has just been
            // refilled, only the checked series survive the rebuild.
            if (sender == this.markersCheckBox)
            {
                if (this.markersCheckBox.IsChecked == true)
                {
                    this.showMarkers = true;
                }
                else
                {
                    this.showMarkers = false;
                }

                this.BuildChart(this.showMarkers,
                                this.useSecondAxis);
            }

            if (sender == this.secondAxisCheckBox)
            {
                if (this.secondAxisCheckBox.IsChecked == true)
                {
                    this.useSecondAxis = true;
                    // The secondary axis is applied only when the diagram holds exactly two series
                    // and both are checked, with series 1 passed as the one to move. Otherwise the
                    // legend is updated, a status message is shown, and the checkbox is set
                    // through SetSecondAxisChecked so its handler does not run again.
                    if ((this.chart.Diagram.Series.Count == 2) &&
                        (this.chart.Diagram.Series[0]
                             .CheckedInLegend == true) &&
                        (this.chart.Diagram.Series[1]
                             .CheckedInLegend == true))
                    {
                        this.RefreshAxisTitles((MarkerSeries2D)this.chart.Diagram.Series[1]);
                    }
                    else
                    {
                        ChartHelpers.UpdateSeriesLegend(this.chart,
                                       false,
                                       this.labelsCheckBox);
                        this.mainWindow.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText168());

                        this.SetSecondAxisChecked(true);
                    }
                }
                else
                {
                    // Unchecking removes every secondary axis and resets the primary title without
                    // a foreground brush.
                    this.useSecondAxis = false;
                    this.ClearSecondaryAxes();
                    AxisY2D axisY = ((XYDiagram2D)this.chart.Diagram).ActualAxisY;
                    AxisTitle title = new AxisTitle()
                                      {
                                          Content  = Strings.LocalizedText98,
                                          FontSize = 22
                                      };
                    axisY.Title = title;
                }
            }

            // The labels checkbox passes its checked state, and the checkbox itself, to
            // UpdateSeriesLegend.
            if (sender == this.labelsCheckBox)
            {
                if (this.labelsCheckBox.IsChecked == true)
                {
                    ChartHelpers.UpdateSeriesLegend(this.chart,
                                   true,
                                   this.labelsCheckBox);
                }
                else
                {
                    ChartHelpers.UpdateSeriesLegend(this.chart,
                                   false,
                                   this.labelsCheckBox);
                }
            }
        }

        private void OnCustomDrawCrosshair(object sender,
                                           CustomDrawCrosshairEventArgs e)
        {
            // Runs only for archives of that type. For each crosshair element it appends the state
            // text for the point's value, wrapped in looked-up strings, to the label text. Only
            // the first group is used, and the loop stops at the first element without a label,
            // leaving later labels as they were.
            if ((this.exportWindow.Archive != null) &&
                (this.exportWindow.Archive.typArchive == ARCHIVETYPE.ELECTROTEHNIKA_ATTS))
            {
                if (e.CrosshairElementGroups.Count <= 0)
                {
                    return;
                }

                CrosshairElementGroup group = e.CrosshairElementGroups[0];
                if (group.CrosshairElements.Count <= 0)
                {
                    return;
                }

                for (int index = 0; index < group.CrosshairElements.Count; index++)
                {
                    CrosshairLabelElement label = group.CrosshairElements[index]
                                                       .LabelElement;
                    if (label is null)
                    {
                        return;
                    }

                    var seriesName = group.CrosshairElements[index]
                                          .SeriesPoint.Series.DisplayName;
                    var pointValue = group.CrosshairElements[index]
                                          .SeriesPoint.Value;
                    label.Text += ResourceLookup.jl(1752823277) + this.GetColumnLabelText(this.exportWindow.Archive,
                                                                                          seriesName,
                                                                                          pointValue) + ResourceLookup.jl(1752816798);
                }
            }
        }

        /// <summary>
        /// Looks for the archive column named columnName whose Tag is VELICINABINDATA. A value of 0
        /// gives TextProLog0 and 1 gives TextProLog1, the same 0 and 1 that BuildChart stores for
        /// bool cells. Any other value, or no matching column, yields an empty string.
        /// </summary>
        internal string GetColumnLabelText(ArchiveStructure archive,
                                           string columnName,
                                           double value)
        {
            for (int index = 0; index < archive.Columns.Count; index++)
            {
                if (archive.Columns[index]
                           .Tag is VELICINABINDATA binaryData &&
                    archive.Columns[index]
                           .ColumnName == columnName)
                {
                    if (value == 0)
                    {
                        return binaryData.TextProLog0;
                    }
                    
                    if (value == 1)
                    {
                        return binaryData.TextProLog1;
                    }
                }
            }

            return string.Empty;
        }

        private void OnButtonClick(object sender,
                                   RoutedEventArgs e)
        {
            if (sender == this.exportButton)
            {
                // The PDF name joins ActiveVersion, a localized text, the current time in a
                // looked-up format and a looked-up suffix.
                this.mainWindow.PrintChartToPdf(this.mainWindow.ActiveVersion + Strings.LocalizedText18 + string.Format(ResourceLookup.jl(1752811444),
                                                                                                                                  DateTime.Now) +
                                                ResourceLookup.jl(1752816953),
                                                this.chart);
            }

            if (sender == this.resetButton)
            {
                // Clearing the names makes BuildChart recreate every column. The Unchecked
                // handlers are detached while both boxes are cleared, so neither change starts its
                // own rebuild or axis reset, and the chart is rebuilt once.
                this.checkedSeriesNames.Clear();
                this.markersCheckBox.Unchecked -= new RoutedEventHandler(this.OnCheckBoxChanged);
                this.secondAxisCheckBox.Unchecked -= new RoutedEventHandler(this.OnCheckBoxChanged);
                this.markersCheckBox.IsChecked = false;
                this.secondAxisCheckBox.IsChecked = false;
                this.showMarkers   = false;
                this.useSecondAxis = false;
                this.BuildChart(this.showMarkers,
                                this.useSecondAxis);

                this.markersCheckBox.Unchecked += new RoutedEventHandler(this.OnCheckBoxChanged);
                this.secondAxisCheckBox.Unchecked += new RoutedEventHandler(this.OnCheckBoxChanged);

                // Runs after the handlers are restored, as the constructor also does after its
                // first build.
                this.SetDefaultCheckState();
            }
        }

        /// <summary>
        /// Ticks the show-all and labels checkboxes; the constructor and the reset button call it
        /// after building the chart.
        /// </summary>
        internal void SetDefaultCheckState()
        {
            this.toggleAllCheckBox.IsChecked = true;
            this.labelsCheckBox.IsChecked = true;
        }

        internal void CollectCheckedSeries()
        {
            // Both lists are replaced with new instances and filled in diagram order with every
            // series whose CheckedInLegend is true.
            this.checkedSeriesNames = new List<string>();
            this.checkedSeries = new List<DevExpress.Xpf.Charts.Series>();

            foreach (var series in this.chart.Diagram.Series)
            {
                if (series.CheckedInLegend)
                {
                    this.checkedSeriesNames.Add(series.DisplayName);
                    this.checkedSeries.Add(series);
                }
            }
        }

        public void OnExecutedNoOp(object sender,
                                   ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender,
                                    ExecutedRoutedEventArgs e)
        {
            // Closing leads to OnClosed, which detaches the series handlers.
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // AddValueChanged keeps each series-to-handler registration, so the handlers are
            // removed on close to release this window.
            this.DetachSeriesHandlers();
            base.OnClosed(e);
        }

        private void DetachSeriesHandlers()
        {
            System.ComponentModel.DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(Series.CheckedInLegendProperty,
                                                                                                                      typeof(DevExpress.Xpf.Charts.Series));
            foreach (var series in this.seriesList)
            {
                // A new delegate matches the registered one, because delegates compare equal by
                // target and method.
                descriptor.RemoveValueChanged(series,
                                              new EventHandler(this.OnSeriesCheckedChanged));
            }
        }

        /// <summary>
        /// Moves every series back to the primary axis before the secondary axes are removed, so
        /// no series stays bound to an axis that is no longer in the diagram.
        /// </summary>
        private void ClearSecondaryAxes()
        {
            // RefreshAxisTitles calls this before it may add a new axis, and OnCheckBoxChanged
            // calls it when the option is unchecked; series that are not XYSeries2D keep their
            // axis.
            foreach (var series in this.chart.Diagram.Series)
            {
                if (series is XYSeries2D xySeries)
                {
                    xySeries.AxisY = null;
                }
            }

            ((XYDiagram2D)this.chart.Diagram).SecondaryAxesY.Clear();
        }
    }
}
