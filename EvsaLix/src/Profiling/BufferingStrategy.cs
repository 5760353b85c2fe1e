namespace EvsaLix.Profiling;

/// <summary>
/// Statistics buffering strategy.
/// </summary>
public enum BufferingStrategy
{
    /// <summary>
    /// Do not buffer statistics.
    /// </summary>
    NoBuffer,

    /// <summary>
    /// Buffer all statistics, but do not discard.
    /// </summary>
    Buffer,

    /// <summary>
    /// Buffer all statistics and discard when full.
    /// </summary>
    BufferAndDrop,
}
