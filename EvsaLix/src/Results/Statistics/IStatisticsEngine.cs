/*
 * Computes statistics asynchronously from a result value collection and can be reset.
 */
namespace EvsaLix.Results.Statistics
{
    public interface IStatisticsEngine
    {
        void Reset();

        Task Calculate(IResultValueCollection results);
    }
}
