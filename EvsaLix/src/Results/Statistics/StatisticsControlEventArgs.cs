namespace EvsaLix.Results.Statistics
{
  using System;

  /// <summary>
  /// Event args used for statistics engine mode
  /// </summary>
  public class StatisticsEngineModeChangedEventArgs : AsyncEventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="StatisticsEngineModeChangedEventArgs"/> class.</summary>
    /// <param name="mode">The engine mode.</param>
    public StatisticsEngineModeChangedEventArgs(StatisticEngineMode mode)
    {
      // Immutable after construction, so every handler sees the same mode.
      Mode = mode;
    }

    /// <summary>
    /// Gets the mode
    /// </summary>
    public StatisticEngineMode Mode { get; }
  }

  /// <summary>
  /// Event args used for statistics mode changed.
  /// </summary>
  public class StatisticsModeChangedEventArgs : AsyncEventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="StatisticsModeChangedEventArgs"/> class.</summary>
    /// <param name="statsMode">The statistics mode.</param>
    public StatisticsModeChangedEventArgs(StatisticMode statsMode)
    {
      // The mode is fixed when the args are created.
      Mode = statsMode;
    }

    /// <summary>
    /// Gets the mode
    /// </summary>
    public StatisticMode Mode { get; }
  }

  /// <summary>
  /// Event args used for the statistics rolling window size changed.
  /// </summary>
  public class StatisticsRollingWindowChangedEventArgs : AsyncEventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="StatisticsRollingWindowChangedEventArgs" /> class.</summary>
    /// <param name="windowSize">Size of the rolling window.</param>
    public StatisticsRollingWindowChangedEventArgs(int windowSize)
    {
      // The window size is stored as given; no range check is made here.
      WindowSize = windowSize;
    }

    /// <summary>
    /// Gets the new window size
    /// </summary>
    public int WindowSize { get; }
  }

  /// <summary>
  /// Event args used for the statistics time window changed.
  /// </summary>
  public class StatisticsTimeChangedEventArgs : AsyncEventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="StatisticsTimeChangedEventArgs"/> class.</summary>
    /// <param name="timespan">The time span.</param>
    public StatisticsTimeChangedEventArgs(TimeSpan timespan)
    {
      // The time span is stored as given; zero or negative spans are not rejected here.
      Time = timespan;
    }

    /// <summary>
    /// Gets the time span
    /// </summary>
    public TimeSpan Time { get; }
  }
}
