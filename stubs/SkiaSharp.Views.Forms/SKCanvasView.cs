// Stand-in for SkiaSharp.Views.Forms (not served here): a canvas view painted on a real SkiaSharp raster surface.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        private const int DefaultSize = 300;

        private bool _painting;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>Paints at once: a surface of the requested size (or 300 px a side) is made, handed to PaintSurface, then released.</summary>
        public void InvalidateSurface()
        {
            if (_painting || PaintSurface == null)
            {
                return;
            }
            // SkiaSharp's view sizes its surface from its laid-out size in device pixels; here
            // only the requested size counts, unscaled by display density.
            var info = new SKImageInfo(ToPixels(WidthRequest), ToPixels(HeightRequest));
            _painting = true;
            try
            {
                using (var surface = SKSurface.Create(info))
                {
                    OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                }
            }
            finally
            {
                _painting = false;
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        private static int ToPixels(double request)
        {
            return request > 0 ? (int)Math.Ceiling(request) : DefaultSize;
        }
    }

    public sealed class SKBitmapImageSource : ImageSource
    {
        public SKBitmap Bitmap { get; set; }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor(ToByte(color.R), ToByte(color.G), ToByte(color.B), ToByte(color.A));
        }

        private static byte ToByte(double component)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, component)) * 255);
        }
    }
}
