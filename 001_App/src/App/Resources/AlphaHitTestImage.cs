/*
 * An Image that counts a point as a hit only where the bitmap pixel under it is not almost fully
 * transparent, so clicks on transparent areas reach the elements behind it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace App.Resources
{
    public sealed class AlphaHitTestImage : Image
    {
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            BitmapSource bmpSrc = Source as BitmapSource;
            if (bmpSrc == null)
                return base.HitTestCore(hitTestParameters);
            // Converting other formats to Bgra32 puts alpha in byte 3 of every pixel, which
            // Pbgra32 already does.
            if (bmpSrc.Format != PixelFormats.Bgra32 && bmpSrc.Format != PixelFormats.Pbgra32)
                bmpSrc = new FormatConvertedBitmap(bmpSrc, PixelFormats.Bgra32, null, 0);

            // Scales the element point to pixel coordinates, so X 50 on a 100-wide control over a
            // 200-pixel bitmap gives column 100; Math.Min keeps the right edge inside the bitmap.
            int tx = Math.Min(bmpSrc.PixelWidth - 1, (int)((hitTestParameters.HitPoint.X / ActualWidth) * bmpSrc.PixelWidth));
            int ty = Math.Min(bmpSrc.PixelHeight - 1, (int)((hitTestParameters.HitPoint.Y / ActualHeight) * bmpSrc.PixelHeight));
            byte[] pixels = new byte[4];
            bmpSrc.CopyPixels(new Int32Rect(tx, ty, 1, 1), pixels, 4, 0);

            // Alpha below 10 out of 255 counts as no hit.
            return pixels[3] < 10 ? null : new PointHitTestResult(this, hitTestParameters.HitPoint);
        }
    }
}
