namespace EvsaLix.Configuration;

/// <summary>
/// Persisted file Writer
/// </summary>
/// <seealso cref="System.IDisposable" />
public interface IPersistedFileWriter : IDisposable
{
    /// <summary>
    /// Gets the frame writer.
    /// </summary>
    /// <value>
    /// The frame writer.
    /// </value>
    IFrameWriter FrameWriter { get; }

    /// <summary>
    /// Gets the settings writer.
    /// </summary>
    /// <value>
    /// The settings writer.
    /// </value>
    ISettingsWriter SettingsWriter { get; }
}
