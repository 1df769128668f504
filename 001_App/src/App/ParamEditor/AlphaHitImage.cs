/*
 * Makes the image hit-testable only where its bitmap is visibly opaque, so pointer input over
 * transparent pixels falls through to whatever lies beneath.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace App.ParamEditor
{
    public sealed class AlphaHitImage : Image
    {
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            BitmapSource zdroj = Source as BitmapSource;
            if (zdroj == null)
                return base.HitTestCore(hitTestParameters);
            // Other pixel formats are converted to Bgra32 so that the fourth byte of the copied
            // pixel is always alpha.
            if (zdroj.Format != PixelFormats.Bgra32 && zdroj.Format != PixelFormats.Pbgra32)
                zdroj = new FormatConvertedBitmap(zdroj, PixelFormats.Bgra32, null, 0);
            // Scales the hit point from layout units to bitmap pixels. For example, X=50 on a
            // 100-wide control over a 200-pixel bitmap gives pixel 100, and Min keeps a hit on the
            // right edge inside the bitmap.
            int x = System.Math.Min((int)(hitTestParameters.HitPoint.X / ActualWidth * zdroj.PixelWidth), zdroj.PixelWidth - 1);
            int y = System.Math.Min((int)(hitTestParameters.HitPoint.Y / ActualHeight * zdroj.PixelHeight), zdroj.PixelHeight - 1);
            byte[] pixel = new byte[4];
            zdroj.CopyPixels(new Int32Rect(x, y, 1, 1), pixel, 4, 0);
            // An alpha below 10 counts as transparent, and returning null reports no hit on this
            // element.
            if (pixel[3] < 10)
            {
                return null;
            }
            return new PointHitTestResult(this, hitTestParameters.HitPoint);
        }
    }
}
