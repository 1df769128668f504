// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRControlStyle): a named style of a report.
using System.Drawing;

namespace DevExpress.XtraReports.UI
{
    public class XRControlStyle
    {
        public string Name { get; set; }
        public Font Font { get; set; }
        public DevExpress.XtraPrinting.PaddingInfo Padding { get; set; }
    }
}
