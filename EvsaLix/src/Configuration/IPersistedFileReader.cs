namespace EvsaLix.Configuration;

/// <summary>
/// Persisted file Reader
/// </summary>
public interface IPersistedFileReader : IDisposable
{
    /// <summary>
    /// Gets the frame reader.
    /// </summary>
    /// <value>
    /// The frame reader.
    /// </value>
    IFrameReader FrameReader { get; }

    /// <summary>
    /// Gets the settings reader.
    /// </summary>
    /// <value>
    /// The settings reader.
    /// </value>
    ISettingsReader SettingsReader { get; }
}
