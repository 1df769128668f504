// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.HorizontalPosition): where the legend stands across.
namespace DevExpress.Xpf.Charts
{
    public enum HorizontalPosition
    {
        Left,
        LeftOutside,
        Center,
        Right,
        RightOutside,
    }
}
