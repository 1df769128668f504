// Stand-in for the DevExpress XtraPrinting.Drawing library (DevExpress.XtraPrinting.Drawing.ImageSource): a picture for a report picture box.
using System;
using System.Drawing;
using System.IO;

namespace DevExpress.XtraPrinting.Drawing
{
    public class ImageSource
    {
        public ImageSource(Image image)
        {
            Image = image;
        }

        public ImageSource(string imageType, string data)
        {
            Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(data)));
        }

        public Image Image { get; private set; }
    }
}
