namespace EvsaLix.Diagnostics;

/// <summary>
/// A logger that drops every message, for when no logger factory is at hand.
/// </summary>
public sealed class EmptyAppLogger : IAppLogger
{
    /// <summary>
    /// A shared instance.
    /// </summary>
    public static EmptyAppLogger Default { get; } = new EmptyAppLogger();

    /// <summary>
    /// Every overload ignores all of its arguments, a null exception or null property array
    /// included. Nothing is formatted and nothing is thrown, so callers can log without checking
    /// for a logger.
    /// </summary>
    public void Verbose(string messageTemplate, params object?[]? propertyValues) { }
    public void Verbose(Exception? exception, string messageTemplate, params object?[]? propertyValues) { }
    public void Debug(string messageTemplate, params object?[]? propertyValues) { }
    public void Debug(Exception? exception, string messageTemplate, params object?[]? propertyValues) { }
    public void Information(string messageTemplate, params object?[]? propertyValues) { }
    public void Information(Exception? exception, string messageTemplate, params object?[]? propertyValues) { }
    public void Warning(string messageTemplate, params object?[]? propertyValues) { }
    public void Warning(Exception? exception, string messageTemplate, params object?[]? propertyValues) { }
    public void Error(string messageTemplate, params object?[]? propertyValues) { }
    public void Error(Exception? exception, string messageTemplate, params object?[]? propertyValues) { }
    public void Fatal(string messageTemplate, params object?[]? propertyValues) { }
    public void Fatal(Exception? exception, string messageTemplate, params object?[]? propertyValues) { }
}
