// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.LineStepSeries2D): a series drawn as a step line.
namespace DevExpress.Xpf.Charts
{
    public class LineStepSeries2D : LineSeries2D
    {
    }
}
