// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.SecondaryAxisY2D): an additional Y axis of a 2D diagram.
namespace DevExpress.Xpf.Charts
{
    public class SecondaryAxisY2D : AxisY2D
    {
    }
}
