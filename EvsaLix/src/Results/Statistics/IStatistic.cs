/*
 * A running statistic over doubles: data are added one at a time, Min, Max, Mean and StdDev are
 * nullable, and the mode and the time or count window are set separately.
 */
namespace EvsaLix.Results.Statistics
{
    public interface IStatistic
    {
        string Identifier { get; }

        int SampleSize { get; }

        double? Min { get; }

        double? Max { get; }

        double? Mean { get; }

        double? StdDev { get; }

        void AddDatum(double datum);

        void Clear();

        void SetMode(StatisticMode mode);

        void SetTimeWindowSize(TimeSpan span);

        void SetCountWindowSize(int count);
    }
}
