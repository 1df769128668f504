// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.MarkerSeries2D): a series drawn as markers.
namespace DevExpress.Xpf.Charts
{
    public class MarkerSeries2D : XYSeries2D
    {
    }
}
