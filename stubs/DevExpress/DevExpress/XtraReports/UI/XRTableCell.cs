// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRTableCell): a cell of a report table.
namespace DevExpress.XtraReports.UI
{
    public class XRTableCell : XRControl
    {
    }
}
