// Stand-in for the DevExpress Xpf.Printing library (DevExpress.Xpf.Printing.PrintableControlLink): exports a control to a one-page PDF holding its picture.
using System;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.Xpf.Printing
{
    public class PrintableControlLink
    {
        private readonly FrameworkElement control;

        public PrintableControlLink(FrameworkElement control)
        {
            this.control = control;
        }

        public bool Landscape { get; set; }
        public Margins Margins { get; set; }
        public PaperKind PaperKind { get; set; }

        /// <summary>Renders the control as it stands on screen and writes it as a JPEG picture on one page.</summary>
        public void ExportToPdf(string path)
        {
            int sirka = Math.Max(1, (int)Math.Ceiling(control.ActualWidth));
            int vyska = Math.Max(1, (int)Math.Ceiling(control.ActualHeight));
            RenderTargetBitmap bitmap = new RenderTargetBitmap(sirka, vyska, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(control);
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (MemoryStream jpeg = new MemoryStream())
            {
                encoder.Save(jpeg);
                DevExpress.XtraPrinting.PdfSoubor.ZapisObrazek(path, jpeg.ToArray(), sirka, vyska, Landscape);
            }
        }
    }
}
