using EvsaLix.Profiling;

namespace EvsaLix.Configuration;

/// <summary>
/// Loads data stored in a persisted file.
/// </summary>
/// <refactoring>1/1/2018 moved from Profiling.IFrameReader</refactoring>
public interface IFrameReader
{
    /// <summary>
    /// Gets the total number of stored frames.
    /// </summary>
    /// <returns></returns>
    Task<FrameCount> GetTotalFrameCount();

    /// <summary>
    /// Reads a frame of data from the file.
    /// </summary>
    /// <param name="frameNumber"></param>
    /// <returns>The IRawData</returns>
    Task<IRawData> ReadFrame(FrameNumber frameNumber);
}
