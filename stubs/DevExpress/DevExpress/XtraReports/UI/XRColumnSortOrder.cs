// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRColumnSortOrder): how a group field is sorted.
namespace DevExpress.XtraReports.UI
{
    public enum XRColumnSortOrder
    {
        None,
        Ascending,
        Descending,
    }
}
