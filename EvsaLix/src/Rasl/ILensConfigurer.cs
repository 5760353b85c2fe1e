namespace EvsaLix.Rasl;

/// <summary>
/// Allows the caller to push the lens down to the device.
/// </summary>
public interface ILensConfigurer
{
    /// <summary>
    /// Updates the lens.
    /// </summary>
    /// <param name="lens">The lens.</param>
    /// <returns></returns>
    Task UpdateLens(Lens lens);
}
