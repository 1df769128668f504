// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.PointSeries2D): a series drawn as points.
namespace DevExpress.Xpf.Charts
{
    public class PointSeries2D : MarkerSeries2D
    {
    }
}
