// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XtraReport): a report: its bands are printed in order as lines of text to a PDF file.
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Band, System.ComponentModel.ISupportInitialize
    {
        public XtraReport()
        {
            Bands = new List<Band>();
            StyleSheet = new List<XRControlStyle>();
        }

        public List<Band> Bands { get; private set; }
        public List<XRControlStyle> StyleSheet { get; private set; }
        public Margins Margins { get; set; }
        public bool Landscape { get; set; }
        public string Version { get; set; }

        /// <summary>Writes the text of every band, line by line in band order, to a PDF file.</summary>
        public void ExportToPdf(string path)
        {
            List<string> radky = new List<string>();
            foreach (Band band in Bands.OrderBy(b => b is TopMarginBand ? 0 : b is GroupHeaderBand ? 1 : b is DetailBand ? 2 : b is GroupFooterBand ? 3 : 4))
                radky.AddRange(band.Radky());
            DevExpress.XtraPrinting.PdfSoubor.ZapisText(path, radky, Landscape);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
