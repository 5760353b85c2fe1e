namespace EvsaLix.Configuration;

/// <summary>
/// Persists state asynchronously
/// </summary>
/// <remarks>Accepts an <see cref="IPersistentStateDictionary" /> </remarks>
public interface IStatePersister
{
    /// <summary>
    /// Persists the state.
    /// </summary>
    /// <param name="settingPath">The settings path.</param>
    /// <param name="state">The state.</param>
    Task PersistState(SettingPath settingPath, IPersistentStateDictionary state);
}
