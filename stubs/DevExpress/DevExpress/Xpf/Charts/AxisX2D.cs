// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.AxisX2D): the X axis of a 2D diagram.
namespace DevExpress.Xpf.Charts
{
    public class AxisX2D : Axis
    {
    }
}
