namespace EvsaLix;

/// <summary>
/// Allows a component to re-raise its events.
/// </summary>
public interface IEventRefreshable
{
    /// <summary>
    /// Refreshes the events.
    /// </summary>
    Task RefreshEvents();
}
