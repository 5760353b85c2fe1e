namespace EvsaLix;

/// <summary>
/// Handles the progress change.
/// </summary>
/// <param name="progress">The progress.</param>
/// <threading>Thread-safe</threading>
public delegate void ProgressChangeHandlerDelegate(Progress progress);
