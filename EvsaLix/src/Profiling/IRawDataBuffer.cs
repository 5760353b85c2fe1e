namespace EvsaLix.Profiling;

/// <summary>
/// Defines a buffer for IRawData and how it should be buffered.
/// </summary>
public interface IRawDataBuffer
{
    /// <summary>
    /// Gets the Buffering Strategy.
    /// </summary>
    /// <returns></returns>
    Task<BufferingStrategy> GetStrategy();

    /// <summary>
    /// Changes the Buffering Strategy.
    /// </summary>
    /// <param name="strategy">The strategy.</param>
    Task ChangeStrategy(BufferingStrategy strategy);

    /// <summary>
    /// Called when [strategy changed].
    /// </summary>
    event AsyncEventHandler<BufferingStrategyEventArgs> StrategyChanged;
}
