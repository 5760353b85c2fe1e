namespace EvsaLix;

/// <summary>
/// Ready-made progress change handlers.
/// </summary>
public static class ProgressChangeHandler
{
    /// <summary>
    /// Ignores every progress change; stands in where no handler was given.
    /// </summary>
    public static readonly ProgressChangeHandlerDelegate Empty = _ => { };
}
