// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRPictureBox): a picture of a report.
namespace DevExpress.XtraReports.UI
{
    public class XRPictureBox : XRControl
    {
        public DevExpress.XtraPrinting.Drawing.ImageSource ImageSource { get; set; }
        public DevExpress.XtraPrinting.ImageSizeMode Sizing { get; set; }
        public DevExpress.XtraPrinting.ImageAlignment ImageAlignment { get; set; }
    }
}
