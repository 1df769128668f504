// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CrosshairLabelMode): how crosshair labels are placed.
namespace DevExpress.Xpf.Charts
{
    public enum CrosshairLabelMode
    {
        ShowForEachSeries,
        ShowCommonForAllSeries,
        ShowForNearestSeries,
    }
}
