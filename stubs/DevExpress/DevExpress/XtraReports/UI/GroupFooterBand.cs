// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.GroupFooterBand): the band printed after a group.
namespace DevExpress.XtraReports.UI
{
    public class GroupFooterBand : Band
    {
    }
}
