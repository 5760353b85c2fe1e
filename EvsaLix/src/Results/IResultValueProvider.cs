/*
 * Looks up the ResultValue for a given result value identifier.
 */
namespace EvsaLix.Results
{
    public interface IResultValueProvider
    {
        ResultValue GetValueForResult(ResultValueIdentifier resultValueIdentifier);
    }
}
