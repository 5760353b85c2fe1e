using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Drawing = System.Drawing;

namespace System.Windows.Media
{
    /// <summary>
    /// Provides extension methods for the <see cref="ImageSource"/> type.
    /// </summary>
    public static class ImageSourceExtensions
    {
        #region Extension methods

        /// <summary>
        /// Converts a <see cref="T:System.Windows.Controls.Image.Source" /> to an <see cref="Drawing.Icon" />.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        /// <returns>The corresponding <see cref="Drawing.Icon" /> instance.</returns>
        public static System.Drawing.Icon ToIcon(this ImageSource imageSource)
        {
            if (imageSource == null)
            {
                return null;
            }

            //Lay out the image at icon size
            var image = new Image { Source = imageSource };
            // Arrange and UpdateLayout must run before Render, or the image renders with no size
            // and the icon is blank.
            image.Arrange(new Rect(0, 0, 32, 32));
            image.UpdateLayout();

            //Render the image at the appropriate size
            var ri = new Imaging.RenderTargetBitmap(32, 32, 96d, 96d, PixelFormats.Pbgra32);
            ri.Render(image);

            //Create the bitmap encoder
            var bmp = new Imaging.BmpBitmapEncoder();
            bmp.Frames.Add(Imaging.BitmapFrame.Create(ri));

            //Convert it to an Icon
            var ms = new MemoryStream();
            // Going through a BMP stream hands the WPF pixels to System.Drawing; the stream and
            // bitmap are left open for the handle's use.
            bmp.Save(ms);
            var b = new System.Drawing.Bitmap(ms);
            IntPtr intPtr = b.GetHicon();
            // Icon.FromHandle does not take ownership of the HICON, so the handle is not freed
            // when the Icon is disposed.
            var i = System.Drawing.Icon.FromHandle(intPtr);

            return i;
        }

        #endregion
    }
}
