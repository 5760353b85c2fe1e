namespace EvsaLix.Diagnostics;

/// <summary>
/// Diagnostic Level
/// </summary>
public enum DiagnosticLevel
{
    /// <summary>
    /// Warning - Error - Fatal
    /// </summary>
    Warning = 0,

    /// <summary>
    /// Error - Fatal
    /// </summary>
    Error = 1,

    /// <summary>
    /// Fatal
    /// </summary>
    Fatal = 2,
}
