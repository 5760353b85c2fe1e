namespace EvsaLix.UI
{
    using System.Windows;

    /// <summary>
    /// Defines the Display Export Options.
    /// </summary>
    public class DisplayExportOptions
    {
        /// <summary>
        /// The default dpi value.
        /// </summary>
        public const int DEFAULT_DPI = 96;

        /// <summary>
        /// The default display orientation.
        /// </summary>
        private const DisplayOrientation DEFAULT_ORIENTATION = DisplayOrientation.Horizontal;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayExportOptions"/> class.
        /// </summary>
        public DisplayExportOptions()
            : this(default, DEFAULT_DPI, DEFAULT_ORIENTATION)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayExportOptions"/> class.
        /// </summary>
        /// <param name="dpi">The dots per inch.</param>
        public DisplayExportOptions(double dpi)
            : this(null, dpi, DEFAULT_ORIENTATION)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayExportOptions"/> class.
        /// </summary>
        /// <param name="size">The size.</param>
        public DisplayExportOptions(Size? size)
            : this(size, DEFAULT_DPI, DEFAULT_ORIENTATION)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayExportOptions"/> class.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="orientation">The orientation.</param>
        public DisplayExportOptions(Size? size, DisplayOrientation orientation)
            : this(size, DEFAULT_DPI, orientation)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayExportOptions"/> class.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="dpi">The dots per inch.</param>
        public DisplayExportOptions(Size? size, double dpi)
            : this(size, dpi, DEFAULT_ORIENTATION)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayExportOptions"/> class.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="dpi">The dots per inch.</param>
        /// <param name="orientation">The orientation.</param>
        public DisplayExportOptions(Size? size, double dpi, DisplayOrientation orientation)
        {
            // A null size means no size was specified; the default constructor passes null.
            this.Size = size;
            // Stored as given, so zero or negative values are not rejected here. The default is
            // 96.
            this.Dpi = dpi;
            // Horizontal unless a constructor taking an orientation is used.
            this.Orientation = orientation;
        }

        /// <summary>
        /// Gets the size.
        /// </summary>
        public Size? Size { get; }

        /// <summary>
        /// Gets the dots per inch.
        /// </summary>
        public double Dpi { get; }

        /// <summary>
        /// Gets the orientation.
        /// </summary>
        public DisplayOrientation Orientation { get; }
    }
}
