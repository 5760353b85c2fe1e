namespace EvsaLix.Configuration;

/// <summary>
/// Defines a mechanism for loading and saving preview data.
/// </summary>
public interface IData
{
    /// <summary>
    /// Asynchronously loads frame data from the file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <param name="loadOptions">The load options.</param>
    Task Load(FilePath filePath, DataLoadOptions loadOptions);

    /// <summary>
    /// Saves the data.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <param name="saveOptions">The save options.</param>
    Task Save(FilePath filePath, DataSaveOptions saveOptions);
}
