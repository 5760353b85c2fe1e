namespace EvsaLix.Diagnostics;

/// <summary>
/// Processes diagnostic events.
/// </summary>
public interface IDiagnosticHandler
{
    /// <summary>
    /// Handles the specified diagnostic event.
    /// </summary>
    /// <param name="diagnosticEvent">The diagnostic event.</param>
    ValueTask Handle(DiagnosticEvent diagnosticEvent);
}
