namespace Fenreria.Interfaces.Logger
{
    /// <summary>
    /// Names under which a trunk hands out a logger and the logger factory.
    /// </summary>
    public enum LoggerInterfaces
    {
        IAppLogger,
        IAppLoggerFactory,
    }
}
