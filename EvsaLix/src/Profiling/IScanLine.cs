namespace EvsaLix.Profiling;

/// <summary>
/// Defines a 'raw' scanline (i.e. apertured data)
/// </summary>
public interface IScanLine : IDisposable
{
    PixelPosition Start { get; }

    PixelPosition End { get; }

    /// <summary>
    /// This interface exposes two spans, the full data and the part restricted by the aperture.
    /// </summary>
    Span<int> GetFullDataSpan();

    Span<int> GetAperturedDataSpan();

    IScanLine Borrow();

    IMetadataSettable Metadata { get; }
}
