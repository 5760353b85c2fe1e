namespace EvsaLix.Configuration;

/// <summary>
/// Surrogate for persisting state information for a given object.
/// </summary>
public interface IPersistenceSurrogate
{
    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <param name="persistable">The persistable.</param>
    /// <returns></returns>
    IPersistentStateDictionary Deconstruct(object persistable);

    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name="state">The state.</param>
    /// <returns></returns>
    object Construct(IPersistentStateDictionary state);
}
