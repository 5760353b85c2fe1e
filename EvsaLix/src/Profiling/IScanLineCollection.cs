namespace EvsaLix.Profiling;

/// <summary>
/// Manages a collection of IScanLine instances.
/// </summary>
public interface IScanLineCollection
    : IReadOnlyList<IScanLine>,
        IDisposable
{
    IMetadataProvider Metadata { get; }

    /// <summary>
    /// The collection offers only read access to metadata, unlike the settable metadata on each
    /// scan line.
    /// </summary>
    IScanLineCollection Borrow();
}
