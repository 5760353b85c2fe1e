namespace EvsaLix.Configuration;

/// <summary>
/// Interface defining an object that can determine if the specified file is compatible with it.
/// </summary>
public interface IPersistedFileHandler
{
    /// <summary>
    /// Gets the factory.
    /// </summary>
    /// <value>
    /// The factory.
    /// </value>
    IPersistedFileFactory Factory { get; }

    /// <summary>
    /// Determines whether [is handler for file] [the specified file path].
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <returns>
    ///   <c>true</c> if [is handler for file] [the specified file path]; otherwise, <c>false</c>.
    /// </returns>
    bool IsHandlerForFile(FilePath filePath);
}
