// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.AxisLabel): the labels of an axis.
namespace DevExpress.Xpf.Charts
{
    public class AxisLabel
    {
        public bool Visible { get; set; } = true;
        public string TextPattern { get; set; }
    }
}
