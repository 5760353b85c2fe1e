/*
 * Picks one frame from a multi-frame image such as an icon: the frame whose width equals the
 * request, otherwise the narrowest frame; a null Uri returns null.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;

namespace EvsaLix.UI
{
    public static class IconExtractor
    {
        public static BitmapFrame GetIconBySize(Uri imageSource, int width)
        {
            if (imageSource == null)
            {
                return null;
            }

            var bmp = (BitmapDecoder.Create(imageSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None));
            var frames = bmp;

            BitmapFrame retFrame = frames.Frames.FirstOrDefault(f => Math.Abs(f.Width - width) < double.Epsilon);
            if (retFrame == null)
            {
                // First throws if the decoder yields no frames at all.
                retFrame = frames.Frames.OrderBy(f => f.Width).First();
            }

            return retFrame;
        }
    }
}
