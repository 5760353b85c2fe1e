using System.Windows.Media.Imaging;

namespace System.Windows.Media
{
    /// <summary>
    /// Provides extension methods for <see cref="Visual" />.
    /// </summary>
    public static class VisualExtensions
    {
        #region Fields

        private const double DEFAULT_DPI = 96;

        #endregion

        #region Extension methods

        /// <summary>
        /// Renders <paramref name="visual"/> into a <see cref="BitmapSource"/>.
        /// </summary>
        /// <param name="visual">The visual to render.</param>
        /// <param name="width">The width of <paramref name="visual"/>.</param>
        /// <param name="height">The height of <paramref name="visual"/>.</param>
        /// <param name="dpi">The desired DPI to use when rendering.</param>
        /// <returns>A rendered <see cref="BitmapSource"/> of <paramref name="visual"/></returns>
        public static BitmapSource Render(this Visual visual, int width, int height, double? dpi = DEFAULT_DPI)
        {
            if (visual == null)
            {
                throw new ArgumentNullException(nameof(visual));
            }

            return visual.Render(width, height, Colors.Transparent, dpi);
        }

        /// <summary>
        /// Renders <paramref name="visual"/> into a <see cref="BitmapSource"/>.
        /// </summary>
        /// <param name="visual">The visual to render.</param>
        /// <param name="width">The width of <paramref name="visual"/>.</param>
        /// <param name="height">The height of <paramref name="visual"/>.</param>
        /// <param name="backgroundColor">The background color of the final bitmap.</param>
        /// <param name="dpi">The desired DPI to use when rendering.</param>
        /// <returns>A rendered <see cref="BitmapSource"/> of <paramref name="visual"/></returns>
        /// <exception cref="ArgumentNullException">If <paramref name="visual"/> is <c>null</c>.</exception>
        public static BitmapSource Render(this Visual visual, int width, int height, Color backgroundColor, double? dpi = DEFAULT_DPI)
        {
            if (visual == null)
            {
                throw new ArgumentNullException(nameof(visual));
            }

            // Zero width or height returns null rather than a bitmap; negative sizes are not
            // checked here.
            if (width == 0 || height == 0)
            {
                return null;
            }

            // Calculate the hard rendering DPIs
            double constX = DEFAULT_DPI;
            double constY = DEFAULT_DPI;
            double renderDpi = dpi ?? DEFAULT_DPI;

            // Pixel size scales with DPI while layout stays at width by height units, e.g. width
            // 200 at 192 DPI renders 400 pixels.
            double renderX = width * renderDpi / constX;
            double renderY = height * renderDpi / constY;

            //Render the visual into an drawing visual
            var brush = new VisualBrush(visual);
            var dv = new DrawingVisual();

            using (var dc = dv.RenderOpen())
            {
                // With a transparent background the rectangle is skipped, leaving the bitmap's own
                // transparent pixels.
                if (backgroundColor != Colors.Transparent)
                {
                    dc.DrawRectangle(
                        new SolidColorBrush(backgroundColor),
                        null,
                        new Rect(new Point(0, 0), new Point(width, height)));
                }

                // The VisualBrush stretches the visual to fill the rectangle, so the visual is
                // scaled to width by height.
                dc.DrawRectangle(
                    brush,
                    null,
                    new Rect(new Point(0, 0), new Point(width, height)));
            }

            //Render the DrawingVisual into the BitmapSource
            var final = new RenderTargetBitmap((int)renderX, (int)renderY, renderDpi, renderDpi, PixelFormats.Pbgra32);
            final.Render(dv);

            return final;
        }

        /// <summary>
        /// Renders <paramref name="element"/> into a <see cref="BitmapSource"/> using
        /// its actual width and actual height.
        /// </summary>
        /// <param name="element">The element to render.</param>
        /// <param name="backgroundColor">The background color of the final bitmap.</param>
        /// <param name="dpi">The desired DPI to use when rendering.</param>
        /// <returns>A rendered <see cref="BitmapSource"/> of <paramref name="element"/></returns>
        /// <exception cref="ArgumentNullException">If <paramref name="element"/> is <c>null</c>.</exception>
        public static BitmapSource RenderActualSize(this FrameworkElement element, Color backgroundColor, double? dpi = DEFAULT_DPI)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            // ActualWidth and ActualHeight are truncated, and are zero before layout, which makes
            // Render return null.
            return Render(element, (int)element.ActualWidth, (int)element.ActualHeight, backgroundColor, dpi);
        }

        /// <summary>
        /// Renders <paramref name="element"/> into a <see cref="BitmapSource"/> using
        /// its actual width and actual height.
        /// </summary>
        /// <param name="element">The element to render.</param>
        /// <param name="dpi">The desired DPI to use when rendering.</param>
        /// <returns>A rendered <see cref="BitmapSource"/> of <paramref name="element"/></returns>
        /// <exception cref="ArgumentNullException">If <paramref name="element"/> is <c>null</c>.</exception>
        public static BitmapSource RenderActualSize(this FrameworkElement element, double? dpi = DEFAULT_DPI)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return Render(element, (int)element.ActualWidth, (int)element.ActualHeight, dpi);
        }

        #endregion
    }
}
