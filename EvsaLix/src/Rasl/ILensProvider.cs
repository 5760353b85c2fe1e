namespace EvsaLix.Rasl;

/// <summary>
/// Lens provider interface. Exposes Lens accessors.
/// </summary>
public interface ILensProvider
{
    /// <summary>
    /// Gets the lens.
    /// </summary>
    /// <returns></returns>
    Task<Lens> GetLens();

    /// <summary>
    /// Occurs when [lens changed].
    /// </summary>
    event EventHandler<LensChangedEventArgs> LensChanged;
}
