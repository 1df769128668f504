/*
 * Draws the columns of exportWindow.ExportTable as chart series. Column 0 supplies the DateTime X
 * values and every later column becomes one series. BuildChart creates a new ChartControl on each
 * call and hooks every series' CheckedInLegend changes to OnSeriesCheckedChanged. That handler
 * runs ApplySeriesAxes, which refreshes selectedNames and selectedSeries from the legend and puts
 * one of exactly two checked series on a secondary Y axis when dualAxes is on; SyncSecondaryCheck
 * then brings the check box in line. The check boxes rebuild the chart as points or lines, switch
 * dual axes, or toggle the legend and markers. selectedNames is shared state: it also filters
 * which columns the next rebuild includes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
	#region Tato kniznica funguje ako nadstavba DevExpress Chart kniznice. Pouziva sa na vykreslenie data z DB do grafu

	/// <summary>
	/// Reprezentuje okno, ktore sa pouziva na vykreslenie dat archivu do grafu
	/// </summary>
	public sealed partial class ArchiveChartWindow : Window
	{
		#region Premenne
		// Zoznam uz zaradenych nazvov serie
		private List<string> selectedNames = new List<string>();

	    // Zoznam uz zaradenych serii
		private List<DevExpress.Xpf.Charts.Series> selectedSeries = new List<DevExpress.Xpf.Charts.Series>();

		/// <summary>
		/// Replaced by a new instance whenever dual axes are applied. ResetAxisTitles writes to it
		/// even when it is not attached to the diagram.
		/// </summary>
		private SecondaryAxisY2D secondaryAxis = new SecondaryAxisY2D();

		/// <summary>
		/// Display name of the series last titled on the primary axis while it was the only checked
		/// one. Empty means no such series yet. When a second series is checked, it decides which
		/// of the two stays on the primary axis.
		/// </summary>
		private string primaryAxisTitle = string.Empty;
		/// <summary>
		/// Used when a series is unchecked, and in place of the one fixed palette color tested in
		/// GetSeriesBrush.
		/// </summary>
		private Color defaultColor = Color.FromArgb(255, 79, 129, 189);

		#region Povodne premenne
		/// <summary>
		/// Used for log messages and for exporting the chart image.
		/// </summary>
		private MainWindow mainWindow;

		private ChartControl chart;

		/// <summary>
		/// Series created by the latest BuildChart, kept so DetachSeriesHandlers can remove their
		/// handlers later.
		/// </summary>
		private List<DevExpress.Xpf.Charts.Series> seriesList;

		private ExportWindow exportWindow;

		/// <summary>
		/// usePoints and dualAxes both start false and are passed to every BuildChart call.
		/// </summary>
		private bool usePoints;

		private bool dualAxes;
		#endregion
		#endregion

		#region Konstruktory
		public ArchiveChartWindow(MainWindow _mainWindow, ExportWindow _exportWindow)
		{
			// InitializeComponent must run first because BuildChart places the chart in chartHost.
			// exportWindow must be set before BuildChart because BuildChart reads its tables.
			InitializeComponent();
			this.mainWindow = _mainWindow;
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			this.exportWindow = _exportWindow;

		    BuildChart(usePoints, dualAxes);

		    // BuildChart runs first, so chart exists before the check boxes are set.
		    SetDefaultChecks();
		}
		#endregion

		#region Metody
		internal SolidColorBrush GetSeriesBrush(DevExpress.Xpf.Charts.Series _serie)
		{
			// An unchecked series keeps the default Color, which is fully transparent. A checked
			// series takes the palette entry at its position in the diagram, so the third series
			// gets Palette[2].
			Color color = new Color();
		    
			if (_serie.CheckedInLegend) color = chart.Palette[chart.Diagram.Series.IndexOf(_serie)];

			if (color.ToString() == "#FFF0F0F6") color = defaultColor;

			var result = new SolidColorBrush(color);

		    return result;
		}

	    internal void SyncSecondaryCheck()
	    {
	        // When dual axes are on and nothing is checked, the box is set again. When more than
	        // two series are checked, both the box and dualAxes are turned off.
	        // SetSecondaryChecked is used in both cases, so no rebuild is triggered.
	        if (dualAxes && selectedNames.Count == 0)
	        {
	            SetSecondaryChecked(true);
	        }
	        if (selectedNames.Count > 2)
	        {
	            SetSecondaryChecked(false);
	        }
	    }

	    internal void SetSecondaryChecked(bool _value)
	    {
	        // The handlers are detached while IsChecked changes so that OnCheckBoxChanged does not
	        // run again. dualAxes is updated directly instead.
	        secondaryCheckBox.Checked -= OnCheckBoxChanged;
	        secondaryCheckBox.Unchecked -= OnCheckBoxChanged;
	        secondaryCheckBox.IsChecked = _value;
	        secondaryCheckBox.Checked += OnCheckBoxChanged;
	        secondaryCheckBox.Unchecked += OnCheckBoxChanged;
	        dualAxes = _value;
	    }

	    internal void ApplySeriesAxes(MarkerSeries2D _serie)
		{
			// Holds the number of checked series from before the refresh, to detect a change from
			// two checked to one.
			int count = selectedNames.Count;
			CollectCheckedSeries();
			// Every call starts from a single Y axis, so any secondary axis exists only while the
			// two-series case applies.
			ClearSecondaryAxes();

			if (selectedNames.Count == 2)
			{
				if (dualAxes)
				{
					secondaryAxis = new SecondaryAxisY2D();
					((XYDiagram2D)chart.Diagram).SecondaryAxesY.Add(secondaryAxis);
					// Moves the second checked series to the secondary axis unless the first
					// checked series is not the remembered primary one. Example: with series A, B,
					// C, checking only B stores B; checking A then gives checked order A, B. A is
					// not B, so A goes to the secondary axis and B stays on the primary one.
					var secondSerie = (primaryAxisTitle == string.Empty || primaryAxisTitle == FindCheckedSeries(false).DisplayName) ? FindCheckedSeries(true) : FindCheckedSeries(false);
					((XYSeries2D)secondSerie).AxisY = secondaryAxis;
					ChartHelpers.ShowAxisZeroLevel(secondaryAxis);
				}
			}
			// Colors the title with the brush of the series whose check changed. If it was just
			// unchecked, defaultColor is used.
			SolidColorBrush serieSolid = _serie.CheckedInLegend ? GetSeriesBrush(_serie) : new SolidColorBrush(defaultColor);

		   // Going from two checked to one takes the color from the series that remains, not from
		   // the one just unchecked.
		   if(count == 2 && selectedNames.Count == 1)
			  serieSolid = GetSeriesBrush(selectedSeries[0]);
			

			if (selectedNames.Count == 0 || selectedNames.Count > 2) ResetAxisTitles(serieSolid);
			// With exactly one checked series, the primary axis is titled with its name and that
			// name is remembered.
			if (selectedNames.Count == 1)
			{
				var y2Axis = ((XYDiagram2D) chart.Diagram).ActualAxisY;
				y2Axis.Title = new AxisTitle {
					Content = FindCheckedSeries(false).DisplayName,
					FontSize = 22,
					Foreground = serieSolid
				};
				primaryAxisTitle = FindCheckedSeries(false).DisplayName;
			}

            // The titles follow the same choice as the axis assignment above, so each axis is
            // labeled with the series actually drawn on it.
            if (selectedNames.Count == 2 && dualAxes)
            {
                if (primaryAxisTitle == string.Empty || primaryAxisTitle == FindCheckedSeries(false).DisplayName )
                {
                   var y2Axis = ((XYDiagram2D) chart.Diagram).ActualAxisY;
                    y2Axis.Title = new AxisTitle {
                        Content = FindCheckedSeries(false).DisplayName,
                        FontSize = 22,
                        Foreground = GetSeriesBrush(FindCheckedSeries(false)),
                    };

                    var secAxis = secondaryAxis;
                    secAxis.Title = new AxisTitle {
                        Content = FindCheckedSeries(true).DisplayName,
                        FontSize = 22,
                        Foreground = GetSeriesBrush(FindCheckedSeries(true))
                    };
                }
                else
                {
                    var y2Axis = ((XYDiagram2D) chart.Diagram).ActualAxisY;
                    y2Axis.Title = new AxisTitle {
                        Content = FindCheckedSeries(true).DisplayName,
                        FontSize = 22,
                        Foreground = GetSeriesBrush(FindCheckedSeries(true))
                    };

                    var secAxis = secondaryAxis;
                    secAxis.Title = new AxisTitle {
                        Content = FindCheckedSeries(false).DisplayName,
                        FontSize = 22,
                        Foreground = GetSeriesBrush(FindCheckedSeries(false))
                    };
                }
            }
            else if (selectedNames.Count == 2)
            {
                // With two checked series and dual axes off, both series share the primary axis,
                // so it gets the generic title.
                ResetAxisTitles(serieSolid);
            }
        }

        internal void ResetAxisTitles(SolidColorBrush _brush)
        {
            // The primary axis gets the generic resource title in the given color. The secondary
            // title is emptied whether or not that axis is attached.
            var y2Axis = ((XYDiagram2D) chart.Diagram).ActualAxisY;
            y2Axis.Title = new AxisTitle {
                Content = CommonCore.Properties.Resources.sHodnoty,
                FontSize = 22,
                Foreground = _brush
            };

            var secAxis = secondaryAxis;
            secAxis.Title = new AxisTitle {
                Content = string.Empty,
                FontSize = 22
            };
        }

        internal DevExpress.Xpf.Charts.Series FindCheckedSeries(bool _second)
        {
            // Counts checked series in diagram order. False returns the first checked one and true
            // the second; null means there are too few. Example: with checks no, yes, no, yes,
            // false returns index 1 and true returns index 3. ApplySeriesAxes calls it only after
            // selectedNames shows enough checked series.
            int found = 0;
            for (int j = 0; j < chart.Diagram.Series.Count; j++)
            {
                if (chart.Diagram.Series[j].CheckedInLegend)
                {
                    if (found == 0 && _second == false)
                    {
                        return chart.Diagram.Series[j];
                    }
                    if (found == 1 && _second == true)
                    {
                        return chart.Diagram.Series[j];
                    }
                    found++;
                }
            }
            return null;
        }

        /// <summary>
        /// Each call creates a new ChartControl and replaces chartHost content. Earlier series
        /// and axes are left behind with the old control, their legend-check handlers removed.
        /// </summary>
        internal void BuildChart(bool _usePoints, bool _dualAxes)
        {
            // Handlers on the previous series are removed before seriesList is replaced, so the
            // old series no longer call ApplySeriesAxes.
            DetachSeriesHandlers();
            ThemeManager.SetThemeName(this, "Office2013");
	        chart = new ChartControl();
            var diagram = new XYDiagram2D();
            chart.Diagram = diagram;
            DevExpress.Xpf.Charts.Series series_color;
            seriesList = new List<DevExpress.Xpf.Charts.Series>();

            // Starts at 1 because column 0 holds the X values. An empty selectedNames includes
            // every column; otherwise only previously checked names are kept. Example: with
            // columns Time, A, B, C and A and C checked, the rebuild holds A and C.
            for (int i = 1; i < exportWindow.ExportTable.Columns.Count; i++)
            {
                if (selectedNames.Count == 0 || selectedNames.Contains(exportWindow.ExportTable.Columns[i].ColumnName))
	            {
		            // An ExtraLabel of "OTA" always gives step lines, whatever _usePoints says.
		            if (exportWindow.ExtraLabel == "OTA") series_color = new LineStepSeries2D();
				    else if (_usePoints == true)
		            {
			            series_color = new PointSeries2D();
		            }
		            else
		            {
			            series_color = new LineSeries2D();
		            }
				    DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Charts.Series.CheckedInLegendProperty, typeof(DevExpress.Xpf.Charts.Series));
				    dpd.AddValueChanged(series_color, OnSeriesCheckedChanged);
		            for (int k = 0; k < exportWindow.ExportTable.Rows.Count; k++)
		            {
			            // Column 0 values are cast directly, so they must be DateTime.
			            DateTime xValue = (DateTime)exportWindow.ExportTable.Rows[k].ItemArray[0];

			            var aux = exportWindow.ExportTable.Rows[k].ItemArray[i];
			            if (aux != DBNull.Value)
			            {
				            // A bool becomes 1 or 0. Other values are parsed from their string
				            // form with the current culture and skipped if parsing fails. DBNull
				            // is plotted as 0. Example: "abc" adds no point.
				            if (aux is bool)
				            {
					            bool value_bool = Convert.ToBoolean(aux);
					            if (value_bool == true)
					            {
						            series_color.Points.Add(new SeriesPoint(xValue, 1));
					            }
					            else
					            {
						            series_color.Points.Add(new SeriesPoint(xValue, 0));
					            }
				            }
				            else
				            {
					            bool parsed = double.TryParse(aux.ToString(), out double parsedValue);
					            if (parsed == true)
					            {
						            series_color.Points.Add(new SeriesPoint(xValue, Convert.ToDouble(parsedValue)));
					            }
				            }
			            }
			            else
			            {
				            series_color.Points.Add(new SeriesPoint(xValue, 0));
			            }
		            }

		            series_color.LabelsVisibility = false;
		            // The display name is the column name, which is what selectedNames is compared
		            // against on later rebuilds.
		            series_color.DisplayName = exportWindow.ExportTable.Columns[i].ColumnName;
		            seriesList.Add(series_color);
	            }
			}

            for (int i = 0; i < seriesList.Count; i++)
            {
                diagram.Series.Add(seriesList[i]);
            }

            var x2Axis = diagram.ActualAxisX;
            x2Axis.Title = new AxisTitle {
                Content = CommonCore.Properties.Resources.sCas,
                FontSize = 22
            };

            var y2Axis = diagram.ActualAxisY;
            y2Axis.Title = new AxisTitle {
                Content = CommonCore.Properties.Resources.sHodnoty,
                FontSize = 22
            };
            ((XYDiagram2D) chart.Diagram).SecondaryAxesY.Clear();


            // The first series titles the primary axis. The second moves to a new secondary axis
            // only when _dualAxes is true; otherwise ResetAxisTitles replaces the first title with
            // the generic one. Series from index 2 on stay on the primary axis.
            for (int i = 0; i < chart.Diagram.Series.Count; i++)
            {
                if (i == 0)
                {
                    var y2Axis2 = diagram.ActualAxisY;
                    y2Axis2.Title = new AxisTitle {
                        Content = chart.Diagram.Series[i].DisplayName,
                        FontSize = 22,
                        Foreground = GetSeriesBrush(chart.Diagram.Series[i]),
                    };
                }

                if (i == 1)
                {
                    if (_dualAxes)
                    {
                        secondaryAxis = new SecondaryAxisY2D();
                        diagram.SecondaryAxesY.Add(secondaryAxis);
                        ((XYSeries2D) chart.Diagram.Series[i]).AxisY = secondaryAxis;
                        ChartHelpers.ShowAxisZeroLevel(secondaryAxis);

                        var secAxis2 = secondaryAxis;
                        secAxis2.Title = new AxisTitle {
                            Content = chart.Diagram.Series[i].DisplayName,
                            FontSize = 22,
                            Foreground = GetSeriesBrush(chart.Diagram.Series[i])
                        };
                    }
                    else
                    {
                        ResetAxisTitles(new SolidColorBrush(defaultColor));
                    }
                }
            }

            ChartHelpers.EnableNavigation(chart, diagram);
            ChartHelpers.ConfigureLegend(chart);
            // The chart title combines a resource string with the name of
            // exportWindow.FilteredTable.
            ChartHelpers.AddChartTitle(chart, CommonCore.Properties.Resources.sArchiv + @" - " + exportWindow.FilteredTable.TableName);
            ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D) chart.Diagram).ActualAxisY);
            ((XYDiagram2D) chart.Diagram).ActualAxisX.DateTimeScaleOptions = new ManualDateTimeScaleOptions {
                MeasureUnit = DateTimeMeasureUnit.Second,
                AutoGrid = false,
                GridAlignment = DateTimeGridAlignment.Hour
            };
            ((Axis) ((XYDiagram2D) chart.Diagram).ActualAxisX).DateTimeOptions = new DateTimeOptions {
                Format = DateTimeFormat.Custom,
                FormatString = CalculatorApp.GetSettingOne()
            };

		    // Each crosshair group header shows the argument and value patterns given here.
		    chart.CrosshairOptions = new CrosshairOptions {
		        GroupHeaderPattern = "{A}, {V}"
		    };
		    // Only for ARCH24H archives, each label in the first crosshair group gets the text
		    // from GetTooltipText appended. The loop stops at the first element without a label.
		    chart.CustomDrawCrosshair += (crosshairSender, e) =>
		    {
		        if (exportWindow.Archive != null && exportWindow.Archive.typArchive == ARCHIVETYPE.ARCH24H)
		        {
                    if (e.CrosshairElementGroups.Count > 0)
                    {
                        CrosshairElementGroup group = e.CrosshairElementGroups[0];
                        if (group.CrosshairElements.Count <= 0) return;

                        for (int i = 0; i < group.CrosshairElements.Count; i++)
                        {
                            var element = group.CrosshairElements[i].LabelElement;
                            if (element == null) break;

                            string categoryName = group.CrosshairElements[i].SeriesPoint.Series.DisplayName;
                            double value = group.CrosshairElements[i].SeriesPoint.Value;
                            element.Text += " (" + GetTooltipText(exportWindow.Archive, categoryName, value) + ")";
                        }
                    }
                }
		    };
		    // Replaces the previous chart shown in the host.
		    chartHost.Content = chart;
		}


		#endregion

		#region EventHandlers
		private void OnCheckBoxChanged(object sender, RoutedEventArgs e)
		{
			// The legend checks are collected first, so a rebuild below keeps only the series that
			// are currently checked.
			CollectCheckedSeries();
			if (sender == crosshairCheckBox)
			{
				ChartHelpers.SetLegendVisibility(chart, crosshairCheckBox);
			}
			if (sender == primaryCheckBox)
			{
			    // Switching between points and lines needs a full rebuild; dualAxes is kept as it
			    // is.
			    if(primaryCheckBox.IsChecked == true)
					usePoints = true;
	            else
					usePoints = false;

			    BuildChart(usePoints, dualAxes);
			}
			if (sender == secondaryCheckBox)
			{
			   if(secondaryCheckBox.IsChecked == true)
		       {
                   dualAxes = true;
				   
			       // Requires the diagram to hold exactly two series, both checked. Example: three
			       // series with two checked still takes the else path and logs the message.
			       if (chart.Diagram.Series.Count == 2 && chart.Diagram.Series[0].CheckedInLegend && chart.Diagram.Series[1].CheckedInLegend == true)
				   {
					   ApplySeriesAxes((MarkerSeries2D)chart.Diagram.Series[1]);
			       }
			       else
			       {
				      ChartHelpers.UpdateSeriesLegend(chart, false, markersCheckBox);
					  mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sVyberDve);
					  // The box is set through SetSecondaryChecked so that this handler does not
					  // run again.
					  SetSecondaryChecked(true);
			       }
                }
                else
	            {
	                // Secondary axes are removed and the primary axis gets the generic title with
	                // no foreground set.
	                dualAxes = false;
                   ClearSecondaryAxes();

                    var y2Axis = ((XYDiagram2D) chart.Diagram).ActualAxisY;
                    y2Axis.Title = new AxisTitle {
                        Content = CommonCore.Properties.Resources.sHodnoty,
                        FontSize = 22
                    };

                }
            }
			if (sender == markersCheckBox)
		    {
			    if (markersCheckBox.IsChecked == true)
			    {
						ChartHelpers.UpdateSeriesLegend(chart, true, markersCheckBox);
			    }
			    else
			    {
						ChartHelpers.UpdateSeriesLegend(chart, false, markersCheckBox);
			    }
			}
		}

		internal string GetTooltipText(ArchiveStructure _Archiv, string _archiv_col_name, double _Mod)
		{
			// Only columns tagged with VELICINABINDATA and named like the series are used. The
			// value must be exactly 0 or 1 to select TextProLog0 or TextProLog1. Any other value,
			// such as 0.5, or no matching column gives an empty string.
			for (int i = 0; i < _Archiv.Columns.Count; i++)
			{
				if (_Archiv.Columns[i].Tag is VELICINABINDATA)
				{
					if ((_Archiv.Columns[i].ColumnName == _archiv_col_name))
					{
						var _BinData = (VELICINABINDATA) _Archiv.Columns[i].Tag;
						if (_Mod == 0)
							if (_BinData != null) return _BinData.TextProLog0;
						if (_Mod == 1)
							if (_BinData != null) return _BinData.TextProLog1;
					}
				}
			}

			return string.Empty;
		}


        #region Buttons events
        private void OnButtonClick(object sender, RoutedEventArgs e)
		{
			if (sender == exportButton)
			{
				// The file name is DataFolder plus a resource string, the current time in the form
				// (dd.MM.yyyy_HH-mm), and ".PNG".
				mainWindow.ExportChartToPdf(mainWindow.DataFolder + CommonCore.Properties.Resources.sGraf + String.Format("({0:dd.MM.yyyy_HH-mm})", DateTime.Now) + ".PNG", chart);
			}
			if (sender == resetButton)
			{
				// Emptying selectedNames makes the rebuild include every column again.
				selectedNames.Clear();
				// Unchecked handlers are detached so that clearing the boxes does not start
				// another rebuild. The Checked handlers stay attached because setting false raises
				// only Unchecked.
				primaryCheckBox.Unchecked -= OnCheckBoxChanged;
				secondaryCheckBox.Unchecked -= OnCheckBoxChanged;
				primaryCheckBox.IsChecked = false;
				secondaryCheckBox.IsChecked = false;
				usePoints = false;
				dualAxes = false;
				BuildChart(usePoints, dualAxes);
				primaryCheckBox.Unchecked += OnCheckBoxChanged;
				secondaryCheckBox.Unchecked += OnCheckBoxChanged;
			    SetDefaultChecks();
            }
        }

        internal void SetDefaultChecks()
	    {
	        // Turns on the crosshair/legend and markers check boxes after construction and after a
	        // reset.
	        crosshairCheckBox.IsChecked = true;
	        markersCheckBox.IsChecked = true;
	    }
        #endregion

        /// <summary>
        /// Vymaze vsetky data zo zoznamu
        /// </summary>
        internal void CollectCheckedSeries()
		{
			// Fresh lists are built instead of cleared. Both lists follow diagram order, so the
			// same index refers to the same series in each.
			selectedNames = new List<string>();
			selectedSeries = new List<DevExpress.Xpf.Charts.Series>();
			foreach (var series in chart.Diagram.Series)
			{
				var csb2 = series.CheckedInLegend;
				if (csb2 == true)
				{
					selectedNames.Add(series.DisplayName);
					selectedSeries.Add(series);
				}
			}
		}




		/// <summary>
		/// Eventhandler pre prikaz uzivatela
		/// </summary>
		/// <param name="sender">Element, ktoreho sa pride event</param>
		/// <param name="e">Argumenty</param>
		public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The window is closed here.
			Close();
		}

		private void OnSeriesCheckedChanged(object o, EventArgs args)
		{
			// The axes are updated before SyncSecondaryCheck because it reads the selectedNames
			// that ApplySeriesAxes has just refreshed.
			ApplySeriesAxes((MarkerSeries2D) o);
			SyncSecondaryCheck();
		}

		private void DetachSeriesHandlers()
		{
			// seriesList is null until the first BuildChart.
			if (seriesList == null) return;
			DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Charts.Series.CheckedInLegendProperty, typeof(DevExpress.Xpf.Charts.Series));
			foreach (var oldSerie in seriesList) dpd.RemoveValueChanged(oldSerie, OnSeriesCheckedChanged);
		}

		private void ClearSecondaryAxes()
		{
			// Each series' AxisY is reset before the axes are removed, so no series still points
			// at a removed axis.
			foreach (var oldSerie in chart.Diagram.Series) if (oldSerie is XYSeries2D xySerie) xySerie.AxisY = null;
			((XYDiagram2D)chart.Diagram).SecondaryAxesY.Clear();
		}

		protected override void OnClosed(EventArgs e)
		{
			// The CheckedInLegend handlers are removed from the current series when the window
			// closes.
			DetachSeriesHandlers();
			base.OnClosed(e);
		}
		#endregion
	}

		#endregion
}
