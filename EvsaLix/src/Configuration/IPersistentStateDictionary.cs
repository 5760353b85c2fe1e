namespace EvsaLix.Configuration;

/// <summary>
/// Interface defining a Dictionary containing persistent state
/// </summary>
/// <seealso cref="System.Collections.Generic.IDictionary{System.String, System.Object}" />
public interface IPersistentStateDictionary : IDictionary<string, object>
{
    /// <summary>
    /// Prunes this instance.
    /// </summary>
    void Prune();
}
