/*
 * An Image that counts as hit only where the pixel under the pointer is not almost fully
 * transparent, so clicks on clear areas reach whatever lies beneath.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace App.Configuration
{
    public sealed class TransparentHitImage : Image
    {
        protected override System.Windows.Media.HitTestResult HitTestCore(System.Windows.Media.PointHitTestParameters hitTestParameters)
        {
            var bitmap = Source as BitmapSource;
            if (bitmap == null)
                return base.HitTestCore(hitTestParameters);
            // Other formats are converted so that byte 3 of the copied pixel is alpha.
            if (bitmap.Format != System.Windows.Media.PixelFormats.Bgra32 && bitmap.Format != System.Windows.Media.PixelFormats.Pbgra32)
                bitmap = new FormatConvertedBitmap(bitmap, System.Windows.Media.PixelFormats.Bgra32, null, 0);
            // For example, X 50 on a 100-wide image with a 200-pixel bitmap gives pixel 100, and
            // Min keeps the far edge inside the bitmap.
            int pixelPositionX = System.Math.Min((int)(hitTestParameters.HitPoint.X / ActualWidth * bitmap.PixelWidth), bitmap.PixelWidth - 1);
            int pixelPositionY = System.Math.Min((int)(hitTestParameters.HitPoint.Y / ActualHeight * bitmap.PixelHeight), bitmap.PixelHeight - 1);
            var pixel = new byte[4];
            bitmap.CopyPixels(new Int32Rect(pixelPositionX, pixelPositionY, 1, 1), pixel, 4, 0);
            // Returning null means no hit.
            return pixel[3] < 10 ? null : new System.Windows.Media.PointHitTestResult(this, hitTestParameters.HitPoint);
        }
    }
}
