namespace EvsaLix.Configuration;

/// <summary>
/// Allows objects to describe their internal state for persistence.
/// </summary>
public interface IPersistent
{
    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <returns></returns>
    IPersistentStateDictionary GetState();

    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name="state">The state.</param>
    void SetState(IPersistentStateDictionary state);
}
