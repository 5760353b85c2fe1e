namespace EvsaLix.Profiling;

/// <summary>
/// Defines a generic data callback responder.
/// </summary>
/// <threading>Not thread-safe</threading>
public interface IProfilingDataSetHandler
{
    /// <summary>
    /// Handles the data.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    ValueTask HandleData(ProfilingDataSet dataSet);
}
