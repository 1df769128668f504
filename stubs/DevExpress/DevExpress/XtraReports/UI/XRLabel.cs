// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRLabel): a text label of a report.
namespace DevExpress.XtraReports.UI
{
    public class XRLabel : XRControl
    {
    }
}
