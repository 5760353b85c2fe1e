namespace EvsaLix.Diagnostics;

/// <summary>
/// The process-wide logger factory, for code that runs outside the composition graph (crash and
/// recovery handlers). Null until the host sets it.
/// </summary>
public static class AppLogger
{
    public static IAppLoggerFactory? DefaultFactory { get; set; }
}
