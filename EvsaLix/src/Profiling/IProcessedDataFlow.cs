namespace EvsaLix.Profiling;

/// <summary>
/// Allows a consumer to subscribe to "processed data flow."
/// </summary>
public interface IProcessedDataFlow
{
    /// <summary>
    /// Subscribes the specified handler.
    /// </summary>
    /// <param name="handler">The handler.</param>
    /// <returns>A token that can be disposed to unsubscribe from the data flow.</returns>
    Task<IAsyncDisposable> Subscribe(IProcessedDataHandler handler);
}
