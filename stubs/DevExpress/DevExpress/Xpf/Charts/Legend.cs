// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.Legend): the legend of the chart.
using System.Windows;

namespace DevExpress.Xpf.Charts
{
    public class Legend : FrameworkElement
    {
        public bool Visible { get; set; } = true;
        public HorizontalPosition HorizontalPosition { get; set; }
        public VerticalPosition VerticalPosition { get; set; }
        public LegendMarkerMode MarkerMode { get; set; }
        public bool ReverseItems { get; set; }
    }
}
