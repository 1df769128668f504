// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.TopMarginBand): the band in the top margin.
namespace DevExpress.XtraReports.UI
{
    public class TopMarginBand : Band
    {
    }
}
