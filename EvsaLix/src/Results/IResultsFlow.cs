/*
 * Subscribes a results handler and returns an async-disposable subscription handle.
 */
namespace EvsaLix.Results
{
    public interface IResultsFlow
    {
        Task<IAsyncDisposable> Subscribe(IResultValuesHandler handler);
    }
}
