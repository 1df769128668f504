// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.LegendMarkerMode): what marks a series in the legend.
namespace DevExpress.Xpf.Charts
{
    public enum LegendMarkerMode
    {
        Marker,
        CheckBox,
        MarkerAndCheckBox,
        None,
    }
}
