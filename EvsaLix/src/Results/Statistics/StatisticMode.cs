/*
 * How statistics accumulate: off, running window, time window, or continuous.
 */
namespace EvsaLix.Results.Statistics
{
    public enum StatisticMode
    {
        Off = 0,
        RunningWindow = 1,
        Time = 2,
        Continuous = 3,
    }
}
