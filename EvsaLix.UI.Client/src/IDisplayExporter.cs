using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace EvsaLix.UI
{
    /// <summary>
    /// Renders the beam displays to bitmaps. Every export is asynchronous and takes the same
    /// DisplayExportOptions. One method covers both 2D and 3D caustic views, so callers pick it by
    /// display kind, not dimension.
    /// </summary>
    public interface IDisplayExporter
    {
        /// <summary>
        /// Exports a two-dimensional beam display image.
        /// </summary>
        /// <param name="options">Options for exporting the image.</param>
        /// <returns>A written image of the current display.</returns>
        Task<BitmapSource> ExportTwoDimensionalDisplay(DisplayExportOptions options);

        /// <summary>
        /// Exports a three-dimensional beam display image.
        /// </summary>
        /// <param name="options">Options for exporting the image.</param>
        /// <returns>A written image of the current display.</returns>
        Task<BitmapSource> ExportThreeDimensionalDisplay(DisplayExportOptions options);

        /// <summary>
        /// Exports a 2D or 3D caustic display image.
        /// </summary>
        /// <param name="options">Options for exporting the image.</param>
        /// <returns>A written image of the current display.</returns>
        Task<BitmapSource> ExportCausticDisplay(DisplayExportOptions options);

        /// <summary>
        /// Exports a data frame image.
        /// </summary>
        /// <param name="options">Options for exporting the image.</param>
        /// <returns>A written image of the current display.</returns>
        Task<BitmapSource> ExportFrameImage(DisplayExportOptions options);
    }
}
