/*
 * Turns processed data into a result value collection asynchronously, exposes an aperture scan
 * line builder, and raises CalculationsChanged.
 */
using EvsaLix.Profiling;

namespace EvsaLix.Results
{
    public interface IResultEngine
    {
        event AsyncEventHandler CalculationsChanged;

        Task<IResultValueCollection> CalculateResults(IProcessedData data);

        IApertureScanLineBuilder ApertureScanLineBuilder { get; }
    }
}
