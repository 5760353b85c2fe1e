namespace EvsaLix.Logging;

/// <summary>
/// Controls the logging engine
/// </summary>
public interface IDataLoggerControl
{
    /// <summary>
    /// Occurs when [logging mode changed].
    /// </summary>
    event AsyncEventHandler<DataLoggingModeChangedEventArgs> LoggingModeChanged;

    /// <summary>
    /// Occurs when [logging file changed].
    /// </summary>
    event AsyncEventHandler<DataLoggingOutputFileChangedArgs> LoggingFileChanged;

    /// <summary>
    /// Occurs when [file error happened].
    /// </summary>
    event AsyncEventHandler<DataLoggingFileStatusChangedArgs> FileErrorHappened;

    /// <summary>
    /// Gets the logging mode.
    /// </summary>
    /// <returns></returns>
    Task<DataLoggingMode> GetLoggingMode();

    /// <summary>
    /// Gets the output file path.
    /// </summary>
    /// <returns></returns>
    Task<FilePath> GetOutputFilePath();

    /// <summary>
    /// Sets the logging mode.
    /// </summary>
    /// <param name="dataLoggingMode">The data logging mode to transition to.</param>
    Task SetLoggingMode(DataLoggingMode dataLoggingMode);

    /// <summary>
    /// Sets the output file. Relatives are resolved against the data logging file location.
    /// </summary>
    /// <param name="outputFile">The output file.</param>
    Task SetOutputFile(FilePath outputFile);
}
