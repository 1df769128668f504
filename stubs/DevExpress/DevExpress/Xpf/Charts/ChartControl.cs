// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.ChartControl): a plain WPF control that draws the series of its diagram as lines; no chart renderer is rebuilt.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    public class ChartControl : Control
    {
        public static readonly DependencyProperty LegendProperty = DependencyProperty.Register("Legend", typeof(Legend), typeof(ChartControl));

        public ChartControl()
        {
            Titles = new ObservableCollection<Title>();
            CrosshairOptions = new CrosshairOptions();
            PrintOptions = new ChartPrintOptions();
        }

        public Diagram Diagram { get; set; }
        public Legend Legend { get { return (Legend)GetValue(LegendProperty); } set { SetValue(LegendProperty, value); } }
        public ObservableCollection<Title> Titles { get; private set; }
        public CrosshairOptions CrosshairOptions { get; set; }
        public ChartPrintOptions PrintOptions { get; set; }
        public Palette Palette { get; set; } = new Palette();

        public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;

        /// <summary>Removes the points of every series (the oscilloscope view starts a new capture) and redraws.</summary>
        public void Clear()
        {
            XYDiagram2D diagram = Diagram as XYDiagram2D;
            if (diagram != null)
                foreach (Series serie in diagram.Series)
                    serie.Points.Clear();
            InvalidateVisual();
        }

        /// <summary>Draws each visible series as a line scaled to the control; arguments are spread evenly.</summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Brushes.White, new Pen(Brushes.Gray, 1), new Rect(0, 0, ActualWidth, ActualHeight));
            XYDiagram2D diagram = Diagram as XYDiagram2D;
            if (diagram == null)
                return;
            // Colors cycle through these five fixed brushes by series order; DevExpress takes
            // series colors from the chart Palette, which this stub ignores.
            Brush[] barvy = { Brushes.SteelBlue, Brushes.OrangeRed, Brushes.SeaGreen, Brushes.MediumPurple, Brushes.Goldenrod };
            int poradi = 0;
            foreach (Series serie in diagram.Series)
            {
                Pen pero = new Pen(barvy[poradi++ % barvy.Length], 1.5);
                if (!serie.CheckedInLegend || serie.Points.Count == 0)
                    continue;
                double min = double.MaxValue, max = double.MinValue;
                foreach (SeriesPoint bod in serie.Points)
                {
                    min = Math.Min(min, bod.Value);
                    max = Math.Max(max, bod.Value);
                }
                double rozsah = max > min ? max - min : 1;
                double krok = serie.Points.Count > 1 ? ActualWidth / (serie.Points.Count - 1) : 0;
                Point? predchozi = null;
                for (int i = 0; i < serie.Points.Count; i++)
                {
                    // Points go by index, scaled to the series' own minimum and maximum;
                    // DevExpress places them by argument on the diagram's axes.
                    Point p = new Point(i * krok, ActualHeight - (serie.Points[i].Value - min) / rozsah * ActualHeight);
                    if (predchozi.HasValue)
                        dc.DrawLine(pero, predchozi.Value, p);
                    predchozi = p;
                }
            }
        }
    }
}
