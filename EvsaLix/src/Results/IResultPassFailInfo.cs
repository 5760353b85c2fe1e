/*
 * Exposes the failure message text for a result's pass/fail check.
 */
namespace EvsaLix.Results
{
    public interface IResultPassFailInfo
    {
        string FailureMessage { get; }
    }
}
