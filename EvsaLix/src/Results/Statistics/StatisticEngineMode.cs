/*
 * Statistics engine state: Enabled is 0, Paused is 1.
 */
namespace EvsaLix.Results.Statistics
{
    public enum StatisticEngineMode
    {
        Enabled = 0,
        Paused = 1,
    }
}
