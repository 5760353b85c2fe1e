/*
 * Lists available result definitions asynchronously and raises an event when results are added.
 */
namespace EvsaLix.Results
{
    public interface IResultsListing
    {
        Task<IReadOnlyList<ResultDefinition>> GetAvailableResults();
        event AsyncEventHandler<ResultsAddedEventArgs> ResultsAdded;
    }
}
