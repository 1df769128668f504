// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.GroupUnion): how a group is kept together on a page.
namespace DevExpress.XtraReports.UI
{
    public enum GroupUnion
    {
        None,
        WholePage,
        WithFirstDetail,
    }
}
