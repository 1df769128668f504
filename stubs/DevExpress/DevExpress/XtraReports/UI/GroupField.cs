// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.GroupField): a field a group is formed by.
namespace DevExpress.XtraReports.UI
{
    public class GroupField
    {
        public GroupField(string fieldName, XRColumnSortOrder sortOrder)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }
}
