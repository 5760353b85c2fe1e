/*
 * Renders an image asynchronously as a WPF BitmapSource, shaped by the export options given.
 */
using System.Windows.Media.Imaging;

namespace EvsaLix.UI;

public interface IImageExportable
{
	Task<BitmapSource> ExportImage(DisplayExportOptions options);
}
