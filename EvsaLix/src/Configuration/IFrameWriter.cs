using EvsaLix.Profiling;

namespace EvsaLix.Configuration;

/// <summary>
/// Stores frame related data in the file
/// </summary>
/// <refactoring>1/1/2018 moved from Profiling.IFrameWriter</refactoring>
public interface IFrameWriter
{
    /// <summary>
    /// Writes the frame.
    /// </summary>
    /// <param name="frameNumber">The frame number.</param>
    /// <param name="processData">The process data.</param>
    Task PersistFrame(FrameNumber frameNumber, IProcessedData processData);
}
