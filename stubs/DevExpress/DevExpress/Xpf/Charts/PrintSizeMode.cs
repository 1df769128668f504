// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.PrintSizeMode): how the chart fills the printed page.
namespace DevExpress.Xpf.Charts
{
    public enum PrintSizeMode
    {
        None,
        Stretch,
        Zoom,
    }
}
