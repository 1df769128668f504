// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.XYSeries2D): a series drawn against the diagram's axes.
namespace DevExpress.Xpf.Charts
{
    public abstract class XYSeries2D : Series
    {
        /// <summary>The secondary Y axis the series is drawn against; null means the main one.</summary>
        public SecondaryAxisY2D AxisY { get; set; }
    }
}
