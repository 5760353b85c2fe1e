/*
 * Receives a result value collection asynchronously, as a ValueTask.
 */
namespace EvsaLix.Results
{
    public interface IResultValuesHandler
    { 
        ValueTask HandleValues(IResultValueCollection resultValues);
    }
}
