// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CrosshairLabelElement): the label of one crosshair element.
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    public class CrosshairLabelElement
    {
        public string Text { get; set; }
        public Brush MarkerBrush { get; set; }
    }
}
