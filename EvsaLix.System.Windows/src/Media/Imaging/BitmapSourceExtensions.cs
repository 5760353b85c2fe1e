using System.Windows.Media.Imaging;
using System.IO;
using System.Drawing.Imaging;
using Tiff = BitMiracle.LibTiff.Classic.Tiff;
using System.Windows.Media;
using BitMiracle.LibTiff.Classic;
using System.Windows;
using System.Windows.Interop;

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Provides extension methods for a <see cref="BitmapSource"/> and its derivatives.
    /// </summary>
    public static class BitmapSourceExtensions
    {
        #region Extension methods

        /// <summary>
        /// Converts a <see cref="BitmapSource"/> to another pixel format.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format.</param>
        /// <returns>A new <see cref="BitmapSource"/> converted to the desired pixel format.</returns>
        public static BitmapSource ConvertToFormat(this BitmapSource source, PixelFormat pixelFormat)
        {
            // BeginInit and EndInit bracket the setup; Source and DestinationFormat must be set
            // between them.
            var converted = new FormatConvertedBitmap();
            converted.BeginInit();
            converted.Source = source;
            converted.DestinationFormat = pixelFormat;
            converted.EndInit();

            return converted;
        }

        /// <summary>
        /// Returns a new BitmapSource that is a copy of the current BitmapSource flipped
        /// horizontally (by the Y axis, from left to right).
        /// </summary>
        /// <param name="source">The BitmapSource to flip.</param>
        /// <returns>A new BitmapSource of <paramref name="source"/>, flipped horizontally.</returns>
        public static BitmapSource FlipHorizontal(this BitmapSource source)
        {
            // The flip works on a writable copy, so source is unchanged; Freeze lets the result
            // cross threads.
            var bmp = new WriteableBitmap(source);
            WriteableBitmap flipped = bmp.Flip(WriteableBitmapExtensions.FlipMode.Horizontal);
            flipped.Freeze();
            return flipped;
        }

        /// <summary>
        /// Returns a new BitmapSource that is a copy of the current BitmapSource flipped
        /// vertically (by the X axis, from top to bottom).
        /// </summary>
        /// <param name="source">The BitmapSource to flip.</param>
        /// <returns>A new BitmapSource of <paramref name="source"/>, flipped vertically.</returns>
        public static BitmapSource FlipVertical(this BitmapSource source)
        {
            var bmp = new WriteableBitmap(source);
            WriteableBitmap flipped = bmp.Flip(WriteableBitmapExtensions.FlipMode.Vertical);
            flipped.Freeze();
            return flipped;
        }

        /// <summary>
        /// Overlays a second BitmapSource over another.
        /// </summary>
        /// <param name="source">The source BitmapSource.</param>
        /// <param name="overlay">The BitmapSource to overlay over <paramref name="source"/>.</param>
        /// <param name="overlayArea">The defined area inside <paramref name="source"/> to overlay <paramref name="overlay"/> over.</param>
        /// <returns>A new BitmapSource of <paramref name="source"/> with <paramref name="overlay"/> overlayed on top.</returns>
        public static BitmapSource OverlayWith(this BitmapSource source, BitmapSource overlay, Rect overlayArea)
        {
            //Validate we have a bitmap
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (overlay == null)
            {
                throw new ArgumentNullException(nameof(overlay));
            }

            var sourceWriteable = new WriteableBitmap(source);
            var overlayWriteable = new WriteableBitmap(overlay);
            // The overlay is stretched into overlayArea; its source rectangle uses Width and
            // Height in units, which equal pixels only at 96 DPI.
            sourceWriteable.Blit(overlayArea, overlayWriteable, new Rect(new Size(overlay.Width, overlay.Height)));
            sourceWriteable.Freeze();

            return sourceWriteable;
        }

        /// <summary>
        /// Reads a single frame from a TiffBitmapDecoder.
        /// </summary>
        /// <param name="stream">The Tiff data stream.</param>
        /// <param name="frame">The desired image frame.</param>
        /// <returns>A new <see cref="BitmapSource"/> representing the image frame.</returns>
        public static BitmapSource ReadTiffFrame(this System.IO.Stream stream, int frame)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            var decoder = new TiffBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            // An out-of-range frame throws from the Frames collection; Default caching keeps
            // reading from stream, so it must stay open while the frame is used.
            var result = decoder.Frames[frame];
            result.Freeze();
            return result;
        }

        /// <summary>
        /// Scales a <see cref="BitmapSource"/> to a specific width and height.
        /// </summary>
        /// <param name="source">The source BitmapSource to resize.</param>
        /// <param name="size">The desired size of the new BitmapSource.</param>
        /// <returns>A new <see cref="BitmapSource"/> of size <paramref name="size"/>.</returns>
        public static BitmapSource Resize(this BitmapSource source, Size size)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var bitmap = new WriteableBitmap(source);
            // Size is truncated to whole pixels before the bilinear resize.
            var resized = bitmap.Resize((int)size.Width, (int)size.Height, WriteableBitmapExtensions.Interpolation.Bilinear);

            resized.Freeze();

            return resized;
        }

        /// <summary>
        /// Rotates a <see cref="BitmapSource"/> to 0, 90, 180, and 270 degree rotations.
        /// </summary>
        /// <param name="source">The source BitmapSource to rotate.</param>
        /// <param name="angle">The angle of rotation. Must be in increments of 90 degrees.</param>
        /// <remarks>
        /// Uses the <see cref="WriteableBitmapEx"/> library under the hood.
        /// </remarks>
        public static BitmapSource Rotate(this BitmapSource source, int angle)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var writeable = new WriteableBitmap(source);
            // The angle is passed as is to WriteableBitmapEx, which handles only multiples of 90.
            var rotated = writeable.Rotate(angle);
            rotated.Freeze();
            return rotated;
        }

        /// <summary>
        /// Saves a <see cref="BitmapSource"/> to a Bmp file.
        /// </summary>
        /// <param name="source">The source BitmapSource.</param>
        /// <param name="filePath">The desired file path in which to save the image.</param>
        /// <remarks>
        /// Use <see cref="ConvertToFormat(BitmapSource, PixelFormat)"/> for setting a specific <see cref="PixelFormat"/>.
        /// </remarks>
        public static void SaveAsBmp(this BitmapSource source, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveWithEncoder<BmpBitmapEncoder>(filePath);
        }

        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Bmp file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="filePath">The desired file path in which to save the file.</param>
        public static void SaveAsBmpWithFormat(this BitmapSource source, PixelFormat pixelFormat, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsBmp(filePath);
        }

        /// <summary>
        /// Saves a <see cref="BitmapSource"/> to a Gif file.
        /// </summary>
        /// <param name="source">The source BitmapSource.</param>
        /// <param name="filePath">The desired file path in which to save the image.</param>
        /// <remarks>
        /// Use <see cref="ConvertToFormat(BitmapSource, PixelFormat)"/> for setting a specific <see cref="PixelFormat"/>.
        /// </remarks>
        public static void SaveAsGif(this BitmapSource source, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveWithEncoder<GifBitmapEncoder>(filePath);
        }

        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Gif file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="filePath">The desired file path in which to save the file.</param>
        public static void SaveAsGifWithFormat(this BitmapSource source, PixelFormat pixelFormat, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsGif(filePath);
        }

        /// <summary>
        /// Saves a <see cref="BitmapSource"/> to a Jpeg file.
        /// </summary>
        /// <param name="source">The source BitmapSource.</param>
        /// <param name="filePath">The desired file path in which to save the image.</param>
        /// <remarks>
        /// Use <see cref="ConvertToFormat(BitmapSource, PixelFormat)"/> for setting a specific <see cref="PixelFormat"/>.
        /// </remarks>
        public static void SaveAsJpeg(this BitmapSource source, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveWithEncoder<JpegBitmapEncoder>(filePath);
        }

        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Jpeg file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="filePath">The desired file path in which to save the file.</param>
        public static void SaveAsJpegWithFormat(this BitmapSource source, PixelFormat pixelFormat, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsJpeg(filePath);
        }

        /// <summary>
        /// Saves a <see cref="BitmapSource"/> to a Png file.
        /// </summary>
        /// <param name="source">The source BitmapSource.</param>
        /// <param name="filePath">The desired file path in which to save the image.</param>
        /// <remarks>
        /// Use <see cref="ConvertToFormat(BitmapSource, PixelFormat)"/> for setting a specific <see cref="PixelFormat"/>.
        /// </remarks>
        public static void SaveAsPng(this BitmapSource source, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveWithEncoder<PngBitmapEncoder>(filePath);
        }

        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Png file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="filePath">The desired file path in which to save the file.</param>
        public static void SaveAsPngWithFormat(this BitmapSource source, PixelFormat pixelFormat, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsPng(filePath);
        }

        /// <summary>
        /// Saves the provided <see cref="BitmapSource"/> instance to the specified file path as a TIFF file.
        /// </summary>
        /// <param name="source">The source <see cref="BitmapSource"/> to save as a TIFF.</param>
        /// <param name="filePath">The destination file path where the TIFF will be saved.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="source"/> parameter is null.
        /// </exception>
        /// <remarks>
        /// This method uses the default compression setting defined by <see cref="TiffCompressOption.Default"/>.
        /// </remarks>
        /// <example>
        /// Save a BitmapSource as a TIFF file:
        /// <code>
        /// BitmapSource bitmapSource = GetBitmapSource();
        /// bitmapSource.SaveAsTiff(@"C:\Images\converted.tiff");
        /// </code>
        /// </example>
        public static void SaveAsTiff(this BitmapSource source, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveTiff(filePath, TiffCompressOption.Default);
        }

        /// <summary>
        /// Saves the provided <see cref="BitmapSource"/> instance to the specified file path as a TIFF file.
        /// </summary>
        /// <param name="source">The source <see cref="BitmapSource"/> to save as a TIFF.</param>
        /// <param name="filePath">The destination file path where the TIFF will be saved.</param>
        /// <param name="compression">The compression type to apply to the TIFF output.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="source"/> parameter is null.
        /// </exception>
        public static void SaveAsTiff(this BitmapSource source, string filePath, TiffCompressOption compression)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveTiff(filePath, compression);
        }

        /// <summary>
        /// Saves the provided <see cref="BitmapSource"/> instance to the specified stream as a TIFF stream.
        /// </summary>
        /// <param name="source">The source <see cref="BitmapSource"/> to save as a TIFF.</param>
        /// <param name="stream">The destination stream where the TIFF will be saved.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="source"/> parameter is null.
        /// </exception>
        /// <remarks>
        /// This method uses the default compression setting defined by <see cref="TiffCompressOption.Default"/>.
        /// </remarks>
        /// <example>
        /// Save a BitmapSource as a TIFF to a memory stream:
        /// <code>
        /// BitmapSource bitmapSource = GetBitmapSource();
        /// using (var memoryStream = new MemoryStream())
        /// {
        ///     bitmapSource.SaveAsTiff(memoryStream);
        ///     // You can now use memoryStream for further processing.
        /// }
        /// </code>
        /// </example>
        public static void SaveAsTiff(this BitmapSource source, Stream stream)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveTiff(stream, TiffCompressOption.Default);
        }

        /// <summary>
        /// Saves the provided <see cref="BitmapSource"/> instance to the specified stream as a TIFF stream.
        /// </summary>
        /// <param name="source">The source <see cref="BitmapSource"/> to save as a TIFF.</param>
        /// <param name="stream">The destination stream where the TIFF will be saved.</param>
        /// <param name="compression">The compression type to apply to the TIFF output.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="source"/> parameter is null.
        /// </exception>
        public static void SaveAsTiff(this BitmapSource source, Stream stream, TiffCompressOption compression)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.SaveTiff(stream, compression);
        }

        /// <summary>
        /// Saves the provided <see cref="BitmapSource"/> instance to the specified file path as a TIFF byte[].
        /// </summary>
        /// <param name="source">The source <see cref="BitmapSource"/> to save as a TIFF.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="source"/> parameter is null.
        /// </exception>
        /// <remarks>
        /// This method uses the default compression setting defined by <see cref="TiffCompressOption.Default"/>.
        /// </remarks>
        /// <example>
        /// Save a BitmapSource as a TIFF file:
        /// <code>
        /// BitmapSource bitmapSource = GetBitmapSource();
        /// byte[] tiffBytes = bitmapSource.SaveAsTiffRaw();
        /// </code>
        /// </example>
        public static byte[] SaveAsTiffRaw(this BitmapSource source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return source.SaveAsTiffRaw(TiffCompressOption.Default);
        }

        /// <summary>
        /// Saves the provided <see cref="BitmapSource"/> instance to the specified file path as a TIFF byte[].
        /// </summary>
        /// <param name="source">The source <see cref="BitmapSource"/> to save as a TIFF.</param>
        /// <param name="compression">The compression type to apply to the TIFF output.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="source"/> parameter is null.
        /// </exception>
        public static byte[] SaveAsTiffRaw(this BitmapSource source, TiffCompressOption compression)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // The TIFF is written through a temp file because LibTiff opens by path; the file is
            // removed when temp is disposed.
            using var temp = TempFile.Create(".tiff");
            source.SaveTiff(temp.File, compression);
            return File.ReadAllBytes(temp.File);
        }

        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Tiff file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="filePath">The desired file path in which to save the file.</param>
        public static void SaveAsTiffWithFormat(this BitmapSource source, PixelFormat pixelFormat, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsTiff(filePath);
        }
        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Tiff file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="filePath">The desired file path in which to save the file.</param>
        /// <param name="compression">The desired <see cref="TiffCompressOption"/> compression method.</param>
        public static void SaveAsTiffWithFormat(this BitmapSource source, PixelFormat pixelFormat, string filePath, TiffCompressOption compression)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsTiff(filePath, compression);
        }

        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Tiff file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="stream">The desired stream in which to save the file.</param>
        public static void SaveAsTiffWithFormat(this BitmapSource source, PixelFormat pixelFormat, Stream stream)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsTiff(stream);
        }

        /// <summary>
        /// Converts the current BitmapSource to the specified <see cref="PixelFormat"/> and
        /// saves the result to a Tiff file.
        /// </summary>
        /// <param name="source">The BitmapSource to convert.</param>
        /// <param name="pixelFormat">The desired pixel format of the output.</param>
        /// <param name="stream">The desired stream in which to save the file.</param>
        /// <param name="compression">The desired <see cref="TiffCompressOption"/> compression method.</param>
        public static void SaveAsTiffWithFormat(this BitmapSource source, PixelFormat pixelFormat, Stream stream, TiffCompressOption compression)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            source.ConvertToFormat(pixelFormat).SaveAsTiff(stream, compression);
        }

        /// <summary>
        /// Utilizing the properties of the current BitmapSource instance, this method inserts
        /// a new BitmapSource below the current one.
        /// </summary>
        /// <param name="source">The source BitmapSource.</param>
        /// <param name="stitchee">The BitmapSource to stitch below the <paramref name="source"/>.</param>
        /// <param name="backgroundColor">The desired background color of the resulting BitmapSource.</param>
        /// <returns>A new BitmapSource from the combined height and width of <paramref name="stitchee"/> and
        /// <paramref name="source"/>, resulting in an image with the <paramref name="source"/>
        /// positioned above the <paramref name="stitchee"/>.</returns>
        public static BitmapSource StitchAbove(this BitmapSource source, BitmapSource stitchee, Color? backgroundColor = null)
        {
            //Validate the arguments
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (stitchee == null)
            {
                throw new ArgumentNullException(nameof(stitchee));
            }

            //Determine the final height and width
            var height = (int)(source.Height + stitchee.Height);
            var width = (int)Math.Max(source.Width, stitchee.Width);

            //Create a composite image using a WriteableBitmap
            WriteableBitmap final = BitmapFactory.New(width, height);
            // With no color given the gaps beside the narrower image stay transparent.
            var bgColor = backgroundColor ?? Colors.Transparent;
            var wbSource = new WriteableBitmap(source);
            var wbStitchee = new WriteableBitmap(stitchee);
            // The bitmap context stays open across Clear and both Blits so the buffer is locked
            // once.
            using (final.GetBitmapContext())
            {
                //Clear with a background color if provided
                final.Clear(bgColor);

                //Draw the source bitmap at the top
                final.Blit(new Rect(new Size(source.Width, source.Height)),
                    wbSource,
                    new Rect(new Size(source.Width, source.Height)));

                //Draw the stitchee bitmap below it
                final.Blit(new Rect(new Point(0, wbSource.Height), new Size(wbStitchee.Width, wbStitchee.Height)),
                    wbStitchee,
                    new Rect(new Size(wbStitchee.Width, wbStitchee.Height)));
            }

            final.Freeze();

            //Return the WritableBitmap as a WPF BitmapSource
            return final;
        }

        /// <summary>
        /// Utilizing the properties of the current BitmapSource instance, this method inserts
        /// a new BitmapSource to the right of the current one.
        /// </summary>
        /// <param name="source">The source BitmapSource.</param>
        /// <param name="stitchee">The BitmapSource to stitch right of <paramref name="source"/>.</param>
        /// <param name="backgroundColor">The desired background color of the resulting BitmapSource.</param>
        /// <returns>A new BitmapSource from the combined height and width of <paramref name="stitchee"/> and
        /// <paramref name="source"/>, resulting in an image with the <paramref name="source"/>
        /// positioned to the left of <paramref name="stitchee"/>.</returns>
        public static BitmapSource StitchLeftOf(this BitmapSource source, BitmapSource stitchee, Color? backgroundColor = null)
        {
            //Validate the arguments
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (stitchee == null)
            {
                throw new ArgumentNullException(nameof(stitchee));
            }

            //Determine the final height and width
            var width = (int)(source.Width + stitchee.Width);
            var height = (int)Math.Max(source.Height, stitchee.Height);

            //Create a composite image using a WriteableBitmap
            WriteableBitmap final = BitmapFactory.New(width, height);
            var bgColor = backgroundColor ?? Colors.Transparent;
            var wbSource = new WriteableBitmap(source);
            var wbStitchee = new WriteableBitmap(stitchee);
            using (final.GetBitmapContext())
            {
                //Clear with a background color if provided
                final.Clear(bgColor);

                //Draw the source bitmap on the left
                final.Blit(new Rect(new Size(source.Width, source.Height)),
                    wbSource,
                    new Rect(new Size(source.Width, source.Height)));

                //Draw the stitchee bitmap on the right
                final.Blit(new Rect(new Point(wbSource.Width, 0), new Size(wbStitchee.Width, wbStitchee.Height)),
                    wbStitchee,
                    new Rect(new Size(wbStitchee.Width, wbStitchee.Height)));
            }

            final.Freeze();

            //Return the WritableBitmap as a WPF BitmapSource
            return final;
        }

        /// <summary>
        /// Converts a <see cref="BitmapSource"/> to a <see cref="Drawing.Bitmap"/>.
        /// </summary>
        /// <param name="source">The source BitmapSource to convert.</param>
        /// <returns>A <see cref="Drawing.Bitmap"/> that represents <paramref name="source"/>.</returns>
        public static System.Drawing.Bitmap ToBitmap(this BitmapSource source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            System.Drawing.Bitmap final;

            // A BitmapSource not frozen belongs to its dispatcher thread, so the copy is
            // marshalled there when called from elsewhere.
            if (!source.CheckAccess())
            {
                final = source.Dispatcher.Invoke(() => source.ConvertToBitmap());
            }
            else
            {
                final = source.ConvertToBitmap();
            }

            return final;
        }

        #endregion

        #region Helpers


        private static void ConfigureTiff(Tiff tiff, BitmapSource source, TiffCompressOption compression)
        {
            var width = source.PixelWidth;
            var height = source.PixelHeight;
            var bpp = source.Format.BitsPerPixel;
            var channels = source.Format.Masks.Count;
            // Bits per channel assume equal-size channels, e.g. Bgra32 has 32 bits over 4 masks,
            // giving 8.
            var bpc = bpp / channels;

            // Writing Baseline Tags
            tiff.SetField(TiffTag.IMAGEWIDTH, width);
            tiff.SetField(TiffTag.IMAGELENGTH, height);
            tiff.SetField(TiffTag.BITSPERSAMPLE, bpc);
            tiff.SetField(TiffTag.SAMPLESPERPIXEL, channels);
            tiff.SetField(TiffTag.ORIENTATION, Orientation.TOPLEFT);
            // The whole image is one strip, since rows per strip equals the height.
            tiff.SetField(TiffTag.ROWSPERSTRIP, source.PixelHeight);
            tiff.SetField(TiffTag.XRESOLUTION, source.DpiX);
            tiff.SetField(TiffTag.YRESOLUTION, source.DpiY);
            tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);

            // Writing Proper Tags
            tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
            // Photometric is RGB for three or more channels, with the fourth marked as alpha;
            // otherwise MINISBLACK.
            tiff.SetField(TiffTag.PHOTOMETRIC, channels >= 3 ? Photometric.RGB : Photometric.MINISBLACK);
            if (channels == 4)
            {
                tiff.SetField(TiffTag.EXTRASAMPLES, 1, new short[] { (short)(source.Format == PixelFormats.Pbgra32 ? ExtraSample.ASSOCALPHA : ExtraSample.UNASSALPHA) });
            }
            tiff.SetField(TiffTag.COMPRESSION, GetCompression(compression));
            tiff.SetField(TiffTag.FILLORDER, FillOrder.MSB2LSB);
        }

        private static System.Drawing.Bitmap ConvertToBitmap(this BitmapSource source)
        {
            // The target is always 32bpp premultiplied ARGB, so CopyPixels expects source in a
            // matching 32-bit layout.
            var bmp = new System.Drawing.Bitmap(source.PixelWidth, source.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // Int32Rect.Empty copies the full image; the buffer size is height times the GDI+
            // stride.
            source.CopyPixels(Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
            bmp.UnlockBits(data);
            return bmp;
        }

        private static Compression GetCompression(TiffCompressOption compressOption)
        {
            return compressOption switch
            {
                TiffCompressOption.Ccitt3 => Compression.CCITTFAX3,
                TiffCompressOption.Ccitt4 => Compression.CCITTFAX4,
                TiffCompressOption.Lzw => Compression.LZW,
                TiffCompressOption.Zip => Compression.DEFLATE,
                _ => Compression.NONE,
            };
        }

        private static void SaveTiff(this BitmapSource source, string filePath, TiffCompressOption compression)
        {
            // Disposing the Tiff flushes and closes the file; tags must be set before the first
            // scanline is written.
            using (Tiff tiff = Tiff.Open(filePath, "w"))
            {
                ConfigureTiff(tiff, source, compression);
                source.WriteTiffData(tiff);
            }
        }

        private static void SaveTiff(this BitmapSource source, Stream stream, TiffCompressOption compression)
        {
            using (var temp = TempFile.Create(".tiff"))
            {
                source.SaveTiff(temp.File, compression);

                // Copied in 4096-byte blocks; a full block always leads to another read, and the
                // last, shorter or empty, block is written after the loop.
                using (var reader = new BinaryReader(new FileStream(temp.File, FileMode.Open)))
                using (var writer = new BinaryWriter(stream, System.Text.Encoding.Default, true))
                {
                    var bytes = reader.ReadBytes(4096);
                    int size = bytes.Length;

                    while (size >= 4096)
                    {
                        writer.Write(bytes, 0, 4096);

                        // load next bytes
                        size = reader.Read(bytes, 0, 4096);
                    }

                    writer.Write(bytes, 0, size);
                }
            }
        }

        private static void SaveWithEncoder<T>(this BitmapSource source, Stream stream, Action<T> configureEncoder = null) where T : BitmapEncoder, new()
        {
            var encoder = new T();
            if (configureEncoder != null)
            {
                configureEncoder(encoder);
            }
            encoder.Frames.Add(BitmapFrame.Create(source));
            encoder.Save(stream);
        }

        private static void SaveWithEncoder<T>(this BitmapSource source, string filePath, Action<T> configureEncoder = null) where T : BitmapEncoder, new()
        {
            using var stream = new FileStream(filePath, FileMode.Create);
            var encoder = new T();

            if (configureEncoder != null)
            {
                configureEncoder(encoder);
            }

            encoder.Frames.Add(BitmapFrame.Create(source));
            encoder.Save(stream);
        }

        private static void WriteTiffData(this BitmapSource source, Tiff tiff)
        {
            var width = source.PixelWidth;
            var height = source.PixelHeight;

            var bpp = source.Format.BitsPerPixel;

            // Scanline width
            var stride = width * (bpp + 7) / 8;

            // Container for scanline byte array
            var imageBuffer = new byte[height * stride];

            // Copy to buffer
            source.CopyPixels(imageBuffer, stride, 0);

            // TIFF RGB expects red first, so blue and red are swapped for 8-bit BGR formats.
            if (source.Format == PixelFormats.Bgr24 || source.Format == PixelFormats.Bgra32 || source.Format == PixelFormats.Pbgra32)
            {
                var step = bpp / 8;
                for (int p = 0; p + 2 < imageBuffer.Length; p += step)
                {
                    var b = imageBuffer[p];
                    imageBuffer[p] = imageBuffer[p + 2];
                    imageBuffer[p + 2] = b;
                }
            }

            // Write data
            int offset = 0;
            for (int i = 0; i < height; i++)
            {
                // Scanlines must be written in row order, one per row, starting at zero.
                tiff.WriteScanline(imageBuffer, offset, i, 0);
                offset += stride;
            }
        }

        #endregion
    }
}
