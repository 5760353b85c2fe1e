namespace EvsaLix.Diagnostics;

/// <summary>
/// Interface IAppLoggerConsumer
/// </summary>
public interface IAppLoggerConsumer
{
    /// <summary>
    /// Uses the logger.
    /// </summary>
    /// <param name="logger">The logger.</param>
    void UseLogger(IAppLogger logger);
}
