/*
 * Renders a caller-filled Grid of a given size to a frozen bitmap without showing it on screen.
 * The work runs as a task on DispatcherTaskScheduler.Default: the caller's loader fills the grid,
 * layout is forced by hand, and after rendering any disposable children are disposed and all
 * children removed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvsaLix.Extensions;

namespace EvsaLix.UI
{
    public static class OffscreenRenderer
    {
        public static async Task<BitmapSource> RenderOffscreen(Size size, Action<Grid> containerLoader, double? dpi = 96)
        {
            var imageSource = await Task.Factory.StartNew(() =>
            {
                var width = size.Width;
                var height = size.Height;

                // Create a new composite control:
                var container = new Grid { Width = width, Height = height };
                containerLoader(container);

                // Manually trigger layout:
                container.Measure(new Size(width, height));
                // The grid is never shown, so layout happens only through these explicit Measure,
                // Arrange and UpdateLayout calls; without them the children would have no arranged
                // size when rendered.
                container.Arrange(new Rect(new Size(width, height)));
                container.UpdateLayout();

                // Render the composite control:
                var image = container.Render((int)width, (int)height, dpi);
                // Freezing lets the bitmap be used from other threads, which matters because the
                // await continues with ConfigureAwait(false).
                image.Freeze();

                foreach (var child in container.Children)
                {
                    if (child is IDisposable disposableChild)
                    {
                        disposableChild.Dispose();
                    }
                }

                container.Children.Clear();

                return image;
            },
            CancellationToken.None,
            TaskCreationOptions.None,
            DispatcherTaskScheduler.Default
            ).ConfigureAwait(false);

            return imageSource;
        }
    }
}
