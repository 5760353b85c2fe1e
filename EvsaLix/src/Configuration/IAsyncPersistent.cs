namespace EvsaLix.Configuration;

/// <summary>
/// Persists and reverts state asynchronously
/// </summary>
public interface IAsyncPersistent
{
    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <returns></returns>
    Task<IPersistentStateDictionary> GetStateAsync();

    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name="state">The state.</param>
    Task SetStateAsync(IPersistentStateDictionary state);
}
