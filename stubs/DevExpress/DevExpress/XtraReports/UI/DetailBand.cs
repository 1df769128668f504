// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.DetailBand): the band printed for each record.
namespace DevExpress.XtraReports.UI
{
    public class DetailBand : Band
    {
    }
}
