namespace EvsaLix.Configuration;

/// <summary>
/// Loads/Saves profiling data via frames to files.
/// </summary>
/// <refactoring>1/1/2018 moved from Profiling.IFrameWalker</refactoring>
public interface IFrameWalker
{
    /// <summary>
    /// Loads the frames.
    /// </summary>
    /// <param name="frameReader">The frame reader.</param>
    /// <param name="frameLoadOptions">The frame load options.</param>
    Task LoadFrames(IFrameReader frameReader, FrameLoadOptions frameLoadOptions);

    /// <summary>
    /// Stores the frames.
    /// </summary>
    /// <param name="frameWriter">The frame writer.</param>
    /// <param name="frameSaveOptions"></param>
    Task PersistFrames(IFrameWriter frameWriter, FrameSaveOptions frameSaveOptions);
}
