namespace EvsaLix.Diagnostics;

/// <summary>
/// A factory interface used to create a new logger instance
/// </summary>
public interface IAppLoggerFactory
{
    /// <summary>
    /// Gets or sets the log level.
    /// </summary>
    /// <value>The log level.</value>
    AppLogLevel LogLevel { get; set; }

    /// <summary>
    /// Gets the logger.
    /// </summary>
    /// <value>The logger.</value>
    IAppLogger Logger { get; }

    /// <summary>
    /// Creates the logger.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    IAppLogger CreateLogger(Type type);

    /// <summary>
    /// Creates the logger.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    IAppLogger CreateLogger<T>();

    /// <summary>
    /// Creates the logger.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    IAppLogger CreateLogger(string context);
}
