namespace EvsaLix.Diagnostics;

/// <summary>
/// Defines a mechanism to transmit/receive diagnostic events.
/// </summary>
public interface IDiagnosticSink
{
    /// <summary>
    /// Emits the specified diagnostic event.
    /// </summary>
    /// <param name="diagnosticEvent">The diagnostic event.</param>
    void Emit(DiagnosticEvent diagnosticEvent);
}
