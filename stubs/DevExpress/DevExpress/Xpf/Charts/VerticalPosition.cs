// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.VerticalPosition): where the legend stands down.
namespace DevExpress.Xpf.Charts
{
    public enum VerticalPosition
    {
        Top,
        TopOutside,
        Center,
        Bottom,
        BottomOutside,
    }
}
