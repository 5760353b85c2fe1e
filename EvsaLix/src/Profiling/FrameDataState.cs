namespace EvsaLix.Profiling;

/// <summary>
/// The state of the frame data.
/// </summary>
public enum FrameDataState
{
    /// <summary>
    /// Raw unprocessed frame data - normally in packed format
    /// </summary>
    Raw,

    /// <summary>
    /// Processed frame data (holds appropriate buffers of expanded data and scanlines)
    /// </summary>
    Processed,
}
