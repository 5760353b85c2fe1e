/*
 * Async event payload that holds one BufferingStrategy value, stored as given and exposed
 * read-only.
 */
namespace EvsaLix.Profiling
{
    public class BufferingStrategyEventArgs : AsyncEventArgs
    {
        public BufferingStrategyEventArgs(BufferingStrategy strategy)
        {
            Strategy = strategy;
        }

        public BufferingStrategy Strategy { get; }
    }
}
