/*
 * Turns the four change events of an IStatisticsControl into observables. Each method passes
 * AsyncEventHandlerObservable.Create a lambda that adds a handler to one event, one that removes
 * it, and a selector that reduces the event args to the single value they carry.
 */
namespace EvsaLix.Results.Statistics
{
  using System;

  public static class StatisticsControlExtensions
  {
    public static IObservable<StatisticEngineMode> ObserveEngineModeChanged(this IStatisticsControl statisticsControl)
    {
      // The first lambda attaches the handler to CurrentEngineModeChanged, the second detaches it,
      // and the selector keeps only Mode.
      return AsyncEventHandlerObservable.Create<StatisticsEngineModeChangedEventArgs, StatisticEngineMode>(
        h => statisticsControl.CurrentEngineModeChanged += h,
        h => statisticsControl.CurrentEngineModeChanged -= h,
        args => args.Mode);
    }

    public static IObservable<StatisticMode> ObserveModeChanged(this IStatisticsControl statisticsControl)
    {
      return AsyncEventHandlerObservable.Create<StatisticsModeChangedEventArgs, StatisticMode>(
        h => statisticsControl.CurrentStatisticsModeChanged += h,
        h => statisticsControl.CurrentStatisticsModeChanged -= h,
        args => args.Mode);
    }

    public static IObservable<int> ObserveRollingindowChanged(this IStatisticsControl statisticsControl)
    {
      // Emits the int WindowSize carried by each StatsRollingWindowChanged event.
      return AsyncEventHandlerObservable.Create<StatisticsRollingWindowChangedEventArgs, int>(
        h => statisticsControl.StatsRollingWindowChanged += h,
        h => statisticsControl.StatsRollingWindowChanged -= h,
        args => args.WindowSize);
    }

    public static IObservable<TimeSpan> ObserveTimeWindowChanged(this IStatisticsControl statisticsControl)
    {
      // Listens to TimeWindowChanged and emits the TimeSpan held in the args' Time property.
      return AsyncEventHandlerObservable.Create<StatisticsTimeChangedEventArgs, TimeSpan>(
        h => statisticsControl.TimeWindowChanged += h,
        h => statisticsControl.TimeWindowChanged -= h,
        args => args.Time);
    }
  }
}
