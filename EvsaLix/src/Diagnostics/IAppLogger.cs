namespace EvsaLix.Diagnostics;

/// <summary>
/// Interface AppLogger
/// </summary>
public interface IAppLogger
{
    /// <summary>
    /// Verboses the specified message template.
    /// </summary>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Verbose(string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Verboses the specified exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Verbose(Exception? exception, string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Debugs the specified message template.
    /// </summary>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Debug(string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Debugs the specified exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Debug(Exception? exception, string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Informations the specified message template.
    /// </summary>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Information(string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Informations the specified exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Information(Exception? exception, string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Warnings the specified message template.
    /// </summary>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Warning(string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Warnings the specified exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Warning(Exception? exception, string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Errors the specified message template.
    /// </summary>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Error(string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Errors the specified exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Error(Exception? exception, string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Fatals the specified message template.
    /// </summary>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Fatal(string messageTemplate, params object?[]? propertyValues);

    /// <summary>
    /// Fatals the specified exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="messageTemplate">The message template.</param>
    /// <param name="propertyValues">The property values.</param>
    void Fatal(Exception? exception, string messageTemplate, params object?[]? propertyValues);
}
