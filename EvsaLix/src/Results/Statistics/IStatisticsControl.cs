/*
 * Asynchronous control for statistics: reset, engine mode (enabled or paused), statistics mode,
 * rolling window size and time window. Each setting has a getter, a setter and a matching async
 * change event, and elapsed and current time can also be queried.
 */
namespace EvsaLix.Results.Statistics
{
    public interface IStatisticsControl
    {
        Task Reset();

        Task<StatisticEngineMode> GetCurrentEngineMode();

        Task<StatisticMode> GetCurrentStatisticsMode();

        Task<TimeSpan> GetElapsedTime();

        Task<int> GetRollingWindowSize();

        Task<TimeSpan> GetTime();

        Task SetEngineMode(StatisticEngineMode mode);

        Task SetRollingWindowSize(int windowSize);

        Task SetStatisticsMode(StatisticMode mode);

        Task SetTimeWindow(TimeSpan time);

        event AsyncEventHandler<AsyncEventArgs> StatisticsReset;

        event AsyncEventHandler<StatisticsRollingWindowChangedEventArgs> StatsRollingWindowChanged;

        event AsyncEventHandler<StatisticsTimeChangedEventArgs> TimeWindowChanged;

        event AsyncEventHandler<StatisticsEngineModeChangedEventArgs> CurrentEngineModeChanged;

        event AsyncEventHandler<StatisticsModeChangedEventArgs> CurrentStatisticsModeChanged;
    }
}
