// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CrosshairOptions): settings of the chart crosshair.
namespace DevExpress.Xpf.Charts
{
    public class CrosshairOptions
    {
        public string GroupHeaderPattern { get; set; }
        public CrosshairContentShowMode ContentShowMode { get; set; }
        public CrosshairLabelMode CrosshairLabelMode { get; set; }
        public bool ShowOnlyInFocusedPane { get; set; }
    }
}
