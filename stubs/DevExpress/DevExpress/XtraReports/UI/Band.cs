// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.Band): a band of a report: the controls printed in one part of the page.
namespace DevExpress.XtraReports.UI
{
    public class Band : XRControl
    {
        public bool Expanded { get; set; } = true;
        public bool KeepTogether { get; set; }
    }
}
