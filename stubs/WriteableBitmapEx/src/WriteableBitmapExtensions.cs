// Stand-in for the WriteableBitmapEx library (WriteableBitmapEx.Wpf): only the members that
// EvsaLix.System.Windows calls. Pixels are handled as 32-bit premultiplied BGRA; a bitmap that is
// written to (Clear, Blit) must have a 32-bit format.
namespace System.Windows.Media.Imaging
{
    public static class BitmapFactory
    {
        public static WriteableBitmap New(int pixelWidth, int pixelHeight) =>
            new(pixelWidth, pixelHeight, 96, 96, PixelFormats.Pbgra32, null);
    }

    /// <summary>Keeps the bitmap's back buffer locked until disposed.</summary>
    public sealed class BitmapContext : IDisposable
    {
        private readonly WriteableBitmap _bitmap;

        /// <summary>
        /// Only locks on creation and unlocks on Dispose; unlike the WriteableBitmapEx context, it
        /// exposes no Pixels, Width or Height, and the extensions below work through CopyPixels and
        /// WritePixels.
        /// </summary>
        internal BitmapContext(WriteableBitmap bitmap)
        {
            _bitmap = bitmap;
            _bitmap.Lock();
        }

        public void Dispose() => _bitmap.Unlock();
    }

    public static class WriteableBitmapExtensions
    {
        public enum FlipMode { Vertical, Horizontal }

        public enum Interpolation { Bilinear }

        public static BitmapContext GetBitmapContext(this WriteableBitmap bmp) => new(bmp);

        public static WriteableBitmap Flip(this WriteableBitmap bmp, FlipMode flipMode)
        {
            int w = bmp.PixelWidth, h = bmp.PixelHeight;
            var p = GetPixels(bmp);
            var result = new int[p.Length];
            for (var y = 0; y < h; y++)
                for (var x = 0; x < w; x++)
                    result[y * w + x] = flipMode == FlipMode.Horizontal ? p[y * w + w - 1 - x] : p[(h - 1 - y) * w + x];
            return Create(w, h, result);
        }

        /// <summary>
        /// interpolation is ignored and every resize blends bilinearly; WriteableBitmapEx also
        /// offers NearestNeighbor.
        /// </summary>
        public static WriteableBitmap Resize(this WriteableBitmap bmp, int width, int height, Interpolation interpolation)
        {
            int w = bmp.PixelWidth, h = bmp.PixelHeight;
            var p = GetPixels(bmp);
            var result = new int[width * height];
            for (var y = 0; y < height; y++)
            {
                var fy = Math.Max(0, (y + 0.5) * h / height - 0.5);
                int y0 = Math.Min((int)fy, h - 1), y1 = Math.Min(y0 + 1, h - 1);
                for (var x = 0; x < width; x++)
                {
                    var fx = Math.Max(0, (x + 0.5) * w / width - 0.5);
                    int x0 = Math.Min((int)fx, w - 1), x1 = Math.Min(x0 + 1, w - 1);
                    int pixel = 0;
                    for (var shift = 0; shift < 32; shift += 8)
                    {
                        double C(int i) => (p[i] >> shift) & 0xFF;
                        var top = C(y0 * w + x0) + (C(y0 * w + x1) - C(y0 * w + x0)) * (fx - x0);
                        var bottom = C(y1 * w + x0) + (C(y1 * w + x1) - C(y1 * w + x0)) * (fx - x0);
                        pixel |= (int)Math.Round(top + (bottom - top) * (fy - y0)) << shift;
                    }
                    result[y * width + x] = pixel;
                }
            }
            return Create(width, height, result);
        }

        public static void Clear(this WriteableBitmap bmp, Color color)
        {
            var a = color.A;
            var pixel = (a << 24) | (color.R * a / 255 << 16) | (color.G * a / 255 << 8) | color.B * a / 255;
            var p = new int[bmp.PixelWidth * bmp.PixelHeight];
            for (var i = 0; i < p.Length; i++)
                p[i] = pixel;
            bmp.WritePixels(new Int32Rect(0, 0, bmp.PixelWidth, bmp.PixelHeight), p, bmp.PixelWidth * 4, 0);
        }

        /// <summary>
        /// Draws sourceRect of source, scaled to destRect (nearest pixel), alpha-blended over bmp.
        /// </summary>
        public static void Blit(this WriteableBitmap bmp, Rect destRect, WriteableBitmap source, Rect sourceRect)
        {
            int w = bmp.PixelWidth, h = bmp.PixelHeight, sw = source.PixelWidth, sh = source.PixelHeight;
            var d = GetPixels(bmp);
            var s = GetPixels(source);
            for (var y = Math.Max(0, (int)destRect.Y); y < Math.Min(h, (int)destRect.Bottom); y++)
            {
                var sy = (int)(sourceRect.Y + (y - destRect.Y) * sourceRect.Height / destRect.Height);
                for (var x = Math.Max(0, (int)destRect.X); x < Math.Min(w, (int)destRect.Right); x++)
                {
                    var sx = (int)(sourceRect.X + (x - destRect.X) * sourceRect.Width / destRect.Width);
                    if (sx < 0 || sy < 0 || sx >= sw || sy >= sh)
                        continue;
                    int sp = s[sy * sw + sx], dp = d[y * w + x], inverse = 255 - ((sp >> 24) & 0xFF), pixel = 0;
                    for (var shift = 0; shift < 32; shift += 8)
                        pixel |= Math.Min(255, ((sp >> shift) & 0xFF) + ((dp >> shift) & 0xFF) * inverse / 255) << shift;
                    d[y * w + x] = pixel;
                }
            }
            bmp.WritePixels(new Int32Rect(0, 0, w, h), d, w * 4, 0);
        }

        private static int[] GetPixels(BitmapSource bmp)
        {
            var source = bmp.Format == PixelFormats.Pbgra32 ? bmp : new FormatConvertedBitmap(bmp, PixelFormats.Pbgra32, null, 0);
            var pixels = new int[bmp.PixelWidth * bmp.PixelHeight];
            source.CopyPixels(pixels, bmp.PixelWidth * 4, 0);
            return pixels;
        }

        private static WriteableBitmap Create(int width, int height, int[] pixels)
        {
            var result = BitmapFactory.New(width, height);
            result.WritePixels(new Int32Rect(0, 0, width, height), pixels, width * 4, 0);
            return result;
        }
    }
}
