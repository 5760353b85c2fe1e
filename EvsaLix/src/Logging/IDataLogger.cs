namespace EvsaLix.Logging;

/// <summary>
/// Logs the data.
/// </summary>
public interface IDataLogger
{
    /// <summary>
    /// Logs the data.
    /// </summary>
    /// <param name="context">The context.</param>
    Task LogData(DataLogContext context);
}
