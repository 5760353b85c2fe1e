using EvsaLix.DataSource;
using EvsaLix.Profiling;
using EvsaLix.Results.Apertures;

namespace EvsaLix.Results;

/// <summary>
/// Defines a utility for building scan line collections from processed data.
/// </summary>
///
/// <threading>Not thread-safe</threading>
public interface IApertureScanLineBuilder
{
    /// <summary>
    /// Creates the collection of scan lines by aperture.
    /// </summary>
    /// <param name="processedData">The processed data.</param>
    /// <param name="aperture">The aperture.</param>
    /// <returns></returns>
    /// <remarks>
    /// The passed in data still owned by caller and will not be disposed.
    /// The resulting collection is owned by the caller and is responsible for disposing.
    /// </remarks>
    IScanLineCollection CreateScanLineCollection(IProcessedData processedData, IAperture aperture);
}
