namespace EvsaLix.Configuration;

/// <summary>
/// Factory for creation of Frame and Settings writers.
/// </summary>
public interface IPersistedFileFactory
{
    /// <summary>
    /// Creates a new persisted file at the specified path.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <returns></returns>
    Task<IPersistedFileWriter> Create(FilePath filePath);

    /// <summary>
    /// Open the specified file path for appending.
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    Task<IPersistedFileWriter> Append(FilePath filePath);

    /// <summary>
    /// Open the specified file path for reading.
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    Task<IPersistedFileReader> Open(FilePath filePath);
}
