// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.BottomMarginBand): the band in the bottom margin.
namespace DevExpress.XtraReports.UI
{
    public class BottomMarginBand : Band
    {
    }
}
