// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.LineSeries2D): a series drawn as a line.
namespace DevExpress.Xpf.Charts
{
    public class LineSeries2D : XYSeries2D
    {
    }
}
